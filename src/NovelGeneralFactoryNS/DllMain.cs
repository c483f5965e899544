namespace NovelGeneralFactoryNS
{
    public class DllMain
    {
        /// <summary>
        /// Each call builds and returns a new creator instance.
        /// </summary>
        public NovelGeneralCreatorNS.INovelGeneralCreator CreateGFCreator()
        {
            NovelSPECTScanTOMOAcqActivity.GFCreator.NovelGFCreator creator = new NovelSPECTScanTOMOAcqActivity.GFCreator.NovelGFCreator();
            return creator;
        }
    }
}
