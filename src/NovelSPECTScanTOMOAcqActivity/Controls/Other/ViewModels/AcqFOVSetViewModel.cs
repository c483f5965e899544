/*
 * An internal class with only an empty constructor and no state.
 */
namespace NovelSPECTScanTOMOAcqActivity.Controls.Other.ViewModels
{
    class AcqFOVSetViewModel
    {
        public AcqFOVSetViewModel()
        {

        }
    }
}
