/*
 * Code-behind for a user control whose content and bindings come entirely from its XAML; it adds
 * no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using NovelSPECTScanTOMOAcqActivity.Controls.MainParamCtrls.Models;

namespace NovelSPECTScanTOMOAcqActivity.Controls.MainParamCtrls
{
    /// <summary>
    /// AcqImageSet.xaml 的交互逻辑
    /// </summary>
    public partial class AcqImageSet : UserControl
    {
        public AcqImageSet()
        {
            InitializeComponent();
        }
    }
}
