// Stand-in for the workstation host: what an acquisition adds to its parameters when its images are saved as DICOM.
using System.Collections.Generic;
using NovelDBDefine.DTO.Scan;

namespace NovelSPECTAcqDicomHelperNS
{
    public class NovelSPECTDICOMInfo
    {
        public RegisterDTO CurrentRegist;
        public string strAcqImagePath;
        public List<object> FrameInfoList;
        public List<object> ROIInfoList;
        /// <summary>16 comma-separated values, row by row.</summary>
        public string strNM2CTRegistrationMatrix;
        public List<string> ImagePositionPatientList;
        public List<string> ImageOrientationPatient;
    }
}
