// Stand-in for the workstation host: the theme namespace (imported by the plug-in, no type used).
namespace NovelThemes
{
    public static class NovelThemesMarker { }
}
