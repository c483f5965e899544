/*
 * Holds the patient-position part of a SPECT acquisition setup as bindable properties, and each
 * setter raises PropertyChanged. SetParams loads a NovelScanLocationParam and stop criteria into
 * the properties. GetParams writes position, orientation, detector mode, contour and extender
 * flags back, and the switch blocks map the enums to the strings "0" to "6" and back. Setting
 * PatientPositionType or DetectorMode rebuilds the orientation list from NovelSPECTAcqConfig and
 * puts back the chosen orientation. Setting IsScanOnExtenderEnable recomputes the allowed
 * scan-position range from configuration, then runs the callback registered with
 * OnScanExtenderChanged.
 */
using NovelMedicalPlatformConfigNS;
using NovelSPECTAcqDefine;
using NovelSPECTAcqParamControl.MainParamCtrls.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace NovelSPECTAcqParamControl.MainParamCtrls.Models
{
    /// <summary>
    /// Every setter below calls BaseViewModel.OnPropertyChanged with the property name as a literal
    /// string, so renaming a property means changing that string with it.
    /// </summary>
    public class AcqPositionModel : BaseViewModel
    {
        /// <summary>
        /// Starts at 100 until SetParams assigns the configured default or the stored height
        /// through TableHeight.
        /// </summary>
        private double tableHeight = 100;
        private double fieldOfViewDimensions = Convert.ToDouble(NovelMedicalPlatformConfig.Instance().GetAttributeValue(@"SystemConfig\ScanConfig\FieldOfViewDimensions", "Height")) / 10;
        private string patientPositionType;
        /// <summary>
        /// UpdateOrientationsDataSource fills this collection and then assigns it to
        /// PatientOrientationsDataSource, so after the first fill both names refer to this one
        /// instance.
        /// </summary>
        private ObservableCollection<NovelSPECTAcqConfigItem> patientOrientationsDataSource { get; set; } = new ObservableCollection<NovelSPECTAcqConfigItem>();
        /// <summary>
        /// Backing field of PatientOrientationsDataSource. It stays null until
        /// UpdateOrientationsDataSource first receives a non-empty item array.
        /// </summary>
        private ObservableCollection<NovelSPECTAcqConfigItem> patientOrientations;
        private ObservableCollection<NovelSPECTAcqConfigItem> patientPositionsDataSource;
        private string patientOrientationType;
        private int detectorMode;
        private bool isContourTracing;
        private double tablePosition;
        private string startTablePosition;
        private string endTablePosition;
        private Visibility btnShowMore;
        private int scanDirection;
        private int overlappingRange;
        /// <summary>
        /// The BedNumber setter keeps this at 1 or more.
        /// </summary>
        private int bedNumber;
        private bool bIsScanOnExtenderEnable;
        private string scanPart;
        /// <summary>
        /// GetParams copies this into dStartingAngle and SetParams reads it back from there. There
        /// is no range check on the way.
        /// </summary>
        public double AcqStartAngle
        {
            get
            {
                return acqStartAngle;
            }
            set
            {
                acqStartAngle = value;
                OnPropertyChanged("AcqStartAngle");
            }
        }

        /// <summary>
        /// Read-only and never announced through PropertyChanged. It returns the configured height
        /// divided by 10 held in fieldOfViewDimensions.
        /// </summary>
        public double DetectorWith
        {
            get
            {
                return fieldOfViewDimensions;
            }

        }
        public ObservableCollection<NovelSPECTAcqConfigItem> PatientPositionsDataSource
        {
            get
            {
                return patientPositionsDataSource;
            }

            set
            {
                patientPositionsDataSource = value;
                OnPropertyChanged("PatientPositionsDataSource");
            }
        }
        /// <summary>
        /// Reads and writes patientOrientations, not the similarly named auto-property
        /// patientOrientationsDataSource.
        /// </summary>
        public ObservableCollection<NovelSPECTAcqConfigItem> PatientOrientationsDataSource
        {
            get
            {
                return patientOrientations;
            }

            set
            {
                patientOrientations = value;
                OnPropertyChanged("PatientOrientationsDataSource");
            }
        }
        /// <summary>
        /// Must hold numeric text, normally "0" to "6". The setter hands it to Convert.ToInt32, so
        /// null counts as position 0, and non-numeric text throws FormatException after the new
        /// value has already been stored and announced.
        /// </summary>
        public string PatientPositionType
        {
            get
            {
                return patientPositionType;
            }
            set
            {
                patientPositionType = value;
                OnPropertyChanged("PatientPositionType");
                // Rebuilds the orientation list for the new position under the detector mode that
                // is already set.
                UpdateOrientationsDataSource(Convert.ToInt32(patientPositionType), (NovelScanLocationParam.GantryDetectorMode)DetectorMode);
            }
        }

        /// <summary>
        /// Stored as an int and cast to GantryDetectorMode wherever it is used. Changing it also
        /// rebuilds the orientation list, because GetPatientOrientations takes both the position
        /// and the mode.
        /// </summary>
        public int DetectorMode
        {
            get
            {
                return detectorMode;
            }
            set
            {
                detectorMode = value;
                OnPropertyChanged("DetectorMode");
                UpdateOrientationsDataSource(Convert.ToInt32(patientPositionType), (NovelScanLocationParam.GantryDetectorMode)DetectorMode);
            }
        }

        /// <summary>
        /// Numeric text matching the orientation switches in GetParams and SetParams. The setter
        /// does not touch the orientation list, so UpdateOrientationsDataSource can reassign it
        /// without calling back into itself.
        /// </summary>
        public string PatientOrientationType
        {
            get
            {
                return patientOrientationType;
            }
            set
            {
                patientOrientationType = value;
                OnPropertyChanged("PatientOrientationType");
            }
        }
        public bool IsContourTracing
        {
            get
            {
                return isContourTracing;
            }

            set
            {
                isContourTracing = value;
                OnPropertyChanged("IsContourTracing");
            }
        }

        public double TablePosition
        {
            get
            {
                return tablePosition;
            }

            set
            {
                tablePosition = value;
                OnPropertyChanged("TablePosition");
            }
        }
        public double TableHeight
        {
            get
            {
                return tableHeight;
            }
            set
            {
                tableHeight = value;
                OnPropertyChanged("TableHeight");
            }
        }

        /// <summary>
        /// GetParams sends IsContourTracing only while this is Visible; any other value sends
        /// false.
        /// </summary>
        public Visibility ContourTracingVisibility
        {
            get
            {
                return contourTracingVisibility;
            }

            set
            {
                contourTracingVisibility = value;
                OnPropertyChanged("ContourTracingVisibility");
            }
        }
        /// <summary>
        /// The setter keeps at most one character after the last decimal point through GetNumValue,
        /// so "12.345" is stored as "12.3". Null or empty text becomes null.
        /// </summary>
        public string StartTablePosition
        {
            get
            {
                return startTablePosition;
            }

            set
            {
                startTablePosition = GetNumValue(value, 1);
                OnPropertyChanged("StartTablePosition");
            }
        }
        /// <summary>
        /// Truncated the same way as StartTablePosition. The value is passed through ToString
        /// before GetNumValue.
        /// </summary>
        public string EndTablePosition
        {
            get
            {
                return endTablePosition;
            }

            set
            {
                endTablePosition = GetNumValue(value.ToString(), 1);
                OnPropertyChanged("EndTablePosition");
            }
        }
        /// <summary>
        /// Cuts the text after the last '.' to num characters, without rounding. Trace for "12.345"
        /// with num 1: the dot is at index 2, count is 2 + 1 + 1 = 4, and the result is "12.3".
        /// Text with no dot, or ending in a dot such as "12.", comes back unchanged. The clamp
        /// keeps count inside the string when fewer than num characters follow the dot.
        /// </summary>
        private string GetNumValue(string value, int num = 1)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            string result = value;
            if (result.Contains(".") && !result.EndsWith("."))
            {
                int count = result.LastIndexOf('.') + 1 + num;
                if (count > result.Length)
                {
                    count = result.Length;
                }
                result = value.Substring(0, count);
            }
            return result;
        }

        public int ScanDirection
        {
            get
            {
                return scanDirection;
            }

            set
            {
                scanDirection = value;
                OnPropertyChanged("ScanDirection");
            }
        }
        public int OverlappingRange
        {
            get
            {
                return overlappingRange;
            }

            set
            {
                overlappingRange = value;
                OnPropertyChanged("OverlappingRange");
            }
        }
        public Action<AcqPositionModel> PositionAction;

        /// <summary>
        /// Any value below 1 is stored as 1, including a 0 or negative count passed in by
        /// SetParams. PropertyChanged then reports the clamped value.
        /// </summary>
        public int BedNumber
        {
            get
            {
                return bedNumber;
            }

            set
            {
                bedNumber = value;
                bedNumber = Math.Max(bedNumber, 1);
                OnPropertyChanged("BedNumber");
            }
        }

        /// <summary>
        /// Order matters here: the flag is stored and announced first, then ScanOnExtenderChanged
        /// reads it back to pick the range and runs the registered callback.
        /// </summary>
        public bool IsScanOnExtenderEnable
        {
            get
            {
                return bIsScanOnExtenderEnable;
            }
            set
            {
                bIsScanOnExtenderEnable = value;
                OnPropertyChanged("IsScanOnExtenderEnable");
                ScanOnExtenderChanged();
            }
        }

        public Visibility ScanlocationVisibility
        {
            get
            {
                return scanlocationVisibility;
            }
            set
            {
                scanlocationVisibility = value;
                OnPropertyChanged("ScanlocationVisibility");
            }
        }

        public double R1
        {
            get
            {
                return r1;
            }
            set
            {
                r1 = value;
                OnPropertyChanged("R1");
            }
        }
        public double X1
        {
            get
            {
                return x1;
            }
            set
            {
                x1 = value;
                OnPropertyChanged("X1");
            }
        }
        public double Y1
        {
            get
            {
                return y1;
            }
            set
            {
                y1 = value;
                OnPropertyChanged("Y1");
            }
        }
        public double X2
        {
            get
            {
                return x2;
            }
            set
            {
                x2 = value;
                OnPropertyChanged("X2");
            }
        }

        public double R2
        {
            get
            {
                return r2;
            }
            set
            {
                r2 = value;
                OnPropertyChanged("R2");
            }
        }
        private System.Collections.Generic.List<NovelValue> acqStartAngleSource;
        public double Y2
        {
            get
            {
                return y2;
            }
            set
            {
                y2 = value;
                OnPropertyChanged("Y2");
            }
        }
        public double A1
        {
            get
            {
                return a1;
            }
            set
            {
                a1 = value;
                OnPropertyChanged("A1");
            }
        }
        public double A2
        {
            get
            {
                return a2;
            }
            set
            {
                a2 = value;
                OnPropertyChanged("A2");
            }
        }

        public System.Collections.Generic.List<NovelValue> AcqStartAngleSource { get => acqStartAngleSource; set { acqStartAngleSource = value; OnPropertyChanged("AcqStartAngleSource"); } }

        /// <summary>
        /// Within this class only ScanOnExtenderChanged writes it: 0 normally, and a negative
        /// offset when scanning on the extender.
        /// </summary>
        public double ScanPositionMin
        {
            get
            {
                return scanPositionMin;
            }
            set
            {
                scanPositionMin = value;
                OnPropertyChanged("ScanPositionMin");
            }
        }

        /// <summary>
        /// ScanOnExtenderChanged sets this to 200 in both branches; only the minimum depends on the
        /// extender flag.
        /// </summary>
        public double ScanPositionMax
        {
            get
            {
                return scanPositionMax;
            }
            set
            {
                scanPositionMax = value;
                OnPropertyChanged("ScanPositionMax");
            }
        }
        public Visibility BtnShowMore
        {
            get
            {
                return btnShowMore;
            }
            set
            {
                btnShowMore = value;
                OnPropertyChanged("BtnShowMore");
            }
        }

        public string ScanPart
        {
            get
            {
                return scanPart;
            }
            set
            {
                scanPart = value;
                OnPropertyChanged("ScanPart");
            }
        }

        /// <summary>
        /// Copies view state into scanLocationParam and returns true. Orientation and position text
        /// from "0" to "6" maps onto the enum members in the listed order. A null string, or a
        /// number outside 0 to 6, leaves that field of scanLocationParam as it was; non-numeric
        /// text makes Convert.ToInt32 throw. Table position, height, bed count, range and scan
        /// direction are not written by this method.
        /// </summary>
        public bool GetParams(ref NovelScanLocationParam scanLocationParam)
        {
            scanLocationParam.dStartingAngle = AcqStartAngle;
            if (PatientOrientationType != null)
            {
                switch (Convert.ToInt32(PatientOrientationType))
                {
                    case 0:
                        scanLocationParam.ePatientOrienType = NovelScanLocationParam.NovelPatientOrientationType.HeadFirst;
                        break;
                    case 1:
                        scanLocationParam.ePatientOrienType = NovelScanLocationParam.NovelPatientOrientationType.Supine;
                        break;
                    case 2:
                        scanLocationParam.ePatientOrienType = NovelScanLocationParam.NovelPatientOrientationType.Prone;
                        break;
                    case 3:
                        scanLocationParam.ePatientOrienType = NovelScanLocationParam.NovelPatientOrientationType.Decubitus;
                        break;
                    case 4:
                        scanLocationParam.ePatientOrienType = NovelScanLocationParam.NovelPatientOrientationType.RightLateral;
                        break;
                    case 5:
                        scanLocationParam.ePatientOrienType = NovelScanLocationParam.NovelPatientOrientationType.LeftLateral;
                        break;
                    case 6:
                        scanLocationParam.ePatientOrienType = NovelScanLocationParam.NovelPatientOrientationType.Left_Anterior_Oblique;
                        break;
                }
            }
            if (PatientPositionType != null)
            {
                switch (Convert.ToInt32(PatientPositionType))
                {
                    case 0:
                        scanLocationParam.ePatientPosType = NovelScanLocationParam.NovelPatientPositionType.FeetFirst;
                        break;
                    case 1:
                        scanLocationParam.ePatientPosType = NovelScanLocationParam.NovelPatientPositionType.Erect;
                        break;
                    case 2:
                        scanLocationParam.ePatientPosType = NovelScanLocationParam.NovelPatientPositionType.Semi_Erect;
                        break;
                    case 3:
                        scanLocationParam.ePatientPosType = NovelScanLocationParam.NovelPatientPositionType.Semi_Recumbent;
                        break;
                    case 4:
                        scanLocationParam.ePatientPosType = NovelScanLocationParam.NovelPatientPositionType.Recumbent;
                        break;
                    case 5:
                        scanLocationParam.ePatientPosType = NovelScanLocationParam.NovelPatientPositionType.Hyper;
                        break;
                    case 6:
                        scanLocationParam.ePatientPosType = NovelScanLocationParam.NovelPatientPositionType.Prone;
                        break;
                }
            }
            scanLocationParam.eDetectorMode = (NovelScanLocationParam.GantryDetectorMode)DetectorMode;
            // IsContourTracing set to true while ContourTracingVisibility is Collapsed or Hidden
            // still sends false.
            scanLocationParam.bBodyContour = ContourTracingVisibility == Visibility.Visible ? IsContourTracing : false;
            scanLocationParam.bScanOnExtender = IsScanOnExtenderEnable;
            return true;
        }

        /// <summary>
        /// Loads stored values through the property setters, so every assignment raises
        /// PropertyChanged and runs any setter side effects. It returns true. DetectorMode and
        /// PatientPositionType are set, and the orientation list is rebuilt, before
        /// PatientOrientationType is assigned, so the orientation is chosen from a list built for
        /// the new position and mode.
        /// </summary>
        public bool SetParams(NovelSPECTAcqDefine.NovelTomoScanStopCriteria tomoScanStopCriteria, NovelSPECTAcqDefine.NovelScanLocationParam scanLocationParam)
        {
            TablePosition = scanLocationParam.nTableTraverse;
            // Convert.ToInt32 turns null into 0 and throws FormatException on non-numeric text.
            ScanDirection = Convert.ToInt32(tomoScanStopCriteria.strScanDirection);
            // Goes through the BedNumber setter, so a stored count of 0 is shown as 1.
            BedNumber = tomoScanStopCriteria.nNumberOfFOV_WB;
            OverlappingRange = tomoScanStopCriteria.nOverlapPixels4FOVs;
            // A start position of 0 is shown as "0"; any other value is shown as its ToString
            // text.
            StartTablePosition = tomoScanStopCriteria.nStartScanPos.ToString() == "0" ? "0" : tomoScanStopCriteria.nStartScanPos.ToString();
            // A stop position of 0 is replaced by "40"; any other value, such as 120, is shown as
            // "120". Both start and stop then pass through GetNumValue.
            EndTablePosition = tomoScanStopCriteria.nStopScanPos.ToString() == "0" ? "40" : tomoScanStopCriteria.nStopScanPos.ToString();
            // This setter already rebuilds the orientation list, but the position text still holds
            // its previous value at this point.
            DetectorMode = (int)scanLocationParam.eDetectorMode;
            AcqStartAngle = scanLocationParam.dStartingAngle;
            switch (scanLocationParam.ePatientPosType)
            {
                case NovelScanLocationParam.NovelPatientPositionType.FeetFirst:
                    PatientPositionType = "0";
                    break;
                case NovelScanLocationParam.NovelPatientPositionType.Erect:
                    PatientPositionType = "1";
                    break;
                case NovelScanLocationParam.NovelPatientPositionType.Semi_Erect:
                    PatientPositionType = "2";
                    break;
                case NovelScanLocationParam.NovelPatientPositionType.Semi_Recumbent:
                    PatientPositionType = "3";
                    break;
                case NovelScanLocationParam.NovelPatientPositionType.Recumbent:
                    PatientPositionType = "4";
                    break;
                case NovelScanLocationParam.NovelPatientPositionType.Hyper:
                    PatientPositionType = "5";
                    break;
                case NovelScanLocationParam.NovelPatientPositionType.Prone:
                    PatientPositionType = "6";
                    break;
            }
            // Rebuilds the list from the enum value directly instead of from PatientPositionType.
            // It therefore also runs for the stored position when the enum matched none of the
            // cases above and PatientPositionType kept its old text.
            UpdateOrientationsDataSource(Convert.ToInt32(scanLocationParam.ePatientPosType), (NovelScanLocationParam.GantryDetectorMode)DetectorMode);
            // Runs after the rebuild, so the orientation is selected from the list for the new
            // position and mode.
            switch (scanLocationParam.ePatientOrienType)
            {
                case NovelScanLocationParam.NovelPatientOrientationType.HeadFirst:
                    PatientOrientationType = "0";
                    break;
                case NovelScanLocationParam.NovelPatientOrientationType.Supine:
                    PatientOrientationType = "1";
                    break;
                case NovelScanLocationParam.NovelPatientOrientationType.Prone:
                    PatientOrientationType = "2";
                    break;
                case NovelScanLocationParam.NovelPatientOrientationType.Decubitus:
                    PatientOrientationType = "3";
                    break;
                case NovelScanLocationParam.NovelPatientOrientationType.RightLateral:
                    PatientOrientationType = "4";
                    break;
                case NovelScanLocationParam.NovelPatientOrientationType.LeftLateral:
                    PatientOrientationType = "5";
                    break;
                case NovelScanLocationParam.NovelPatientOrientationType.Left_Anterior_Oblique:
                    PatientOrientationType = "6";
                    break;
            }
            IsContourTracing = scanLocationParam.bBodyContour;
            // Goes through the setter, so loading also recomputes ScanPositionMin and
            // ScanPositionMax and runs the extender callback.
            IsScanOnExtenderEnable = scanLocationParam.bScanOnExtender;
            TableHeight = scanLocationParam.bDefaultAcqTableHeight ? scanLocationParam.nDefaultTableHeight : scanLocationParam.nTableHeight;
            // This branch decides the final TableHeight. With bDefaultAcqTableHeight set, it is
            // the configured DefaultTableAcqHeight divided by 100, which replaces the
            // nDefaultTableHeight assigned just above. Otherwise it is nTableHeight.
            if(scanLocationParam.bDefaultAcqTableHeight)
            {
                TableHeight = Convert.ToDouble(NovelMedicalPlatformConfig.Instance().GetAttributeValue(@"SystemConfig\ScanConfig\DefaultTableAcqHeight", "Value")) / 100;
            }
            else
            {
                TableHeight = scanLocationParam.nTableHeight;
            }
           
            return true;
        }
        /// <summary>
        /// Asks NovelSPECTAcqConfig for the orientations allowed for a position and detector mode,
        /// and refills the bound list with them. The current PatientOrientationType is saved first
        /// and assigned back at the end, which raises PropertyChanged for it once the new items are
        /// in place. If the config returns null, the list keeps its old items.
        /// </summary>
        private void UpdateOrientationsDataSource(int positonID, NovelScanLocationParam.GantryDetectorMode detectorMode)
        {
            string tempOrientation = PatientOrientationType;
            NovelSPECTAcqConfigItem[] items = NovelSPECTAcqConfig.Instance.GetPatientOrientations((NovelScanLocationParam.NovelPatientPositionType)positonID, detectorMode);
            if (items != null)
            {
                // Null only before the first fill. From then on this is the same collection as
                // patientOrientationsDataSource, so clearing it empties the collection refilled
                // below.
                if (PatientOrientationsDataSource != null)
                {
                    PatientOrientationsDataSource.Clear();
                }
                foreach (NovelSPECTAcqConfigItem item in items)
                {
                    patientOrientationsDataSource.Add(item);
                    // Assigning inside the loop raises PropertyChanged once per item. If the array
                    // is empty this line never runs, so on a first call the list stays null.
                    PatientOrientationsDataSource = patientOrientationsDataSource;
                }
            }
            PatientOrientationType = tempOrientation;
        }

        /// <summary>
        /// Static and public: read from configuration once per process, divided by 10, and shared
        /// by every instance.
        /// </summary>
        public static double SPECTBedMoveOffset = NovelMedicalPlatformConfig.Instance().GetConfigValueDouble(@"SystemConfig\ScanConfig\SPECTBedMoveOffset") / 10;

        /// <summary>
        /// Stores a single callback that runs after each IsScanOnExtenderEnable change. A later
        /// call replaces the earlier action, and passing null removes it.
        /// </summary>
        public void OnScanExtenderChanged(Action action)
        {
            scanOnExtenderChangedAction = action;
        }

        /// <summary>
        /// Worked example: with SPECTBedMoveOffset 5 and DetectorWith 40, enabling the extender
        /// gives a range of -45 to 200, and disabling it gives 0 to 200. The callback runs after
        /// both limits are set, so it sees the new range.
        /// </summary>
        private void ScanOnExtenderChanged()
        {
            if (IsScanOnExtenderEnable)
            {
                ScanPositionMin = -(SPECTBedMoveOffset + DetectorWith);
                ScanPositionMax = 200;
            }
            else
            {
                ScanPositionMin = 0;
                ScanPositionMax = 200;
            }
            scanOnExtenderChangedAction?.Invoke();
        }

        private Visibility contourTracingVisibility;
        private Visibility scanlocationVisibility;
        private Action scanOnExtenderChangedAction;
        private double r1 = 0;
        private double x1 = 0;
        private double x2 = 0;
        private double r2 = 0;
        private double y2 = 0;
        private double y1 = 0;
        private double a1 = 0;
        private double a2 = 0;
        private double scanPositionMin;
        private double scanPositionMax;
        private double acqStartAngle;

    }

}
