/*
 * Backs the general stop-condition settings: flags for time, count and heart-beat stops, the stop
 * time with its unit, the stop count, and the chosen detector and energy set with their lists.
 * StopTime and StopDateUnit work as a pair. Setting either runs VerificationInput, which checks
 * the time against the unit, so a value out of range for the current unit becomes null. The
 * constructor fills the detector list from NovelAcqData.DetectorInfos, and
 * UpdateDetectorDataSource and UpDateSource later replace the lists and pick the selected entry.
 */
using NovelSPECTAcqDefine;
using NovelSPECTAcqParamControl.MainParamCtrls.Data;
using NovelSPECTAcqParamControl.MainParamCtrls.Utils;
using NovelSPECTAcqParamControl.MainParamCtrls.Utils.NovelRules;
using NovelSPECTAcqParamControl.MainParamCtrls.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;


namespace NovelSPECTAcqParamControl.MainParamCtrls.Models
{
    public class AcqStopConditionGeneralModel : BaseViewModel
    {
        public ObservableCollection<EnergySet> EnergySetDataSource
        {
            get
            {
                return energySetSource;
            }

            set
            {
                energySetSource = value;
                OnPropertyChanged("EnergySetDataSource");
            }
        }
        public ObservableCollection<NovelValue> DetectorDataSource
        {
            get
            {
                return detectorDataSource;
            }

            set
            {
                detectorDataSource = value;
                OnPropertyChanged("DetectorDataSource");
            }
        }
        private ObservableCollection<EnergySet> energySetSource;
        private ObservableCollection<NovelValue> detectorDataSource;
        private bool isTimeEnable;
        private bool isCountEnable;
        private bool isHeartEnable;
        /// <summary>
        /// The defaults give 1 in unit "1", which is 60,000 ms, exactly the lower limit
        /// VerificationInput allows for that unit. Field initializers bypass the setters, so no
        /// check runs at construction.
        /// </summary>
        private string stopTime = "1";
        private string stopDateUnit = "1";
        private int stopCount = 500;
        private string detector;
        private string energcy;
        private ObservableCollection<EnergySet> energySets = new ObservableCollection<EnergySet>();
        private ObservableCollection<NovelValue> detectorCache = new ObservableCollection<NovelValue>();
        private int heartHit;
        private int numberType;


        /// <summary>
        /// Copies each NovelAcqData.DetectorInfos entry into detectorCache and binds that
        /// collection, so the list starts unfiltered. Detector stays null until
        /// UpdateDetectorDataSource sets it.
        /// </summary>
        public AcqStopConditionGeneralModel()
        {
            NovelAcqData.DetectorInfos.ForEach(detectorInfo => { detectorCache.Add(detectorInfo); });
            DetectorDataSource = detectorCache;
        }
        public bool IsTimeEnable
        {
            get
            {
                return isTimeEnable;
            }

            set
            {
                isTimeEnable = value;
                OnPropertyChanged("IsTimeEnable");
            }
        }
        public bool IsCountEnable
        {
            get
            {
                return isCountEnable;
            }

            set
            {
                isCountEnable = value;
                OnPropertyChanged("IsCountEnable");
            }
        }
        public bool IsHeartEnable
        {
            get
            {
                return isHeartEnable;
            }

            set
            {
                isHeartEnable = value;
                OnPropertyChanged("IsHeartEnable");
            }
        }
        /// <summary>
        /// The setter checks the value first, then keeps one character after the decimal point.
        /// With unit "3" and "1.25", VerificationInput gets 4,500,000 ms, inside 360,000 to
        /// 86,400,000, and returns "1.25"; GetNumValue then cuts it to "1.2". With unit "1" and
        /// "2000", 120,000,000 ms is over the limit, so StopTime becomes null. The check runs on
        /// the text before truncation.
        /// </summary>
        public string StopTime
        {
            get
            {
                return stopTime;
            }

            set
            {
                stopTime = GetNumValue(VerificationInput(StopDateUnit, value, out _), 1);
                OnPropertyChanged("StopTime");
            }
        }

