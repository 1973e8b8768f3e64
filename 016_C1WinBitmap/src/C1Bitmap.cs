/*
 * Holds one WIC bitmap and moves pixels into and out of it. It decodes the bitmap from streams or
 * files, encodes it to six container formats, and copies pixel rows to and from byte arrays,
 * unmanaged memory, GDI+ bitmaps and Direct2D bitmaps. Each load or import builds a new native
 * bitmap and then calls ReadImageInfo, which refreshes the cached size, resolution and
 * pixel-format fields that the other methods check against. DiscardImage clears the bitmap and
 * those fields. Every row copy takes its byte length from the static bits-per-pixel table and
 * steps each side by its own stride. An imaging factory can be shared between an instance and the
 * results of Transform through a reference count, so only the last user disposes it.
 */
using System;
using System.Collections.Generic;
using C1.Util.DX;
using C1.Util.DX.Storage;
using C1.Util.DX.WIC;
using C1.Util.DX.Direct2D;
using C1.Util.DX.DXGI;
using WIC = C1.Util.DX.WIC;
using B = System.Drawing.Bitmap;
using Gdi = System.Drawing.Imaging;
using IO = System.IO;

namespace C1.Win.Bitmap
{
    /// <summary>
    /// Supports loading, storing and converting bitmaps used in various frameworks.
    /// </summary>
    public class C1Bitmap : IDisposable
    {
        /// <summary>
        /// The one native image this instance holds. Null means there is no pixel data, and every
        /// method that reads, writes, encodes or exports pixels throws "Image was not loaded" in
        /// that case.
        /// </summary>
        private WIC.Bitmap _bitmap;
        /// <summary>
        /// Creates every decoder, encoder, WIC stream, bitmap, palette and format converter used
        /// below. Whether it is disposed here depends on _shared.
        /// </summary>
        private WIC.ImagingFactory _imgFactory;
        /// <summary>
        /// Null when the factory came from outside through the public factory constructor, so
        /// Dispose never disposes it. Otherwise it counts the instances that use this factory: the
        /// creator and every bitmap made by Transform.
        /// </summary>
        private SharedFlag _shared;
        /// <summary>
        /// Set by ReadContainerInfo during Load or LoadMetadata. It is reset only by DiscardImage,
        /// so imports and CreateImage leave whatever value DiscardImage left.
        /// </summary>
        private ContainerFormat _containerFormat;
        /// <summary>
        /// Container-level metadata keyed by query path. It is filled only for GIF containers when
        /// ExtendedMetadata is on, and is null otherwise or after DiscardImage.
        /// </summary>
        private Dictionary<string, object> _globalMetadata;
        /// <summary>
        /// Metadata of frame 0 keyed by query path. It stays null when ExtendedMetadata is off,
        /// when the container is not in the range ReadFrameMetadata accepts, or when no path could
        /// be read.
        /// </summary>
        private Dictionary<string, object> _frameMetadata;
        /// <summary>
        /// Cached mirror of the native bitmap's format, filled by ReadImageInfo or CreateImage. Its
        /// integer value indexes the static tables, so row sizes and bounds checks depend on it
        /// staying in step with _bitmap.
        /// </summary>
        private PixelFormat _int_pixelFormat;
        /// <summary>
        /// Cached pixel size used by every bounds check on fragments. It is zero after
        /// DiscardImage.
        /// </summary>
        private int _int_pixelWidth;
        private int _int_pixelHeight;
        /// <summary>
        /// Cached resolution. It is copied into exported GDI+ and Direct2D bitmaps and kept equal
        /// to the native resolution by SetDpi and Import.
        /// </summary>
        private double _int_dpiX;
        private double _int_dpiY;
        /// <summary>
        /// True once the cached fields describe an image, even when no pixels are held (after
        /// LoadMetadata). DiscardImage resets the fields only when it is set, and CanConvertTo
        /// returns false while it is clear.
        /// </summary>
        private bool _imageCreated;
        /// <summary>
        /// When true, Load decodes with CacheOnLoad and reads GIF global metadata and frame
        /// metadata. When false, decoding is on demand and both dictionaries stay null.
        /// </summary>
        private bool _extendedMetadata;
        private bool _disposed;
        /// <summary>
        /// Indexed by the integer value of PixelFormat; slot 0 (Unknown) is never assigned.
        /// PixelFormatToGuid and CanConvertTo read it directly.
        /// </summary>
        private static Guid[] _pixelFormatToGuid;
        /// <summary>
        /// Reverse of _pixelFormatToGuid, built once in the static constructor from slots 1 and up.
        /// </summary>
        private static Dictionary<Guid, PixelFormat> _guidToPixelFormat;
        /// <summary>
        /// Bits per pixel indexed by the integer value of PixelFormat. It is the source of every
        /// row-size calculation, in the form (width * bits + 7) / 8.
        /// </summary>
        private static byte[] _bitsPerPixel;

        /// <summary>
        /// Reference count for an imaging factory used by several C1Bitmap instances. The instance
        /// that created the factory starts at 1, and the factory is disposed when the count returns
        /// to 0.
        /// </summary>
        private class SharedFlag
        {
            internal void Share()
            {
                // Called by the private copy constructor each time another instance starts using
                // the same factory.
                _shreddedCount++;
            }

            internal bool Release()
            {
                // Decrements first and then compares, so the caller that takes the count from 1 to
                // 0 is the one that disposes the factory. For example, a creator plus one
                // Transform result count 2; the first Release returns false and the second returns
                // true.
                return (--_shreddedCount) == 0;
            }

            /// <summary>
            /// Starts at 1 so that a factory created by the default constructor counts its creator
            /// without calling Share.
            /// </summary>
            private long _shreddedCount = 1;
        }

        /// <summary>
        /// Class that represents the color palette.
        /// </summary>
        public class Palette
        {
            #region FIELDS

            private PaletteType _type;
            /// <summary>
            /// Managed copy of the palette entries. In a predefined palette the list is
            /// informational, because WriteToPalette ignores it and uses only the type and alpha
            /// flag.
            /// </summary>
            private List<PaletteColor> _colors;
            private bool _hasAlpha;

            #endregion FIELDS

            #region PROPERTIES

            /// <summary>
            /// Palette type. Indicates whether it is used
            /// a predefined palette type or a custom palette.
            /// </summary>
            public PaletteType PaletteType
            {
                get { return _type; }
                set { _type = value; }
            }

            /// <summary>
            /// Indicates whether the palette contains alpha-channel.
            /// </summary>
            public bool HasAlpha
            {
                get { return _hasAlpha; }
                set { _hasAlpha = value; }
            }

            /// <summary>
            /// Color list of the palette.
            /// </summary>
            public List<PaletteColor> Colors
            {
                get { return _colors; }
            }

            #endregion PROPERTIES

            #region CONSTRUCTORS AND INTERNAL METHODS

            /// <summary>
            /// Default constructor. Creates a custom palette.
            /// </summary>
            public Palette()
            {
                // Starts empty; the caller fills Colors before handing the palette to SetPalette
                // or WriteToPalette.
                _colors = new List<PaletteColor>();
            }

            /// <summary>
            /// Copies type, alpha flag and every color out of a native palette, so the managed
            /// palette stays usable after the native one is disposed. All callers here dispose it
            /// right after this constructor returns.
            /// </summary>
            internal unsafe Palette(C1.Util.DX.WIC.Palette nativePalette)
            {
                _type = nativePalette.GetTypeInfo();
                _hasAlpha = nativePalette.HasAlpha();
                Int32 colorCount = nativePalette.GetColorCount();
                // A zero-length array pinned with fixed yields a null pointer, so the empty case
                // returns an empty list before any pinning takes place.
                if (colorCount == 0)
                {
                    _colors = new List<PaletteColor>();
                    return;
                }
                uint[] argbArray = new uint[colorCount];
                fixed (void* ptr = argbArray)
                {
                    // GetColors returns the number of entries it actually wrote, and the list
                    // below is sized by that count rather than by the requested one.
                    colorCount = nativePalette.GetColors(colorCount, new IntPtr(ptr));
                }
                _colors = new List<PaletteColor>(colorCount);
                for (int i = 0; i < colorCount; i++)
                {
                    // Each entry arrives as one packed 32-bit ARGB value and is wrapped into a
                    // PaletteColor.
                    _colors.Add(new PaletteColor(argbArray[i]));
                }
            }

            /// <summary>
            /// Loads this managed palette into a native one. Predefined types are rebuilt by the
            /// native side from the type and alpha flag alone, while custom palettes pass their
            /// color list as raw memory.
            /// </summary>
            internal unsafe void WriteToPalette(C1.Util.DX.WIC.Palette nativePalette)
            {
                // Any type other than Custom discards the Colors list entirely. Editing colors
                // therefore has effect only after PaletteType is set to Custom.
                if (_type != PaletteType.Custom)
                {
                    nativePalette.Initialize(_type, _hasAlpha);
                    return;
                }

                PaletteColor[] colorArray = _colors.ToArray();
                // The pinned PaletteColor array is handed over as raw memory, so PaletteColor's
                // in-memory layout is what the native palette reads as color entries. The pin
                // lasts only for the Initialize call.
                fixed (void* ptr = colorArray)
                {
                    nativePalette.Initialize(new IntPtr(ptr), colorArray.Length);
                }
            }

            #endregion CONSTRUCTORS AND INTERNAL METHODS
        }

        #region CONSTRUCTORS

        /// <summary>
        /// Creates a new bitmap.
        /// </summary>
        public C1Bitmap()
        {
            // Owns a new factory and starts its share count at 1. Dispose on this instance (or on
            // its last Transform result) disposes the factory.
            _imgFactory = WIC.ImagingFactory.Create();
            _shared = new SharedFlag();
        }

        /// <summary>
        /// When you call this constructor, C1Bitmap uses the factory passed as a parameter and
        /// doesn't dispose it on dispose of a class instance (used to optimize operation with many
        /// images).
        /// </summary>
        /// <param name="imagingFactory">The factory native object that provides support for WIC codecs.</param>
        public C1Bitmap(WIC.ImagingFactory imagingFactory)
        {
            // Leaves _shared null, so neither this instance nor bitmaps produced by its Transform
            // ever dispose the caller's factory. The caller keeps ownership and must keep it alive
            // while they are in use.
            _imgFactory = imagingFactory;
        }

        /// <summary>
        /// Used by Transform to create an empty bitmap on the same factory. No image or cached
        /// fields are copied; only the factory and, when present, its share counter.
        /// </summary>
        private C1Bitmap(C1Bitmap b)
        {
            WIC.ImagingFactory imgF = b._imgFactory;
            if (imgF != null)
            {
                _imgFactory = imgF;
                // A null counter means the factory was supplied from outside. The new instance
                // then also keeps _shared null and never disposes it.
                SharedFlag sh = b._shared;
                if (sh != null)
                {
                    _shared = sh;
                    sh.Share();
                }
            }
        }
        #endregion CONSTRUCTORS

        #region IDisposable Members

        /// <summary>
        /// Gets the disposed state of the current bitmap object.
        /// </summary>
        public bool IsDisposed
        {
            get { return _disposed; }
        }

