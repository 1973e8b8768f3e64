using System.Drawing;

namespace C1.Win.Util
{
    /// <summary>
    /// Stand-in for the vendor's DPI interface (C1.Win.Util): an object that scales logical sizes
    /// and images to its device's resolution. Only the members that the parts call.
    /// </summary>
    public interface ISupportDpi
    {
        /// <summary>Scales a size in logical units (96 dpi) to device units.</summary>
        int LogicalToDeviceUnits(int value);

        /// <summary>Replaces the bitmap by a copy scaled from logical to device resolution.</summary>
        void ScaleBitmapLogicalToDevice(ref Bitmap logicalBitmap);
    }
}
