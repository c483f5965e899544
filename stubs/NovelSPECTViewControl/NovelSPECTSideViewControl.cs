// Stand-in for the workstation host: side view of the table with the planned scan positions. The
// host's view draws the range and lets the user drag it, reporting the new edges to EventHandler;
// this plain stand-in keeps the values the project sets and draws nothing.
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
        public NovelSPECTSideViewControlEventHandler EventHandler { get; set; }

        /// <summary>Start of the scan range (mm).</summary>
        public double ScanStartPosition { get; set; }

        public int ScanPositionCount { get; set; }

        public double ScanPositionOverlap { get; set; }

        public bool ScanByTableIn { get; set; }
    }
}
