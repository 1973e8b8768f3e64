// Stand-in for the WIC (Windows Imaging Component) wrappers of C1.Util.DX, the vendor's imaging layer, which is not
// on this machine. Bitmaps are plain memory buffers here; decoding, encoding, format conversion and scaling are done
// with GDI+ (System.Drawing). Pixel format and container GUIDs are this stand-in's own values.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Gdi = System.Drawing.Imaging;
using IO = System.IO;

namespace C1.Util.DX.WIC
{
    /// <summary>Pixel format GUIDs, each with its bits per pixel.</summary>
    public static class PixelFormat
    {
        private static readonly Dictionary<Guid, int> _bpp = new Dictionary<Guid, int>();

        public static readonly Guid FormatBlackWhite = Define(1, 1);
        public static readonly Guid Format1bppIndexed = Define(2, 1);
        public static readonly Guid Format2bppGray = Define(3, 2);
        public static readonly Guid Format2bppIndexed = Define(4, 2);
        public static readonly Guid Format4bppGray = Define(5, 4);
        public static readonly Guid Format4bppIndexed = Define(6, 4);
        public static readonly Guid Format8bppAlpha = Define(7, 8);
        public static readonly Guid Format8bppCb = Define(8, 8);
        public static readonly Guid Format8bppCr = Define(9, 8);
        public static readonly Guid Format8bppGray = Define(10, 8);
        public static readonly Guid Format8bppIndexed = Define(11, 8);
        public static readonly Guid Format8bppY = Define(12, 8);
        public static readonly Guid Format16bppBGR555 = Define(13, 16);
        public static readonly Guid Format16bppBGR565 = Define(14, 16);
        public static readonly Guid Format16bppBGRA5551 = Define(15, 16);
        public static readonly Guid Format16bppCbCr = Define(16, 16);
        public static readonly Guid Format16bppGray = Define(17, 16);
        public static readonly Guid Format16bppGrayFixedPoint = Define(18, 16);
        public static readonly Guid Format16bppGrayHalf = Define(19, 16);
        public static readonly Guid Format24bpp3Channels = Define(20, 24);
        public static readonly Guid Format24bppBGR = Define(21, 24);
        public static readonly Guid Format24bppRGB = Define(22, 24);
        public static readonly Guid Format32bpp3ChannelsAlpha = Define(23, 32);
        public static readonly Guid Format32bpp4Channels = Define(24, 32);
        public static readonly Guid Format32bppBGR = Define(25, 32);
        public static readonly Guid Format32bppBGR101010 = Define(26, 32);
        public static readonly Guid Format32bppBGRA = Define(27, 32);
        public static readonly Guid Format32bppCMYK = Define(28, 32);
        public static readonly Guid Format32bppGrayFixedPoint = Define(29, 32);
        public static readonly Guid Format32bppGrayFloat = Define(30, 32);
        public static readonly Guid Format32bppPBGRA = Define(31, 32);
        public static readonly Guid Format32bppPRGBA = Define(32, 32);
        public static readonly Guid Format32bppRGB = Define(33, 32);
        public static readonly Guid Format32bppRGBA = Define(34, 32);
        public static readonly Guid Format32bppRGBA1010102 = Define(35, 32);
        public static readonly Guid Format32bppRGBA1010102XR = Define(36, 32);
        public static readonly Guid Format32bppRGBE = Define(37, 32);
        public static readonly Guid Format40bpp4ChannelsAlpha = Define(38, 40);
        public static readonly Guid Format40bpp5Channels = Define(39, 40);
        public static readonly Guid Format40bppCMYKAlpha = Define(40, 40);
        public static readonly Guid Format48bpp3Channels = Define(41, 48);
        public static readonly Guid Format48bpp5ChannelsAlpha = Define(42, 48);
        public static readonly Guid Format48bpp6Channels = Define(43, 48);
        public static readonly Guid Format48bppBGR = Define(44, 48);
        public static readonly Guid Format48bppBGRFixedPoint = Define(45, 48);
        public static readonly Guid Format48bppRGB = Define(46, 48);
        public static readonly Guid Format48bppRGBFixedPoint = Define(47, 48);
        public static readonly Guid Format48bppRGBHalf = Define(48, 48);
        public static readonly Guid Format56bpp6ChannelsAlpha = Define(49, 56);
        public static readonly Guid Format56bpp7Channels = Define(50, 56);
        public static readonly Guid Format64bpp3ChannelsAlpha = Define(51, 64);
        public static readonly Guid Format64bpp4Channels = Define(52, 64);
        public static readonly Guid Format64bpp7ChannelsAlpha = Define(53, 64);
        public static readonly Guid Format64bpp8Channels = Define(54, 64);
        public static readonly Guid Format64bppBGRA = Define(55, 64);
        public static readonly Guid Format64bppBGRAFixedPoint = Define(56, 64);
        public static readonly Guid Format64bppCMYK = Define(57, 64);
        public static readonly Guid Format64bppPBGRA = Define(58, 64);
        public static readonly Guid Format64bppPRGBA = Define(59, 64);
        public static readonly Guid Format64bppPRGBAHalf = Define(60, 64);
        public static readonly Guid Format64bppRGB = Define(61, 64);
        public static readonly Guid Format64bppRGBA = Define(62, 64);
        public static readonly Guid Format64bppRGBAFixedPoint = Define(63, 64);
        public static readonly Guid Format64bppRGBAHalf = Define(64, 64);
        public static readonly Guid Format64bppRGBFixedPoint = Define(65, 64);
        public static readonly Guid Format64bppRGBHalf = Define(66, 64);
        public static readonly Guid Format72bpp8ChannelsAlpha = Define(67, 72);
        public static readonly Guid Format80bpp4ChannelsAlpha = Define(68, 80);
        public static readonly Guid Format80bpp5Channels = Define(69, 80);
        public static readonly Guid Format80bppCMYKAlpha = Define(70, 80);
        public static readonly Guid Format96bpp5ChannelsAlpha = Define(71, 96);
        public static readonly Guid Format96bpp6Channels = Define(72, 96);
        public static readonly Guid Format96bppRGBFixedPoint = Define(73, 96);
        public static readonly Guid Format96bppRGBFloat = Define(74, 96);
        public static readonly Guid Format112bpp6ChannelsAlpha = Define(75, 112);
        public static readonly Guid Format112bpp7Channels = Define(76, 112);
        public static readonly Guid Format128bpp7ChannelsAlpha = Define(77, 128);
        public static readonly Guid Format128bpp8Channels = Define(78, 128);
        public static readonly Guid Format128bppPRGBAFloat = Define(79, 128);
        public static readonly Guid Format128bppRGBAFixedPoint = Define(80, 128);
        public static readonly Guid Format128bppRGBAFloat = Define(81, 128);
        public static readonly Guid Format128bppRGBFixedPoint = Define(82, 128);
        public static readonly Guid Format128bppRGBFloat = Define(83, 128);
        public static readonly Guid Format144bpp8ChannelsAlpha = Define(84, 144);

