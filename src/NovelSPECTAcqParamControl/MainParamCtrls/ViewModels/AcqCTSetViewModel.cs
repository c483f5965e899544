/*
 * Exposes the CT settings model to bindings; the property is null until assigned from outside and
 * raises no change notification itself.
 */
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
        /// CT设置
        /// </summary>
        public Models.AcqCTSetModel AcqCTSet
        {
            get;
            set;
        }

        #endregion
        
    }
}
