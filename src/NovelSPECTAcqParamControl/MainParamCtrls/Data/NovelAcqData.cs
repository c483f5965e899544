using NovelSPECTAcqDefine;
using System.Collections.Generic;

namespace NovelSPECTAcqParamControl.MainParamCtrls.Data
{
    /// <summary>
    /// Shared acquisition data. DetectorInfos lists the detector choices; each Value is the index
    /// that the stop-condition models match against ("0", "1", and "2" for both detectors).
    /// </summary>
    public static class NovelAcqData
    {
        public static List<NovelValue> DetectorInfos = new List<NovelValue>()
        {
            new NovelValue() { Name = "探头1", Value = "0" },
            new NovelValue() { Name = "探头2", Value = "1" },
            new NovelValue() { Name = "双探头", Value = "2" }
        };
    }
}
