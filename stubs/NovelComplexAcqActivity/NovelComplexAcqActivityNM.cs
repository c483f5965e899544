// Stand-in for the workstation host: the host's base class of SPECT acquisition activities. It keeps the state the
// activities use and calls their overrides the way the host does; messages go out only through ActivityNotify.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using Google.Protobuf;
using NovelBusInterface;
using NovelBusMessageDefine.SPECTScan;
using NovelComplexAcqActivity.NovelCTParamCtrls.Utils;
using NovelDBDefine.DTO.Scan;
using NovelGeneralActivity;
using NovelImageInterface;
using NovelLogManagement;
using NovelMedicalInterface.Serialize;
using NovelSPECTAcqDefine;
using NovelSPECTAcqDicomHelperNS;
using NovelSPECTScanGeneralControl;

namespace NovelComplexAcqActivity
{
    public abstract class NovelComplexAcqActivityNM<T> : INovelActivity
    {
        private static long lastCmdUID;
        private Action turnToNMScan;

        protected NovelSPECTScanWidget _SPECTScanWidget;
        protected Dictionary<string, Action> _ScanCommandActions = new Dictionary<string, Action>();
        protected Dictionary<eNovelAcqState, NovelSPECTScanCommandInfo[]> _dicAcqStateCommands = new Dictionary<eNovelAcqState, NovelSPECTScanCommandInfo[]>();
        protected T SPECTScanParam;
        protected NmScanEntireProtoParam _CurrentScanParam;
        protected object _ActivityPanel;
        protected string ActivityDisplayName;
        protected List<INovelActivityDataInputer> Inputers = new List<INovelActivityDataInputer>();
        protected RegisterDTO CurrentRegistInfo;
        /// <summary>Name of the collimator installed on the gantry; empty when unknown.</summary>
        protected string CurrentCollName = "";

        protected NovelCTScanCtrl cTScanCtrl = new NovelCTScanCtrl();
        protected NovelCTScanParam CTParam = new NovelCTScanParam();
        protected NovelSPECTAcqReplyMgr SPECTAcqReplyMgr = new NovelSPECTAcqReplyMgr();
        protected NovelSPECTDICOMInfo m_novelSPECTDICOMInfo = new NovelSPECTDICOMInfo();
        protected NMLocationInfo NMLocation;

        protected ulong autoPositionUid;
        protected ulong imdUID;
        protected bool IsAutoLock;
        protected bool IsCTScanFirst;
        protected bool IsNeedCTScan;
        protected bool IsToNMScan;
        protected bool IsTurnToCT;
        protected bool m_bIsTomoHy;
        protected int CurrentSPECTScanScopeCount;
        protected float CurrentTableHeight;

        protected DateTime _AcqStartTime;
        protected double _FovAfterInScaleWhenScanStart;
        protected double _FovFrontInScaleWhenScanStart;
        protected double _RealTimeImagePositionX;
        protected double _RealTimeImagePositionY;
        protected double _RealTimeImagePositionZ;
        protected double m_dTotalGammaCount_det1;
        protected double m_dTotalGammaCount_det2;
        protected ulong m_ulAcquisitionNumber;
        protected ulong m_ulAcqTotalTime;
        protected float m_MaxCountingRate;
        protected string m_acquisitionDate;
        protected string m_acquisitionTime;

