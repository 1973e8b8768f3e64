using C1.Util.DX.WIC;

namespace C1.Win.Bitmap
{
    /// <summary>
    /// A step applied to the pixels while a <see cref="C1Bitmap"/> is loaded, transformed or exported: it wraps the
    /// source in a new native source, which the caller disposes.
    /// </summary>
    public abstract class BaseTransform
    {
        internal abstract BitmapSource Apply(ImagingFactory factory, BitmapSource source);
    }

    /// <summary>
    /// Resizes the image to the given pixel size.
    /// </summary>
    public class Scaler : BaseTransform
    {
        public Scaler(int destWidth, int destHeight, BitmapInterpolationMode interpolationMode)
        {
            DestWidth = destWidth;
            DestHeight = destHeight;
            InterpolationMode = interpolationMode;
        }

        public int DestWidth { get; set; }

        public int DestHeight { get; set; }

        public BitmapInterpolationMode InterpolationMode { get; set; }

        internal override BitmapSource Apply(ImagingFactory factory, BitmapSource source)
        {
            BitmapScaler scaler = BitmapScaler.Create(factory);
            try
            {
                scaler.Initialize(source, DestWidth, DestHeight, InterpolationMode);
            }
            catch
            {
                scaler.Dispose();
                throw;
            }
            return scaler;
        }
    }
}
