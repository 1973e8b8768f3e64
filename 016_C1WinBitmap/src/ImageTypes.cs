using System;
using System.Runtime.InteropServices;

namespace C1.Win.Bitmap
{
    /// <summary>
    /// Container (file) formats that <see cref="C1Bitmap"/> reads and writes. The order matters: C1Bitmap reads
    /// per-frame metadata of the formats from Jpeg to Tiff.
    /// </summary>
    public enum ContainerFormat
    {
        Unknown,
        Bmp,
        Gif,
        Ico,
        Jpeg,
        JpegXR,
        Png,
        Tiff,
    }

    /// <summary>
    /// A rectangle of pixels. Its layout (X, Y, Width, Height as ints) is the one the imaging calls read through a pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ImageRect
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public ImageRect(int width, int height)
        {
            X = 0;
            Y = 0;
            Width = width;
            Height = height;
        }

        public ImageRect(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public int Right
        {
            get { return X + Width; }
        }

        public int Bottom
        {
            get { return Y + Height; }
        }

        /// <summary>
        /// Gets whether the rectangle covers some pixels.
        /// </summary>
        public bool HasSpace
        {
            get { return Width > 0 && Height > 0; }
        }
    }

    /// <summary>
    /// A palette entry as a 32-bit ARGB value (the layout of the native palette's colour array).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PaletteColor
    {
        private uint _argb;

        public PaletteColor(uint argb)
        {
            _argb = argb;
        }

        public PaletteColor(System.Drawing.Color color)
        {
            _argb = (uint)color.ToArgb();
        }

        public uint Argb
        {
            get { return _argb; }
        }

        public System.Drawing.Color ToColor()
        {
            return System.Drawing.Color.FromArgb((int)_argb);
        }
    }
}
