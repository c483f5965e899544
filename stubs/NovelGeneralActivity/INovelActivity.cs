// Stand-in for the workstation host: what every activity is to the host.
namespace NovelGeneralActivity
{
    public interface INovelActivity
    {
    }

    public enum eActivityStateType
    {
    }
}
