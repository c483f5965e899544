/*
 * A WPF user control that shows the progress of an MPH calibration acquisition through the
 * INovelSPECTScanParamControl interface. The constructor moves two XAML panels into titled
 * NovelSetScanPanel wrappers and then seeds one placeholder row in each drug collection. While
 * acquiring, SetCurrentAcqItem moves one of three crosshair pairs to the grid cell being acquired.
 * SetCalibScanItemInfo and SetCalibScanPos push frame, angle and mechanical position text through
 * the Dispatcher, so they can be called from any thread. The parameter exchange members read no
 * data from the control.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using NovelSPECTScanGeneralControl;
using NovelSPECTAcqDefine;
using NovelSCRC;
using NovelLogManagement;
using System.Windows.Threading;
using NovelUILib;

namespace NovelSPECTAcqParamControl
{
    /// <summary>
    /// ScanMPHCalibrationControl.xaml 的交互逻辑
    /// </summary>
    public partial class ScanMPHCalibrationControl : UserControl, INovelSPECTScanParamControl
    {
        /// <summary>
        /// The constructor argument overwrites this default. Here it is used only in the error log
        /// messages.
        /// </summary>
        private NovelScanType _ScanType = NovelScanType.NovelSPECTMPHCalibrationScan;

        /// <summary>
        /// InitUI fills this and the list below with one placeholder row each.
        /// </summary>
        private RadiopharMaceuticalCollection m_radiopharMaceuticalCollection = new RadiopharMaceuticalCollection();
        private InterventionDrugCollection m_interventionDrugCollection = new InterventionDrugCollection();
        /// <summary>
        /// This instance is what GetNovelGeneralScanParam returns. SetParams and GetParams leave it
        /// untouched.
        /// </summary>
        private NovelGeneralScanParam _novelGeneralScanParam = new NovelGeneralScanParam();

        private string _operatorName = null;

        private string _description = null;

        public ScanMPHCalibrationControl(NovelScanType ScanType)
        {
            InitializeComponent();
            _ScanType = ScanType;

            // A WPF element can have only one logical parent. These panels must therefore leave
            // ScanSetting before NovelSetScanPanel can hold them, or adding them again would
            // throw.
            this.ScanSetting.Children.Remove(currentAcq_wp);
            this.ScanSetting.Children.Remove(axisPosition_wp);

            // UnregisterName throws if the name is not registered in that scope, so this depends
            // on the XAML names matching these strings.
            this.ScanSetting.UnregisterName("currentAcq_wp");
            this.ScanSetting.UnregisterName("axisPosition_wp");

            // Children.Add appends, so the two wrapped panels end up after any children still left
            // in ScanSetting, in this order.
            this.ScanSetting.Children.Add(new NovelSetScanPanel("当前正在采集", currentAcq_wp));

            this.ScanSetting.Children.Add(new NovelSetScanPanel("采集时刻轴位置", axisPosition_wp));

            InitUI();
        }

        /// <summary>
        /// Change notices from other parameter controls are ignored.
        /// </summary>
        public void RespondParamChanged(INovelSPECTScanParamControl sourceParamControl, string paramName, object paramData)
        {
        }

        /// <summary>
        /// Returns null for every parameter name.
        /// </summary>
        public object GetParamValue(string paramName)
        {
            return null;
        }

        public INovelSPECTScanParamControlEventHandle ParamControlEventHandle
        {
            get;
            set;
        }

        /// <summary>
        /// The setter replaces the instance outright, and GetNovelGeneralScanParam then returns the
        /// new one.
        /// </summary>
        public NovelGeneralScanParam m_NovelGeneralScanParam
        {
            get { return _novelGeneralScanParam; }
            set { _novelGeneralScanParam = value; }
        }

        public NovelGeneralScanParam GetNovelGeneralScanParam()
        {
            return m_NovelGeneralScanParam;
        }

        public string m_operatorName
        {
            get { return _operatorName; }
            set { _operatorName = value; }
        }

        public string m_Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string ParamControlName
        {
            get
            {
                return "MPH标定采集显示";
            }
        }

        public string ParamControlID
        {
            get
            {
                return "AcquireAdvanceParam";
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void InitUI()
        {
            RadiopharMaceuticalItem radiopharMaceuticalItem = new RadiopharMaceuticalItem();
            radiopharMaceuticalItem.RadiopharMaceuticalName = "Tc-99m";
            m_radiopharMaceuticalCollection.Add(radiopharMaceuticalItem);

            InterventionDrugItem interventionDrugItem = new InterventionDrugItem();
            interventionDrugItem.InterventionDrugName = "InterventionDrug";
            m_interventionDrugCollection.Add(interventionDrugItem); 
        }

        public void SetParams(NovelGeneralScanParam novelGeneralScanParam)
        {
            try
            {
                if (novelGeneralScanParam != null)
                {

                }
            }
            catch (Exception ex)
            {
                NovelLog.WriteLog(Log4NetLevel.Error, "NovelMedicalStation", "NovelSPECTAcqParamControl", "Advance param control set param failed, type: {0}, error: {1}", _ScanType.ToString(), ex.Message);
            }
        }

        /// <summary>
        /// Returns true on every path, also after an exception has been logged.
        /// </summary>
        public bool GetParams(ref NovelGeneralScanParam novelGeneralScanParam)
        {
            bool ret = true;
            try
            {
                if (novelGeneralScanParam != null)
                {

                }
            }
            catch (Exception ex)
            {
                NovelLog.WriteLog(Log4NetLevel.Error, "NovelMedicalStation", "NovelSPECTAcqParamControl", "Advance param control get param failed, type: {0}, error: {1}", _ScanType.ToString(), ex.Message);
            }

            return ret;
        }

        /// <summary>
        /// calibrationNum values 0 to 2 choose one of three horizontal and vertical path pairs. The
        /// other two pairs are hidden, so only one crosshair shows. The H path moves to the given
        /// row and the V path to the given column. For example, (1, 3, 5) shows calibration1 with H
        /// on row 3 and V on column 5. Any other number changes nothing. This method does not go
        /// through the Dispatcher, so it must be called on the UI thread.
        /// </summary>
        public void SetCurrentAcqItem(int calibrationNum, int row, int column)
        {
            switch (calibrationNum)
            {
                case 0:
                    {
                        // Hidden keeps each path's layout space, so the grid does not reflow when
                        // the crosshair switches to another calibration.
                        calibration1_H_path.Visibility = Visibility.Hidden;
                        calibration1_V_path.Visibility = Visibility.Hidden;
                        calibration2_H_path.Visibility = Visibility.Hidden;
                        calibration2_V_path.Visibility = Visibility.Hidden;
                        calibration0_H_path.Visibility = Visibility.Visible;
                        calibration0_V_path.Visibility = Visibility.Visible;

                        Grid.SetRow(calibration0_H_path, row);
                        Grid.SetColumn(calibration0_V_path, column);
                    }
                    break;
                case 1:
                    {
                        calibration0_H_path.Visibility = Visibility.Hidden;
                        calibration0_V_path.Visibility = Visibility.Hidden;
                        calibration2_H_path.Visibility = Visibility.Hidden;
                        calibration2_V_path.Visibility = Visibility.Hidden;
                        calibration1_H_path.Visibility = Visibility.Visible;
                        calibration1_V_path.Visibility = Visibility.Visible;

                        Grid.SetRow(calibration1_H_path, row);
                        Grid.SetColumn(calibration1_V_path, column);
                    }
                    break;
                case 2:
                    {
                        calibration0_H_path.Visibility = Visibility.Hidden;
                        calibration0_V_path.Visibility = Visibility.Hidden;
                        calibration1_H_path.Visibility = Visibility.Hidden;
                        calibration1_V_path.Visibility = Visibility.Hidden;
                        calibration2_H_path.Visibility = Visibility.Visible;
                        calibration2_V_path.Visibility = Visibility.Visible;

                        Grid.SetRow(calibration2_H_path, row);
                        Grid.SetColumn(calibration2_V_path, column);
                    }
                    break;
                default:
                    break;
            }
        }

        //设置当前采集
        public void SetCalibScanItemInfo(int iAngleCount, int iAngleIndex, int iFrameCount, int iFrameIndex)
        {
            // Invoke blocks the calling thread until the UI thread has applied the update, which
            // lets an acquisition thread call this safely. Counts and indexes are shown exactly as
            // passed, with no shift from zero-based to one-based.
            this.Dispatcher.Invoke(new Action(() =>
            {
                tbx_FrameCount.Text = iFrameCount.ToString();
                tbx_FrameIndex.Text = iFrameIndex.ToString();
                tbx_AngleCount.Text = iAngleCount.ToString();
                tbx_AngleIndex.Text = iAngleIndex.ToString();
            }));
        }

        //设置机械位置
        public void SetCalibScanPos(string GantryPos,
                                    string X1Pos,
                                    string Y1Pos,
                                    string A1Pos,
                                    string X2Pos,
                                    string Y2Pos,
                                    string A2Pos,
                                    string TableUpperPos,
                                    string TableUnderPos,
                                    string TableHeight)
        {
            // Positions arrive already formatted as strings and are copied into their text boxes
            // unchanged, on the UI thread.
            this.Dispatcher.Invoke(new Action(() =>
            {
                tbx_GantryPos.Text = GantryPos;
                tbx_X1Pos.Text = X1Pos;
                tbx_Y1Pos.Text = Y1Pos;
                tbx_A1Pos.Text = A1Pos;
                tbx_X2Pos.Text = X2Pos;
                tbx_Y2Pos.Text = Y2Pos;
                tbx_A2Pos.Text = A2Pos;
                tbx_TableUpperPos.Text = TableUpperPos;
                tbx_TableUnderPos.Text = TableUnderPos;
                tbx_TableHeight.Text = TableHeight;
            }));
        }
    }
}
