/*
 * Presents a WIC bitmap from SharpDX as the library's bitmap type, holding its pixels in iData and
 * reaching every WIC object through one imaging factory that is created on first request and
 * shared by all instances. GetData turns those pixels into a Direct2D bitmap for a given render
 * target and caches it until the target changes or the pixels change. Clear, MakeTransparent,
 * UnlockPixels and the Data setter each drop that cached copy so it is rebuilt next time.
 * LockPixels copies pixels into an int array and a later UnlockPixels writes them back, so the two
 * calls must come in pairs. The drawing methods render shapes and symbols through a temporary
 * renderer and bitmap viewer, while saving and loading go through WIC encoders and decoders picked
 * by file extension or pixel subformat.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.Common;

namespace LorlaRel.RENNORIX.SharpDX
{
    using global::SharpDX;
    using global::SharpDX.WIC;
    using global::SharpDX.Direct2D1;
    using global::SharpDX.DXGI;
    using Bitmap = global::SharpDX.WIC.Bitmap;

    /// <summary>
    /// Bitmap class compatibile with .NET platform.
    /// </summary>
    public class DRAROVEL_BitmapSharpDX : DRAROVEL_BitmapAbstract
    {
        internal DRAROVEL_BitmapSharpDX ibBmp;
        internal DRAROVEL_BitmapSharpDX iBmp;
        internal long iLock;
        /// <summary>
        /// The WIC bitmap that holds the pixels; every other pixel representation in this class is
        /// derived from it.
        /// </summary>
        internal Bitmap iData;
        /// <summary>
        /// Direct2D copy of iData made by GetData for iDataRT; it is freed whenever the pixels or
        /// the target change, so it never outlives the data it was built from.
        /// </summary>
        internal global::SharpDX.Direct2D1.Bitmap iDataD2D;
        /// <summary>
        /// Render target that iDataD2D belongs to; GetData compares it by reference to decide
        /// whether the cached copy can be reused.
        /// </summary>
        internal RenderTarget iDataRT;
        /// <summary>
        /// Int buffer handed out by LockPixels and read back by UnlockPixels; it refers to the
        /// caller's array, so edits the caller makes are the ones written back.
        /// </summary>
        internal int[] iDataLock;
        /// <summary>
        /// True only when LockPixels was called writable; UnlockPixels writes pixels back only in
        /// that case.
        /// </summary>
        internal bool iLocked;
        /// <summary>
        /// Format and line order from the last LockPixels, kept so UnlockPixels can undo the same
        /// channel swap and row flip.
        /// </summary>
        internal DRAROVEL_BitmapFormat iFormat;
        internal DRAROVEL_BitmapLinesOrder iLinesOrder;
        /// <summary>
        /// Viewer made by CreateViewer; this bitmap owns it and frees it on the next CreateViewer
        /// call or in doDestroy.
        /// </summary>
        internal object prevChild;
        /// <summary>
        /// Central WIC-COM Imaging Factory.
        /// </summary>
        internal static ImagingFactory zFactory;

        /// <summary>
        /// Returns the same shared factory as the _ImagingFactory property, but reaches it directly
        /// instead of through the metaclass's virtual accessor.
        /// </summary>
        internal static ImagingFactory GetImagingFactory()
        {
            return fget__ImagingFactory( MetaClass.Instance );
        }

        /// <summary>
        /// Central WIC-COM Imaging Factory.
        /// </summary>
        public static ImagingFactory _ImagingFactory
        {
            get
            {
                // Goes through the metaclass chain: static get__ImagingFactory calls the virtual
                // fget_ImagingFactory, which ends in fget__ImagingFactory and zFactory.
                return get__ImagingFactory( MetaClass.Instance );
            }
        }

        /// <summary>
        /// Lets typed fields and locals be passed to the RTL FreeObject, which takes an object
        /// reference: the value is boxed into obj, released, and whatever the helper leaves in obj
        /// is cast back into the caller's variable.
        /// </summary>
        private static void FreeObject<T>( ref T _obj ) where T : class
        {
            object obj = _obj;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            _obj = (T)obj;
        }

        /// <inheritdoc/>
        protected internal override int fget_Width()
        {
            // Size is read from the WIC bitmap on each call, so it follows any replacement of
            // iData through the Data setter.
            int result = iData.Size.Width;
            return result;
        }

        /// <inheritdoc/>
        protected internal override int fget_Height()
        {
            int result = iData.Size.Height;
            return result;
        }

        /// <inheritdoc/>
        protected internal override int fget_PPI()
        {
            // Reported resolution is a fixed 96 regardless of the image.
            int result = 96;
            return result;
        }

        /// <inheritdoc/>
        protected internal override void fset_PPI( int _value )
        {
        }

        /// <inheritdoc/>
        protected internal override object fget_Data()
        {
            // Returns the WIC bitmap itself, not the Direct2D copy; use GetData with a render
            // target for that.
            object result = iData;
            return result;
        }

        /// <inheritdoc/>
        protected internal override void fset_Data( object _value )
        {
            // The old WIC bitmap is released before anything else, so a value that is not a WIC
            // bitmap leaves the instance with no pixel data.
            FreeObject( ref iData ) ;
            if ( !( _value is Bitmap ) )
                return;
            // Builds a new WIC bitmap from the given one, so the caller keeps ownership of the
            // bitmap it passed in; FromStream relies on this when it frees its own bitmap
            // afterwards.
            iData = new Bitmap( ( (MetaClass)GetMetaClass() ).get__ImagingFactory(), _value as Bitmap,
                                global::SharpDX.WIC.BitmapCreateCacheOption.CacheOnDemand );
            // New pixels make any Direct2D copy stale, so it is released and the target link
            // cleared.
            FreeObject( ref iDataD2D ) ;
            iDataRT = null;
        }

        /// <inheritdoc/>
        public override object GetData( object _target )
        {
            BitmapProperties props = default(BitmapProperties);
            // Without a Direct2D render target there is nothing to convert for, so the WIC bitmap
            // is returned as is.
            if ( _target == null || !( _target is RenderTarget ) )
            {
                return fget_Data();
            }
            // The cached copy is tied to the target it was made for; a different target, even a
            // compatible one, forces a rebuild.
            if ( (object)iDataRT != _target )
            {
                FreeObject( ref iDataD2D ) ;
            }
            // Drawing twice to target A reuses one Direct2D bitmap; switching to target B frees it
            // and builds a new one for B.
            if ( iDataD2D == null )
            {
                iDataRT = _target as RenderTarget;
                props.DpiX = 0;
                props.DpiY = 0;
                // B8G8R8A8 with premultiplied alpha matches the Format32bppPBGRA layout that the
                // sized constructor and FromStream give iData.
                props.PixelFormat = new global::SharpDX.Direct2D1.PixelFormat( global::SharpDX.DXGI.Format.B8G8R8A8_UNorm,
                                                                               global::SharpDX.Direct2D1.AlphaMode.Premultiplied ) ;
                iDataD2D = global::SharpDX.Direct2D1.Bitmap.FromWicBitmap( iDataRT, iData, props ) ;
            }
            object result = iDataD2D;
            // Only a successful conversion hands this bitmap to the global cache's DropObject.
            if ( result != null ) __Global.oCache.DropObject( this );
            return result;
        }

        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
            // The cache may already be gone, so its presence is checked before this bitmap is
            // removed from it.
            if ( ( __Global.oCache != null ) )
                __Global.oCache.RemoveObject( this );
            // Children and derived copies are released before iData, and only then does the base
            // class finish destruction.
            FreeObject( ref prevChild ) ;
            FreeObject( ref iDataD2D ) ;
            iDataRT = null;
            FreeObject( ref iData ) ;
            base.doDestroy();
        }

        /// <summary>
        /// Create a new instance of bitmap.
        /// </summary>
        public DRAROVEL_BitmapSharpDX()
        {
            iData = null;
            iDataRT = null;
            iDataD2D = null;
            prevChild = null;
            // Each instance registers with the global object cache at construction; doDestroy
            // removes it again.
            __Global.oCache.AddObject( this );
        }

        /// <summary>
        /// Create a new instance of bitmap with initial size.
        /// </summary>
        /// <param name="_width">
        /// initial width
        /// </param>
        /// <param name="_height">
        /// initial height
        /// </param>
        public DRAROVEL_BitmapSharpDX( int _width, int _height )
        {
            iData = null;
            iDataRT = null;
            iDataD2D = null;
            __Global.oCache.AddObject( this );
            // A width or height of zero leaves the bitmap without pixel data; for example, (0, 32)
            // gives a null iData.
            if ( ( _width != 0 ) && ( _height != 0 ) )
            {
                // Premultiplied is set only here, to match the premultiplied pixel format created
                // on the next line; the parameterless constructor leaves it untouched.
                Premultiplied = true;
                // CacheOnLoad makes WIC allocate the pixel memory immediately, so Lock can be
                // called right away.
                iData = new Bitmap( ( (MetaClass)GetMetaClass() ).get__ImagingFactory(), _width, _height,
                                    global::SharpDX.WIC.PixelFormat.Format32bppPBGRA,
                                    global::SharpDX.WIC.BitmapCreateCacheOption.CacheOnLoad );
            }
            else
                iData = null;
            prevChild = null;
        }

        /// <summary>
        /// Create a LorlaRel bitmap from system dependent bitmap (e.g. HBitmap).
        /// </summary>
        /// <param name="_bmp">
        /// system dependent bitmap
        /// </param>
        /// <returns>
        /// converted bitmap
        /// </returns>
        public static DRAROVEL_BitmapAbstract FromBitmap( object _bmp )
        {
            // These static helpers forward to the metaclass overloads with this class's
            // MetaClass.Instance, so the produced bitmaps are of this type.
            return FromBitmap( DRAROVEL_BitmapSharpDX.MetaClass.Instance, _bmp ) ;
        }

        /// <summary>
        /// Create a LorlaRel bitmap from native file.
        /// </summary>
        /// <param name="_path">
        /// path to file to be open
        /// </param>
        /// <returns>
        /// converted bitmap
        /// </returns>
        public static DRAROVEL_BitmapAbstract FromFile( string _path )
        {
            return FromFile( DRAROVEL_BitmapSharpDX.MetaClass.Instance, _path ) ;
        }

        /// <summary>
        /// Create a LorlaRel bitmap from system dependent stream (e.g. IStream).
        /// </summary>
        /// <param name="_stream">
        /// system dependent stream
        /// </param>
        /// <returns>
        /// converted bitmap
        /// </returns>
        public static DRAROVEL_BitmapAbstract FromStream( object _stream )
        {
            return FromStream( DRAROVEL_BitmapSharpDX.MetaClass.Instance, _stream ) ;
        }

        /// <inheritdoc/>
        public override void ToFile( string _path )
        {
            // The encoder is chosen from the extension of _path by the FileEncoderParams overload
            // of getEncoder, which writes into sfile.
            FileEncoderParams prm = new FileEncoderParams() ;
            prm._path = _path;
            prm.owner = this;
            prm.sfile = new DRAROVEL_FileStream( prm._path, 0xFF00u ) ;
            try
            {
                // Nesting follows ownership: the frame is disposed before the encoder, and the
                // encoder before the file stream.
                global::SharpDX.WIC.BitmapEncoder encoder = getEncoder( ref prm ) ;
                try
                {
                    global::SharpDX.WIC.BitmapFrameEncode frame = new global::SharpDX.WIC.BitmapFrameEncode( encoder ) ;
                    try
                    {
                        // WIC requires this order: Initialize the frame, set its size and pixel
                        // format, write the source, commit the frame, and only then commit the
                        // encoder.
                        frame.Initialize();
                        frame.SetSize( iData.Size.Width, iData.Size.Height );
                        Guid pfd = global::SharpDX.WIC.PixelFormat.Format32bppBGRA ;
                        // The Guid is passed by reference because WIC can replace the requested
                        // format with the nearest format the codec supports.
                        frame.SetPixelFormat( ref pfd ) ;
                        frame.WriteSource( iData );
                        frame.Commit();
                    }finally
                    {
                        (frame as IDisposable)?.Dispose();
                    }

                    // Committing the encoder flushes the encoded image to sfile; skipping it
                    // leaves the file incomplete.
                    encoder.Commit();
                }finally
                {
                    (encoder as IDisposable)?.Dispose();
                }
            }finally
            {
                // The file stream is disposed even when encoding throws, so the file handle does
                // not stay open.
                prm.sfile.Dispose();
            }
        }

        /// <inheritdoc/>
        public override void ToFile( string _path, DRAROVEL_PixelFormat _format, DRAROVEL_PixelSubFormat _subformat,
                                     int _compression )
        {
            DRAROVEL_FileStream file = new DRAROVEL_FileStream( _path, 0xFF00u ) ;
            try
            {
                // Opens the file and delegates to ToStream, so the subformat, not the file
                // extension, picks the codec here.
                ToStream( file, _format, _subformat, _compression ) ;
            }finally
            {
                file.Dispose();
            }
        }

        /// <inheritdoc/>
        public override void ToStream( object _stream )
        {
            // This overload always writes BMP, whatever the stream is.
            global::SharpDX.WIC.BmpBitmapEncoder encoder = new global::SharpDX.WIC.BmpBitmapEncoder(
                    ( (MetaClass)GetMetaClass() ).get__ImagingFactory(), (
                    _stream as Stream ) ) ;
            try
            {
                global::SharpDX.WIC.BitmapFrameEncode frame = new global::SharpDX.WIC.BitmapFrameEncode( encoder ) ;
                try
                {
                    frame.Initialize();
                    frame.SetSize( iData.Size.Width, iData.Size.Height );
                    Guid pfd = global::SharpDX.WIC.PixelFormat.Format32bppBGRA ;
                    frame.SetPixelFormat( ref pfd ) ;
                    frame.WriteSource( iData );
                    frame.Commit();
                }finally
                {
                    (frame as IDisposable)?.Dispose();
                }

                encoder.Commit();
            }finally
            {
                (encoder as IDisposable)?.Dispose();
            }
        }

        /// <inheritdoc/>
        public override void ToStream( object _stream, DRAROVEL_PixelFormat _format, DRAROVEL_PixelSubFormat _subformat,
                                       int _compression )
        {
            StreamEncoderParams prm = new StreamEncoderParams() ;
            prm._subformat = _subformat;
            prm.owner = this;
            prm._stream = _stream;
            // The StreamEncoderParams overload picks JPEG, PNG or BMP from _subformat alone.
            global::SharpDX.WIC.BitmapEncoder encoder = getEncoder( ref prm ) ;
            try
            {
                global::SharpDX.WIC.BitmapFrameEncode frame = new global::SharpDX.WIC.BitmapFrameEncode( encoder ) ;
                try
                {
                    frame.Initialize();
                    frame.SetSize( iData.Size.Width, iData.Size.Height );
                    Guid pfd2 = global::SharpDX.WIC.PixelFormat.Format32bppBGRA ;
                    frame.SetPixelFormat( ref pfd2 ) ;
                    frame.WriteSource( iData );
                    frame.Commit();
                }finally
                {
                    (frame as IDisposable)?.Dispose();
                }

                encoder.Commit();
            }finally
            {
                (encoder as IDisposable)?.Dispose();
            }
        }

        /// <inheritdoc/>
        public override void MakeTransparent()
        {
            // The colour of the top-left pixel is the key: every pixel whose 32-bit value equals
            // it exactly becomes DRAROVEL_Color.None. For example, on a white-bordered icon the first
            // pixel is white, so all pure white pixels turn transparent, including white pixels
            // inside the image.
            DRAROVEL_BitmapSharpDX me = this;
            // A bitmap without pixel data is left as it is.
            if ( ( iData == null ) )
                return;
            IntPtr ptr ;
            uint w, h, s, trval, val ;
            int x, y;
            IntPtr scanline ;
            // The lock is read and write because pixels are compared and rewritten in place in WIC
            // memory.
            global::SharpDX.WIC.BitmapLock bl = iData.Lock( global::SharpDX.WIC.BitmapLockFlags.Read
                                                            | global::SharpDX.WIC.BitmapLockFlags.Write ) ;
            try
            {
                if ( ( bl == null ) )
                    return;
                DataRectangle dre = bl.Data;
                ptr = dre.DataPointer;

                if ( ptr == IntPtr.Zero )
                    return;
                // Rows are addressed by the lock's stride, not by width * 4, because WIC may pad
                // each row; a 10-pixel row uses 40 bytes but can start 48 bytes after the previous
                // one.
                s = (uint)bl.Stride ;
                // Reading the first four bytes at the data pointer gives pixel (0, 0), the colour
                // key.
                trval = (uint)Marshal.ReadInt32( ptr ) ;
                w = (uint)me.Width ;
                h = (uint)me.Height ;
                // With default unchecked arithmetic a height of 0 makes h - 1 wrap to 4294967295,
                // which casts to -1, so the loop does not run.
                int _4 = (int)( h - 1 );
                for ( y = 0 ; y <= _4 ; y++ )
                {
                    // Each pixel is four bytes, so pixel x of row y sits at ptr + y * stride + x *
                    // 4.
                    scanline = ptr + y * (int)s ;
                    int _2 = (int)( w - 1 );
                    for ( x = 0 ; x <= _2 ; x++ )
                    {
                        val = (uint)Marshal.ReadInt32( scanline, x * 4 ) ;
                        if ( val == trval )
                            Marshal.WriteInt32( scanline, x * 4, unchecked( (int)DRAROVEL_Color.None.ARGB ) ) ;
                    }
                }
            }finally
            {
                (bl as IDisposable)?.Dispose();
            }
            // The pixels changed, so the Direct2D copy is discarded and GetData will build a new
            // one.
            FreeObject( ref iDataD2D ) ;
            iDataRT = null;
        }

        /// <inheritdoc/>
        public override void Clear( DRAROVEL_Color _color )
        {
            DRAROVEL_BitmapSharpDX me = this;
            // Same stride-based walk as MakeTransparent, with no comparison and every pixel
            // overwritten.
            if ( ( iData == null ) )
                return;
            IntPtr ptr ;
            uint w, h, s ;
            int x, y;
            IntPtr scanline ;
            global::SharpDX.WIC.BitmapLock bl = iData.Lock( global::SharpDX.WIC.BitmapLockFlags.Read
                                                            | global::SharpDX.WIC.BitmapLockFlags.Write ) ;
            DataRectangle dre;
            try
            {
                if ( ( bl == null ) )
                    return;
                dre = bl.Data;
                ptr = dre.DataPointer;

                if ( ptr == IntPtr.Zero )
                    return;
                s = (uint)bl.Stride ;
                w = (uint)me.Width ;
                h = (uint)me.Height ;
                int _3 = (int)( h - 1 );
                for ( y = 0 ; y <= _3 ; y++ )
                {
                    scanline = ptr + y * (int)s ;
                    int _1 = (int)( w - 1 );
                    for ( x = 0 ; x <= _1 ; x++ )
                    {
                        // The ARGB value is stored unchanged; on a little-endian machine
                        // 0xFF102030 lands as bytes 30 20 10 FF, the B, G, R, A order of the
                        // bitmap.
                        Marshal.WriteInt32( scanline, x * 4, unchecked( (int)_color.ARGB ) ) ;
                    }
                }
            }finally
            {
                (bl as IDisposable)?.Dispose();
            }
            // The Direct2D copy is now stale and is released.
            FreeObject( ref iDataD2D ) ;
            iDataRT = null;
        }

        /// <summary>
        /// Copies the WIC bitmap into an int buffer, one int per pixel in row-major order and
        /// un-premultiplied, in the layout UnlockPixels writes back: rows bottom-up for a non-native
        /// line order, red and blue as UnlockPixels places them for a native or converted format. A
        /// buffer shorter than Width * Height is replaced. Only a writable lock is written back.
        /// </summary>
        public override void LockPixels( ref int[] _pixels, bool _writable, DRAROVEL_BitmapFormat _format, DRAROVEL_BitmapLinesOrder _order )
        {
            DRAROVEL_BitmapSharpDX me = this;
            int w = me.Width;
            int h = me.Height;
            // A buffer that is already big enough is reused as is, so a longer buffer keeps its
            // trailing entries untouched.
            if ( ( _pixels == null ) || ( _pixels.Length < w * h ) )
                _pixels = new int[w * h];
            // dynFmt is true for any format other than native, and it makes red and blue swap
            // positions in the output int.
            bool dynFmt = !( ( _format == DRAROVEL_BitmapFormat.Native ) || ( _format == DRAROVEL_Bitmap.NativeFormat() ) );
            // ddynLo is true for any line order other than native, and it makes the output start
            // from the bottom row.
            bool ddynLo = !( ( _order == DRAROVEL_BitmapLinesOrder.Native ) || ( _order == DRAROVEL_Bitmap.NativeLineOrder() ) );
            // Only a read lock is taken here; write-back happens later under a separate write lock
            // in UnlockPixels.
            global::SharpDX.WIC.BitmapLock bl = iData.Lock( global::SharpDX.WIC.BitmapLockFlags.Read ) ;
            try
            {
                int st = bl.Stride;
                DataRectangle dre = bl.Data;
                if ( dre.DataPointer != IntPtr.Zero )
                {
                    // The whole locked area, stride padding included, is copied to managed memory
                    // so the loop can index bytes directly.
                    byte[] data = new Byte[bl.Size.Height * st] ;
                    Marshal.Copy( dre.DataPointer, data, 0, bl.Size.Height * st ) ;
                    int g = 0;
                    for ( int y = 0 ; y < h ; y++ )
                    {
                        // With ddynLo and h = 4, output row 0 reads bitmap row 3, and output row 3
                        // reads bitmap row 0.
                        int o = ( ddynLo ? h - 1 - y : y ) * st;
                        for ( int x = 0 ; x < w ; x++ )
                        {
                            int p = o + x * 4;
                            int a = data[p + 3];
                            // In native order high = byte 2 and low = byte 0 of the BGRA pixel,
                            // giving an ARGB int; otherwise the two are swapped, giving ABGR.
                            int high = dynFmt ? data[p + 0] : data[p + 2];
                            int mid = data[p + 1];
                            int low = dynFmt ? data[p + 2] : data[p + 0];
                            // Alpha 0 is skipped to avoid dividing by zero, and alpha 255 needs no
                            // change.
                            if ( me.Premultiplied && ( a != 255 ) && ( a != 0 ) )
                            {
                                // Un-premultiplying: a stored 64 with alpha 128 gives 64 * 255 /
                                // 128 = 127; Math.Min clamps values that would round above 255.
                                high = Math.Min( 255, high * 255 / a ) ;
                                mid = Math.Min( 255, mid * 255 / a ) ;
                                low = Math.Min( 255, low * 255 / a ) ;
                            }
                            _pixels[g++] = ( a << 24 ) | ( high << 16 ) | ( mid << 8 ) | low ;
                        }
                    }
                }
            }
            finally
            {
                ( bl as IDisposable )?.Dispose();
            }
            // The same array reference and the lock settings are kept so UnlockPixels can write
            // the caller's edits back with the matching layout.
            iDataLock = _pixels;
            iLocked = _writable;
            iFormat = _format;
            iLinesOrder = _order;
        }

        /// <inheritdoc/>
        public override void UnlockPixels()
        {
            DRAROVEL_BitmapSharpDX me = this;
            int[] old = iDataLock;
            int cnt;
            // A missing or empty buffer means nothing is locked, so the method returns without
            // touching the Direct2D copy.
            if ( ( old != null ) )
            {
                cnt = old.Length;
            }
            else
            {
                cnt = 0;
            }
            if ( ( cnt == 0 ) )
                return;
            bool dynFmt, ddynLo ;
            Size2 s;
            int st, offs;
            DataRectangle dre;
            byte[] data;
            int y, x, p, o, ys, ye, i, g, n;
            byte a, r, gv, b ;
            global::SharpDX.WIC.BitmapLock bl;
            // A read-only lock skips the write-back but still clears the buffer and the Direct2D
            // copy below.
            if ( iLocked )
            {
                // These flags are worked out the same way as in LockPixels, so the inverse
                // transform matches what the caller received.
                if ( ( iFormat == DRAROVEL_BitmapFormat.Native ) || ( iFormat == DRAROVEL_Bitmap.NativeFormat() ) )
                    dynFmt = false;
                else
                    dynFmt = true;
                if ( ( iLinesOrder == DRAROVEL_BitmapLinesOrder.Native )
                        || ( iLinesOrder == DRAROVEL_Bitmap.NativeLineOrder() ) )
                    ddynLo = false;
                else
                    ddynLo = true;
                // WIC memory is locked for writing only after the format and order have been
                // settled.
                bl = iData.Lock( global::SharpDX.WIC.BitmapLockFlags.Write ) ;
                try
                {
                    s = bl.Size;
                    st = bl.Stride;
                    dre = bl.Data;
                    // Returning here skips the cleanup at the end of the method, so iDataLock
                    // stays as it was.
                    if ( dre.DataPointer == IntPtr.Zero )
                        return;
                    // The existing bytes are copied in first so stride padding is written back
                    // unchanged when the whole block is copied out.
                    data = new Byte[s.Height * st] ;
                    Marshal.Copy( dre.DataPointer, data, 0, s.Height * st ) ;
                    i = me.Width;
                    n = me.Height;
                    // ys is the bitmap row being written and ye its step; for bottom-up order with
                    // n = 4, rows are written 3, 2, 1, 0.
                    if ( ddynLo )
                    {
                        ye = -1;
                        ys = n - 1;
                    }
                    else
                    {
                        ye = 1;
                        ys = 0;
                    }
                    g = 0;
                    if ( dynFmt )
                    {
                        int _6 = n - 1;
                        for ( y = 0 ; y <= _6 ; y++ )
                        {
                            // The buffer index g moves forward one step per pixel, while the
                            // target row comes from ys, which undoes the row flip from LockPixels.
                            o = ys * st;
                            int _5 = i - 1;
                            for ( x = 0 ; x <= _5 ; x++ )
                            {
                                p = o + x * 4;
                                offs = iDataLock[g];
                                // In non-native format the int is ABGR, so bits 16–23 go to byte 0
                                // and bits 0–7 to byte 2, the reverse of native.
                                a = (byte)( ( ( offs >> 24 ) & 0xFF ) ) ;
                                r = (byte)( ( ( offs >> 16 ) & 0xFF ) ) ;
                                gv = (byte)( ( ( offs >> 8 ) & 0xFF ) ) ;
                                b = (byte)( ( offs & 0xFF ) ) ;
                                // Re-premultiplying with integer division: red 255 at alpha 128 is
                                // stored as 255 * 128 / 255 = 128, and alpha 0 zeroes all three
                                // colour bytes.
                                if ( me.Premultiplied && ( a != 255 ) )
                                {
                                    b = (byte)( ( b* a ) / 255 ) ;
                                    gv = (byte)( ( gv* a ) / 255 ) ;
                                    r = (byte)( ( r* a ) / 255 ) ;
                                }
                                // Bytes are laid out as index 0, 1, 2, 3 with alpha last, matching
                                // the 32-bit BGRA layout read by LockPixels.
                                data[p + 3] = a;
                                data[p + 2] = b;
                                data[p + 1] = gv;
                                data[p + 0] = r;
                                g++;
                            }
                            ys = ys + ye;
                        }
                    }
                    else
                    {
                        int _7 = n - 1;
                        for ( y = 0 ; y <= _7 ; y++ )
                        {
                            o = ys * st;
                            int _8 = i - 1;
                            for ( x = 0 ; x <= _8 ; x++ )
                            {
                                p = o + x * 4;
                                offs = iDataLock[g];
                                a = (byte)( ( ( offs >> 24 ) & 0xFF ) ) ;
                                // Native format mirrors LockPixels: bits 16–23 go to byte 2 and
                                // bits 0–7 to byte 0.
                                b = (byte)( ( ( offs >> 16 ) & 0xFF ) ) ;
                                gv = (byte)( ( ( offs >> 8 ) & 0xFF ) ) ;
                                r = (byte)( ( offs & 0xFF ) ) ;
                                if ( me.Premultiplied && ( a != 255 ) )
                                {
                                    b = (byte)( ( b* a ) / 255 ) ;
                                    gv = (byte)( ( gv* a ) / 255 ) ;
                                    r = (byte)( ( r* a ) / 255 ) ;
                                }
                                data[p + 3] = a;
                                data[p + 2] = b;
                                data[p + 1] = gv;
                                data[p + 0] = r;
                                g++;
                            }
                            ys = ys + ye;
                        }
                    }
                    // The whole block, padding included, is copied back to WIC memory while the
                    // write lock is still held.
                    Marshal.Copy( data, 0, dre.DataPointer, s.Height * st ) ;
                    Array.Resize<byte>( ref data, 0 ) ;
                }finally
                {
                    (bl as IDisposable)?.Dispose();
                }
            }
            // Array.Resize gives iDataLock a new empty array, so the caller's buffer survives and
            // a second UnlockPixels returns early.
            Array.Resize<int>( ref iDataLock, 0 ) ;
            // New pixel content makes the Direct2D copy stale, even when nothing was written back.
            FreeObject( ref iDataD2D ) ;
            iDataRT = null;
        }

        /// <inheritdoc/>
        public override void DrawShape( object _shape, bool _outline, ref double _scale, ref System.Drawing.Point _offset )
        {
            // A ppi of 0 means no custom resolution is set on the viewer.
            DrawShape( _shape, 0, _outline, ref _scale, ref _offset );
        }

        /// <inheritdoc/>
        public override void DrawShape( object _shape, int _ppi, bool _outline, ref double _scale,
                                        ref System.Drawing.Point _offset )
        {
            // Light gray fill and dim gray lines are the defaults for the shorter overloads.
            DrawShape( _shape, _ppi, _outline, DRAROVEL_Color.LightGray, DRAROVEL_Color.DimGray, ref _scale,
                       ref _offset ) ;
        }

        /// <inheritdoc/>
        public override void DrawShape( object _shape, int _ppi, bool _outline, DRAROVEL_Color _areacolor,
                                        DRAROVEL_Color _linecolor, ref double _scale, ref System.Drawing.Point _offset )
        {
            DRAROVEL_LayerVector layer ;
            DRAROVEL_Shape shp = _shape as DRAROVEL_Shape ;
            DRAROVEL_Shape s;
            DRAROVEL_Extent ext;
            // The renderer and viewer live only for this call and are freed in the finally blocks
            // in reverse order of creation.
            DRAROVEL_RendererAbstract rnd = new DRAROVEL_RendererSharpDX() ;
            try
            {
                // The viewer is built on Master with the temporary renderer, so drawing goes
                // through that renderer.
                LorlaRel.RENNORIX.Common.DRAROVEL_ViewerBmp viewer = new LorlaRel.RENNORIX.Common.DRAROVEL_ViewerBmp( Master, rnd ) ;
                try
                {
                    DRAROVEL_Point p1 ;
                    System.Drawing.Point pt0 ;
                    DRAROVEL_Point p2 ;
                    System.Drawing.Point pt1 ;
                    // A ppi of 0 or less keeps the viewer's own resolution.
                    if ( _ppi > 0 )
                        viewer.CustomPPI = _ppi ;
                    viewer.Color = DRAROVEL_Color.White;
                    layer = new DRAROVEL_LayerVector();
                    if ( ( shp.Layer != null ) )
                        layer.CS = shp.Layer.CS;
                    // The shape is added to a fresh layer, which takes the source layer's
                    // coordinate system when there is one; s is the shape as held by this layer.
                    s = layer.AddShape( shp );
                    viewer.Add( layer );
                    // Only shapes locked below projection level take the coordinate system of the
                    // viewer their source layer belongs to.
                    if ( shp.LockLevel < DRAROVEL_Lock.Projection )
                    {
                        if ( ( ( shp.Layer != null ) && ( shp.Layer.Viewer != null ) ) )
                            viewer.CS = shp.Layer.Viewer.Ref.CS;
                    }
                    // The view is fitted to the layer's extent before the styles are set; the
                    // styles still apply when Draw runs below.
                    viewer.FullExtent();
                    // Per-shape styling is ignored so the colours and widths set next apply to the
                    // whole layer.
                    layer.IgnoreShapeParams = true;
                    layer.Params.Line.Width = -3;
                    layer.Params.Line.Color = _linecolor;
                    if ( _outline )
                        layer.Params.Area.OutlineWidth = -3;
                    else
                        layer.Params.Area.OutlineWidth = 0;
                    layer.Params.Area.OutlineColor = _linecolor;
                    layer.Params.Area.Color = _areacolor;
                    viewer.Draw();
                    // The projected extent of the added shape gives the map corners whose screen
                    // positions define the scale and offset.
                    ext = s.ProjectedExtent;
                    p1 = LorlaRel.RENNORIX.__Global.GisPoint( ext.XMin, ext.YMax );
                    pt0 = viewer.MapToScreen( p1 );
                    p2 = LorlaRel.RENNORIX.__Global.GisPoint( ext.XMax, ext.YMin );
                    pt1 = viewer.MapToScreen( p2 );
                    // Scale is the screen diagonal over the map diagonal; for example, a 50-pixel
                    // screen diagonal over a 100-unit map diagonal gives 0.5 pixels per map unit.
                    _scale = LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( (double)( pt0.X - pt1.X ) )
                                            + LorlaRel.RTL.__Global.Sqr( (double)( pt0.Y - pt1.Y ) ) ) /
                             LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( p1.X - p2.X )
                                            + LorlaRel.RTL.__Global.Sqr( p1.Y - p2.Y ) );
                    // The offset is the screen position of the extent's top-left corner (XMin,
                    // YMax).
                    _offset = pt0;
                }finally
                {
                    // The viewer is freed before the renderer it was given.
                    FreeObject( ref viewer ) ;
                }
            }finally
            {
                FreeObject( ref rnd ) ;
            }
        }

        /// <inheritdoc/>
        public override void DrawSymbol( string _name )
        {
            DrawSymbol( _name, 0 );
        }

        /// <inheritdoc/>
        public override void DrawSymbol( string _name, int _ppi )
        {
            // Both area and line default to DRAROVEL_Color.RenderColor, and ppi 0 keeps the
            // viewer's own resolution.
            DrawSymbol( _name, _ppi, DRAROVEL_Color.RenderColor, DRAROVEL_Color.RenderColor ) ;
        }

        /// <inheritdoc/>
        public override void DrawSymbol( string _name, int _ppi, DRAROVEL_Color _areacolor, DRAROVEL_Color _linecolor )
        {
            DRAROVEL_LayerVector layer ;
            DRAROVEL_Shape shp ;
            // The same temporary renderer and viewer pattern as DrawShape, with a single point
            // marker in place of a shape.
            DRAROVEL_RendererAbstract rnd = new DRAROVEL_RendererSharpDX() ;
            try
            {
                LorlaRel.RENNORIX.Common.DRAROVEL_ViewerBmp viewer = new LorlaRel.RENNORIX.Common.DRAROVEL_ViewerBmp( Master, rnd ) ;
                try
                {
                    if ( _ppi > 0 )
                        viewer.CustomPPI = _ppi ;
                    // The background is DRAROVEL_Color.None, unlike DrawShape, which uses white.
                    viewer.Color = DRAROVEL_Color.None;
                    layer = new DRAROVEL_LayerVector();
                    layer.Open();
                    // One point at (0, 0) inside a fixed extent of -90 to 90 on both axes keeps
                    // the marker at the centre of the view.
                    shp = layer.CreateShape( DRAROVEL_ShapeType.Point );
                    shp.AddPart();
                    shp.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( 0, 0 ) );
                    shp.AddPart();
                    layer.Extent = LorlaRel.RENNORIX.__Global.GisExtent( -90, -90, 90, 90 );
                    layer.Params.Marker.Color = _areacolor;
                    // The marker size comes from the viewer width; for a width of 48 it is -(48 *
                    // 2 / 3) = -32.
                    layer.Params.Marker.Size = -( viewer.Width * 2 / 3 );
                    layer.Params.Marker.OutlineColor = _linecolor;
                    // The symbol is looked up by name in the global symbol list before it is
                    // assigned to the marker.
                    layer.Params.Marker.Symbol = LorlaRel.RENNORIX.__Global.SymbolList().Prepare( _name );
                    viewer.Add( layer );
                    // AutoCenter is forced on for this draw, and its earlier value is saved so it
                    // can be put back afterwards.
                    bool autoCenterPrev = layer.Params.Marker.Symbol.AutoCenter;
                    layer.Params.Marker.Symbol.AutoCenter = true;
                    viewer.FullExtent();
                    viewer.Draw();
                    // The saved AutoCenter value is restored once Draw returns.
                    layer.Params.Marker.Symbol.AutoCenter = autoCenterPrev;
                }finally
                {
                    FreeObject( ref viewer ) ;
                }
            }finally
            {
                FreeObject( ref rnd ) ;
            }
        }

        /// <inheritdoc/>
        public override void DrawGlyph( object _symbol, int _ppi, DRAROVEL_Color _color, bool _enabled )
        {
            DRAROVEL_LayerVector layer ;
            DRAROVEL_Shape shp ;
            // Same single-point marker setup as DrawSymbol, but with one colour for fill and
            // outline and a symbol object in place of a name.
            DRAROVEL_RendererAbstract rnd = new DRAROVEL_RendererSharpDX() ;
            try
            {
                LorlaRel.RENNORIX.Common.DRAROVEL_ViewerBmp viewer = new LorlaRel.RENNORIX.Common.DRAROVEL_ViewerBmp( Master, rnd ) ;
                try
                {
                    viewer.CustomPPI = _ppi;
                    viewer.Color = DRAROVEL_Color.None;
                    layer = new DRAROVEL_LayerVector();
                    layer.Open();
                    viewer.CustomPPI = 192;
                    shp = layer.CreateShape( DRAROVEL_ShapeType.Point );
                    shp.AddPart();
                    shp.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( 0, 0 ) );
                    shp.AddPart();
                    layer.Extent = LorlaRel.RENNORIX.__Global.GisExtent( -90, -90, 90, 90 );
                    layer.Params.Marker.Color = _color;
                    // The marker size is the negated viewer height; for a height of 32 it is -32.
                    layer.Params.Marker.Size = -( viewer.Height );
                    layer.Params.Marker.OutlineColor = _color;
                    // A _symbol that is not a DRAROVEL_SymbolAbstract becomes null here.
                    layer.Params.Marker.Symbol = _symbol as DRAROVEL_SymbolAbstract;
                    viewer.Add( layer );
                    // AutoCenter is saved, forced on for the draw, and then restored, as in
                    // DrawSymbol.
                    bool autoCenterPrev = layer.Params.Marker.Symbol.AutoCenter;
                    layer.Params.Marker.Symbol.AutoCenter = true;
                    viewer.FullExtent();
                    viewer.Draw();
                    layer.Params.Marker.Symbol.AutoCenter = autoCenterPrev;
                }finally
                {
                    FreeObject( ref viewer ) ;
                }
            }finally
            {
                FreeObject( ref rnd ) ;
            }
        }

        /// <inheritdoc/>
        public override LorlaRel.RTL.IInterface CreateViewer()
        {
            DRAROVEL_BitmapSharpDX me = this;
            // Only one viewer is kept: the previous one is freed before a new one replaces it.
            FreeObject( ref prevChild ) ;
            // The viewer is made with no renderer, unlike the temporary viewers built in the
            // drawing methods.
            prevChild = new LorlaRel.RENNORIX.Common.DRAROVEL_ViewerBmp( me.Master, null ) ;
            // The result is the bitmap-owned prevChild seen through IInterface, so callers must
            // not free it themselves.
            LorlaRel.RTL.IInterface result = (LorlaRel.RENNORIX.IGIS_Viewer)( prevChild ) as LorlaRel.RTL.IInterface ;
            return result ;
        }

        /// <summary>
        /// Returns this class's metaclass singleton, which the Data setter, constructors and
        /// encoders use to reach the shared imaging factory.
        /// </summary>
        public override DRAROVEL_BitmapAbstract.MetaClass GetMetaClass()
        {
            return DRAROVEL_BitmapSharpDX.MetaClass.Instance;
        }

        /// <summary>
        /// The _this argument is not read: every metaclass gets the one factory in zFactory,
        /// created by the first call and reused after that.
        /// </summary>
        internal static ImagingFactory fget__ImagingFactory( MetaClass _this )
        {
            if ( ( zFactory == null ) )
            {
                zFactory = new ImagingFactory() ;
            }
            ImagingFactory result = zFactory;
            return result;
        }

        /// <summary>
        /// The call is routed through the virtual fget_ImagingFactory on the given metaclass.
        /// </summary>
        public static ImagingFactory get__ImagingFactory( MetaClass _this )
        {
            return _this.fget_ImagingFactory();
        }

        /// <summary>
        /// Anything that is not a WIC bitmap returns null and does not create a new instance.
        /// </summary>
        public static DRAROVEL_BitmapAbstract FromBitmap( DRAROVEL_BitmapAbstract.MetaClass _this, object _bmp )
        {
            DRAROVEL_BitmapAbstract result;
            if ( !( _bmp is Bitmap ))
            {
                result = null;
                return result;
            }
            result = new DRAROVEL_BitmapSharpDX();
            // Through the Data setter, the new instance gets its own WIC bitmap built from _bmp,
            // and _bmp stays with the caller.
            result.Data = _bmp;
            return result;
        }

        /// <summary>
        /// The file stream is opened and then read through the metaclass's FromStream.
        /// </summary>
        public static DRAROVEL_BitmapAbstract FromFile( DRAROVEL_BitmapAbstract.MetaClass _this, string _path )
        {
            DRAROVEL_FileStream stream = new DRAROVEL_FileStream( _path, 0x40u ) ;
            try
            {
                // The stream is freed in finally only after FromStream has returned, whether
                // decoding succeeded or failed.
                return ((MetaClass)(_this)).FromStream( stream ) ;
            }finally
            {
                FreeObject( ref stream ) ;
            }
        }

        /// <summary>
        /// Decodes the first frame, converts it to 32-bit premultiplied BGRA, and passes that
        /// bitmap to a new instance through the Data setter.
        /// </summary>
        public static DRAROVEL_BitmapAbstract FromStream( DRAROVEL_BitmapAbstract.MetaClass _this, object _stream )
        {
            Bitmap bm;
            BitmapFrameDecode frame;
            FormatConverter fconv;
            DRAROVEL_BitmapAbstract result = null ;
            bm = null;
            try
            {
                // An empty vendor Guid lets WIC choose the decoder that matches the stream's
                // contents.
                global::SharpDX.WIC.BitmapDecoder decoder = new global::SharpDX.WIC.BitmapDecoder( ( (MetaClass)_this ).
                                                                                                     get__ImagingFactory(),
                                                                                                   _stream as Stream,
                                                                                                   System.Guid.Empty,
                                                                                                   global::SharpDX.WIC.DecodeOptions.CacheOnDemand ) ;
                try
                {
                    // With no frames, bm stays null, so the Data setter below leaves the new
                    // instance with no pixel data.
                    if ( decoder.FrameCount > 0 )
                    {
                        frame = decoder.GetFrame( 0 );
                        fconv = new FormatConverter( ( (MetaClass)_this ).get__ImagingFactory() );
                        // Converting to Format32bppPBGRA gives the premultiplied BGRA layout that
                        // the rest of the class and GetData expect.
                        fconv.Initialize( frame, global::SharpDX.WIC.PixelFormat.Format32bppPBGRA );
                        bm = new Bitmap( ( (MetaClass)_this ).get__ImagingFactory(), fconv,
                                         global::SharpDX.WIC.BitmapCreateCacheOption.CacheOnDemand );
                        // Locking the on-demand bitmap makes WIC fill its cache from the
                        // converter, so its pixels stay valid after fconv and frame are disposed
                        // next.
                        global::SharpDX.WIC.BitmapLock l =
                            bm.Lock( global::SharpDX.WIC.BitmapLockFlags.Read ) ;
                        try
                        {
                            // nothing needed
                        }finally
                        {
                            (l as IDisposable)?.Dispose();
                        }

                        fconv.Dispose();
                        frame.Dispose();
                    }
                }finally
                {
                    (decoder as IDisposable)?.Dispose();
                }
                // The instance is created after the decoder is disposed, using only bm.
                result = new DRAROVEL_BitmapSharpDX( );
                result. Data = bm;
                // Marked premultiplied because the pixels were converted to a premultiplied
                // format.
                result. Premultiplied = true;
            }catch(Exception)
            {
                // If anything fails, a partly built instance is freed before the exception is
                // passed on.
                FreeObject( ref result ) ;
                throw;
            }finally
            {
                // bm is freed in every case because the Data setter has already made its own
                // bitmap from it.
                FreeObject( ref bm ) ;
            }
            return result ;
        }

        /// <summary>
        /// Picks the WIC encoder from the file extension and binds it to the already opened sfile,
        /// using the owner's factory.
        /// </summary>
        internal static global::SharpDX.WIC.BitmapEncoder getEncoder( ref FileEncoderParams _tmpStruct )
        {
            string ext = LorlaRel.RENNORIX.__Global.GetFileExt( _tmpStruct._path );
            ImagingFactory factory = ( (MetaClass)_tmpStruct.owner.GetMetaClass() ).get__ImagingFactory();
            global::SharpDX.WIC.BitmapEncoder result ;
            // Only these exact extension strings choose a codec; any other value, such as .tif or
            // .jpeg, falls through to BMP.
            if ( ext == ".png" )
                result = new global::SharpDX.WIC.PngBitmapEncoder( factory, _tmpStruct.sfile ) ;
            else if ( ext == ".jpg" )
                result = new JpegBitmapEncoder( factory, _tmpStruct.sfile ) ;
            else if ( ext == ".gif" )
                result = new global::SharpDX.WIC.GifBitmapEncoder( factory, _tmpStruct.sfile ) ;
            else if ( ext == ".tiff" )
                result = new global::SharpDX.WIC.TiffBitmapEncoder( factory, _tmpStruct.sfile ) ;
            else if ( ext == ".wmp" )
                result = new global::SharpDX.WIC.WmpBitmapEncoder( factory, _tmpStruct.sfile ) ;
            else
                result = new global::SharpDX.WIC.BmpBitmapEncoder( factory, _tmpStruct.sfile ) ;
            return result ;
        }

        /// <summary>
        /// Any subformat other than JPEG or PNG is encoded as BMP.
        /// </summary>
        internal static global::SharpDX.WIC.BitmapEncoder getEncoder( ref StreamEncoderParams _tmpStruct )
        {
            ImagingFactory factory = ( (MetaClass)_tmpStruct.owner.GetMetaClass() ).get__ImagingFactory();
            if ( _tmpStruct._subformat == DRAROVEL_PixelSubFormat.JPEG )
                return new JpegBitmapEncoder( factory, _tmpStruct._stream as Stream ) ;
            else if ( _tmpStruct._subformat == DRAROVEL_PixelSubFormat.PNG )
                return new global::SharpDX.WIC.PngBitmapEncoder( factory, _tmpStruct._stream as Stream ) ;
            else
                return new global::SharpDX.WIC.BmpBitmapEncoder( factory, _tmpStruct._stream as Stream ) ;
        }

        #region MetaClass

        /// <summary>
        /// Class implementing static members for DRAROVEL_BitmapSharpDX.
        /// </summary>
        public new class MetaClass : LorlaRel.RENNORIX.DRAROVEL_BitmapAbstract.MetaClass
        {
            /// <summary>
            /// Instance of MetaClass class.
            /// </summary>
            public static readonly DRAROVEL_BitmapSharpDX.MetaClass Instance;

            protected internal MetaClass()
            {
            }

            /// <summary>
            /// The singleton is created in the static constructor, so Instance is set before any
            /// static member of MetaClass is used.
            /// </summary>
            static MetaClass()
            {
                Instance = new DRAROVEL_BitmapSharpDX.MetaClass();
            }
            public override System.Type ActualType()
            {
                return typeof( DRAROVEL_BitmapSharpDX );
            }

            /// <summary>
            /// Virtual entry point in the factory chain; get__ImagingFactory ends up here, and it
            /// reads or creates zFactory.
            /// </summary>
            internal virtual ImagingFactory fget_ImagingFactory()
            {
                return DRAROVEL_BitmapSharpDX.fget__ImagingFactory( this ) ;
            }

            /// <summary>
            /// Central WIC-COM Imaging Factory.
            /// </summary>
            public virtual ImagingFactory get__ImagingFactory()
            {
                return DRAROVEL_BitmapSharpDX.get__ImagingFactory( this );
            }

            /// <summary>
            /// Factory methods that build instances of this class for callers that only hold the
            /// metaclass.
            /// </summary>
            public object @new()
            {
                return new DRAROVEL_BitmapSharpDX() ;
            }

            public object @new( int _width, int _height )
            {
                return new DRAROVEL_BitmapSharpDX( _width,_height) ;
            }
            /// <summary>
            /// These overrides pass the metaclass itself as _this, so FromFile reaches FromStream
            /// through this same object.
            /// </summary>
            public override DRAROVEL_BitmapAbstract FromBitmap( object _bmp )
            {
                return DRAROVEL_BitmapSharpDX.FromBitmap( this,
                                   _bmp ) ;
            }

            public override DRAROVEL_BitmapAbstract FromFile( string _path )
            {
                return DRAROVEL_BitmapSharpDX.FromFile( this,
                                 _path ) ;
            }

            public override DRAROVEL_BitmapAbstract FromStream( object _stream )
            {
                return DRAROVEL_BitmapSharpDX.FromStream( this,
                                   _stream ) ;
            }
        }
        #endregion

        /// <summary>
        /// Bundles the arguments for the stream overload of getEncoder; owner is used only to reach
        /// the imaging factory through its metaclass.
        /// </summary>
        internal struct StreamEncoderParams
        {
            public DRAROVEL_PixelSubFormat _subformat;
            public DRAROVEL_BitmapSharpDX owner;
            public object _stream;
        }

        /// <summary>
        /// Bundles the arguments for the file overload of getEncoder: _path supplies the extension,
        /// and sfile is the stream the encoder writes to.
        /// </summary>
        internal struct FileEncoderParams
        {
            public string _path;
            public DRAROVEL_BitmapSharpDX owner;
            public DRAROVEL_FileStream sfile;
        }
    }
}
