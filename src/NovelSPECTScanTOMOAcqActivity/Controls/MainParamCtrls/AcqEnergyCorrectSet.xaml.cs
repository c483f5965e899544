using System.Windows;
using System.Windows.Controls;

namespace NovelSPECTScanTOMOAcqActivity.Controls.MainParamCtrls
{
    /// <summary>
    /// AcqEnergyCorrectSet.xaml 的交互逻辑
    /// </summary>
    public partial class AcqEnergyCorrectSet : UserControl
    {
        /// <summary>
        /// Code-behind only builds the controls declared in the XAML; it adds no logic.
        /// </summary>
        public AcqEnergyCorrectSet()
        {
            InitializeComponent();
        }

        private void EnergyPreset_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            (DataContext as NovelSPECTAcqParamControl.MainParamCtrls.ViewModels.AcqMainCtrlViewModel)?.EnergySelectionChanged.Execute(null);
        }
    }
}