        /// <summary>
        /// Releases all resources used by this class.
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) releases the image and possibly the factory. The finalizer is then
            // suppressed, because it would only set the flag again.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and optionally managed resources of the current class instance.
        /// </summary>
        /// <param name="disposing">Specifies whether the managed resources should be released.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The guard makes a second Dispose harmless. The finalizer path (disposing false)
            // skips everything inside and only marks the instance disposed, so native objects are
            // not touched from the finalizer thread.
            if (disposing && !_disposed)
            {
                DiscardImage();
                // Release is called only for counted factories. It returns true just for the last
                // user, so bitmaps made by Transform keep the factory alive until all of them and
                // their creator are disposed.
                if (_shared != null && _shared.Release())
                {
                    _imgFactory.Dispose();
                }
                _imgFactory = null;
                _shared = null;
            }
            // Set on both paths. After this, IsDisposed reports true even though only the
            // disposing path released anything.
            _disposed = true;
        }

        /// <summary>
        /// Destructor.Ensures the unmanaged resources are freed.
        /// </summary>
        ~C1Bitmap()
        {
            Dispose(false);
        }
        #endregion IDisposable Members


        #region PROPERTIES

        /// <summary>
        /// The factory in use, either created here or supplied by the caller. It becomes null after
        /// Dispose(true).
        /// </summary>
        public WIC.ImagingFactory ImagingFactory
        {
            get { return _imgFactory; }
        }

        /// <summary>
        /// The underlying native bitmap, or null when only metadata or nothing is loaded. The
        /// instance still owns it, and DiscardImage or the next load disposes it.
        /// </summary>
        public WIC.Bitmap NativeBitmap
        {
            get { return _bitmap; }
        }

        /// <summary>
        /// Tests the native bitmap itself. After LoadMetadata it is false while HasMetadata is
        /// true.
        /// </summary>
        public bool HasImage
        {
            get { return _bitmap != null; }
        }

        /// <summary>
        /// Reflects _imageCreated. It becomes true after CreateImage, any Load, LoadMetadata or
        /// successful Import, and false after DiscardImage.
        /// </summary>
        public bool HasMetadata
        {
            get { return _imageCreated; }
        }

        /// <summary>
        /// Reported for decoded images only. It reflects the decoder of the last Load or
        /// LoadMetadata call.
        /// </summary>
        public ContainerFormat ContainerFormat
        {
            get { return _containerFormat; }
        }

        public PixelFormat PixelFormat
        {
            get { return _int_pixelFormat; }
        }

        public int PixelWidth
        {
            get { return _int_pixelWidth; }
        }

        public int PixelHeight
        {
            get { return _int_pixelHeight; }
        }

        public double DpiX
        {
            get { return _int_dpiX; }
        }

        public double DpiY
        {
            get { return _int_dpiY; }
        }

        /// <summary>
        /// Must be set before Load or LoadMetadata to have any effect on the metadata dictionaries
        /// and on the decode caching mode.
        /// </summary>
        public bool ExtendedMetadata
        {
            get { return _extendedMetadata; }
            set { _extendedMetadata = value; }
        }

        /// <summary>
        /// Null unless a GIF was loaded with ExtendedMetadata on. Values are whatever objects the
        /// metadata reader returned.
        /// </summary>
        public Dictionary<string, object> GlobalMetadata
        {
            get { return _globalMetadata; }
        }

        public Dictionary<string, object> FrameMetadata
        {
            get { return _frameMetadata; }
        }
        #endregion PROPERTIES


        #region CREATE IMAGE
        /// <summary>
        /// Replaces any current image with a blank native bitmap of the given size and format at 96
        /// DPI. No container format or metadata is attached.
        /// </summary>
        public void CreateImage(int width, int height, PixelFormat pixelFormat)
        {
            // Discarding happens before validation, so a call with bad arguments still leaves the
            // instance with no image.
            DiscardImage();
            if (width <= 0 || height <= 0)
            {
                throw new ArgumentException("Unable to create an image of empty size.",
                                            width <= 0 ? "width" : "height");
            }
            // Unknown has no GUID in the table. Checking here gives a FormatException instead of
            // the ArgumentException PixelFormatToGuid would throw.
            if (pixelFormat == PixelFormat.Unknown)
            {
                throw new FormatException(string.Format("PixelFormat ({0}) of the image is unsupported.",
                                                        pixelFormat));
            }

            // CacheOnLoad makes the native bitmap hold its own pixel memory, which Lock later
            // exposes for direct row copies.
            _bitmap = _imgFactory.CreateBitmap(width, height, PixelFormatToGuid(pixelFormat),
                                               BitmapCreateCacheOption.CacheOnLoad);
            // The new image always starts at 96 DPI on both axes. The same value is written to the
            // native bitmap so that the cached fields and the native resolution agree.
            _int_dpiX = 96d;
            _int_dpiY = 96d;
            _bitmap.SetResolution(_int_dpiX, _int_dpiY);
            _int_pixelWidth = width;
            _int_pixelHeight = height;
            _int_pixelFormat = pixelFormat;
            _imageCreated = true;
        }

        /// <summary>
        /// Disposes the native bitmap and clears the cached description and metadata. The factory,
        /// share count and ExtendedMetadata setting are left untouched, so the instance can be
        /// loaded again.
        /// </summary>
        public void DiscardImage()
        {
            if (_bitmap != null)
            {
                _bitmap.Dispose();
                _bitmap = null;
            }
            // The reset runs whenever a description exists, including after LoadMetadata when no
            // bitmap is held. Resetting the dimensions to 0 makes every later fragment bounds
            // check fail until new data arrives.
            if (_imageCreated)
            {
                _imageCreated = false;
                _containerFormat = ContainerFormat.Unknown;
                _globalMetadata = null;
                _frameMetadata = null;
                _int_pixelWidth = 0;
                _int_pixelHeight = 0;
                _int_pixelFormat = PixelFormat.Unknown;
                _int_dpiX = 0d;
                _int_dpiY = 0d;
            }
        }
        #endregion CREATE IMAGE

        #region RESOLUTION AND SIZE
        /// <summary>
        /// Convenience form that applies the same value to both axes.
        /// </summary>
        public void SetDpi(double dpi)
        {
            SetDpi(dpi, dpi);
        }
        public void SetDpi(double dpiX, double dpiY)
        {
            if (_bitmap == null)
            {
                throw new Exception("Image was not loaded into C1Bitmap.");
            }

            // The native resolution is set first. If it throws, the cached fields keep their old
            // values and stay consistent with the bitmap.
            _bitmap.SetResolution(dpiX, dpiY);
            _int_dpiX = dpiX;
            _int_dpiY = dpiY;
        }

        /// <summary>
        /// The stride is the native row pitch in bytes, which can exceed the packed row size
        /// because of padding. The whole image is locked for reading only to query it.
        /// </summary>
        public int GetImageStride()
        {
            if (_bitmap == null)
            {
                throw new Exception("Image was not loaded into C1Bitmap.");
            }

            int stride;
            // The lock is released as soon as the stride is read, so callers get a number but no
            // access to pixel memory.
            using (BitmapLock bLock = _bitmap.Lock(IntPtr.Zero, BitmapLockFlags.Read))
            {
                stride = bLock.GetStride();
            }
            return stride;
        }
        #endregion RESOLUTION AND SIZE

        #region LOAD

        /// <summary>
        /// Lets the decoder be chosen from the stream itself, keeps the whole image and applies the
        /// given transforms in order.
        /// </summary>
        public void Load(IO.Stream stream, params BaseTransform[] transforms)
        {
            Load(stream, ContainerFormat.Unknown, null, transforms);
        }

        /// <summary>
        /// Decodes frame 0 of the stream into a new cached native bitmap. It discards the old image
        /// first and reads the container format and, with ExtendedMetadata, the metadata; then it
        /// runs the transforms and optionally crops. Later frames of multi-frame GIF or TIFF files
        /// are ignored.
        /// </summary>
        public void Load(IO.Stream stream, ContainerFormat containerFormat, ImageRect? imageRect, params BaseTransform[] transforms)
        {
            DiscardImage();

            WicStream wStream = null;
            BitmapFrameDecode frame = null;
            BitmapDecoder dec = null;

            // A known format selects its specific decoder up front. Unknown or any value not
            // listed leaves dec null so that BitmapDecoder.Create builds one from the stream
            // below. ICO has no dedicated class here and is created from its container GUID.
            switch (containerFormat)
            {
                case ContainerFormat.Bmp:
                    dec = BmpBitmapDecoder.Create(_imgFactory);
                    break;
                case ContainerFormat.Gif:
                    dec = GifBitmapDecoder.Create(_imgFactory);
                    break;
                case ContainerFormat.Ico:
                    dec = _imgFactory.CreateDecoder(ContainerFormatGuids.Ico);
                    break;
                case ContainerFormat.Jpeg:
                    dec = JpegBitmapDecoder.Create(_imgFactory);
                    break;
                case ContainerFormat.JpegXR:
                    dec = WmpBitmapDecoder.Create(_imgFactory);
                    break;
                case ContainerFormat.Png:
                    dec = PngBitmapDecoder.Create(_imgFactory);
                    break;
                case ContainerFormat.Tiff:
                    dec = TiffBitmapDecoder.Create(_imgFactory);
                    break;
            }

            try
            {
                wStream = WicStream.Create(_imgFactory, stream);
                // CacheOnLoad is needed when metadata is read, so that the decoder has the data at
                // hand for the query readers. Otherwise decoding is deferred until pixels are
                // requested.
                DecodeOptions options = _extendedMetadata ? DecodeOptions.CacheOnLoad : DecodeOptions.CacheOnDemand;
                if (dec == null)
                {
                    dec = BitmapDecoder.Create(_imgFactory, wStream, options);
                }
                else
                {
                    dec.Initialize(wStream, options);
                }
                // Runs before GetFrame, so _containerFormat is already set when ReadFrameMetadata
                // decides whether to read frame metadata.
                ReadContainerInfo(dec);
                frame = dec.GetFrame(0);
                if (_extendedMetadata)
                {
                    ReadFrameMetadata(frame);
                }
                // The crop rectangle is applied after the transforms, so its coordinates refer to
                // the transformed image. The native bitmap built there owns copied pixels, which
                // lets the frame, stream and decoder be released below.
                LoadFromFrame(frame, imageRect, transforms);
            }
            finally
            {
                // Released on success and on failure alike. On failure the instance is left
                // discarded, or only partly described if decoding failed after ReadContainerInfo.
                DXUtil.Dispose(ref frame);
                DXUtil.Dispose(ref wStream);
                DXUtil.Dispose(ref dec);
            }
        }

        /// <summary>
        /// Reads container format, optional metadata and the size, resolution and pixel format of
        /// frame 0 without keeping pixels. Afterwards HasMetadata is true while HasImage and
        /// NativeBitmap stay false/null, and pixel methods still throw.
        /// </summary>
        public void LoadMetadata(System.IO.Stream stream, ContainerFormat containerFormat)
        {
            DiscardImage();

            WicStream wStream = null;
            BitmapFrameDecode frame = null;
            BitmapDecoder dec = null;

            switch (containerFormat)
            {
                case ContainerFormat.Bmp:
                    dec = BmpBitmapDecoder.Create(_imgFactory);
                    break;
                case ContainerFormat.Gif:
                    dec = GifBitmapDecoder.Create(_imgFactory);
                    break;
                case ContainerFormat.Ico:
                    dec = _imgFactory.CreateDecoder(ContainerFormatGuids.Ico);
                    break;
                case ContainerFormat.Jpeg:
                    dec = JpegBitmapDecoder.Create(_imgFactory);
                    break;
                case ContainerFormat.JpegXR:
                    dec = WmpBitmapDecoder.Create(_imgFactory);
                    break;
                case ContainerFormat.Png:
                    dec = PngBitmapDecoder.Create(_imgFactory);
                    break;
                case ContainerFormat.Tiff:
                    dec = TiffBitmapDecoder.Create(_imgFactory);
                    break;
            }

            try
            {
                wStream = WicStream.Create(_imgFactory, stream);
                if (dec == null)
                {
                    // Metadata reading always uses CacheOnLoad here, regardless of
                    // ExtendedMetadata; only the dictionaries still depend on that flag.
                    dec = BitmapDecoder.Create(_imgFactory, wStream, DecodeOptions.CacheOnLoad);
                }
                else
                {
                    dec.Initialize(wStream, DecodeOptions.CacheOnLoad);
                }
                ReadContainerInfo(dec);
                frame = dec.GetFrame(0);
                if (_extendedMetadata)
                {
                    ReadFrameMetadata(frame);
                }
                // Fills the cached size, DPI and format straight from the frame. No native bitmap
                // is created, so _bitmap stays null.
                ReadImageInfo(frame);
            }
            finally
            {
                DXUtil.Dispose(ref frame);
                DXUtil.Dispose(ref wStream);
                DXUtil.Dispose(ref dec);
            }
        }

        /// <summary>
        /// Opens the file read-only and delegates to the stream overload. The file is closed once
        /// decoding has copied the pixels.
        /// </summary>
        public void Load(string fileName, params BaseTransform[] transforms)
        {
            using (var stream = new IO.FileStream(fileName, IO.FileMode.Open, IO.FileAccess.Read))
            {
                Load(stream, transforms);
            }
        }

        /// <summary>
        /// File form of the overload with explicit container format and crop rectangle.
        /// </summary>
        public void Load(string fileName, ContainerFormat containerFormat, ImageRect? imageRect, params BaseTransform[] transforms)
        {
            using (var stream = new IO.FileStream(fileName, IO.FileMode.Open, IO.FileAccess.Read))
            {
                Load(stream, containerFormat, imageRect, transforms);
            }
        }

        /// <summary>
        /// File form of LoadMetadata. The file is held open only while the frame header and
        /// metadata are read.
        /// </summary>
        public void LoadMetadata(string fileName, ContainerFormat containerFormat)
        {
            using (var stream = new IO.FileStream(fileName, IO.FileMode.Open, IO.FileAccess.Read))
            {
                LoadMetadata(stream, containerFormat);
            }
        }

        /// <summary>
        /// Maps the decoder's container GUID to the ContainerFormat enum; an unrecognized GUID
        /// gives Unknown. For GIF with ExtendedMetadata it also collects the container-level
        /// metadata.
        /// </summary>
        private void ReadContainerInfo(BitmapDecoder dec)
        {
            Guid containerGuid = dec.GetContainerFormat();
            if (containerGuid == ContainerFormatGuids.Png)
            {
                _containerFormat = ContainerFormat.Png;
            }
            else if (containerGuid == ContainerFormatGuids.Jpeg)
            {
                _containerFormat = ContainerFormat.Jpeg;
            }
            else if (containerGuid == ContainerFormatGuids.Gif)
            {
                _containerFormat = ContainerFormat.Gif;
                // Global metadata is gathered only for GIF. Other containers leave _globalMetadata
                // as DiscardImage left it, null.
                if (_extendedMetadata)
                {
                    MetadataQueryReader queryReader = dec.GetMetadataQueryReader();
                    if (queryReader != null)
                    {
                        _globalMetadata = new Dictionary<string, object>();
                        object value = null;
                        // Each query path is looked up by name, and paths whose lookup does not
                        // succeed are skipped. The value variable is reused across iterations and
                        // passed by reference into each lookup.
                        foreach (string path in queryReader.QueryPaths)
                        {
                            if (queryReader.TryGetMetadataByName(path, ref value).Success)
                            {
                                // Add throws on a repeated key, so this relies on the reader
                                // listing each path once.
                                _globalMetadata.Add(path, value);
                            }
                        }
                        queryReader.Dispose();
                    }
                }
            }
            else if (containerGuid == ContainerFormatGuids.Ico)
            {
                _containerFormat = ContainerFormat.Ico;
            }
            else if (containerGuid == ContainerFormatGuids.Tiff)
            {
                _containerFormat = ContainerFormat.Tiff;
            }
            else if (containerGuid == ContainerFormatGuids.Bmp)
            {
                _containerFormat = ContainerFormat.Bmp;
            }
            else if (containerGuid == ContainerFormatGuids.Wmp)
            {
                _containerFormat = ContainerFormat.JpegXR;
            }
            else
            {
                _containerFormat = ContainerFormat.Unknown;
            }
        }

        /// <summary>
        /// Gathers every readable metadata value of the frame, keyed by query path. Only GIF and
        /// the ContainerFormat values lying numerically from Jpeg to Tiff inclusive are queried, so
        /// the declaration order of that enum decides which containers qualify.
        /// </summary>
        private void ReadFrameMetadata(BitmapFrameDecode frame)
        {
            ContainerFormat container = _containerFormat;
            if (container == ContainerFormat.Gif
                || (container >= ContainerFormat.Jpeg && container <= ContainerFormat.Tiff))
            {
                MetadataQueryReader queryReader = frame.GetMetadataQueryReader();
                if (queryReader != null)
                {
                    Dictionary<string, object> metadata = null;
                    object value = null;
                    foreach (string path in queryReader.QueryPaths)
                    {
                        if (queryReader.TryGetMetadataByName(path, ref value).Success)
                        {
                            // The dictionary is created lazily. A frame with no readable paths
                            // leaves _frameMetadata null rather than empty.
                            if (metadata == null)
                            {
                                metadata = new Dictionary<string, object>();
                            }
                            metadata.Add(path, value);
                        }
                    }
                    _frameMetadata = metadata;
                    // The reader is disposed only on the normal path; the dictionary is kept
                    // regardless.
                    queryReader.Dispose();
                }
            }

        }
        #endregion LOAD

        #region SAVE TO FORMAT

        #region MAIN SAVE
        /// <summary>
        /// Dispatches to the format-specific encoder. The options object is cast to that format's
        /// options type, so a null passes through, while options of another format's type raise
        /// InvalidCastException. Any format without an encoder, such as Ico or Unknown, throws
        /// ArgumentException.
        /// </summary>
        public void Save(IO.Stream stream, ContainerFormat format, BaseOptions options = null)
        {
            switch (format)
            {
                case ContainerFormat.Bmp:
                    SaveAsBmp(stream, (BmpOptions)options);
                    break;
                case ContainerFormat.Gif:
                    SaveAsGif(stream, (GifOptions)options);
                    break;
                case ContainerFormat.Jpeg:
                    SaveAsJpeg(stream, (JpegOptions)options);
                    break;
                case ContainerFormat.JpegXR:
                    SaveAsJpegXR(stream, (JpegXROptions)options);
                    break;
                case ContainerFormat.Png:
                    SaveAsPng(stream, (PngOptions)options);
                    break;
                case ContainerFormat.Tiff:
                    SaveAsTiff(stream, (TiffOptions)options);
                    break;
                default:
                    throw new ArgumentException(string.Format("No encoder for {0} format.", format),
                                               "format");
            }
        }
        #endregion

        #region SAVE OPTIONS CLASSES
        #region SAVE AS BMP
        /// <summary>
        /// Encodes the whole image, or options.SourceRect of it, as a single BMP frame into the
        /// stream. The image itself is not changed.
        /// </summary>
        public unsafe void SaveAsBmp(IO.Stream stream, BmpOptions options)
        {
            if (_bitmap == null)
            {
                throw new Exception("Image was not loaded into C1Bitmap.");
            }

            using (BmpBitmapEncoder encoder = BmpBitmapEncoder.Create(_imgFactory, stream))
            {
                // The frame is created before options are applied because its Options property bag
                // is where the encoder settings are written.
                BitmapFrameEncode frame = BitmapFrameEncode.Create(encoder);
                if (options != null)
                {
                    // Only options given a value are written, so unset ones keep the encoder's
                    // defaults.
                    if (options.EnableV5Header32bppBGRA.HasValue)
                    {
                        frame.Options.EnableV5Header32bppBGRA = options.EnableV5Header32bppBGRA.Value;
                    }
                }
                // Initialize consumes the property bag, so every option must be set before this
                // call; settings made afterwards would not reach the encoder.
                frame.Initialize();
                // A null rectangle pointer asks WriteSource for the full image. Otherwise the
                // rectangle is copied to a local so its address can be passed as a native pointer
                // for the duration of the call.
                if (options == null || options.SourceRect == null)
                {
                    frame.WriteSource(_bitmap, IntPtr.Zero);
                }
                else
                {
                    ImageRect srcRect = options.SourceRect.Value;
                    frame.WriteSource(_bitmap, new IntPtr(&srcRect));
                }
                // The frame must be committed before the encoder, which then finishes the
                // container and writes it to the stream.
                frame.Commit();
                encoder.Commit();

                // The frame is released inside the using block, before the encoder it belongs to
                // is disposed.
                frame.Dispose();
            }
        }
        #endregion

        #region SAVE AS GIF
        /// <summary>
        /// Same encoding sequence as SaveAsBmp, but GIF has no encoder options beyond the optional
        /// source rectangle.
        /// </summary>
        public unsafe void SaveAsGif(IO.Stream stream, GifOptions options)
        {
            if (_bitmap == null)
            {
                throw new Exception("Image was not loaded into C1Bitmap.");
            }

            using (GifBitmapEncoder encoder = GifBitmapEncoder.Create(_imgFactory, stream))
            {
                // The frame is initialized immediately because there is nothing to put into its
                // property bag.
                BitmapFrameEncode frame = BitmapFrameEncode.Create(encoder);
                frame.Initialize();
                if (options == null || options.SourceRect == null)
                {
                    frame.WriteSource(_bitmap, IntPtr.Zero);
                }
                else
                {
                    ImageRect srcRect = options.SourceRect.Value;
                    frame.WriteSource(_bitmap, new IntPtr(&srcRect));
                }
                frame.Commit();
                encoder.Commit();

                frame.Dispose();
            }
        }
        #endregion

        #region SAVE AS JPEG
        /// <summary>
        /// Same encoding sequence as SaveAsBmp, with JPEG quality, transform and APP0 suppression
        /// options written into the frame's property bag first.
        /// </summary>
        public unsafe void SaveAsJpeg(IO.Stream stream, JpegOptions options)
        {
            if (_bitmap == null)
            {
                throw new Exception("Image was not loaded into C1Bitmap.");
            }

            using (JpegBitmapEncoder encoder = JpegBitmapEncoder.Create(_imgFactory, stream))
            {
                BitmapFrameEncode frame = BitmapFrameEncode.Create(encoder);
                // Each nullable option is applied only when set, so a JpegOptions holding only
                // SourceRect encodes with default quality.
                if (options != null)
                {
                    if (options.ImageQuality.HasValue)
                    {
                        frame.Options.ImageQuality = options.ImageQuality.Value;
                    }
                    if (options.TransformOptions.HasValue)
                    {
                        frame.Options.BitmapTransform = options.TransformOptions.Value;
                    }
                    if (options.SuppressApp0.HasValue)
                    {
                        frame.Options.SuppressApp0 = options.SuppressApp0.Value;
                    }
                }
                frame.Initialize();
                if (options == null || options.SourceRect == null)
                {
                    frame.WriteSource(_bitmap, IntPtr.Zero);
                }
                else
                {
                    ImageRect srcRect = options.SourceRect.Value;
                    frame.WriteSource(_bitmap, new IntPtr(&srcRect));
                }
                frame.Commit();
                encoder.Commit();

                frame.Dispose();
            }
        }
        #endregion

        #region SAVE AS JPEGXR
        /// <summary>
        /// Same encoding sequence as SaveAsBmp. JPEG XR uses the WMP encoder, and each of its many
        /// nullable options is copied into the frame's property bag only when set.
        /// </summary>
        public unsafe void SaveAsJpegXR(IO.Stream stream, JpegXROptions options)
        {
            if (_bitmap == null)
            {
                throw new Exception("Image was not loaded into C1Bitmap.");
            }

            using (WmpBitmapEncoder encoder = WmpBitmapEncoder.Create(_imgFactory, stream))
            {
                // All the settings below must be in place before frame.Initialize reads the
                // property bag.
                BitmapFrameEncode frame = BitmapFrameEncode.Create(encoder);
                if (options != null)
                {
                    if (options.AlphaDataDiscard.HasValue)
                    {
                        frame.Options.AlphaDataDiscard = options.AlphaDataDiscard.Value;
                    }
                    if (options.AlphaQuality.HasValue)
                    {
                        frame.Options.AlphaQuality = options.AlphaQuality.Value;
                    }
                    if (options.TransformOptions.HasValue)
                    {
                        frame.Options.BitmapTransform = options.TransformOptions.Value;
                    }
                    if (options.CompressedDomainTranscode.HasValue)
                    {
                        frame.Options.CompressedDomainTranscode = options.CompressedDomainTranscode.Value;
                    }
                    if (options.FrequencyOrder.HasValue)
                    {
                        frame.Options.FrequencyOrder = options.FrequencyOrder.Value;
                    }
                    if (options.HorizontalTileSlices.HasValue)
                    {
                        frame.Options.HorizontalTileSlices = options.HorizontalTileSlices.Value;
                    }
                    if (options.IgnoreOverlap.HasValue)
                    {
                        frame.Options.IgnoreOverlap = options.IgnoreOverlap.Value;
                    }
                    if (options.ImageDataDiscard.HasValue)
                    {
                        frame.Options.ImageDataDiscard = options.ImageDataDiscard.Value;
                    }
                    if (options.ImageQuality.HasValue)
                    {
                        frame.Options.ImageQuality = options.ImageQuality.Value;
                    }
                    if (options.InterleavedAlpha.HasValue)
                    {
                        frame.Options.InterleavedAlpha = options.InterleavedAlpha.Value;
                    }
                    if (options.Lossless.HasValue)
                    {
                        frame.Options.Lossless = options.Lossless.Value;
                    }
                    if (options.Overlap.HasValue)
                    {
                        frame.Options.Overlap = options.Overlap.Value;
                    }
                    if (options.ProgressiveMode.HasValue)
                    {
                        frame.Options.ProgressiveMode = options.ProgressiveMode.Value;
                    }
                    if (options.Quality.HasValue)
                    {
                        frame.Options.Quality = options.Quality.Value;
                    }
                    if (options.StreamOnly.HasValue)
                    {
                        frame.Options.StreamOnly = options.StreamOnly.Value;
                    }
                    if (options.Subsampling.HasValue)
                    {
                        frame.Options.Subsampling = options.Subsampling.Value;
                    }
                    if (options.UseCodecOptions.HasValue)
                    {
                        frame.Options.UseCodecOptions = options.UseCodecOptions.Value;
                    }
                    if (options.VerticalTileSlices.HasValue)
                    {
                        frame.Options.VerticalTileSlices = options.VerticalTileSlices.Value;
                    }
                }
                frame.Initialize();
                if (options == null || options.SourceRect == null)
                {
                    frame.WriteSource(_bitmap, IntPtr.Zero);
                }
                else
                {
                    ImageRect srcRect = options.SourceRect.Value;
                    frame.WriteSource(_bitmap, new IntPtr(&srcRect));
                }
                frame.Commit();
                encoder.Commit();

                frame.Dispose();
            }
        }
        #endregion

        #region SAVE AS PNG
        /// <summary>
        /// Same encoding sequence as SaveAsBmp, with PNG interlace and filter options copied into
        /// the frame first when set.
        /// </summary>
        public unsafe void SaveAsPng(IO.Stream stream, PngOptions options)
        {
            if (_bitmap == null)
            {
                throw new Exception("Image was not loaded into C1Bitmap.");
            }

            using (PngBitmapEncoder encoder = PngBitmapEncoder.Create(_imgFactory, stream))
            {
                BitmapFrameEncode frame = BitmapFrameEncode.Create(encoder);
                if (options != null)
                {
                    if (options.Interlace.HasValue)
                    {
                        frame.Options.InterlaceOption = options.Interlace.Value;
                    }
                    if (options.Filter.HasValue)
                    {
                        frame.Options.FilterOption = options.Filter.Value;
                    }
                }
                frame.Initialize();
                if (options == null || options.SourceRect == null)
                {
                    frame.WriteSource(_bitmap, IntPtr.Zero);
                }
                else
                {
                    ImageRect srcRect = options.SourceRect.Value;
                    frame.WriteSource(_bitmap, new IntPtr(&srcRect));
                }
                frame.Commit();
                encoder.Commit();

                frame.Dispose();
            }
        }
        #endregion

        #region SAVE AS TIFF
        /// <summary>
        /// Same encoding sequence as SaveAsBmp, with TIFF compression quality and method copied
        /// into the frame first when set.
        /// </summary>
        public unsafe void SaveAsTiff(IO.Stream stream, TiffOptions options)
        {
            if (_bitmap == null)
            {
                throw new Exception("Image was not loaded into C1Bitmap.");
            }

            using (TiffBitmapEncoder encoder = TiffBitmapEncoder.Create(_imgFactory, stream))
            {
                BitmapFrameEncode frame = BitmapFrameEncode.Create(encoder);
                if (options != null)
                {
                    if (options.CompressionQuality.HasValue)
                    {
                        frame.Options.CompressionQuality = options.CompressionQuality.Value;
                    }
                    if (options.TIFFCompressionMethod.HasValue)
                    {
                        frame.Options.TiffCompressionMethod = options.TIFFCompressionMethod.Value;
                    }
                }
                frame.Initialize();
                if (options == null || options.SourceRect == null)
                {
                    frame.WriteSource(_bitmap, IntPtr.Zero);
                }
                else
                {
                    ImageRect srcRect = options.SourceRect.Value;
                    frame.WriteSource(_bitmap, new IntPtr(&srcRect));
                }
                frame.Commit();
                encoder.Commit();

                frame.Dispose();
            }
        }
        #endregion
        #endregion SAVE OPTIONS CLASSES

        #region SAVE BY FORMAT
        /// <summary>
        /// File form of Save. It dispatches to the file overloads, which create or truncate the
        /// target file; it throws for formats without an encoder before any file is opened.
        /// </summary>
        public void Save(string fileName, ContainerFormat format, BaseOptions options = null)
        {
            switch (format)
            {
                case ContainerFormat.Bmp:
                    SaveAsBmp(fileName, (BmpOptions)options);
                    break;
                case ContainerFormat.Gif:
                    SaveAsGif(fileName, (GifOptions)options);
                    break;
                case ContainerFormat.Jpeg:
                    SaveAsJpeg(fileName, (JpegOptions)options);
                    break;
                case ContainerFormat.JpegXR:
                    SaveAsJpegXR(fileName, (JpegXROptions)options);
                    break;
                case ContainerFormat.Png:
                    SaveAsPng(fileName, (PngOptions)options);
                    break;
                case ContainerFormat.Tiff:
                    SaveAsTiff(fileName, (TiffOptions)options);
                    break;
                default:
                    throw new ArgumentException(string.Format("No encoder for {0} format.", format),
                                               "format");
            }
        }

        /// <summary>
        /// FileMode.Create overwrites an existing file. If encoding throws, the file remains,
        /// truncated or partly written.
        /// </summary>
        public void SaveAsBmp(string fileName, BmpOptions options)
        {
            using (var stream = new IO.FileStream(fileName, IO.FileMode.Create, IO.FileAccess.Write))
            {
                SaveAsBmp(stream, options);
            }
        }

        public void SaveAsGif(string fileName, GifOptions options)
        {
            using (var stream = new IO.FileStream(fileName, IO.FileMode.Create, IO.FileAccess.Write))
            {
                SaveAsGif(stream, options);
            }
        }

        public void SaveAsJpeg(string fileName, JpegOptions options)
        {
            using (var stream = new IO.FileStream(fileName, IO.FileMode.Create, IO.FileAccess.Write))
            {
                SaveAsJpeg(stream, options);
            }
        }

        public void SaveAsJpegXR(string fileName, JpegXROptions options)
        {
            using (var stream = new IO.FileStream(fileName, IO.FileMode.Create, IO.FileAccess.Write))
            {
                SaveAsJpegXR(stream, options);
            }
        }

        public void SaveAsPng(string fileName, PngOptions options)
        {
            using (var stream = new IO.FileStream(fileName, IO.FileMode.Create, IO.FileAccess.Write))
            {
                SaveAsPng(stream, options);
            }
        }

        public void SaveAsTiff(string fileName, TiffOptions options)
        {
            using (var stream = new IO.FileStream(fileName, IO.FileMode.Create, IO.FileAccess.Write))
            {
                SaveAsTiff(stream, options);
            }
        }
        #endregion SAVE BY FORMAT
        #endregion SAVE TO FORMAT


        #region STORE IN BUFFER
        /// <summary>
        /// Gets the pixel data of the image as an unindexed byte array taking into account
        /// the bit depth.
        /// </summary>
        /// <returns>The pixel data.</returns>
        public unsafe byte[] ToByteArray()
        {
            // Fails fast instead of letting Lock run on a null bitmap.
            if (_bitmap == null)
            {
                throw new Exception("Image was not loaded into C1Bitmap.");
            }

            // The packed row size rounds bits up to whole bytes. For example, width 10 at 1 bpp
            // gives (10 + 7) / 8 = 2 bytes, and width 3 at 24 bpp gives (72 + 7) / 8 = 9 bytes, so
            // the array is rowSize * height bytes with no row padding.
            int rowSize = ((_int_pixelWidth * _bitsPerPixel[(int)_int_pixelFormat]) + 7) / 8;
            byte[] buffer = new byte[rowSize * _int_pixelHeight];
            using (BitmapLock srcLock = _bitmap.Lock(IntPtr.Zero,
                                                     BitmapLockFlags.Read))
            {
                IntPtr srcPtr = srcLock.GetDataPointer();
                int srcStride = srcLock.GetStride();

                fixed (void* ptr = buffer)
                {
                    IntPtr dstPtr = new IntPtr(ptr);
                    // Rows are copied one at a time because the native stride may include padding.
                    // The source pointer advances by the native stride and the destination by the
                    // packed row size.
                    for (int i = 0; i < _int_pixelHeight; i++)
                    {
                        DXUtil.CopyMemory(dstPtr, srcPtr, rowSize);
                        srcPtr += srcStride;
                        dstPtr += rowSize;
                    }
                }
            }

            return buffer;
        }

        /// <summary>
        /// Gets the pixel data of the image as an unindexed byte array,
        /// as well as a stride value.
        /// </summary>
        /// <param name="stride">The stride value in bytes.</param>
        /// <returns>The pixel data.</returns>
        public unsafe byte[] ToByteArray(out int stride)
        {
            // Copies the native buffer as is, padding included, and reports its stride so the
            // caller can walk rows. Unlike the parameterless form, the array length is stride *
            // height.
            if (_bitmap == null)
            {
                throw new Exception("Image was not loaded into C1Bitmap.");
            }

            byte[] buffer;
            using (BitmapLock srcLock = _bitmap.Lock(IntPtr.Zero,
                                                     BitmapLockFlags.Read))
            {
                IntPtr srcPtr = srcLock.GetDataPointer();
                // The out parameter is assigned inside the lock. If locking throws, the exception
                // propagates and the out value is never observed.
                stride = srcLock.GetStride();
                int bufSize = stride * _int_pixelHeight;
                buffer = new byte[bufSize];

                fixed (void* ptr = buffer)
                {
                    // One block copy suffices because source and destination share the same
                    // stride. For example, stride 12 and height 5 copy 60 bytes.
                    DXUtil.CopyMemory(new IntPtr(ptr), srcPtr, bufSize);
                }
            }

            return buffer;
        }

        /// <summary>
        /// Gets the pixel data of the given rectangular area as an unindexed byte array,
        /// not compatible with <see cref="System.Drawing.Bitmap"/>.
        /// </summary>
        /// <param name="srcRect">Rectangular area.</param>
        /// <returns>The pixel data of the area.</returns>
        public unsafe byte[] ToByteArray(ImageRect srcRect)
        {
            // Returns packed rows of a sub-rectangle, or null for a rectangle without area. The
            // rectangle must lie fully inside the image and start on a byte boundary.
            if (_bitmap == null)
            {
                throw new Exception("Image was not loaded into C1Bitmap.");
            }
            if (!srcRect.HasSpace)
            {
                return null;
            }
            // Right and Bottom must not exceed the cached dimensions, which keeps the native lock
            // rectangle inside the bitmap.
            if (srcRect.X < 0 || srcRect.Y < 0
            || srcRect.Right > _int_pixelWidth || srcRect.Bottom > _int_pixelHeight)
            {
                throw new ArgumentException("Incorrect position of the source rectangle.", "srcRect");
            }

            int singlePixelBits = _bitsPerPixel[(int)_int_pixelFormat];
            // The starting bit offset of each row must be a multiple of 8, because copies work on
            // whole bytes. At 4 bpp, X = 3 gives 12 & 7 = 4 and throws, while X = 2 gives 8 & 7 =
            // 0 and passes; at 8 bpp or more any X passes.
            if ((srcRect.X * singlePixelBits & 7) != 0)
            {
                throw new ArgumentException("Unable to export the image fragment with given X offset.", "srcRect");
            }

            // The width is rounded up to whole bytes. For example, 5 pixels at 4 bpp give (20 + 7)
            // / 8 = 3 bytes per row, the last byte holding half a pixel of padding bits.
            int rowSize = (srcRect.Width * singlePixelBits + 7) / 8;
            byte[] buffer = new byte[rowSize * srcRect.Height];
            // Locking just the rectangle makes GetDataPointer return its top-left byte. The stride
            // still steps between full native rows.
            using (BitmapLock srcLock = _bitmap.Lock(new IntPtr(&srcRect), BitmapLockFlags.Read))
            {
                IntPtr srcPtr = srcLock.GetDataPointer();
                int srcStride = srcLock.GetStride();

                fixed (void* ptr = buffer)
                {
                    IntPtr dstPtr = new IntPtr(ptr);
                    for (int i = 0; i < srcRect.Height; i++)
                    {
                        DXUtil.CopyMemory(dstPtr, srcPtr, rowSize);
                        srcPtr += srcStride;
                        dstPtr += rowSize;
                    }
                }
            }

            return buffer;
        }

        /// <summary>
        /// Exports the pixel data of the given rectangular area to the memory area pointed by target pointer
        /// as an unindexed byte array, not compatible with <see cref="System.Drawing.Bitmap"/>.
        /// </summary>
        /// <param name="dstPtr">Pointer to the first element of the allocated memory area.</param>
        /// <param name="srcRect">Rectangular area.</param>
        /// <returns>The number of exported bytes.</returns>
        public unsafe int ExportFragment(IntPtr dstPtr, ImageRect srcRect)
        {
            // Same checks and row copy as ToByteArray(ImageRect), but it writes to caller memory
            // and returns the byte count. Passing IntPtr.Zero skips the copy and just reports the
            // size needed.
            if (_bitmap == null)
            {
                throw new Exception("Image was not loaded into C1Bitmap.");
            }
            // An empty rectangle reports 0 bytes without validating its position.
            if (!srcRect.HasSpace)
            {
                return 0;
            }
            if (srcRect.X < 0 || srcRect.Y < 0
            || srcRect.Right > _int_pixelWidth || srcRect.Bottom > _int_pixelHeight)
            {
                throw new ArgumentException("Incorrect position of the source rectangle.", "srcRect");
            }

            int singlePixelBits = _bitsPerPixel[(int)_int_pixelFormat];
            if ((srcRect.X * singlePixelBits & 7) != 0)
            {
                throw new ArgumentException("Unable to export the image fragment with given X offset.", "srcRect");
            }

            int rowSize = (srcRect.Width * singlePixelBits + 7) / 8;
            int dataSize = rowSize * srcRect.Height;

            // With a zero pointer nothing is locked or written. This lets a caller first ask for
            // dataSize, allocate, then call again.
            if (dstPtr != IntPtr.Zero)
            {
                using (BitmapLock srcLock = _bitmap.Lock(new IntPtr(&srcRect), BitmapLockFlags.Read))
                {
                    IntPtr srcPtr = srcLock.GetDataPointer();
                    int srcStride = srcLock.GetStride();

                    for (int i = 0; i < srcRect.Height; i++)
                    {
                        DXUtil.CopyMemory(dstPtr, srcPtr, rowSize);
                        srcPtr += srcStride;
                        dstPtr += rowSize;
                    }
                }
            }

            // Always rowSize * height of the rectangle, whether or not data was copied. The
            // caller's buffer must be at least this large, because nothing here checks its size.
            return dataSize;
        }


        /// <summary>
        /// Convert <see cref="C1Bitmap"/> object into a <see cref="System.Drawing.Bitmap"/>.
        /// </summary>
        /// <returns>Created <see cref="System.Drawing.Bitmap"/> object.</returns>
        public B ToGdiBitmap()
        {
            // Builds a new GDI+ bitmap of the same size, format, palette and resolution, then
            // copies pixel rows into it. The caller owns and must dispose the result.
            if (_bitmap == null)
            {
                throw new Exception("Image was not loaded into C1Bitmap.");
            }

            // Only formats with a direct GDI+ equivalent in ToGdiPixelFormat can be exported,
            // because the bytes are copied without conversion.
            Gdi.PixelFormat gdiFormat = ToGdiPixelFormat(_int_pixelFormat);
            if (gdiFormat == Gdi.PixelFormat.Undefined)
            {
                throw new FormatException(string.Format("PixelFormat ({0}) of the image is incompatible with System.Drawing.Bitmap.",
                                                        _int_pixelFormat));
            }
            // Rectangle at the origin covering the whole image, so ReadPixelsToGdi can share one
            // code path with the fragment exports.
            ImageRect size = new ImageRect(_int_pixelWidth, _int_pixelHeight);

            B gdiBitmap = new B(size.Width, size.Height, gdiFormat);
            // The palette has to be on the GDI+ bitmap before the indexed pixel bytes are
            // meaningful; for non-indexed formats this does nothing.
            WritePaletteToGdi(gdiBitmap);
            // Resolution is narrowed to float for GDI+.
            gdiBitmap.SetResolution((float)_int_dpiX, (float)_int_dpiY);
            ReadPixelsToGdi(gdiBitmap, size, gdiFormat);

            return gdiBitmap;
        }

        /// <summary>
        /// Exports the pixel data of the given rectangular area in <see cref="System.Drawing.Bitmap"/>.
        /// </summary>
        /// <param name="srcRect">Rectangular area.</param>
        /// <returns>Converted <see cref="System.Drawing.Bitmap"/> object.</returns>
        public B ToGdiBitmap(ImageRect srcRect)
        {
            // Exports a sub-rectangle into a new GDI+ bitmap sized to it. It returns null for an
            // empty rectangle and applies the same bounds and byte-alignment rules as
            // ToByteArray(ImageRect).
            if (_bitmap == null)
            {
                throw new Exception("Image was not loaded into C1Bitmap.");
            }
            if (!srcRect.HasSpace)
            {
                return null;
            }
            if (srcRect.X < 0 || srcRect.Y < 0
            || srcRect.Right > _int_pixelWidth || srcRect.Bottom > _int_pixelHeight)
            {
                throw new ArgumentException("Incorrect position of the source rectangle.", "srcRect");
            }
            Gdi.PixelFormat gdiFormat = ToGdiPixelFormat(_int_pixelFormat);
            if (gdiFormat == Gdi.PixelFormat.Undefined)
            {
                throw new FormatException(string.Format("PixelFormat ({0}) of the image is incompatible with System.Drawing.Bitmap.",
                                                        _int_pixelFormat));
            }
            // The byte-boundary rule matters only for sub-byte formats. For 1 bpp images, X must
            // be a multiple of 8.
            if ((srcRect.X * _bitsPerPixel[(int)_int_pixelFormat] & 7) != 0)
            {
                throw new ArgumentException("Unable to export the image fragment with given X offset.", "srcRect");
            }

            // The new bitmap has the rectangle's size, and the whole image's palette is copied
            // even though only a fragment is exported.
            B gdiBitmap = new B(srcRect.Width, srcRect.Height, gdiFormat);
            WritePaletteToGdi(gdiBitmap);
            gdiBitmap.SetResolution((float)_int_dpiX, (float)_int_dpiY);
            ReadPixelsToGdi(gdiBitmap, srcRect, gdiFormat);

            return gdiBitmap;
        }

        /// <summary>
        /// Exports the pixel data of the given rectangular area to the specified
        /// <see cref="System.Drawing.Bitmap"/> object of the same size and pixel format.
        /// </summary>
        /// <param name="gdiBitmap">The pointer to an existing <see cref="System.Drawing.Bitmap"/> object.</param>
        /// <param name="srcRect">Rectangular area.</param>
        public void ExportFragment(B gdiBitmap, ImageRect srcRect)
        {
            // Writes a sub-rectangle into an existing GDI+ bitmap whose size must equal the
            // rectangle and whose format must match. The palette and resolution of the target are
            // left unchanged.
            if (_bitmap == null)
            {
                throw new Exception("Image was not loaded into C1Bitmap.");
            }
            if (!srcRect.HasSpace)
            {
                return;
            }
            // The size is checked against the target before the position is checked against this
            // image, so a mismatched target is reported first.
            if (srcRect.Width != gdiBitmap.Width || srcRect.Height != gdiBitmap.Height)
            {
                throw new ArgumentException("The source size does not correspond to the size of the destination System.Drawing.Bitmap.",
                                            "srcRect");
            }
            if (srcRect.X < 0 || srcRect.Y < 0
            || srcRect.Right > _int_pixelWidth || srcRect.Bottom > _int_pixelHeight)
            {
                throw new ArgumentException("Incorrect position of the source rectangle.", "srcRect");
            }
            Gdi.PixelFormat gdiFormat = ToGdiPixelFormat(_int_pixelFormat);
            // The target must use exactly the GDI+ equivalent of this image's format. An image
            // with no equivalent maps to Undefined and fails here, unless the target also reports
            // Undefined.
            if (gdiFormat != gdiBitmap.PixelFormat)
            {
                throw new FormatException(string.Format("PixelFormat ({0}) of the source image does not match the format of the target System.Drawing.Bitmap.",
                                                        _int_pixelFormat));
            }
            if ((srcRect.X * _bitsPerPixel[(int)_int_pixelFormat] & 7) != 0)
            {
                throw new ArgumentException("Unable to export the image fragment with given X offset.", "srcRect");
            }

            ReadPixelsToGdi(gdiBitmap, srcRect, gdiFormat);
        }

        /// <summary>
        /// Copies this image's palette into an indexed GDI+ bitmap. Non-indexed formats skip it,
        /// and so do images for which GetPalette finds no palette.
        /// </summary>
        private void WritePaletteToGdi(B gdiBitmap)
        {
            //set the palette
            switch (_int_pixelFormat)
            {
                case PixelFormat.Format1bppIndexed:
                case PixelFormat.Format4bppIndexed:
                case PixelFormat.Format8bppIndexed:
                    Palette palette = GetPalette();
                    // The GDI+ Palette getter returns a copy, which is why the edited entries are
                    // assigned back through the setter afterwards.
                    Gdi.ColorPalette gdiPalette = gdiBitmap.Palette;
                    if (palette != null && gdiPalette != null)
                    {
                        List<PaletteColor> colorList = palette.Colors;
                        System.Drawing.Color[] colors = gdiPalette.Entries;
                        // Only the shorter of the two lengths is copied. For example, 16 native
                        // colors into a 256-entry GDI+ palette overwrite the first 16 entries and
                        // keep the rest.
                        int count = Math.Min(palette.Colors.Count, colors.Length);
                        for (int i = 0; i < count; i++)
                        {
                            colors[i] = colorList[i].ToColor();
                        }
                        gdiBitmap.Palette = gdiPalette;
                    }
                    break;
            }
        }

        /// <summary>
        /// Copies the rectangle of this image row by row into the top-left of the GDI+ bitmap.
        /// Callers have already checked bounds, format match and byte alignment.
        /// </summary>
        private unsafe void ReadPixelsToGdi(B gdiBitmap, ImageRect srcRect, Gdi.PixelFormat gdiFormat)
        {
            // The GDI+ lock always starts at (0, 0) with the rectangle's size and uses the given
            // format, so the target must be at least that large.
            Gdi.BitmapData data = gdiBitmap.LockBits(new System.Drawing.Rectangle(0, 0, srcRect.Width, srcRect.Height),
                                                     Gdi.ImageLockMode.WriteOnly, gdiFormat);
            try
            {
                IntPtr dstPtr = data.Scan0;
                int dstStride = data.Stride;

                // The WIC lock covers the rectangle inside this image. Both locks are held
                // together, and the finally block unlocks GDI+ even if the WIC lock fails.
                using (BitmapLock srcLock = _bitmap.Lock(new IntPtr(&srcRect), BitmapLockFlags.Read))
                {
                    IntPtr srcPtr = srcLock.GetDataPointer();
                    int srcStride = srcLock.GetStride();
                    // Only the packed row bytes are copied, never the padding of either stride.
                    // For example, 3 pixels at 24 bpp copy 9 bytes per row while GDI+ rows are 12
                    // bytes apart.
                    int rowSize = (srcRect.Width * _bitsPerPixel[(int)_int_pixelFormat] + 7) / 8;
                    for (int i = 0; i < srcRect.Height; i++)
                    {
                        DXUtil.CopyMemory(dstPtr, srcPtr, rowSize);
                        srcPtr += srcStride;
                        // Each pointer advances by its own side's stride, because GDI+ and WIC
                        // strides can differ.
                        dstPtr += dstStride;
                    }
                }
            }
            finally
            {
                gdiBitmap.UnlockBits(data);
            }
        }
        #endregion STORE IN BUFFER

        #region EXPORT AS D2D BITMAP

        /// <summary>
        /// Creates a Direct2D Bitmap1 on the given device context from this image after running
        /// optional transforms. The result's format is decided by the transformed source, so a
        /// transform that converts to a supported format makes other images exportable.
        /// </summary>
        public Bitmap1 ToD2DBitmap1(DeviceContext context, BitmapOptions bitmapOptions, params BaseTransform[] transforms)
        {
            if (_bitmap == null)
            {
                throw new Exception("Image was not loaded into C1Bitmap.");
            }

            Bitmap1 bmp1 = null;
            // A null transforms array counts as zero, and then no chain list is allocated.
            int count = transforms != null ? transforms.Length : 0;
            List<ComObject> chain = null;
            if (count > 0)
            {
                chain = new List<ComObject>(count);
            }
            // The image itself starts the chain and is never added to it, so it survives the
            // cleanup below.
            BitmapSource source = _bitmap;
            try
            {
                for (int i = 0; i < count; i++) //apply transforms
                {
                    // Each transform wraps the previous source. Every wrapper is recorded so it
                    // can be disposed in the finally block, whether or not creation succeeds.
                    source = transforms[i].Apply(_imgFactory, source);
                    chain.Add(source);
                }
                Format dxFormat = Format.FormatUnknown;
                AlphaMode dxAlpha = AlphaMode.Unknown;
                // Only four WIC formats map to Direct2D here; any other transformed format throws
                // FormatException.
                switch (PixelFormatFromGuid(source.GetPixelFormat()))
                {
                    case PixelFormat.Format8bppAlpha:
                        dxFormat = Format.A8Unorm;
                        dxAlpha = AlphaMode.Straight;
                        break;
                    case PixelFormat.Format32bppPBGRA:
                        dxFormat = Format.B8G8R8A8Unorm;
                        dxAlpha = AlphaMode.Premultiplied;
                        break;
                    case PixelFormat.Format32bppPRGBA:
                        dxFormat = Format.R8G8B8A8Unorm;
                        dxAlpha = AlphaMode.Premultiplied;
                        break;
                    // 32bpp BGR has an unused fourth byte, so it is exposed as a BGRA surface with
                    // AlphaMode.Ignore and that byte is not treated as alpha.
                    case PixelFormat.Format32bppBGR:
                        dxFormat = Format.B8G8R8A8Unorm;
                        dxAlpha = AlphaMode.Ignore;
                        break;
                    default:
                        throw new FormatException(string.Format("PixelFormat ({0}) of the image is incompatible with D2D.Bitmap1. Supported pixel formats: Format8bppAlpha, Format32bppPBGRA, Format32bppPRGBA, Format32bppBGR.",
                                                                  _int_pixelFormat));
                }
                // The Direct2D bitmap takes this image's cached DPI, not the DPI of the
                // transformed source.
                BitmapProperties1 properties = new BitmapProperties1(new C1.Util.DX.Direct2D.PixelFormat(dxFormat, dxAlpha),
                                                              (float)_int_dpiX, (float)_int_dpiY, bitmapOptions);
                // The bitmap is created from the last source in the chain. That source is disposed
                // in the finally block right after, together with the other wrappers.
                bmp1 = context.CreateBitmap1FromWicBitmap(source, properties);
            }
            finally
            {
                // Cleanup runs on every path, so an exception from a transform or from
                // CreateBitmap1FromWicBitmap still disposes the wrappers created so far.
                if (chain != null)
                {
                    for (int i = 0; i < chain.Count; i++)
                    {
                        chain[i].Dispose();
                    }
                }
            }

            return bmp1;
        }
        #endregion EXPORT AS D2D BITMAP


        #region IMPORT TO BUFFER

        /// <summary>
        /// Loads a <see cref="C1Bitmap"/> object from another <see cref="C1Bitmap"/>.
        /// </summary>
        /// <param name="bitmap"><see cref="C1Bitmap"/> object.</param>
        public void Import(C1Bitmap bitmap)
        {
            // Copies another C1Bitmap's pixels and DPI. When this instance already holds an image
            // of identical size and format, it copies in place; otherwise it replaces the image
            // with a new native bitmap. Container format and metadata are not copied.
            int width = bitmap._int_pixelWidth;
            int height = bitmap._int_pixelHeight;
            PixelFormat pixelFormat = bitmap._int_pixelFormat;
            // The packed row size is computed from the source's format, which equals this image's
            // format on the in-place path.
            int rowSize = ((width * _bitsPerPixel[(int)pixelFormat]) + 7) / 8;

            // In-place reuse requires matching width, height and format. Any difference, or no
            // current bitmap, takes the replacement path below.
            if (_bitmap != null
            && _int_pixelWidth == width
            && _int_pixelFormat == pixelFormat
            && _int_pixelHeight == height)
            {
                // The source is locked for reading and this image for writing at the same time,
                // and the rows are copied with each side's own stride.
                using (BitmapLock srcLock = bitmap._bitmap.Lock(IntPtr.Zero,
                                                                BitmapLockFlags.Read))
                using (BitmapLock dstLock = _bitmap.Lock(IntPtr.Zero,
                                                         BitmapLockFlags.Write))
                {
                    IntPtr srcPtr = srcLock.GetDataPointer();
                    int srcStride = srcLock.GetStride();
                    IntPtr dstPtr = dstLock.GetDataPointer();
                    int dstStride = dstLock.GetStride();

                    for (int i = 0; i < height; i++)
                    {
                        DXUtil.CopyMemory(dstPtr, srcPtr, rowSize);
                        srcPtr += srcStride;
                        dstPtr += dstStride;
                    }
                }

                // The DPI is updated only when it differs, keeping the cached fields and the
                // native resolution identical to the source's.
                if (_int_dpiX != bitmap._int_dpiX || _int_dpiY != bitmap._int_dpiY)
                {
                    _int_dpiX = bitmap._int_dpiX;
                    _int_dpiY = bitmap._int_dpiY;
                    _bitmap.SetResolution(_int_dpiX, _int_dpiY);
                }
            }
            else
            {
                // Discarding happens before the empty-source check, so importing an empty C1Bitmap
                // leaves this instance empty as well.
                DiscardImage();
                if (bitmap._bitmap == null)
                {
                    return;
                }
                Guid guid = PixelFormatToGuid(pixelFormat);
                // The new native bitmap is kept in a local until the copy succeeds. _bitmap is
                // never left pointing at a half-filled image.
                WIC.Bitmap wicBitmap = _imgFactory.CreateBitmap(width, height, guid, BitmapCreateCacheOption.CacheOnLoad);
                try
                {
                    wicBitmap.SetResolution(bitmap._int_dpiX, bitmap._int_dpiY);
                    using (BitmapLock srcLock = bitmap._bitmap.Lock(IntPtr.Zero,
                                                                    BitmapLockFlags.Read))
                    using (BitmapLock dstLock = wicBitmap.Lock(IntPtr.Zero,
                                                               BitmapLockFlags.Write))
                    {
                        IntPtr srcPtr = srcLock.GetDataPointer();
                        int srcStride = srcLock.GetStride();
                        IntPtr dstPtr = dstLock.GetDataPointer();
                        int dstStride = dstLock.GetStride();

                        for (int i = 0; i < height; i++)
                        {
                            DXUtil.CopyMemory(dstPtr, srcPtr, rowSize);
                            srcPtr += srcStride;
                            dstPtr += dstStride;
                        }
                    }
                }
                catch
                {
                    // On failure the unfinished bitmap is disposed and the exception rethrown,
                    // leaving the instance discarded.
                    wicBitmap.Dispose();
                    throw;
                }
                _bitmap = wicBitmap;
                // The cached fields are read back from the new native bitmap, which also sets
                // HasMetadata.
                ReadImageInfo(wicBitmap);
            }
        }

        /// <summary>
        /// Imports the pixel data from another bitmap to the image area located at the given position.
        /// </summary>
        /// <param name="bitmap">Source bitmap, not empty.</param>
        /// <param name="dstX">X-coordinate of the destination rectangle.</param>
        /// <param name="dstY">Y-coordinate of the destination rectangle.</param>
        public unsafe void ImportAsFragment(C1Bitmap bitmap, int dstX, int dstY)
        {
            // Pastes the whole of another C1Bitmap into this image with its top-left corner at
            // (dstX, dstY). Formats must match exactly, and the pasted area must fit inside this
            // image and start on a byte boundary.
            if (_bitmap == null)
            {
                throw new Exception("Image was not loaded into C1Bitmap.");
            }

            // The destination rectangle takes the source's cached size; an empty source gives a
            // rectangle without area and the call returns without copying.
            ImageRect dstRect = new ImageRect { X = dstX, Y = dstY,
                                                Width = bitmap.PixelWidth, Height = bitmap.PixelHeight };
            if (!dstRect.HasSpace)
            {
                return;
            }
            // Each axis is checked separately so the exception names the offending parameter.
            if (dstX < 0 || dstRect.Right > _int_pixelWidth)
            {
                throw new ArgumentException("Incorrect position of the destination rectangle.", "dstX");
            }
            if (dstY < 0 || dstRect.Bottom > _int_pixelHeight)
            {
                throw new ArgumentException("Incorrect position of the destination rectangle.", "dstY");
            }
            if (_int_pixelFormat != bitmap._int_pixelFormat)
            {
                throw new FormatException("Pixel format of the source bitmap does not match the format of the target bitmap.");
            }

            int singlePixelBits = _bitsPerPixel[(int)_int_pixelFormat];
            // Same byte-boundary rule as the exports. At 1 bpp, dstX = 8 passes and dstX = 5
            // throws.
            if ((dstX * singlePixelBits & 7) != 0)
            {
                throw new ArgumentException("Unable to import the image fragment with given X offset.", "dstX");
            }

            // The whole source is locked, but only rowSize bytes of each of its rows are read,
            // which is its full packed width.
            using (BitmapLock srcLock = bitmap._bitmap.Lock(IntPtr.Zero, BitmapLockFlags.Read))
            using (BitmapLock dstLock = _bitmap.Lock(new IntPtr(&dstRect), BitmapLockFlags.Write))
            {
                IntPtr srcPtr = srcLock.GetDataPointer();
                int srcStride = srcLock.GetStride();
                IntPtr dstPtr = dstLock.GetDataPointer();
                int dstStride = dstLock.GetStride();
                // Rows are sized by the destination rectangle, which equals the source width.
                int rowSize = (dstRect.Width * singlePixelBits + 7) / 8;

                for (int i = 0; i < dstRect.Height; i++)
                {
                    DXUtil.CopyMemory(dstPtr, srcPtr, rowSize);
                    srcPtr += srcStride;
                    dstPtr += dstStride;
                }
            }
        }

        /// <summary>
        /// Loads a bitmap as an unindexed byte array.
        /// </summary>
        /// <param name="bytes">Byte array.</param>
        /// <param name="width">Pixel width of the bitmap.</param>
        /// <param name="height">Pixel height of the bitmap.</param>
        /// <param name="pixelFormat">Pixel format of the bitmap.</param>
        public unsafe void Import(byte[] bytes, int width, int height, PixelFormat pixelFormat)
        {
            // Replaces the image with a new one built from tightly packed rows at 96 DPI. A
            // non-positive width or height returns after discarding, leaving the instance empty
            // rather than throwing.
            DiscardImage();
            if (width <= 0 || height <= 0)
            {
                return;
            }
            // The packed row size for the given format; an Unknown format has 0 bits here and
            // fails later in PixelFormatToGuid.
            int rowSize = ((width * _bitsPerPixel[(int)pixelFormat]) + 7) / 8;
            // The array must hold exactly packed rows with no padding. For example, width 5 at 24
            // bpp gives rowSize 15, so height 2 needs exactly 30 bytes.
            if (bytes.Length != rowSize * height)
            {
                throw new ArgumentException("Incorrect size of the source byte array.", "bytes");
            }

            // The new bitmap stays local until every row is written, and the catch below disposes
            // it on failure.
            WIC.Bitmap wicBitmap = _imgFactory.CreateBitmap(width, height,
                                                            PixelFormatToGuid(pixelFormat),
                                                            BitmapCreateCacheOption.CacheOnLoad);
            try
            {
                // Raw bytes carry no resolution, so 96 DPI is assumed.
                wicBitmap.SetResolution(96, 96);
                using (BitmapLock dstLock = wicBitmap.Lock(IntPtr.Zero,
                                                           BitmapLockFlags.Write))
                {
                    IntPtr dstPtr = dstLock.GetDataPointer();
                    int dstStride = dstLock.GetStride();

                    // The managed array is pinned only while rows are copied into the locked
                    // native buffer.
                    fixed (void* ptr = bytes)
                    {
                        IntPtr srcPtr = new IntPtr(ptr);
                        for (int i = 0; i < height; i++)
                        {
                            DXUtil.CopyMemory(dstPtr, srcPtr, rowSize);
                            // The source advances by the packed row size, while the destination
                            // advances by the native stride, which may be larger.
                            srcPtr += rowSize;
                            dstPtr += dstStride;
                        }
                    }
                }
            }
            catch
            {
                wicBitmap.Dispose();
                throw;
            }
            // The bitmap is committed and the cached description refreshed only after a complete
            // copy.
            _bitmap = wicBitmap;
            ReadImageInfo(wicBitmap);
        }

        /// <summary>
        /// Loads a bitmap as an unindexed byte array,
        /// with a stride value specified.
        /// </summary>
        /// <param name="bytes">The pixel data.</param>
        /// <param name="stride">The stride value in bytes.</param>
        /// <param name="width">Pixel width of the bitmap.</param>
        /// <param name="height">Pixel height of the bitmap.</param>
        /// <param name="pixelFormat">Pixel format of the bitmap.</param>
        public unsafe void Import(byte[] bytes, int stride, int width, int height, PixelFormat pixelFormat)
        {
            // Same as the packed form, but source rows are stride bytes apart. Only the first
            // rowSize bytes of each are copied, so source padding is dropped.
            DiscardImage();
            if (width <= 0 || height <= 0)
            {
                return;
            }
            // The length must equal stride * height exactly. For example, stride 16 and height 3
            // need 48 bytes.
            if (bytes.Length != stride * height)
            {
                throw new ArgumentException("Incorrect size of the source byte array.", "bytes");
            }
            // With width 5 at 24 bpp and stride 16, rowSize is 15, so 15 bytes are copied per row
            // and 1 padding byte is skipped.
            int rowSize = ((width * _bitsPerPixel[(int)pixelFormat]) + 7) / 8;

            WIC.Bitmap wicBitmap = _imgFactory.CreateBitmap(width, height,
                                                            PixelFormatToGuid(pixelFormat),
                                                            BitmapCreateCacheOption.CacheOnLoad);
            try
            {
                wicBitmap.SetResolution(96, 96);
                using (BitmapLock dstLock = wicBitmap.Lock(IntPtr.Zero,
                                                           BitmapLockFlags.Write))
                {
                    IntPtr dstPtr = dstLock.GetDataPointer();
                    int dstStride = dstLock.GetStride();

                    fixed (void* ptr = bytes)
                    {
                        IntPtr srcPtr = new IntPtr(ptr);
                        for (int i = 0; i < height; i++)
                        {
                            DXUtil.CopyMemory(dstPtr, srcPtr, rowSize);
                            srcPtr += stride;
                            dstPtr += dstStride;
                        }
                    }
                }
            }
            catch
            {
                wicBitmap.Dispose();
                throw;
            }
            _bitmap = wicBitmap;
            ReadImageInfo(wicBitmap);
        }

        /// <summary>
        /// Imports the pixel data which are context-dependent
        /// to the image area located at the given position (not compatible with <see cref="System.Drawing.Bitmap"/>).
        /// </summary>
        /// <param name="bytes">Byte array.</param>
        /// <param name="dstRect">Image area.</param>
        public unsafe void ImportAsFragment(byte[] bytes, ImageRect dstRect)
        {
            // Overwrites a rectangle of the current image with tightly packed rows from the array.
            // The format stays this image's own, and bounds, byte alignment and exact array length
            // are checked first.
            if (_bitmap == null)
            {
                throw new Exception("Image was not loaded into C1Bitmap.");
            }
            if (!dstRect.HasSpace)
            {
                return;
            }
            if (dstRect.X < 0 || dstRect.Y < 0
            || dstRect.Right > _int_pixelWidth || dstRect.Bottom > _int_pixelHeight)
            {
                throw new ArgumentException("Incorrect position of the destination rectangle.", "dstRect");
            }
            int singlePixelBits = _bitsPerPixel[(int)_int_pixelFormat];
            if ((dstRect.X * singlePixelBits & 7) != 0)
            {
                throw new ArgumentException("Unable to import the image fragment with given X offset.", "dstRect");
            }
            // The expected length uses the rectangle's width rounded up to whole bytes. For
            // example, a 3-pixel-wide rectangle at 4 bpp needs 2 bytes per row.
            int rowSize = (dstRect.Width * singlePixelBits + 7) / 8;
            if (bytes.Length != rowSize * dstRect.Height)
            {
                throw new ArgumentException("Incorrect size of the source byte array.", "bytes");
            }

            // Locking only the destination rectangle for writing makes the data pointer start at
            // its top-left byte.
            using (BitmapLock dstLock = _bitmap.Lock(new IntPtr(&dstRect), BitmapLockFlags.Write))
            {
                IntPtr dstPtr = dstLock.GetDataPointer();
                int dstStride = dstLock.GetStride();

                fixed (void* ptr = bytes)
                {
                    IntPtr srcPtr = new IntPtr(ptr);
                    for (int i = 0; i < dstRect.Height; i++)
                    {
                        DXUtil.CopyMemory(dstPtr, srcPtr, rowSize);
                        srcPtr += rowSize;
                        dstPtr += dstStride;
                    }
                }
            }
        }

        /// <summary>
        /// Loads a bitmap from the unmanaged memory.
        /// </summary>
        /// <param name="srcPtr">Pointer to the first element of the memory area.</param>
        /// <param name="width">Pixel width of the bitmap.</param>
        /// <param name="height">Pixel height of the bitmap.</param>
        /// <param name="pixelFormat">Pixel format of the bitmap.</param>
        public void Import(IntPtr srcPtr, int width, int height, PixelFormat pixelFormat)
        {
            // Like the packed byte-array import, but it reads from unmanaged memory. No length can
            // be checked, so the caller must supply at least rowSize * height readable bytes.
            DiscardImage();
            if (width <= 0 || height <= 0)
            {
                return;
            }
            // The size of each packed source row; the source pointer advances by exactly this
            // much.
            int rowSize = ((width * _bitsPerPixel[(int)pixelFormat]) + 7) / 8;

            WIC.Bitmap wicBitmap = _imgFactory.CreateBitmap(width, height,
                                                            PixelFormatToGuid(pixelFormat),
                                                            BitmapCreateCacheOption.CacheOnLoad);
            try
            {
                wicBitmap.SetResolution(96, 96);
                using (BitmapLock dstLock = wicBitmap.Lock(IntPtr.Zero,
                                                           BitmapLockFlags.Write))
                {
                    IntPtr dstPtr = dstLock.GetDataPointer();
                    int dstStride = dstLock.GetStride();

                    for (int i = 0; i < height; i++)
                    {
                        DXUtil.CopyMemory(dstPtr, srcPtr, rowSize);
                        // srcPtr is a by-value parameter, so advancing it here does not affect the
                        // caller's pointer.
                        srcPtr += rowSize;
                        dstPtr += dstStride;
                    }
                }
            }
            catch
            {
                wicBitmap.Dispose();
                throw;
            }
            _bitmap = wicBitmap;
            ReadImageInfo(wicBitmap);
        }

        /// <summary>
        /// Loads a bitmap from the unmanaged memory.
        /// </summary>
        /// <param name="srcPtr">Pointer to the first element of the memory area.</param>
        /// <param name="stride">The stride value in bytes.</param>
        /// <param name="width">Pixel width of the bitmap.</param>
        /// <param name="height">Pixel height of the bitmap.</param>
        /// <param name="pixelFormat">Pixel format of the bitmap.</param>
        public void Import(IntPtr srcPtr, int stride, int width, int height, PixelFormat pixelFormat)
        {
            // Unmanaged-memory import with an explicit source stride. The caller's memory must
            // cover stride * (height - 1) + rowSize bytes.
            DiscardImage();
            if (width <= 0 || height <= 0)
            {
                return;
            }
            int rowSize = ((width * _bitsPerPixel[(int)pixelFormat]) + 7) / 8;

            WIC.Bitmap wicBitmap = _imgFactory.CreateBitmap(width, height,
                                                            PixelFormatToGuid(pixelFormat),
                                                            BitmapCreateCacheOption.CacheOnLoad);
            try
            {
                wicBitmap.SetResolution(96, 96);
                using (BitmapLock dstLock = wicBitmap.Lock(IntPtr.Zero,
                                                           BitmapLockFlags.Write))
                {
                    IntPtr dstPtr = dstLock.GetDataPointer();
                    int dstStride = dstLock.GetStride();

                    for (int i = 0; i < height; i++)
                    {
                        DXUtil.CopyMemory(dstPtr, srcPtr, rowSize);
                        // Source rows are stride bytes apart, and the padding between them is
                        // skipped.
                        srcPtr += stride;
                        dstPtr += dstStride;
                    }
                }
            }
            catch
            {
                wicBitmap.Dispose();
                throw;
            }
            _bitmap = wicBitmap;
            ReadImageInfo(wicBitmap);
        }

        /// <summary>
        /// Imports the pixel data which are context-dependent from the unmanaged memory
        /// to the image area located at the given position
        /// (not compatible with <see cref="System.Drawing.Bitmap"/>).
        /// </summary>
        /// <param name="srcPtr">Pointer to the first element of the memory area.</param>
        /// <param name="dstRect">Image area.</param>
        public unsafe void ImportAsFragment(IntPtr srcPtr, ImageRect dstRect)
        {
            // Overwrites a rectangle of the current image from tightly packed rows in unmanaged
            // memory. Bounds and byte alignment are checked, but the readable length at srcPtr is
            // not.
            if (_bitmap == null)
            {
                throw new Exception("Image was not loaded into C1Bitmap.");
            }
            if (!dstRect.HasSpace)
            {
                return;
            }
            if (dstRect.X < 0 || dstRect.Y < 0
            || dstRect.Right > _int_pixelWidth || dstRect.Bottom > _int_pixelHeight)
            {
                throw new ArgumentException("Incorrect position of the destination rectangle.", "dstRect");
            }
            int singlePixelBits = _bitsPerPixel[(int)_int_pixelFormat];
            if ((dstRect.X * singlePixelBits & 7) != 0)
            {
                throw new ArgumentException("Unable to import the image fragment with given X offset.", "dstRect");
            }
            // Each source row is this many bytes and source rows follow one another with no
            // padding.
            int rowSize = (dstRect.Width * singlePixelBits + 7) / 8;

            using (BitmapLock dstLock = _bitmap.Lock(new IntPtr(&dstRect), BitmapLockFlags.Write))
            {
                IntPtr dstPtr = dstLock.GetDataPointer();
                int dstStride = dstLock.GetStride();

                for (int i = 0; i < dstRect.Height; i++)
                {
                    DXUtil.CopyMemory(dstPtr, srcPtr, rowSize);
                    srcPtr += rowSize;
                    dstPtr += dstStride;
                }
            }
        }

        /// <summary>
        /// Loads a <see cref="System.Drawing.Bitmap"/> object into <see cref="C1Bitmap"/>.
        /// </summary>
        /// <param name="gdiBitmap"><see cref="System.Drawing.Bitmap"/> object.</param>
        public void Import(B gdiBitmap)
        {
            // Replaces the image with a copy of a GDI+ bitmap, including its palette for indexed
            // formats and its resolution. The bytes are copied unchanged, so the GDI+ layout must
            // equal the WIC layout of the mapped format.
            DiscardImage();
            int width = gdiBitmap.Width;
            int height = gdiBitmap.Height;
            Gdi.PixelFormat gdiFormat = gdiBitmap.PixelFormat;
            // A GDI+ format without a mapping becomes Unknown, and PixelFormatToGuid then throws
            // ArgumentException before any native bitmap is created.
            PixelFormat pixelFormat = FromGdiPixelFormat(gdiFormat);
            WIC.Bitmap wicBitmap = _imgFactory.CreateBitmap(width, height,
                                                            PixelFormatToGuid(pixelFormat),
                                                            BitmapCreateCacheOption.CacheOnLoad);
            try
            {
                // The DPI is taken from the GDI+ bitmap rather than defaulting to 96.
                wicBitmap.SetResolution(gdiBitmap.HorizontalResolution, gdiBitmap.VerticalResolution);
                // Only indexed formats need a palette. Other formats go straight to the pixel
                // copy.
                switch (pixelFormat)
                {
                    case PixelFormat.Format1bppIndexed:
                    case PixelFormat.Format4bppIndexed:
                    case PixelFormat.Format8bppIndexed:
                        // The palette entries are copied into a custom managed palette. The native
                        // palette is released right after SetPalette has applied it to the new
                        // bitmap.
                        Gdi.ColorPalette gdiPalette = gdiBitmap.Palette;
                        if (gdiPalette != null)
                        {
                            Palette palette = new Palette();
                            System.Drawing.Color[] colors = gdiPalette.Entries;
                            for (int i = 0; i < colors.Length; i++)
                            {
                                palette.Colors.Add(new PaletteColor(colors[i]));
                            }
                            // The native palette is created only to carry the colors into the
                            // bitmap and is disposed when the using block ends.
                            using (var wicPalette = _imgFactory.CreatePalette())
                            {
                                palette.WriteToPalette(wicPalette);
                                wicBitmap.SetPalette(wicPalette);
                            }
                        }
                        break;
                }

                // The GDI+ bitmap is locked read-only in its own format, so no GDI+ conversion
                // occurs and the bytes arrive as stored.
                Gdi.BitmapData data = gdiBitmap.LockBits(new System.Drawing.Rectangle(0, 0, width, height),
                                                          Gdi.ImageLockMode.ReadOnly, gdiFormat);
                try
                {
                    IntPtr srcPtr = data.Scan0;
                    int srcStride = data.Stride;
                    using (BitmapLock dstLock = wicBitmap.Lock(IntPtr.Zero,
                                                               BitmapLockFlags.Write))
                    {
                        IntPtr dstPtr = dstLock.GetDataPointer();
                        int dstStride = dstLock.GetStride();
                        // Only the packed row bytes are copied. For example, width 3 at 24 bpp
                        // copies 9 bytes per row even if the GDI+ stride is 12.
                        int rowSize = (width * _bitsPerPixel[(int)pixelFormat] + 7) / 8;
                        for (int i = 0; i < height; i++)
                        {
                            DXUtil.CopyMemory(dstPtr, srcPtr, rowSize);
                            srcPtr += srcStride;
                            dstPtr += dstStride;
                        }
                    }
                }
                finally
                {
                    // The GDI+ lock is released even if the WIC lock or the copy throws. The outer
                    // catch then disposes the unfinished native bitmap.
                    gdiBitmap.UnlockBits(data);
                }
            }
            catch
            {
                wicBitmap.Dispose();
                throw;
            }
            _bitmap = wicBitmap;
            ReadImageInfo(wicBitmap);
        }

        /// <summary>
        /// Imports the pixel data from another bitmap to the image area located at the given position.
        /// </summary>
        /// <param name="gdiBitmap"><see cref="System.Drawing.Bitmap"/> object, not empty.</param>
        /// <param name="dstX">X-coordinate of the destination rectangle.</param>
        /// <param name="dstY">Y-coordinate of the destination rectangle.</param>
        public unsafe void ImportAsFragment(B gdiBitmap, int dstX, int dstY)
        {
            // Pastes a whole GDI+ bitmap into this image at (dstX, dstY). Its format must be the
            // GDI+ equivalent of this image's format, and the pasted area must fit and start on a
            // byte boundary.
            if (_bitmap == null)
            {
                throw new Exception("Image was not loaded into C1Bitmap.");
            }

            // The destination rectangle takes the GDI+ bitmap's size; a zero-sized bitmap gives no
            // area, and the call returns.
            ImageRect dstRect = new ImageRect { X = dstX, Y = dstY,
                                                Width = gdiBitmap.Width, Height = gdiBitmap.Height };
            if (!dstRect.HasSpace)
            {
                return;
            }
            if (dstX < 0 || dstRect.Right > _int_pixelWidth)
            {
                throw new ArgumentException("Incorrect position of the destination rectangle.", "dstX");
            }
            if (dstY < 0 || dstRect.Bottom > _int_pixelHeight)
            {
                throw new ArgumentException("Incorrect position of the destination rectangle.", "dstY");
            }
            // Pixels are copied without conversion, so the GDI+ format must match exactly.
            var gdiFormat = gdiBitmap.PixelFormat;
            if (gdiFormat != ToGdiPixelFormat(_int_pixelFormat))
            {
                throw new FormatException("Pixel format of the source System.Drawing.Bitmap does not match the format of the target image.");
            }

            int singlePixelBits = _bitsPerPixel[(int)_int_pixelFormat];
            if ((dstX * singlePixelBits & 7) != 0)
            {
                throw new ArgumentException("Unable to import the image fragment with given X offset.", "dstX");
            }

            // The whole GDI+ bitmap is locked read-only in its own format; the finally block
            // releases it whatever happens during the copy.
            var data = gdiBitmap.LockBits(new System.Drawing.Rectangle(0, 0, dstRect.Width, dstRect.Height),
                                           Gdi.ImageLockMode.ReadOnly, gdiFormat);
            try
            {
                IntPtr srcPtr = data.Scan0;
                int srcStride = data.Stride;
                using (BitmapLock dstLock = _bitmap.Lock(new IntPtr(&dstRect), BitmapLockFlags.Write))
                {
                    IntPtr dstPtr = dstLock.GetDataPointer();
                    int dstStride = dstLock.GetStride();
                    int rowSize = (dstRect.Width * singlePixelBits + 7) / 8;
                    for (int i = 0; i < dstRect.Height; i++)
                    {
                        DXUtil.CopyMemory(dstPtr, srcPtr, rowSize);
                        srcPtr += srcStride;
                        dstPtr += dstStride;
                    }
                }
            }
            finally
            {
                gdiBitmap.UnlockBits(data);
            }
        }

        /// <summary>
        /// Loads a <see cref="Bitmap1"/> object into <see cref="C1Bitmap"/>.
        /// </summary>
        /// <param name="d2dBitmap"><see cref="Bitmap1"/> object.</param>
        public void Import(Bitmap1 d2dBitmap)
        {
            // Replaces the image with a copy of a CPU-readable Direct2D bitmap, keeping its DPI.
            // Bitmaps without the CpuRead option must go through the overload that takes a device
            // context.
            DiscardImage();
            // Map with read access works only on bitmaps created with CpuRead, so any other bitmap
            // is rejected before any allocation.
            if ((d2dBitmap.GetOptions() & BitmapOptions.CpuRead) == 0)
            {
                throw new FormatException("For D2D.Bitmap1 without D2D.BitmapOptions.CpuRead flag use the Import method that accepts D2D.DeviceContext.");
            }
            // Only 8 bpp alpha and 32 bpp formats map to a known PixelFormat; everything else
            // throws.
            PixelFormat pixelFormat = PixelFormatFromD2DFormat(d2dBitmap.GetPixelFormat());
            if (pixelFormat == PixelFormat.Unknown)
            {
                throw new FormatException("Incompatible pixel format of the source D2D.Bitmap1.");
            }
            Size2L size = d2dBitmap.GetPixelSize();
            Guid guid = PixelFormatToGuid(pixelFormat);

            // The new bitmap stays local; the catch below disposes it on any failure, including
            // failures in Map or Unmap.
            WIC.Bitmap wicBitmap = _imgFactory.CreateBitmap(size.Width, size.Height,
                                                            guid, BitmapCreateCacheOption.CacheOnLoad);
            float dpiX, dpiY;
            MappedRectangle mappedData = default(MappedRectangle);
            try
            {
                // The DPI comes from the Direct2D bitmap and is applied before the pixels are
                // copied.
                d2dBitmap.GetDpi(out dpiX, out dpiY);
                wicBitmap.SetResolution(dpiX, dpiY);
                // Mapping exposes the Direct2D pixels with their own pitch. The inner finally
                // always unmaps, even if the WIC lock or copy throws.
                d2dBitmap.Map(MapOptions.Read, ref mappedData);
                try
                {
                    using (BitmapLock dstLock = wicBitmap.Lock(IntPtr.Zero, BitmapLockFlags.Write))
                    {
                        IntPtr dstPtr = dstLock.GetDataPointer();
                        int dstStride = dstLock.GetStride();
                        // The division needs no rounding because every format accepted here is 8
                        // or 32 bits per pixel. For example, width 10 at 32 bpp gives 40 bytes per
                        // row.
                        int rowSize = (size.Width * _bitsPerPixel[(int)pixelFormat]) / 8;
                        IntPtr srcPtr = mappedData.Bits;
                        for (int i = 0; i < size.Height; i++)
                        {
                            DXUtil.CopyMemory(dstPtr, srcPtr, rowSize);
                            // The mapped pitch is the source stride, which Direct2D may pad beyond
                            // the packed row size.
                            srcPtr += mappedData.Pitch;
                            dstPtr += dstStride;
                        }
                    }
                }
                finally
                {
                    d2dBitmap.Unmap();
                }
            }
            catch
            {
                wicBitmap.Dispose();
                throw;
            }
            _bitmap = wicBitmap;
            ReadImageInfo(wicBitmap);
        }

        /// <summary>
        /// Imports a fragment of the <see cref="Bitmap1"/> object into <see cref="C1Bitmap"/>.
        /// </summary>
        /// <param name="d2dBitmap"><see cref="Bitmap1"/> object.</param>
        /// <param name="context">New <see cref="C1.Util.DX.Direct2D.DeviceContext"/> object for internal usage.</param>
        /// <param name="srcRect">Source rectangle.</param>
        public void Import(Bitmap1 d2dBitmap, DeviceContext context, RectL srcRect)
        {
            // Copies a rectangle of any Direct2D bitmap into a new image by first copying it, on
            // the given context, into a temporary CPU-readable bitmap. The old image is discarded
            // at the start, so an empty rectangle leaves the instance empty.
            DiscardImage();
            if (!srcRect.HasSpace)
            {
                return;
            }
            Size2L size = d2dBitmap.GetPixelSize();
            // The rectangle must lie within the Direct2D bitmap's pixel size; CopyFromBitmap is
            // not attempted otherwise.
            if (srcRect.Left < 0 || srcRect.Right > size.Width
            || srcRect.Top < 0 || srcRect.Bottom > size.Height)
            {
                throw new ArgumentException("Incorrect position of the source rectangle.", "srcRect");
            }
            C1.Util.DX.Direct2D.PixelFormat d2dFormat = d2dBitmap.GetPixelFormat();
            PixelFormat pixelFormat = PixelFormatFromD2DFormat(d2dFormat);
            if (pixelFormat == PixelFormat.Unknown)
            {
                throw new FormatException("Incompatible pixel format of the source D2D.Bitmap1.");
            }
            float dpiX, dpiY;
            d2dBitmap.GetDpi(out dpiX, out dpiY);
            // The temporary bitmap keeps the source's format and DPI, is readable by the CPU and
            // cannot be drawn to. That makes it a staging copy the CPU can map.
            BitmapProperties1 properties = new BitmapProperties1(d2dFormat, dpiX, dpiY,
                                               BitmapOptions.CpuRead | BitmapOptions.CannotDraw);
            // Its size is the rectangle's size, so after the copy its top-left pixel is the
            // rectangle's top-left.
            Bitmap1 tmpBmp = Bitmap1.Create(context, new Size2L(srcRect.Width, srcRect.Height), properties);

            WIC.Bitmap wicBitmap = null;
            try
            {
                // The requested region is copied into the staging bitmap on the device; only after
                // this can the pixels be mapped for reading.
                tmpBmp.CopyFromBitmap(d2dBitmap, srcRect);
                // The WIC bitmap is created only after the device copy succeeds; the inner catch
                // disposes it if mapping or copying fails.
                wicBitmap = _imgFactory.CreateBitmap(srcRect.Width, srcRect.Height,
                                             PixelFormatToGuid(pixelFormat),
                                             BitmapCreateCacheOption.CacheOnLoad);
                try
                {
                    wicBitmap.SetResolution(dpiX, dpiY);
                    MappedRectangle mappedData = default(MappedRectangle);
                    tmpBmp.Map(MapOptions.Read, ref mappedData);
                    try
                    {
                        using (BitmapLock dstLock = wicBitmap.Lock(IntPtr.Zero, BitmapLockFlags.Write))
                        {
                            IntPtr dstPtr = dstLock.GetDataPointer();
                            int dstStride = dstLock.GetStride();
                            int rowSize = (srcRect.Width * _bitsPerPixel[(int)pixelFormat]) / 8;
                            IntPtr srcPtr = mappedData.Bits;
                            for (int i = 0; i < srcRect.Height; i++)
                            {
                                DXUtil.CopyMemory(dstPtr, srcPtr, rowSize);
                                srcPtr += mappedData.Pitch;
                                dstPtr += dstStride;
                            }
                        }
                    }
                    finally
                    {
                        // Unmapping is guaranteed before the staging bitmap is disposed in the
                        // outer finally.
                        tmpBmp.Unmap();
                    }
                }
                catch
                {
                    wicBitmap.Dispose();
                    throw;
                }
            }
            finally
            {
                // The staging bitmap is always released, whether the import succeeded or not.
                tmpBmp.Dispose();
            }
            // The assignment runs only after both try blocks complete without an exception, so a
            // failure leaves the instance discarded.
            _bitmap = wicBitmap;
            ReadImageInfo(wicBitmap);
        }

        /// <summary>
        /// Imports pixel data of the <see cref="Bitmap1"/> object
        /// to the image area located at the given position.
        /// </summary>
        /// <param name="d2dBitmap"><see cref="Bitmap1"/> object.</param>
        /// <param name="context">New <see cref="C1.Util.DX.Direct2D.DeviceContext"/> object for internal usage.</param>
        /// <param name="srcRect">Source rectangle.</param>
        /// <param name="dstX">X-coordinate of the destination rectangle.</param>
        /// <param name="dstY">Y-coordinate of the destination rectangle.</param>
        public unsafe void ImportAsFragment(Bitmap1 d2dBitmap, DeviceContext context, RectL srcRect, int dstX, int dstY)
        {
            // Copies a rectangle of a Direct2D bitmap into this image at (dstX, dstY) through a
            // temporary CPU-readable bitmap on the given context. The Direct2D format must map to
            // exactly this image's format.
            if (_bitmap == null)
            {
                throw new Exception("Image was not loaded into C1Bitmap.");
            }
            // The destination has the source rectangle's size, so an empty source rectangle
            // returns before any device work.
            ImageRect dstRect = new ImageRect { X = dstX, Y = dstY,
                                                Width = srcRect.Width, Height = srcRect.Height };
            if (!dstRect.HasSpace)
            {
                return;
            }
            // Source bounds are checked against the Direct2D bitmap, and the destination bounds
            // below against this image.
            Size2L size = d2dBitmap.GetPixelSize();
            if (srcRect.Left < 0 || srcRect.Right > size.Width
            || srcRect.Top < 0 || srcRect.Bottom > size.Height)
            {
                throw new ArgumentException("Incorrect position of the source rectangle.", "srcRect");
            }
            if (dstX < 0 || dstRect.Right > _int_pixelWidth)
            {
                throw new ArgumentException("Incorrect position of the destination rectangle.", "dstX");
            }
            if (dstY < 0 || dstRect.Bottom > _int_pixelHeight)
            {
                throw new ArgumentException("Incorrect position of the destination rectangle.", "dstY");
            }
            C1.Util.DX.Direct2D.PixelFormat d2dFormat = d2dBitmap.GetPixelFormat();
            PixelFormat pixelFormat = PixelFormatFromD2DFormat(d2dFormat);
            // An unmapped Direct2D format becomes Unknown and is rejected here as well, unless
            // this image's own format is Unknown.
            if (pixelFormat != _int_pixelFormat)
            {
                throw new FormatException("Pixel format of the source D2D.Bitmap1 does not match the format of the target image.");
            }

            float dpiX, dpiY;
            d2dBitmap.GetDpi(out dpiX, out dpiY);
            BitmapProperties1 properties = new BitmapProperties1(d2dFormat, dpiX, dpiY,
                                               BitmapOptions.CpuRead | BitmapOptions.CannotDraw);
            // The staging bitmap matches the destination size and the source's format and DPI. Its
            // DPI has no effect on this image.
            Bitmap1 tmpBmp = Bitmap1.Create(context, new Size2L(dstRect.Width, dstRect.Height), properties);

            try
            {
                tmpBmp.CopyFromBitmap(d2dBitmap, srcRect);
                MappedRectangle mappedData = default(MappedRectangle);
                tmpBmp.Map(MapOptions.Read, ref mappedData);
                try
                {
                    using (BitmapLock dstLock = _bitmap.Lock(new IntPtr(&dstRect), BitmapLockFlags.Write))
                    {
                        IntPtr dstPtr = dstLock.GetDataPointer();
                        int dstStride = dstLock.GetStride();
                        // As in the whole-image import, the accepted formats have 8 or 32 bpp, so
                        // the division is exact.
                        int rowSize = (dstRect.Width * _bitsPerPixel[(int)pixelFormat]) / 8;
                        IntPtr srcPtr = mappedData.Bits;
                        for (int i = 0; i < dstRect.Height; i++)
                        {
                            DXUtil.CopyMemory(dstPtr, srcPtr, rowSize);
                            srcPtr += mappedData.Pitch;
                            dstPtr += dstStride;
                        }
                    }
                }
                finally
                {
                    tmpBmp.Unmap();
                }
            }
            finally
            {
                tmpBmp.Dispose();
            }
        }

        /// <summary>
        /// Maps a Direct2D format and alpha mode to the PixelFormat whose bytes match it, or
        /// Unknown. Every result is an 8 bpp or 32 bpp format, which the Direct2D imports rely on
        /// when they compute row sizes without rounding.
        /// </summary>
        private static PixelFormat PixelFormatFromD2DFormat(C1.Util.DX.Direct2D.PixelFormat d2dFormat)
        {
            PixelFormat pixelFormat = PixelFormat.Unknown;
            switch (d2dFormat.Format)
            {
                // B8G8R8A8 counts as premultiplied BGRA only with premultiplied alpha. Any other
                // alpha mode, such as Straight or Ignore, maps to 32bpp BGR, so straight alpha is
                // not kept as alpha.
                case Format.B8G8R8A8Unorm:
                    if (d2dFormat.AlphaMode == AlphaMode.Premultiplied)
                    {
                        pixelFormat = PixelFormat.Format32bppPBGRA;
                    }
                    else
                    {
                        pixelFormat = PixelFormat.Format32bppBGR;
                    }
                    break;
                case Format.R8G8B8A8Unorm:
                    if (d2dFormat.AlphaMode == AlphaMode.Premultiplied)
                    {
                        pixelFormat = PixelFormat.Format32bppPRGBA;
                    }
                    else
                    {
                        pixelFormat = PixelFormat.Format32bppRGB;
                    }
                    break;
                case Format.A8Unorm:
                    pixelFormat = PixelFormat.Format8bppAlpha;
                    break;
                // The X (unused byte) variant always maps to 32bpp BGR regardless of alpha mode.
                case Format.B8G8R8X8Unorm:
                    pixelFormat = PixelFormat.Format32bppBGR;
                    break;
            }
            return pixelFormat;
        }
        #endregion IMPORT TO BUFFER

        #region PALETTE OPERATIONS

        /// <summary>
        /// Builds a managed copy of one of the native predefined palettes. It needs no image, only
        /// the factory, and optionally adds a transparent entry.
        /// </summary>
        public Palette CreatePredefinedPalette(PaletteType paletteType, bool addTransparentColor)
        {
            Palette palette = null;
            using (var nativePalette = _imgFactory.CreatePalette())
            {
                nativePalette.Initialize(paletteType, addTransparentColor);
                palette = new Palette(nativePalette);
            }
            return palette;
        }

        /// <summary>
        /// Asks the native palette to derive up to colorCount colors from the current image,
        /// optionally adding a transparent entry. The image itself is not changed; apply the result
        /// with SetPalette.
        /// </summary>
        public Palette CreatePaletteFromBitmap(int colorCount, bool addTransparentColor)
        {
            if (_bitmap == null)
            {
                throw new Exception("Image was not loaded into C1Bitmap.");
            }

            Palette palette = null;
            using (var nativePalette = _imgFactory.CreatePalette())
            {
                nativePalette.Initialize(_bitmap, colorCount, addTransparentColor);
                palette = new Palette(nativePalette);
            }
            return palette;
        }

        /// <summary>
        /// Returns a managed copy of the image's palette, or null when CopyPalette reports that the
        /// image has none, typically for non-indexed formats.
        /// </summary>
        public Palette GetPalette()
        {
            if (_bitmap == null)
            {
                throw new Exception("Image was not loaded into C1Bitmap.");
            }

            Palette palette = null;
            using (var nativePalette = _imgFactory.CreatePalette())
            {
                // The native palette is disposed when the using block ends, after its colors have
                // been copied into the managed Palette.
                if (_bitmap.CopyPalette(nativePalette, true))
                {
                    palette = new Palette(nativePalette);
                }
            }
            return palette;
        }

        /// <summary>
        /// Replaces the image's palette with the managed one. Predefined types are rebuilt from
        /// their type, and custom ones from their color list.
        /// </summary>
        public void SetPalette(Palette palette)
        {
            if (_bitmap == null)
            {
                throw new Exception("Image was not loaded into C1Bitmap.");
            }

            using (var nativePalette = _imgFactory.CreatePalette())
            {
                // palette is dereferenced without a null check, so a null argument throws
                // NullReferenceException here.
                palette.WriteToPalette(nativePalette);
                _bitmap.SetPalette(nativePalette);
            }
        }
        #endregion PALETTE OPERATIONS


        #region STATIC MEMBERS

        /// <summary>
        /// Fills the three static lookup tables once per process. Table slots follow the integer
        /// values of PixelFormat, with slot 0 (Unknown) unassigned.
        /// </summary>
        static C1Bitmap()
        {
            // The table length equals the number of PixelFormat members, so slot i corresponds to
            // the member with integer value i.
            int pfLength = Enum.GetValues(typeof(PixelFormat)).Length;

            // Slots 1 to 84 receive the WIC GUID for the matching PixelFormat member, so the
            // enum's declaration order must agree with this list.
            _pixelFormatToGuid = new Guid[pfLength];
            _pixelFormatToGuid[1] = WIC.PixelFormat.FormatBlackWhite;
            _pixelFormatToGuid[2] = WIC.PixelFormat.Format1bppIndexed;
            _pixelFormatToGuid[3] = WIC.PixelFormat.Format2bppGray;
            _pixelFormatToGuid[4] = WIC.PixelFormat.Format2bppIndexed;
            _pixelFormatToGuid[5] = WIC.PixelFormat.Format4bppGray;
            _pixelFormatToGuid[6] = WIC.PixelFormat.Format4bppIndexed;
            _pixelFormatToGuid[7] = WIC.PixelFormat.Format8bppAlpha;
            _pixelFormatToGuid[8] = WIC.PixelFormat.Format8bppCb;
            _pixelFormatToGuid[9] = WIC.PixelFormat.Format8bppCr;
            _pixelFormatToGuid[10] = WIC.PixelFormat.Format8bppGray;
            _pixelFormatToGuid[11] = WIC.PixelFormat.Format8bppIndexed;
            _pixelFormatToGuid[12] = WIC.PixelFormat.Format8bppY;
            _pixelFormatToGuid[13] = WIC.PixelFormat.Format16bppBGR555;
            _pixelFormatToGuid[14] = WIC.PixelFormat.Format16bppBGR565;
            _pixelFormatToGuid[15] = WIC.PixelFormat.Format16bppBGRA5551;
            _pixelFormatToGuid[16] = WIC.PixelFormat.Format16bppCbCr;
            _pixelFormatToGuid[17] = WIC.PixelFormat.Format16bppGray;
            _pixelFormatToGuid[18] = WIC.PixelFormat.Format16bppGrayFixedPoint;
            _pixelFormatToGuid[19] = WIC.PixelFormat.Format16bppGrayHalf;
            _pixelFormatToGuid[20] = WIC.PixelFormat.Format24bpp3Channels;
            _pixelFormatToGuid[21] = WIC.PixelFormat.Format24bppBGR;
            _pixelFormatToGuid[22] = WIC.PixelFormat.Format24bppRGB;
            _pixelFormatToGuid[23] = WIC.PixelFormat.Format32bpp3ChannelsAlpha;
            _pixelFormatToGuid[24] = WIC.PixelFormat.Format32bpp4Channels;
            _pixelFormatToGuid[25] = WIC.PixelFormat.Format32bppBGR;
            _pixelFormatToGuid[26] = WIC.PixelFormat.Format32bppBGR101010;
            _pixelFormatToGuid[27] = WIC.PixelFormat.Format32bppBGRA;
            _pixelFormatToGuid[28] = WIC.PixelFormat.Format32bppCMYK;
            _pixelFormatToGuid[29] = WIC.PixelFormat.Format32bppGrayFixedPoint;
            _pixelFormatToGuid[30] = WIC.PixelFormat.Format32bppGrayFloat;
            _pixelFormatToGuid[31] = WIC.PixelFormat.Format32bppPBGRA;
            _pixelFormatToGuid[32] = WIC.PixelFormat.Format32bppPRGBA;
            _pixelFormatToGuid[33] = WIC.PixelFormat.Format32bppRGB;
            _pixelFormatToGuid[34] = WIC.PixelFormat.Format32bppRGBA;
            _pixelFormatToGuid[35] = WIC.PixelFormat.Format32bppRGBA1010102;
            _pixelFormatToGuid[36] = WIC.PixelFormat.Format32bppRGBA1010102XR;
            _pixelFormatToGuid[37] = WIC.PixelFormat.Format32bppRGBE;
            _pixelFormatToGuid[38] = WIC.PixelFormat.Format40bpp4ChannelsAlpha;
            _pixelFormatToGuid[39] = WIC.PixelFormat.Format40bpp5Channels;
            _pixelFormatToGuid[40] = WIC.PixelFormat.Format40bppCMYKAlpha;
            _pixelFormatToGuid[41] = WIC.PixelFormat.Format48bpp3Channels;
            _pixelFormatToGuid[42] = WIC.PixelFormat.Format48bpp5ChannelsAlpha;
            _pixelFormatToGuid[43] = WIC.PixelFormat.Format48bpp6Channels;
            _pixelFormatToGuid[44] = WIC.PixelFormat.Format48bppBGR;
            _pixelFormatToGuid[45] = WIC.PixelFormat.Format48bppBGRFixedPoint;
            _pixelFormatToGuid[46] = WIC.PixelFormat.Format48bppRGB;
            _pixelFormatToGuid[47] = WIC.PixelFormat.Format48bppRGBFixedPoint;
            _pixelFormatToGuid[48] = WIC.PixelFormat.Format48bppRGBHalf;
            _pixelFormatToGuid[49] = WIC.PixelFormat.Format56bpp6ChannelsAlpha;
            _pixelFormatToGuid[50] = WIC.PixelFormat.Format56bpp7Channels;
            _pixelFormatToGuid[51] = WIC.PixelFormat.Format64bpp3ChannelsAlpha;
            _pixelFormatToGuid[52] = WIC.PixelFormat.Format64bpp4Channels;
            _pixelFormatToGuid[53] = WIC.PixelFormat.Format64bpp7ChannelsAlpha;
            _pixelFormatToGuid[54] = WIC.PixelFormat.Format64bpp8Channels;
            _pixelFormatToGuid[55] = WIC.PixelFormat.Format64bppBGRA;
            _pixelFormatToGuid[56] = WIC.PixelFormat.Format64bppBGRAFixedPoint;
            _pixelFormatToGuid[57] = WIC.PixelFormat.Format64bppCMYK;
            _pixelFormatToGuid[58] = WIC.PixelFormat.Format64bppPBGRA;
            _pixelFormatToGuid[59] = WIC.PixelFormat.Format64bppPRGBA;
            _pixelFormatToGuid[60] = WIC.PixelFormat.Format64bppPRGBAHalf;
            _pixelFormatToGuid[61] = WIC.PixelFormat.Format64bppRGB;
            _pixelFormatToGuid[62] = WIC.PixelFormat.Format64bppRGBA;
            _pixelFormatToGuid[63] = WIC.PixelFormat.Format64bppRGBAFixedPoint;
            _pixelFormatToGuid[64] = WIC.PixelFormat.Format64bppRGBAHalf;
            _pixelFormatToGuid[65] = WIC.PixelFormat.Format64bppRGBFixedPoint;
            _pixelFormatToGuid[66] = WIC.PixelFormat.Format64bppRGBHalf;
            _pixelFormatToGuid[67] = WIC.PixelFormat.Format72bpp8ChannelsAlpha;
            _pixelFormatToGuid[68] = WIC.PixelFormat.Format80bpp4ChannelsAlpha;
            _pixelFormatToGuid[69] = WIC.PixelFormat.Format80bpp5Channels;
            _pixelFormatToGuid[70] = WIC.PixelFormat.Format80bppCMYKAlpha;
            _pixelFormatToGuid[71] = WIC.PixelFormat.Format96bpp5ChannelsAlpha;
            _pixelFormatToGuid[72] = WIC.PixelFormat.Format96bpp6Channels;
            _pixelFormatToGuid[73] = WIC.PixelFormat.Format96bppRGBFixedPoint;
            _pixelFormatToGuid[74] = WIC.PixelFormat.Format96bppRGBFloat;
            _pixelFormatToGuid[75] = WIC.PixelFormat.Format112bpp6ChannelsAlpha;
            _pixelFormatToGuid[76] = WIC.PixelFormat.Format112bpp7Channels;
            _pixelFormatToGuid[77] = WIC.PixelFormat.Format128bpp7ChannelsAlpha;
            _pixelFormatToGuid[78] = WIC.PixelFormat.Format128bpp8Channels;
            _pixelFormatToGuid[79] = WIC.PixelFormat.Format128bppPRGBAFloat;
            _pixelFormatToGuid[80] = WIC.PixelFormat.Format128bppRGBAFixedPoint;
            _pixelFormatToGuid[81] = WIC.PixelFormat.Format128bppRGBAFloat;
            _pixelFormatToGuid[82] = WIC.PixelFormat.Format128bppRGBFixedPoint;
            _pixelFormatToGuid[83] = WIC.PixelFormat.Format128bppRGBFloat;
            _pixelFormatToGuid[84] = WIC.PixelFormat.Format144bpp8ChannelsAlpha;

            // Bit depths for the same slots. They feed every (width * bits + 7) / 8 row
            // calculation, so a wrong entry here would mis-size every copy for that format.
            _bitsPerPixel = new byte[pfLength];
            _bitsPerPixel[1] = 1;
            _bitsPerPixel[2] = 1;
            _bitsPerPixel[3] = 2;
            _bitsPerPixel[4] = 2;
            _bitsPerPixel[5] = 4;
            _bitsPerPixel[6] = 4;
            _bitsPerPixel[7] = 8;
            _bitsPerPixel[8] = 8;
            _bitsPerPixel[9] = 8;
            _bitsPerPixel[10] = 8;
            _bitsPerPixel[11] = 8;
            _bitsPerPixel[12] = 8;
            _bitsPerPixel[13] = 16;
            _bitsPerPixel[14] = 16;
            _bitsPerPixel[15] = 16;
            _bitsPerPixel[16] = 16;
            _bitsPerPixel[17] = 16;
            _bitsPerPixel[18] = 16;
            _bitsPerPixel[19] = 16;
            _bitsPerPixel[20] = 24;
            _bitsPerPixel[21] = 24;
            _bitsPerPixel[22] = 24;
            _bitsPerPixel[23] = 32;
            _bitsPerPixel[24] = 32;
            _bitsPerPixel[25] = 32;
            _bitsPerPixel[26] = 32;
            _bitsPerPixel[27] = 32;
            _bitsPerPixel[28] = 32;
            _bitsPerPixel[29] = 32;
            _bitsPerPixel[30] = 32;
            _bitsPerPixel[31] = 32;
            _bitsPerPixel[32] = 32;
            _bitsPerPixel[33] = 32;
            _bitsPerPixel[34] = 32;
            _bitsPerPixel[35] = 32;
            _bitsPerPixel[36] = 32;
            _bitsPerPixel[37] = 32;
            _bitsPerPixel[38] = 40;
            _bitsPerPixel[39] = 40;
            _bitsPerPixel[40] = 40;
            _bitsPerPixel[41] = 48;
            _bitsPerPixel[42] = 48;
            _bitsPerPixel[43] = 48;
            _bitsPerPixel[44] = 48;
            _bitsPerPixel[45] = 48;
            _bitsPerPixel[46] = 48;
            _bitsPerPixel[47] = 48;
            _bitsPerPixel[48] = 48;
            _bitsPerPixel[49] = 56;
            _bitsPerPixel[50] = 56;
            _bitsPerPixel[51] = 64;
            _bitsPerPixel[52] = 64;
            _bitsPerPixel[53] = 64;
            _bitsPerPixel[54] = 64;
            _bitsPerPixel[55] = 64;
            _bitsPerPixel[56] = 64;
            _bitsPerPixel[57] = 64;
            _bitsPerPixel[58] = 64;
            _bitsPerPixel[59] = 64;
            _bitsPerPixel[60] = 64;
            _bitsPerPixel[61] = 64;
            _bitsPerPixel[62] = 64;
            _bitsPerPixel[63] = 64;
            _bitsPerPixel[64] = 64;
            _bitsPerPixel[65] = 64;
            _bitsPerPixel[66] = 64;
            _bitsPerPixel[67] = 72;
            _bitsPerPixel[68] = 80;
            _bitsPerPixel[69] = 80;
            _bitsPerPixel[70] = 80;
            _bitsPerPixel[71] = 96;
            _bitsPerPixel[72] = 96;
            _bitsPerPixel[73] = 96;
            _bitsPerPixel[74] = 96;
            _bitsPerPixel[75] = 112;
            _bitsPerPixel[76] = 112;
            _bitsPerPixel[77] = 128;
            _bitsPerPixel[78] = 128;
            _bitsPerPixel[79] = 128;
            _bitsPerPixel[80] = 128;
            _bitsPerPixel[81] = 128;
            _bitsPerPixel[82] = 128;
            _bitsPerPixel[83] = 128;
            _bitsPerPixel[84] = 144;

            // Dictionary.Add throws on a duplicate key, so every slot from 1 up must hold a
            // distinct GUID or type initialization fails.
            _guidToPixelFormat = new Dictionary<Guid, PixelFormat>(pfLength - 1);
            for (int i = 1; i < pfLength; i++)
            {
                _guidToPixelFormat.Add(_pixelFormatToGuid[i], (PixelFormat)i);
            }
        }

        /// <summary>
        /// Reads the table directly. Unknown yields 0, and a value outside the enum's range throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static int BitsPerPixel(PixelFormat pixelFormat)
        {
            return _bitsPerPixel[(int)pixelFormat];
        }

        /// <summary>
        /// Looks up the WIC GUID by the enum's integer value and rejects Unknown explicitly, so the
        /// unassigned slot 0 is never returned.
        /// </summary>
        public static Guid PixelFormatToGuid(PixelFormat pixelFormat)
        {
            int indexOf = (int)pixelFormat;
            if (indexOf == 0)
            {
                throw new ArgumentException("No GUID for Unknown pixel format.");
            }
            return _pixelFormatToGuid[indexOf];
        }

        /// <summary>
        /// Reverse lookup used on native bitmaps and transformed sources. GUIDs not in the table
        /// become Unknown rather than throwing.
        /// </summary>
        public static PixelFormat PixelFormatFromGuid(Guid pfGuid)
        {
            PixelFormat pixelFormat;
            if (_guidToPixelFormat.TryGetValue(pfGuid, out pixelFormat))
            {
                return pixelFormat;
            }
            return PixelFormat.Unknown;
        }

        /// <summary>
        /// Returns the GDI+ format whose byte layout matches the WIC format, so pixel rows can be
        /// copied unchanged. Note that GDI+ names like Rgb24 correspond to WIC BGR orderings. All
        /// other formats give Undefined.
        /// </summary>
        public static Gdi.PixelFormat ToGdiPixelFormat(PixelFormat pixelFormat)
        {
            switch (pixelFormat)
            {
                case PixelFormat.Format1bppIndexed:
                    return Gdi.PixelFormat.Format1bppIndexed;
                case PixelFormat.Format4bppIndexed:
                    return Gdi.PixelFormat.Format4bppIndexed;
                case PixelFormat.Format8bppIndexed:
                    return Gdi.PixelFormat.Format8bppIndexed;
                // The gray mapping is listed for symmetry with FromGdiPixelFormat, and the export
                // methods accept it like any other mapped format.
                case PixelFormat.Format16bppGray:
                    return Gdi.PixelFormat.Format16bppGrayScale;
                case PixelFormat.Format16bppBGR555:
                    return Gdi.PixelFormat.Format16bppRgb555;
                case PixelFormat.Format16bppBGR565:
                    return Gdi.PixelFormat.Format16bppRgb565;
                case PixelFormat.Format16bppBGRA5551:
                    return Gdi.PixelFormat.Format16bppArgb1555;
                case PixelFormat.Format24bppBGR:
                    return Gdi.PixelFormat.Format24bppRgb;
                case PixelFormat.Format32bppBGR:
                    return Gdi.PixelFormat.Format32bppRgb;
                case PixelFormat.Format32bppBGRA:
                    return Gdi.PixelFormat.Format32bppArgb;
                case PixelFormat.Format32bppPBGRA:
                    return Gdi.PixelFormat.Format32bppPArgb;
                case PixelFormat.Format48bppBGR:
                    return Gdi.PixelFormat.Format48bppRgb;
                case PixelFormat.Format64bppBGRA:
                    return Gdi.PixelFormat.Format64bppArgb;
                case PixelFormat.Format64bppPBGRA:
                    return Gdi.PixelFormat.Format64bppPArgb;
                default:
                    return Gdi.PixelFormat.Undefined;
            }
        }

        /// <summary>
        /// Inverse of ToGdiPixelFormat over the same fourteen pairs. Any other GDI+ format gives
        /// Unknown, which makes Import(Bitmap) throw in PixelFormatToGuid.
        /// </summary>
        public static PixelFormat FromGdiPixelFormat(Gdi.PixelFormat pixelFormat)
        {
            switch (pixelFormat)
            {
                case Gdi.PixelFormat.Format1bppIndexed:
                    return PixelFormat.Format1bppIndexed;
                case Gdi.PixelFormat.Format4bppIndexed:
                    return PixelFormat.Format4bppIndexed;
                case Gdi.PixelFormat.Format8bppIndexed:
                    return PixelFormat.Format8bppIndexed;
                case Gdi.PixelFormat.Format16bppGrayScale:
                    return PixelFormat.Format16bppGray;
                case Gdi.PixelFormat.Format16bppRgb555:
                    return PixelFormat.Format16bppBGR555;
                case Gdi.PixelFormat.Format16bppRgb565:
                    return PixelFormat.Format16bppBGR565;
                case Gdi.PixelFormat.Format16bppArgb1555:
                    return PixelFormat.Format16bppBGRA5551;
                case Gdi.PixelFormat.Format24bppRgb:
                    return PixelFormat.Format24bppBGR;
                case Gdi.PixelFormat.Format32bppRgb:
                    return PixelFormat.Format32bppBGR;
                case Gdi.PixelFormat.Format32bppArgb:
                    return PixelFormat.Format32bppBGRA;
                case Gdi.PixelFormat.Format32bppPArgb:
                    return PixelFormat.Format32bppPBGRA;
                case Gdi.PixelFormat.Format48bppRgb:
                    return PixelFormat.Format48bppBGR;
                case Gdi.PixelFormat.Format64bppArgb:
                    return PixelFormat.Format64bppBGRA;
                case Gdi.PixelFormat.Format64bppPArgb:
                    return PixelFormat.Format64bppPBGRA;
                default:
                    return PixelFormat.Unknown;
            }
        }
        #endregion STATIC MEMBERS


        #region OTHER METHODS

        /// <summary>
        /// Asks a native format converter whether the current format can be converted to the
        /// target. It answers false when no image description exists or the target is Unknown.
        /// </summary>
        public bool CanConvertTo(PixelFormat pixelFormat)
        {
            // _imageCreated is tested rather than _bitmap, so the check also works after
            // LoadMetadata with no pixels loaded.
            if (!_imageCreated || pixelFormat == PixelFormat.Unknown)
            {
                return false;
            }
            using (var converter = _imgFactory.CreateFormatConverter())
            {
                // Both GUIDs come straight from the table. The converter is created and disposed
                // for this single query.
                return converter.CanConvert(_pixelFormatToGuid[(int)_int_pixelFormat],
                                            _pixelFormatToGuid[(int)pixelFormat]);
            }
        }

        /// <summary>
        /// Returns a new C1Bitmap holding this image after the transforms, on the same factory.
        /// This instance is left unchanged, and the caller must dispose the result.
        /// </summary>
        public C1Bitmap Transform(params BaseTransform[] transforms)
        {
            if (_bitmap == null)
            {
                throw new Exception("Image was not loaded into C1Bitmap.");
            }

            // The private constructor shares the factory and bumps its share count, so disposing
            // either bitmap first leaves the factory alive for the other.
            var newBitmap = new C1Bitmap(this);
            try
            {
                // The source image is passed as the frame; the transforms read from it, and the
                // new bitmap gets its own cached copy of the result.
                newBitmap.LoadFromFrame(_bitmap, null, transforms);
            }
            catch
            {
                // Disposing the unfinished bitmap also releases the share count it took, so a
                // failed transform does not keep the factory alive.
                newBitmap.Dispose();
                throw;
            }
            return newBitmap;
        }

        /// <summary>
        /// Runs the transforms over a source, caches the result as a new native bitmap, optionally
        /// cropped to rect, and refreshes the cached fields. It assigns _bitmap without disposing
        /// an earlier one, so both callers invoke it on an instance whose image is already
        /// discarded or new.
        /// </summary>
        private void LoadFromFrame(BitmapSource source, ImageRect? rect, BaseTransform[] transforms)
        {
            BitmapSource lastSource = source;
            int count = transforms != null ? transforms.Length : 0;
            List<ComObject> chain = null;
            if (count > 0)
            {
                chain = new List<ComObject>(count);
            }
            try
            {
                for (int i = 0; i < count; i++) //apply transforms
                {
                    // Each transform receives the previous output and returns a new wrapper,
                    // recorded in the chain for disposal. The original source is never in the
                    // chain.
                    lastSource = transforms[i].Apply(_imgFactory, lastSource);
                    chain.Add(lastSource);
                }
                // Without a rectangle the whole transformed image is copied. With one, only that
                // region of the transformed image is copied, so the rectangle's coordinates are
                // taken after the transforms.
                if (rect == null)
                {
                    _bitmap = _imgFactory.CreateBitmapFromSource(lastSource, BitmapCreateCacheOption.CacheOnLoad);
                }
                else
                {
                    var imgRect = rect.Value;
                    // For example, a 100x80 source scaled by a transform to 50x40 accepts
                    // rectangles only within 50x40.
                    _bitmap = _imgFactory.CreateBitmapFromSourceRect(lastSource,
                                                                     imgRect.X, imgRect.Y,
                                                                     imgRect.Width, imgRect.Height);
                }
                // The description is read from the new bitmap, so size and format reflect the
                // transforms and crop rather than the original source.
                ReadImageInfo(_bitmap);
            }
            finally
            {
                // The wrappers are disposed after the bitmap has copied their pixels, and also on
                // failure; the source passed in is left to the caller.
                if (chain != null)
                {
                    for (int i = 0; i < chain.Count; i++)
                    {
                        chain[i].Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Copies size, resolution and pixel format from a native source into the cached fields and
        /// marks the description as present. Container format and metadata are left alone.
        /// </summary>
        private void ReadImageInfo(BitmapSource source)
        {
            // The values are written by reference straight into the fields, so a failure part-way
            // can leave some fields updated and others not.
            source.GetSize(ref _int_pixelWidth, ref _int_pixelHeight);
            source.GetResolution(ref _int_dpiX, ref _int_dpiY);
            _int_pixelFormat = PixelFormatFromGuid(source.GetPixelFormat());
            // Set last, so HasMetadata turns true only after all three reads have succeeded.
            _imageCreated = true;
        }
        #endregion OTHER METHODS
    }
}
