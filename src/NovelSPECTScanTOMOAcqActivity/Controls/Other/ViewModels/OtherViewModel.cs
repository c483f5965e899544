/*
 * Groups the detector, FOV and table-height models, each created when the view model is built.
 * Assigning a new instance through any of these setters raises no PropertyChanged.
 */
using NovelSPECTAcqParamControl.MainParamCtrls.ViewModels;
using NovelSPECTScanTOMOAcqActivity.Controls.Other.Models;

namespace NovelSPECTScanTOMOAcqActivity.Controls.Other.ViewModels
{
    public class OtherViewModel : BaseViewModel
    {
        public AcqOtherDetectorSetModel AcqDetectorSet { get; set; } = new AcqOtherDetectorSetModel();
        public AcqFOVSetModel AcqFOVSet { get; set; } = new AcqFOVSetModel();
        public AcqTableHeightSetModel AcqTableHeightSet { get; set; } = new AcqTableHeightSetModel();
        public OtherViewModel()
        {
			 
        }
    }
}
