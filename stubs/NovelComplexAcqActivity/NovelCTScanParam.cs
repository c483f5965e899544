// Stand-in for the workstation host: the CT part of a hybrid acquisition, as the CT protocol controls hand it over.
namespace NovelComplexAcqActivity.NovelCTParamCtrls.Utils
{
    public class NovelCTScanParam
    {
    }
}
