/*
 * Exposes an AcqStopConditionGeneralModel to a view and has no logic of its own.
 */
using NovelSPECTAcqDefine;
using NovelSPECTAcqParamControl.MainParamCtrls.Utils;
using NovelSPECTAcqParamControl.MainParamCtrls.Models;
using NovelSPECTAcqParamControl.MainParamCtrls.Utils.NovelRules;

namespace NovelSPECTAcqParamControl.MainParamCtrls.ViewModels
{
    public class AcqStopConditionGeneralViewModel : BaseViewModel
    {
        public AcqStopConditionGeneralViewModel()
        {
        }

        /// <summary>
        /// The model is null until assigned; replacing it raises no PropertyChanged, so bound views
        /// keep the old instance.
        /// </summary>
        public AcqStopConditionGeneralModel AcqStopCondition
        {
            get;
            set;
        }
    }


}
