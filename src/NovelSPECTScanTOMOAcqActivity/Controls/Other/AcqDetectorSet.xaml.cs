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
        /// Loads the empty XAML grid; this panel adds no controls of its own.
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
