/*
 * A public class with only an empty constructor; it stores no state and does not derive from
 * BaseViewModel.
 */
using NovelSPECTAcqParamControl.MainParamCtrls.ViewModels;


namespace NovelSPECTScanTOMOAcqActivity.Controls.Other.ViewModels
{
    public class AcqTableHeightSetViewModel
    {
        public AcqTableHeightSetViewModel()
        {
            
        }
    }
}
