namespace NovelSPECTAcqParamControl.MainParamCtrls.Models
{
    using NovelSPECTAcqDefine;
    using NovelSPECTAcqDicomHelper;
    using NovelSPECTAcqParamControl.MainParamCtrls.Data;
    using NovelSPECTAcqParamControl.MainParamCtrls.Utils.NovelRules;
    using NovelSPECTAcqParamControl.MainParamCtrls.ViewModels;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Threading;

    /// <summary>
    /// Represents the acq stop condition tg model.
    /// </summary>
    /// <seealso cref="NovelSPECTAcqParamControl.MainParamCtrls.ViewModels.BaseViewModel"/>
    public class AcqStopConditionTGModel : BaseViewModel
    {
        /// <summary>
        /// Scan style written to the scanner record: IsStep maps to STEP_MODE and IsContinuation to
        /// CONTINUAL_MODE, and GetParams branches on this value.
        /// </summary>
        public enum TOMOStopMode
        {
            IsStep = 0,

            IsContinuation = 1
        }

        /// <summary>
        /// Stop rule for each angle in step mode. Only IsByTime and IsByCount are set in the
        /// scanner flags. SetParams never restores IsByBeats, because a record without bStopOnTime
        /// comes back as IsByCount.
        /// </summary>
        public enum TOMOStepStopMode
        {
            IsByTime = 0,
            IsByCount = 1,
            IsByBeats = 2
        }

        #region Private Member

        private List<NovelValue> acqTotalAnglesSource = null;

        private double acqTotalAngles = 0;

        /// <summary>
        /// A default of 3 degrees per frame. With a 360 degree arc, GetParams would write 120
        /// angles.
        /// </summary>
        private double acqFrameAngle = 3;

        private string acqDateUnit = "0";

        private string energcyPresets = null;

        private string rotationUnit = null;

        private int acqRotationOrientationType = 0;

        private TOMOStopMode stopMode = new TOMOStopMode();

        private TOMOStepStopMode stepStopMode = new TOMOStepStopMode();

        private int timePerAngle = 0;

        private int kCountsPerAngle = 0;

        private int kBeatsPerAngle = 0;

        private string detector = null;

        private string perDetectorAngle = null;

        private double rotationSpeed = 0;

        private ObservableCollection<EnergySet> energySetSource = null;

        private ObservableCollection<NovelValue> detectorDataSource = null;

        /// <summary>
        /// One collection that SetParams and the posted refresh in GetParams both clear and refill,
        /// so the bound source keeps the same instance.
        /// </summary>
        private ObservableCollection<EnergySet> energySets = new ObservableCollection<EnergySet>();
        private List<NovelValue> acqStartAngleSource = null;
        private List<NovelValue> frameAngleSource = null;

        private int rotations = 1;
        private Visibility isShowDynamicEdit = Visibility.Hidden;
        #endregion

        #region Public Member

        /// <summary>
        /// Gets or sets the acq total angles.
        /// </summary>
        /// <value> The acq total angles. </value>
        public double AcqTotalAngles
        {
            get
            {
                return this.acqTotalAngles;
            }
            set
            {
                this.acqTotalAngles = value;
                this.OnPropertyChanged("AcqTotalAngles");
            }
        }

        /// <summary>
        /// Gets or sets the acq frame angle.
        /// </summary>
        /// <value> The acq frame angle. </value>
        public double AcqFrameAngle
        {
            get
            {
                return this.acqFrameAngle;
            }
            set
            {
                this.acqFrameAngle = value;
                this.OnPropertyChanged("AcqFrameAngle");
            }
        }

        /// <summary>
        /// Gets or sets the acq date unit.
        /// </summary>
        /// <value> The acq date unit. </value>
        public string AcqDateUnit
        {
            get
            {
                return this.acqDateUnit;
            }
            set
            {
                this.acqDateUnit = value;
                this.OnPropertyChanged("AcqDateUnit");
                // Changing the unit runs the current TimePerAngle back through VerificationInput.
                // If the value is out of range for the new unit, Convert.ToInt32 on the null
                // result gives 0. For example, 5 stays 5 under seconds but becomes 0 under hours.
                this.TimePerAngle = Convert.ToInt32(this.VerificationInput(this.AcqDateUnit, this.TimePerAngle, out _));

            }
        }

