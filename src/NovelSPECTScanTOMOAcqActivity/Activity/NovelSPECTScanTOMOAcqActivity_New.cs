/*
 * Runs a SPECT tomography acquisition, optionally combined with CT, on top of the shared
 * complex-acquisition activity base. Three parameter controls built in the constructor and
 * registered in Init hold the settings; ConfigAcqParam reads them into SPECTScanParam and
 * GetCurrentScanType refines the scan type, after which GenerateAcqParam validates and converts
 * them into the server command parameter. Serialize, ReadActivityParam and InitTOMOModule push
 * stored parameters back into the controls. State callbacks decide when to send TOMO start or
 * table positioning commands, enter or leave CT mode, and keep NMLocation and scout-image scan
 * scopes in step.
 */
using Google.Protobuf;
using NovelBusInterface;
using NovelBusMessageDefine.SPECTScan;
using NovelComplexAcqActivity;
using NovelComplexAcqActivity.NovelCTParamCtrls.Utils;
using NovelCTGeneralControl.Protocols;
using NovelDBDefine.BasicDB;
using NovelDBDefine.DTO.Basic;
using NovelDBDefine.DTO.Scan;
using NovelDBDefine.ScanDB;
using NovelGeneralActivity;
using NovelImageControllerNS;
using NovelImageInterface;
using NovelImageObjectNS;
using NovelLogManagement;
using NovelMedicalInterface.Medical.Initialization;
using NovelMedicalInterface.Serialize;
using NovelMedicalPlatformConfigNS;
using NovelProtocolInterface;
using NovelSCRC;
using NovelSPECTAcqDefine;
using NovelSPECTAcqDicomHelperNS;
using NovelSPECTAcqParamControl;
using NovelSPECTAcqParamControl.MainParamCtrls;
using NovelSPECTAcqParamControl.MainParamCtrls.Models;
using NovelSPECTAcqParamControl.MainParamCtrls.Utils;
using NovelSPECTAcqParamControl.Other;
using NovelSPECTScanGeneralControl;
using NovelSPECTScanImageControllerNS;
using NovelSPECTScanTOMOAcqActivity.Utilities.NovelNetConnector;
using NovelSPECTScanTOMOAcqActivity.View;
using NovelSPECTViewControl;
using NovelThemes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Data;

namespace NovelSPECTScanTOMOAcqActivity.Activity
{
    /// <summary>
    /// SPECTTOMO
    /// </summary>
    public class NovelSPECTScanTOMOAcqActivity_New : NovelComplexAcqActivityNM<NovelTomoScanParam>, INovelSPECTScanWidgetCommandOwner
    {
        /// <summary>
        /// The three parameter controls are created once in InitCtrls for the TOMO scan type and
        /// registered with the base in Init. otherControl and mainScanParamCtrl share the same
        /// AcqMain model, so position, stop-condition and CT settings edited in either are read
        /// back through mainScanParamCtrl.AcqMain.
        /// </summary>
        protected AcqMainCtrl mainScanParamCtrl;
        protected OtherControl otherControl;
        protected ScanAdvanceSettingControl advanceSettingControl;

        private bool? result;

        /// <summary>
        /// Copy of the first scout image, taken when the TOMO start button is pressed. It becomes
        /// the CT panel scout background when the CT workflow starts after the NM scan, and is set
        /// back to null there so each copy is used at most once.
        /// </summary>
        private NovelInstance NMPreScanInstance;

        /// <summary>
        /// Returns the mutable ScanType field rather than a constant. GetCurrentScanType can switch
        /// it to whole-body or gated TOMO, so later reads (for example in ConfigAcqParam and
        /// SaveActivityParam) see the refined type.
        /// </summary>
        public override NovelScanType ScanActivityType
        {
            get
            {
                return ScanType;
            }
        }
        /// <summary>
        /// 活动名称（程序集名称）
        /// </summary>
        public override string ActivityName { get { return "NovelSPECTScanTOMOAcqActivity"; } }

        /// <summary>
        /// Starts as plain TOMO; field initializers run before the constructor body, so InitCtrls
        /// receives this value when it builds the controls.
        /// </summary>
        private NovelScanType ScanType = NovelScanType.NOVEL_SCAN_TOMO;
        public class NovelTOMOAcqCommandDefine
        {
            /// <summary>
            /// Command ID that links the "应用" button shown in the adjust state to
            /// OnTOMOStartAcqCommand through _ScanCommandActions.
            /// </summary>
            public static string TOMOStartAcqCommand = "TOMOStartAcqCommand";
        }

        protected bool IsInitCTScanScopeOnPrescanImage = false;

        private NmScanEntireProtoParam plockScanParm = null;

        private long totalScanTime = 540L;

        private float scanCompletedPercent = 0f;
        /// <summary>
        /// 构造函数
        /// </summary>
        public NovelSPECTScanTOMOAcqActivity_New()
        {
            // Controls must exist before Init runs, because Init wires callbacks on them and
            // registers them with the base.
            this.InitCtrls(this.ScanActivityType);
            this._ScanCommandActions.Add(NovelTOMOAcqCommandDefine.TOMOStartAcqCommand, this.OnTOMOStartAcqCommand);

            // In the adjust state the widget shows three buttons: apply, which starts TOMO through
            // the command registered above, refresh at slot 5, and a checkable auto-refresh at
            // slot 6. The refresh and auto-refresh IDs are not registered in this class, so they
            // are handled elsewhere.
            _dicAcqStateCommands.Add(eNovelAcqState.SPECTAcqStateAdjust,
              new NovelSPECTScanCommandInfo[] { 
                        new NovelSPECTScanCommandInfo(){ CommandID = NovelTOMOAcqCommandDefine.TOMOStartAcqCommand, ButtonPos = 2,DisplayText = "应用"},
                        new NovelSPECTScanCommandInfo(){ CommandID = "RefreshImageCommand", ButtonPos = 5,DisplayText = "刷新"},
                        new NovelSPECTScanCommandInfo(){ CommandID = "AutoRefreshImageCommand", ButtonPos = 6,DisplayText = "自动刷新", CommandType = NovelSPECTScanCommandInfo.eCommandType.checkOrAPP }});

            // When the base signals a turn to the NM scan, locking goes through
            // OnAutoLockAcqParamCommand, which marks the lock as automatic so
            // OnLockAcqParamCommand skips its CT positioning prompt.
            SubscribeTurnToNMScan(OnAutoLockAcqParamCommand);
        }

