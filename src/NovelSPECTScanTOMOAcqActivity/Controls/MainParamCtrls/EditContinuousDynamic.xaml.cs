using System.Windows;
using System.Windows.Controls;
using NovelSPECTScanTOMOAcqActivity.Controls.MainParamCtrls.Models;

namespace NovelSPECTScanTOMOAcqActivity.Controls.MainParamCtrls
{
    /// <summary>
    /// EditContinuousDynamic.xaml 的交互逻辑
    /// </summary>
    public partial class EditContinuousDynamic : Window
    {
        public EditContinuousDynamic()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Runs InitializeComponent first through the parameterless constructor, then binds the
        /// whole window to dataContext.
        /// </summary>
        public EditContinuousDynamic(object dataContext)
            : this()
        {
            this.DataContext = dataContext;
        }


        private void Rotations_SourceUpdated(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            (DataContext as NovelSPECTAcqParamControl.MainParamCtrls.ViewModels.AcqMainCtrlViewModel)?.ScanTypeChanged.Execute(null);
        }
    }
}
