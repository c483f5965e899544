/*
 * Code-behind for a user control that only loads its XAML layout; all behavior lives in the
 * markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace NovelSPECTScanTOMOAcqActivity.Controls.MainParamCtrls
{
    /// <summary>
    /// AcqStopDynamic.xaml 的交互逻辑
    /// </summary>
    public partial class AcqStopDynamic : UserControl
    {
        public AcqStopDynamic()
        {
            InitializeComponent();
        }
    }
}
