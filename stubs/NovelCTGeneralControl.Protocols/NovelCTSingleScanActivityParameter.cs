// Stand-in for the workstation host: one CT scan protocol of the CT protocol list; the scout
// controllers use it as the tag of that protocol's CT scan scope.
namespace NovelCTGeneralControl.Protocols
{
    public class NovelCTSingleScanActivityParameter
    {
    }
}