        private static Guid Define(int n, int bpp)
        {
            var guid = new Guid(0x6fddc324, 0x4e03, 0x4bfe, 0xb1, 0x85, 0x3d, 0x77, 0x76, 0x8d, 0xc9, (byte)n);
            _bpp[guid] = bpp;
            return guid;
        }

        internal static int BitsPerPixel(Guid format)
        {
            int bpp;
            if (!_bpp.TryGetValue(format, out bpp))
            {
                throw new NotSupportedException("Unknown pixel format " + format + ".");
            }
            return bpp;
        }

        // The formats that GDI+ holds as they are (same byte layout), both ways.
        private static readonly Dictionary<Guid, Gdi.PixelFormat> _toGdi = new Dictionary<Guid, Gdi.PixelFormat>
        {
            { Format1bppIndexed, Gdi.PixelFormat.Format1bppIndexed },
            { Format4bppIndexed, Gdi.PixelFormat.Format4bppIndexed },
            { Format8bppIndexed, Gdi.PixelFormat.Format8bppIndexed },
            { Format16bppGray, Gdi.PixelFormat.Format16bppGrayScale },
            { Format16bppBGR555, Gdi.PixelFormat.Format16bppRgb555 },
            { Format16bppBGR565, Gdi.PixelFormat.Format16bppRgb565 },
            { Format16bppBGRA5551, Gdi.PixelFormat.Format16bppArgb1555 },
            { Format24bppBGR, Gdi.PixelFormat.Format24bppRgb },
            { Format32bppBGR, Gdi.PixelFormat.Format32bppRgb },
            { Format32bppBGRA, Gdi.PixelFormat.Format32bppArgb },
            { Format32bppPBGRA, Gdi.PixelFormat.Format32bppPArgb },
            { Format48bppBGR, Gdi.PixelFormat.Format48bppRgb },
            { Format64bppBGRA, Gdi.PixelFormat.Format64bppArgb },
            { Format64bppPBGRA, Gdi.PixelFormat.Format64bppPArgb },
        };

        internal static Gdi.PixelFormat ToGdi(Guid format)
        {
            Gdi.PixelFormat gdi;
            return _toGdi.TryGetValue(format, out gdi) ? gdi : Gdi.PixelFormat.Undefined;
        }

        internal static Guid FromGdi(Gdi.PixelFormat gdi)
        {
            foreach (var pair in _toGdi)
            {
                if (pair.Value == gdi)
                {
                    return pair.Key;
                }
            }
            return Guid.Empty;
        }

        internal static bool IsIndexed(Guid format)
        {
            return format == Format1bppIndexed || format == Format2bppIndexed || format == Format4bppIndexed
                || format == Format8bppIndexed;
        }
    }

