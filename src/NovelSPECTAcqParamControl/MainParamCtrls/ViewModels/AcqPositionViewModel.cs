/*
 * Exposes an AcqPositionModel to a view and has no logic of its own.
 */
using NovelSPECTAcqDefine;
using NovelSPECTAcqParamControl.MainParamCtrls.Utils;
using NovelSPECTAcqParamControl.MainParamCtrls.Models;
using NovelSPECTAcqParamControl.MainParamCtrls.ViewModels;
using NovelSPECTAcqParamControl.MainParamCtrls.Utils.NovelRules;

namespace NovelSPECTAcqParamControl.MainParamCtrls.ViewModels
{
    public class AcqPositionViewModel : BaseViewModel
    {
        public AcqPositionViewModel()
        {

        }


        /// <summary>
        /// The model is null until the owner assigns it; as a plain auto-property it raises no
        /// PropertyChanged, so replacing it after binding does not update bound views.
        /// </summary>
        public AcqPositionModel PositionModel
        {
            get;
            set;
        }
    }

}
