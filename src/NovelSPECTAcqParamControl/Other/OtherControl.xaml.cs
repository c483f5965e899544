/*
 * WPF code-behind for the "more position parameters" page. Its four XAML groups (position, FOV,
 * table height and detector) are regrouped into titled panels. It redraws its embedded position
 * diagrams from the shared AcqMainCtrlViewModel held in AcqMain. It also forwards table-height
 * binding updates to that view model. AcqMain is not set here, so callers must assign it before
 * OnPositionAction or the Loaded handler runs. The scan parameter interface members are passive
 * and return null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using NovelSPECTScanGeneralControl;
using NovelSPECTAcqParamControl.MainParamCtrls;

namespace NovelSPECTAcqParamControl.Other
{
    /// <summary>
    /// OtherControl.xaml 的交互逻辑
    /// </summary>
    public partial class OtherControl : UserControl, INovelSPECTScanParamControl
    {
        /// <summary>
        /// Default is Custom, replaced by the constructor argument.
        /// </summary>
        private NovelSPECTAcqDefine.NovelScanType _ScanType = NovelSPECTAcqDefine.NovelScanType.Custom;

        private int iOverlap=0;

        public System.Action<double> ChangeValue;

        public NovelSPECTAcqParamControl.MainParamCtrls.ViewModels.AcqMainCtrlViewModel AcqMain { get; set; }

        /// <summary>
        /// Name-only item type for an overlap range list.
        /// </summary>
        public class OverlappingRangeList
        {
            public string Name { get; set; }
        }

        /// <summary>
        /// Created with a new OtherViewModel at construction, so it is never null unless a caller
        /// replaces it.
        /// </summary>
        public NovelSPECTScanTOMOAcqActivity.Controls.Other.ViewModels.OtherViewModel ViewModel { get; set; } = new NovelSPECTScanTOMOAcqActivity.Controls.Other.ViewModels.OtherViewModel();

        #region Nest class getter & setter
        /// <summary>
        /// 预设参数类
        /// </summary>
        public class DZoom_list
        {
            /// <summary>
            /// 预设参数名字
            /// </summary>
            public string Name { get; set; }
            /// <summary>
            /// 预设参数ID
            /// </summary>
            public int ID { get; set; }
        }

        /// <summary>
        /// 预设参数类
        /// </summary>
        public class StartingAngle_list
        {
            /// <summary>
            /// 预设参数名字
            /// </summary>
            public string Name { get; set; }
            /// <summary>
            /// 预设参数ID
            /// </summary>
            public int ID { get; set; }
        }


        NovelSPECTAcqDefine.NovelSPECTAcqConfigItem[] ProbeMode;



        #endregion


        #region Ctor
        /// <summary>
        /// 构造函数
        /// </summary>
        public OtherControl(NovelSPECTAcqDefine.NovelScanType scanType)
        {
            // InitializeComponent must run first, because the group elements used below are
            // created from the XAML.
            InitializeComponent();   //初始化参数窗口布局文件

            _ScanType = scanType;

            // All four groups are detached first, because a WPF element can have only one parent.
            // Each name is then unregistered just before that group is wrapped in a titled panel
            // and re-added. The Add order fixes the on-screen order: position, FOV, table height,
            // detector.
            ScanSetting.Children.Remove(this.gpositionSetOther);
            ScanSetting.Children.Remove(this.gfovSet);
            ScanSetting.Children.Remove(this.gtableSet);
            ScanSetting.Children.Remove(this.gdetectorSet);
            ScanSetting.UnregisterName("gpositionSetOther");
            ScanSetting.Children.Add(new NovelUILib.NovelSetScanPanel("位置信息", this.gpositionSetOther));

            ScanSetting.UnregisterName("gfovSet");
            ScanSetting.Children.Add(new NovelUILib.NovelSetScanPanel("FOV设置", this.gfovSet));

            ScanSetting.UnregisterName("gtableSet");
            ScanSetting.Children.Add(new NovelUILib.NovelSetScanPanel("床高度设置", this.gtableSet));

            ScanSetting.UnregisterName("gdetectorSet");
            ScanSetting.Children.Add(new NovelUILib.NovelSetScanPanel("探头设置", this.gdetectorSet));


           

            // Init runs after the layout is rebuilt.
            this.Init();            
        }
        #endregion

        #region 实现INovelSPECTScanParamControl接口
        /// <summary>
        /// 响应参数改变事件
        /// </summary>
        /// <param name="sourceParamControl">事件源</param>
        /// <param name="paramName">参数名称</param>
        /// <param name="paramData">参数值</param>
        public void RespondParamChanged(INovelSPECTScanParamControl sourceParamControl,
            string paramName, object paramData)
        {

        }
        /// <summary>
        /// 获取参数值
        /// </summary>
        /// <param name="paramName">参数名称</param>
        /// <returns>参数值</returns>
        public object GetParamValue(string paramName)
        {
            // Returns null for any paramName.
            return null;
        }
        /// <summary>
        /// 参数改变事件处理
        /// </summary>
        public INovelSPECTScanParamControlEventHandle ParamControlEventHandle { get; set; }

        #endregion
        #region 主要方法
        private void Init()
        {  

            // Builds nine zoom presets in ascending order, from "1" to "5", with IDs 0 to 8, so ID
            // is the zero-based index into the list.
            List<DZoom_list> List_DZoom = new List<DZoom_list>();
            List_DZoom.Add(new DZoom_list()
            {
                Name = "1",
                ID = 0
            });
            List_DZoom.Add(new DZoom_list()
            {
                Name = "1.25",
                ID = 1
            });
            List_DZoom.Add(new DZoom_list()
            {
                Name = "1.5",
                ID = 2
            });
            List_DZoom.Add(new DZoom_list()
            {
                Name = "1.75",
                ID = 3
            });
            List_DZoom.Add(new DZoom_list()
            {
                Name = "2",
                ID = 4
            });
            List_DZoom.Add(new DZoom_list()
            {
                Name = "2.5",
                ID = 5
            });
            List_DZoom.Add(new DZoom_list()
            {
                Name = "3",
                ID = 6
            });
            List_DZoom.Add(new DZoom_list()
            {
                Name = "4",
                ID = 7
            });
            List_DZoom.Add(new DZoom_list()
            {
                Name = "5",
                ID = 8
            });
        }

        #endregion

        /// <summary>
        /// Requires AcqMain to be set, since it is dereferenced without a null check. The table
        /// diagram is pushed first and then the detector diagram from the same view model.
        /// </summary>
        public void OnPositionAction()
        {
            this.positionSetOther.PushTableImageValue(AcqMain);
            this.positionSetOther.PushDetImageValue(AcqMain.AcqPositionModel);
        }

        #region 实现接口

        /// <summary>
        /// 参数控制名称
        /// </summary>
        public string ParamControlName
        {
            get
            {
                return "更多位置参数";
            }
        }


        /// <summary>
        /// 参数控制ID
        /// </summary>
        public string ParamControlID
        {
            get
            {
                return "AcquireOtherParam";
            }
        }

        #endregion

        private void TextBox_CustomTableHeight_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)   //文本框定制的床高
        {

        }

        private void ScanSetting_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Loaded can fire while the panel is not visible; the button is changed only when
            // ScanSetting is actually shown.
            if (!this.ScanSetting.IsVisible)
                return;

            // Hidden keeps the button's layout space, unlike the Collapsed used elsewhere. AcqMain
            // must be non-null here.
            AcqMain.AcqPositionModel.BtnShowMore = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// SourceUpdated fires after the binding writes the table height back to its source, so the
        /// command sees the new value; the call is skipped while AcqMain is null.
        /// </summary>
        private void TableHeight_SourceUpdated(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            AcqMain?.IsUseTableHeightChanged.Execute(null);
        }
    }
}
