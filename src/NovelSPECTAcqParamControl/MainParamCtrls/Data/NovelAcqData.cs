using NovelSPECTAcqDefine;
using System.Collections.Generic;

namespace NovelSPECTAcqParamControl.MainParamCtrls.Data
{
    /// <summary>
    /// Shared acquisition data. DetectorInfos lists the detectors; each Value is the detector
    /// index ("0", "1") that the stop-condition models match against.
    /// </summary>
    public static class NovelAcqData
    {
        public static List<NovelValue> DetectorInfos = new List<NovelValue>()
        {
            new NovelValue() { Name = "探头1", Value = "0" },
            new NovelValue() { Name = "探头2", Value = "1" }
        };
    }
}
