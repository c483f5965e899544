using NovelGeneralActivity;
using NovelSPECTScanTOMOAcqActivity.Activity;

namespace NovelSPECTScanTOMOAcqActivity.GFCreator
{
    /// <summary>
    /// Creates this plug-in's activity for the host; other names get null.
    /// </summary>
    public class NovelGFCreator : NovelGeneralCreatorNS.INovelGeneralCreator
    {
        public INovelActivity CreateActivity(string strActivityName)
        {
            if (strActivityName != "NovelSPECTScanTOMOAcqActivity")
            {
                return null;
            }
            return new NovelSPECTScanTOMOAcqActivity_New();
        }
    }
}
