// Stand-in for the workstation host: front view of the gantry (the detector heads on their orbit).
// A renderer: this plain stand-in takes the positions the project sets and draws nothing.
using System.Windows.Controls;

namespace NovelSPECTViewControl
{
    public class NovelSPECTFrontViewControl : UserControl
    {
        /// <summary>r1: rotation radius; (x1, y1, a1) and (x2, y2, a2): center and angle of each head.</summary>
        public void SetDetectorPosition(double r1, double x1, double y1, double a1, double x2, double y2, double a2)
        {
        }
    }
}
