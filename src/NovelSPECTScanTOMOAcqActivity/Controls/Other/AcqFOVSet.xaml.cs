using System.Windows.Controls;

namespace NovelSPECTScanTOMOAcqActivity.Controls.Other
{
    /// <summary>
    /// AcqFOVSet.xaml 的交互逻辑
    /// </summary>
    public partial class AcqFOVSet : UserControl
    {
        /// <summary>
        /// Loads the empty XAML grid; this panel adds no controls of its own.
        /// </summary>
        public AcqFOVSet()
        {
            InitializeComponent();
        }
    }
}
