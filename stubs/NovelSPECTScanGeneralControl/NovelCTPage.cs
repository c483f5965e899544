// Stand-in for the workstation host: the CT page of the scan widget, its model and its protocol
// list, which keeps the CT scan range of each protocol (bed scale) and shows them on the CT scout.
using System;
using System.Collections.Generic;
using NovelCTGeneralControl.Protocols;
using NovelSPECTScanImageControllerNS;

namespace NovelSPECTScanGeneralControl
{
    public class NovelCTPage
    {
        public NovelCTPage(NovelSPECTScanImageController ctScout)
        {
            CTModel = new NovelCTModel(ctScout);
        }

        public NovelCTModel CTModel { get; private set; }
    }

    public class NovelCTModel
    {
        private readonly NovelSPECTScanImageController m_ctScout;

        public NovelCTModel(NovelSPECTScanImageController ctScout)
        {
            m_ctScout = ctScout;
            CTProtocolList = new NovelCTProtocolList(ctScout);
        }

        public NovelCTProtocolList CTProtocolList { get; private set; }

        /// <summary>Puts the CT scout's scan scopes back to the ranges of the protocol list.</summary>
        public void InitCTScopeOfAll()
        {
            m_ctScout.RemoveAllCTScanScope();
            CTProtocolList.UpdateCTScopePosition();
        }
    }

    public class NovelCTProtocolList
    {
        private readonly NovelSPECTScanImageController m_ctScout;
        private readonly Dictionary<NovelCTSingleScanActivityParameter, double[]> m_ranges =
            new Dictionary<NovelCTSingleScanActivityParameter, double[]>();

        public NovelCTProtocolList(NovelSPECTScanImageController ctScout)
        {
            m_ctScout = ctScout;
            NovelImageSubscriber = new NovelCTImageSubscriber();
        }

        /// <summary>The protocol chosen in the list (set by the host).</summary>
        public NovelCTSingleScanActivityParameter SelectedProtocol { get; set; }

        public NovelCTImageSubscriber NovelImageSubscriber { get; private set; }

        /// <summary>FOV margin behind the scan range, in bed scale.</summary>
        public double FFovAfterInScale { get; set; }

        /// <summary>FOV margin in front of the scan range, in bed scale.</summary>
        public double FFovFrontInScale { get; set; }

        /// <summary>NM scan range {start, end} for a range drawn on the scout: its lower edge first.</summary>
        public double[] CalcScoutToNMPosition(double start, double end)
        {
            return new double[] { Math.Min(start, end), Math.Max(start, end) };
        }

        /// <summary>Records the CT scan range of the protocol (ignored for null).</summary>
        public void UpdateCTScanScopePosition(NovelCTSingleScanActivityParameter protocol, double start, double end)
        {
            if (protocol != null)
                m_ranges[protocol] = new double[] { start, end };
        }

        /// <summary>Shows the recorded ranges on the CT scout.</summary>
        public void UpdateCTScopePosition()
        {
            foreach (var range in m_ranges)
                m_ctScout.SetCTScanScopeInBedScaleByTag(range.Key, range.Value[0], range.Value[1]);
        }
    }

    /// <summary>Receives the images of the CT scan; it needs the current table height.</summary>
    public class NovelCTImageSubscriber
    {
        public float CurrentTableHeight { get; set; }
    }
}
