using System.Windows.Controls;

namespace NovelSPECTScanTOMOAcqActivity.Controls.Other
{
    /// <summary>
    /// AcqFOVSet.xaml 的交互逻辑
    /// </summary>
    public partial class AcqFOVSet : UserControl
    {
        /// <summary>
        /// Builds the FOV controls declared in the XAML; a changed FOV value or scan direction
        /// recalculates the table position.
        /// </summary>
        public AcqFOVSet()
        {
            InitializeComponent();
        }

        private void FovParam_SourceUpdated(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            (DataContext as NovelSPECTAcqParamControl.MainParamCtrls.ViewModels.AcqMainCtrlViewModel)?.CalcTablePositionCommand.Execute(null);
        }

        private void ScanDirection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            (DataContext as NovelSPECTAcqParamControl.MainParamCtrls.ViewModels.AcqMainCtrlViewModel)?.CalcTablePositionCommand.Execute(null);
        }
    }
}
