// Stand-in for the workstation host: front view of the gantry, drawing the rotation radius and
// the two detector heads at their positions (mm) and angles (degrees).
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace NovelSPECTViewControl
{
    public class NovelSPECTFrontViewControl : UserControl
    {
        // Drawing area: 1000 x 1000 mm around the rotation center, scaled to the control's size.
        private const double Extent = 1000, HeadWidth = 400, HeadDepth = 60;
        private readonly Ellipse m_orbit = new Ellipse { Stroke = Brushes.Gray, StrokeDashArray = new DoubleCollection { 4, 4 } };
        private readonly Rectangle m_head1 = new Rectangle { Width = HeadWidth, Height = HeadDepth, Fill = Brushes.SteelBlue };
        private readonly Rectangle m_head2 = new Rectangle { Width = HeadWidth, Height = HeadDepth, Fill = Brushes.IndianRed };

        public NovelSPECTFrontViewControl()
        {
            var canvas = new Canvas { Width = Extent, Height = Extent };
            canvas.Children.Add(m_orbit);
            canvas.Children.Add(m_head1);
            canvas.Children.Add(m_head2);
            Content = new Viewbox { Child = canvas };
            SetDetectorPosition(0, 0, 0, 0, 0, 0, 0);
        }

        /// <summary>r1: rotation radius; (x1, y1, a1) and (x2, y2, a2): center and angle of each head.</summary>
        public void SetDetectorPosition(double r1, double x1, double y1, double a1, double x2, double y2, double a2)
        {
            m_orbit.Width = m_orbit.Height = 2 * r1;
            Canvas.SetLeft(m_orbit, Extent / 2 - r1);
            Canvas.SetTop(m_orbit, Extent / 2 - r1);
            PlaceHead(m_head1, x1, y1, a1);
            PlaceHead(m_head2, x2, y2, a2);
        }

        private static void PlaceHead(Rectangle head, double x, double y, double angle)
        {
            Canvas.SetLeft(head, Extent / 2 + x - HeadWidth / 2);
            Canvas.SetTop(head, Extent / 2 - y - HeadDepth / 2);
            head.RenderTransform = new RotateTransform(angle, HeadWidth / 2, HeadDepth / 2);
        }
    }
}
