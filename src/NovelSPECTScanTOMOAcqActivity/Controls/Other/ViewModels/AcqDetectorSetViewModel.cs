/*
 * An internal class with an empty constructor that holds no state.
 */
namespace NovelSPECTScanTOMOAcqActivity.Controls.Other.ViewModels
{
    class AcqDetectorSetViewModel
    {
        public AcqDetectorSetViewModel()
        {

        }
    }
}
