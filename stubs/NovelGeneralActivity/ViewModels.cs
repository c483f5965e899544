// Stand-in for the workstation host: the namespace of the host's shared activity view models (imported by the plug-in, no type used).
namespace NovelGeneralActivity.ViewModels
{
    public static class NovelGeneralActivityViewModelsMarker { }
}