        public override int Init()
        {
            // All setup below runs only when the base reports 0. Any other code is returned
            // unchanged and leaves the controls unwired.
            int nRet = base.Init();
            if (nRet.Equals(0))
            {
                if (SPECTScanParam == null)
                {
                    SPECTScanParam = new NovelTomoScanParam();
                }

                // The widget may not be attached yet; ConfigAcqParam and ReadActivityParam repeat
                // this hand-over later for that case.
                if (this._SPECTScanWidget != null)
                {
                    this.mainScanParamCtrl.SetNovelSPECTScanWidget(this._SPECTScanWidget);
                }

                this._ActivityPanel = null;

                // CT enable toggles and protocol changes call back into this class, so the CT
                // parameter control and protocol source follow the main control without polling.
                mainScanParamCtrl.AcqMain.OnCTControlChanged(CTControlChanged);
                mainScanParamCtrl.AcqMain.OnProtocolChangedAction(OnProtoSourceChanged);

                //CT
                //图像
                this.SubscribeImage(this);
                //显示进度
                this.SubscribeTaskInfo(this);
                //执行协议，获取协议执行进度信息
                this.cTScanCtrl.NovelCTProtocol.GetTaskProcessInfo(base.GetTaskInfo);

                // Sets the same AcqMain as both the data-binding context and the model of
                // otherControl, so its bindings and the main control edit one object.
                otherControl.DataContext = otherControl.AcqMain = mainScanParamCtrl.AcqMain;
                otherControl.AcqMain.OnPositionAction(otherControl.OnPositionAction);

                // Registration order here is the order the base receives the three controls.
                base.AddScanParamControl(mainScanParamCtrl);
                base.AddScanParamControl(otherControl);
                base.AddScanParamControl(advanceSettingControl);

                // When CT is already enabled at start-up no change event fires, so the CT control
                // and protocol source are added here directly, just as CTControlChanged would.
                if (mainScanParamCtrl.AcqMain.AcqCTSet.CTEnable)
                {
                    this.OnAddCTScanParamControl();
                    this.OnProtoSourceChanged();
                }

                base.SetTitle("SPECTTOMO采集");
                base.UpdateCommandState("ScanFinish", eSPECTScanWidgetCommandState.Enabled);
                base.UpdateCommandState("AutoRefeshImage", eSPECTScanWidgetCommandState.Checked);
            }

            return nRet;
        }
        public override void Serialize(ISerializeStream stream)
        {
            // Serialization needs a non-null parameter object before either saving or loading; the
            // gated subclass instance is created here when none exists.
            if (SPECTScanParam == null)
            {
                SPECTScanParam = new NovelGatedTomoScanParam();
            }
            // When saving, the controls are read into SPECTScanParam first, so the written data
            // reflects what the user currently sees rather than the last locked values.
            if (stream.IsSaving())
            {
                ConfigAcqParam();
            }


            base.Serialize(stream);
            NovelSPECTAcqParamSerializeHelper.Serialize(stream, ref SPECTScanParam);

            // Loaded parameters are pushed back into the controls for each TOMO scan type that
            // GetCurrentScanType produces (plain, whole-body and gated TOMO); null parameters match none.
            var loadedScanType = SPECTScanParam?.genenralScanParam.eScanType;
            if (!stream.IsSaving() && (loadedScanType == NovelScanType.NOVEL_SCAN_TOMO || loadedScanType == NovelScanType.NOVEL_SCAN_WHOLE_BODY_TOMO || loadedScanType == NovelScanType.NOVEL_SCAN_GATED_TOMO))
            {
                InitTOMOModule(SPECTScanParam);
            }
        }
        /// <summary>
        /// CT控制
        /// </summary>
        private void CTControlChanged()
        {
            if (mainScanParamCtrl.AcqMain.AcqCTSet.CTEnable)
            {
                this.OnAddCTScanParamControl();
                this.OnProtoSourceChanged();
            }
            else
            {
                this.OnRemoveCTScanParamControl();
            }
        }
        /// <summary>
        /// Registers the CT protocol source only while CT is enabled; with CT disabled a protocol
        /// change has no effect.
        /// </summary>
        private void OnProtoSourceChanged()
        {
            if (mainScanParamCtrl.AcqMain.AcqCTSet.CTEnable)
            {
                base.AddCTProtocolSource(mainScanParamCtrl.AcqMain.AcqCTSet.CTLocationModel);
            }
        }
        /// <summary>
        /// 初始化组件
        /// </summary>
        /// <param name="scanType"></param>
        private void InitCtrls(NovelScanType scanType)
        {
            otherControl = new OtherControl(scanType);
            mainScanParamCtrl = new AcqMainCtrl(scanType);
            advanceSettingControl = new ScanAdvanceSettingControl(scanType);

        }
        #region 重写

        /// <summary>
        /// Passes every SPECT widget command to the base, which dispatches through
        /// _ScanCommandActions, including the TOMO start command added in the constructor.
        /// </summary>
        public override void OnSPECTScanCommand(string strCommand, object data)
        {
            base.OnSPECTScanCommand(strCommand, data);
        }

        /// <summary>
        /// 处理自定义命令，由子类重写命令，或者在Widget中定义，然后关联过去
        /// </summary>
        /// <param name="strCommandID">命令ID，可以在子类中自定义命令ID标准</param>
        /// <param name="value">命令执行需要传入的参数</param>
        /// <returns>0标识执行成功，其他值标识执行失败，可根据各自需求进行处理</returns>
        public override int OnCustomPanelCommand(string strCommandID, object value)
        {
            // Every command ID is accepted without any action and reported as success.
            return 0;
        }

