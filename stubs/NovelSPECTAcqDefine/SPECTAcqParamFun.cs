// Stand-in for the workstation host: acquisition parameter calculations.
using System;
using System.Globalization;
using NovelMedicalPlatformConfigNS;

namespace NovelSPECTAcqDefine
{
    public static class SPECTAcqParamFun
    {
        /// <summary>
        /// Pixel size in mm: the acquired field is a square as wide as the detector's field of view
        /// (SystemConfig\ScanConfig\FieldOfViewDimensions @Width, mm), divided by matrix × zoom.
        /// E.g. 540 mm, 128 × 128, zoom 1 gives 4.22 mm. False (nothing written) when the matrix,
        /// the zoom or the configured width is not positive.
        /// </summary>
        public static bool CalcPixelSize(ref NovelDetectorImaging detectorImaging)
        {
            if (detectorImaging == null || detectorImaging.nMatrixX <= 0 || detectorImaging.nMatrixY <= 0 || detectorImaging.dZoom <= 0)
            {
                return false;
            }
            string width = NovelMedicalPlatformConfig.Instance().GetAttributeValue(@"SystemConfig\ScanConfig\FieldOfViewDimensions", "Width");
            double fieldOfView;
            if (!double.TryParse(width, NumberStyles.Float, CultureInfo.InvariantCulture, out fieldOfView) || fieldOfView <= 0)
            {
                return false;
            }
            detectorImaging.dPixelSizeX = (float)(fieldOfView / (detectorImaging.nMatrixX * detectorImaging.dZoom));
            detectorImaging.dPixelSizeY = (float)(fieldOfView / (detectorImaging.nMatrixY * detectorImaging.dZoom));
            return true;
        }
    }
}
