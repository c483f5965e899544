// Stand-in for the workstation host: database namespaces the plug-in imports without using a type from them.
namespace NovelDBDefine.BasicDB
{
    public static class NovelBasicDBMarker { }
}

namespace NovelDBDefine.ScanDB
{
    public static class NovelScanDBMarker { }
}
