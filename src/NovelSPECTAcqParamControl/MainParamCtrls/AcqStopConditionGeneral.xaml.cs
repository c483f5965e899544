/*
 * WPF code-behind for the stop-condition control, registered with the scan parameter framework
 * under the ID "AcqStopConditionGeneral". Its interface members are passive: parameter changes are
 * ignored and every query returns null.
 */
using System.Windows.Controls;
using NovelSPECTScanGeneralControl;

namespace NovelSPECTAcqParamControl.MainParamCtrls
{
    /// <summary>
    /// AcqStopConditionGeneral.xaml 的交互逻辑
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class AcqStopConditionGeneral : UserControl, INovelSPECTScanParamControl
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public AcqStopConditionGeneral()
        {
            this.InitializeComponent();

        }

        /// <summary>
        /// Private view model property, not assigned anywhere in this class.
        /// </summary>
        private ViewModels.AcqStopConditionGeneralViewModel AcqStop { get; set; }

        /// <summary>
        /// 参数控制名称
        /// </summary>
        public string ParamControlName
        {
            get
            {
                return "停止条件";
            }
           
        }


        /// <summary>
        /// 参数控制ID
        /// </summary>
        public string ParamControlID
        {
            get 
            {
                return "AcqStopConditionGeneral";
            }
        }


        /// <summary>
        /// Empty, so parameter changes from other controls leave this control unchanged.
        /// </summary>
        public void RespondParamChanged(INovelSPECTScanParamControl sourceParamControl, string paramName, object paramData)
        {

        }


        /// <summary>
        /// Returns null for any paramName.
        /// </summary>
        public object GetParamValue(string paramName)
        {
            return null;
        }


        public INovelSPECTScanParamControlEventHandle ParamControlEventHandle { get; set; }

    }
}
