/*
 * WPF code-behind for the position section, which hosts a detector front-view diagram and a table
 * side-view diagram. Both diagrams are filled by callers through PushDetImageValue and
 * PushTableImageValue. The start-position text box recalculates table positions through the
 * AcqMainCtrlViewModel in its DataContext when it loses focus or gets Return. The "more" button
 * switches the shared scan widget to the extended position page and hides itself. When the grid
 * loads on the standard position page, the button is shown again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using NovelSPECTScanGeneralControl;
using NovelSPECTViewControl;

namespace NovelSPECTAcqParamControl.MainParamCtrls
{
    /// <summary>
    /// AcqPosition.xaml 的交互逻辑
    /// </summary>
   
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class AcqPosition : UserControl, INovelSPECTScanParamControl
    {
        public NovelSPECTFrontViewControl novelSPECTFrontView = new NovelSPECTFrontViewControl();
        public NovelSPECTSideViewControl SideViewControl = new NovelSPECTSideViewControl();
        /// <summary>
        /// Stays null until SetNovelSPECTScanWidget is called; until then the "more" button and the
        /// grid load handler do nothing.
        /// </summary>
        public NovelSPECTScanWidget novelSPECTScanWidget = null;
        #region Ctor
        /// <summary>
        /// 构造函数
        /// </summary>
        public AcqPosition()
        {
            this.InitializeComponent();
            this.InitGantryImage();
            this.InitTableImage();
            // With null the push is skipped, so the side view keeps its defaults until a view
            // model is pushed.
            this.PushTableImageValue(null);
        }
        #endregion
        #region 主要方法
        /// <summary>
        /// 初始化探头示意图
        /// </summary>
        private void InitGantryImage()
        {
            // Fixed 170 by 170 size with zero margin inside DetImageSet.
            this.novelSPECTFrontView.Width = 170;
            this.novelSPECTFrontView.Height = 170;
            this.novelSPECTFrontView.Margin = new Thickness(0, 0, 0, 0);
            this.DetImageSet.Children.Add(this.novelSPECTFrontView);
        }
        /// <summary>
        /// 初始化床示意图
        /// </summary>
        private void InitTableImage()
        {
            // Fixed 300 by 150 size inside TableImageSet.
            this.SideViewControl.Width = 300;
            this.SideViewControl.Height = 150;
            this.TableImageSet.Children.Add(this.SideViewControl);
        }

        public void SetNovelSPECTScanWidget(NovelSPECTScanWidget novelScanWidget)
        {
            this.novelSPECTScanWidget = novelScanWidget;
        }

        /// <summary>
        /// 设置探头的位置组装
        /// </summary>
        public void PushDetImageValue(NovelSPECTAcqParamControl.MainParamCtrls.Models.AcqPositionModel acqPosition)
        {
            // Argument order is R1, then X1, Y1, A1 for one detector and X2, Y2, A2 for the other;
            // acqPosition must be non-null.
            novelSPECTFrontView.SetDetectorPosition(acqPosition.R1, acqPosition.X1, acqPosition.Y1,

            acqPosition.A1, acqPosition.X2, acqPosition.Y2, acqPosition.A2);
        }


        /// <summary>
        /// 设置床的位置组装
        /// </summary>
        public void PushTableImageValue(ViewModels.AcqMainCtrlViewModel acqMain)
        {
            if (null != acqMain)
            {
                // The view model becomes the side view's event handler, so interactions on the
                // diagram reach it.
                this.SideViewControl.EventHandler = acqMain;
                this.SideViewControl.ScanPositionOverlap = acqMain.AcqFOVSet.FovOverLap * 1;   //重叠区
                // The start position is parsed to a double and scaled by ten: a StartTablePosition
                // of "15" gives 150. A value that does not parse throws here.
                this.SideViewControl.ScanStartPosition = Convert.ToDouble(acqMain.AcqPositionModel.StartTablePosition) * 10;
                this.SideViewControl.ScanPositionCount = acqMain.AcqFOVSet.FovNum;//计算的体位数
                // True only when the direction equals TableIn; any other integer draws the
                // opposite direction.
                this.SideViewControl.ScanByTableIn = acqMain.AcqFOVSet.AcqScanDirection == (int)NovelSPECTAcqDefine.NovelScanLocationParam.ScanDirection.TableIn;
            }
        }

        #endregion

        #region 实现接口

        /// <summary>
        /// 参数控制名称
        /// </summary>
        public string ParamControlName
        {
            get
            {
                return "位置信息";
            }
           
        }


        /// <summary>
        /// 参数控制ID
        /// </summary>
        public string ParamControlID
        {
            get
            {
                return "AcqPosition";
            }
          
        }

        public INovelSPECTScanParamControlEventHandle ParamControlEventHandle { get; set; }

        public void RespondParamChanged(INovelSPECTScanParamControl sourceParamControl, string paramName, object paramData)
        {
        }
        public object GetParamValue(string paramName)
        {
            return null;
        }

       

        #endregion

        


        private void TablePositionStart_LostFocus(object sender, RoutedEventArgs e)
        {

            // Requires an AcqMainCtrlViewModel DataContext; otherwise main is null and Execute
            // throws.
            var main = this.DataContext as ViewModels.AcqMainCtrlViewModel;
            main.CalcTablePositionCommand.Execute(null);
        }

        private void TablePositionStart_KeyDown(object sender, KeyEventArgs e)
        {

            // Only Return triggers the recalculation; other keys leave the value to be applied on
            // focus loss.
            if (e.Key == Key.Return)
            {
                var main = this.DataContext as ViewModels.AcqMainCtrlViewModel;
                main.CalcTablePositionCommand.Execute(null);
            }
        }

        private void btnMorePositionParam_Click(object sender, RoutedEventArgs e)
        {
            // Without a widget the click is ignored and the button stays visible.
            if(null!= novelSPECTScanWidget)
            {
                novelSPECTScanWidget.TurnToPositionParamPage(NovelSPECTScanGeneralControl.NovelSPECTScanWidget.enPositionParamPage.ext_parm);
                var main = this.DataContext as ViewModels.AcqMainCtrlViewModel;
                main.AcqPositionModel.BtnShowMore = Visibility.Collapsed;
            }
        }

        private void tableGrid_Loaded(object sender, RoutedEventArgs e)
        {
            if(null!= novelSPECTScanWidget)
            {
                // The button is shown again only when the widget is on the standard position page,
                // not on the extended one.
                if(novelSPECTScanWidget.CurrentPositionPageIndex == (int)NovelSPECTScanGeneralControl.NovelSPECTScanWidget.enPositionParamPage.pos_parm)
                {
                    var main = this.DataContext as ViewModels.AcqMainCtrlViewModel;
                    main.AcqPositionModel.BtnShowMore = Visibility.Visible;
                }
            }
        }

    }
}
