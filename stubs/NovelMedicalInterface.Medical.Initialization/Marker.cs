// Stand-in for the workstation host: the initialization namespace (imported by the plug-in, no type used).
namespace NovelMedicalInterface.Medical.Initialization
{
    public static class NovelInitializationMarker { }
}