        /// <summary>
        /// Unit "3" switches NumberType to Decimal, and any other unit switches it to Num. The
        /// current stopTime is then checked again under the new unit, so a value that was valid may
        /// turn null. For example, "1" moving from unit "1" to unit "2" means 1 ms, under the 500
        /// ms minimum. "1.5" moving from unit "3" to unit "0" fails int.TryParse.
        /// </summary>
        public string StopDateUnit
        {
            get
            {
                return stopDateUnit;
            }

            set
            {
                stopDateUnit = value;
                if (value == "3")
                {
                    NumberType = (int)Utils.NumberType.Decimal;
                }
                else
                {
                    NumberType = (int)Utils.NumberType.Num;
                }
                OnPropertyChanged("StopDateUnit");
                // The result goes through the StopTime setter, which runs VerificationInput on it
                // a second time and then truncates it.
                StopTime = VerificationInput(StopDateUnit, stopTime, out _);
            }
        }
        /// <summary>
        /// The attribute gives a range of 0 to 1E+8, but the setter stores any int without
        /// checking.
        /// </summary>
        [NumberRule(0, 1E+8, "")]
        public int StopCount
        {
            get
            {
                return stopCount;
            }

            set
            {
                stopCount = value;
                OnPropertyChanged("StopCount");
            }
        }
        public string Detector
        {
            get
            {
                return detector;
            }

            set
            {
                detector = value;
                OnPropertyChanged("Detector");
            }
        }
        public string Energcy
        {
            get
            {
                return energcy;
            }

            set
            {
                energcy = value;
                OnPropertyChanged("Energcy");
            }
        }
        /// <summary>
        /// The setter does not enforce the 1 to 100000 range named in the attribute.
        /// </summary>
        [NumberRule(1, 100000, "")]
        public int HeartHit
        {
            get
            {
                return heartHit;
            }

            set
            {
                heartHit = value;
                OnPropertyChanged("HeartHit");
            }
        }

        public int NumberType
        {
            get
            {
                return numberType;
            }

            set
            {
                numberType = value;
                OnPropertyChanged("NumberType");
            }
        }
        /// <summary>
        /// Text after the last '.' is cut to num characters without rounding, so "0.75" becomes
        /// "0.7". Null or empty text gives null.
        /// </summary>
        private string GetNumValue(string value, int num = 1)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            string result = value;
            if (result.Contains(".") && !result.EndsWith("."))
            {
                int count = result.LastIndexOf('.') + 1 + num;
                if (count > result.Length)
                {
                    count = result.Length;
                }
                result = value.Substring(0, count);
            }
            return result;
        }
        /// <summary>
        /// Checks val against unit "0"..."3" and converts it to milliseconds in timeInMs. Every unit
        /// allows up to 8.64e+7 ms (24 h). The lower limits are 1000, 60000, 500 and 360000 ms. The
        /// result is also written to stopTime. A null, empty, non-numeric, out-of-range or
        /// unknown-unit value returns null, and timeInMs is then 1 for null or empty input.
        /// </summary>
        public string VerificationInput(string stopDateUnit, string val, out double timeInMs)
        {
            // Stays 1 only when val is null or empty. A failed parse sets it to 0 instead, while
            // the returned null is the same in both cases.
            double ms = 1;
            string newVal = null;
            if (!string.IsNullOrEmpty(val))
            {
                switch (stopDateUnit)
                {
                    case "0":
                        // Units "0" to "2" take whole numbers only: input like "1.5" or text is
                        // rejected (0 ms). The product is taken in double, so it cannot wrap.
                        ms = int.TryParse(val, out int seconds) ? seconds * 1000.0 : 0;
                        newVal = (1000 <= ms && ms <= 8.64e+7) ? val : null;
                        break;
                    case "1":
                        ms = int.TryParse(val, out int minutes) ? minutes * 60 * 1000.0 : 0;
                        newVal = (60000 <= ms && ms <= 8.64e+7) ? val : null;
                        break;
                    case "2":
                        // Unit "2" takes the number as milliseconds directly, so "500" is the
                        // smallest accepted text.
                        ms = int.TryParse(val, out int milliseconds) ? milliseconds : 0;
                        newVal = (500 <= ms && ms <= 8.64e+7) ? val : null;
                        break;
                    case "3":
                        // Only unit "3" parses a double, so fractional hours pass: "0.5" is
                        // 1,800,000 ms. double.TryParse here follows the current culture's decimal
                        // separator.
                        ms = double.TryParse(val, out double hours) ? hours * 60 * 60 * 1000 : 0;
                        // The assignment to stopTime inside this condition is replaced by the
                        // stopTime = newVal step after the switch.
                        newVal = (360000 <= ms && ms <= 8.64e+7) ? this.stopTime = val : null;
                        break;
                    // An unknown unit leaves ms at 1 and returns null, which also clears stopTime.
                    default:
                        break;
                }
            }
            stopTime = newVal;
            timeInMs = ms;
            return newVal;
        }