        protected NovelComplexAcqActivityNM()
        {
            ActivityUID = Guid.NewGuid().ToString();
            ActivityDisplayName = ActivityName;

            _ScanCommandActions.Add("LockAcqParamCommand", OnLockAcqParamCommand);
            _ScanCommandActions.Add("UnLockAcqParamCommand", OnUnLockAcqParamCommand);
            _ScanCommandActions.Add("PositioningCommand", OnPositioningCommand);
            _ScanCommandActions.Add("StartAcqCommand", OnStartAcqCommand);
            _ScanCommandActions.Add("StopAcqCommand", OnStopAcqCommand);
            _ScanCommandActions.Add("CompleteAcqCommand", OnCompleteAcqCommand);
            _ScanCommandActions.Add("CTConfirmCommand", OnCTConfirmCommand);

            _dicAcqStateCommands.Add(eNovelAcqState.SPECTAcqStateUninitialized, new[] { Command("LockAcqParamCommand", 1, "锁定参数") });
            _dicAcqStateCommands.Add(eNovelAcqState.SPECTAcqStateInitialized, new[] { Command("UnLockAcqParamCommand", 1, "解锁参数"), Command("PositioningCommand", 2, "开始定位") });
            _dicAcqStateCommands.Add(eNovelAcqState.SPECTAcqStatePositioningEnd, new[] { Command("UnLockAcqParamCommand", 1, "解锁参数"), Command("StartAcqCommand", 2, "开始采集") });
            _dicAcqStateCommands.Add(eNovelAcqState.SPECTAcqStateStart, new[] { Command("StopAcqCommand", 3, "停止采集") });
            _dicAcqStateCommands.Add(eNovelAcqState.SPECTAcqStateStop, new[] { Command("CompleteAcqCommand", 4, "完成") });
            _dicAcqStateCommands.Add(eNovelAcqState.SPECTAcqStateCompleteOneDetector, new[] { Command("CompleteAcqCommand", 4, "完成") });
            _dicAcqStateCommands.Add(eNovelAcqState.SPECTAcqStatePreImageComplete, new[] { Command("CompleteAcqCommand", 4, "完成") });
        }

        #region host entry points

        /// <summary>The activity's name is the name of its assembly.</summary>
        public virtual string ActivityName { get { return GetType().Assembly.GetName().Name; } }

        public abstract NovelScanType ScanActivityType { get; }

        /// <summary>Identifies the activity (and its parameter file); a new GUID per instance unless the host sets it.</summary>
        public string ActivityUID { get; set; }

        /// <summary>The host's bus side; null means nothing is sent.</summary>
        public INovelActivityNotify ActivityNotify { get; set; }

        public eNovelAcqState CurrentAcqState { get; private set; } = eNovelAcqState.SPECTAcqStateUninitialized;

        public eNovelCTAcqState CurrentCTAcqState { get; private set; } = eNovelCTAcqState.CTAcqStateIdle;

        /// <summary>The host hands in its scan widget before Init.</summary>
        public void SetSPECTScanWidget(NovelSPECTScanWidget widget)
        {
            _SPECTScanWidget = widget;
        }

        /// <summary>Makes the activity the widget's command owner and shows the commands of the current state; 0 = ok.</summary>
        public virtual int Init()
        {
            if (_SPECTScanWidget != null)
            {
                _SPECTScanWidget.CommandOwner = this as INovelSPECTScanWidgetCommandOwner;
            }
            ShowCommands(CurrentAcqState);
            return 0;
        }

        /// <summary>The acquisition server reported a new state.</summary>
        public void ChangeAcqState(eNovelAcqState newState)
        {
            eNovelAcqState oldState = CurrentAcqState;
            CurrentAcqState = newState;
            OnAcqStateChanged(oldState, newState);
        }

        /// <summary>The CT side reported a new state.</summary>
        public void ChangeCTState(eNovelCTAcqState newState)
        {
            eNovelCTAcqState oldState = CurrentCTAcqState;
            CurrentCTAcqState = newState;
            OnCTStateChanged(oldState, newState);
        }

        /// <summary>A widget button: runs the action registered for the command ID, if any.</summary>
        public virtual void OnSPECTScanCommand(string strCommand, object data)
        {
            Action action;
            if (strCommand != null && _ScanCommandActions.TryGetValue(strCommand, out action))
            {
                action();
            }
        }

        public virtual int OnCustomPanelCommand(string strCommandID, object value)
        {
            return 0;
        }

        public virtual void OnReceiveBusMessage(string messageID, BusMessage message)
        {
            switch (messageID)
            {
                case "ACQServer_RealTimeImage_Event":
                    OnAcqManagerRealTimeImageEvent(message);
                    break;
                case "ACQServer_AcqInfo_Event":
                    OnAcqInfoNotifyEvent(message);
                    break;
            }
        }

        /// <summary>Hands a message on to the host's bus side.</summary>
        public virtual void OnSendBusMessage(string messageID, BusMessage message, INovelActivity activity)
        {
            ActivityNotify?.OnSendBusMessage(messageID, message, activity);
        }

