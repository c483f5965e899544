// Stand-in for the workstation host: the image panels of the scan widget. Each energy window has
// a panel with two scout images (index 0 and 1); the CT panel has one. Every scout starts with a
// blank 128x128 image.
using System;
using NovelImageObjectNS;
using NovelSPECTScanImageControllerNS;

namespace NovelSPECTScanGeneralControl
{
    public class NovelScanImagePanel
    {
        private readonly NovelSPECTScanImageController[] m_scoutControllers;

        protected NovelScanImagePanel(int scoutCount)
        {
            m_scoutControllers = new NovelSPECTScanImageController[scoutCount];
            for (int i = 0; i < scoutCount; i++)
            {
                var blank = new NovelInstance(Guid.NewGuid().ToString("N"), null);
                blank.CreateImage<ushort>(128, 128, 16, 16, 15, false, new ushort[128 * 128], new double[] { 1, 1 },
                    new double[] { 0, 0, 0 }, new double[] { 1, 0, 0, 0, 1, 0 }, 1, 0);
                m_scoutControllers[i] = new NovelSPECTScanImageController();
                m_scoutControllers[i].SetDrawingObject(blank);
            }
        }

        /// <summary>The scout controller at index, or null if the panel has none there.</summary>
        public NovelSPECTScanImageController GetScoutImageController(int index = 0)
        {
            return index >= 0 && index < m_scoutControllers.Length ? m_scoutControllers[index] : null;
        }
    }

    /// <summary>Panel of one energy window.</summary>
    public class NovelSPECTScanImagePanel : NovelScanImagePanel
    {
        public NovelSPECTScanImagePanel() : base(2)
        {
        }

        /// <summary>Whether the patient lies head first (orientation of the scouts).</summary>
        public bool IsHeadFirst { get; set; }
    }

    /// <summary>Panel of the CT scout.</summary>
    public class NovelCTScanImagePanel : NovelScanImagePanel
    {
        public NovelCTScanImagePanel() : base(1)
        {
        }

        /// <summary>Shows the image as the CT scout background; null keeps the current image.</summary>
        public void UpdateScoutImage(NovelInstance image)
        {
            if (image != null)
                GetScoutImageController(0).SetDrawingObject(image);
        }
    }
}