        /// <summary>
        /// Binds the given energy sets and selects the name of the first one. For null or empty
        /// input, Energcy becomes "" and EnergySetDataSource still takes the collection as given.
        /// </summary>
        public void UpDateSource(ObservableCollection<EnergySet> energySets)
        {
            EnergySetDataSource = energySets;
            if (energySets != null && energySets.Count() > 0) 
                Energcy = energySets[0].strEnergySetName;
            else
                Energcy = "";
        }
        /// <summary>
        /// Rebuilds the detector list from NovelAcqData.DetectorInfos and selects detectorValue if
        /// the new list has an entry whose Value equals its text. Values 0 and 1 narrow the list to
        /// matching entries; any other value keeps every entry. A negative value first raises a
        /// change with a null list, then gets the full list. Detector then becomes "" unless some
        /// entry's Value equals that negative text.
        /// </summary>
        public void UpdateDetectorDataSource(int detectorValue)
        {
            ObservableCollection<NovelValue> newDetectorDataSource = new ObservableCollection<NovelValue>();
            newDetectorDataSource.Clear();
            if (detectorValue < 0)
            {
                DetectorDataSource = null;
            }
            IEnumerable<NovelValue> newDectorInfo;
            if (detectorValue >=0 && detectorValue < 2)
            {
                newDectorInfo = NovelAcqData.DetectorInfos.Where(dataSource => dataSource.Value == detectorValue.ToString());
            }
            else
            {
                newDectorInfo = NovelAcqData.DetectorInfos.Select(dataSource => dataSource);
            }
            foreach (var item in newDectorInfo)
            {
                newDetectorDataSource.Add(item);
            }
            DetectorDataSource = newDetectorDataSource;
            NovelValue selected = null;

            if (DetectorDataSource != null)
            {
                selected = DetectorDataSource.Where(d => d.Value == detectorValue.ToString())?.FirstOrDefault();
            }
            if (selected != null)
            {
                Detector = detectorValue.ToString();
            }
            else
            {
                Detector = "";
            }
        }

        /// <summary>
        /// Turns a millisecond string into a whole count of the given unit by integer division,
        /// dropping partial units. "90000" in unit "1" gives 1 minute, and "5400000" in unit "3"
        /// gives 1 hour. Empty input or an unknown unit gives 0. Text that is not a whole number
        /// makes Convert.ToInt32 throw.
        /// </summary>
        private int TimeConvertToView(string dateUnit, string timeValue)
        {
            int time = 0;
            if (!string.IsNullOrEmpty(timeValue))
            {
                switch (dateUnit)
                {
                    case "0":
                        time = Convert.ToInt32(timeValue) / 1000;
                        break;
                    case "1":
                        time = Convert.ToInt32(timeValue) / 1000 / 60;
                        break;
                    case "2":
                        time = Convert.ToInt32(timeValue);
                        break;
                    case "3":
                        time = Convert.ToInt32(timeValue) / 1000 / 60 / 60;
                        break;
                    default:
                        break;
                }
            }
            return time;
        }
        /// <summary>
        /// The reverse of TimeConvertToView: a whole number in the given unit becomes milliseconds,
        /// so "2" in unit "1" gives 120000. Empty input or an unknown unit gives 0, and
        /// Convert.ToInt32 throws on text with a fraction such as "1.5".
        /// </summary>
        private int TimeConvertToServer(string dateUnit, string timeValue)
        {
            int time = 0;
            if (!string.IsNullOrEmpty(timeValue))
            {
                switch (dateUnit)
                {
                    case "0":
                        time = Convert.ToInt32(timeValue) * 1000;
                        break;
                    case "1":
                        time = Convert.ToInt32(timeValue) * 1000 * 60;
                        break;
                    case "2":
                        time = Convert.ToInt32(timeValue);
                        break;
                    case "3":
                        time = Convert.ToInt32(timeValue) * 1000 * 60 * 60;
                        break;
                    default:
                        break;
                }
            }
            return time;
        }
    }
}