        /// <summary>
        /// Gets or sets the energcy presets.
        /// </summary>
        /// <value> The energcy presets. </value>
        public string EnergcyPresets
        {
            get
            {
                return this.energcyPresets;
            }

            set
            {
                this.energcyPresets = value;
                this.OnPropertyChanged("EnergcyPresets");
            }
        }

        /// <summary>
        /// Gets or sets the rotation unit.
        /// </summary>
        /// <value> The rotation unit. </value>
        public string RotationUnit
        {
            get
            {
                return this.rotationUnit;
            }

            set
            {
                this.rotationUnit = value;
                this.OnPropertyChanged("RotationUnit");
            }
        }

        /// <summary>
        /// Gets or sets the acq rotation orientation type.
        /// </summary>
        /// <value> The type of the acq rotation orientation. </value>
        public int AcqRotationOrientationType
        {
            get
            {
                return this.acqRotationOrientationType;
            }

            set
            {
                this.acqRotationOrientationType = value;
                this.OnPropertyChanged("AcqRotationOrientationType");
            }
        }

        /// <summary>
        /// Gets or sets the time per angle.
        /// </summary>
        /// <value> The time per angle. </value>
        [NumberRule(0, 86400)]
        public int TimePerAngle
        {
            get
            {
                return this.timePerAngle;
            }

            set
            {
                this.timePerAngle = value;
                this.OnPropertyChanged("TimePerAngle");
            }
        }

        /// <summary>
        /// Gets or sets the k counts per angle.
        /// </summary>
        /// <value> The k counts per angle. </value>
        [NumberRule(1, 100000000)]
        public int KCountsPerAngle
        {
            get
            {
                return this.kCountsPerAngle;
            }

            set
            {
                this.kCountsPerAngle = value;
                this.OnPropertyChanged("KCountsPerAngle");
            }
        }

        /// <summary>
        /// Gets or sets the k beats per angle.
        /// </summary>
        /// <value> The k beats per angle. </value>
        [NumberRule(1, 100000000)]
        public int KBeatsPerAngle
        {
            get
            {
                return this.kBeatsPerAngle;
            }

            set
            {
                this.kBeatsPerAngle = value;
                this.OnPropertyChanged("KBeatsPerAngle");
            }
        }

        /// <summary>
        /// Gets or sets the detector.
        /// </summary>
        /// <value> The detector. </value>
        public string Detector
        {
            get
            {
                return this.detector;
            }

            set
            {
                this.detector = value;
                this.OnPropertyChanged("Detector");
            }
        }

        /// <summary>
        /// Gets or sets the rotation speed.
        /// </summary>
        /// <value> The rotation speed. </value>
        public double RotationSpeed
        {
            get
            {
                return this.rotationSpeed;
            }

            set
            {
                this.rotationSpeed = value;
                this.OnPropertyChanged("RotationSpeed");
            }
        }

        /// <summary>
        /// Gets or sets the rotations.
        /// </summary>
        /// <value> The rotations. </value>
        public int Rotations
        {
            get
            {
                return this.rotations;
            }

            set
            {
                this.rotations = value;
                this.OnPropertyChanged("Rotations");
            }
        }

        /// <summary>
        /// Gets or sets the energy set data source.
        /// </summary>
        /// <value> The energy set data source. </value>
        public ObservableCollection<EnergySet> EnergySetDataSource
        {
            get
            {
                return this.energySetSource;
            }

            set
            {
                this.energySetSource = value;
                this.OnPropertyChanged("EnergySetDataSource");
            }
        }

        /// <summary>
        /// Gets or sets the detector data source.
        /// </summary>
        /// <value> The detector data source. </value>
        public ObservableCollection<NovelValue> DetectorDataSource
        {
            get => this.detectorDataSource;
            set
            {
                this.detectorDataSource = value;
                this.OnPropertyChanged("DetectorDataSource");
            }
        }


        /// <summary>
        /// Gets or sets the stop mode.
        /// </summary>
        /// <value> The stop mode. </value>
        public TOMOStopMode StopMode
        {
            get
            {
                return this.stopMode;
            }

            set
            {
                this.stopMode = value;
                this.OnPropertyChanged("StopMode");
            }
        }

