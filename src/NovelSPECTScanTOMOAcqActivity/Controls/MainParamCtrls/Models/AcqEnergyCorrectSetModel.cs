/*
 * Holds the energy window, collimator and flood-correction choices for an acquisition as bindable
 * properties, and copies them to and from a NovelDetectorImaging. SetParams loads the two text
 * values and the flag. GetParams writes them back and also resolves the collimator's numeric ID by
 * looking up the selected name in CollimatorSource, so that list must be filled before GetParams
 * runs.
 */
using System;
using System.Collections.ObjectModel;
using NovelSPECTAcqParamControl.MainParamCtrls.ViewModels;
using NovelSPECTAcqDefine;

namespace NovelSPECTScanTOMOAcqActivity.Controls.MainParamCtrls.Models
{
    public class AcqEnergyCorrectSetModel:BaseViewModel
    {
        #region 成员属性
        private ObservableCollection<NovelSPECTAcqConfigItem> energySessionsSource;

        private ObservableCollection<NovelValue> collimatorSource;
        private string energyPreset;
        public string EnergyPreset
        {
            get { return energyPreset; }
            set { energyPreset = value; OnPropertyChanged("EnergyPreset"); }
        }
        private string collimatorPreset;
        public string CollimatorPreset
        {
            get { return collimatorPreset; }
            set { collimatorPreset = value; OnPropertyChanged("CollimatorPreset"); }
        }
        private bool bIsUseFloodCorr;
        public bool IsUseFloodCorr
        {
            get { return bIsUseFloodCorr; }
            set { bIsUseFloodCorr = value; OnPropertyChanged("IsUseFloodCorr"); }
        }

        public ObservableCollection<NovelSPECTAcqConfigItem> EnergySessionsSource
        {
            get
            {
                return energySessionsSource;
            }
            set
            {
                energySessionsSource = value;
                OnPropertyChanged("EnergySessionsSource");
            }
        }
        public ObservableCollection<NovelValue> CollimatorSource
        {
            get
            {
                return collimatorSource;
            }
            set
            {
                collimatorSource = value;
                OnPropertyChanged("CollimatorSource");
            }
        }
        /// <summary>
        /// Always returns true. nCollID comes from the first CollimatorSource entry whose Name
        /// equals CollimatorPreset and whose Value is non-empty; for example, Value "3" gives
        /// nCollID 3. If no entry matches, or Value is not an integer, nCollID keeps whatever it
        /// already held. A null CollimatorSource makes the foreach throw.
        /// </summary>
        public bool GetParams(ref NovelDetectorImaging detectorImaging)
        {
            bool bRet = true;
            detectorImaging.strEnergySession = EnergyPreset;
            detectorImaging.bUseFloodCorr = IsUseFloodCorr;
            detectorImaging.strCollName = CollimatorPreset;
            foreach (NovelValue value in CollimatorSource)
            {
                if (value.Name == CollimatorPreset && !String.IsNullOrEmpty(value.Value))
                {
                    int tempCollID;
                    if (int.TryParse(value.Value, out tempCollID))
                    {
                        detectorImaging.nCollID = tempCollID;
                    }
                    // Stops at the first matching name even when parsing failed, so a later entry
                    // with the same name is never tried.
                    break;
                }
            }
            return bRet;
        }

        /// <summary>
        /// Leaves nCollID untouched; the ID is rebuilt from the name on the next GetParams.
        /// </summary>
        public bool SetParams(NovelDetectorImaging detectorImaging)
        {
            bool bRet = true;
            EnergyPreset = detectorImaging.strEnergySession;
            CollimatorPreset = detectorImaging.strCollName;//准直器用的事strCollName不是Name
            IsUseFloodCorr = detectorImaging.bUseFloodCorr;
            return bRet;
        }
        #endregion
    }
}
