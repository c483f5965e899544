// Stand-in for the workstation host: remembers the last acquisition control command, to match the server's reply.
using NovelBusMessageDefine.SPECTScan;

namespace NovelComplexAcqActivity
{
    public class NovelSPECTAcqReplyMgr
    {
        public AcquisitionCtrl CurrentScanCtrl { get; set; }
    }
}
