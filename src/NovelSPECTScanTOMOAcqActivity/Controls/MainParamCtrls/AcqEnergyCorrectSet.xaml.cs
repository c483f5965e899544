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
        /// Builds the controls declared in the XAML; a new energy preset goes to the view model's
        /// EnergySelectionChanged command.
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
