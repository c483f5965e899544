// Stand-in for the workstation host: controller of a scout image on which the SPECT scan scope
// (one range per bed position) and the CT scan scopes (one range per CT protocol, keyed by the
// protocol as tag) are drawn. All ranges are in bed scale.
using System.Collections.Generic;
using NovelImageControllerNS;
using NovelImageInterface;

namespace NovelSPECTScanImageControllerNS
{
    public class NovelSPECTScanImageController : NovelImageController, INovelGeneralImageController
    {
        private class ScanScope
        {
            public object Tag;
            public double Start;
            public double End;
        }

        private readonly List<ScanScope> m_ctScopes = new List<ScanScope>();

        /// <summary>Number of SPECT bed positions drawn on the image: none here (no scope is drawn).</summary>
        public int SPECTScanScopeCount
        {
            get { return 0; }
        }

        /// <summary>The whole SPECT range drawn on the image: 0, 0 here (no scope is drawn).</summary>
        public void GetSPECTScanScopeInBedScale(ref double start, ref double end)
        {
            start = end = 0;
        }

        public int CTScanScopeCount
        {
            get { return m_ctScopes.Count; }
        }

        public object GetCTScanScopeTag(int index)
        {
            return m_ctScopes[index].Tag;
        }

        /// <summary>Reads the CT range of the tag; leaves start and end unchanged if the tag has none.</summary>
        public void GetCTScanScopeInBedScaleByTag(object tag, ref double start, ref double end)
        {
            ScanScope scope = FindCTScope(tag);
            if (scope != null)
            {
                start = scope.Start;
                end = scope.End;
            }
        }

        /// <summary>Sets the CT range of the tag, adding it if the tag has none yet.</summary>
        public void SetCTScanScopeInBedScaleByTag(object tag, double start, double end)
        {
            ScanScope scope = FindCTScope(tag);
            if (scope == null)
            {
                scope = new ScanScope { Tag = tag };
                m_ctScopes.Add(scope);
            }
            scope.Start = start;
            scope.End = end;
        }

        public void RemoveAllCTScanScope()
        {
            m_ctScopes.Clear();
        }

        private ScanScope FindCTScope(object tag)
        {
            return m_ctScopes.Find(s => Equals(s.Tag, tag));
        }
    }
}
