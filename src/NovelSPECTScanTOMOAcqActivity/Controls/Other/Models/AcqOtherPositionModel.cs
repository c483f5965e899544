/*
 * Holds positioning settings as plain bindable properties: a gantry detector mode, a start angle,
 * a scan area text, two flags and eight double values in two numbered groups. Each setter stores
 * its value and raises PropertyChanged with the property's name. Nothing here validates ranges or
 * keeps the values consistent with each other, and no method here copies them to or from an
 * acquisition structure.
 */
using NovelSPECTAcqDefine;
using NovelSPECTAcqParamControl.MainParamCtrls.ViewModels;
using System.Security.Cryptography;


namespace NovelSPECTScanTOMOAcqActivity.Controls.Other.Models
{
    public class AcqOtherPositionModel : BaseViewModel
    {
       
        #region 成员属性
        /// <summary>
        /// Uses the GantryDetectorMode enum nested in NovelScanLocationParam, so it starts at that
        /// enum's zero value.
        /// </summary>
        private NovelScanLocationParam.GantryDetectorMode detectorMode;
        public NovelScanLocationParam.GantryDetectorMode DetectorMode
        {
            get { return detectorMode; }
            set { detectorMode = value; OnPropertyChanged("DetectorMode"); }
        }
        /// <summary>
        /// An int starting at 0, so it cannot hold a fractional angle; bound text such as "12.5"
        /// will not convert.
        /// </summary>
        private int startAngel;
        public int StartAngel
        {
            get { return startAngel; }
            set { startAngel = value; OnPropertyChanged("StartAngel"); }
        }
        /// <summary>
        /// Free text; no set of allowed values is enforced here.
        /// </summary>
        private string scanArea;
        public string ScanArea
        {
            get { return scanArea; }
            set { scanArea = value; OnPropertyChanged("ScanArea"); }
        }
        private bool isContourTracing;
        public bool IsContourTracing
        {
            get { return isContourTracing; }
            set { isContourTracing = value; OnPropertyChanged("IsContourTracing"); }
        }

        private bool isExtensionPlate;
        public bool IsExtensionPlate
        {
            get { return isExtensionPlate; }
            set { isExtensionPlate = value; OnPropertyChanged("IsExtensionPlate"); }
        }
        /// <summary>
        /// R1 through A2 are doubles with no coupling between them: changing one never updates
        /// another.
        /// </summary>
        private double r1;
        public double R1
        {
            get { return r1; }
            set {
                r1 = value;
                OnPropertyChanged("R1");
            }
        }
        private double x1;
        public double X1
        {
            get { return x1; }
            set
            {
                x1 = value;             
                OnPropertyChanged("X1");
            }
        }
        
        private double y1;
        public double Y1
        {
            get { return y1; }
            set { y1 = value; OnPropertyChanged("Y1"); }
        }
        private double x2;
        public double X2
        {
            get { return x2; }
            set { x2 = value; OnPropertyChanged("X2"); }
        }
        private double r2;
        public double R2
        {
            get { return r2; }
            set
            {
                r2 = value;
                OnPropertyChanged("R2");
            }
        }
        private double y2;
        public double Y2
        {
            get { return y2; }
            set { y2 = value; OnPropertyChanged("Y2"); }
        }
        private double a1;
        public double A1
        {
            get { return a1; }
            set { a1 = value; OnPropertyChanged("A1"); }
        }
        private double a2;
        public double A2
        {
            get { return a2; }
            set { a2 = value; OnPropertyChanged("A2"); }
        }
        #endregion

     
    }
}