        /// <summary>Data flowing in (e.g. the registration) is kept in Inputers.</summary>
        public virtual void OnDataFlowTurnOn(INovelActivityDataInputer inputer)
        {
            if (inputer != null && !Inputers.Contains(inputer))
            {
                Inputers.Add(inputer);
            }
        }

        public virtual void OnStateChanged(INovelActivity activity, eActivityStateType oldState, eActivityStateType newState, object outputData)
        {
        }

        public virtual void OnImageViewChanged(INovelGeneralImageViewController imageViewController, INovelGeneralImageController imageController, eImageChangedEventType imageChangedEventType, object eventData)
        {
        }

        public virtual bool SaveActivityParam(string strParamFolderPath)
        {
            return true;
        }

        public virtual bool ReadActivityParam(string strParamFolderPath)
        {
            return true;
        }

        public virtual void Serialize(ISerializeStream stream)
        {
        }

        public virtual void SaveDICOMFile()
        {
        }

        #endregion

        #region acquisition commands

        /// <summary>Has the activity build the acquisition parameters and sends them to the acquisition server.</summary>
        protected virtual void OnLockAcqParamCommand()
        {
            NmScanEntireProtoParam acqParam = new NmScanEntireProtoParam();
            if (GenerateAcqParam(ref acqParam))
            {
                acqParam.NCmdUID = GenerateNCmdUID();
                _CurrentScanParam = acqParam;
                SendBusMessage("ACQServer_AcqParam_Command", acqParam);
            }
        }

        /// <summary>Drops the locked parameters.</summary>
        protected void OnUnLockAcqParamCommand()
        {
            _CurrentScanParam = null;
        }

        protected virtual bool GenerateAcqParam(ref NmScanEntireProtoParam acqParam)
        {
            return false;
        }

        protected virtual void OnPositioningCommand()
        {
        }

        protected virtual void OnStartAcqCommand()
        {
        }

        protected virtual void OnStopAcqCommand()
        {
        }

        /// <summary>Completing the acquisition saves its images.</summary>
        protected virtual void OnCompleteAcqCommand()
        {
            SaveDICOMFile();
        }

        protected virtual void OnAcqStateChanged(eNovelAcqState oldState, eNovelAcqState newState)
        {
        }

        /// <summary>Shows the commands of the new state on the widget.</summary>
        protected void AftAcqStateChanged(eNovelAcqState newState)
        {
            ShowCommands(newState);
        }

        protected virtual void OnAcqManagerRealTimeImageEvent(BusMessage message)
        {
        }

        protected virtual void OnAcqInfoNotifyEvent(BusMessage busMessage)
        {
        }

        /// <summary>Command UIDs increase over the whole process.</summary>
        protected ulong GenerateNCmdUID()
        {
            return (ulong)Interlocked.Increment(ref lastCmdUID);
        }

        #endregion

        #region CT hybrid

        /// <summary>Shows the CT page of the widget with the CT confirm command.</summary>
        protected bool EnterCTMode()
        {
            if (_SPECTScanWidget == null)
            {
                return false;
            }
            _SPECTScanWidget.CTMode = true;
            ShowCommands(new[] { Command("CTConfirmCommand", 1, "确认CT扫描") });
            return true;
        }

        /// <summary>Back from the CT page to the commands of the current acquisition state.</summary>
        protected virtual bool ExitCTMode()
        {
            if (_SPECTScanWidget != null)
            {
                _SPECTScanWidget.CTMode = false;
            }
            ShowCommands(CurrentAcqState);
            return true;
        }

        /// <summary>Runs the CT command that belongs to the new CT state.</summary>
        protected virtual void OnCTStateChanged(eNovelCTAcqState oldState, eNovelCTAcqState newState)
        {
            switch (newState)
            {
                case eNovelCTAcqState.CTAcqStateLocked: OnCTLockedCommand(); break;
                case eNovelCTAcqState.CTAcqStateScanning: OnCTScanningCommand(); break;
                case eNovelCTAcqState.CTAcqStateScanned: OnCTScannedCommand(); break;
                case eNovelCTAcqState.CTAcqStateEndScan: OnCTEndScanCommand(); break;
                case eNovelCTAcqState.CTAcqStateCompleted: OnCTCompletedScanCommand(); break;
                case eNovelCTAcqState.CTAcqStateTerminal: OnCTTerminalCommand(); break;
            }
        }

