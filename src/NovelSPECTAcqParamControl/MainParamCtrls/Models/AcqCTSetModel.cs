/*
 * Holds the CT options of an acquisition panel as bindable properties and copies them to and from
 * the tomo and gated tomo stop criteria. SetParams loads the CT enable flag and the NM scout flag
 * from a criteria object, and GetParams writes them back. Both keep CTLocationModel the opposite
 * of NMLocationModel. Every setter raises PropertyChanged with its own name, so views bound to
 * these properties refresh on each load.
 */
using NovelSPECTAcqDefine;
using NovelSPECTAcqParamControl.MainParamCtrls.ViewModels;
using NovelSPECTScanGeneralControl;
using System.Windows;
using System.Windows.Controls;

namespace NovelSPECTAcqParamControl.MainParamCtrls.Models
{
    public class AcqCTSetModel: BaseViewModel
    {
        private NovelSPECTScanWidget novelSPECTScanWidget;

        private Visibility cTSetVisibility;
        private bool cTEnable;
        private string cTActivityName;

        /// <summary>
        /// CTLocationModel and NMLocationModel act as a pair of exclusive choices: every method
        /// below that writes one of them derives the other as its negation.
        /// </summary>
        private bool cTLocationModel;//[CT拍摄模式]
        private bool nMLocationModel;//[PB预览模式]

        /// <summary>
        /// CT设置可见性
        /// </summary>
        public Visibility CTSetVisibility
        {
            get => cTSetVisibility;
            set
            {
                cTSetVisibility = value;
                // The string passed to OnPropertyChanged must match the property name exactly, or
                // bound views keep showing the old value without any error.
                OnPropertyChanged("CTSetVisibility");
            }
        }

        /// <summary>
        /// CT采集使能
        /// </summary>
        public bool CTEnable
        {
            get => cTEnable;
            set
            {
                cTEnable = value;
                OnPropertyChanged("CTEnable");
            }
        }
        /// <summary>
        /// CT程控名称
        /// </summary>
        public string CTActivityName
        {
            get => cTActivityName;
            set
            {
                cTActivityName = value;
                OnPropertyChanged("CTActivityName");
            }
        }

        /// <summary>
        /// CT拍摄模式
        /// </summary>
        public bool CTLocationModel
        {
            set
            {
                cTLocationModel = value;
                OnPropertyChanged("CTLocationModel");
            }
            get => cTLocationModel;

        }
        /// <summary>
        /// PB预览模式
        /// </summary>
        public bool NMLocationModel
        {
            set
            {
                nMLocationModel = value;
                OnPropertyChanged("NMLocationModel");
            }
            get => nMLocationModel;
        }
        /// <summary>
        /// 获取CT设置参数
        /// </summary>
        public bool GetParams(ref NovelTomoScanStopCriteria scanStopCriteria)
        {
            // Only two values leave this model, the CT enable flag and the NM scout flag;
            // CTSetVisibility and CTActivityName are not written to the criteria.
            scanStopCriteria.bEnableCT = this.CTEnable; //CT开关
            // NMLocationModel is treated as the source: CTLocationModel is recomputed from it
            // before export. For example, NMLocationModel true gives CTLocationModel false and
            // bEnableScoutByNM true. This also raises a CTLocationModel change.
            this.CTLocationModel = !this.NMLocationModel;
            scanStopCriteria.bEnableScoutByNM = this.NMLocationModel;
            // There is no failing path, so the result is always true.
            return true;
        }
        /// <summary>
        /// 获取CT设置参数
        /// </summary>
        public bool GetParams(ref NovelGatedTomoScanStopCriteria gatedTomoScanStopCriteria)
        {
            // Same mapping as the tomo overload, applied to the gated criteria type.
            gatedTomoScanStopCriteria.bEnableCT = this.CTEnable; //CT开关
            this.CTLocationModel = !this.NMLocationModel;
            gatedTomoScanStopCriteria.bEnableScoutByNM = this.NMLocationModel;
            return true;
        }
        /// <summary>
        /// 设置CT设置参数
        /// </summary>
        /// <param name="scanStopCriteria"></param>
        /// <returns></returns>
        public bool SetParams(NovelTomoScanStopCriteria scanStopCriteria)
        {
            // Both flags are copied as loaded; the two location modes stay opposite.
            this.CTEnable = scanStopCriteria.bEnableCT;
            this.NMLocationModel = scanStopCriteria.bEnableScoutByNM;
            this.CTLocationModel = !scanStopCriteria.bEnableScoutByNM;

            return true;
        }
        /// <summary>
        /// 设置CT设置参数
        /// </summary>
        /// <param name="gatedTomoScanStopCriteria"></param>
        /// <returns></returns>
        public bool SetParams(NovelGatedTomoScanStopCriteria gatedTomoScanStopCriteria)
        {
            // Mirror of the tomo SetParams: bEnableScoutByNM false selects the CT mode, so
            // CTLocationModel becomes true and NMLocationModel false.
            this.CTEnable = gatedTomoScanStopCriteria.bEnableCT;
            this.NMLocationModel = gatedTomoScanStopCriteria.bEnableScoutByNM;
            this.CTLocationModel = !gatedTomoScanStopCriteria.bEnableScoutByNM;
            return true;
        }

        public void SetNovelSPECTScanWidget(NovelSPECTScanWidget novelScanWidget)
        {
            this.novelSPECTScanWidget = novelScanWidget;
        }
    }
}