    /// <summary>Container format GUIDs (this stand-in uses the GDI+ image format GUIDs).</summary>
    public static class ContainerFormatGuids
    {
        public static readonly Guid Bmp = ImageFormat.Bmp.Guid;
        public static readonly Guid Gif = ImageFormat.Gif.Guid;
        public static readonly Guid Ico = ImageFormat.Icon.Guid;
        public static readonly Guid Jpeg = ImageFormat.Jpeg.Guid;
        public static readonly Guid Png = ImageFormat.Png.Guid;
        public static readonly Guid Tiff = ImageFormat.Tiff.Guid;
        public static readonly Guid Wmp = new Guid("57a37caa-367a-4540-916b-f183c5093a4b");
    }

    public enum BitmapCreateCacheOption
    {
        NoCache = 0,
        CacheOnDemand = 1,
        CacheOnLoad = 2,
    }

    public enum DecodeOptions
    {
        CacheOnDemand = 0,
        CacheOnLoad = 1,
    }

    [Flags]
    public enum BitmapLockFlags
    {
        Read = 1,
        Write = 2,
    }

    public enum PaletteType
    {
        Custom = 0,
        FixedBW = 2,
        FixedGray4 = 10,
        FixedGray16 = 11,
        FixedGray256 = 12,
    }

    public enum BitmapDitherType
    {
        None = 0,
    }

    public enum BitmapInterpolationMode
    {
        NearestNeighbor = 0,
        Linear = 1,
        Cubic = 2,
        Fant = 3,
    }

    [Flags]
    public enum BitmapTransformOptions
    {
        Rotate0 = 0,
        Rotate90 = 1,
        Rotate180 = 2,
        Rotate270 = 3,
        FlipHorizontal = 8,
        FlipVertical = 16,
    }

    public enum PngFilterOption
    {
        Unspecified = 0,
        None = 1,
        Sub = 2,
        Up = 3,
        Average = 4,
        Paeth = 5,
        Adaptive = 6,
    }

    public enum TiffCompressionOption
    {
        DontCare = 0,
        None = 1,
        CCITT3 = 2,
        CCITT4 = 3,
        LZW = 4,
        RLE = 5,
        ZIP = 6,
        LZWHDifferencing = 7,
    }

    public class ImagingFactory : ComObject
    {
        public static ImagingFactory Create()
        {
            return new ImagingFactory();
        }

        public Bitmap CreateBitmap(int width, int height, Guid pixelFormat, BitmapCreateCacheOption option)
        {
            var bitmap = new Bitmap();
            bitmap.Allocate(width, height, pixelFormat);
            return bitmap;
        }

        public Bitmap CreateBitmapFromSource(BitmapSource source, BitmapCreateCacheOption option)
        {
            int w = 0, h = 0;
            source.GetSize(ref w, ref h);
            return CreateBitmapFromSourceRect(source, 0, 0, w, h);
        }

        public Bitmap CreateBitmapFromSourceRect(BitmapSource source, int x, int y, int width, int height)
        {
            var bitmap = new Bitmap();
            bitmap.CopyFrom(source, x, y, width, height);
            return bitmap;
        }

        public BitmapDecoder CreateDecoder(Guid containerFormat)
        {
            return new BitmapDecoder(containerFormat);
        }

        public Palette CreatePalette()
        {
            return new Palette();
        }

        public FormatConverter CreateFormatConverter()
        {
            return new FormatConverter();
        }
    }

    public class ImagingFactory2 : ImagingFactory
    {
        public static new ImagingFactory2 Create()
        {
            return new ImagingFactory2();
        }
    }

    /// <summary>A .NET stream as the decoders and encoders take it.</summary>
    public class WicStream : ComObject
    {
        public static WicStream Create(ImagingFactory factory, IO.Stream stream)
        {
            return new WicStream { Stream = stream };
        }

        public IO.Stream Stream { get; private set; }
    }

    /// <summary>Colour table of indexed bitmaps (ARGB values).</summary>
    public class Palette : ComObject
    {
        private uint[] _colors = new uint[0];
        private PaletteType _type;

        public PaletteType GetTypeInfo()
        {
            return _type;
        }

        public bool HasAlpha()
        {
            return Array.Exists(_colors, c => (c >> 24) != 0xFF);
        }

        public int GetColorCount()
        {
            return _colors.Length;
        }

        public int GetColors(int count, IntPtr colors)
        {
            count = Math.Min(count, _colors.Length);
            Marshal.Copy((int[])(object)_colors, 0, colors, count);
            return count;
        }

        public void Initialize(IntPtr colors, int count)
        {
            var values = new int[count];
            if (count > 0)
            {
                Marshal.Copy(colors, values, 0, count);
            }
            _colors = (uint[])(object)values;
            _type = PaletteType.Custom;
        }

