// The host's part, and no more: loads the plug-in through DllMain, creates and starts its TOMO
// activity in the stand-in scan widget, and offers the commands a user triggers at the workstation.
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using NovelGeneralActivity;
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
            activity.Init();

            var commands = new StackPanel() { Orientation = Orientation.Horizontal };
            AddCommand(commands, "锁定参数", () => activity.OnSPECTScanCommand("LockAcqParamCommand", null));
            AddCommand(commands, "应用", () => activity.OnSPECTScanCommand(NovelSPECTScanTOMOAcqActivity_New.NovelTOMOAcqCommandDefine.TOMOStartAcqCommand, null));
            AddCommand(commands, "保存参数", () => activity.SaveActivityParam(paramFolder));
            AddCommand(commands, "读取参数", () => activity.ReadActivityParam(paramFolder));

            var root = new DockPanel();
            DockPanel.SetDock(commands, Dock.Top);
            root.Children.Add(commands);
            root.Children.Add(widget);
            app.Run(new Window() { Title = "SPECT TOMO", Width = 1000, Height = 800, Content = root });
        }

        private static void AddCommand(Panel panel, string text, Action action)
        {
            var button = new Button() { Content = text, Margin = new Thickness(5) };
            button.Click += (sender, e) => action();
            panel.Children.Add(button);
        }
    }
}
