/*
 * Keeps the image matrix, zoom and pan offsets as bindable values and converts them to and from
 * the numeric fields of a NovelDetectorImaging. The matrix travels as a single text such as
 * "128*128", and the offsets travel as text too. SetParams formats the numbers into strings, and
 * GetParams parses them back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NovelSPECTAcqParamControl.MainParamCtrls.ViewModels;
using NovelSPECTAcqDefine;

namespace NovelSPECTScanTOMOAcqActivity.Controls.MainParamCtrls.Models
{
    public class AcqImageSetModel:BaseViewModel
    {
        #region 成员属性
        // 采集设置-图像
        /// <summary>
        /// 矩阵
        /// </summary>
        public List<NovelValue> MatrixSource { get; set; } = new List<NovelValue>();
        private string novelMatrix;
        /// <summary>
        /// 矩阵
        /// </summary>
        public string NovelMatrix
        {
            get { return novelMatrix; }
            set { novelMatrix = value; OnPropertyChanged("NovelMatrix"); }
        }
        /// <summary>
        /// zoom
        /// </summary>
        public List<NovelValue> ZoomInfoList { get; set; } = new List<NovelValue>
        {
            new NovelValue{ Name="1"},
            new NovelValue{ Name="1.25"},
            new NovelValue{ Name="1.5"},
            new NovelValue{ Name="1.75"},
            new NovelValue{ Name="2"},
            new NovelValue{ Name="2.5"},
            new NovelValue{ Name="3"},
            new NovelValue{ Name="4"},
            new NovelValue{ Name="5"},
        };
        private string strImageShiftX;
        /// <summary>
        /// 图像偏移X
        /// </summary>
        public string ImageShiftX
        {
            get { return strImageShiftX; }
            set
            { strImageShiftX = value; OnPropertyChanged("ImageShiftX"); }
        }
        private string strImageShiftY;
        /// <summary>
        /// 图像偏移Y
        /// </summary>
        public string ImageShiftY
        {
            get { return strImageShiftY; }
            set { strImageShiftY = value; OnPropertyChanged("ImageShiftY"); }
        }
        /// <summary>
        /// A float kept separately from ZoomInfoList, whose entries carry only a Name text; nothing
        /// here converts between the two.
        /// </summary>
        private float fZoomInfo;
        public float ZoomInfo
        {
            get { return fZoomInfo; }
            set { fZoomInfo = value; OnPropertyChanged("ZoomInfo"); }
        }


        /// <summary>
        /// Writes nothing unless NovelMatrix contains at least one '*'. "256*256" gives nMatrixX
        /// 256 and nMatrixY 256, and only then are zoom and pan written. Parts after the second are
        /// ignored. Convert.ToInt32 throws a FormatException on a non-numeric part such as "a*256".
        /// </summary>
        public bool GetParams(ref NovelDetectorImaging detectorImaging)
        {
            bool bRet = true;
            if (NovelMatrix != null)
            {
                string[] matrixParts = NovelMatrix.Split('*');
                if (NovelMatrix != null && matrixParts.Count() > 1)
                {
                    detectorImaging.nMatrixX =  Convert.ToInt32(matrixParts[0]);
                    detectorImaging.nMatrixY = Convert.ToInt32(matrixParts[1]);
                    detectorImaging.dZoom = ZoomInfo;
                    float tempX;
                    // The pan text is parsed as a float and then cast to int, which drops the
                    // fraction: "2.7" becomes 2. Unparsable text leaves dPanX unchanged.
                    if (float.TryParse(ImageShiftX, out tempX))
                    {
                        detectorImaging.dPanX = (int)tempX;
                    }
                    float tempY;
                    if (float.TryParse(ImageShiftY, out tempY))
                    {
                        detectorImaging.dPanY = (int)tempY;
                    }
                }
            }
            return bRet;
        }

        public bool SetParams(NovelDetectorImaging detectorImaging)
        {
            bool bRet = true;
            // Rebuilds the "X*Y" text that GetParams expects; for example, 128 and 64 give
            // "128*64".
            NovelMatrix = detectorImaging.nMatrixX.ToString() + "*" + detectorImaging.nMatrixY.ToString();
            ZoomInfo = detectorImaging.dZoom;
            ImageShiftX = detectorImaging.dPanX.ToString();
            ImageShiftY = detectorImaging.dPanY.ToString();
            return bRet;
        }
        #endregion
    }
}
