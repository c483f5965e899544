using System.Windows;
using System.Windows.Controls;

namespace NovelSPECTScanTOMOAcqActivity.Controls.Other
{
    /// <summary>
    /// AcqDetectorSet.xaml 的交互逻辑
    /// </summary>
    public partial class AcqDetectorSet : UserControl
    {      
        /// <summary>
        /// Builds the detector controls declared in the XAML; a new gantry mode goes to the view
        /// model's GantryModeChanged command.
        /// </summary>
        public AcqDetectorSet()
        {
            InitializeComponent();
        }

        private void GantryMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            (DataContext as NovelSPECTAcqParamControl.MainParamCtrls.ViewModels.AcqMainCtrlViewModel)?.GantryModeChanged.Execute(null);
        }
    }

}