        public override void OnImageViewChanged(INovelGeneralImageViewController imageViewController, INovelGeneralImageController imageController, eImageChangedEventType imageChangedEventType, object eventData)
        {
            // The base handles the event first; the cases below then synchronise NM and CT scan
            // scope positions across the image controllers.
            base.OnImageViewChanged(imageViewController, imageController, imageChangedEventType, eventData);
            switch (imageChangedEventType)
            {
                case eImageChangedEventType.EventPositionChanged:

                    // When a SPECT scan scope moves on a scout image, its bed-scale position and
                    // scope count are read back, the count becomes NMLocation.BedNumber, and the
                    // first element of the CT protocol list's scout-to-NM conversion becomes the
                    // start bed scale. NMLocation is created on first use.
                    NovelSPECTScanImageController scanImageController = imageController as NovelSPECTScanImageController;
                    if (scanImageController != null)
                    {
                        double dX = 0;
                        double dY = 0;

                        scanImageController.GetSPECTScanScopeInBedScale(ref dX, ref dY);
                        this.CurrentSPECTScanScopeCount = scanImageController.SPECTScanScopeCount;

                        if (NMLocation == null)
                        {
                            NMLocation = new NovelComplexAcqActivity.NMLocationInfo();
                        }
                        NMLocation.BedNumber = this.CurrentSPECTScanScopeCount;

                        double[] dStartBedScanScope = _SPECTScanWidget.CTPage.CTModel.CTProtocolList.CalcScoutToNMPosition(dX, dY);
                        NMLocation.StartBedScale = dStartBedScanScope[0];
                    }
                    break;
                case eImageChangedEventType.EventInitScanScope:
                    NovelSPECTScanImageController ctScanImageController = imageController as NovelSPECTScanImageController;
                    if (ctScanImageController != null)
                    {
                        double dX = 0;
                        double dY = 0;

                        // Outside CT mode, each CT scan scope on the sending controller is copied
                        // to both scout controllers of every energy panel. The sending controller
                        // is skipped so it is not written back with its own value, and the panel
                        // count comes from EnergySetDataSource. The CT protocol list is then
                        // updated with each scope's position.
                        if (!_SPECTScanWidget.CTMode) //从ct工作流回来的
                        {
                            for (int i = 0; i < ctScanImageController.CTScanScopeCount; i++)
                            {
                                NovelCTSingleScanActivityParameter ctProtocol = ctScanImageController.GetCTScanScopeTag(i) as NovelCTSingleScanActivityParameter;

                                ctScanImageController.GetCTScanScopeInBedScaleByTag(ctProtocol, ref dX, ref dY);

                                for (int energyIndex = 0; energyIndex < mainScanParamCtrl.AcqMain.StopConditionTGModel.EnergySetDataSource.Count; energyIndex++)
                                {
                                    if (imageController != _SPECTScanWidget.GetSPECTScanImagePanelAt(energyIndex).GetScoutImageController(0))
                                    {
                                        _SPECTScanWidget.GetSPECTScanImagePanelAt(energyIndex).GetScoutImageController(0)?.SetCTScanScopeInBedScaleByTag(ctProtocol, dX, dY);
                                    }
                                    if (imageController != _SPECTScanWidget.GetSPECTScanImagePanelAt(energyIndex).GetScoutImageController(1))
                                    {
                                        _SPECTScanWidget.GetSPECTScanImagePanelAt(energyIndex).GetScoutImageController(1)?.SetCTScanScopeInBedScaleByTag(ctProtocol, dX, dY);
                                    }
                                }

                                _SPECTScanWidget.CTPage.CTModel.CTProtocolList.UpdateCTScanScopePosition(ctProtocol, dX, dY);
                                _SPECTScanWidget.CTPage.CTModel.CTProtocolList.UpdateCTScopePosition();
                            }
                        }
                        else
                        {
                            //在ct工作流中初始化CT扫描框
                            if (imageController != null)
                            {
                                // In CT mode only the selected CT protocol's scope is read and
                                // copied to the CT panel scout, then stored in the protocol list.
                                NovelCTSingleScanActivityParameter ctProtocol = _SPECTScanWidget.CTPage.CTModel.CTProtocolList.SelectedProtocol;

                                ctScanImageController.GetCTScanScopeInBedScaleByTag(ctProtocol, ref dX, ref dY);

                                _SPECTScanWidget.GetCTImagePanel().GetScoutImageController()?.SetCTScanScopeInBedScaleByTag(ctProtocol, dX, dY);                              
                                _SPECTScanWidget.CTPage.CTModel.CTProtocolList.UpdateCTScanScopePosition(ctProtocol, dX, dY);
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        private string position { get; set; }
        /// <summary>
        /// 处理总线命令
        /// </summary>
        /// <param name="message">总线命令</param>
        public override void OnReceiveBusMessage(string messageID, BusMessage message)
        {
            base.OnReceiveBusMessage(messageID, message);

            switch (messageID)
            {
                case "MotionManager_RealTimeMoitonInfo_Event":
                    // Each real-time motion record may hold several axes; each item is matched
                    // against the CT table axis and the six detector axes independently.
                    MotionRealTimeInfo pMotionInfo = MotionRealTimeInfo.Parser.ParseFrom(message.pData);

                    foreach (var item in pMotionInfo.VecMotionRealtimeInfo)
                    {

                        if (SCRCMotionDefinition.AxisPara.AxisCTTable == item.EAxis)
                        {
                            // The table height is stored in three places, the CT protocol, this
                            // activity and the image subscriber, so each reads the same current
                            // height.
                            cTScanCtrl.NovelCTProtocol.CurrentTableHeight = CurrentTableHeight = item.FPosition;
                            this._SPECTScanWidget.CTPage.CTModel.CTProtocolList.NovelImageSubscriber.CurrentTableHeight = CurrentTableHeight;
                            NovelLog.WriteLog(Log4NetLevel.Debug, "NovelMedicalStation", "NovelComplexAcqActivity", "OnReceiveBusMessage--->CurrentTableHeight : {0}", CurrentTableHeight);
                        }

                        //X1
                        if (SCRCMotionDefinition.AxisPara.AxisPTX1 == item.EAxis)
                        {
                            position = item.FPosition.ToString("r");
                            if (position != null)
                            {
                                this.mainScanParamCtrl.AcqMain.AcqPositionModel.X1 = Convert.ToDouble(position);
                            }
                        }

                        //Y1
                        if (SCRCMotionDefinition.AxisPara.AxisPTY1 == item.EAxis)
                        {
                            position = item.FPosition.ToString("r");
                            if (position != null)
                            {
                                this.mainScanParamCtrl.AcqMain.AcqPositionModel.Y1 = Convert.ToDouble(position);
                            }
                        }

                        //X2
                        if (SCRCMotionDefinition.AxisPara.AxisPTX2 == item.EAxis)
                        {
                            position = item.FPosition.ToString("r");
                            if (position != null)
                            {
                                this.mainScanParamCtrl.AcqMain.AcqPositionModel.X2 = Convert.ToDouble(position);
                            }
                        }

                        //Y2
                        if (SCRCMotionDefinition.AxisPara.AxisPTY2 == item.EAxis)
                        {
                            position = item.FPosition.ToString("r");
                            if (position != null)
                            {
                                this.mainScanParamCtrl.AcqMain.AcqPositionModel.Y2 = Convert.ToDouble(position);
                            }
                        }

                        //A1
                        if (SCRCMotionDefinition.AxisPara.AxisPTTheta1 == item.EAxis)
                        {
                            position = item.FPosition.ToString("r");
                            if (position != null)
                            {
                                this.mainScanParamCtrl.AcqMain.AcqPositionModel.A1 = Convert.ToDouble(position);
                            }
                        }

                        //A2
                        if (SCRCMotionDefinition.AxisPara.AxisPTTheta2 == item.EAxis)
                        {
                            position = item.FPosition.ToString("r");
                            if (position != null)
                            {
                                this.mainScanParamCtrl.AcqMain.AcqPositionModel.A2 = Convert.ToDouble(position);
                            }
                        }

                        // The position views are WPF controls, so the push is queued on the UI
                        // dispatcher; BeginInvoke does not block the bus thread, and one push is
                        // queued per motion item.
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            mainScanParamCtrl.PositionControl.PushDetImageValue(mainScanParamCtrl.AcqMain.AcqPositionModel);
                            otherControl.positionSetOther.PushDetImageValue(mainScanParamCtrl.AcqMain.AcqPositionModel);

                        }));

                    }
                    break;
                case "ACQServer_MotionCtrl_ReplyMsg":
                    CommonCommandReply reply = CommonCommandReply.Parser.ParseFrom(message.pData);
                    // Replies are matched by the command UID stored in OnPositioningCommand, so
                    // replies to other motion commands are ignored here.
                    if (autoPositionUid.Equals(reply.NCmdUID))
                    {
                        if (reply.NResult.Equals(1ul))
                        {
                        }
                    }
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// 处理图像实时绘制
        /// </summary>
        /// <param name="message"></param>
        protected override void OnAcqManagerRealTimeImageEvent(BusMessage message)
        {
            base.OnAcqManagerRealTimeImageEvent(message);
        }

        /// <summary>
        /// Returns false when no detector is configured, after showing a warning. If an installed
        /// collimator name is known and differs from the selected one, asks whether to continue;
        /// Yes overwrites the selected name with the installed one and takes its ID from the
        /// configured collimator list, No rejects the parameters.
        /// </summary>
        public bool CheckParam(NovelTomoScanParam novelParam)
        {
            string strErr = "";
            bool isValidScanParam = false;

            if (novelParam.detectorImageParam.nDetectorNumber > 0)
            {
                isValidScanParam = true;
            }
            if (!isValidScanParam)
                strErr += "必须有一个探头采集；";
            if (!isValidScanParam)
            {
                // should return from ui thread, so Dispatcher.Invoke used
                this._SPECTScanWidget.Dispatcher.Invoke(
                    new Action(() =>
                    {
                        MessageBox.Show(strErr, "锁定参数", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                    ));

                return false;
            }

            if (CurrentCollName != "")
            {
                if (CurrentCollName != novelParam.detectorImageParam.strCollName)
                {
                    // Invoke<bool> blocks until the dialog closes and returns the lambda's result,
                    // so the user's choice becomes CheckParam's return value.
                    return this._SPECTScanWidget.Dispatcher.Invoke<bool>(
                        new Func<bool>(() =>
                        {
                        var result = MessageBox.Show("选择的准直器 " + novelParam.detectorImageParam.strCollName + " 与安装的准直器 " + this.CurrentCollName + " 不一致,是否继续？", "提示", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                        if (result == MessageBoxResult.Yes)
                        {
                            novelParam.detectorImageParam.strCollName = this.CurrentCollName;
                            NM_CollimatorParam[] collimators = NovelSPECTAcqConfig.Instance.GetAllCollimators();
                            if (collimators != null && collimators.Length > 0)
                            {
                                foreach (NM_CollimatorParam item in collimators)
                                {
                                    // The first configured collimator with a matching name
                                    // supplies the ID; when none matches, nCollID keeps its
                                    // earlier value while the name is still replaced.
                                    if (item.strCollName == this.CurrentCollName && !string.IsNullOrEmpty(item.shCollID.ToString()))
                                    {
                                        novelParam.detectorImageParam.nCollID = item.shCollID;
                                        break;
                                    }
                                }
                            }
                            return true;
                        }
                        else
                            return false;
                        }));
                }
            }
            return true;
        }

        public override bool ReadActivityParam(string strParamFolderPath)
        {

            // Parameters are stored per activity as "<ActivityUID>.xml" in the given folder. When
            // the file is missing, SPECTScanParam and the controls keep their current values, and
            // the base still reads its own parameters.
            string strParamPath = System.IO.Path.Combine(strParamFolderPath, this.ActivityUID + ".xml");
            if (System.IO.File.Exists(strParamPath))
            {
                SPECTScanParam = NovelTools.ReadXml(strParamPath, typeof(NovelTomoScanParam)) as NovelTomoScanParam;
                InitTOMOModule(SPECTScanParam);


            }
            if (this._SPECTScanWidget != null)
            {
                this.mainScanParamCtrl.SetNovelSPECTScanWidget(this._SPECTScanWidget);

            }
            base.ReadActivityParam(strParamFolderPath);
            return true;
        }

        public override bool SaveActivityParam(string strParamFolderPath)
        {
            // The base saves its parameters first; this class then re-reads the controls and
            // writes the TOMO parameter file beside them.
            base.SaveActivityParam(strParamFolderPath);

            string strParamPath = System.IO.Path.Combine(strParamFolderPath, this.ActivityUID + ".xml");
            this.mainScanParamCtrl.AcqMain.GetParams(ref this.SPECTScanParam.locationScanParam, ref this.SPECTScanParam.detectorImageParam, ref this.SPECTScanParam.tomoStopCriteria);

            this.advanceSettingControl.GetParams(ref this.SPECTScanParam.genenralScanParam);
            // eScanType is set to the currently stored type first; GetCurrentScanType then
            // replaces it whenever stop criteria exist, so the file records the refined type.
            this.SPECTScanParam.genenralScanParam.eScanType = ScanActivityType;
            this.GetCurrentScanType();
            NovelTools.CreateXml(strParamPath, this.SPECTScanParam);
            return true;
        }

        /// <summary>
        /// Derives the TOMO variant from the stop criteria and also stores it in ScanType and
        /// eScanType. More than one whole-body FOV gives whole-body TOMO. Exactly one FOV in
        /// continuation stop mode gives gated TOMO when Rotations exceeds 1, else TOMO. Any other
        /// case gives TOMO. Example: nNumberOfFOV_WB 3 gives whole-body; 1 with continuation and 2
        /// rotations gives gated; 0 gives TOMO. Null criteria leave ScanType unchanged.
        /// </summary>
        private NovelScanType GetCurrentScanType()
        {
            if (this.SPECTScanParam.tomoStopCriteria != null)
            {
                if (this.SPECTScanParam.tomoStopCriteria.nNumberOfFOV_WB > 1)
                {
                    ScanType = this.SPECTScanParam.genenralScanParam.eScanType = NovelScanType.NOVEL_SCAN_WHOLE_BODY_TOMO;
                }
                else
                {
                    if (mainScanParamCtrl.AcqMain.StopConditionTGModel.StopMode == AcqStopConditionTGModel.TOMOStopMode.IsContinuation && SPECTScanParam.tomoStopCriteria.nNumberOfFOV_WB.Equals(1))
                    {
                        ScanType = SPECTScanParam.genenralScanParam.eScanType = (mainScanParamCtrl.AcqMain.StopConditionTGModel.Rotations > 1 ? NovelScanType.NOVEL_SCAN_GATED_TOMO : NovelScanType.NOVEL_SCAN_TOMO);
                    }
                    else
                    {
                        ScanType = this.SPECTScanParam.genenralScanParam.eScanType = NovelScanType.NOVEL_SCAN_TOMO;
                    }
                }
            }
            return ScanType;
        }

        protected void InitTOMOModule(NovelTomoScanParam scanParam)
        {
            // Parameters must be set on AcqMain before the table image values are pushed, because
            // both position views read their values from AcqMain.
            mainScanParamCtrl.AcqMain.SetParams(scanParam.tomoStopCriteria, scanParam.locationScanParam, scanParam.detectorImageParam);

            mainScanParamCtrl.PositionControl.PushTableImageValue(mainScanParamCtrl.AcqMain);
            otherControl.positionSetOther.PushTableImageValue(mainScanParamCtrl.AcqMain);

            advanceSettingControl.SetParams(scanParam.genenralScanParam);

            // The body part lives in the general parameters but is shown through the position
            // model, so it is copied there separately.
            mainScanParamCtrl.AcqMain.AcqPositionModel.ScanPart = scanParam.genenralScanParam.strBodyPart;
        }

        public override void OnStateChanged(INovelActivity activity, eActivityStateType oldState, eActivityStateType newState, object outputData)
        {
            base.OnStateChanged(activity, oldState, newState, outputData);
        }

        /// <summary>
        /// 通知activity由param生成一个AcqParam,生成完后发送给后台
        /// 已经将param中设备内的数据转换为后台要的数据
        /// </summary>
        /// <param name="acqParam"></param>
        /// <returns></returns>
        protected override bool GenerateAcqParam(ref NmScanEntireProtoParam acqParam)
        {
            // Steps run in a fixed order: read the controls into SPECTScanParam, compute pixel
            // size from those values, validate detectors and collimator (which may change the
            // collimator name and ID), then convert the result into the server parameter. Any
            // failing step returns false and no parameter is produced.
            ConfigAcqParam();
            // The pixel size is computed from the values just read from the controls; failure
            // aborts locking.
            if (!SPECTAcqParamFun.CalcPixelSize(ref SPECTScanParam.detectorImageParam))
            {
                MessageBox.Show("计算像素尺寸失败", "锁定参数", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }
            if (!CheckParam(this.SPECTScanParam))
                return false;
            return NovelSPECTAcqParamHelper.Instance.SetTomoAcqParam(this.SPECTScanParam, ref acqParam);
        }

        protected void ConfigAcqParam()
        {
            // Missing sub-objects are created before they are passed by ref to the controls'
            // GetParams calls.
            if (this.SPECTScanParam.detectorImageParam == null)
                this.SPECTScanParam.detectorImageParam = new NovelDetectorImaging();
            if (this.SPECTScanParam.tomoStopCriteria == null)
                this.SPECTScanParam.tomoStopCriteria = new NovelTomoScanStopCriteria();
            if (this.SPECTScanParam.genenralScanParam == null)
                this.SPECTScanParam.genenralScanParam = new NovelGeneralScanParam();
            if (this.SPECTScanParam.locationScanParam == null)
                this.SPECTScanParam.locationScanParam = new NovelScanLocationParam();
            //Init activity parameter and assign scan widgets with param
            this.SPECTScanParam.genenralScanParam.strActivityName = this.ActivityDisplayName;
            this.SPECTScanParam.genenralScanParam.strSeriesName = this.ActivityDisplayName;
            this.SPECTScanParam.genenralScanParam.eScanType = this.ScanActivityType;
            if (this._SPECTScanWidget != null)
            {
                this.mainScanParamCtrl.SetNovelSPECTScanWidget(this._SPECTScanWidget);
            }
            this.mainScanParamCtrl.AcqMain.GetParams(ref this.SPECTScanParam.locationScanParam, ref this.SPECTScanParam.detectorImageParam, ref this.SPECTScanParam.tomoStopCriteria);

            this.advanceSettingControl.GetParams(ref this.SPECTScanParam.genenralScanParam);
            this.GetCurrentScanType();
            //control将控件参数转为Param
            cTScanCtrl.NovelCTProtocol.GetParams(ref this.CTParam);
        }

        protected override void OnAcqStateChanged(eNovelAcqState oldState, eNovelAcqState newState)
        {
            base.OnAcqStateChanged(oldState, newState);

            // On entering the adjust state, a combined scan with NM first adds the SPECT scope (CT
            // location model only) and creates CT scan scopes on the NM image, then falls through
            // to the switch. Otherwise TOMO is started immediately and the method returns, so
            // AftAcqStateChanged is not called for that transition.
            if (newState == eNovelAcqState.SPECTAcqStateAdjust)
            {
                if (this.IsNeedCTScan && !this.IsCTScanFirst)
                {
                    // 将CTSPECT扫描范围加到表格中
                    if (this.cTScanCtrl.NovelCTProtocol.IsCTLocationModel)
                    {
                        this.AddSPECTScope();
                    }
                    //仅在CTSPECT定位时有效
                    this.CreateCTScanScopeOnNM();
                }
                //Only call this function in tomo or tomohy mode
                //设备反馈完成工作流，开始TOMO
                else
                {
                    TOMOStart();
                    return;
                }
            }

            try
            {
                switch (newState)
                {
                    case eNovelAcqState.SPECTAcqStateUninitialized:
                        break;
                    case eNovelAcqState.SPECTAcqStateInitialized:
                        //混合模式
                        if (this.mainScanParamCtrl.AcqMain.AcqCTSet.CTEnable)
                        {
                            // IsToNMScan is cleared after sending the positioning command, so the
                            // command is sent once per turn to the NM scan.
                            if (this.IsToNMScan)
                            {
                                this.OnPositioningCommand();
                                this.IsToNMScan = false;
                            }
                        }
                        break;
                    case eNovelAcqState.SPECTAcqStatePositioning:
                        break;
                    case eNovelAcqState.SPECTAcqStatePositioningEnd:
                        //混合模式
                        if (this.mainScanParamCtrl.AcqMain.AcqCTSet.CTEnable)
                        {
                            // With CT first, the end of positioning starts the acquisition
                            // directly.
                            if (this.IsCTScanFirst)
                            {
                                //这里为混合模式CT优先扫描开启touch STARTSCAN
                                OnStartAcqCommand();
                            }
                        }
                        break;
                    case eNovelAcqState.SPECTAcqStateStart:
                        break;
                    case eNovelAcqState.SPECTAcqStatePause:
                        break;
                    case eNovelAcqState.SPECTAcqStateContinue:
                        break;
                    case eNovelAcqState.SPECTAcqStateStop:
                        break;
                    case eNovelAcqState.SPECTAcqStateComplete:
                        break;
                    case eNovelAcqState.SPECTAcqStateError:
                        break;
                    case eNovelAcqState.SPECTAcqStateComplement:
                        break;
                    case eNovelAcqState.SPECTAcqStateCompleteOneDetector:
                        //混合模式
                        if (this.mainScanParamCtrl.AcqMain.AcqCTSet.CTEnable)
                        {
                            if (!IsCTScanFirst)
                            {
                                NovelLog.WriteLog(Log4NetLevel.Debug, "NovelMedicalStation", "NovelSPECTScanTOMOAcqActivity", "IsTurnToCT: {0}", DateTime.Now);
                            }
                        }
                        else
                        {
                            // Without CT, completion of one detector clears IsTurnToCT, so the
                            // later re-image-complete state cannot start a CT workflow.
                            this.IsTurnToCT = false;
                        }
                        break;
                    case eNovelAcqState.SPECTAcqStatePreImageComplete:
                        break;
                    case eNovelAcqState.SPECTAcqStateReImageComplete:
                        // 采集结束，处理新生成的CT扫描框
                        if (this.IsNeedCTScan)
                        {
                            if (!IsCTScanFirst)
                            {
                                //混合模式
                                if (this.mainScanParamCtrl.AcqMain.AcqCTSet.CTEnable)
                                {
                                    // IsTurnToCT is set only when the user agrees in
                                    // OnCompleteAcqCommand under the NM location model; the CT
                                    // workflow is then started synchronously on the widget's
                                    // dispatcher.
                                    if (this.IsTurnToCT)
                                    {
                                        _SPECTScanWidget.Dispatcher.Invoke(new Action(() =>
                                        {
                                            this.OnStartCTScanWorkflowCommand();
                                            NovelLog.WriteLog(Log4NetLevel.Debug, "NovelMedicalStation", "NovelSPECTScanTOMOAcqActivity", "OnStartCTScanWorkflowCommand: {0}", DateTime.Now);
                                        }));
                                    }
                                }
                            }
                        }
                        break;
                    case eNovelAcqState.SPECTAcqStateCompleteScanCT:
                        break;
                    case eNovelAcqState.SPECTAcqStateNoReImage:
                        break;
                    case eNovelAcqState.SPECTAcqStateCorrect:
                        break;
                    default:
                        break;
                }

                // Runs after the per-state handling for every state reached here; an exception
                // thrown inside the switch skips it and is only logged.
                base.AftAcqStateChanged(newState);
            }
            catch (Exception ex)
            {
                NovelLog.WriteLog(Log4NetLevel.Error, "NovelMedicalStation", "NovelSPECTTOMOAcqActivity", "On acquire state change failed, error: {0}", ex.Message);
            }

        }

        #region CT

        /// <summary>
        ///点击"开始定位"时 后台发送工作，使床到达手动前的位置准备定位
        /// </summary>
        protected override void OnPositioningCommand()
        {
            // Sends a table-to-origin command to the acquisition server. Its freshly generated UID
            // is kept in autoPositionUid to match the motion reply. The command is sent, and
            // CurrentScanCtrl recorded for the table position reply, only when ActivityNotify is
            // set.
            BusMessage acqBusMessage = new BusMessage();
            acqBusMessage.sMessageID = "ACQServer_AcqCtrl_Command";//上位和后台约定消息
            acqBusMessage.sSourceNodeName = "";
            acqBusMessage.sFromNodeName = "";

            AcquisitionCtrl acquisitionCtrl = new AcquisitionCtrl();//上位和后台约定的命令结构体
            acquisitionCtrl.CtrlType = AcqCtrlType.ACQLocationToTableOrigin;
            this.autoPositionUid = acquisitionCtrl.NCmdUID = this.GenerateNCmdUID();
            acqBusMessage.pData = acquisitionCtrl.ToByteArray();
            acqBusMessage.nDataLen = acqBusMessage.pData.Length;

            if (this.ActivityNotify != null)
            {
                // 发送ScanControlCommand
                this.ActivityNotify.OnSendBusMessage(acqBusMessage.sMessageID, acqBusMessage, this);
                //记录采集命令类型，后面TABLEPOS反馈回复用
                this.SPECTAcqReplyMgr.CurrentScanCtrl = acquisitionCtrl;
            }
        }

        protected void TOMOStart()
        {
            // Sends the TOMO image start command with a new UID kept in imdUID, then resets the
            // gamma counts, acquisition number, total time and maximum counting rate, and stamps
            // the start time. The reset and stamps happen even when ActivityNotify is null and
            // nothing is sent.
            BusMessage acqBusMessage = new BusMessage();
            acqBusMessage.sMessageID = "ACQServer_AcqCtrl_Command";//上位和后台约定消息
            acqBusMessage.sSourceNodeName = "";
            acqBusMessage.sFromNodeName = "";

            AcquisitionCtrl acquisitionCtrl = new AcquisitionCtrl();//上位和后台约定的命令结构体
            acquisitionCtrl.CtrlType = AcqCtrlType.ACQImageTomoStart;
            this.imdUID = acquisitionCtrl.NCmdUID = this.GenerateNCmdUID();

            acqBusMessage.pData = acquisitionCtrl.ToByteArray();
            acqBusMessage.nDataLen = acqBusMessage.pData.Length;

            if (this.ActivityNotify != null)
            {
                // 发送ScanControlCommand
                this.ActivityNotify.OnSendBusMessage(acqBusMessage.sMessageID, acqBusMessage, this);
            }
            this._AcqStartTime = DateTime.Now;
            m_dTotalGammaCount_det1 = 0;
            m_dTotalGammaCount_det2 = 0;
            m_ulAcquisitionNumber =
                m_ulAcqTotalTime = 0;
            m_MaxCountingRate = 0.0f;
            // Date and time use DICOM-style text: "yyyyMMdd" and "HHmmss.FFF", where FFF drops
            // trailing zero digits, for example 09:05:03.120 becomes "090503.12".
            m_acquisitionDate = DateTime.Now.ToString("yyyyMMdd");
            m_acquisitionTime = DateTime.Now.ToString("HHmmss.FFF");
        }

        /// <summary>
        /// 保存dicom文件
        /// </summary>
        public override void SaveDICOMFile()
        {
            base.SaveDICOMFile();

            // For an activity reporting this gated activity name, images are saved in the
            // image-return process, so only the base step runs.
            if ("NovelSPECTScanTOMOGatedActivity" == this.ActivityName)
            {
                // 单探头门控断层，保存图像在返回图像的进程
                return;
            }

            string strDestFolder = null;
            // Metadata is assembled only when a current scan parameter exists; the destination is
            // "<server path>\<command UID>\Acquired", for example UID 12345 gives "<server
            // path>\12345\Acquired".
            if (_CurrentScanParam != null)
            {
                string uid = this._CurrentScanParam.NCmdUID.ToString();
                string serverpath = NetworkConnection.GetServerPath();
                strDestFolder = serverpath + "\\" + uid + "\\Acquired";
                RegisterDTO currRegist = null;
                // Registration info comes only from the first inputer and only when its source is
                // the database; otherwise CurrentRegist is null.
                if (Inputers.Count > 0)
                {
                    if (Inputers[0].DataSource != null && Inputers[0].DataSource.DataType.DataSourceType == eDataSourceType.DB)
                    {
                        currRegist = Inputers[0].DataSource.DataBody as RegisterDTO;
                    }
                }

                List<string> strImagePositionPatient = new List<string>();
                strImagePositionPatient.Add(_RealTimeImagePositionX.ToString("r"));
                strImagePositionPatient.Add(_RealTimeImagePositionY.ToString("r"));
                strImagePositionPatient.Add(_RealTimeImagePositionZ.ToString("r"));

                // Row and column direction cosines 1,0,0 and 0,1,0, the axis-aligned DICOM Image
                // Orientation (Patient).
                List<string> strImageOrientationPatient = new List<string>();
                strImageOrientationPatient.Add("1");
                strImageOrientationPatient.Add("0");
                strImageOrientationPatient.Add("0");
                strImageOrientationPatient.Add("0");
                strImageOrientationPatient.Add("1");
                strImageOrientationPatient.Add("0");

                m_novelSPECTDICOMInfo.CurrentRegist = currRegist;
                m_novelSPECTDICOMInfo.strAcqImagePath = strDestFolder;
                m_novelSPECTDICOMInfo.FrameInfoList = null;
                m_novelSPECTDICOMInfo.ROIInfoList = null;
                m_novelSPECTDICOMInfo.strNM2CTRegistrationMatrix = GetNM2CTRegistrationMatrix();

                m_novelSPECTDICOMInfo.ImagePositionPatientList = strImagePositionPatient;
                m_novelSPECTDICOMInfo.ImageOrientationPatient = strImageOrientationPatient;


                // A false result from the helper is shown to the user; the method itself returns
                // nothing.
                if (!NovelSPECTSaveDICOMParamHelper.Instance.SetSaveMultiDICOMParam(this.SPECTScanParam, m_novelSPECTDICOMInfo))
                {
                    MessageBox.Show("保存图像失败！", "", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }

        /// <summary>
        /// Builds the NM-to-CT registration matrix as 16 comma-separated values, four per group: X,
        /// Y, Z and a translation for each of three rows, then the four default values. Values use
        /// the round-trip format. When the helper finds no entry, the 4x4 identity matrix is used;
        /// an exception is logged and the initial empty value is returned.
        /// </summary>
        private string GetNM2CTRegistrationMatrix()
        {
            string strValue = "";

            try
            {
                string strCollName = this._CurrentScanParam.DetImageParam.StrCollName;
                if (!string.IsNullOrEmpty(strCollName))
                {
                    // Collimator names other than the four listed are replaced by "LEHR" before
                    // lookup; an empty name is left as it is.
                    if (string.Compare(strCollName, "LEHR") != 0 &&
                        string.Compare(strCollName, "LEGP") != 0 &&
                        string.Compare(strCollName, "HEGP") != 0 &&
                        string.Compare(strCollName, "MPH") != 0)
                    {
                        strCollName = "LEHR";
                    }
                }

                int nKVppType = 0;
                // Names starting with "H" select type 2, all others type 0; for example "HEGP"
                // gives 2 and "MPH" gives 0.
                if (strCollName.StartsWith("H")) nKVppType = 2;

                string strDetMode = GetDetectorMode(this._CurrentScanParam.ScanLocationParam.NDetectorMode);

                Novel_REG_CalibrationHelper reg_helper = new Novel_REG_CalibrationHelper();
                var result = reg_helper.Get_REGMatrixParam(nKVppType, strDetMode, strCollName);
                if (result != null)
                {
                    strValue = result.X1.ToString("r") + "," + result.Y1.ToString("r") + "," + result.Z1.ToString("r") + "," + result.TX.ToString("r") + ","
                        + result.X2.ToString("r") + "," + result.Y2.ToString("r") + "," + result.Z2.ToString("r") + "," + result.TY.ToString("r") + ","
                        + result.X3.ToString("r") + "," + result.Y3.ToString("r") + "," + result.Z3.ToString("r") + "," + result.TZ.ToString("r") + ","
                        + result.Default1.ToString("r") + "," + result.Default2.ToString("r") + "," + result.Default3.ToString("r") + "," + result.Default4.ToString("r");
                }
                else
                {
                    strValue = "1.00,0.00,0.00,0.00,0.00,1.00,0.00,0.00,0.00,0.00,1.00,0.00,0.00,0.00,0.00,1.00";
                }
            }
            catch (Exception ex)
            {
                NovelLog.WriteLog(Log4NetLevel.Error, "NovelMedicalStation", "GetNM2CTRegistrationMatrix", "GetNM2CTRegistrationMatrix catch ex, error: {0}", ex.Message);
            }

            return strValue;
        }

        /// <summary>
        /// Maps detector mode 0, 1 and 2 to "H", "L" and "V"; any other value gives an empty
        /// string.
        /// </summary>
        private string GetDetectorMode(long lDetMode)
        {
            string strDetMode = "";
            switch (lDetMode)
            {
                case 0:
                    strDetMode = "H";
                    break;
                case 1:
                    strDetMode = "L";
                    break;
                case 2:
                    strDetMode = "V";
                    break;
                default:
                    break;
            }

            return strDetMode;
        }


        #region old start ... 20160112 change 保留
        protected override void OnLockAcqParamCommand()
        {
            // Energy bands are cleared and the pre-scan scope flag reset before the rotation
            // check, so a rejected lock still leaves them cleared; with zero or negative rotations
            // the base lock is never reached.
            base.ClearAllEnergyBands();
            IsInitCTScanScopeOnPrescanImage = false;
            if (mainScanParamCtrl.AcqMain.StopConditionTGModel.Rotations <= 0)
            {
                CustomMessageBox.Show("采集参数异常", "旋转圈数必须大于0。");
                return;
            }
            //混合模式
            if (this.mainScanParamCtrl.AcqMain.AcqCTSet.CTEnable)
            {
                // In a combined scan with CT location and CT first, a manual lock asks whether to
                // position for CT. Yes enters CT mode and, on success, marks it finished and
                // re-enables bus handling; No unlocks the parameters. An automatic lock, or a turn
                // to the NM scan, skips the prompt, leaves CT mode and locks at once.
                if (this.mainScanParamCtrl.AcqMain.AcqCTSet.CTLocationModel && this.IsCTScanFirst)
                {
                    //提示进入CT摆位
                    if (!this.IsAutoLock && !this.IsToNMScan)
                    {
                        var result = NovelMessageBoxHelper.ShowMessage("是否进行CT摆位？", "提示", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);
                        if (result == MessageBoxResult.Yes)
                        {
                            if (this.EnterCTMode())
                            {
                                this._SPECTScanWidget.CTModeFinished = true;
                                this.OnNotifyRecieveBusMessage();
                            }
                        }
                        else
                        {
                            this.OnUnLockAcqParamCommand();
                        }
                    }
                    else
                    {
                        this._SPECTScanWidget.CTMode = false;
                        base.OnLockAcqParamCommand();
                        this.IsAutoLock = false;
                    }
                }
                else
                {
                    IsInitCTScanScopeOnPrescanImage = false;
                    this._SPECTScanWidget.CTMode = false;
                    base.OnLockAcqParamCommand();

                    // The CT protocol needs the energy set count, and each energy panel's
                    // head-first flag follows the patient orientation, where "0" means head first.
                    if (this.mainScanParamCtrl.AcqMain.StopConditionTGModel.EnergySetDataSource != null)
                    {
                        this.cTScanCtrl.NovelCTProtocol.EnergySetCount = this.mainScanParamCtrl.AcqMain.StopConditionTGModel.EnergySetDataSource.Count;

                        for (int i = 0; i < this.mainScanParamCtrl.AcqMain.StopConditionTGModel.EnergySetDataSource.Count; i++)
                        {
                            if (this._SPECTScanWidget.GetSPECTScanImagePanelAt(i) != null)
                                this._SPECTScanWidget.GetSPECTScanImagePanelAt(i).IsHeadFirst = (mainScanParamCtrl.AcqMain.AcqPositionModel.PatientOrientationType == "0" ? true : false);
                        }
                    }
                }

                // The CT protocol keeps a reference to the same NM scan parameter object, so it is
                // created here if missing.
                if (this._CurrentScanParam == null)
                {
                    this._CurrentScanParam = new NmScanEntireProtoParam();
                }
                this.cTScanCtrl.NovelCTProtocol.CurrentNMScanParam = this._CurrentScanParam;
                this.RemoveRestartBtn();
            }
            else
            {
                // Without CT no CT scan is needed, and the plain base lock is used.
                this.IsNeedCTScan = false;
                base.OnLockAcqParamCommand();
            }


        }
        private void OnAutoLockAcqParamCommand()
        {
            //这个判断keep。涉及到切手动
            this.IsAutoLock = true;
            this.OnLockAcqParamCommand();
        }

        protected override bool ExitCTMode()
        {
            try
            {
                //混合并且CT优先
                if (this.mainScanParamCtrl.AcqMain.AcqCTSet.CTEnable)
                {
                    // With CT first, the SPECT scope count is taken from the CT panel scout, where
                    // the user drew the scope.
                    if (this.IsCTScanFirst)
                    {
                        if (this._SPECTScanWidget.GetCTImagePanel()?.GetScoutImageController() != null)
                        {
                            this.CurrentSPECTScanScopeCount = this._SPECTScanWidget.GetCTImagePanel().GetScoutImageController().SPECTScanScopeCount;
                        }
                    }
                    //定位到MN
                    if (this.mainScanParamCtrl.AcqMain.AcqCTSet.CTLocationModel && this.CurrentSPECTScanScopeCount != 0)
                    {
                        if (this.NMLocation == null)
                        {
                            this.NMLocation = new NovelComplexAcqActivity.NMLocationInfo();
                            this.CurrentSPECTScanScopeCount = this._SPECTScanWidget.GetCTImagePanel().GetScoutImageController().SPECTScanScopeCount;
                            double dX = 0;
                            double dY = 0;

                            this._SPECTScanWidget.GetCTImagePanel().GetScoutImageController().GetSPECTScanScopeInBedScale(ref dX, ref dY);
                            NMLocation.BedNumber = this.CurrentSPECTScanScopeCount;
                            NMLocation.StartBedScale = Math.Min(Math.Abs(dX), Math.Abs(dY));

                        }
                        this.mainScanParamCtrl.AcqMain.AcqPositionModel.BedNumber =
                        this.mainScanParamCtrl.AcqMain.AcqFOVSet.FovNum =
                        this.NMLocation.BedNumber = this.CurrentSPECTScanScopeCount;
                        this.mainScanParamCtrl.AcqMain.AcqPositionModel.StartTablePosition =
                            (this.NMLocation.StartBedScale / 10.0).ToString("f1");

                        // The table position calculation runs synchronously on the UI thread
                        // because it updates bound controls.
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            mainScanParamCtrl.AcqMain.OnCalcTablePositionCommand();
                        }));
                    }
                }

                // The base leaves CT mode only after NMLocation has been applied; an exception
                // before this point skips it.
                base.ExitCTMode();
            }
            catch (Exception ex)
            {
                // Any error is logged and reported as a failure.
                NovelLog.WriteLog(Log4NetLevel.Error, "NovelMedicalStation", "ExitCTMode", "1018 ExitCTMode catch ex, error: {0}", ex.Message);
                return false;
            }
            return true;
        }


        /// <summary>
        /// 去掉重复采集按钮
        /// </summary>
        private void RemoveRestartBtn()
        {
            if (_dicAcqStateCommands.ContainsKey(eNovelAcqState.SPECTAcqStateCompleteOneDetector))
            {
                NovelSPECTScanCommandInfo[] cmdOriginal = _dicAcqStateCommands[eNovelAcqState.SPECTAcqStateCompleteOneDetector];
                List<NovelSPECTScanCommandInfo> cmdNew = new List<NovelSPECTScanCommandInfo>();
                foreach (NovelSPECTScanCommandInfo cmd in cmdOriginal)
                {
                    if ("ReStartAcqCommand" != cmd.CommandID)
                    {
                        cmdNew.Add(cmd);
                    }
                }
                _dicAcqStateCommands[eNovelAcqState.SPECTAcqStateCompleteOneDetector] = cmdNew.ToArray();
            }

            if (_dicAcqStateCommands.ContainsKey(eNovelAcqState.SPECTAcqStatePreImageComplete))
            {
                NovelSPECTScanCommandInfo[] cmdOriginal = _dicAcqStateCommands[eNovelAcqState.SPECTAcqStatePreImageComplete];
                List<NovelSPECTScanCommandInfo> cmdNew = new List<NovelSPECTScanCommandInfo>();
                foreach (NovelSPECTScanCommandInfo cmd in cmdOriginal)
                {
                    if ("ReStartAcqCommand" != cmd.CommandID)
                    {
                        cmdNew.Add(cmd);
                    }
                }
                _dicAcqStateCommands[eNovelAcqState.SPECTAcqStatePreImageComplete] = cmdNew.ToArray();
            }
        }

        protected override void OnStopAcqCommand()
        {
            // m_bIsTomoHy is true only for the duration of the base stop when CT is enabled, then
            // always reset to false.
            if (this.mainScanParamCtrl.AcqMain.AcqCTSet.CTEnable)
            {
                m_bIsTomoHy = true;
            }
            base.OnStopAcqCommand();
            m_bIsTomoHy = false;
        }

        protected override void OnCTConfirmCommand()
        {
            // After the base confirms the image, a CT scan runs only with CT enabled, the NM or CT
            // location model, and CT mode active. A successful start moves to the scanning
            // command; a failed run or any unmet condition moves to the locked command.
            bool bStartCTScan = false;
            base.OnCTConfirmCommand();//触发图像确认事件
            //混合模式
            if (this.mainScanParamCtrl.AcqMain.AcqCTSet.CTEnable)
            {
                if (this.CurrentRegistInfo != null)
                    this.cTScanCtrl.NovelCTProtocol.CurrentRegistInfo = this.CurrentRegistInfo;
                //只有CT扫描定位时执行
                if (this.mainScanParamCtrl.AcqMain.AcqCTSet.NMLocationModel || this.mainScanParamCtrl.AcqMain.AcqCTSet.CTLocationModel)
                {
                    if (this._SPECTScanWidget.CTMode)
                    {
                        //同步执行
                        bStartCTScan = this.cTScanCtrl.NovelCTProtocol.RunCTScan();
                    }
                }
                if (bStartCTScan)
                {
                    this.OnCTScanningCommand();
                }
                else
                {
                    OnCTLockedCommand();
                }
            }
        }

        protected override void OnCTScanningCommand()
        {
            base.OnCTScanningCommand();
        }

        protected override void OnCTTerminalCommand()
        {
            base.OnCTTerminalCommand();
        }

        protected override void OnCTEndScanCommand()
        {
            base.OnCTEndScanCommand();
        }

        protected override void OnCTScannedCommand()
        {
            base.OnCTScannedCommand();
        }

        protected override void OnCTCompletedScanCommand()
        {
            base.OnCTCompletedScanCommand();

            // After CT scanning, the NM start table position (bed scale divided by 10, one
            // decimal) and FOV count are restored from NMLocation when it exists.
            if (this.NMLocation != null)
            {
                mainScanParamCtrl.AcqMain.AcqPositionModel.StartTablePosition = (NMLocation.StartBedScale / 10.0).ToString("f1");
                mainScanParamCtrl.AcqMain.AcqFOVSet.FovNum = NMLocation.BedNumber;
            }

        }

        protected override void OnCTStateChanged(eNovelCTAcqState oldState, eNovelCTAcqState newState)
        {
            base.OnCTStateChanged(oldState, newState);
        }

        protected override void OnStartAcqCommand()
        {
            base.OnStartAcqCommand();
        }

        protected override void OnAcqInfoNotifyEvent(BusMessage busMessage)
        {
            // The FOV front and after boundaries saved at scan start are restored after the base
            // handles the notification, so the boundary lines still show if the source page was
            // reset.
            base.OnAcqInfoNotifyEvent(busMessage);
            //修改原因：开始采集前，原图打开关闭CT，sourcePage被初始化，两个fovbefore边界线不显示
            this._SPECTScanWidget.CTPage.CTModel.CTProtocolList.FFovAfterInScale = this._FovAfterInScaleWhenScanStart;
            this._SPECTScanWidget.CTPage.CTModel.CTProtocolList.FFovFrontInScale = this._FovFrontInScaleWhenScanStart;

        }

        protected override void OnCompleteAcqCommand()
        {
            base.OnCompleteAcqCommand();
            //混合模式
            if (this.mainScanParamCtrl.AcqMain.AcqCTSet.CTEnable)
            {
                // Only applies to combined scans without CT location. Yes with the NM location
                // model sets IsTurnToCT and CT mode, so the re-image-complete state later starts
                // the CT workflow; No clears IsTurnToCT; Yes without NM location changes nothing.
                if (!this.mainScanParamCtrl.AcqMain.AcqCTSet.CTLocationModel)
                {
                    var result = NovelMessageBoxHelper.ShowMessage("是否进入CT采集？", "提示", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);
                    if (result == MessageBoxResult.Yes)
                    {
                        //混合模式
                        if (this.mainScanParamCtrl.AcqMain.AcqCTSet.CTEnable)
                        {
                            if (this.mainScanParamCtrl.AcqMain.AcqCTSet.NMLocationModel)
                            {
                                this.IsTurnToCT = true;
                                this._SPECTScanWidget.CTMode = true;
                            }
                        }
                    }
                    else
                    {
                        this.IsTurnToCT = false;
                    }
                }
            }
        }
        #endregion  old start ... 20160112 change old end ...
        #endregion CT

        #endregion 重写

        /// <summary>
        /// 数据流接入时读取登记信息
        /// </summary>
        public override void OnDataFlowTurnOn(INovelActivityDataInputer inputer)
        {
            base.OnDataFlowTurnOn(inputer);

            // Registration info is replaced only when the first inputer is a database source;
            // otherwise the previous value is kept.
            if (this.Inputers.Count > 0)
            {
                if (this.Inputers[0].DataSource != null && this.Inputers[0].DataSource.DataType.DataSourceType == eDataSourceType.DB)
                {
                    this.CurrentRegistInfo = this.Inputers[0].DataSource.DataBody as RegisterDTO;
                }
            }

            // Body part and operating doctor are copied into the advanced settings only when
            // non-empty, so empty registration fields do not overwrite existing values.
            if (this.CurrentRegistInfo != null && this.CurrentRegistInfo.CheckInfo != null)
            {
                //身体部位
                var partInfo = this.CurrentRegistInfo.CheckInfo.OrganName;
                if (!string.IsNullOrEmpty(partInfo))
                {
                    this.advanceSettingControl.SetBodyPart(partInfo);
                }
                //操作医生
                var operInfo = this.CurrentRegistInfo.CheckInfo.OperateDoctorName;
                if (!string.IsNullOrEmpty(operInfo))
                {
                    this.advanceSettingControl.SetOperName(operInfo);
                }
            }

        }

        #region  CT扫描相关
        private void OnStartCTScanWorkflowCommand()
        {
            // The return value of EnterCTMode is not used; the CTMode flag decides what follows.
            this.EnterCTMode();

            if (this._SPECTScanWidget.CTMode)
            {
                // When NM ran first, the stored pre-scan copy becomes the CT scout image and CT
                // scopes are initialised for all protocols; with CT first, the SPECT scope is
                // added to the table under the CT location model instead.
                if (!this.IsCTScanFirst)
                {
                    this._SPECTScanWidget.GetCTImagePanel().UpdateScoutImage(this.NMPreScanInstance);

                    this._SPECTScanWidget.CTPage.CTModel.InitCTScopeOfAll();
                }
                else
                {
                    //将CTSPECT扫描范围加到表格中（CT优先时需要，CT也可优先容忍）
                    if (this.cTScanCtrl.NovelCTProtocol.IsCTLocationModel)
                    {
                        this.AddSPECTScope();
                    }
                }
            }
            this.NMPreScanInstance = null;
        }
        #endregion  CT扫描相关

        /// <summary>
        /// Copies the first energy panel's first scout image into NMPreScanInstance as 16-bit
        /// pixels with the real-time patient position and an axis-aligned orientation, kept in
        /// memory. It then starts TOMO and removes CT scan scopes from both scouts of that panel.
        /// The instance is created once and reused.
        /// </summary>
        private void OnTOMOStartAcqCommand()
        {
            //把Pre-scan图像设置为背景图
            NovelInstance preImage = ((NovelImageControllerNS.NovelImageController)(_SPECTScanWidget.GetSPECTScanImagePanelAt(0).GetScoutImageController(0))).GetDrawingObject() as NovelInstance;
            if (NMPreScanInstance == null) NMPreScanInstance = new  NovelInstance(Guid.NewGuid().ToString("N"), (NovelSeries)null);

            NMPreScanInstance.CreateImage<UInt16>(preImage.Width, preImage.Height, 16, 16, 15, true, preImage.GetPixelData<UInt16>(), preImage.PixelSpacing,
                new double[] { _RealTimeImagePositionX, _RealTimeImagePositionY, _RealTimeImagePositionZ }, new double[] { 1, 0, 0, 0, 1, 0 }, 1, 0);

            NMPreScanInstance.ImageObjectMemoryMode = NovelImageObject.ImageMemoryMode.AlwaysMemory;

            TOMOStart();

            this._SPECTScanWidget.GetSPECTScanImagePanelAt(0)?.GetScoutImageController(0)?.RemoveAllCTScanScope();
            this._SPECTScanWidget.GetSPECTScanImagePanelAt(0)?.GetScoutImageController(1)?.RemoveAllCTScanScope();
        }


        public override void OnSendBusMessage(string messageID, BusMessage message, INovelActivity activity)
        {
            // The notifier's type name is read before forwarding; the message itself is handled by
            // the base.
            string name = this.ActivityNotify.GetType().Name;

            base.OnSendBusMessage(messageID, message, activity);
        }
    }
}
