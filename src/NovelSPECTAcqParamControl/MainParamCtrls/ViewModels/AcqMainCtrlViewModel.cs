/*
 * Drives a WPF acquisition-parameter panel: it shows or hides sub-panels by scan type, fills their
 * choice lists from NovelSPECTAcqConfig, and copies values between the sub-models and the scan
 * parameter structs. SetScanType, or SetParams which calls it, has to run before the detector
 * commands, because it builds GantryMode and the data sources they edit. Detector, mode, direction
 * and total-angle commands cascade through DetectorModeChanged into the total, start, per-detector
 * and frame angle lists, and restore the saved selections each time. Table-position commands clamp
 * the start, derive the end and total range, then notify subscribers. GetParams and SetParams move
 * the sub-models' values in a fixed order.
 */
using NovelSPECTAcqDefine;
using NovelSPECTAcqParamControl.MainParamCtrls.Command;
using NovelSPECTAcqParamControl.MainParamCtrls.Models;
using NovelSPECTScanGeneralControl;
using NovelSPECTScanTOMOAcqActivity.Controls.MainParamCtrls;
using NovelSPECTScanTOMOAcqActivity.Controls.MainParamCtrls.Models;
using NovelSPECTViewControl;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using AcqFOVSetModel = NovelSPECTScanTOMOAcqActivity.Controls.Other.Models.AcqFOVSetModel;
using AcqTableHeightSetModel = NovelSPECTScanTOMOAcqActivity.Controls.Other.Models.AcqTableHeightSetModel;

namespace NovelSPECTAcqParamControl.MainParamCtrls.ViewModels
{
    /// <summary>
    /// Every command handler here takes no argument and reads the current state of the bound models
    /// instead, so the view has to push its edits into those models before it executes a command.
    /// </summary>
    public class AcqMainCtrlViewModel : BaseViewModel, NovelSPECTSideViewControlEventHandler
    {
        /// <summary>
        /// These two models are created by field initialisers, so they already exist when the
        /// constructor body runs, unlike the models the constructor creates itself.
        /// </summary>
        public AcqFOVSetModel AcqFOVSet { get; set; } = new AcqFOVSetModel();
        public AcqTableHeightSetModel AcqTableHeightSet { get; set; } = new AcqTableHeightSetModel();

        private NovelStaticScanStopCriteria StaticScanStopCriteria = new NovelStaticScanStopCriteria();

        #region Construct
        private bool bChangedValue = false;
        //构造函数；
        public AcqMainCtrlViewModel()
        {

            // Each RelayCommandExc wraps a parameterless handler of this class. The commands are
            // assigned once, here, and their properties raise no change notification, so the view
            // should bind to them after construction.
            EnergySelectionChanged = new RelayCommandExc(EnergySelectedChanged);
            DetectorSelectionChanged = new RelayCommandExc(DetectorSelectedChanged);
            DateUnitSelectionChanged = new RelayCommandExc(DateUnitSelectedChanged);
            CTParamControlChanged = new RelayCommandExc(OnCTParamControlChanged);
            ProtocolSourceChanged = new RelayCommandExc(OnProtocolSourceChanged);
            RotationOrientationTypeChanged = new RelayCommandExc(OnRotationOrientationTypeChanged);
            TotalAnglesSelectionChanged = new RelayCommandExc(OnTotalAnglesSelectionChanged);
            CalcTablePositionCommand = new RelayCommandExc(OnCalcTablePositionCommand);
            InputStopTimeCommand = new RelayCommandExc(OnInputStopTimeCommand);
            // GantryModeChanged runs OnDetectorModeChanged, which rebuilds the angle lists from
            // AcqPositionModel.DetectorMode and not from a command argument.
            GantryModeChanged = new RelayCommandExc(OnDetectorModeChanged);
            IsUseTableHeightChanged = new RelayCommandExc(OnIsUseTableHeightChanged);
            ScanTypeChanged = new RelayCommandExc(OnScanTypeChanged);
            ShowDynamicEditWindCommand = new RelayCommandExc(OnShowDynamicEditWindCommand);
            CloseDynamicEditWindCommand = new RelayCommandExc(OnCloseDynamicEditWind);
            DynamicEditWindOKCommand = new RelayCommandExc(OnDynamicEditWindOKCommand);

            // Only the always-present models are created here. The stop-condition and CT models
            // stay null until SetVisibility creates the ones that the scan type needs.
            MainCtrlModel = new AcqMainCtrlModel();
            AcqPositionModel = new AcqPositionModel();
            AcqDetectorSet = new AcqDetectorSetModel();
            AcqEnergySet = new AcqEnergyCorrectSetModel();
            ImageSet = new AcqImageSetModel();
            // These start out empty. SetScanType later swaps positionDataSource and energies for
            // new collections, but clears and refills the collimator and scan-direction
            // collections in place, so bindings that hold those two collections keep seeing the
            // same objects.
            positionDataSource = new ObservableCollection<NovelSPECTAcqConfigItem>();
            orientatinDataSource = new ObservableCollection<NovelSPECTAcqConfigItem>();
            collimatorDataSource = new ObservableCollection<NovelValue>();
            acqScanDirectionDataSource = new ObservableCollection<NovelSPECTAcqConfigItem>();
            energies = new ObservableCollection<NovelSPECTAcqConfigItem>();
            // InitCtrls collapses every optional panel, so a view model built without a scan type
            // shows only the fixed panels.
            InitCtrls();
        }

        //当前扫描类型
        private NovelScanType scanType;
        /// <summary>
        /// Bound to the patient position list through AcqPositionModel. It is replaced on every
        /// SetScanType call.
        /// </summary>
        private ObservableCollection<NovelSPECTAcqConfigItem> positionDataSource;
        private ObservableCollection<NovelSPECTAcqConfigItem> orientatinDataSource;
        private ObservableCollection<NovelSPECTAcqConfigItem> energies;
        private ObservableCollection<NovelValue> collimatorDataSource;
        /// <summary>
        /// Filled in place from the configured scan directions and shared with AcqFOVSet.
        /// </summary>
        private ObservableCollection<NovelSPECTAcqConfigItem> acqScanDirectionDataSource;
        //带参数的构造，需要传入当前扫描的类型，并根据不同的扫描类型显示相应的控件
        public AcqMainCtrlViewModel(NovelScanType AcqType) : this()
        {
            // The parameterless constructor has already run because of this(), so InitCtrls has
            // collapsed everything before SetVisibility makes this type's panels visible.
            this.scanType = AcqType;
            SetVisibility(scanType);
        }

        #endregion

        #region 导出属性

        /// <summary>
        /// 主界面控件类
        /// </summary>
        public AcqMainCtrlModel MainCtrlModel { get; set; }

        /// <summary>
        /// 扫描初始位置类
        /// </summary>
        public AcqPositionModel AcqPositionModel { get; set; }

        /// <summary>
        /// 采集探头类
        /// </summary>
        public AcqDetectorSetModel AcqDetectorSet { get; set; }

