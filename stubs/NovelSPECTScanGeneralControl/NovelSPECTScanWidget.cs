// Stand-in for the workstation host: the scan widget that shows an acquisition activity: a title,
// the activity's parameter controls as pages (page 0 = position parameters, page 1 = more position
// parameters), a command bar, and the image panels (energy windows and CT) with the CT page. A
// parameter change that one control reports is passed on to the other controls.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace NovelSPECTScanGeneralControl
{
    public class NovelSPECTScanWidget : UserControl, INovelSPECTScanParamControlEventHandle
    {
        public enum enPositionParamPage
        {
            pos_parm = 0,
            ext_parm = 1
        }

        private readonly TextBlock m_title = new TextBlock { FontWeight = FontWeights.Bold, Margin = new Thickness(4) };
        private readonly TabControl m_pages = new TabControl();
        private readonly WrapPanel m_commandBar = new WrapPanel { HorizontalAlignment = HorizontalAlignment.Right };
        private readonly List<INovelSPECTScanParamControl> m_paramControls = new List<INovelSPECTScanParamControl>();
        private readonly Dictionary<string, ButtonBase> m_commandButtons = new Dictionary<string, ButtonBase>();
        private readonly List<NovelSPECTScanImagePanel> m_energyPanels = new List<NovelSPECTScanImagePanel>();
        private readonly NovelCTScanImagePanel m_ctPanel = new NovelCTScanImagePanel();

        public NovelSPECTScanWidget()
        {
            CTPage = new NovelCTPage(m_ctPanel.GetScoutImageController(0));
            var root = new DockPanel();
            DockPanel.SetDock(m_title, Dock.Top);
            DockPanel.SetDock(m_commandBar, Dock.Bottom);
            root.Children.Add(m_title);
            root.Children.Add(m_commandBar);
            root.Children.Add(m_pages);
            Content = root;
        }

        public INovelSPECTScanWidgetCommandOwner CommandOwner { get; set; }

        /// <summary>Whether the widget is in the CT workflow.</summary>
        public bool CTMode { get; set; }

        public bool CTModeFinished { get; set; }

        public NovelCTPage CTPage { get; private set; }

        /// <summary>Index of the parameter page shown (-1 before any is added).</summary>
        public int CurrentPositionPageIndex
        {
            get { return m_pages.SelectedIndex; }
        }

        public void SetTitle(string title)
        {
            m_title.Text = title;
        }

        /// <summary>Adds a parameter control as a page named after its ParamControlName.</summary>
        public void AddScanParamControl(UIElement control)
        {
            if (control == null)
                return;
            var paramControl = control as INovelSPECTScanParamControl;
            if (paramControl != null)
            {
                paramControl.ParamControlEventHandle = this;
                m_paramControls.Add(paramControl);
            }
            m_pages.Items.Add(new TabItem { Header = paramControl != null ? paramControl.ParamControlName : "", Content = control });
            if (m_pages.SelectedIndex < 0)
                m_pages.SelectedIndex = 0;
        }

        public void OnParamChanged(INovelSPECTScanParamControl sourceParamControl, string paramName, object paramData)
        {
            foreach (var paramControl in m_paramControls.Where(c => c != sourceParamControl))
                paramControl.RespondParamChanged(sourceParamControl, paramName, paramData);
        }

        public void TurnToPositionParamPage(enPositionParamPage page)
        {
            if ((int)page < m_pages.Items.Count)
                m_pages.SelectedIndex = (int)page;
        }

        /// <summary>Replaces the command bar: one button per command in ButtonPos order; a click goes to CommandOwner.</summary>
        public void SetCommands(NovelSPECTScanCommandInfo[] commands)
        {
            m_commandBar.Children.Clear();
            m_commandButtons.Clear();
            if (commands == null)
                return;
            foreach (var command in commands.OrderBy(c => c.ButtonPos))
            {
                ButtonBase button = command.CommandType == NovelSPECTScanCommandInfo.eCommandType.checkOrAPP
                    ? (ButtonBase)new ToggleButton() : new Button();
                button.Content = command.DisplayText;
                button.Margin = new Thickness(4);
                button.MinWidth = 70;
                string commandID = command.CommandID;
                button.Click += (s, e) => { if (CommandOwner != null) CommandOwner.OnSPECTScanCommand(commandID, null); };
                m_commandBar.Children.Add(button);
                if (commandID != null)
                    m_commandButtons[commandID] = button;
            }
        }

        /// <summary>Enables or checks the button of the command; unknown IDs are ignored.</summary>
        public void UpdateCommandState(string commandID, eSPECTScanWidgetCommandState state)
        {
            ButtonBase button;
            if (commandID == null || !m_commandButtons.TryGetValue(commandID, out button))
                return;
            var toggle = button as ToggleButton;
            switch (state)
            {
                case eSPECTScanWidgetCommandState.Enabled:
                    button.IsEnabled = true;
                    break;
                case eSPECTScanWidgetCommandState.Checked:
                    if (toggle != null) toggle.IsChecked = true;
                    break;
            }
        }

        /// <summary>The panel of energy window index (created on first request); null for a negative index.</summary>
        public NovelSPECTScanImagePanel GetSPECTScanImagePanelAt(int index)
        {
            if (index < 0)
                return null;
            while (m_energyPanels.Count <= index)
                m_energyPanels.Add(new NovelSPECTScanImagePanel());
            return m_energyPanels[index];
        }

        public NovelCTScanImagePanel GetCTImagePanel()
        {
            return m_ctPanel;
        }
    }
}