        protected virtual void OnCTConfirmCommand()
        {
        }

        protected void OnCTLockedCommand()
        {
        }

        protected virtual void OnCTScanningCommand()
        {
        }

        protected virtual void OnCTScannedCommand()
        {
        }

        protected virtual void OnCTEndScanCommand()
        {
        }

        protected virtual void OnCTTerminalCommand()
        {
        }

        /// <summary>The CT scan is done: leave CT mode and, when CT went first, turn to the NM scan.</summary>
        protected virtual void OnCTCompletedScanCommand()
        {
            ExitCTMode();
            if (IsCTScanFirst && turnToNMScan != null)
            {
                IsToNMScan = true;
                turnToNMScan();
            }
        }

        /// <summary>The action runs when the hybrid workflow turns from CT to the NM scan.</summary>
        protected void SubscribeTurnToNMScan(Action action)
        {
            turnToNMScan = action;
        }

        /// <summary>CT enabled: a CT scan belongs to this acquisition.</summary>
        protected void OnAddCTScanParamControl()
        {
            IsNeedCTScan = true;
        }

        protected void OnRemoveCTScanParamControl()
        {
            IsNeedCTScan = false;
        }

        /// <summary>Protocol source: true = the CT scout locates the scan, so CT goes first.</summary>
        protected void AddCTProtocolSource(bool isCTLocationModel)
        {
            cTScanCtrl.NovelCTProtocol.IsCTLocationModel = isCTLocationModel;
            IsCTScanFirst = isCTLocationModel;
        }

        // The host draws scan ranges, energy bands and images and subscribes to its image and task services;
        // none of these exist here.
        protected void AddSPECTScope()
        {
        }

        protected void CreateCTScanScopeOnNM()
        {
        }

        protected void ClearAllEnergyBands()
        {
        }

        protected void SubscribeImage(object subscriber)
        {
        }

        protected void SubscribeTaskInfo(object subscriber)
        {
        }

        protected void OnNotifyRecieveBusMessage()
        {
        }

        protected void GetTaskInfo(object taskInfo)
        {
            NovelLog.WriteLog(Log4NetLevel.Debug, "NovelMedicalStation", "NovelComplexAcqActivity", "Task info: {0}", taskInfo);
        }

        #endregion

        #region widget

        protected void AddScanParamControl(INovelSPECTScanParamControl control)
        {
            _SPECTScanWidget?.AddScanParamControl(control as UIElement);
        }

        protected void SetTitle(string title)
        {
            _SPECTScanWidget?.SetTitle(title);
        }

        protected void UpdateCommandState(string commandID, eSPECTScanWidgetCommandState state)
        {
            _SPECTScanWidget?.UpdateCommandState(commandID, state);
        }

        private void ShowCommands(eNovelAcqState state)
        {
            NovelSPECTScanCommandInfo[] commands;
            if (_dicAcqStateCommands.TryGetValue(state, out commands))
            {
                ShowCommands(commands);
            }
        }

        /// <summary>State changes arrive from the bus, so the buttons are replaced on the widget's thread.</summary>
        private void ShowCommands(NovelSPECTScanCommandInfo[] commands)
        {
            if (_SPECTScanWidget != null)
            {
                _SPECTScanWidget.Dispatcher.Invoke(new Action(() => _SPECTScanWidget.SetCommands(commands)));
            }
        }

        private static NovelSPECTScanCommandInfo Command(string commandID, int buttonPos, string displayText)
        {
            return new NovelSPECTScanCommandInfo() { CommandID = commandID, ButtonPos = buttonPos, DisplayText = displayText };
        }

        #endregion

        private void SendBusMessage(string messageID, IMessage body)
        {
            BusMessage message = new BusMessage();
            message.sMessageID = messageID;
            message.sSourceNodeName = "";
            message.sFromNodeName = "";
            message.pData = body.ToByteArray();
            message.nDataLen = message.pData.Length;
            ActivityNotify?.OnSendBusMessage(messageID, message, this);
        }
    }
}
