using C1.Util.DX.WIC;

namespace C1.Win.Bitmap
{
    /// <summary>
    /// Options of <see cref="C1Bitmap.Save(System.IO.Stream, ContainerFormat, BaseOptions)"/>; a value left null keeps
    /// the codec's default.
    /// </summary>
    public class BaseOptions
    {
        /// <summary>
        /// The part of the image to write; null writes the whole image.
        /// </summary>
        public ImageRect? SourceRect { get; set; }
    }

    /// <summary>
    /// Holds only the BMP encoder's header option; like every option here it is nullable and is not
    /// range-checked in this class.
    /// </summary>
    public class BmpOptions : BaseOptions
    {
        public bool? EnableV5Header32bppBGRA { get; set; }
    }

    /// <summary>
    /// GIF takes no format-specific options, so only SourceRect from the base applies.
    /// </summary>
    public class GifOptions : BaseOptions
    {
    }

    public class JpegOptions : BaseOptions
    {
        /// <summary>
        /// Quality from 0 to 1.
        /// </summary>
        public float? ImageQuality { get; set; }

        public BitmapTransformOptions? TransformOptions { get; set; }

        public bool? SuppressApp0 { get; set; }
    }

    /// <summary>
    /// The byte and ushort options here are raw encoder levels and counts; this class checks none
    /// of their ranges.
    /// </summary>
    public class JpegXROptions : BaseOptions
    {
        public byte? AlphaDataDiscard { get; set; }
        public byte? AlphaQuality { get; set; }
        public BitmapTransformOptions? TransformOptions { get; set; }
        public bool? CompressedDomainTranscode { get; set; }
        public byte? FrequencyOrder { get; set; }
        public ushort? HorizontalTileSlices { get; set; }
        public bool? IgnoreOverlap { get; set; }
        public byte? ImageDataDiscard { get; set; }
        /// <summary>
        /// Both ImageQuality (float) and Quality (byte) exist as separate options, each null unless
        /// set.
        /// </summary>
        public float? ImageQuality { get; set; }
        public bool? InterleavedAlpha { get; set; }
        public bool? Lossless { get; set; }
        public byte? Overlap { get; set; }
        public bool? ProgressiveMode { get; set; }
        public byte? Quality { get; set; }
        public bool? StreamOnly { get; set; }
        public byte? Subsampling { get; set; }
        public bool? UseCodecOptions { get; set; }
        public ushort? VerticalTileSlices { get; set; }
    }

    public class PngOptions : BaseOptions
    {
        public bool? Interlace { get; set; }

        public PngFilterOption? Filter { get; set; }
    }

    public class TiffOptions : BaseOptions
    {
        public float? CompressionQuality { get; set; }

        public TiffCompressionOption? TIFFCompressionMethod { get; set; }
    }
}
