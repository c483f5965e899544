/*
 * Keeps the enable state and view ID of two detectors as bindable properties and converts them to
 * and from a NovelDetectorImaging record. GetParams rebuilds the record's detector list from
 * scratch, adding one entry per enabled detector. SetParams walks a loaded list and copies each
 * entry into the properties of the detector that entry names. The two name lists offer the same
 * two entries, ANT and POST, for each detector.
 */
using NovelSPECTAcqDefine;
using NovelSPECTAcqParamControl.MainParamCtrls.ViewModels;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace NovelSPECTAcqParamControl.MainParamCtrls.Models
{
    public class AcqDetectorSetModel: BaseViewModel
    {
        //设备的可见性
        private Visibility detectorVisibility;

        /// <summary>
        /// Detector1 and Detector2 decide which entries GetParams emits; a false flag leaves its
        /// detector out of the record entirely.
        /// </summary>
        private bool detector1;
        private bool detector2;

        /// <summary>
        /// Each instance creates its own list, so editing one model's list does not change another
        /// model's.
        /// </summary>
        public List<NovelValue>  Detector1NameList { set; get; } = new List<NovelValue>() { new NovelValue() { Name = "ANT" },
            new NovelValue() { Name = "POST" } };
        public List<NovelValue> Detector2NameList { set; get; } = new List<NovelValue>() { new NovelValue() { Name = "ANT" },
            new NovelValue() { Name = "POST" } };

        private string novelMatrix;
        private string energyPreset;
        private string detView1;
        private string detView2;


        /// <summary>
        /// 设备设置的可见性
        /// </summary>
        public Visibility DetectorVisiblity
        {
            set
            {
                detectorVisibility = value;
                OnPropertyChanged("DetectorVisiblity");
            }
            get => detectorVisibility;
        }
        /// <summary>
        /// 探头是否使能
        /// </summary>
        public bool Detector1
        {
            set
            {
                detector1 = value;
                OnPropertyChanged("Detector1");
            }
            get => detector1;
        }

        public bool Detector2
        {
            set
            {
                detector2 = value;
                OnPropertyChanged("Detector2");
            }
            get => detector2;
        }
        /// <summary>
        /// 探头1视图
        /// </summary>
        public string DetView1
        {
            set
            {
                detView1 = value;
                OnPropertyChanged("DetView1");
            }
            get => detView1;
        }

        /// <summary>
        /// 探头2视图
        /// </summary>
        public string DetView2
        {
            set
            {
                detView2 = value;
                OnPropertyChanged("DetView2");
            }
            get => detView2;
        }


        /// <summary>
        /// 获得探头参数
        /// </summary>
        /// <returns></returns>
        public bool GetParams(ref NovelDetectorImaging detectorImaging)
        {
            // The count and the list are reset first, so a record reused across calls does not
            // keep detectors from an earlier export. The count then equals the number of entries
            // added: with only Detector2 enabled, nDetectorNumber is 1 and the list holds one
            // NOVEL_DETECTOR_2 entry.
            detectorImaging.nDetectorNumber = 0;
            detectorImaging.vecSingleDetectorInfo.Clear();
            if(Detector1)
            {
                detectorImaging.nDetectorNumber += 1;
                NovelDetectorImaging.NovelSingleDetectorInfo novelSingle = new NovelDetectorImaging.NovelSingleDetectorInfo();
                novelSingle.eDetectorIndex = NovelDetectorImaging.NovelDetectorIndex.NOVEL_DETECTOR_1;
                // This is always true here, since the entry is only built when Detector1 is set.
                novelSingle.bDetectorUsed = Detector1;
                novelSingle.strDetViewID = DetView1;
                detectorImaging.vecSingleDetectorInfo.Add(novelSingle);
            }
            // Same steps for detector 2, so with both enabled the list holds detector 1 first,
            // then detector 2, and the count is 2.
            if (Detector2)
            {
                detectorImaging.nDetectorNumber += 1;
                NovelDetectorImaging.NovelSingleDetectorInfo novelSingle = new NovelDetectorImaging.NovelSingleDetectorInfo();
                novelSingle.eDetectorIndex = NovelDetectorImaging.NovelDetectorIndex.NOVEL_DETECTOR_2;
                novelSingle.bDetectorUsed = Detector2;
                novelSingle.strDetViewID = DetView2;
                detectorImaging.vecSingleDetectorInfo.Add(novelSingle);
            }
            return true;
        }

        /// <summary>
        /// 设置探头参数
        /// </summary>
        /// <param name="detectorImaging"></param>
        /// <returns></returns>
        public bool SetParams(NovelDetectorImaging detectorImaging)
        {
            // A null or empty list leaves all four properties as they were.
            if(detectorImaging.vecSingleDetectorInfo != null && detectorImaging.vecSingleDetectorInfo.Count > 0)
            {
                foreach(var detInfo in detectorImaging.vecSingleDetectorInfo)
                {
                    // Entries are matched by their index field, not by their position in the list.
                    // If the list holds the same index twice, the later entry wins, and a detector
                    // with no entry keeps its current state.
                    if(detInfo.eDetectorIndex == NovelDetectorImaging.NovelDetectorIndex.NOVEL_DETECTOR_1)
                    {
                        Detector1 = detInfo.bDetectorUsed;
                        DetView1 = detInfo.strDetViewID;
                    }
                    if (detInfo.eDetectorIndex == NovelDetectorImaging.NovelDetectorIndex.NOVEL_DETECTOR_2)
                    {
                        Detector2 = detInfo.bDetectorUsed;
                        DetView2 = detInfo.strDetViewID;
                    }
                }
            }
            return true;
        }

    }
}
