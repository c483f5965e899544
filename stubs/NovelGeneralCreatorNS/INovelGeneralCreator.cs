// Stand-in for the workstation host: what a plug-in's DllMain hands the host to create its activities.
using NovelGeneralActivity;

namespace NovelGeneralCreatorNS
{
    public interface INovelGeneralCreator
    {
        INovelActivity CreateActivity(string strActivityName);
    }
}