        public void Initialize(PaletteType type, bool addTransparentColor)
        {
            int grays = type == PaletteType.FixedBW ? 2 : type == PaletteType.FixedGray4 ? 4
                : type == PaletteType.FixedGray16 ? 16 : type == PaletteType.FixedGray256 ? 256 : 0;
            var list = new List<uint>();
            for (int i = 0; i < grays; i++)
            {
                uint v = (uint)(i * 255 / (grays - 1));
                list.Add(0xFF000000 | v << 16 | v << 8 | v);
            }
            if (addTransparentColor)
            {
                list.Add(0);
            }
            _colors = list.ToArray();
            _type = type;
        }

        /// <summary>The most frequent colours of the source (its 32 bpp form), at most colorCount of them.</summary>
        public void Initialize(BitmapSource source, int colorCount, bool addTransparentColor)
        {
            // In this stub exact colours are ranked by how often they occur; WIC builds an
            // optimized palette, which can hold colours that are not in the image.
            var counts = new Dictionary<uint, int>();
            using (var gdi = GdiImaging.ToGdi(source, Gdi.PixelFormat.Format32bppArgb))
            {
                for (int y = 0; y < gdi.Height; y++)
                {
                    for (int x = 0; x < gdi.Width; x++)
                    {
                        uint c = (uint)gdi.GetPixel(x, y).ToArgb();
                        int n;
                        counts.TryGetValue(c, out n);
                        counts[c] = n + 1;
                    }
                }
            }
            var list = new List<KeyValuePair<uint, int>>(counts);
            list.Sort((a, b) => b.Value.CompareTo(a.Value));
            int max = addTransparentColor ? colorCount - 1 : colorCount;
            var colors = new List<uint>();
            for (int i = 0; i < list.Count && i < max; i++)
            {
                colors.Add(list[i].Key);
            }
            if (addTransparentColor)
            {
                colors.Add(0);
            }
            _colors = colors.ToArray();
            _type = PaletteType.Custom;
        }

        internal uint[] Colors
        {
            get { return _colors; }
        }

        internal void CopyFrom(Palette other)
        {
            _colors = (uint[])other._colors.Clone();
            _type = other._type;
        }
    }

    /// <summary>Pixels in memory: size, resolution, pixel format, rows of stride bytes, palette.</summary>
    public class BitmapSource : ComObject
    {
        internal int _width;
        internal int _height;
        internal double _dpiX = 96;
        internal double _dpiY = 96;
        internal Guid _format;
        internal int _stride;
        internal IntPtr _bits;
        internal Palette _palette;

        internal void Allocate(int width, int height, Guid format)
        {
            FreeBits();
            _width = width;
            _height = height;
            _format = format;
            _stride = ((width * PixelFormat.BitsPerPixel(format) + 7) / 8 + 3) & ~3;
            int size = Math.Max(1, _stride * height);
            _bits = Marshal.AllocHGlobal(size);
            Marshal.Copy(new byte[size], 0, _bits, size);
        }

        /// <summary>Takes over the pixels of another source (a rectangle of them).</summary>
        internal void CopyFrom(BitmapSource source, int x, int y, int width, int height)
        {
            if (x < 0 || y < 0 || width <= 0 || height <= 0 || x + width > source._width || y + height > source._height)
            {
                throw new ArgumentException("The rectangle lies outside the source.");
            }
            int bpp = PixelFormat.BitsPerPixel(source._format);
            if ((x * bpp & 7) != 0)
            {
                throw new ArgumentException("The rectangle does not start on a byte.");
            }
            Allocate(width, height, source._format);
            _dpiX = source._dpiX;
            _dpiY = source._dpiY;
            int rowSize = (width * bpp + 7) / 8;
            for (int i = 0; i < height; i++)
            {
                DXUtil.CopyMemory(_bits + i * _stride, source._bits + (y + i) * source._stride + x * bpp / 8, rowSize);
            }
            if (source._palette != null)
            {
                _palette = new Palette();
                _palette.CopyFrom(source._palette);
            }
        }

        public void GetSize(ref int width, ref int height)
        {
            width = _width;
            height = _height;
        }

        public void GetResolution(ref double dpiX, ref double dpiY)
        {
            dpiX = _dpiX;
            dpiY = _dpiY;
        }

        public Guid GetPixelFormat()
        {
            return _format;
        }

        private void FreeBits()
        {
            if (_bits != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_bits);
                _bits = IntPtr.Zero;
            }
        }

        protected override void Dispose(bool disposing)
        {
            FreeBits();
        }