        /// <summary>
        /// Gets or sets the step stop mode.
        /// </summary>
        /// <value> The step stop mode. </value>
        public TOMOStepStopMode StepStopMode
        {
            get
            {
                return this.stepStopMode;
            }

            set
            {
                this.stepStopMode = value;
                this.OnPropertyChanged("StepStopMode");
            }
        }

        /// <summary>
        /// Gets or sets the per detector angle.
        /// </summary>
        /// <value> The per detector angle. </value>
        public string PerDetectorAngle
        {
            get
            {
                return this.perDetectorAngle;
            }

            set
            {
                this.perDetectorAngle = value;
                this.OnPropertyChanged("PerDetectorAngle");
            }
        }

        /// <summary>
        /// Gets or sets the acq total angles source.
        /// </summary>
        /// <value> The acq total angles source. </value>
        public List<NovelValue> AcqTotalAnglesSource
        {
            get
            {
                return this.acqTotalAnglesSource;
            }

            set
            {
                this.acqTotalAnglesSource = value;
                this.OnPropertyChanged("AcqTotalAnglesSource");
            }
        }

        /// <summary>
        /// Gets or sets the acq start angle source.
        /// </summary>
        /// <value> The acq start angle source. </value>
        public List<NovelValue> AcqStartAngleSource
        {
            get
            {
                return this.acqStartAngleSource;
            }

            set
            {
                this.acqStartAngleSource = value;
                this.OnPropertyChanged("AcqStartAngleSource");
            }
        }

        /// <summary>
        /// Gets or sets the frame angle source.
        /// </summary>
        /// <value> The frame angle source. </value>
        public List<NovelValue> FrameAngleSource
        {
            get
            {
                return this.frameAngleSource;
            }

            set
            {
                this.frameAngleSource = value;
                this.OnPropertyChanged("FrameAngleSource");
            }
        }

        /// <summary>
        /// Gets or sets a Visibility value indicating whether this IsShowDynamicEdit.
        /// </summary>
        /// <value> true if this  IsShowDynamicEdit, false if not. </value>
        public Visibility IsShowDynamicEdit
        {
            get
            {
                return this.isShowDynamicEdit;
            }
            set
            {
                this.isShowDynamicEdit = value;
                this.OnPropertyChanged("IsShowDynamicEdit");
            }
        }

