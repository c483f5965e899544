// Stand-in for the workstation host: one image (instance) with its pixels and geometry.
using System;

namespace NovelImageObjectNS
{
    public class NovelInstance : NovelImageObject
    {
        private Array m_pixels;

        public NovelInstance(string instanceUID, NovelSeries series)
        {
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        /// <summary>Row and column spacing in mm.</summary>
        public double[] PixelSpacing { get; private set; }

        /// <summary>
        /// Makes this instance an image of width x height x frames pixels. The pixels are copied,
        /// so the caller's array may change afterwards. Position and orientation are not kept.
        /// </summary>
        public void CreateImage<TP>(int width, int height, int bitsAllocated, int bitsStored, int highBit, bool isSigned,
            TP[] pixels, double[] pixelSpacing, double[] position, double[] orientation, int frames, int planarConfiguration)
        {
            m_pixels = (TP[])pixels.Clone();
            Width = width;
            Height = height;
            PixelSpacing = pixelSpacing == null ? null : (double[])pixelSpacing.Clone();
        }

        /// <summary>The pixels given to CreateImage (null before); TP must be the type they were given as.</summary>
        public TP[] GetPixelData<TP>()
        {
            return (TP[])m_pixels;
        }
    }
}
