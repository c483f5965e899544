/*
 * Exposes the detector-position model to bindings; it stays null until a caller assigns it, and
 * replacing it raises no notification here.
 */
using NovelSPECTAcqDefine;

namespace NovelSPECTAcqParamControl.MainParamCtrls.ViewModels
{
    public class AcqDetectorSetViewModel : BaseViewModel
    {
        #region 构造函数
        public AcqDetectorSetViewModel()
        {
        }
        #endregion

        #region 属性

        /// <summary>
        /// 探头体位
        /// </summary>
        public Models.AcqDetectorSetModel AcqDetectorSet
        {
            get;
            set;
        }

        #endregion
        
    }
}