        ~BitmapSource()
        {
            FreeBits();
        }
    }

    public class Bitmap : BitmapSource
    {
        /// <summary>Locks the whole bitmap (rect IntPtr.Zero) or the rectangle (X, Y, Width, Height ints) it points at.</summary>
        public BitmapLock Lock(IntPtr rect, BitmapLockFlags flags)
        {
            // In this stub the flags and the rectangle's width and height are ignored and no
            // bounds are checked; WIC refuses a rectangle outside the bitmap and a second lock
            // while a write lock is held.
            int x = 0, y = 0;
            if (rect != IntPtr.Zero)
            {
                x = Marshal.ReadInt32(rect);
                y = Marshal.ReadInt32(rect, 4);
            }
            return new BitmapLock(_bits + y * _stride + x * PixelFormat.BitsPerPixel(_format) / 8, _stride);
        }

        public void SetResolution(double dpiX, double dpiY)
        {
            // GDI+, which shows these bitmaps, takes no resolution of 0 (Mono's bitmaps made in
            // memory have it): the bitmap then keeps its own.
            if (dpiX <= 0 || dpiY <= 0) return;
            _dpiX = dpiX;
            _dpiY = dpiY;
        }

        public void SetPalette(Palette palette)
        {
            _palette = new Palette();
            _palette.CopyFrom(palette);
        }

        /// <summary>Copies the bitmap's palette into palette; false when it has none.</summary>
        public bool CopyPalette(Palette palette, bool checkEmpty)
        {
            if (_palette == null || (checkEmpty && _palette.GetColorCount() == 0))
            {
                return false;
            }
            palette.CopyFrom(_palette);
            return true;
        }
    }

    public class BitmapLock : ComObject
    {
        private readonly IntPtr _data;
        private readonly int _stride;

        internal BitmapLock(IntPtr data, int stride)
        {
            _data = data;
            _stride = stride;
        }

        public IntPtr GetDataPointer()
        {
            return _data;
        }

        public int GetStride()
        {
            return _stride;
        }
    }

    /// <summary>Converts a source to another pixel format (through GDI+; indexed targets are not drawn to).</summary>
    public class FormatConverter : BitmapSource
    {
        public static FormatConverter Create(ImagingFactory factory)
        {
            return new FormatConverter();
        }

        /// <summary>
        /// Only formats with a GDI+ counterpart convert in this stub, and never to an indexed
        /// format; WIC's converter also produces indexed formats from a palette.
        /// </summary>
        public bool CanConvert(Guid source, Guid target)
        {
            return PixelFormat.ToGdi(source) != Gdi.PixelFormat.Undefined
                && PixelFormat.ToGdi(target) != Gdi.PixelFormat.Undefined && !PixelFormat.IsIndexed(target);
        }

        /// <summary>
        /// The dither type, palette, alpha threshold and palette type are ignored in this stub; WIC
        /// uses them when converting to an indexed format.
        /// </summary>
        public void Initialize(BitmapSource source, Guid format, BitmapDitherType dither, Palette palette,
                               double alphaThresholdPercent, PaletteType paletteType)
        {
            if (!CanConvert(source._format, format))
            {
                throw new NotSupportedException("No conversion between these pixel formats.");
            }
            using (var gdi = GdiImaging.ToGdi(source, PixelFormat.ToGdi(format)))
            {
                GdiImaging.FromGdi(gdi, this);
            }
            _dpiX = source._dpiX;
            _dpiY = source._dpiY;
        }
    }

    /// <summary>Resizes a source (through GDI+).</summary>
    public class BitmapScaler : BitmapSource
    {
        public static BitmapScaler Create(ImagingFactory factory)
        {
            return new BitmapScaler();
        }

        public void Initialize(BitmapSource source, int width, int height, BitmapInterpolationMode mode)
        {
            Gdi.PixelFormat target = PixelFormat.ToGdi(source._format);
            if (target == Gdi.PixelFormat.Undefined || PixelFormat.IsIndexed(source._format))
            {
                target = Gdi.PixelFormat.Format32bppPArgb;
            }
            using (var gdi = GdiImaging.ToGdi(source, Gdi.PixelFormat.Format32bppPArgb))
            using (var scaled = new System.Drawing.Bitmap(width, height, target))
            {
                using (var g = Graphics.FromImage(scaled))
                {
                    // Linear, Cubic and Fant all scale bicubic in this stub; WIC scales with each
                    // mode as named.
                    g.InterpolationMode = mode == BitmapInterpolationMode.NearestNeighbor
                        ? System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor
                        : System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                    using (var attributes = new ImageAttributes())
                    {
                        attributes.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
                        g.DrawImage(gdi, new Rectangle(0, 0, width, height), 0, 0, gdi.Width, gdi.Height,
                                    GraphicsUnit.Pixel, attributes);
                    }
                }
                GdiImaging.FromGdi(scaled, this);
            }
            _dpiX = source._dpiX;
            _dpiY = source._dpiY;
        }
    }

    /// <summary>Metadata of an image: its GDI+ property items, by the path "/{ushort=id}".</summary>
    public class MetadataQueryReader : ComObject
    {
        private readonly Dictionary<string, object> _items = new Dictionary<string, object>();

        /// <summary>
        /// This stub gives only top-level paths over the raw bytes of each property item; WIC paths
        /// are nested by container block and give typed values.
        /// </summary>
        internal MetadataQueryReader(Image image)
        {
            foreach (PropertyItem item in image.PropertyItems)
            {
                _items["/{ushort=" + item.Id + "}"] = item.Value;
            }
        }

        public IEnumerable<string> QueryPaths
        {
            get { return new List<string>(_items.Keys); }
        }

        public Result TryGetMetadataByName(string path, ref object value)
        {
            object found;
            bool ok = _items.TryGetValue(path, out found);
            if (ok)
            {
                value = found;
            }
            return new Result(ok);
        }
    }

    public class BitmapFrameDecode : BitmapSource
    {
        internal Image _image;

        public MetadataQueryReader GetMetadataQueryReader()
        {
            return new MetadataQueryReader(_image);
        }
    }

    /// <summary>Decodes a stream with GDI+; a decoder made for one container refuses the others.</summary>
    public class BitmapDecoder : ComObject
    {
        private readonly Guid _expected;
        private System.Drawing.Bitmap _image;

        internal BitmapDecoder(Guid expected)
        {
            _expected = expected;
        }

        public static BitmapDecoder Create(ImagingFactory factory, WicStream stream, DecodeOptions options)
        {
            var decoder = new BitmapDecoder(Guid.Empty);
            decoder.Initialize(stream, options);
            return decoder;
        }

        /// <summary>Decodes a .NET stream; the vendor id picks no particular codec here.</summary>
        public static BitmapDecoder Create(ImagingFactory factory, IO.Stream stream, Guid vendor, DecodeOptions options)
        {
            return Create(factory, WicStream.Create(factory, stream), options);
        }

        public void Initialize(WicStream stream, DecodeOptions options)
        {
            var image = new System.Drawing.Bitmap(stream.Stream);
            if (_expected != Guid.Empty && image.RawFormat.Guid != _expected)
            {
                image.Dispose();
                throw new FormatException("The stream does not hold an image of the decoder's format.");
            }
            _image = image;
        }

        public Guid GetContainerFormat()
        {
            return _image.RawFormat.Guid;
        }

        public MetadataQueryReader GetMetadataQueryReader()
        {
            return new MetadataQueryReader(_image);
        }

        /// <summary>
        /// The index is ignored in this stub; WIC returns the frame at the index and fails when it
        /// is out of range.
        /// </summary>
        public BitmapFrameDecode GetFrame(int index)
        {
            var frame = new BitmapFrameDecode { _image = _image };
            GdiImaging.FromGdi(_image, frame);
            return frame;
        }

        protected override void Dispose(bool disposing)
        {
            if (_image != null)
            {
                _image.Dispose();
                _image = null;
            }
        }
    }

    public class BmpBitmapDecoder : BitmapDecoder
    {
        private BmpBitmapDecoder() : base(ContainerFormatGuids.Bmp) { }

        public static BmpBitmapDecoder Create(ImagingFactory factory) { return new BmpBitmapDecoder(); }
    }

    public class GifBitmapDecoder : BitmapDecoder
    {
        private GifBitmapDecoder() : base(ContainerFormatGuids.Gif) { }

        public static GifBitmapDecoder Create(ImagingFactory factory) { return new GifBitmapDecoder(); }
    }

    public class JpegBitmapDecoder : BitmapDecoder
    {
        private JpegBitmapDecoder() : base(ContainerFormatGuids.Jpeg) { }

        public static JpegBitmapDecoder Create(ImagingFactory factory) { return new JpegBitmapDecoder(); }
    }

    public class WmpBitmapDecoder : BitmapDecoder
    {
        /// <summary>
        /// GDI+ has no JPEG XR codec, so decoding fails in this stub where WIC decodes.
        /// </summary>
        private WmpBitmapDecoder() : base(ContainerFormatGuids.Wmp) { }

        public static WmpBitmapDecoder Create(ImagingFactory factory) { return new WmpBitmapDecoder(); }
    }

    public class PngBitmapDecoder : BitmapDecoder
    {
        private PngBitmapDecoder() : base(ContainerFormatGuids.Png) { }

        public static PngBitmapDecoder Create(ImagingFactory factory) { return new PngBitmapDecoder(); }
    }

    public class TiffBitmapDecoder : BitmapDecoder
    {
        private TiffBitmapDecoder() : base(ContainerFormatGuids.Tiff) { }

        public static TiffBitmapDecoder Create(ImagingFactory factory) { return new TiffBitmapDecoder(); }
    }

    /// <summary>The encoder options of a frame (GDI+ uses the JPEG quality; the others are kept only).</summary>
    public class BitmapEncoderOptions
    {
        public bool EnableV5Header32bppBGRA { get; set; }
        public float ImageQuality { get; set; } = 0.9f;
        public BitmapTransformOptions BitmapTransform { get; set; }
        public bool SuppressApp0 { get; set; }
        public byte AlphaDataDiscard { get; set; }
        public byte AlphaQuality { get; set; }
        public bool CompressedDomainTranscode { get; set; }
        public byte FrequencyOrder { get; set; }
        public ushort HorizontalTileSlices { get; set; }
        public bool IgnoreOverlap { get; set; }
        public byte ImageDataDiscard { get; set; }
        public bool InterleavedAlpha { get; set; }
        public bool Lossless { get; set; }
        public byte Overlap { get; set; }
        public bool ProgressiveMode { get; set; }
        public byte Quality { get; set; }
        public bool StreamOnly { get; set; }
        public byte Subsampling { get; set; }
        public bool UseCodecOptions { get; set; }
        public ushort VerticalTileSlices { get; set; }
        public bool InterlaceOption { get; set; }
        public PngFilterOption FilterOption { get; set; }
        public float CompressionQuality { get; set; }
        public TiffCompressionOption TiffCompressionMethod { get; set; }
    }

    /// <summary>Writes the committed frame to the stream with GDI+ on Commit.</summary>
    public class BitmapEncoder : ComObject
    {
        private readonly IO.Stream _stream;
        private readonly ImageFormat _format;
        internal System.Drawing.Bitmap _frame;
        internal BitmapEncoderOptions _options;

        internal BitmapEncoder(IO.Stream stream, ImageFormat format)
        {
            _stream = stream;
            _format = format;
        }

        public void Commit()
        {
            if (_frame == null)
            {
                throw new InvalidOperationException("No frame was committed.");
            }
            ImageCodecInfo codec = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == _format.Guid);
            if (codec == null)
            {
                throw new NotSupportedException("No GDI+ encoder for this format.");
            }
            using (var parameters = new EncoderParameters(1))
            {
                parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)Math.Round(_options.ImageQuality * 100));
                _frame.Save(_stream, codec, _format == ImageFormat.Jpeg ? parameters : null);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (_frame != null)
            {
                _frame.Dispose();
                _frame = null;
            }
        }
    }

    public class BmpBitmapEncoder : BitmapEncoder
    {
        private BmpBitmapEncoder(IO.Stream s) : base(s, ImageFormat.Bmp) { }

        public static BmpBitmapEncoder Create(ImagingFactory factory, IO.Stream stream) { return new BmpBitmapEncoder(stream); }
    }

    public class GifBitmapEncoder : BitmapEncoder
    {
        private GifBitmapEncoder(IO.Stream s) : base(s, ImageFormat.Gif) { }

        public static GifBitmapEncoder Create(ImagingFactory factory, IO.Stream stream) { return new GifBitmapEncoder(stream); }
    }

    public class JpegBitmapEncoder : BitmapEncoder
    {
        private JpegBitmapEncoder(IO.Stream s) : base(s, ImageFormat.Jpeg) { }

        public static JpegBitmapEncoder Create(ImagingFactory factory, IO.Stream stream) { return new JpegBitmapEncoder(stream); }
    }

    public class WmpBitmapEncoder : BitmapEncoder
    {
        /// <summary>
        /// GDI+ has no JPEG XR encoder, so Commit throws in this stub where WIC encodes.
        /// </summary>
        private WmpBitmapEncoder(IO.Stream s) : base(s, new ImageFormat(ContainerFormatGuids.Wmp)) { }

        public static WmpBitmapEncoder Create(ImagingFactory factory, IO.Stream stream) { return new WmpBitmapEncoder(stream); }
    }

    public class PngBitmapEncoder : BitmapEncoder
    {
        private PngBitmapEncoder(IO.Stream s) : base(s, ImageFormat.Png) { }

        public static PngBitmapEncoder Create(ImagingFactory factory, IO.Stream stream) { return new PngBitmapEncoder(stream); }
    }

    public class TiffBitmapEncoder : BitmapEncoder
    {
        private TiffBitmapEncoder(IO.Stream s) : base(s, ImageFormat.Tiff) { }

        public static TiffBitmapEncoder Create(ImagingFactory factory, IO.Stream stream) { return new TiffBitmapEncoder(stream); }
    }

    public class BitmapFrameEncode : ComObject
    {
        private BitmapEncoder _encoder;
        private System.Drawing.Bitmap _image;

        public static BitmapFrameEncode Create(BitmapEncoder encoder)
        {
            return new BitmapFrameEncode { _encoder = encoder, Options = new BitmapEncoderOptions() };
        }

        public BitmapEncoderOptions Options { get; private set; }

        public void Initialize()
        {
            _encoder._options = Options;
        }

        /// <summary>Takes the source's pixels, or the rectangle (X, Y, Width, Height ints) that rect points at.</summary>
        public void WriteSource(BitmapSource source, IntPtr rect)
        {
            if (rect != IntPtr.Zero)
            {
                using (var part = new Bitmap())
                {
                    part.CopyFrom(source, Marshal.ReadInt32(rect), Marshal.ReadInt32(rect, 4),
                                  Marshal.ReadInt32(rect, 8), Marshal.ReadInt32(rect, 12));
                    _image = GdiImaging.ToGdi(part, Gdi.PixelFormat.Undefined);
                }
            }
            else
            {
                _image = GdiImaging.ToGdi(source, Gdi.PixelFormat.Undefined);
            }
        }

        public void Commit()
        {
            // This stub keeps one frame, and a later commit replaces the earlier one; WIC writes
            // every committed frame, and GIF and TIFF can hold several.
            _encoder._frame = _image;
            _image = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (_image != null)
            {
                _image.Dispose();
                _image = null;
            }
        }
    }

    /// <summary>Copies between the memory bitmaps and GDI+ bitmaps.</summary>
    internal static class GdiImaging
    {
        /// <summary>A GDI+ copy of the source, in gdiFormat (Undefined: the source's own format).</summary>
        internal static System.Drawing.Bitmap ToGdi(BitmapSource source, Gdi.PixelFormat gdiFormat)
        {
            Gdi.PixelFormat own = PixelFormat.ToGdi(source._format);
            if (own == Gdi.PixelFormat.Undefined)
            {
                throw new NotSupportedException("The pixel format has no GDI+ counterpart.");
            }
            var gdi = new System.Drawing.Bitmap(source._width, source._height, own);
            if (source._palette != null && PixelFormat.IsIndexed(source._format))
            {
                ColorPalette palette = gdi.Palette;
                uint[] colors = source._palette.Colors;
                for (int i = 0; i < colors.Length && i < palette.Entries.Length; i++)
                {
                    palette.Entries[i] = Color.FromArgb((int)colors[i]);
                }
                gdi.Palette = palette;
            }
            BitmapData data = gdi.LockBits(new Rectangle(0, 0, source._width, source._height), ImageLockMode.WriteOnly, own);
            try
            {
                int rowSize = (source._width * PixelFormat.BitsPerPixel(source._format) + 7) / 8;
                for (int i = 0; i < source._height; i++)
                {
                    DXUtil.CopyMemory(data.Scan0 + i * data.Stride, source._bits + i * source._stride, rowSize);
                }
            }
            finally
            {
                gdi.UnlockBits(data);
            }
            gdi.SetResolution((float)source._dpiX, (float)source._dpiY);
            if (gdiFormat == Gdi.PixelFormat.Undefined || gdiFormat == own)
            {
                return gdi;
            }
            using (gdi)
            {
                var converted = new System.Drawing.Bitmap(source._width, source._height, gdiFormat);
                converted.SetResolution((float)source._dpiX, (float)source._dpiY);
                using (var g = Graphics.FromImage(converted))
                {
                    g.DrawImage(gdi, new Rectangle(0, 0, source._width, source._height));
                }
                return converted;
            }
        }

        /// <summary>Fills target with the pixels of a GDI+ image (formats without a counterpart as 32 bpp BGRA).</summary>
        internal static void FromGdi(Image image, BitmapSource target)
        {
            var gdi = image as System.Drawing.Bitmap ?? new System.Drawing.Bitmap(image);
            Gdi.PixelFormat gdiFormat = gdi.PixelFormat;
            Guid format = PixelFormat.FromGdi(gdiFormat);
            if (format == Guid.Empty)
            {
                gdiFormat = Gdi.PixelFormat.Format32bppArgb;
                format = PixelFormat.Format32bppBGRA;
            }
            target.Allocate(gdi.Width, gdi.Height, format);
            target._dpiX = gdi.HorizontalResolution;
            target._dpiY = gdi.VerticalResolution;
            if (PixelFormat.IsIndexed(format))
            {
                target._palette = new Palette();
                Color[] entries = gdi.Palette.Entries;
                var values = new int[entries.Length];
                for (int i = 0; i < entries.Length; i++)
                {
                    values[i] = entries[i].ToArgb();
                }
                GCHandle handle = GCHandle.Alloc(values, GCHandleType.Pinned);
                try
                {
                    target._palette.Initialize(handle.AddrOfPinnedObject(), values.Length);
                }
                finally
                {
                    handle.Free();
                }
            }
            BitmapData data = gdi.LockBits(new Rectangle(0, 0, gdi.Width, gdi.Height), ImageLockMode.ReadOnly, gdiFormat);
            try
            {
                int rowSize = (gdi.Width * PixelFormat.BitsPerPixel(format) + 7) / 8;
                for (int i = 0; i < gdi.Height; i++)
                {
                    DXUtil.CopyMemory(target._bits + i * target._stride, data.Scan0 + i * data.Stride, rowSize);
                }
            }
            finally
            {
                gdi.UnlockBits(data);
                if (!ReferenceEquals(gdi, image))
                {
                    gdi.Dispose();
                }
            }
        }
    }
}
