/*
 * Code-behind for a WPF user control that edits acquisition stop conditions. It reports a fixed
 * display name and ID to the scan-parameter framework. Each combo-box selection change or binding
 * source update is forwarded to a command on the AcqMainCtrlViewModel found in DataContext. The
 * control keeps no parameter state of its own: notifications are ignored and value queries yield
 * null, so all logic sits in the view model.
 */
using System.Windows;
using System.Windows.Controls;
using NovelSPECTScanGeneralControl;

namespace NovelSPECTAcqParamControl.MainParamCtrls
{
    /// <summary>
    /// AcqStopConditionTG.xaml 的交互逻辑
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class AcqStopConditionTG : UserControl, INovelSPECTScanParamControl
    {
        #region 构造函数
        public AcqStopConditionTG()
        {
            InitializeComponent();
        }
        #endregion

        #region INovelSPECTScanParamControl 成员
        public string ParamControlName
        {
            get { return "停止条件"; }
        }

        public string ParamControlID
        {
            get { return "AcqStopConditionTG"; }
        }

        /// <summary>
        /// Left empty, so changes announced by other parameter controls have no effect here.
        /// </summary>
        public void RespondParamChanged(INovelSPECTScanParamControl sourceParamControl, string paramName, object paramData)
        {

        }

        /// <summary>
        /// Returns null for every paramName, whatever is asked.
        /// </summary>
        public object GetParamValue(string paramName)
        {
            return null;
        }

        /// <summary>
        /// Assigned by the host; nothing in this class reads it.
        /// </summary>
        public  INovelSPECTScanParamControlEventHandle ParamControlEventHandle
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// The null-conditional call means no command runs while DataContext is not an
        /// AcqMainCtrlViewModel, for example before it is set.
        /// </summary>
        private void TotalAngles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            (DataContext as ViewModels.AcqMainCtrlViewModel)?.TotalAnglesSelectionChanged.Execute(null);
        }

        private void RotationOrientation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            (DataContext as ViewModels.AcqMainCtrlViewModel)?.RotationOrientationTypeChanged.Execute(null);
        }

        private void DateUnit_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            (DataContext as ViewModels.AcqMainCtrlViewModel)?.DateUnitSelectionChanged.Execute(null);
        }

        /// <summary>
        /// SourceUpdated is raised only after the binding has written the new value to the source,
        /// so the command sees the updated time.
        /// </summary>
        private void TimePerAngle_SourceUpdated(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            (DataContext as ViewModels.AcqMainCtrlViewModel)?.InputStopTimeCommand.Execute(null);
        }

        /// <summary>
        /// A change to the rotation count runs the scan-type command, not a rotation-specific one.
        /// </summary>
        private void Rotations_SourceUpdated(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            (DataContext as ViewModels.AcqMainCtrlViewModel)?.ScanTypeChanged.Execute(null);
        }
    }
}
