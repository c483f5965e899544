/*
 * Holds whole-body field-of-view settings (count, overlap, scan direction and total range) and
 * copies the first three to and from a NovelTomoScanStopCriteria. The direction is kept as an int
 * so the view can bind it, and it is cast to or from the ScanDirection enum at the copy points.
 */
using System;
using System.Collections.ObjectModel;
using NovelSPECTAcqParamControl.MainParamCtrls.Models;
using NovelSPECTAcqParamControl.MainParamCtrls.ViewModels;
using NovelSPECTAcqDefine;


namespace NovelSPECTScanTOMOAcqActivity.Controls.Other.Models
{
    public class AcqFOVSetModel:BaseViewModel
    {
        /// <summary>
        /// A private position model whose BedNumber follows FovNum on every set; nothing else here
        /// reads it.
        /// </summary>
        AcqPositionModel PositionModel = new AcqPositionModel();
        #region 成员属性
        private int fovNum=1;
        public int FovNum
        {
            get { return fovNum; }
            // Chained assignment: the value goes to the field first and then to BedNumber.
            set { PositionModel.BedNumber = fovNum = value; OnPropertyChanged("FovNum"); } 
        }
        private float fovOverLap=0;
        public float FovOverLap
        {
            get { return fovOverLap; }
            set { fovOverLap = value; OnPropertyChanged("FovOverLap");  }
        }
        private int acqScanDirection = (int)NovelScanLocationParam.ScanDirection.TableIn;
        public int AcqScanDirection
        {
            get { return acqScanDirection; }
            set { acqScanDirection = value; OnPropertyChanged("AcqScanDirection"); }
        }
        /// <summary>
        /// Defaults to 40 and is carried by neither GetParams nor SetParams.
        /// </summary>
        private float acqTotalRange=40f;
        public float AcqTotalRange
        {
            get { return acqTotalRange; }
            set { acqTotalRange = value; OnPropertyChanged("AcqTotalRange"); }
        }
        private ObservableCollection<NovelSPECTAcqConfigItem> acqScanDirectionDataSource;

        public ObservableCollection<NovelSPECTAcqConfigItem> AcqScanDirectionDataSource
        {
            get { return acqScanDirectionDataSource; }
            // Unlike the other properties, this setter raises no PropertyChanged.
            set { acqScanDirectionDataSource = value; }
        }
        public bool GetParams(ref NovelTomoScanStopCriteria novelTomoScanStopCriteria)
        {
            bool bRet = true;
            novelTomoScanStopCriteria.nNumberOfFOV_WB = this.FovNum;
            // The float overlap is truncated, so 2.9 pixels is written as 2.
            novelTomoScanStopCriteria.nOverlapPixels4FOVs = (int)this.FovOverLap;
            novelTomoScanStopCriteria.strScanDirection = (NovelScanLocationParam.ScanDirection)this.AcqScanDirection;
            return bRet;
        }
        public bool SetParams(NovelTomoScanStopCriteria novelTomoScanStopCriteria)
        {
            bool bRet = true;
            this.FovNum = novelTomoScanStopCriteria.nNumberOfFOV_WB;
            this.FovOverLap = novelTomoScanStopCriteria.nOverlapPixels4FOVs;
            this.AcqScanDirection = Convert.ToInt32(novelTomoScanStopCriteria.strScanDirection);
            return bRet;
        }
        #endregion

    }
}
