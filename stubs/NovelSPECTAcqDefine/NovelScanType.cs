// Stand-in for the workstation host: the scan types of the SPECT/CT workstation.
namespace NovelSPECTAcqDefine
{
    public enum NovelScanType
    {
        NOVEL_SCAN_TOMO = 0,
        NOVEL_SCAN_GATED_TOMO,
        NOVEL_SCAN_WHOLE_BODY_TOMO,
        Dynamic,
        Continuous,
        CTWhole,
        CTDiagnostic,
        TGRTG_WHOLE,
        TGRTG_HEART,
        TGRTG_TIMEDYN,
        Scout_Topogram,
        NovelSPECTScanMPS,
        NovelSPECTMPHCalibrationScan,
        Custom
    }
}