        /// <summary>
        /// 图像设置类
        /// </summary>
        public AcqImageSetModel ImageSet { get; set; }

        /// <summary>
        /// 能量校正类
        /// </summary>
        public AcqEnergyCorrectSetModel AcqEnergySet { get; set; }

        //常规采集停止
        public AcqStopConditionGeneralModel StopConditionGeneralModel { get; set; }

        //时间动态
        public AcqStopConditionTDViewModel StopConditionTDViewModel { get; set; }

        public AcqStopConditionTDModel StopConditionTDModel { get; set; }

        //门控采集停止
        public AcqStopConditionTGModel StopConditionTGModel { get; set; }

        //CT设置类
        public AcqCTSetModel AcqCTSet { get; set; }


        //当前探头模式
        public NovelScanLocationParam.GantryDetectorMode CurrentDetectorMode { get; set; }

        #endregion

        #region Property

        /// <summary>
        /// A bindable selection that raises PropertyChanged on every set, even when the value is
        /// unchanged.
        /// </summary>
        private AcqPositionModel selectedItem;

        public AcqPositionModel SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;
                OnPropertyChanged("SelectedItem");
            }
        }

        /// <summary>
        /// Null until SetScanType builds it. DetectorChanged later removes or re-adds the L entry
        /// in place, so the bound list reflects the current detector count.
        /// </summary>
        private ObservableCollection<NovelValue> gantryMode;

        public ObservableCollection<NovelValue> GantryMode
        {
            get { return gantryMode; }
            set
            {
                gantryMode = value;
                OnPropertyChanged("GantryMode");
            }
        }


        #endregion

        #region Public methods
        //设置扫描类型，并初始化数据，同时根据扫描类型的不同加载不同的数据
        public void SetScanType(NovelScanType AcqType, NovelScanLocationParam.GantryDetectorMode detectorMode)
        {
            // The scan type and mode are stored before SetVisibility runs, and SetVisibility runs
            // before the closing DetectorModeChanged, because that call needs the gated stop model
            // that SetVisibility may create.
            scanType = AcqType;

            CurrentDetectorMode = detectorMode;

            SetVisibility(scanType);

            // The patient positions depend on both the scan type and the gantry mode, so a mode
            // change alone does not refresh them until SetScanType runs again.
            NovelSPECTAcqConfigItem[] positions = NovelSPECTAcqConfig.Instance.GetPatientPositions(AcqType, detectorMode);

            NovelSPECTAcqConfigItem[] energySessions = NovelSPECTAcqConfig.Instance.GetEnergySessions();

            NM_CollimatorParam[] cols = NovelSPECTAcqConfig.Instance.GetAllCollimators(false);

            NovelSPECTAcqConfigItem[] dirs = NovelSPECTAcqConfig.Instance.GetScanDirection();

            // A new collection is built on each call and assigned to AcqPositionModel below, so
            // the view binds to the fresh list rather than to one that is mutated.
            positionDataSource = new ObservableCollection<NovelSPECTAcqConfigItem>();
            foreach (NovelSPECTAcqConfigItem item in positions)
            {
                positionDataSource.Add(item);
            }

            energies = new ObservableCollection<NovelSPECTAcqConfigItem>();
            foreach (NovelSPECTAcqConfigItem item in energySessions)
            {
                energies.Add(item);
            }

            // When the configuration returns no collimators, the previous list is kept unchanged.
            // Each entry shows the collimator name and carries its ID as text in Value.
            if (cols != null && cols.Length != 0)
            {
                collimatorDataSource?.Clear();
                foreach (NM_CollimatorParam item in cols)
                {
                    NovelValue value = new NovelValue();
                    value.Name = item.strCollName;
                    value.Value = item.shCollID.ToString();
                    collimatorDataSource.Add(value);
                }
            }

            // The same keep-on-empty rule applies to the scan directions, which are copied
            // unchanged into the shared collection.
            if (dirs != null && dirs.Length != 0)
            {
                acqScanDirectionDataSource.Clear();
                foreach (NovelSPECTAcqConfigItem item in dirs)
                {
                    acqScanDirectionDataSource.Add(item);
                }
            }

            AcqPositionModel.PatientPositionsDataSource = positionDataSource;
            // The mode is stored as an int. DetectorModeChanged later receives it boxed and casts
            // it back to GantryDetectorMode.
            AcqPositionModel.DetectorMode = (int)detectorMode;

            AcqEnergySet.EnergySessionsSource = energies;
            AcqEnergySet.CollimatorSource = collimatorDataSource;
            AcqFOVSet.AcqScanDirectionDataSource = acqScanDirectionDataSource;
            // The matrix options carry only a Name, so anything that reads the selection has to
            // use the text.
            ImageSet.MatrixSource = new List<NovelValue>()
            {
                new NovelValue(){Name="32*32"},
                new NovelValue(){Name="64*64"},
                new NovelValue(){Name="128*128"},
                new NovelValue(){Name="256*256"},
                new NovelValue(){Name="512*512"}
            };
            // Rebuilt with both entries on each call, so an L entry that DetectorChanged removed
            // earlier comes back until the detector selection removes it again. DetectorChanged
            // finds the L entry by its Value "1".
            GantryMode = new ObservableCollection<NovelValue>()
            {
                new NovelValue(){Name="H模式",Value="0"},
                new NovelValue(){Name="L模式",Value="1"}
            };

            // The mode stored on the position model drives the angle lists of the gated stop
            // model; scan types without one keep only the mode.
            DetectorModeChanged(AcqPositionModel.DetectorMode);
        }

        #endregion

        #region Event Handler
        /// <summary>
        /// Runs from the constructor, when MainCtrlModel is always set. It hides every optional
        /// panel and leaves the "show more" button on the position panel visible.
        /// </summary>
        private void InitCtrls()
        {
            if (MainCtrlModel != null)
            {
                MainCtrlModel.StopConditionGeneralVisibility = System.Windows.Visibility.Collapsed;
                MainCtrlModel.StopConditionTDVisibility = System.Windows.Visibility.Collapsed;
                MainCtrlModel.StopConditionTGVisibility = System.Windows.Visibility.Collapsed;
                MainCtrlModel.CTSetVisibility = System.Windows.Visibility.Collapsed;
                MainCtrlModel.StopConditionWholeVisibility = System.Windows.Visibility.Collapsed;
                MainCtrlModel.CTSetVisibility = System.Windows.Visibility.Collapsed;
                MainCtrlModel.HeartVisibility = System.Windows.Visibility.Collapsed;
                MainCtrlModel.IsStartingAngle = System.Windows.Visibility.Collapsed;
                MainCtrlModel.IsAcqContinousOrDynamicVisibility = System.Windows.Visibility.Collapsed;
                MainCtrlModel.StopConditionBeatsVisibility = System.Windows.Visibility.Collapsed;

                AcqPositionModel.BtnShowMore = System.Windows.Visibility.Visible;
            }
        }
        #endregion

        /// <summary>
        /// Only these five scan types create their stop and CT models here; TOMO takes the gated
        /// whole-body branch. A later call (SetParams) keeps the models already made, so the panels
        /// bound to them stay joined. The other types leave the models null; the angle lists and
        /// Get/SetParams skip a missing one.
        /// </summary>
        private void SetVisibility(NovelScanType scanType)
        {
            switch (scanType)
            {
                //门控全身
                case NovelScanType.TGRTG_WHOLE:
                case NovelScanType.NOVEL_SCAN_TOMO:
                    MainCtrlModel.StopConditionTGVisibility = System.Windows.Visibility.Visible;
                    StopConditionTGModel = StopConditionTGModel ?? new AcqStopConditionTGModel();
                    MainCtrlModel.IsAcqContinousOrDynamicVisibility = System.Windows.Visibility.Visible;
                    MainCtrlModel.CTSetVisibility = System.Windows.Visibility.Visible;
                    AcqCTSet = AcqCTSet ?? new AcqCTSetModel();
                    break;
                //门控心脏
                case NovelScanType.TGRTG_HEART:
                    StopConditionTGModel = StopConditionTGModel ?? new AcqStopConditionTGModel();
                    AcqCTSet = AcqCTSet ?? new AcqCTSetModel();
                    MainCtrlModel.StopConditionTGVisibility = System.Windows.Visibility.Visible;
                    MainCtrlModel.CTSetVisibility = System.Windows.Visibility.Visible;
                    // Of the branches here, only the gated heart scan shows the beat-count stop
                    // panel.
                    MainCtrlModel.StopConditionBeatsVisibility = System.Windows.Visibility.Visible;
                    break;
                //CT全身
                case NovelScanType.CTWhole:
                    MainCtrlModel.CTSetVisibility = System.Windows.Visibility.Visible;
                    AcqCTSet = AcqCTSet ?? new AcqCTSetModel();
                    break;
                //时间动态
                case NovelScanType.TGRTG_TIMEDYN:
                    MainCtrlModel.StopConditionTDVisibility = System.Windows.Visibility.Visible;
                    StopConditionTDViewModel = StopConditionTDViewModel ?? new AcqStopConditionTDViewModel();
                    MainCtrlModel.CTSetVisibility = System.Windows.Visibility.Visible;
                    AcqCTSet = AcqCTSet ?? new AcqCTSetModel();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Looks up the session for the chosen preset name and copies its energy sets into a new
        /// collection, which goes to the stop model for the current scan type. An unknown preset
        /// gives a null session and leaves the stop model's list as it is.
        /// </summary>
        private void EnergySelectedChanged()
        {
            if (AcqEnergySet == null)
            {
                return;
            }
            ObservableCollection<EnergySet> EnergyData = new ObservableCollection<EnergySet>();
            EnergySession session = GetEnergySessionInfo(AcqEnergySet.EnergyPreset);
            if (null != session)
            {
                session.vecEnergySets.ForEach(energySet =>
                {
                    EnergyData.Add(energySet);
                });
                // Dynamic, Continuous and both CT types feed the general stop model, and the gated
                // types feed the gated one. The time-dynamic type and any others fall through with
                // no update.
                switch (scanType)
                {
                    case NovelScanType.Dynamic:
                    case NovelScanType.Continuous:
                    case NovelScanType.CTWhole:
                    case NovelScanType.CTDiagnostic:
                        StopConditionGeneralModel.UpDateSource(EnergyData);
                        break;
                    case NovelScanType.TGRTG_WHOLE:
                    case NovelScanType.NOVEL_SCAN_TOMO:
                    case NovelScanType.TGRTG_HEART:
                        StopConditionTGModel.UpDateSource(EnergyData);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Pushes the detector selection into the stop model for the scan type. With both detectors
        /// checked, UpdateDetectorDataSource is called with 0, then 1, then 2. With only detector 2
        /// it gets 1, and with none it gets -1. GantryMode is then trimmed or extended, and the
        /// angle lists are rebuilt.
        /// </summary>
        private void DetectorSelectedChanged()
        {
            if (AcqDetectorSet.Detector1)
            {
                switch (scanType)
                {
                    case NovelScanType.Dynamic:
                    case NovelScanType.Continuous:
                    case NovelScanType.CTWhole:
                    case NovelScanType.CTDiagnostic:
                        StopConditionGeneralModel.UpdateDetectorDataSource(0);
                        break;
                    case NovelScanType.TGRTG_WHOLE:
                    case NovelScanType.NOVEL_SCAN_TOMO:
                    case NovelScanType.TGRTG_HEART:
                        StopConditionTGModel.UpdateDetectorDataSource(0);
                        break;
                    default:
                        break;
                }
            }
            if (AcqDetectorSet.Detector2)
            {
                switch (scanType)
                {
                    case NovelScanType.Dynamic:
                    case NovelScanType.Continuous:
                    case NovelScanType.CTWhole:
                    case NovelScanType.CTDiagnostic:
                        StopConditionGeneralModel.UpdateDetectorDataSource(1);
                        break;
                    case NovelScanType.TGRTG_WHOLE:
                    case NovelScanType.NOVEL_SCAN_TOMO:
                    case NovelScanType.TGRTG_HEART:
                        StopConditionTGModel.UpdateDetectorDataSource(1);
                        break;
                    default:
                        break;
                }
            }
            if (AcqDetectorSet.Detector1 && AcqDetectorSet.Detector2)
            {

                switch (scanType)
                {
                    case NovelScanType.Dynamic:
                    case NovelScanType.Continuous:
                    case NovelScanType.CTWhole:
                    case NovelScanType.CTDiagnostic:
                        StopConditionGeneralModel.UpdateDetectorDataSource(2);
                        break;
                    case NovelScanType.TGRTG_WHOLE:
                    case NovelScanType.NOVEL_SCAN_TOMO:
                    case NovelScanType.TGRTG_HEART:
                        StopConditionTGModel.UpdateDetectorDataSource(2);
                        break;
                    default:
                        break;
                }

                // Two detectors make the L mode available again, then DetectorChanged rebuilds the
                // angle lists, where H with two detectors also offers a 180 total.
                DetectorChanged(2);
            }
            else
            {
                // One detector or none both count as a single detector here, which removes the L
                // mode entry.
                DetectorChanged(1);
            }
            if (!AcqDetectorSet.Detector1 && !AcqDetectorSet.Detector2)
            {
                switch (scanType)
                {
                    case NovelScanType.Dynamic:
                    case NovelScanType.Continuous:
                    case NovelScanType.CTWhole:
                    case NovelScanType.CTDiagnostic:
                        StopConditionGeneralModel.UpdateDetectorDataSource(-1);
                        break;
                    case NovelScanType.TGRTG_WHOLE:
                    case NovelScanType.NOVEL_SCAN_TOMO:
                    case NovelScanType.TGRTG_HEART:
                        StopConditionTGModel.UpdateDetectorDataSource(-1);
                        break;
                    default:
                        break;
                }
            }
            if (StopConditionTGModel != null)
            {
                // Recomputed after every branch, because the per-detector angle depends on which
                // detectors are checked.
                CalcPerDetectorAngle();
            }
        }

        //探头数发生变化
        private void DetectorChanged(int detectorCount)
        {
            // Requires GantryMode from SetScanType. For one detector, FirstOrDefault yields null
            // when no "1" entry exists, and Remove then finds nothing to remove. For two
            // detectors, Contains(null) is false when the entry is missing, so exactly one new L
            // entry is appended after H and none is duplicated.
            switch (detectorCount)
            {
                case 1:
                    GantryMode.Remove(GantryMode.Where((NovelValue d) => d.Value == "1").FirstOrDefault());
                    break;
                case 2:
                    if (!GantryMode.Contains(GantryMode.Where((NovelValue d) => d.Value == "1").FirstOrDefault()))
                    {
                        GantryMode.Add(new NovelValue() { Name = "L模式", Value = "1" });
                    }
                    break;
                default:
                    break;
            }
            // The angle lists are rebuilt with the mode stored on the position model, because the
            // H total-angle choices depend on the detector count.
            DetectorModeChanged(AcqPositionModel.DetectorMode);
        }
        //探头模式发生变化
        private void OnDetectorModeChanged()
        {
            // Reads the mode from AcqPositionModel, which the bound mode selector is expected to
            // have updated already.
            DetectorModeChanged(AcqPositionModel.DetectorMode);
        }

        private void OnIsUseTableHeightChanged()
        {
            // Chooses the default height when IsDefaultTableHeight is set and the user-entered
            // height otherwise, e.g. a default of 80 and a user value of 95 give 80 while the flag
            // is on.
            AcqPositionModel.TableHeight = AcqTableHeightSet.IsDefaultTableHeight ? AcqTableHeightSet.DefaultTableHeight : AcqTableHeightSet.UserDefinedTableHeight;
        }

        private void OnScanTypeChanged()
        {
            // Needs the gated stop model. Only the continuation stop mode is affected: with FovNum
            // 1 and Rotations 3 the dynamic editor is Visible, while with FovNum 2, or with
            // Rotations 1, it is Hidden, which keeps its layout space. Other stop modes leave the
            // visibility unchanged.
            if (StopConditionTGModel.StopMode == AcqStopConditionTGModel.TOMOStopMode.IsContinuation)
            {
                StopConditionTGModel.IsShowDynamicEdit = AcqFOVSet.FovNum.Equals(1) ? StopConditionTGModel.Rotations > 1 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden : System.Windows.Visibility.Hidden;
            }
        }

        //弹窗显示触发
        private EditContinuousDynamic continuousDynamic;
        /// <summary>
        /// Each show opens a new window on this view model, and the field keeps only the latest
        /// one. The close and OK commands close that window, so they need Show to have run first.
        /// </summary>
        private void OnShowDynamicEditWindCommand()
        {
            continuousDynamic = new EditContinuousDynamic(this);
            continuousDynamic.Show();
        }

        private void OnCloseDynamicEditWind()
        {
            continuousDynamic.Close();
        }

        private void OnDynamicEditWindOKCommand()
        {
            // In this handler OK does the same as close: it only closes the latest window.
            continuousDynamic.Close();
        }

        /// <summary>
        /// detectorMode must unbox to GantryDetectorMode; a boxed int works for this. H with both
        /// detectors offers 360 and 180, H with one detector offers only 360, and L offers 90 and
        /// 180. The angle lists are then rebuilt in this order: total angle, per-detector angle,
        /// frame angles. Without a gated stop model only the mode is kept.
        /// </summary>
        public void DetectorModeChanged(object detectorMode)
        {
            CurrentDetectorMode = (NovelScanLocationParam.GantryDetectorMode)detectorMode;
            if (StopConditionTGModel == null)
            {
                return;
            }
            // A mode other than H or L keeps the previous total-angle list, but the dependent
            // lists below are still rebuilt.
            if (CurrentDetectorMode == NovelScanLocationParam.GantryDetectorMode.H)
            {
                if (AcqDetectorSet.Detector1 && AcqDetectorSet.Detector2)
                {
                    StopConditionTGModel.AcqTotalAnglesSource = new List<NovelValue>()
                    {
                        new NovelValue() {Name = "360", Value = "360"},
                        new NovelValue() {Name = "180", Value = "180"}
                    };
                }
                else
                {
                    StopConditionTGModel.AcqTotalAnglesSource = new List<NovelValue>()
                    {
                        new NovelValue() {Name = "360", Value = "360"},
                    };
                }
            }
            else if (CurrentDetectorMode == NovelScanLocationParam.GantryDetectorMode.L)
            {
                StopConditionTGModel.AcqTotalAnglesSource = new List<NovelValue>()
                {
                        new NovelValue() {Name = "90", Value = "90"},
                        new NovelValue() {Name = "180", Value = "180"}
                };
            }
            // The total angle comes first because both the start-angle list and the per-detector
            // angle read AcqTotalAngles.
            AcqTotalAnglesChanged();
            CalcPerDetectorAngle();
            CalcFrameAngleSource();
        }

        /// <summary>
        /// Saves the selected total and start angles, picks the start-angle list for mode, rotation
        /// direction and total, then writes both saved values back unchanged, whether or not they
        /// appear in the new list. A total with no matching case, such as 90 in H mode, leaves the
        /// previous start list. For example, H, clockwise, total 360 and start -45 give the six
        /// negative starts, and -45 is written back.
        /// </summary>
        private void AcqTotalAnglesChanged()
        {
            if (StopConditionTGModel == null)
            {
                return;
            }
            double iAcqTotalAngles = StopConditionTGModel.AcqTotalAngles;
            double iAcqStartAngle = AcqPositionModel.AcqStartAngle;
            if (CurrentDetectorMode == NovelScanLocationParam.GantryDetectorMode.H)
            {
                if (StopConditionTGModel.AcqRotationOrientationType == (int)NovelScanLocationParam.RotationDirectionType.Clockwise)
                {
                    // H clockwise: a 180 total offers nine starts from 90 down to -270, and a 360
                    // total offers only the six negative ones, -45 to -270.
                    switch (StopConditionTGModel.AcqTotalAngles)
                    {
                        case 180:
                            AcqPositionModel.AcqStartAngleSource = new List<NovelValue>()
                            {
                                new NovelValue(){Name="0",Value="0"},
                                new NovelValue(){Name="45",Value="45"},
                                new NovelValue(){Name="90",Value="90"},
                                new NovelValue(){Name="-45",Value="-45"},
                                new NovelValue(){Name="-90",Value="-90"},
                                new NovelValue(){Name="-135",Value="-135"},
                                new NovelValue(){Name="-180",Value="-180"},
                                new NovelValue(){Name="-225",Value="-225"},
                                new NovelValue(){Name="-270",Value="-270"},
                            };
                            break;
                        case 360:
                            AcqPositionModel.AcqStartAngleSource = new List<NovelValue>()
                            {
                                new NovelValue(){Name="-45",Value="-45"},
                                new NovelValue(){Name="-90",Value="-90"},
                                new NovelValue(){Name="-135",Value="-135"},
                                new NovelValue(){Name="-180",Value="-180"},
                                new NovelValue(){Name="-225",Value="-225"},
                                new NovelValue(){Name="-270",Value="-270"}
                            };
                            break;
                        default:
                            break;
                    }
                }
                else if (StopConditionTGModel.AcqRotationOrientationType == (int)NovelScanLocationParam.RotationDirectionType.CounterClockwise)
                {
                    // H counter-clockwise mirrors that: a 180 total offers nine starts, 0 to 270
                    // plus -45 and -90, and a 360 total offers the five from 90 to 270.
                    switch (StopConditionTGModel.AcqTotalAngles)
                    {
                        case 180:
                            AcqPositionModel.AcqStartAngleSource = new List<NovelValue>()
                            {
                                new NovelValue(){Name="0",Value="0"},
                                new NovelValue(){Name="45",Value="45"},
                                new NovelValue(){Name="90",Value="90"},
                                new NovelValue(){Name="135",Value="135"},
                                new NovelValue(){Name="180",Value="180"},
                                new NovelValue(){Name="225",Value="225"},
                                new NovelValue(){Name="270",Value="270"},
                                new NovelValue(){Name="-45",Value="-45"},
                                new NovelValue(){Name="-90",Value="-90"},

                            };
                            break;
                        case 360:
                            AcqPositionModel.AcqStartAngleSource = new List<NovelValue>()
                            {
                                new NovelValue(){Name="90",Value="90"},
                                new NovelValue(){Name="135",Value="135"},
                                new NovelValue(){Name="180",Value="180"},
                                new NovelValue(){Name="225",Value="225"},
                                new NovelValue(){Name="270",Value="270"}
                            };
                            break;
                        default:
                            break;
                    }
                }
            }
            else if (CurrentDetectorMode == NovelScanLocationParam.GantryDetectorMode.L)
            {
                // In L mode each direction offers a wider list for a 90 total (eleven starts) than
                // for a 180 total (nine starts).
                if (StopConditionTGModel.AcqRotationOrientationType == (int)NovelScanLocationParam.RotationDirectionType.Clockwise)
                {
                    switch (StopConditionTGModel.AcqTotalAngles)
                    {
                        case 90:
                            AcqPositionModel.AcqStartAngleSource = new List<NovelValue>()
                            {
                                new NovelValue(){Name="0",Value="0"},
                                new NovelValue(){Name="45",Value="45"},
                                new NovelValue(){Name="90",Value="90"},
                                new NovelValue(){Name="135",Value="135"},
                                new NovelValue(){Name="180",Value="180"},
                                new NovelValue(){Name="-45",Value="-45"},
                                new NovelValue(){Name="-90",Value="-90"},
                                new NovelValue(){Name="-135",Value="-135"},
                                new NovelValue(){Name="-180",Value="-180"},
                                new NovelValue(){Name="-225",Value="-225"},
                                new NovelValue(){Name="-270",Value="-270"},
                            };
                            break;
                        case 180:
                            AcqPositionModel.AcqStartAngleSource = new List<NovelValue>()
                            {
                                new NovelValue(){Name="0",Value="0"},
                                new NovelValue(){Name="45",Value="45"},
                                new NovelValue(){Name="90",Value="90"},
                                new NovelValue(){Name="-45",Value="-45"},
                                new NovelValue(){Name="-90",Value="-90"},
                                new NovelValue(){Name="-135",Value="-135"},
                                new NovelValue(){Name="-180",Value="-180"},
                                new NovelValue(){Name="-225",Value="-225"},
                                new NovelValue(){Name="-270",Value="-270"},
                            };
                            break;
                        default:
                            break;
                    }
                }
                else if (StopConditionTGModel.AcqRotationOrientationType == (int)NovelScanLocationParam.RotationDirectionType.CounterClockwise)
                {
                    switch (StopConditionTGModel.AcqTotalAngles)
                    {
                        case 90:
                            AcqPositionModel.AcqStartAngleSource = new List<NovelValue>()
                            {
                                new NovelValue(){Name="0",Value="0"},
                                new NovelValue(){Name="45",Value="45"},
                                new NovelValue(){Name="90",Value="90"},
                                new NovelValue(){Name="135",Value="135"},
                                new NovelValue(){Name="180",Value="180"},
                                new NovelValue(){Name="225",Value="225"},
                                new NovelValue(){Name="270",Value="270"},
                                new NovelValue(){Name="-45",Value="-45"},
                                new NovelValue(){Name="-90",Value="-90"},
                                new NovelValue(){Name="-135",Value="-135"},
                                new NovelValue(){Name="-180",Value="-180"},
                            };
                            break;
                        case 180:
                            AcqPositionModel.AcqStartAngleSource = new List<NovelValue>()
                            {
                                new NovelValue(){Name="0",Value="0"},
                                new NovelValue(){Name="45",Value="45"},
                                new NovelValue(){Name="90",Value="90"},
                                new NovelValue(){Name="135",Value="135"},
                                new NovelValue(){Name="180",Value="180"},
                                new NovelValue(){Name="225",Value="225"},
                                new NovelValue(){Name="270",Value="270"},
                                new NovelValue(){Name="-45",Value="-45"},
                                new NovelValue(){Name="-90",Value="-90"},
                            };
                            break;
                        default:
                            break;
                    }
                }
            }
            StopConditionTGModel.AcqTotalAngles = iAcqTotalAngles;
            AcqPositionModel.AcqStartAngle = iAcqStartAngle;
        }

        /// <summary>
        /// Converts the stored time when the unit selection changes: unit "0" multiplies by 60 and
        /// unit "1" divides by 60, so 2 becomes 120 and 120 becomes 2 again. Any other unit leaves
        /// the value unchanged, and without a gated stop model nothing happens.
        /// </summary>
        private void DateUnitSelectedChanged()
        {
            if (StopConditionTGModel != null)
            {
                if (StopConditionTGModel.AcqDateUnit == "0")
                {
                    StopConditionTGModel.TimePerAngle = StopConditionTGModel.TimePerAngle * 60;
                }
                else if (StopConditionTGModel.AcqDateUnit == "1")
                {
                    StopConditionTGModel.TimePerAngle = StopConditionTGModel.TimePerAngle / 60;
                }
            }
        }

        /// <summary>
        /// Writes the absolute total angle as text whenever at least one detector is checked, e.g.
        /// a total of -180 gives "180". With no detector checked, the previous value stays.
        /// </summary>
        private void CalcPerDetectorAngle()
        {
            if (StopConditionTGModel != null && AcqDetectorSet != null)
            {
                if (AcqDetectorSet.Detector1 && AcqDetectorSet.Detector2)
                {
                    StopConditionTGModel.PerDetectorAngle = Math.Abs(StopConditionTGModel.AcqTotalAngles) + "";
                    return;
                }
                if (AcqDetectorSet.Detector1 || AcqDetectorSet.Detector2)
                {
                    StopConditionTGModel.PerDetectorAngle = Math.Abs(StopConditionTGModel.AcqTotalAngles) + "";
                    return;
                }
            }
        }

        /// <summary>
        /// Has no null check of its own. Its callers only reach it once the gated stop model
        /// exists. The saved frame angle is written back after the list is replaced, even if the
        /// new list lacks it.
        /// </summary>
        private void CalcFrameAngleSource()
        {
            double iAcqFrameAngle = StopConditionTGModel.AcqFrameAngle;
            if (CurrentDetectorMode == NovelScanLocationParam.GantryDetectorMode.H)
            {
                // Each H value divides 360 evenly, e.g. 360 / 36 = 10.
                StopConditionTGModel.FrameAngleSource = new List<NovelValue>()
                {
                    new NovelValue(){Name="2",Value="2"},
                    new NovelValue(){Name="3",Value="3"},
                    new NovelValue(){Name="4",Value="4"},
                    new NovelValue(){Name="5",Value="5"},
                    new NovelValue(){Name="6",Value="6"},
                    new NovelValue(){Name="10",Value="10"},
                    new NovelValue(){Name="12",Value="12"},
                    new NovelValue(){Name="15",Value="15"},
                    new NovelValue(){Name="18",Value="18"},
                    new NovelValue(){Name="20",Value="20"},
                    new NovelValue(){Name="30",Value="30"},
                    new NovelValue(){Name="36",Value="36"},
                    new NovelValue(){Name="45",Value="45"},
                    new NovelValue(){Name="60",Value="60"},
                    new NovelValue(){Name="90",Value="90"}
                };
            }
            else if (CurrentDetectorMode == NovelScanLocationParam.GantryDetectorMode.L)
            {
                // The L list is shorter, and each of its values divides 90 evenly, e.g. 90 / 18 =
                // 5.
                StopConditionTGModel.FrameAngleSource = new List<NovelValue>()
                {
                    new NovelValue(){Name="2",Value="2"},
                    new NovelValue(){Name="3",Value="3"},
                    new NovelValue(){Name="5",Value="5"},
                    new NovelValue(){Name="6",Value="6"},
                    new NovelValue(){Name="10",Value="10"},
                    new NovelValue(){Name="15",Value="15"},
                    new NovelValue(){Name="18",Value="18"},
                    new NovelValue(){Name="30",Value="30"},
                    new NovelValue(){Name="45",Value="45"},
                };
            }
            StopConditionTGModel.AcqFrameAngle = iAcqFrameAngle;
        }

        #region 解决CT面板和SPECT共存问题
        /// <summary>
        /// Assignment replaces any earlier callback, so only the last caller is invoked, unlike
        /// OnPositionAction, which adds handlers.
        /// </summary>
        public void OnCTControlChanged(Action action)
        {
            CTControlChanged = action;
        }

        private Action CTControlChanged;

        private void OnCTParamControlChanged()
        {
            // Does nothing until OnCTControlChanged has supplied a callback.
            CTControlChanged?.Invoke();
        }

        public void OnProtocolChangedAction(Action action)
        {
            // Replaces the earlier callback as well. One listener at a time receives protocol
            // changes.
            ProtocolSourceChangedAction = action;
        }
        private Action ProtocolSourceChangedAction;

        private void OnProtocolChangedAction()
        {
            ProtocolSourceChangedAction?.Invoke();
        }
        private void OnProtocolSourceChanged()
        {
            // The protocol change reaches the listener only while CT is enabled. This requires the
            // CT model, which SetVisibility creates for gated, CT whole-body and time-dynamic
            // scans.
            if (AcqCTSet.CTEnable)
            {
                OnProtocolChangedAction();
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds the start-angle list from direction and mode alone. The lists equal those
        /// AcqTotalAnglesChanged gives for a 180 total in H and a 90 total in L, so a 360 selection
        /// in H shows the wider list until the total angle changes again. The start angle is
        /// restored, and the total angle is left untouched.
        /// </summary>
        private void OnRotationOrientationTypeChanged()
        {
            double iAcqStartAngle = AcqPositionModel.AcqStartAngle;
            if (StopConditionTGModel.AcqRotationOrientationType == (int)NovelScanLocationParam.RotationDirectionType.Clockwise)
            {
                if (CurrentDetectorMode == NovelScanLocationParam.GantryDetectorMode.H)
                {
                    AcqPositionModel.AcqStartAngleSource = new List<NovelValue>()
                    {
                        new NovelValue(){Name="0",Value="0"},
                        new NovelValue(){Name="45",Value="45"},
                        new NovelValue(){Name="90",Value="90"},
                        new NovelValue(){Name="-45",Value="-45"},
                        new NovelValue(){Name="-90",Value="-90"},
                        new NovelValue(){Name="-135",Value="-135"},
                        new NovelValue(){Name="-180",Value="-180"},
                        new NovelValue(){Name="-225",Value="-225"},
                        new NovelValue(){Name="-270",Value="-270"},
                    };
                }
                else if (CurrentDetectorMode == NovelScanLocationParam.GantryDetectorMode.L)
                {
                    AcqPositionModel.AcqStartAngleSource = new List<NovelValue>()
                    {
                        new NovelValue(){Name="0",Value="0"},
                        new NovelValue(){Name="45",Value="45"},
                        new NovelValue(){Name="90",Value="90"},
                        new NovelValue(){Name="135",Value="135"},
                        new NovelValue(){Name="180",Value="180"},
                        new NovelValue(){Name="-45",Value="-45"},
                        new NovelValue(){Name="-90",Value="-90"},
                        new NovelValue(){Name="-135",Value="-135"},
                        new NovelValue(){Name="-180",Value="-180"},
                        new NovelValue(){Name="-225",Value="-225"},
                        new NovelValue(){Name="-270",Value="-270"},
                    };
                }
            }
            else if (StopConditionTGModel.AcqRotationOrientationType == (int)NovelScanLocationParam.RotationDirectionType.CounterClockwise)
            {
                if (CurrentDetectorMode == NovelScanLocationParam.GantryDetectorMode.H)
                {
                    AcqPositionModel.AcqStartAngleSource = new List<NovelValue>()
                    {
                        new NovelValue(){Name="0",Value="0"},
                        new NovelValue(){Name="45",Value="45"},
                        new NovelValue(){Name="90",Value="90"},
                        new NovelValue(){Name="135",Value="135"},
                        new NovelValue(){Name="180",Value="180"},
                        new NovelValue(){Name="225",Value="225"},
                        new NovelValue(){Name="270",Value="270"},
                        new NovelValue(){Name="-45",Value="-45"},
                        new NovelValue(){Name="-90",Value="-90"},
                    };
                }
                else if (CurrentDetectorMode == NovelScanLocationParam.GantryDetectorMode.L)
                {
                    AcqPositionModel.AcqStartAngleSource = new List<NovelValue>()
                    {
                        new NovelValue(){Name="0",Value="0"},
                        new NovelValue(){Name="45",Value="45"},
                        new NovelValue(){Name="90",Value="90"},
                        new NovelValue(){Name="135",Value="135"},
                        new NovelValue(){Name="180",Value="180"},
                        new NovelValue(){Name="225",Value="225"},
                        new NovelValue(){Name="270",Value="270"},
                        new NovelValue(){Name="-45",Value="-45"},
                        new NovelValue(){Name="-90",Value="-90"},
                        new NovelValue(){Name="-135",Value="-135"},
                        new NovelValue(){Name="-180",Value="-180"},
                    };
                }
            }
            // The saved start is written back after the list swap, whether or not it is still
            // offered.
            AcqPositionModel.AcqStartAngle = iAcqStartAngle;
            CalcPerDetectorAngle();

        }

        /// <summary>
        /// The start list is rebuilt before the per-detector angle, so both follow the newly chosen
        /// total.
        /// </summary>
        private void OnTotalAnglesSelectionChanged()
        {
            AcqTotalAnglesChanged();
            CalcPerDetectorAngle();
        }

        #region 无创体位修改同步更新当前界面的体位信息
        /// <summary>
        /// Handlers accumulate with +=, and all of them run after each successful table-position
        /// calculation.
        /// </summary>
        public void OnPositionAction(Action handler)
        {
            PositionAction += handler;
        }

        private Action PositionAction;
        #endregion

        #region 计算床位置
        /// <summary>
        /// The table position is recalculated first, then the dynamic-edit visibility is refreshed,
        /// because both read AcqFOVSet.FovNum. The second step needs the gated stop model.
        /// </summary>
        public void OnCalcTablePositionCommand()
        {
            OnCacTablePosition();
            OnScanTypeChanged();
        }

        public void OnInputStopTimeCommand()
        {
            // An empty unit skips validation. Otherwise the out value is discarded, and the
            // returned text has to parse as a whole number, since Convert.ToInt64 throws
            // FormatException on anything else. The result is then cast to int.
            if (!string.IsNullOrEmpty(StopConditionTGModel.AcqDateUnit))
            {
                //验证数据
                string verifiedTimePerAngle = StopConditionTGModel.VerificationInput(StopConditionTGModel.AcqDateUnit, StopConditionTGModel.TimePerAngle, out _);
                StopConditionTGModel.TimePerAngle = (int)Convert.ToInt64(verifiedTimePerAngle);
            }
        }

        private void OnCacTablePosition()
        {
            if (AcqPositionModel != null)
            {
                // Subscribers are notified only when the calculation went through, not when it
                // stopped early on empty input.
                if (CalcTablePosition(AcqPositionModel))
                    PositionAction?.Invoke();
            }
        }

        /// <summary>
        /// Normalises and clamps the start, then derives the end from FOV count, detector width and
        /// overlap. ValidateStartPosition writes to AcqPositionModel, which is the object every
        /// caller passes in, so the lines below read the clamped start.
        /// </summary>
        private bool CalcTablePosition(AcqPositionModel acqPosition)
        {
            // An empty string or a lone "-" cannot be parsed as a number, so the calculation stops
            // here, the end position is left unchanged and false is returned.
            if (string.IsNullOrEmpty(acqPosition.StartTablePosition) || acqPosition.StartTablePosition.Contains("-") && acqPosition.StartTablePosition.Length <= 1)
            {
                return false;
            }
            // Without the extender a negative start is not allowed, so a leading minus is dropped,
            // e.g. "-30" becomes "30".
            if (!acqPosition.IsScanOnExtenderEnable && !string.IsNullOrEmpty(acqPosition.StartTablePosition) && acqPosition.StartTablePosition.StartsWith("-"))
            {
                acqPosition.StartTablePosition = acqPosition.StartTablePosition.Replace('-', ' ').Trim();
            }
            ValidateStartPosition(acqPosition.StartTablePosition);
            if (AcqFOVSet.FovNum > 1)
            {
                if (AcqFOVSet.AcqScanDirection == (int)NovelScanLocationParam.ScanDirection.TableIn)
                {
                    // Several FOVs cover FovNum widths minus the overlaps between them. With start
                    // 20, FovNum 3, width 40 and overlap 5 the covered length is 3*40 - 2*5 = 110,
                    // so the forward end is 130. Going backward, a start of 150 gives 40.
                    acqPosition.EndTablePosition = (Convert.ToDouble(acqPosition.StartTablePosition) + (Convert.ToDouble(AcqFOVSet.FovNum) * acqPosition.DetectorWith - (Convert.ToDouble(AcqFOVSet.FovNum) - 1) * AcqFOVSet.FovOverLap)).ToString();
                }
                else
                {
                    acqPosition.EndTablePosition = (Convert.ToDouble(acqPosition.StartTablePosition) - (Convert.ToDouble(AcqFOVSet.FovNum) * acqPosition.DetectorWith - (Convert.ToDouble(AcqFOVSet.FovNum) - 1) * AcqFOVSet.FovOverLap)).ToString();
                }
            }
            else
            {
                // A single FOV covers exactly one detector width, forward or backward by the scan
                // direction as above.
                acqPosition.EndTablePosition = (Convert.ToDouble(acqPosition.StartTablePosition) + (AcqFOVSet.AcqScanDirection == (int)NovelScanLocationParam.ScanDirection.TableIn ? 1 : -1) * acqPosition.DetectorWith).ToString();
            }
            // Stores the same covered length as a positive float. A single FOV of width 40 gives
            // 40, and the example above gives 110.
            AcqFOVSet.AcqTotalRange = Math.Abs(AcqFOVSet.FovNum * Convert.ToSingle(AcqPositionModel.DetectorWith) - (AcqFOVSet.FovNum - 1) * AcqFOVSet.FovOverLap);
            return true;
        }

        /// <summary>
        /// Clamps the start into a fixed range whose upper limit is 200 and whose lower limit is 0,
        /// or -(SPECTBedMoveOffset + DetectorWith) with the extender, e.g. offset 30 and width 40
        /// give -70. The result is written back as plain double text.
        /// </summary>
        private void ValidateStartPosition(string positon)
        {
            // A minus sign anywhere in the text is moved to the front ("5-" becomes "-5"), and the
            // number clamped below is parsed from that normalised text.
            if (positon.Contains("-"))
            {
                AcqPositionModel.StartTablePosition = "-" + AcqPositionModel.StartTablePosition.Replace("-", " ").Trim();
            }
            double iStartPostion = Convert.ToDouble(AcqPositionModel.StartTablePosition);
            double minPosition = 0;
            const double maxPosition = 200;
            if (AcqPositionModel.IsScanOnExtenderEnable)
            {
                minPosition = -(AcqPositionModel.SPECTBedMoveOffset + AcqPositionModel.DetectorWith);
            }
            // When the covered length is larger than the span between the limits, the bounds cross
            // and the clamp applied last decides: forward with length 250 gives -50, and backward
            // gives 200.
            double coveredLength = Convert.ToDouble(AcqFOVSet.FovNum) * AcqPositionModel.DetectorWith - (Convert.ToDouble(AcqFOVSet.FovNum) - 1) * AcqFOVSet.FovOverLap;
            // For direction 0 the scan runs forward, so the start must leave room for coveredLength
            // below the maximum. For example, with coveredLength 110 the start lies in [min, 90].
            if (AcqFOVSet.AcqScanDirection == (int)NovelScanLocationParam.ScanDirection.TableIn)
            {
                iStartPostion = Math.Max(iStartPostion, minPosition);
                iStartPostion = Math.Min(iStartPostion, maxPosition - coveredLength);
            }
            else
            {
                // For any other direction the scan runs backward, so the start must be at least
                // coveredLength above the minimum. For example, with min 0 the start lies in [110, 200].
                iStartPostion = Math.Max(iStartPostion, (minPosition + coveredLength));
                iStartPostion = Math.Min(iStartPostion, maxPosition);
            }
            AcqPositionModel.StartTablePosition = iStartPostion.ToString();
        }
        #endregion


        /// <summary>
        /// Returns whatever the configuration has for the name. EnergySelectedChanged handles a
        /// null result.
        /// </summary>
        private EnergySession GetEnergySessionInfo(string energyName)
        {
            return NovelSPECTAcqConfig.Instance.GetEnergySession(energyName);
        }

        //解决探头位置与床位置发生关系问题
        public void SetNovelSPECTScanWidget(NovelSPECTScanWidget scanWidget)
        {
            // Forwards to the CT model, so this can only be called for scan types that
            // SetVisibility gave a CT model.
            AcqCTSet.SetNovelSPECTScanWidget(scanWidget);
        }

        #region Commands

        /// <summary>
        /// The command properties below are settable auto-properties without change notification.
        /// The constructor fills all of them.
        /// </summary>
        public ICommand EnergySelectionChanged
        {
            get;
            set;
        }

        public ICommand DateUnitSelectionChanged
        {
            get;
            set;
        }

        public ICommand DetectorSelectionChanged
        {
            get;
            set;
        }

        public ICommand CTParamControlChanged
        {
            get;
            set;
        }

        public ICommand ProtocolSourceChanged
        {
            get;
            set;
        }

        public ICommand RotationOrientationTypeChanged
        {
            get;
            set;
        }

        public ICommand TotalAnglesSelectionChanged
        {
            get;
            set;
        }

        public ICommand CalcTablePositionCommand
        {
            get;
            set;
        }

        public ICommand InputStopTimeCommand
        {
            get;
            set;
        }

        public ICommand GantryModeChanged
        {
            get;
            set;
        }

        public ICommand IsUseTableHeightChanged
        {
            get;
            set;
        }

        public ICommand ScanTypeChanged
        {
            get;
            set;
        }

        public ICommand ShowDynamicEditWindCommand
        {
            get;
            set;
        }

        public ICommand CloseDynamicEditWindCommand
        {
            get;
            set;
        }

        public ICommand DynamicEditWindOKCommand
        {
            get;
            set;
        }

        #endregion

        //获取存储采集相关的值
        public bool GetParams(ref NovelScanLocationParam locationScanParam, ref NovelDetectorImaging detectorImageParam, ref NovelTomoScanStopCriteria tomoScanStopCriteria, NovelScanType? acqScanType = null)
        {
            // The position goes first, then FOV, image, table height, energy and detectors.
            // Several of these write into the same detectorImageParam struct in this order.
            GetParams(ref locationScanParam, ref detectorImageParam);
            AcqFOVSet.GetParams(ref tomoScanStopCriteria);
            ImageSet.GetParams(ref detectorImageParam);
            AcqTableHeightSet.GetParams(ref locationScanParam);

            AcqEnergySet.GetParams(ref detectorImageParam);
            AcqDetectorSet.GetParams(ref detectorImageParam);

            // Cleared before the gated model can fill it, so scan types without that model send an
            // empty string.
            tomoScanStopCriteria.strReachOnEnergySet = "";
            StopConditionTGModel?.GetParams(ref locationScanParam, ref detectorImageParam, ref tomoScanStopCriteria);
            // Parsed from the text fields and written after the stop model, so these values win
            // over anything it put in the two fields.
            tomoScanStopCriteria.nStartScanPos = Convert.ToDouble(AcqPositionModel.StartTablePosition);
            tomoScanStopCriteria.nStopScanPos = Convert.ToDouble(AcqPositionModel.EndTablePosition);

            // CT settings are added last, and only when SetVisibility created a CT model.
            AcqCTSet?.GetParams(ref tomoScanStopCriteria);

            return true;
        }
        /// <summary>
        /// This private overload carries only the position model's values.
        /// </summary>
        private bool GetParams(ref NovelScanLocationParam locationScanParam, ref NovelDetectorImaging detectorImageParam)
        {
            AcqPositionModel.GetParams(ref locationScanParam);
            return true;
        }

        public bool SetParams(NovelTomoScanStopCriteria tomoScanStopCriteria, NovelScanLocationParam locationScanParam, NovelDetectorImaging detectorImageParam)
        {
            // Reloads every data source and angle list for the stored scan type and the incoming
            // gantry mode before any value is applied, so the loaded selections land on lists for
            // that mode. The stored type comes from the constructor or an earlier SetScanType.
            SetScanType(scanType, locationScanParam.eDetectorMode);
            AcqPositionModel.SetParams(tomoScanStopCriteria, locationScanParam);
            AcqFOVSet.SetParams(tomoScanStopCriteria);
            ImageSet.SetParams(detectorImageParam);
            AcqEnergySet.SetParams(detectorImageParam);
            AcqTableHeightSet.SetParams(locationScanParam);
            AcqDetectorSet.SetParams(detectorImageParam);
            // The gated stop model exists only for the scan types SetVisibility creates it for.
            StopConditionTGModel?.SetParams(locationScanParam, detectorImageParam, tomoScanStopCriteria);

            // Runs again after the values are loaded, so the angle lists match the loaded mode,
            // direction and total, while the loaded selections are written back.
            DetectorModeChanged(AcqPositionModel.DetectorMode);
            CalcPerDetectorAngle();
            // CT settings are applied last, and only when a CT model exists.
            AcqCTSet?.SetParams(tomoScanStopCriteria);
            return true;
        }

        private bool SetParams(NovelScanLocationParam locationScanParam, NovelDetectorImaging detectorImageParam)
        {
            return true;
        }

        public void OnScanStartPositionChanged(double startPosition)
        {
            // The incoming value is divided by 10 and kept with two decimals, e.g. 1234 becomes
            // "123.40". The clamp and end calculation then run as for a typed value.
            AcqPositionModel.StartTablePosition = (startPosition / 10.0).ToString("F2");
            OnCacTablePosition();
        }

        public void OnScanEndPositionChanged(double endPosition)
        {
            // The end is divided by 10 without fixed decimals, e.g. 1234 becomes "123.4", and
            // nothing is recalculated.
            AcqPositionModel.EndTablePosition = (endPosition / 10.0).ToString();
        }
    }
}
