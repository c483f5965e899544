/*
 * Two bindable detector flags, each raising PropertyChanged under its own name; the empty
 * constructor leaves both false. No method here copies them into acquisition parameters.
 */
using System.Security.Cryptography;
using NovelSPECTAcqParamControl.MainParamCtrls.ViewModels;


namespace NovelSPECTScanTOMOAcqActivity.Controls.Other.Models
{
    public class AcqOtherDetectorSetModel:BaseViewModel
    {
        #region 成员属性
        private bool detector1;
        public bool Detector1
        {
            get { return detector1; }
            set { detector1 = value; OnPropertyChanged("Detector1"); }
        }
        private bool detector2;
        public bool Detector2 {
            get { return detector2; }
            set { detector2 = value; OnPropertyChanged("Detector2");}
        }

        #endregion

        public AcqOtherDetectorSetModel()
        {
	    }

    }
}
