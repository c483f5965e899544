/*
 * Hands each caller a new NovelGFCreator through the INovelGeneralCreator interface.
 */
namespace NovelGeneralFactoryNS
{
    public class DllMain
    {
        public NovelGeneralCreatorNS.INovelGeneralCreator CreateGFCreator()
        {
            return new NovelSPECTScanTOMOAcqActivity.GFCreator.NovelGFCreator();
        }
    }
}
