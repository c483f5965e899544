// Stand-in for the workstation host: the protocol interface namespace (imported by the plug-in, no type used).
namespace NovelProtocolInterface
{
    public static class NovelProtocolInterfaceMarker { }
}
