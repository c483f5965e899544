/*
 * Holds a set of Visibility values, one per section of the main acquisition parameter view: heart
 * rate, five stop condition panels, CT settings, continuous or dynamic mode, and start angle. It
 * has no logic of its own. The code that owns it sets these properties, and each setter raises
 * PropertyChanged so that bound elements show or hide.
 */
using System.Windows;
using System.Windows.Controls;
using NovelSPECTAcqDefine;
using NovelSPECTAcqParamControl.MainParamCtrls.ViewModels;
using NovelSPECTScanGeneralControl;

namespace NovelSPECTAcqParamControl.MainParamCtrls.Models
{
    /// <summary>
    /// 采集主参数控制－模型
    /// </summary>
    public class AcqMainCtrlModel : BaseViewModel
    {
        #region 字段

        /// <summary>
        /// Visibility fields start as Visibility.Visible, the enum's zero value, so every section
        /// shows until a caller sets it otherwise.
        /// </summary>
        private Visibility heartVisibility;

        /// <summary>
        /// The stop condition flags are independent; nothing here enforces that only one stop
        /// condition panel is visible at a time.
        /// </summary>
        private Visibility stopConditionGeneralVisibility;
        private Visibility stopConditionTDVisibility;
        private Visibility stopConditionTGVisibility;
        private Visibility stopConditionWholeVisibility;

        private Visibility cTSetVisibility;
        private Visibility isAcqContinousOrDynamicVisibility;
        private Visibility isStartingAngle;

        private Visibility stopConditionBeatsVisibility;
        #endregion


        #region 属性

        /// <summary>
        /// The constructor takes no arguments and sets nothing, leaving every field at its default.
        /// </summary>
        public AcqMainCtrlModel()
        {
        }
        /// <summary>
        /// Png计数参数窗体可见性
        /// </summary>
        public Visibility StopConditionGeneralVisibility
        {
            get => stopConditionGeneralVisibility;
            set
            {
                stopConditionGeneralVisibility = value;
                // The name string must match the property name exactly; a mismatch leaves bindings
                // on the old value without any error.
                OnPropertyChanged("StopConditionGeneralVisibility");
            }
        }
        /// <summary>
        /// SPECT计数参数窗体可见性
        /// </summary>
        public Visibility StopConditionTDVisibility
        {
            get => stopConditionTDVisibility;
            set
            {
                stopConditionTDVisibility = value;
                OnPropertyChanged("StopConditionTDVisibility");
            }
        }
        /// <summary>
        /// SPECT角度参数窗体可见性
        /// </summary>
        public Visibility StopConditionTGVisibility
        {
            get => stopConditionTGVisibility;
            set
            {
                stopConditionTGVisibility = value;
                OnPropertyChanged("StopConditionTGVisibility");
            }
        }
        /// <summary>
        /// Like the other setters, this one does not compare the new value with the old, so
        /// assigning the same value still raises PropertyChanged.
        /// </summary>
        public Visibility StopConditionBeatsVisibility
        {
            get => stopConditionBeatsVisibility;
            set
            {
                stopConditionBeatsVisibility = value;
                OnPropertyChanged("StopConditionBeatsVisibility");
            }
        }

        public Visibility StopConditionWholeVisibility
        {
            get => stopConditionWholeVisibility;
            set
            {
                stopConditionWholeVisibility = value;
                OnPropertyChanged("StopConditionWholeVisibility");
            }
        }

        /// <summary>
        /// CT设置窗体可见性
        /// </summary>
        public Visibility CTSetVisibility
        {
            get => cTSetVisibility;
            set
            {
                cTSetVisibility = value;
                OnPropertyChanged("CTSetVisibility");
            }
        }

        //心率可见性
        public Visibility HeartVisibility
        {
            get => heartVisibility;
            set
            {
                heartVisibility = value;
                OnPropertyChanged("HeartVisibility");
            }
        }

        /// <summary>
        /// 动态连续模式
        /// </summary>
        public Visibility IsAcqContinousOrDynamicVisibility
        {
            set
            {
                isAcqContinousOrDynamicVisibility = value;
                OnPropertyChanged("IsAcqContinousOrDynamicVisibility");
            }
            get { return isAcqContinousOrDynamicVisibility; }
        }
        /// <summary>
        /// 开始角度可见性
        /// </summary>
        public Visibility IsStartingAngle
        {
            set
            {
                isStartingAngle = value;
                OnPropertyChanged("IsStartingAngle");
            }
            get { return isStartingAngle; }
        }
        #endregion
    }
}
