/*
 * WPF code-behind for the detector settings control, registered with the scan parameter framework
 * under the ID "AcqDetectorSet". Its interface members are passive: change notifications are
 * ignored and every parameter query returns null. Its only active path is the gantry mode
 * selector, which hands the change on to the main acquisition view model found in the DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using NovelSPECTScanGeneralControl;

namespace NovelSPECTAcqParamControl.MainParamCtrls
{
    /// <summary>
    /// AcqDetectorSet.xaml 的交互逻辑
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class AcqDetectorSet : UserControl, INovelSPECTScanParamControl
    {
        public AcqDetectorSet()
        {
            this.InitializeComponent();
        }

        #region 实现INovelSPECTScanParamControl接口
        /// <summary>
        /// 参数控制名称
        /// </summary>
        public string ParamControlName
        {
            get
            {
                return "探头设置";
            }
        }

        /// <summary>
        /// 参数控制ID
        /// </summary>
        public string ParamControlID
        {
            get
            {
                return "AcqDetectorSet";
            }
        }
        /// <summary>
        /// 获取参数值
        /// </summary>
        /// <param name="paramName">参数名称</param>
        /// <returns>参数值</returns>
        public object GetParamValue(string paramName)
        {
            // Null for any paramName.
            return null;
        }
        /// <summary>
        /// 响应参数改变事件
        /// </summary>
        /// <param name="sourceParamControl">事件源</param>
        /// <param name="paramName">参数名称</param>
        /// <param name="paramData">参数值</param>
        public void RespondParamChanged(INovelSPECTScanParamControl sourceParamControl,
                string paramName, object paramData)
        {
            // Do nothing.
        }
        /// <summary>
        /// 参数改变事件处理
        /// </summary>
        public INovelSPECTScanParamControlEventHandle ParamControlEventHandle { get; set; }

        #endregion

        /// <summary>
        /// Runs the view model's GantryModeChanged command with a null parameter. If the
        /// DataContext is missing or is not an AcqMainCtrlViewModel, the null-conditional call
        /// skips the command silently and the selection change has no further effect.
        /// </summary>
        private void GantryMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            (DataContext as ViewModels.AcqMainCtrlViewModel)?.GantryModeChanged.Execute(null);
        }
    }
}
