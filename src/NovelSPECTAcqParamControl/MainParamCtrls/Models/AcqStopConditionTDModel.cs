/*
 * Describes one phase of a planar dynamic acquisition and also holds the list of phase rows in
 * stopConditionTDModels. One instance acts as the container, and each row is another instance.
 * SetParams turns each stored phase into a row, converting milliseconds to seconds. GetParams does
 * the reverse, appending one PlanarDynamicPhaseParam per row. GetData returns the row collection
 * itself, so callers edit the same rows GetParams later reads.
 */
using NovelSPECTAcqDefine;
using System;
using System.Collections.ObjectModel;


namespace NovelSPECTAcqParamControl.MainParamCtrls.Models
{
    public class AcqStopConditionTDModel:ViewModels.BaseViewModel
    {
        /// <summary>
        /// Each row that SetParams creates gets its own empty list here, because the constructor
        /// runs for it too. GetParams does not look into the rows' own lists.
        /// </summary>
        public ObservableCollection<AcqStopConditionTDModel> stopConditionTDModels { get; set; }


        public AcqStopConditionTDModel()
        {
            stopConditionTDModels = new ObservableCollection<AcqStopConditionTDModel>();
        }

        /// <summary>
        /// Neither GetParams nor SetParams reads or writes this; both treat the times as seconds.
        /// </summary>
        public string DateUnit
        {
            get
            {
                return dateUnit;
            }
            set
            {
                dateUnit = value;
                OnPropertyChanged("DateUnit");
            }
        }

        public int PositionNum
        {
            get
            {
                return positionNum;
            }

            set
            {
                positionNum = value;
                OnPropertyChanged("PositionNum");
            }
        }

        public decimal LengthPerFrame
        {
            get
            {
                return lengthPerFrame;
            }

            set
            {
                lengthPerFrame = value;
                OnPropertyChanged("LengthPerFrame");
            }
        }

        public int TotalFrame
        {
            get
            {
                return totalFrame;
            }

            set
            {
                totalFrame = value;
                OnPropertyChanged("TotalFrame");
            }
        }

        public decimal TotalTimesOfPosition
        {
            get
            {
                return totalTimesOfPosition;
            }

            set
            {
                totalTimesOfPosition = value;
                OnPropertyChanged("TotalTimesOfPosition");
            }
        }

        public decimal DelayOfStart
        {
            get
            {
                return delayOfStart;
            }

            set
            {
                delayOfStart = value;
                OnPropertyChanged("DelayOfStart");
            }
        }

        public decimal DelayOfFrame
        {
            get
            {
                return delayOfFrame;
            }

            set
            {
                delayOfFrame = value;
                OnPropertyChanged("DelayOfFrame");
            }
        }

        public bool SuspendFromStart
        {
            get
            {
                return suspendFromStart;
            }

            set
            {
                suspendFromStart = value;
                OnPropertyChanged("SuspendFromStart");
            }
        }

        private string dateUnit;
        private int positionNum;
        private decimal lengthPerFrame;
        private int totalFrame;
        private decimal totalTimesOfPosition;
        private decimal delayOfStart;
        private decimal delayOfFrame;
        private bool suspendFromStart;

        /// <summary>
        /// Appends to whatever vecPlanarDynamicPhase already holds, so calling it twice on the same
        /// criteria lists each phase twice. Seconds become whole milliseconds through
        /// Convert.ToInt32, which rounds to the nearest integer with ties to even: 2.5 s gives 2500
        /// and 0.0025 s gives 2. A null criteria adds nothing, and the method returns true in every
        /// case.
        /// </summary>
        public bool GetParams(ref NovelDynamicScanStopCriteria dynamicScanStopCriteria)
        {
            if (dynamicScanStopCriteria != null)
            {
                foreach (var item in stopConditionTDModels)
                {
                    NovelDynamicScanStopCriteria.PlanarDynamicPhaseParam newPlanarDynamicPhase = new NovelDynamicScanStopCriteria.PlanarDynamicPhaseParam();
                    newPlanarDynamicPhase.nPhaseID = item.PositionNum;
                    newPlanarDynamicPhase.nFrameWithinPhase = item.TotalFrame;
                    newPlanarDynamicPhase.nEachFrameTime = Convert.ToInt32(item.LengthPerFrame * 1000M);
                    newPlanarDynamicPhase.nDelayBetween2Frames = Convert.ToInt32(item.DelayOfFrame * 1000M);
                    newPlanarDynamicPhase.nDelayBeforePhase = Convert.ToInt32(item.DelayOfStart * 1000M); ;
                    newPlanarDynamicPhase.nTotalPhaseTime = Convert.ToInt32(item.TotalTimesOfPosition * 1000M); ;
                    // Every phase is sent with the fixed name "FLOW", whatever its PositionNum.
                    newPlanarDynamicPhase.strPhaseName = "FLOW";
                    dynamicScanStopCriteria.vecPlanarDynamicPhase.Add(newPlanarDynamicPhase);
                }
            }
            return true;
        }

        /// <summary>
        /// Adds one row per stored phase after any rows already present, without clearing them, so
        /// loading twice doubles the list. Milliseconds are divided by 1000M, which keeps fractions
        /// exactly: 2500 gives 2.5 and 1 gives 0.001. strPhaseName is not read. The method returns
        /// true.
        /// </summary>
        public bool SetParams(NovelDynamicScanStopCriteria dynamicScanStopCriteria)
        {
            if (stopConditionTDModels != null)
            {
                foreach (var item in dynamicScanStopCriteria.vecPlanarDynamicPhase)
                {
                    AcqStopConditionTDModel phase = new AcqStopConditionTDModel();
                    phase.PositionNum = item.nPhaseID;
                    phase.TotalFrame = item.nFrameWithinPhase;
                    phase.LengthPerFrame = item.nEachFrameTime/ 1000M;
                    phase.DelayOfFrame = item.nDelayBetween2Frames/ 1000M;
                    phase.DelayOfStart = item.nDelayBeforePhase/ 1000M;
                    phase.TotalTimesOfPosition = item.nTotalPhaseTime/ 1000M;
                    stopConditionTDModels.Add(phase);
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the live collection, not a copy, so rows the caller adds or removes change what
        /// GetParams sends.
        /// </summary>
        public ObservableCollection<AcqStopConditionTDModel> GetData()
        {
            return stopConditionTDModels;
        }

    }
}
