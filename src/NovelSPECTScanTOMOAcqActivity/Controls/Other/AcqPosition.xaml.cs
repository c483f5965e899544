/*
 * Shows the acquisition position as two drawings: a gantry front view of detector placement and a
 * table side view. Each view is created once as a field and added to its XAML panel in the
 * constructor. Callers push detector positions through PushDetImageValue, which passes radius,
 * coordinates and angles to the front view.
 */
using NovelSPECTAcqParamControl.MainParamCtrls.Models;
using NovelSPECTScanGeneralControl;
using NovelSPECTViewControl;
using System.Windows;
using System.Windows.Controls;

namespace NovelSPECTScanTOMOAcqActivity.Controls.Other
{
    /// <summary>
    /// AcqPosition.xaml 的交互逻辑
    /// </summary>
    public partial class AcqPosition : UserControl, INovelSPECTScanParamControl
    {
        public NovelSPECTFrontViewControl novelSPECTFrontView = new NovelSPECTFrontViewControl();
        public NovelSPECTSideViewControl SideViewControl = new NovelSPECTSideViewControl();

        public string ParamControlName => "位置信息";

        public string ParamControlID => "AcqPosition";

        public INovelSPECTScanParamControlEventHandle ParamControlEventHandle { get; set; }






        public AcqPosition()
        {
            // InitializeComponent must run first so that DetImageSet and TableImageSet exist
            // before the views are added to them.
            InitializeComponent();

            InitGantryImage();
            InitTableImage();

            // With null the call returns at once, so no table position is set here.
            PushTableImageValue(null);
        }


        private void InitGantryImage()
        {
            novelSPECTFrontView.Width = 170;
            novelSPECTFrontView.Height = 170;
            novelSPECTFrontView.Margin = new Thickness(0, 0, 0, 0);
            DetImageSet.Children.Add(novelSPECTFrontView);
        }

        private void InitTableImage()
        {
            SideViewControl.Width = 300;
            SideViewControl.Height = 150;            

            TableImageSet.Children.Add(SideViewControl);

        }


        /// <summary>
        /// Returns null for every parameter name.
        /// </summary>
        public object GetParamValue(string paramName)
        {
            return null;
        }

        public void PushDetImageValue(AcqPositionModel acqPosition)
        {
            // Arguments go in the order R1, X1, Y1, A1, X2, Y2, A2. acqPosition must not be null,
            // since its properties are read directly.
            novelSPECTFrontView.SetDetectorPosition(acqPosition.R1,
            acqPosition.X1, acqPosition.Y1,
            acqPosition.A1, acqPosition.X2,
            acqPosition.Y2, acqPosition.A2);
           
        }
        public void PushTableImageValue(AcqPositionModel acqPosition)
        {
            if (acqPosition == null)
            {
                return;
            }
        }

#region 
        /// <summary>
        /// Changes reported by other parameter controls have no effect here.
        /// </summary>
        public void RespondParamChanged(INovelSPECTScanParamControl sourceParamControl, string paramName, object paramData)
        {
        }
        #endregion
    }
}
