// Stand-in for the workstation host: converts the TOMO parameters into the acquisition command
// sent to the acquisition server.
using NovelBusMessageDefine.SPECTScan;

namespace NovelSPECTAcqDefine
{
    public class NovelSPECTAcqParamHelper
    {
        private static readonly NovelSPECTAcqParamHelper _instance = new NovelSPECTAcqParamHelper();

        public static NovelSPECTAcqParamHelper Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Fills acqParam (created when null) from the parameters; NCmdUID is left to the caller.
        /// False when the parameters or one of their four sections are null.
        /// </summary>
        public bool SetTomoAcqParam(NovelTomoScanParam scanParam, ref NmScanEntireProtoParam acqParam)
        {
            if (scanParam == null || scanParam.genenralScanParam == null || scanParam.locationScanParam == null
                || scanParam.detectorImageParam == null || scanParam.tomoStopCriteria == null)
            {
                return false;
            }
            if (acqParam == null)
            {
                acqParam = new NmScanEntireProtoParam();
            }

            NovelGeneralScanParam general = scanParam.genenralScanParam;
            acqParam.NScanType = (int)general.eScanType;
            acqParam.StrActivityName = general.strActivityName ?? "";
            acqParam.StrSeriesName = general.strSeriesName ?? "";

            NovelDetectorImaging det = scanParam.detectorImageParam;
            DetImageParam detImage = new DetImageParam
            {
                StrCollName = det.strCollName ?? "",
                NCollID = det.nCollID,
                StrEnergySession = det.strEnergySession ?? "",
                BUseFloodCorr = det.bUseFloodCorr,
                NMatrixX = det.nMatrixX,
                NMatrixY = det.nMatrixY,
                FZoom = det.dZoom,
                NPanX = det.dPanX,
                NPanY = det.dPanY,
                FPixelSizeX = det.dPixelSizeX,
                FPixelSizeY = det.dPixelSizeY
            };
            foreach (NovelDetectorImaging.NovelSingleDetectorInfo info in det.vecSingleDetectorInfo)
            {
                if (info != null && info.bDetectorUsed)
                {
                    detImage.VecUsedDetector.Add((int)info.eDetectorIndex);
                }
            }
            acqParam.DetImageParam = detImage;

            NovelScanLocationParam location = scanParam.locationScanParam;
            acqParam.ScanLocationParam = new ScanLocationParam
            {
                NDetectorMode = (int)location.eDetectorMode,
                NPatientPosition = (int)location.ePatientPosType,
                NPatientOrientation = (int)location.ePatientOrienType,
                NRotationDir = (int)location.eRotationDir,
                DStartingAngle = location.dStartingAngle,
                FTableHeight = location.nTableHeight,
                BBodyContour = location.bBodyContour,
                BScanOnExtender = location.bScanOnExtender
            };

            NovelTomoScanStopCriteria stop = scanParam.tomoStopCriteria;
            acqParam.TomoStopParam = new TomoStopParam
            {
                NTomoScanMode = (int)stop.eTomoScanMode,
                DImagingArc = stop.dImagineArc,
                DStepAngle = stop.dStepAngle,
                NNumberOfAngles = stop.nNumberOfAngles,
                BStopOnTime = stop.bStopOnTime,
                BStopByCounts = stop.bStopByCounts,
                NTimePerAngle = stop.nTimePerAngle,
                NKCountsPerAngle = stop.nKCountsPerAngle,
                NReachOnDetector = (int)stop.eReachOnDetector,
                StrReachOnEnergySet = stop.strReachOnEnergySet ?? "",
                DRotationSpeed = stop.dRotationSpeed,
                NRotations = stop.nDynamicTomoRotations,
                NNumberOfFOV = stop.nNumberOfFOV_WB,
                NOverlapPixels = stop.nOverlapPixels4FOVs,
                NScanDirection = (int)stop.strScanDirection,
                DStartScanPos = stop.nStartScanPos,
                DStopScanPos = stop.nStopScanPos,
                BEnableCT = stop.bEnableCT
            };
            return true;
        }
    }
}
