// The host's part, and no more: loads the plug-in through DllMain, creates its TOMO activity, loads
// the saved setup and starts the activity in the stand-in scan widget, and lets the user report the
// acquisition server's and the CT side's states. The widget's command bar carries the activity's
// own commands. A second window shows the MPH calibration control as its calibration activity does.
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using NovelComplexAcqActivity;
using NovelGeneralActivity;
using NovelSPECTAcqDefine;
using NovelSPECTAcqParamControl;
using NovelSPECTScanGeneralControl;
using NovelSPECTScanTOMOAcqActivity.Activity;

namespace NovelSPECTScanTOMOAcqActivity.Example
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // Parameters are saved to and loaded from this folder: the first argument, else the current one.
            string paramFolder = args.Length > 0 ? args[0] : Environment.CurrentDirectory;
            Trace.Listeners.Add(new ConsoleTraceListener());
            Application app = new Application();

            var activity = (NovelSPECTScanTOMOAcqActivity_New)new NovelGeneralFactoryNS.DllMain().CreateGFCreator().CreateActivity("NovelSPECTScanTOMOAcqActivity");
            var widget = new NovelSPECTScanWidget();
            activity.ActivityUID = activity.ActivityName;
            activity.SetSPECTScanWidget(widget);
            activity.ActivityNotify = new LoggingActivityNotify();
            // The host opens the saved setup before it starts the activity; Init applies a loaded CT setup.
            activity.ReadActivityParam(paramFolder);
            activity.Init();

            var commands = new StackPanel() { Orientation = Orientation.Horizontal };
            AddCommand(commands, "保存参数", () => activity.SaveActivityParam(paramFolder));
            var acqStateBox = AddStateReport<eNovelAcqState>(commands, "采集状态");
            AddCommand(commands, "报告", () => activity.ChangeAcqState((eNovelAcqState)acqStateBox.SelectedItem));
            var ctStateBox = AddStateReport<eNovelCTAcqState>(commands, "CT状态");
            AddCommand(commands, "报告", () => activity.ChangeCTState((eNovelCTAcqState)ctStateBox.SelectedItem));

            var root = new DockPanel();
            DockPanel.SetDock(commands, Dock.Top);
            root.Children.Add(commands);
            root.Children.Add(widget);
            var mainWindow = new Window() { Title = "SPECT TOMO", Width = 1000, Height = 800, Content = root };

            var calibration = new ScanMPHCalibrationControl(NovelScanType.NovelSPECTMPHCalibrationScan);
            mainWindow.Loaded += (sender, e) =>
            {
                new Window() { Title = "MPH calibration", Width = 500, Height = 600, Owner = mainWindow, Content = calibration }.Show();
                calibration.SetCurrentAcqItem(1, 1, 2);
                calibration.SetCalibScanItemInfo(60, 12, 3, 1);
                calibration.SetCalibScanPos("0", "120.5", "0", "90", "-120.5", "0", "270", "800", "0", "95");
            };
            app.Run(mainWindow);
        }

        private static void AddCommand(Panel panel, string text, Action action)
        {
            var button = new Button() { Content = text, Margin = new Thickness(5) };
            button.Click += (sender, e) => action();
            panel.Children.Add(button);
        }

        /// <summary>A label and a list of the state values; the first value is selected.</summary>
        private static ComboBox AddStateReport<TState>(Panel panel, string text)
        {
            panel.Children.Add(new Label() { Content = text, Margin = new Thickness(5) });
            var states = new ComboBox() { ItemsSource = Enum.GetValues(typeof(TState)), SelectedIndex = 0, Margin = new Thickness(5) };
            panel.Children.Add(states);
            return states;
        }
    }
}
