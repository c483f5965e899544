/*
 * WPF code-behind for a parameter control that joins the scan parameter framework under a fixed
 * display name and the ID "CTSetParam", ignores every change notification and returns null for
 * every parameter query.
 */
using NovelSPECTScanGeneralControl;
using System.Windows.Controls;

namespace NovelSPECTAcqParamControl.MainParamCtrls
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class AcqCTSet : UserControl, INovelSPECTScanParamControl
    {
        public AcqCTSet()
        {
            this.InitializeComponent();
        }

        public string ParamControlName
        {
            get
            {
                return "CT设置";
            }
        }

        public string ParamControlID
        {
            get
            {
                return "CTSetParam";
            }
        }

        public void RespondParamChanged(INovelSPECTScanParamControl sourceParamControl, string paramName, object paramData)
        {
            // Do nothing.
        }
        /// <summary>
        /// Returns null whatever paramName is, so callers get no value from this control.
        /// </summary>
        public object GetParamValue(string paramName)
        {
            return null;
        }

        public INovelSPECTScanParamControlEventHandle ParamControlEventHandle { get; set; }
    }
}