        /// <summary>
        /// Filled once in the constructor from NovelAcqData.DetectorInfos. UpdateDetectorDataSource
        /// then replaces DetectorDataSource with new collections and leaves this one as it is.
        /// </summary>
        private ObservableCollection<NovelValue> detectorCache = new ObservableCollection<NovelValue>();

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the AcqStopConditionTGModel class.
        /// </summary>
        public AcqStopConditionTGModel()
        {
            // Copied into an ObservableCollection so the detector list can be bound. The list is
            // read when the object is built, so later changes to DetectorInfos are not seen here.
            NovelAcqData.DetectorInfos.ForEach(detectorInfo =>
            {
                this.detectorCache.Add(detectorInfo);
            });

            this.DetectorDataSource = this.detectorCache;
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Checks a per-angle value against its unit and returns the value as text, or null when it
        /// is out of range. timeInMs returns the value in milliseconds. Unit codes are "0" seconds, "1"
        /// minutes, "2" with no scaling or range check, and "3" hours. An unknown unit returns null
        /// with timeInMs set to 1.
        /// </summary>
        public string VerificationInput(string stopDateUnit, int value ,out double timeInMs)
        {
            double ms = 1;
            string acceptedText = null;

            string strTimePerAngle = value.ToString();
            if (!string.IsNullOrEmpty(strTimePerAngle))
            {
                switch (stopDateUnit)
                {
                    case "0"://秒
                        // Seconds are allowed from 1 s to 24 h. For example, 30 gives 30000 ms and
                        // is accepted, and 0 is rejected.
                        ms = Convert.ToInt32(strTimePerAngle) * 1000.0;
                        if (ms >= 1000 && ms <= 86400000) 
                        {
                            acceptedText = strTimePerAngle;
                        }
                        else
                        {
                            acceptedText = null;
                        }
                        break;
                    case "1"://分钟
                        // Minutes are allowed from 1 min to 24 h, that is 1 to 1440. The product
                        // is done in double, so a large value cannot wrap into the range.
                        ms = Convert.ToInt32(strTimePerAngle) * 60 * 1000.0;
                        if (ms >= 60 * 1000 && ms <= 86400000) 
                        {
                            acceptedText = strTimePerAngle;
                        }
                        else
                        {
                            acceptedText = null;
                        }
                        break;
                    case "2":
                        ms = Convert.ToInt32(strTimePerAngle);
                        acceptedText = strTimePerAngle;
                        break;
                    case "3"://小时
                        // Hours are checked against a lower bound of 360000 ms and the 24 h upper
                        // bound. With whole-number input, only 1 to 24 pass.
                        ms = Convert.ToDouble(strTimePerAngle) * 60 * 60 * 1000;
                        if (ms >= 360000 && ms <= 60 * 60 * 1000 * 24)
                        {
                            acceptedText = strTimePerAngle;
                        }
                        else
                        {
                            acceptedText = null;
                        }
                        break;
                }
            }
            timeInMs = ms;
            return acceptedText;
        }

        /// <summary>
        /// Copies the model into the scanner records. If tomoScanStopCriteria is null it returns
        /// true without changing anything. Otherwise the return value is always true.
        /// </summary>
        public bool GetParams(ref NovelScanLocationParam locationParam, ref NovelDetectorImaging detectorImageParam, ref NovelTomoScanStopCriteria tomoScanStopCriteria, NovelScanType? acqScanType = null)
        {
            if (tomoScanStopCriteria == null)
            {
                return true;
            }

            // Keeps the user's preset choice before the energy-set refresh below. The refresh resets
            // EnergcyPresets to the first set; the check after it restores the choice.
            var savedEnergyPreset = this.EnergcyPresets;
            tomoScanStopCriteria.dImagineArc = this.AcqTotalAngles;
            locationParam.eRotationDir = (NovelScanLocationParam.RotationDirectionType)this.AcqRotationOrientationType;
            tomoScanStopCriteria.dStepAngle = this.AcqFrameAngle;
            tomoScanStopCriteria.bContinuous = (this.StopMode == TOMOStopMode.IsContinuation);
            tomoScanStopCriteria.nDynamicTomoRotations = this.Rotations;
            // The number of angles is the arc divided by the step, rounded to the nearest whole
            // number. For example, 360 / 3 gives 120, and 180 / 7 rounds 25.7 to 26. A frame angle
            // of 0 gives infinity, and Convert.ToInt32 then throws OverflowException.
            tomoScanStopCriteria.nNumberOfAngles = Convert.ToInt32(this.AcqTotalAngles / this.AcqFrameAngle);
            if (detectorImageParam != null && !string.IsNullOrEmpty(detectorImageParam.strEnergySession))
            {
                var energySession = NovelSPECTAcqConfig.Instance.GetEnergySession(detectorImageParam.strEnergySession);
                if (energySession != null)
                {
                    // The refresh is sent through the dispatcher of the calling (UI) thread and runs
                    // before the preset check below, which then uses the session's energy sets.
                    new DispatcherSynchronizationContext().Send(state =>
                    {
                        this.energySets.Clear();
                        foreach (var energySet in energySession.vecEnergySets)
                        {
                            this.energySets.Add(energySet);
                        }
                        this.EnergySetDataSource = this.energySets;

                        if (this.energySets.Count() > 0)
                            this.EnergcyPresets = this.energySets[0].strEnergySetName;
                        else
                            this.EnergcyPresets = "";
                    }, null);

                }
            }
            // The saved preset is written only when it exists in the current energy-set list.
            // Otherwise strReachOnEnergySet keeps its earlier value.
            if ((this.EnergySetDataSource != null) && !string.IsNullOrEmpty(savedEnergyPreset))
            {
                if (!string.IsNullOrEmpty(this.EnergySetDataSource.Where(e => e.strEnergySetName == savedEnergyPreset).FirstOrDefault()?.strEnergySetName))
                {
                    tomoScanStopCriteria.strReachOnEnergySet = this.EnergcyPresets = savedEnergyPreset;
                }
            }
            if (this.StopMode == TOMOStopMode.IsStep)
            {
                tomoScanStopCriteria.eTomoScanMode = NovelTomoScanStopCriteria.TomoScanMode.STEP_MODE;
                tomoScanStopCriteria.bStopOnTime = (this.StepStopMode == TOMOStepStopMode.IsByTime);
                tomoScanStopCriteria.bStopByCounts = (this.StepStopMode == TOMOStepStopMode.IsByCount);
                // AcqDateUnit must hold an integer string here. A null unit gives 0, which means
                // seconds.
                tomoScanStopCriteria.ndateUnit = Convert.ToInt32(this.AcqDateUnit);
                // The record holds milliseconds. Unit 0 multiplies by 1000, unit 3 (hours) by
                // 3600000, and any other unit is taken as minutes. For example, 2 minutes gives
                // 120000.
                tomoScanStopCriteria.nTimePerAngle = tomoScanStopCriteria.ndateUnit.Equals(0) ? this.TimePerAngle * 1000 : this.TimePerAngle * (tomoScanStopCriteria.ndateUnit.Equals(3) ? 60 : 1) * 60 * 1000;
                tomoScanStopCriteria.bStopByCounts = (this.StepStopMode == TOMOStepStopMode.IsByCount);
                tomoScanStopCriteria.bStopOnTime = (this.StepStopMode == TOMOStepStopMode.IsByTime);
                tomoScanStopCriteria.nKCountsPerAngle = this.KCountsPerAngle;
                // Detector holds the enum value as a string. With no detector chosen (null or
                // empty) 0 is written; the lock's detector check then refuses the parameters.
                tomoScanStopCriteria.eReachOnDetector = (NovelTomoScanStopCriteria.CountsReachOnDetectorType)(string.IsNullOrEmpty(this.Detector) ? 0 : Convert.ToInt32(this.Detector));
            }
            else
            {
                tomoScanStopCriteria.bStopByCounts = (this.StepStopMode == TOMOStepStopMode.IsByCount);
                tomoScanStopCriteria.bStopOnTime = (this.StepStopMode == TOMOStepStopMode.IsByTime);
                if (!string.IsNullOrEmpty(this.RotationUnit))
                {
                    tomoScanStopCriteria.nRotationSpeedUnit = Convert.ToInt32(this.RotationUnit);
                    // The speed is stored as tenths. Unit 0 divides by 60 first. For example, 6 in
                    // unit 0 gives 1.0, and 6 in any other unit gives 60. SetParams applies the
                    // inverse of this.
                    tomoScanStopCriteria.dRotationSpeed = tomoScanStopCriteria.nRotationSpeedUnit.Equals(0) ? this.RotationSpeed / 60 * 10 : this.RotationSpeed * 10;
                }
                else
                {
                    // Without a unit, the speed field is left as it was. Only the unit is reset to
                    // 0.
                    tomoScanStopCriteria.nRotationSpeedUnit = 0;
                }

                tomoScanStopCriteria.eTomoScanMode = NovelTomoScanStopCriteria.TomoScanMode.CONTINUAL_MODE;
            }
            return true;
        }

        /// <summary>
        /// Loads the scanner records into the model. The unit is set to seconds first so the range
        /// check in the AcqDateUnit setter runs against seconds before the stored unit arrives.
        /// locationParam must not be null when the criteria record is present. This always returns
        /// true.
        /// </summary>
        public bool SetParams(NovelScanLocationParam locationParam, NovelDetectorImaging detectorImageParam, NovelTomoScanStopCriteria tomoScanStopCriteria, NovelScanType? acqScanType = null)
        {

            this.AcqDateUnit = "0";
            if (tomoScanStopCriteria != null)
            {
                this.AcqTotalAngles = tomoScanStopCriteria.dImagineArc;
                this.AcqRotationOrientationType = Convert.ToInt32(locationParam.eRotationDir);
                this.AcqFrameAngle = tomoScanStopCriteria.dStepAngle;

                if (detectorImageParam != null && !string.IsNullOrEmpty(detectorImageParam.strEnergySession))
                {
                    var energySession = NovelSPECTAcqConfig.Instance.GetEnergySession(detectorImageParam.strEnergySession);
                    this.energySets.Clear();

                    if (energySession!=null)
                    {
                        foreach (var energySet in energySession.vecEnergySets)
                        {
                            this.energySets.Add(energySet);
                        }
                    }
                    this.EnergySetDataSource = this.energySets;
                }

                this.StopMode = (tomoScanStopCriteria.eTomoScanMode == NovelTomoScanStopCriteria.TomoScanMode.STEP_MODE) ? TOMOStopMode.IsStep : TOMOStopMode.IsContinuation;
                this.StepStopMode = tomoScanStopCriteria.bStopOnTime ? TOMOStepStopMode.IsByTime : TOMOStepStopMode.IsByCount;
                // Setting the unit runs the range check on the old TimePerAngle. The line after it
                // overwrites that value with the one from the record.
                this.AcqDateUnit = tomoScanStopCriteria.ndateUnit.ToString();
                // This reverses the millisecond scaling in GetParams using integer division. For
                // example, 90500 ms gives 90 s, and in minutes 90000 ms gives 1, so the fraction
                // is lost.
                this.TimePerAngle = this.AcqDateUnit.Equals("0") ? tomoScanStopCriteria.nTimePerAngle / 1000 : tomoScanStopCriteria.nTimePerAngle / (this.AcqDateUnit.Equals("3") ? 60 : 1) / 60 / 1000;
                this.KCountsPerAngle = tomoScanStopCriteria.nKCountsPerAngle;
                this.Detector = Convert.ToInt32(tomoScanStopCriteria.eReachOnDetector).ToString();
                this.EnergcyPresets = tomoScanStopCriteria.strReachOnEnergySet;
                this.RotationUnit = tomoScanStopCriteria.nRotationSpeedUnit.ToString();
                this.RotationSpeed = tomoScanStopCriteria.nRotationSpeedUnit.Equals(0) ? tomoScanStopCriteria.dRotationSpeed * 60 / 10 : tomoScanStopCriteria.dRotationSpeed / 10;
                this.Rotations = tomoScanStopCriteria.nDynamicTomoRotations;
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Replaces the energy-set list and selects its first entry. A null or empty list clears
        /// the preset to an empty string.
        /// </summary>
        public void UpDateSource(ObservableCollection<EnergySet> energySets)
        {
            this.EnergySetDataSource = energySets;
            if (energySets != null && energySets.Count() > 0)
                this.EnergcyPresets = energySets[0].strEnergySetName;
            else
                this.EnergcyPresets = "";
        }


        /// <summary>
        ///  根据探头值更新下拉
        /// </summary>
        public void UpdateDetectorDataSource(int detectorValue)
        {
            ObservableCollection<NovelValue> newDetectorDataSource = new ObservableCollection<NovelValue>();
            newDetectorDataSource.Clear();
            if (detectorValue < 0)
            {
                // Cleared only for a moment. The assignment after the loop replaces it with the
                // full list.
                this.DetectorDataSource = null;
            }
            IEnumerable<NovelValue> values = null;
            if (detectorValue >= 0 && detectorValue < 2)
            {
                values = NovelAcqData.DetectorInfos.Where(dataSource => dataSource.Value == detectorValue.ToString());
            }
            else
            {
                values = NovelAcqData.DetectorInfos.Select(dataSource => dataSource);
            }

            foreach (var item in values)
            {
                newDetectorDataSource.Add(item);
            }

            this.DetectorDataSource = newDetectorDataSource;
            if (detectorValue >= 0)
            {
                // With a single match, that entry is chosen. Otherwise detectorValue is used as an
                // index into the full list, so for values of 2 and above it must be less than the
                // number of detectors, or ArgumentOutOfRangeException is thrown.
                if (newDetectorDataSource.Count == 1)
                {
                    this.Detector = newDetectorDataSource[0].Value;
                }
                else
                {
                    this.Detector = newDetectorDataSource[detectorValue].Value;
                }
            }
            else
            {
                this.Detector = "";
            }
        }
    }
}
