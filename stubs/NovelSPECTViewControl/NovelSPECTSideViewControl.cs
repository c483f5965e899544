// Stand-in for the workstation host: side view of the table with the planned scan positions. It
// keeps the values it is given and shows them as text; the host's view also lets the user drag
// the range and reports the new edges to EventHandler.
using System.Windows.Controls;

namespace NovelSPECTViewControl
{
    /// <summary>Receives the scan range edges the user sets in the side view (mm).</summary>
    public interface NovelSPECTSideViewControlEventHandler
    {
        void OnScanStartPositionChanged(double startPosition);

        void OnScanEndPositionChanged(double endPosition);
    }

    public class NovelSPECTSideViewControl : UserControl
    {
        private readonly TextBlock m_text = new TextBlock();
        private double m_scanStartPosition;
        private int m_scanPositionCount;
        private double m_scanPositionOverlap;
        private bool m_scanByTableIn;

        public NovelSPECTSideViewControl()
        {
            Content = m_text;
            Refresh();
        }

        public NovelSPECTSideViewControlEventHandler EventHandler { get; set; }

        /// <summary>Start of the scan range (mm).</summary>
        public double ScanStartPosition
        {
            get { return m_scanStartPosition; }
            set { m_scanStartPosition = value; Refresh(); }
        }

        public int ScanPositionCount
        {
            get { return m_scanPositionCount; }
            set { m_scanPositionCount = value; Refresh(); }
        }

        public double ScanPositionOverlap
        {
            get { return m_scanPositionOverlap; }
            set { m_scanPositionOverlap = value; Refresh(); }
        }

        public bool ScanByTableIn
        {
            get { return m_scanByTableIn; }
            set { m_scanByTableIn = value; Refresh(); }
        }

        private void Refresh()
        {
            m_text.Text = string.Format("起始位置 {0} mm\n床位数 {1}\n重叠 {2}\n{3}", m_scanStartPosition, m_scanPositionCount,
                m_scanPositionOverlap, m_scanByTableIn ? "进床扫描" : "出床扫描");
        }
    }
}
