/*
 * WPF code-behind for the main acquisition parameter control. It regroups its XAML sections into
 * titled panels and builds the AcqMainCtrlViewModel that becomes its DataContext. It then maps
 * named parameter changes from other controls onto that view model. Changes to FOV and the
 * extender recalculate table positions, and the view model calls back into OnPostionAction so the
 * embedded position control redraws its table diagram. SetNovelSPECTScanWidget must be called
 * before the position control's "more" button can change pages.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using NovelSPECTScanGeneralControl;
using NovelLogManagement;

namespace NovelSPECTAcqParamControl.MainParamCtrls
{
    /// <summary>
    /// AcqMainCtrl.xaml 的交互逻辑
    /// </summary>
    public partial class AcqMainCtrl : UserControl, INovelSPECTScanParamControl
    {
        public ViewModels.AcqMainCtrlViewModel AcqMain { get; set; }

        /// <summary>
        /// Set once in the constructor and later used to look up patient positions for the current
        /// scan type.
        /// </summary>
        private NovelSPECTAcqDefine.NovelScanType _ScanType = NovelSPECTAcqDefine.NovelScanType.Scout_Topogram;

        public AcqMainCtrl(NovelSPECTAcqDefine.NovelScanType scanType)
        {
            this.InitializeComponent();


            // Each section is detached from ScanSetting and its name unregistered before it is
            // re-added inside a NovelSetScanPanel, because a WPF element can have only one parent
            // at a time.
            ScanSetting.Children.Remove(this.PostionInfo);
            ScanSetting.Children.Remove(this.ImageAndEngCorSetting);
            ScanSetting.Children.Remove(this.EnergyCorrectSet);
            ScanSetting.Children.Remove(this.StopInfo);
            ScanSetting.UnregisterName("PostionInfo");
            ScanSetting.UnregisterName("ImageAndEngCorSetting");
            ScanSetting.UnregisterName("EnergyCorrectSet");
            ScanSetting.UnregisterName("StopInfo");

            // CTSet and ImageSet are detached from their grid so they can be wrapped in titled
            // panels, and the grid itself is then re-added to ScanSetting without a wrapper.
            ImageAndEngCorSetting.Children.Remove(CTSet);
            ImageAndEngCorSetting.Children.Remove(ImageSet);

            // Order of the Add calls sets the on-screen order: position, the CT and image grid,
            // energy and correction, then stop conditions.
            ScanSetting.Children.Add(new NovelUILib.NovelSetScanPanel("位置信息", this.PostionInfo));

            ImageAndEngCorSetting.Children.Add(new NovelUILib.NovelSetScanPanel("复合扫描设置", this.CTSet));

            ImageAndEngCorSetting.Children.Add(new NovelUILib.NovelSetScanPanel("图像设置", this.ImageSet));
            ScanSetting.Children.Add(ImageAndEngCorSetting);

            ScanSetting.Children.Add(new NovelUILib.NovelSetScanPanel("能量和校正信息", this.EnergyCorrectSet));

            ScanSetting.Children.Add(new NovelUILib.NovelSetScanPanel("停止条件", this.StopInfo));




            _ScanType = scanType;
            // AcqMain has no initializer, so in the constructor this check always creates a fresh
            // view model.
            if (AcqMain == null)
            {
                AcqMain = new ViewModels.AcqMainCtrlViewModel();
            }

            // The control always starts in FullRing detector mode and switches only when a
            // "DetectorMode" change arrives later.
            AcqMain.SetScanType(scanType, NovelSPECTAcqDefine.NovelScanLocationParam.GantryDetectorMode.FullRing);
            // Registers the redraw callback before the DataContext is set, so the view model can
            // ask the position control to refresh its table diagram.
            AcqMain.OnPositionAction(this.OnPostionAction);

            this.DataContext = AcqMain;
        }

        /// <summary>
        /// Copies overlap, start position, bed count and scan direction from the view model into
        /// the side-view diagram.
        /// </summary>
        private void OnPostionAction()
        {
            this.PositionControl.PushTableImageValue(AcqMain);
        }

        /// <summary>
        /// 参数控制名称
        /// </summary>
        public string ParamControlName
        {
            get
            {
                return "关键参数";
            }
        }


        /// <summary>
        /// 参数控制ID
        /// </summary>
        public string ParamControlID
        {
            get
            {
                return "AcquireMainParam";
            }
        }
        /// <summary>
        /// 响应参数改变事件
        /// </summary>
        /// <param name="sourceParamControl">事件源</param>
        /// <param name="paramName">参数名称</param>
        /// <param name="paramData">参数值</param>
        public void RespondParamChanged(INovelSPECTScanParamControl sourceParamControl, string paramName, object paramData)
        {
            // Any failed cast or conversion is logged in the catch below and is not rethrown. A
            // value already assigned stays in place, and the recalculation that would follow it
            // does not run.
            try
            {
                switch (paramName)
                {
                    case "TableHeight":
                        // An empty string is ignored. A null paramData makes ToString throw, and
                        // that exception ends in the catch.
                        if (!string.IsNullOrEmpty(paramData.ToString()))
                        {
                            AcqMain.AcqPositionModel.TableHeight = Convert.ToDouble(paramData);
                        }
                        break;
                    case "DetectorMode":
                        // A direct unboxing cast: paramData must be a boxed GantryDetectorMode, or
                        // an InvalidCastException is logged.
                        NovelSPECTAcqDefine.NovelScanLocationParam.GantryDetectorMode detectorMode = (NovelSPECTAcqDefine.NovelScanLocationParam.GantryDetectorMode)paramData;

                        System.Collections.ObjectModel.ObservableCollection<NovelSPECTAcqDefine.NovelSPECTAcqConfigItem> patientPositionsDataSource = new System.Collections.ObjectModel.ObservableCollection<NovelSPECTAcqDefine.NovelSPECTAcqConfigItem>();
                        // Positions are looked up for the scan type given at construction and the
                        // new detector mode. The bound collection is replaced as a whole and is
                        // not edited in place.
                        NovelSPECTAcqDefine.NovelSPECTAcqConfigItem[] patientPositions = NovelSPECTAcqDefine.NovelSPECTAcqConfig.Instance.GetPatientPositions(this._ScanType, detectorMode);
                        foreach (var item in patientPositions)
                        {
                            patientPositionsDataSource.Add(item);
                        }
                        AcqMain.AcqPositionModel.PatientPositionsDataSource = patientPositionsDataSource;
                        break;
                    case "ScanDirection":
                        if (!string.IsNullOrEmpty(paramData.ToString()))
                        {
                            AcqMain.AcqFOVSet.AcqScanDirection = Convert.ToInt32(paramData);
                            // The FOV cases ("ScanDirection", "BedNumber", "OverlappingRange") and
                            // the extender case store the new value first and then recalculate
                            // table positions, so the recalculation sees the updated value.
                            AcqMain.OnCalcTablePositionCommand();
                        }
                        break;
                    case "BedNumber":
                        if (!string.IsNullOrEmpty(paramData.ToString()))
                        {
                            AcqMain.AcqFOVSet.FovNum = Convert.ToInt32(paramData);
                            AcqMain.OnCalcTablePositionCommand();
                        }
                        break;
                    case "OverlappingRange":
                        if (!string.IsNullOrEmpty(paramData.ToString()))
                        {
                            AcqMain.AcqFOVSet.FovOverLap = Convert.ToInt32(paramData);
                            AcqMain.OnCalcTablePositionCommand();
                        }
                        break;

                    case "bScanOnExtender":
                        if (!string.IsNullOrEmpty(paramData.ToString()))
                        {
                            // Convert.ToBoolean on a string accepts only "True" or "False" in any
                            // letter case; a value such as "1" throws a FormatException, which is
                            // logged.
                            AcqMain.AcqPositionModel.IsScanOnExtenderEnable = Convert.ToBoolean(paramData);
                            AcqMain.OnCalcTablePositionCommand();
                        }
                        break;
                    case "ScanPart":
                         if (!string.IsNullOrEmpty(paramData.ToString()))
                        {
                            AcqMain.AcqPositionModel.ScanPart = Convert.ToString(paramData);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged; the stack trace and paramName are not.
                NovelLog.WriteLog(Log4NetLevel.Error, "NovelMedicalStation", "RespondParamChanged", "RespondParamChanged catch ex, error: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Passes the same widget to both the position control and the view model. AcqMain is
        /// created in the constructor, so it is non-null here.
        /// </summary>
        public void SetNovelSPECTScanWidget(NovelSPECTScanWidget scanWidget)
        {
            PositionControl.SetNovelSPECTScanWidget(scanWidget);
            AcqMain.SetNovelSPECTScanWidget(scanWidget);
        }

        /// <summary>
        /// 获取参数值
        /// </summary>
        /// <param name="paramName">参数名称</param>
        /// <returns>参数值</returns>
        public object GetParamValue(string paramName)
        {
            return null;
        }

        /// <summary>
        /// 参数改变事件处理
        /// </summary>
        public INovelSPECTScanParamControlEventHandle ParamControlEventHandle { get; set; }

        private void ScanSetting_Loaded(object sender, RoutedEventArgs e)
        {           
            System.Console.WriteLine("Loaded!");
            // Shows the "more position parameters" button again each time the section is loaded.
            AcqMain.AcqPositionModel.BtnShowMore = Visibility.Visible;
        }
    }
}
