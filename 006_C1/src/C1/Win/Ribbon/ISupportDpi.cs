using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// A ribbon part that scales logical sizes (96 dpi) and images to the resolution of the
    /// screen it is shown on.
    /// </summary>
    public interface ISupportDpi
    {
        /// <summary>Scales a size in logical units to device units.</summary>
        int LogicalToDeviceUnits(int value);

        /// <summary>Replaces the bitmap by a copy scaled from logical to device resolution.</summary>
        void ScaleBitmapLogicalToDevice(ref Bitmap logicalBitmap);
    }

    /// <summary>
    /// The scaling that the ribbon's parts share: logical units are 1/96 inch.
    /// </summary>
    internal static class DpiScale
    {
        internal const int LogicalDpi = 96;

        internal static int ToDevice(int value, int dpi)
        {
            return (int)Math.Round(value * (double)dpi / LogicalDpi);
        }

        /// <summary>
        /// A larger copy of the bitmap for a resolution above the logical one; the old bitmap is
        /// disposed. At the logical resolution or below the bitmap is kept.
        /// </summary>
        internal static void ScaleBitmap(ref Bitmap bitmap, int dpi)
        {
            if (bitmap == null || dpi <= LogicalDpi)
            {
                return;
            }
            Bitmap scaled = new Bitmap(ToDevice(bitmap.Width, dpi), ToDevice(bitmap.Height, dpi));
            using (Graphics g = Graphics.FromImage(scaled))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(bitmap, new Rectangle(Point.Empty, scaled.Size));
            }
            bitmap.Dispose();
            bitmap = scaled;
        }
    }
}
