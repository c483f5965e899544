using NovelSPECTAcqDefine;

namespace NovelSPECTAcqParamControl.MainParamCtrls.ViewModels
{
    public class AcqCTSetViewModel : BaseViewModel
    {
        #region 构造函数
        public AcqCTSetViewModel()
        {
        }
        #endregion

        #region 属性

        /// <summary>
        /// 采集停止条件
        /// </summary>
        public Models.AcqCTSetModel AcqStopCondition
        {
            // Starts null and raises no change notification when set, so assign it before the view
            // binds.
            get;
            set;
        }

        #endregion
        
    }
}
