// Stand-in for the workstation host: the DICOM helper's old namespace name (imported by the plug-in, no type used).
namespace NovelSPECTAcqDicomHelper
{
    public static class NovelSPECTAcqDicomHelperMarker { }
}
