// Stand-in for the workstation host: the CT side of a hybrid activity. No CT scanner is here, so no CT scan runs.
using System;
using NovelBusMessageDefine.SPECTScan;
using NovelComplexAcqActivity.NovelCTParamCtrls.Utils;
using NovelDBDefine.DTO.Scan;
using NovelLogManagement;

namespace NovelComplexAcqActivity
{
    public class NovelCTScanCtrl
    {
        public NovelCTProtocol NovelCTProtocol { get; } = new NovelCTProtocol();
    }

    public class NovelCTProtocol
    {
        private Action<object> taskInfoCallback;

        /// <summary>True when the CT scout locates the scan (CT first), false when the NM image does.</summary>
        public bool IsCTLocationModel { get; set; }
        public float CurrentTableHeight { get; set; }
        public int EnergySetCount { get; set; }
        public NmScanEntireProtoParam CurrentNMScanParam { get; set; }
        public RegisterDTO CurrentRegistInfo { get; set; }

        /// <summary>Hands the protocol's CT parameters over (created when null; nothing here reads them).</summary>
        public void GetParams(ref NovelCTScanParam param)
        {
            if (param == null)
            {
                param = new NovelCTScanParam();
            }
        }

        /// <summary>The callback receives the progress of the CT tasks the protocol runs.</summary>
        public void GetTaskProcessInfo(Action<object> callback)
        {
            taskInfoCallback = callback;
        }

        /// <summary>Without a CT scanner no scan starts: the request is reported to the task callback and false returned.</summary>
        public bool RunCTScan()
        {
            NovelLog.WriteLog(Log4NetLevel.Debug, "NovelMedicalStation", "NovelCTProtocol", "RunCTScan: no CT scanner, table height {0}", CurrentTableHeight);
            taskInfoCallback?.Invoke("RunCTScan: no CT scanner");
            return false;
        }
    }
}
