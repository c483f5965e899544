// Stand-in for the workstation host: the DICOM writer cannot be had here, so a save request is only logged.
using NovelLogManagement;
using NovelSPECTAcqDefine;

namespace NovelSPECTAcqDicomHelperNS
{
    public class NovelSPECTSaveDICOMParamHelper
    {
        private static readonly NovelSPECTSaveDICOMParamHelper instance = new NovelSPECTSaveDICOMParamHelper();

        public static NovelSPECTSaveDICOMParamHelper Instance { get { return instance; } }

        private NovelSPECTSaveDICOMParamHelper() { }

        /// <summary>
        /// False when either argument is missing; otherwise the request is logged and accepted.
        /// </summary>
        public bool SetSaveMultiDICOMParam(NovelTomoScanParam scanParam, NovelSPECTDICOMInfo dicomInfo)
        {
            if (scanParam == null || dicomInfo == null)
            {
                return false;
            }
            NovelLog.WriteLog(Log4NetLevel.Debug, "NovelMedicalStation", "NovelSPECTSaveDICOMParamHelper",
                "Save DICOM to {0}, NM to CT registration {1}", dicomInfo.strAcqImagePath, dicomInfo.strNM2CTRegistrationMatrix);
            return true;
        }
    }
}
