// Stand-in for the workstation host: a parameter control shown in the scan widget, and the
// receiver of its parameter changes.
namespace NovelSPECTScanGeneralControl
{
    public interface INovelSPECTScanParamControl
    {
        string ParamControlName { get; }

        string ParamControlID { get; }

        INovelSPECTScanParamControlEventHandle ParamControlEventHandle { get; set; }

        void RespondParamChanged(INovelSPECTScanParamControl sourceParamControl, string paramName, object paramData);

        object GetParamValue(string paramName);
    }

    public interface INovelSPECTScanParamControlEventHandle
    {
        void OnParamChanged(INovelSPECTScanParamControl sourceParamControl, string paramName, object paramData);
    }
}
