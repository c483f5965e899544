// Stand-in for the workstation host: the SPECT acquisition parameter records. Public fields
// (callers pass them by ref); XML-serializable (NovelTools saves NovelTomoScanParam).
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NovelSPECTAcqDefine
{
    public class NovelScanLocationParam
    {
        public enum GantryDetectorMode { H = 0, L = 1, FullRing = 2 }

        public enum NovelPatientPositionType { FeetFirst = 0, Erect = 1, Semi_Erect = 2, Semi_Recumbent = 3, Recumbent = 4, Hyper = 5, Prone = 6 }

        public enum NovelPatientOrientationType { HeadFirst = 0, Supine = 1, Prone = 2, Decubitus = 3, RightLateral = 4, LeftLateral = 5, Left_Anterior_Oblique = 6 }

        public enum RotationDirectionType { Clockwise = 0, CounterClockwise = 1 }

        public enum ScanDirection { TableIn = 0, TableOut = 1 }

        public GantryDetectorMode eDetectorMode;
        public NovelPatientPositionType ePatientPosType;
        public NovelPatientOrientationType ePatientOrienType;
        public RotationDirectionType eRotationDir;
        public double dStartingAngle;
        public bool bBodyContour;
        public bool bScanOnExtender;
        public bool bDefaultAcqTableHeight;
        public float nDefaultTableHeight;
        public float nDefinitionTableHeight;
        public float nTableHeight;
        public double nTableTraverse;
    }

    public class NovelTomoScanStopCriteria
    {
        public enum TomoScanMode { STEP_MODE = 0, CONTINUAL_MODE = 1 }

        public enum CountsReachOnDetectorType { Detector1 = 0, Detector2 = 1, BothDetectors = 2 }

        public TomoScanMode eTomoScanMode;
        public bool bContinuous;
        public double dImagineArc;
        public double dStepAngle;
        public int nNumberOfAngles;
        public bool bStopOnTime;
        public bool bStopByCounts;
        /// <summary>0 = seconds, otherwise minutes (as shown); nTimePerAngle is always ms.</summary>
        public int ndateUnit;
        public int nTimePerAngle;
        public int nKCountsPerAngle;
        public CountsReachOnDetectorType eReachOnDetector;
        public string strReachOnEnergySet;
        public int nRotationSpeedUnit;
        public double dRotationSpeed;
        public int nDynamicTomoRotations;
        public int nNumberOfFOV_WB;
        public int nOverlapPixels4FOVs;
        public NovelScanLocationParam.ScanDirection strScanDirection;
        public double nStartScanPos;
        public double nStopScanPos;
        public bool bEnableCT;
        public bool bEnableScoutByNM;
    }

    public class NovelGatedTomoScanStopCriteria
    {
        public bool bEnableCT;
        public bool bEnableScoutByNM;
    }

    public class NovelDetectorImaging
    {
        public enum NovelDetectorIndex { NOVEL_DETECTOR_1 = 0, NOVEL_DETECTOR_2 = 1 }

        public class NovelSingleDetectorInfo
        {
            public NovelDetectorIndex eDetectorIndex;
            public bool bDetectorUsed;
            public string strDetViewID;
        }

        public int nDetectorNumber;
        public List<NovelSingleDetectorInfo> vecSingleDetectorInfo = new List<NovelSingleDetectorInfo>();
        public string strCollName;
        public int nCollID;
        public string strEnergySession;
        public bool bUseFloodCorr;
        public int nMatrixX = 128;
        public int nMatrixY = 128;
        public float dZoom = 1f;
        public int dPanX;
        public int dPanY;
        /// <summary>Pixel size in mm, written by SPECTAcqParamFun.CalcPixelSize.</summary>
        public float dPixelSizeX;
        public float dPixelSizeY;
    }

    public class NovelGeneralScanParam
    {
        public NovelScanType eScanType;
        public string strActivityName;
        public string strSeriesName;
        public string strBodyPart;
        public string strOperatorName;
        public string strOtherInformation;
        public bool bAutoProceed;
        public bool bAutoOpenDetectors;
        public bool bAutoUpload;
        public bool bListModeAcqSyn;
    }

    public class NovelDynamicScanStopCriteria
    {
        public class PlanarDynamicPhaseParam
        {
            public int nPhaseID;
            public string strPhaseName;
            public int nFrameWithinPhase;
            public int nEachFrameTime;
            public int nDelayBetween2Frames;
            public int nDelayBeforePhase;
            public int nTotalPhaseTime;
        }

        public List<PlanarDynamicPhaseParam> vecPlanarDynamicPhase = new List<PlanarDynamicPhaseParam>();
    }

    public class NovelStaticScanStopCriteria
    {
    }

    [XmlInclude(typeof(NovelGatedTomoScanParam))]
    public class NovelTomoScanParam
    {
        public NovelGeneralScanParam genenralScanParam = new NovelGeneralScanParam();
        public NovelScanLocationParam locationScanParam = new NovelScanLocationParam();
        public NovelDetectorImaging detectorImageParam = new NovelDetectorImaging();
        public NovelTomoScanStopCriteria tomoStopCriteria = new NovelTomoScanStopCriteria();
    }

    /// <summary>
    /// Written under the base's root name, so a file saved from either type reads back with
    /// XmlSerializer(typeof(NovelTomoScanParam)).
    /// </summary>
    [XmlRoot("NovelTomoScanParam")]
    public class NovelGatedTomoScanParam : NovelTomoScanParam
    {
    }
}
