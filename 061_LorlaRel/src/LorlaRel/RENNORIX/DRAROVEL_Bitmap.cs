using System;

using System.Drawing;
using System.IO;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Class which can contain an image.
    /// </summary>
    /// <remarks>
    ///   <para>
    ///     It is independent from used platform.
    ///   </para>
    /// </remarks>
    public partial class DRAROVEL_Bitmap : DRAROVEL_ObjectDisposable
    {
        /// <summary>
        ///   URL of the Image source
        /// </summary>
        internal String path;

        /// <summary>
        ///   Bitmap factory.
        /// </summary>
        internal DRAROVEL_BitmapFactory bitmapFactory;

        /// <summary>
        ///   Native bitmap object.
        /// </summary>
        internal DRAROVEL_BitmapAbstract bitmap;

        /// <summary>
        ///   Is transparent (valid for monochromatic bitmap only).
        /// </summary>
        internal bool MonoTransparent;

        /// <summary>
        ///   If premultiplied(valid for *_Alpha formats only).
        /// </summary>
        internal bool MonoPremultiplied ;

        /// <summary>
        ///   Test if bitmap is empty.
        /// </summary>
        /// <returns>
        ///   True if bitmap does not exist or has no data.
        /// </returns>
        internal bool fget_IsEmpty()
        {
            return ( bitmap == null ) || ( bitmap.Data == null ) ;
        }

        /// <summary>
        ///   Return native bitmap object.
        /// </summary>
        /// <returns>
        ///   Native bitmap.
        /// </returns>
        internal object fget_NativeBitmap()
        {
            return GetData( __Global.NativeBitmapFactory ) ;
        }

        /// <summary>
        ///   Set native bitmap object.
        /// </summary>
        /// <param name="_value">
        ///   Native bitmap.
        /// </param>
        internal void fset_NativeBitmap(
            object _value
        )
        {
            SetData( __Global.NativeBitmapFactory, _value ) ;
        }

        /// <summary>
        ///   Test if bitmap premultiplied.
        /// </summary>
        /// <returns>
        ///   True if premultipled.
        /// </returns>
        internal bool fget_Premultiplied()
        {
            if ( bitmap == null ) return false ;
            else                  return bitmap.Premultiplied ;
        }

        /// <summary>
        ///   Set premultiplied.
        /// </summary>
        /// <param name="_value">
        ///   Premultiplied value.
        /// </param>
        internal void fset_Premultiplied(
            bool _value
        )
        {
            if ( bitmap != null )
                bitmap.Premultiplied = _value     ;
        }

        /// <summary>
        ///   Get bitmap width.
        /// </summary>
        /// <returns>
        ///   Bitmap width.
        /// </returns>
        internal int fget_Width()
        {
            // An empty bitmap reports a size of zero, so callers' pixel loops do not run.
            if ( bitmap == null ) return 0 ;
            else                  return bitmap.Width ;
        }

        /// <summary>
        ///   Get bitmap height.
        /// </summary>
        /// <returns>
        ///   Bitmap height.
        /// </returns>
        internal int fget_Height()
        {
            if ( bitmap == null ) return 0 ;
            else                  return bitmap.Height ;
        }

        /// <summary>
        ///   Get PPI.
        /// </summary>
        /// <returns>
        ///   Bitmap ppi.
        /// </returns>
        internal int fget_PPI()
        {
            // An empty bitmap reports 96 PPI rather than 0, so callers can scale by it without a
            // zero check.
            if ( bitmap == null ) return 96 ;
            else                  return bitmap.PPI ;
        }

        /// <summary>
        ///   Set PPI.
        /// </summary>
        /// <param name="_value">
        ///   Bitmap PPI.
        /// </param>
        internal void fset_PPI(
            int _value
        )
        {
            if ( bitmap != null )
                bitmap.PPI = _value ;
        }

        /// <summary>
        ///   Raise an exception.
        /// </summary>
        internal void RaiseNilBitmapException()
        {
            // Every operation that needs pixels calls this first, so an empty bitmap raises an
            // EGIS_Exception instead of a NullReferenceException.
            if ( bitmap == null )
                throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BITMAPDOESNOTEXISTS ), "", 0 ) ;
        }

        /// <summary>
        ///   Lanczos3 kernel.
        /// </summary>
        /// <param name="x">
        ///   Value to be interpolated.
        /// </param>
        /// <returns>
        ///   Normalized value.
        /// </returns>
        internal static float Lanczos3Kernel(
            float x
        )
        {
            // Lanczos3 is symmetric, so only |x| is evaluated. Its support is |x| < 3, and it
            // returns 0 outside that range.
            if ( x < 0 )
                x = -x ;

            // For example, x = 0 gives sinc(0) * sinc(0) = 1, and x = 3 or more gives 0.
            return ( x < 3.0f ) ? sinc(x) * sinc(x/3.0f) : 0.0f ;
        }

        /// <summary>
        ///   Triangle Filter kernel.
        /// </summary>
        /// <param name="x">
        ///  Value to be interpolated.
        /// </param>
        /// <returns>
        ///   Normalized value.
        /// </returns>
        internal static float TriangleFilterKernel(
            float x
        )
        {
            // Triangle (linear) filter with support |x| < 1. For example, x = 0.25 gives 0.75.
            if ( x < 0 )
                x = -x ;

            return ( x < 1.0 ) ? (float)(1.0-x) : 0.0f ;
        }

        /// <summary>
        ///   sinc.
        /// </summary>
        /// <param name="x">
        ///   Value to be interpolated.
        /// </param>
        /// <returns>
        ///   Result.
        /// </returns>
        internal static float sinc(
            float x
        )
        {
            // sin(pi*x)/(pi*x) is undefined at 0, so its limit 1 is returned there.
            if ( x != 0.0f )
            {
                x = (float)( x * Math.PI ) ;

                return (float)( LorlaRel.RTL.__Global.Sin( x ) / x ) ;
            }
            else
                return 1.0f ;
        }

        /// <summary>
        /// Lowers a colour level by _lvl, clamped at 0. For example, 50 minus 20 gives 30, and 10
        /// minus 20 gives 0.
        /// </summary>
        internal static int Interpolate(
            int _color,
            int _lvl
        )
        {
            int res = _color - _lvl ;
            if ( res < 0 ) res = 0   ;
            return res ;
        }

        internal struct ScaleParam
        {
            public int src_dst ;
            public int[] currLineR ;
            public int[] currLineG ;
            public int[] currLineB ;
            public int[] currLineA ;
        }

        /// <summary>
        /// Clamps a filter sum to the 0..255 byte range. Filters with negative lobes, such as
        /// Lanczos3, can overshoot either end.
        /// </summary>
        internal static byte CLAMP_255(
            ref ScaleParam _param,
            int            v
        )
        {
            if ( v > 255 )
                return 255;
            else
                if ( v < 0 )
                    return 0 ;
                else
                    return (byte)v ;
        }

        // Taps of one output pixel: source indexes and their normalized weights.
        private static void scaleWeights(
            int _in, int _out, DRAROVEL_ScalingFilter _filter, out int[][] _idx, out float[][] _w
        )
        {
            double scale = (double)_out / _in;
            double support = ( _filter == DRAROVEL_ScalingFilter.Lanczos3 ) ? 3.0 : 1.0;
            // When shrinking, the kernel is stretched so that every source pixel contributes.
            double fw = ( scale < 1 ) ? support / scale : support;

            _idx = new int[_out][];
            _w = new float[_out][];
            for ( int i = 0; i < _out; i++ )
            {
                double center = ( i + 0.5 ) / scale - 0.5;
                int left = (int)Math.Floor( center - fw );
                int right = (int)Math.Ceiling( center + fw );
                int n = right - left + 1;
                int[] idx = new int[n];
                float[] w = new float[n];
                float sum = 0;
                for ( int j = 0; j < n; j++ )
                {
                    float x = (float)( center - ( left + j ) );
                    if ( scale < 1 )
                        x = (float)( x * scale );
                    w[j] = ( _filter == DRAROVEL_ScalingFilter.Lanczos3 ) ? Lanczos3Kernel( x ) : TriangleFilterKernel( x );
                    sum += w[j];
                    // Taps past the edges repeat the edge pixel.
                    idx[j] = Math.Min( Math.Max( left + j, 0 ), _in - 1 );
                }
                if ( sum != 0 )
                    for ( int j = 0; j < n; j++ )
                        w[j] /= sum;
                _idx[i] = idx;
                _w[i] = w;
            }
        }

        /// <summary>
        ///   Resamples an ARGB image _src of _srcWidth x _srcHeight into _dst of _dstWidth x
        ///   _dstHeight with the filter (Linear: triangle, Lanczos3): first every row to the new
        ///   width, then every column to the new height.
        /// </summary>
        /// <param name="_src">source pixels, row by row</param>
        /// <param name="_srcWidth">source width</param>
        /// <param name="_srcHeight">source height</param>
        /// <param name="_dst">destination pixels, row by row (allocated)</param>
        /// <param name="_dstWidth">destination width</param>
        /// <param name="_dstHeight">destination height</param>
        /// <param name="_filter">scaling filter</param>
        public static void ScaleBitmap(
            int[] _src, int _srcWidth, int _srcHeight,
            int[] _dst, int _dstWidth, int _dstHeight,
            DRAROVEL_ScalingFilter _filter
        )
        {
            ScaleParam prm = new ScaleParam();
            int[][] idx;
            float[][] w;
            int[] tmp;
            float a, r, g, b;
            int px;

            if ( ( _src == null ) || ( _dst == null ) ) return;
            if ( ( _srcWidth <= 0 ) || ( _srcHeight <= 0 ) || ( _dstWidth <= 0 ) || ( _dstHeight <= 0 ) ) return;

            tmp = new int[_dstWidth * _srcHeight];

            scaleWeights( _srcWidth, _dstWidth, _filter, out idx, out w );
            for ( int y = 0; y < _srcHeight; y++ )
                for ( int x = 0; x < _dstWidth; x++ )
                {
                    a = 0; r = 0; g = 0; b = 0;
                    for ( int k = 0; k < idx[x].Length; k++ )
                    {
                        px = _src[y * _srcWidth + idx[x][k]];
                        a += ( ( px >> 24 ) & 0xFF ) * w[x][k];
                        r += ( ( px >> 16 ) & 0xFF ) * w[x][k];
                        g += ( ( px >> 8 ) & 0xFF ) * w[x][k];
                        b += ( px & 0xFF ) * w[x][k];
                    }
                    tmp[y * _dstWidth + x] = ( CLAMP_255( ref prm, (int)Math.Round( a ) ) << 24 ) |
                                             ( CLAMP_255( ref prm, (int)Math.Round( r ) ) << 16 ) |
                                             ( CLAMP_255( ref prm, (int)Math.Round( g ) ) << 8 ) |
                                               CLAMP_255( ref prm, (int)Math.Round( b ) );
                }

            scaleWeights( _srcHeight, _dstHeight, _filter, out idx, out w );
            for ( int x = 0; x < _dstWidth; x++ )
                for ( int y = 0; y < _dstHeight; y++ )
                {
                    a = 0; r = 0; g = 0; b = 0;
                    for ( int k = 0; k < idx[y].Length; k++ )
                    {
                        px = tmp[idx[y][k] * _dstWidth + x];
                        a += ( ( px >> 24 ) & 0xFF ) * w[y][k];
                        r += ( ( px >> 16 ) & 0xFF ) * w[y][k];
                        g += ( ( px >> 8 ) & 0xFF ) * w[y][k];
                        b += ( px & 0xFF ) * w[y][k];
                    }
                    _dst[y * _dstWidth + x] = ( CLAMP_255( ref prm, (int)Math.Round( a ) ) << 24 ) |
                                              ( CLAMP_255( ref prm, (int)Math.Round( r ) ) << 16 ) |
                                              ( CLAMP_255( ref prm, (int)Math.Round( g ) ) << 8 ) |
                                                CLAMP_255( ref prm, (int)Math.Round( b ) );
                }
        }

        /// <summary>
        ///   Destroy an instance.
        /// </summary>
        protected internal override void doDestroy()
        {
            // FreeObject takes a ref object, so the field goes through an object local and is cast
            // back. The backing bitmap is released before the base class is destroyed.
            object obj = bitmap ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            bitmap = (DRAROVEL_BitmapAbstract)obj ;
            base.doDestroy();
        }

        /// <summary>
        ///   Default constructor for DRAROVEL_Bitmap.
        /// </summary>
        public DRAROVEL_Bitmap()
            : base()
        {
            // The global factory is created on first use, so every constructor can rely on it not
            // being null. This is repeated in each constructor because none of them chain to
            // another.
            if ( __Global.NativeBitmapFactory == null )
                __Global.NativeBitmapFactory = DRAROVEL_Utils.GisBitmapFactoryUniversal() ;

            bitmapFactory  = __Global.NativeBitmapFactory ;
            path           = "" ;
            bitmap         = null ;
        }

        /// <summary>
        ///   Constructor for DRAROVEL_Bitmap.
        /// </summary>
        /// <param name="_width">
        ///   Bitmap width.
        /// </param>
        /// <param name="_height">
        ///   Bitmap height.
        /// </param>
        public DRAROVEL_Bitmap(
            int _width  ,
            int _height
        )
            : base()
        {
            if ( __Global.NativeBitmapFactory == null )
                __Global.NativeBitmapFactory = DRAROVEL_Utils.GisBitmapFactoryUniversal() ;

            bitmapFactory  = __Global.NativeBitmapFactory ;
            path           = "" ;
            bitmap         = bitmapFactory.DoCreate( this, _width, _height ) ;
        }

        /// <summary>
        ///   Constructor for DRAROVEL_Bitmap.
        /// </summary>
        /// <param name="_factory">
        ///   Bitmap factory.
        /// </param>
        public DRAROVEL_Bitmap(
            DRAROVEL_BitmapFactory _factory
        )
            : base()
        {
            if ( __Global.NativeBitmapFactory == null )
                __Global.NativeBitmapFactory = DRAROVEL_Utils.GisBitmapFactoryUniversal() ;

            // A null factory falls back to the global native one.
            if ( _factory == null )
                bitmapFactory  = __Global.NativeBitmapFactory ;
            else
                bitmapFactory  = _factory ;

            path           = "" ;
            bitmap         = null ;
        }
        /// <summary>
        ///   Constructor for DRAROVEL_Bitmap.
        /// </summary>
        /// <param name="_width">
        ///   Bitmap width.
        /// </param>
        /// <param name="_height">
        ///   Bitmap height.
        /// </param>
        /// <param name="_factory">
        ///   Bitmap factory.
        /// </param>
        public DRAROVEL_Bitmap(
            int _width  ,
            int _height ,
            DRAROVEL_BitmapFactory _factory
        )
            : base()
        {
            if ( __Global.NativeBitmapFactory == null )
                __Global.NativeBitmapFactory = DRAROVEL_Utils.GisBitmapFactoryUniversal() ;

            if ( _factory == null )
                bitmapFactory  = __Global.NativeBitmapFactory ;
            else
                bitmapFactory  = _factory;

            path           = "" ;
            bitmap         = bitmapFactory.DoCreate( this, _width, _height ) ;
        }

        /// <summary>
        ///   Constructor for DRAROVEL_Bitmap.
        /// </summary>
        /// <param name="_width">
        ///   Bitmap width.
        /// </param>
        /// <param name="_height">
        ///   Bitmap height.
        /// </param>
        /// <param name="_premult">
        ///   Is premultiplied ?
        /// </param>
        public DRAROVEL_Bitmap(
            int  _width   ,
            int  _height  ,
            bool _premult
        )
            : base()
        {
            if ( __Global.NativeBitmapFactory == null )
                __Global.NativeBitmapFactory = DRAROVEL_Utils.GisBitmapFactoryUniversal() ;

            bitmapFactory  = __Global.NativeBitmapFactory    ;
            path           = ""                              ;
            bitmap         = bitmapFactory.DoCreate( this, _width, _height ) ;
            // DoCreate must return a bitmap here. Otherwise setting Premultiplied fails, unlike
            // the Premultiplied property, which ignores a null bitmap.
            bitmap.Premultiplied = _premult ;
        }

        /// <summary>
        ///   Constructor for DRAROVEL_Bitmap.
        /// </summary>
        /// <param name="_bmp">
        ///   Source bitmap.
        /// </param>
        public DRAROVEL_Bitmap(
                DRAROVEL_Bitmap _bmp
            )
            : base()
        {
            if ( __Global.NativeBitmapFactory == null )
                __Global.NativeBitmapFactory = DRAROVEL_Utils.GisBitmapFactoryUniversal() ;

            path = "" ;
            // Copying goes through Assign, which also sets bitmapFactory. A null source gives an
            // empty bitmap that uses the global factory.
            Assign( _bmp );
        }

        /// <summary>
        ///   Assigns the content of another DRAROVEL_Bitmap to this instance.
        /// </summary>
        /// <param name="_source">
        ///   The source DRAROVEL_Bitmap object.
        /// </param>
        public void Assign(
                DRAROVEL_Bitmap _source
            )
        {
            // The current backing bitmap is released first. A null or empty source therefore
            // leaves this instance empty rather than holding the old image.
            object obj = bitmap ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            bitmap = (DRAROVEL_BitmapAbstract)obj ;
            path = "" ;
            if ( _source != null )
            {
                // The source's factory is taken over, so GetData on the next line uses the direct
                // path with no conversion.
                bitmapFactory = _source.BitmapFactory;

                if ( !IsNilOrEmpty( _source ) )
                {
                    // DoCreateFromBitmap is given the source's data and builds a separate backing
                    // bitmap for this instance, so the two do not share ownership.
                    bitmap = bitmapFactory.DoCreateFromBitmap( this, _source.GetData( bitmapFactory ) );
                    path   = _source.Path;
                    this.Premultiplied   = _source.Premultiplied; 
                }
            }
            else
                bitmapFactory  = __Global.NativeBitmapFactory ;
        }

        /// <summary>
        ///   Copy bitmap from file.
        /// </summary>
        /// <param name="_path">
        ///   File name.
        /// </param>
        public void LoadFromFile(
            String _path
        )
        {
            object obj = bitmap ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            bitmap = (DRAROVEL_BitmapAbstract)obj ;
            // A missing file is not an error here. The bitmap stays empty and path keeps its
            // previous value.
            if ( !LorlaRel.RTL.__Global.FileExists( _path ) )
                return ;

            bitmap = bitmapFactory.DoCreateFromFile(this, _path);
            path   = _path ;
        }

        /// <summary>
        ///   Copy bitmap from stream.
        /// </summary>
        /// <param name="_stream">
        ///   Stream object.
        /// </param>
        public void LoadFromStream(
            object _stream
        )
        {
            object obj = bitmap ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            bitmap = (DRAROVEL_BitmapAbstract)obj ;

            // No existence check is made here, so how a bad stream is handled depends on the
            // factory.
            bitmap = bitmapFactory.DoCreateFromStream(this, _stream);
            path   = "";
        }

        /// <summary>
        ///   Copy bitmap from resource.
        /// </summary>
        /// <param name="_name">
        ///   Resource name.
        /// </param>
        public void LoadFromResourceName(
            string _name
        )
        {
            bitmap = bitmapFactory.DoCreateFromResource( this, IntPtr.Zero, _name );
        }

        /// <summary>
        ///   Copy bitmap from resource.
        /// </summary>
        /// <param name="_ref">
        ///   Instance reference.
        /// </param>
        /// <param name="_name">
        ///   Resource name.
        /// </param>
        public void LoadFromResourceName(
                IntPtr _ref, string _name
            )
        {
            bitmap = bitmapFactory.DoCreateFromResource( this, _ref, _name );
        }

        /// <summary>
        ///   Copy bitmap from inner bitmap representation.
        /// </summary>
        /// <param name="_bitmap">
        ///   Inner bitmap representation.
        /// </param>
        /// <param name="_path">
        ///   Path.
        /// </param>
        public void LoadFromBitmap(
            object _bitmap, String _path
        )
        {
            object obj = bitmap ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            bitmap = (DRAROVEL_BitmapAbstract)obj ;
            bitmap = bitmapFactory.DoCreateFromBitmap( this, _bitmap ) ;
            path   = _path ;
        }

        /// <summary>
        ///   Save image to file.
        /// </summary>
        /// <param name="_path">
        ///   Path to file.
        /// </param>
        public void SaveToFile(
            String _path
        )
        {
            RaiseNilBitmapException() ;

            bitmap.ToFile( _path );
        }

        /// <summary>
        ///   Save image to file.
        /// </summary>
        /// <param name="_path">
        ///   Path to file.
        /// </param>
        /// <param name="_format">
        ///   Format of pixel.
        /// </param>
        /// <param name="_subformat">
        ///   SubFormat of pixel(for JPG only).
        /// </param>
        /// <param name="_compression">
        ///   Compression of output file for PNG and JPG files. Usually between 1 and 100
        ///   For TIF this parameter specify a Tiff.CompressionType value.
        /// </param>
        public void SaveToFile(
                String _path,
				DRAROVEL_PixelFormat _format,
                DRAROVEL_PixelSubFormat _subformat,
                int _compression
            )
        {
            RaiseNilBitmapException() ;

            bitmap.ToFile(_path, _format, _subformat, _compression);
        }

        /// <summary>
        ///   Copy bitmap to stream.
        /// </summary>
        /// <param name="_stream">
        ///   Stream object.
        /// </param>
        public void SaveToStream(
            object _stream
        )
        {
            RaiseNilBitmapException() ;

            bitmap.ToStream(_stream);
        }

        /// <summary>
        ///   Copy bitmap to stream.
        /// </summary>
        /// <param name="_stream">
        ///   Stream object.
        /// </param>
        /// <param name="_format">
        ///   Format of pixel.
        /// </param>
        /// <param name="_subformat">
        ///   SubFormat of pixel(for JPG only).
        /// </param>
        /// <param name="_compression">
        ///   Compression of output file for PNG and JPG files. Usually between 1 and 100
        ///   For TIF this parameter specify a Tiff.CompressionType value.
        /// </param>
        public void SaveToStream(
                object _stream,
				DRAROVEL_PixelFormat _format,
                DRAROVEL_PixelSubFormat _subformat,
                int _compression
            )
        {
            RaiseNilBitmapException() ;

            bitmap.ToStream( _stream, _format, _subformat, _compression );
        }

        /// <summary>
        ///   Make all pixels with (0xFF,0xFF,0xFF) color as Transparent.
        /// </summary>
        public void MakeTransparent()
        {
            RaiseNilBitmapException() ;

            bitmap.MakeTransparent();
        }

        /// <summary>
        ///   Create object glow.
        /// </summary>
        /// <param name="_color">
        ///   Color of glow.
        /// </param>
        /// <param name="_size">
        ///   Size of glow.
        /// </param>
        public void MakeGlowing(
            DRAROVEL_Color _color,
            int _size
            )
        {
            int res, tlvl;
            RaiseNilBitmapException() ;

            if (_size == 0)
                return;
            // Integer division sets how much alpha the glow loses per pixel step. For example,
            // alpha 200 with size 10 gives 20 per step, so the glow fades out after about 10
            // pixels. The zero-size return above keeps this from dividing by zero.
            int lvlC = Math.Max( 1, _color.A / _size );

            // The glow is built in a separate layer of the same size and only blended back into
            // this bitmap in the last pass. Without it, glow pixels would count as drawn content
            // and keep spreading.
            DRAROVEL_Bitmap tmpBitmap = new DRAROVEL_Bitmap( Width, Height );
            try
            {

                int[] pixels1 = null;
                int[] pixels2 = null;
                // Both buffers are locked as ARGB in native line order, so a row is Width ints
                // apart and the alpha sits in the top byte that DRAROVEL_Color.FromARGB reads.
                LockPixels(ref pixels1, true, DRAROVEL_BitmapFormat.ARGB, DRAROVEL_BitmapLinesOrder.Native);
                tmpBitmap.LockPixels(ref pixels2, true, DRAROVEL_BitmapFormat.ARGB, DRAROVEL_BitmapLinesOrder.Native);
                try
                {
                    int transparency, lvl, pos;
                    DRAROVEL_Color px1, px2, px3;

                    // First pass spreads the glow downward. Any non-zero source pixel starts at
                    // full glow alpha, and each step loses lvlC. The y bound stops one row early
                    // because the write goes to pos + Width.
                    for (int x = 0; x < this.Width; x++)
                    {
                        // Within a column, y moves in the same direction as the write, so the
                        // value written to the next row is read again on the next step and keeps
                        // fading.
                        for (int y = 0; y < this.Height - 1; y++)
                        {
                            pos = y * this.Width + x;
                            if (pixels1[pos] != 0) res = _color.A;
                            else res = 0;
                            px2 = DRAROVEL_Color.FromARGB((uint)pixels2[pos]);
                            tlvl = Interpolate(px2.A, lvlC);
                            lvl = LorlaRel.RTL.__Global.Max(res, tlvl);
                            // A zero level writes nothing, which leaves pixels beyond the glow
                            // range untouched.
                            if (lvl == 0) continue;
                            pixels2[pos + this.Width] = (int)DRAROVEL_Color.FromARGB( (byte)lvl, _color.R, _color.G, _color.B).ARGB;
                        }
                    }

                    // Second pass spreads the glow upward. y stops at 1 because the write goes to
                    // pos - Width.
                    for (int x = 0; x < this.Width; x++)
                    {
                        for (int y = this.Height - 1; y >= 1; y--)
                        {
                            pos = y * this.Width + x;
                            if (pixels1[pos] != 0) res = _color.A;
                            else res = 0;
                            px2 = DRAROVEL_Color.FromARGB((uint)pixels2[pos]);
                            tlvl = Interpolate(px2.A, lvlC);
                            lvl = LorlaRel.RTL.__Global.Max(res, tlvl);
                            if (lvl == 0) continue;

                            px3 = DRAROVEL_Color.FromARGB((uint)pixels2[pos - this.Width]);
                            // Keeps the brighter value where the earlier pass already left a
                            // stronger glow, so later passes never dim the result.
                            if (px3.A > lvl) continue;

                            pixels2[pos - this.Width] = (int)DRAROVEL_Color.FromARGB( (byte)lvl, _color.R, _color.G, _color.B).ARGB;
                        }
                    }

                    // Third pass spreads the glow to the right. x stops one column early because
                    // the write goes to pos + 1.
                    for (int x = 0; x < this.Width - 1; x++)
                    {
                        for (int y = 0; y < this.Height; y++)
                        {
                            pos = y * this.Width + x;
                            if (pixels1[pos] != 0) res = _color.A;
                            else res = 0;
                            px2 = DRAROVEL_Color.FromARGB((uint)pixels2[pos]);
                            tlvl = Interpolate(px2.A, lvlC);
                            lvl = LorlaRel.RTL.__Global.Max(res, tlvl);
                            if (lvl == 0) continue;

                            px3 = DRAROVEL_Color.FromARGB((uint)pixels2[pos + 1]);
                            if (px3.A > lvl) continue;

                            pixels2[pos + 1] = (int)DRAROVEL_Color.FromARGB( (byte)lvl, _color.R, _color.G, _color.B).ARGB;
                        }
                    }

                    // Fourth pass spreads the glow to the left. x stops at 1 because the write
                    // goes to pos - 1. The four passes together give a diamond-shaped falloff
                    // around the content.
                    for (int x = this.Width - 1; x >= 1; x--)
                    {
                        for (int y = 0; y < this.Height; y++)
                        {
                            pos = y * this.Width + x;
                            if (pixels1[pos] != 0) res = _color.A;
                            else res = 0;
                            px2 = DRAROVEL_Color.FromARGB((uint)pixels2[pos]);
                            tlvl = Interpolate(px2.A, lvlC);
                            lvl = LorlaRel.RTL.__Global.Max(res, tlvl);
                            if (lvl == 0) continue;

                            px3 = DRAROVEL_Color.FromARGB((uint)pixels2[pos - 1]);
                            if (px3.A > lvl) continue;

                            pixels2[pos - 1] = (int)DRAROVEL_Color.FromARGB( (byte)lvl, _color.R, _color.G, _color.B).ARGB;
                        }
                    }                    

                    // Final pass lays the original pixel over the glow layer using its own alpha.
                    // For example, source alpha 128 over glow alpha 200 gives 128 + 200*127/255 =
                    // 227.
                    for (int x = 0; x < this.Width; x++)
                    {
                        for (int y = 0; y < this.Height; y++)
                        {
                            pos = y * this.Width + x;

                            px1 = DRAROVEL_Color.FromARGB((uint)pixels1[pos]);
                            px2 = DRAROVEL_Color.FromARGB((uint)pixels2[pos]);

                            // A fully opaque source pixel (alpha 255) hides the glow completely. A
                            // fully transparent one (alpha 0) shows only the glow.
                            transparency = 255 - px1.A;

                            pixels1[pos] = (int)DRAROVEL_Color.FromARGB(
                                (byte)(px1.A + ((px2.A * transparency) / 255)),
                                (byte)((px1.R * (px1.A)) / 255 + (px2.R * (transparency) / 255)),
                                (byte)((px1.G * (px1.A)) / 255 + (px2.G * (transparency) / 255)),
                                (byte)((px1.B * (px1.A)) / 255 + (px2.B * (transparency) / 255))
                                ).ARGB;
                        }
                    }
                }
                finally
                {
                    // Unlocking in finally writes back or releases both buffers even when a pass
                    // throws. It must happen before tmpBitmap is freed below.
                    UnlockPixels();
                    tmpBitmap.UnlockPixels();
                }
            }
            finally
            {
                // FreeObject takes a ref object, so the bitmap goes through an object local and is
                // cast back, which leaves the variable as FreeObject set it.
                object obj = tmpBitmap ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                tmpBitmap = (DRAROVEL_Bitmap)obj ;
            }
        }

        /// <summary>
        ///   Clear image.
        /// </summary>
        public void Clear(
            DRAROVEL_Color _color
        )
        {
            if ( bitmap != null )
                bitmap.Clear(_color);
        }

        /// <summary>
        ///   Lock a region to directly access pixels.
        /// </summary>
        /// <param name="_pixels">
        ///   Returns locked pixels.
        /// </param>
        /// <param name="_writable">
        ///   Is writable ?
        /// </param>
        /// <param name="_format">
        ///   Output pixel format.
        /// </param>
        /// <param name="_order">
        ///   Output lines order in memory.
        /// </param>
        public void LockPixels(
            ref int[] _pixels,
            bool _writable,
            DRAROVEL_BitmapFormat _format,
            DRAROVEL_BitmapLinesOrder _order
        )
        {
            RaiseNilBitmapException() ;
            bitmap.LockPixels(ref _pixels, _writable, _format, _order);
        }

        /// <summary>
        ///   Lock a region to directly access pixels.
        /// </summary>
        /// <param name="_pixels">
        ///   Returns locked pixels.
        /// </param>
        public void LockPixels(
            ref int[] _pixels
        )
        {
            RaiseNilBitmapException() ;
            bitmap.LockPixels(ref _pixels, false, DRAROVEL_BitmapFormat.Native,
                              DRAROVEL_BitmapLinesOrder.Native);
        }

        /// <summary>
        ///   Lock a region to directly access pixels.
        /// </summary>
        /// <param name="_pixels">
        ///   Returns locked pixels.
        /// </param>
        /// <param name="_writable">
        ///   Is writable ?
        /// </param>
        public void LockPixels(
            ref int[] _pixels,
            bool _writable
        )
        {
            RaiseNilBitmapException() ;
            bitmap.LockPixels( ref _pixels, _writable, DRAROVEL_BitmapFormat.Native,
                               DRAROVEL_BitmapLinesOrder.Native);
        }

        /// <summary>
        ///   Release region for direct access.
        /// </summary>
        public void UnlockPixels()
        {
            RaiseNilBitmapException() ;
            bitmap.UnlockPixels();
        }

        /// <summary>
        ///   Get copy of inner bitmap representation.
        /// </summary>
        /// <param name="_factory">
        ///   Factory in foreign format.
        /// </param>
        /// <param name="_target">
        ///   When provided, data will be copied to this target instead creating new one.
        /// </param>
        /// <returns>
        ///   Foreign bitmap representation.
        /// </returns>
        public object GetData(
            DRAROVEL_BitmapFactory _factory,
            object             _target = null
        )
        {
            DRAROVEL_BitmapAbstract newBitmap ;
            int[] pixels1 = null ;
            int[] pixels2 = null ;
            if ( bitmap == null)
                return null ;

            // When the factory is the same, no conversion happens and the backend returns its data
            // directly.
            if ( _factory == bitmapFactory )
                return bitmap.GetData(_target);

            // When the factory differs, the pixels are copied into a bitmap made by the requested
            // factory. Both sides are locked in that factory's native format and line order, so a
            // straight array copy is valid.
            newBitmap = _factory.DoCreate( this, bitmap.Width, bitmap.Height );
            try   {
                bitmap.LockPixels( ref pixels1, false, _factory.NativeFormat(),
                                _factory.NativeLineOrder());
                newBitmap.LockPixels( ref pixels2, true, _factory.NativeFormat(),
                                _factory.NativeLineOrder());
                int size1 = pixels1.Length;

                // Both arrays come from bitmaps of the same width and height in the same format,
                // so the source length also fits the target.
                System.Array.Copy( pixels1, 0, pixels2, 0, size1 );
            }
            finally {
                // The finally block replaces this instance's backing bitmap and factory with the
                // converted ones. After a foreign GetData, this bitmap belongs to the requested
                // factory, and later calls with that factory take the direct path.
                bitmap.UnlockPixels() ;
                newBitmap.UnlockPixels() ;
                object obj = bitmap ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                bitmap = (DRAROVEL_BitmapAbstract)obj ;
                bitmap = newBitmap ;
                bitmapFactory = _factory ;
            }

            // Data is returned from the converted bitmap, which is now owned by this instance.
            return bitmap.GetData( _target ) ;
        }

        /// <summary>
        ///   Set foreign bitmap representation from bitmap's native format.
        /// </summary>
        /// <param name="_factory">
        ///   Factory in foreign format.
        /// </param>
        /// <param name="_data">
        ///   Foreign bitmap representation.
        /// </param>
        public void SetData(
            DRAROVEL_BitmapFactory _factory,
            object _data
        )
        {
            // The old backing bitmap is freed before the factory is switched, so it is always
            // released by the code it was created with.
            object obj = bitmap ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            bitmap = (DRAROVEL_BitmapAbstract)obj ;
            if ( _factory != bitmapFactory )
                bitmapFactory = _factory ;

            path           = "" ;

            // Null data leaves the bitmap empty, with the new factory kept, and IsEmpty reports
            // true.
            if ( _data != null )
                bitmap     = bitmapFactory.DoCreateFromBitmap( this, _data ) ;
        }

        /// <summary>
        ///   Draw a shape at given position and scale.
        /// </summary>
        /// <param name="_shape">
        ///   Shape to be drawn.
        /// </param>
        /// <param name="_outline">
        ///   If true, then shape will be drawn with outline pen.
        /// </param>
        /// <param name="_scale">
        ///   Scale at which shape is drawn.
        /// </param>
        /// <param name="_offset">
        ///   Offset (in pixels) from top-left corner where shape is drawn.
        /// </param>
        public void DrawShape(
                object _shape,
                bool _outline,
                ref double _scale,
                ref Point _offset
            )
        {
            RaiseNilBitmapException() ;

            bitmap.DrawShape(_shape, _outline, ref _scale, ref _offset);
        }

        /// <summary>
        ///   Draw a shape at given position and scale.
        /// </summary>
        /// <param name="_shape">
        ///   Shape to be drawn.
        /// </param>
        /// <param name="_ppi">
        ///   Resolution of viewer
        /// </param>
        /// <param name="_outline">
        ///   If true, then shape will be drawn with outline pen.
        /// </param>
        /// <param name="_scale">
        ///   Scale at which shape is drawn.
        /// </param>
        /// <param name="_offset">
        ///   Offset (in pixels) from top-left corner where shape is drawn.
        /// </param>
        public void DrawShape(
                object _shape,
                int _ppi    ,
                bool _outline,
                ref double _scale,
                ref Point _offset
            )
        {
            RaiseNilBitmapException() ;

            bitmap.DrawShape(_shape, _ppi, _outline, ref _scale, ref _offset);
        }

        /// <summary>
        ///   Draw a shape at given position and scale.
        /// </summary>
        /// <param name="_shape">
        ///   Shape to be drawn.
        /// </param>
        /// <param name="_ppi">
        ///   Resolution of viewer
        /// </param>
        /// <param name="_outline">
        ///   If true, then shape will be drawn with outline pen.
        /// </param>
        /// <param name="_areacolor">
        ///   Area color.
        /// </param>
        /// <param name="_linecolor">
        ///   Outline color.
        /// </param>
        /// <param name="_scale">
        ///   Scale at which shape is drawn.
        /// </param>
        /// <param name="_offset">
        ///   Offset (in pixels) from top-left corner where shape is drawn.
        /// </param>
        public void DrawShape(
            object _shape,
            int _ppi,
            bool _outline,
            DRAROVEL_Color _areacolor,
            DRAROVEL_Color _linecolor,
            ref double _scale,
            ref Point _offset
        )
        {
            RaiseNilBitmapException() ;

            bitmap.DrawShape(_shape, _ppi, _outline, _areacolor, _linecolor, ref _scale, ref _offset);
        }

        /// <summary>
        ///   Draw bitmap at given position and with scale easy as it is now
        ///   Not acurated :(
        /// </summary>
        /// <param name="_bmp">
        ///   The bitmap to be drawn.
        /// </param>
        /// <param name="_bmprect">
        ///   The part of bitmap which will be drawn.
        /// </param>
        /// <param name="_drawrect">
        ///   The destination where bitmap will be drawn.
        /// </param>
        public void DrawBitmap(
            DRAROVEL_Bitmap              _bmp,
            System.Drawing.Rectangle _bmprect,
            System.Drawing.Rectangle _drawrect
        )
        {
            DrawBitmap( _bmp, null, _bmprect, _drawrect ) ;
        }

        /// <summary>
        ///   Draw bitmap at given position and with scale easy as it is now
        ///   Not acurated :(
        /// </summary>
        /// <param name="_bmp">
        ///   The bitmap to be drawn.
        /// </param>
        /// <param name="_bmppix">
        ///   Bitmap pixels.
        /// </param>
        /// <param name="_bmprect">
        ///   The part of bitmap which will be drawn.
        /// </param>
        /// <param name="_drawrect">
        ///   The destination where bitmap will be drawn.
        /// </param>
        public void DrawBitmap(
            DRAROVEL_Bitmap _bmp,
            int[] _bmppix,
            System.Drawing.Rectangle _bmprect,
            System.Drawing.Rectangle _drawrect
        )
        {
            // The target is always this bitmap. Both rectangles are clipped to their bitmaps, and
            // the method returns early when a rectangle lies completely outside.
            DRAROVEL_Bitmap tmpBitmap = this;
            int ActWidth, ActHeight, ActTop, ActLeft, ActRectTop, ActRectLeft, ActPaintHeight, ActPaintWidth;

            #region sprawdzanie parametrow

            if ( _bmp == null )
                return;

            // Clipping example: with a source height of 10, a rectangle from Top -5 to Bottom 20
            // gives ActTop 0 and ActHeight 10.
            if ( _bmprect.Top >= _bmp.Height )
                return;

            if ( _bmprect.Top < 0 )
                ActTop = 0;
            else
                ActTop = _bmprect.Top;

            if ( _bmprect.Bottom < 0 )
                return;
            else if ( _bmprect.Bottom > _bmp.Height )
                ActHeight = _bmp.Height - ActTop;
            else
                ActHeight = _bmprect.Bottom - ActTop;

            if ( _bmprect.Left >= _bmp.Width )
                return;

            if ( _bmprect.Left < 0 )
                ActLeft = 0;
            else
                ActLeft = _bmprect.Left;

            if ( _bmprect.Right < 0 )
                return;
            else if ( _bmprect.Right > _bmp.Width )
                ActWidth = _bmp.Width - ActLeft;
            else
                ActWidth = _bmprect.Right - ActLeft;

            if ( _drawrect.Top >= tmpBitmap.Height )
                return;

            if ( _drawrect.Top < 0 )
                ActRectTop = 0;
            else
                ActRectTop = _drawrect.Top;

            if ( _drawrect.Bottom < 0 )
                return;
            else if ( _drawrect.Bottom > tmpBitmap.Height )
                ActPaintHeight = tmpBitmap.Height - ActRectTop;
            else
                ActPaintHeight = _drawrect.Bottom - ActRectTop;

            if ( _drawrect.Left >= tmpBitmap.Width )
                return;

            if ( _drawrect.Left < 0 )
                ActRectLeft = 0;
            else
                ActRectLeft = _drawrect.Left;

            if ( _drawrect.Right < 0 )
                return;
            else if ( _drawrect.Right > tmpBitmap.Width )
                ActPaintWidth = tmpBitmap.Width - ActRectLeft;
            else
                ActPaintWidth = _drawrect.Right - ActRectLeft;

            #endregion

            int[] pixels1 = null;
            // Caller-supplied pixels are used as they are and are taken to be in the source's
            // native layout, Width ints per row. In that case the source is neither locked nor
            // unlocked here.
            if ( _bmppix != null )
                pixels1 = _bmppix;
            else
            {
                System.Array.Resize<int>(
                    ref pixels1, _bmp.Height * _bmp.Width ) ;
                _bmp.LockPixels(ref pixels1);
            }

            int[] pixels2 = null;
            System.Array.Resize<int>(
                    ref pixels2, tmpBitmap.Height * tmpBitmap.Width ) ;

            tmpBitmap.LockPixels(ref pixels2, true);

            #region stretch and smooth

            // When the clipped sizes differ, the source region is first copied into a compact
            // buffer, then scaled with Lanczos3 to the destination size.
            if ( ( ActWidth != ActPaintWidth ) ||
                 ( ActHeight != ActPaintHeight ) )
            {
                int[] inPixels = null, outPixels = null ;

                System.Array.Resize<int>(
                    ref inPixels, ActWidth * ActHeight ) ;
                System.Array.Resize<int>(
                    ref outPixels, ActPaintWidth * ActPaintHeight ) ;

                // When the region spans full rows, the rows are contiguous and one copy is enough.
                // Otherwise each row is copied on its own.
                if (ActWidth == _bmp.Width)
                {
                    int rofset = ActTop * ActWidth;
                    int tlen = ActWidth * ActHeight;
                    System.Array.Copy( pixels1, rofset, inPixels, 0, tlen );
                } 
                else
                    for ( int i = 0; i < ActHeight; i++ )
                    {
                        System.Array.Copy( pixels1,
                                        ActLeft + (ActTop + i) * _bmp.Width,
                                        inPixels,
                                        i * ActWidth,
                                        ActWidth
                                   );
                    }
                
                ScaleBitmap( inPixels, ActWidth, ActHeight, outPixels, ActPaintWidth, ActPaintHeight, DRAROVEL_ScalingFilter.Lanczos3);

                inPixels = null;
                pixels1 = null;

                // After scaling, the buffer is exactly the destination region, so its width and
                // origin become the new source layout.
                pixels1 = outPixels;
                ActWidth = ActPaintWidth;

                ActLeft = 0;
                ActTop = 0;
            }
            else
                ActWidth = _bmp.Width;

            #endregion

            #region copy

            // A single block copy is valid only when both the source and the destination rows span
            // their full buffer widths.
            if ( ( ActPaintWidth == tmpBitmap.Width) && (ActPaintWidth == ActWidth) )
                {
                    int rofset = ActTop * ActPaintWidth;
                    int cofset = ActRectTop * ActPaintWidth;
                    int tlen = ActPaintWidth * ActPaintHeight;
                    System.Array.Copy( pixels1, rofset, pixels2, cofset, tlen );
                } 
                else
                    for ( int i = 0; i < ActPaintHeight; i++ )
                    {
                         // Row offsets use the stride of each buffer: ActWidth for the source and
                         // this bitmap's Width for the destination.
                         int xpos = ActLeft + (ActTop + i) * ActWidth;
                         int ypos = ActRectLeft + (i + ActRectTop) * tmpBitmap.Width;
                         System.Array.Copy( pixels1, xpos,
                                            pixels2, ypos, 
                                            ActPaintWidth );
                     }

            #endregion

            // Only what this method locked is unlocked. The target was locked writable, so the
            // copied pixels are stored when it is unlocked.
            if ( _bmppix == null )
                _bmp.UnlockPixels();
            tmpBitmap.UnlockPixels();
            pixels2   = null  ;
            pixels1   = null  ;
        }

        #region Markers and Symbols

        /// <summary>
        ///   Draw symbol from the list of symbols.
        /// </summary>
        /// <param name="_name">
        ///   Symbol position in symbol list.
        /// </param>
        public void DrawSymbol(
            String _name
        )
        {
            RaiseNilBitmapException() ;

            bitmap.DrawSymbol(_name);
        }

        /// <summary>
        ///   Draw symbol from the list of symbols.
        /// </summary>
        /// <param name="_name">
        ///   Symbol position in symbol list.
        /// </param>
        /// <param name="_ppi">
        ///   Resolution of viewer.
        /// </param>
        public void DrawSymbol(
            String _name,   int _ppi
        )
        {
            RaiseNilBitmapException();

            bitmap.DrawSymbol(_name, _ppi);
        }

        /// <summary>
        ///   Draw symbol from the list of symbols.
        /// </summary>
        /// <param name="_name">
        ///   Symbol position in symbol list.
        /// </param>
        /// <param name="_ppi">
        ///   Resolution of viewer.
        /// </param>
        /// <param name="_areacolor">
        ///   Area color if you want to recolor it or Null.
        /// </param>
        /// <param name="_linecolor">
        ///   Outline color.
        /// </param>
        public void DrawSymbol(
            String _name, int _ppi, DRAROVEL_Color _areacolor, DRAROVEL_Color _linecolor
        )
        {
            RaiseNilBitmapException() ;

            bitmap.DrawSymbol(_name, _ppi, _areacolor, _linecolor);
        }

        /// <summary>
        ///   Draw marker from glyph.
        /// </summary>
        /// <param name="_symbol">
        ///   Matching glyph for symbol.
        /// </param>
        /// <param name="_ppi">
        ///   Resolution of viewer.
        /// </param>
        /// <param name="_color">
        ///   Marker color.
        /// </param>
        /// <param name="_enabled">
        ///   If false then disabled frame will be observed.
        /// </param>
        public void DrawGlyph(
            object _symbol, int _ppi, DRAROVEL_Color _color, bool _enabled
        )
        {
            RaiseNilBitmapException() ;

            bitmap.DrawGlyph(_symbol, _ppi, _color, _enabled);
        }
        #endregion  //  Markers and Symbols

        /// <summary>
        ///   Creates a DRAROVEL_TribtmapViewer class.
        /// </summary>
        /// <returns>
        ///   Bitmap viewer.
        /// </returns>
        public IInterface CreateViewer()
        {
            IInterface tr = bitmap.CreateViewer();
            return tr;
        }

        /// <summary>
        ///   Native format of a bitmap.
        /// </summary>
        /// <returns>
        ///   Pixel format.
        /// </returns>
        public static DRAROVEL_BitmapFormat NativeFormat()
        {
            // Static, so it reports the global factory's format, not the format of any one
            // instance's factory.
            DRAROVEL_BitmapFormat Result = __Global.NativeBitmapFactory.NativeFormat();
            return Result;
        }

        /// <summary>
        ///   Native lines order in memory.
        /// </summary>
        /// <returns>
        ///   Lines order.
        /// </returns>
        public static DRAROVEL_BitmapLinesOrder NativeLineOrder()
        {
            DRAROVEL_BitmapLinesOrder Result =
                __Global.NativeBitmapFactory.NativeLineOrder();
            return Result;
        }

        /// <summary>
        ///   Get bitmap type.
        /// </summary>
        /// <returns>
        ///   Bitmap type.
        /// </returns>
        public DRAROVEL_BitmapType BitmapType()
        {
            // Reports the type of this instance's factory, which can change after GetData or
            // SetData with another factory.
            DRAROVEL_BitmapType Result = bitmapFactory.BitmapType();
            return Result;
        }

        /// <summary>
        ///   Test if bitmap exists.
        /// </summary>
        /// <param name="_bmp">
        ///   Input bitmap.
        /// </param>
        /// <returns>True if bitmap null or without data.</returns>
        public static bool IsNilOrEmpty(
            DRAROVEL_Bitmap _bmp
        )
        {
            return ( _bmp == null ) || _bmp.IsEmpty ;
        }
        /// <summary>
        ///   Get bitmap factory.
        /// </summary>
        public DRAROVEL_BitmapFactory BitmapFactory
        {
            // This can change after GetData or SetData is called with a different factory.
            get{return bitmapFactory;}
        }

        /// <summary>
        ///   Return true if bitmap is empty.
        /// </summary>
        public bool IsEmpty
        {
            get{return fget_IsEmpty();}
        }

        /// <summary>
        ///   Returns path.
        /// </summary>
        public String Path
        {
            get{return path;}
        }

        /// <summary>
        ///   Return native bitmap object.
        /// </summary>
        public object NativeBitmap
        {
            get{return fget_NativeBitmap();}
            set{fset_NativeBitmap(value);}
        }

        /// <summary>
        ///   If transparent (valid for monochromatic bitmap only).
        /// </summary>
        public bool Transparent
        {
          // Stored on the wrapper, not on the backing bitmap, so it survives a change of backend.
          get { return MonoTransparent; } 
          set { MonoTransparent = value; }
        }

        /// <summary>
        ///   If premultiplied (valid for bitmap types *_Alpha).
        /// </summary>
        public bool Premultiplied
        {
          // Stored on the backing bitmap. It reads false and ignores writes while the bitmap is
          // empty.
          get { return fget_Premultiplied() ; } 
          set { fset_Premultiplied( value ) ; }
        }
        /// <summary>
        ///   Get bitmap width.
        /// </summary>
        public int Width { get { return fget_Width(); } }

        /// <summary>
        ///   Get bitmap height.
        /// </summary>
        public int Height { get { return fget_Height(); } }

        /// <summary>
        ///   Return PPI.
        /// </summary>
        public int PPI { get { return fget_PPI(); } set { fset_PPI( value ); } }

    }
}

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Abstract class for bitmap adaptation.
    /// </summary>
    public abstract class DRAROVEL_BitmapAbstract : DRAROVEL_ObjectDisposable
    {

        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Bitmap.fget_Width"/>
        protected internal abstract int fget_Width();

        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Bitmap.fget_Height"/>
        protected internal abstract int fget_Height();

        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Bitmap.fget_PPI"/>
        protected internal abstract int fget_PPI();


        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Bitmap.fset_PPI"/>
        protected internal abstract void fset_PPI(int _value);

        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Bitmap.GetData"/>
        protected internal abstract object fget_Data();

        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Bitmap.SetData"/>
        protected internal abstract void fset_Data(
                object _value
            );

        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Bitmap.SaveToFile(string)"/>
        public abstract void ToFile(string _path);

        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Bitmap.SaveToFile(string, DRAROVEL_PixelFormat, DRAROVEL_PixelSubFormat, int)"/>
        public abstract void ToFile(
            string _path,
            DRAROVEL_PixelFormat _format,
            DRAROVEL_PixelSubFormat _subformat,
            int _compression
            );

        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Bitmap.SaveToStream(object)"/>
        public abstract void ToStream(
                object _stream
            );

        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Bitmap.SaveToStream(object, DRAROVEL_PixelFormat, DRAROVEL_PixelSubFormat, int)"/>
        public abstract void ToStream(
                object _stream,
				DRAROVEL_PixelFormat _format,
                DRAROVEL_PixelSubFormat _subformat,
                int _compression
            );

        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Bitmap.MakeTransparent"/>
        public abstract void MakeTransparent();
        
        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Bitmap.Clear"/>
        public abstract void Clear(
            DRAROVEL_Color _color
        );

        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Bitmap.LockPixels(ref Int32[], bool, DRAROVEL_BitmapFormat, DRAROVEL_BitmapLinesOrder)"/>
        public abstract void LockPixels(
            ref Int32[] _pixels,
            bool _writable,
            DRAROVEL_BitmapFormat _format,
            DRAROVEL_BitmapLinesOrder _order
            );

        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Bitmap.UnlockPixels"/>
        public abstract void UnlockPixels();

        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Bitmap.DrawShape(object, bool, ref double, ref Point)"/>
        public abstract void DrawShape(
            object _shape,
            bool _outline,
            ref double _scale,
            ref Point _offset
        );

        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Bitmap.DrawShape(object, int, bool, ref double, ref Point)"/>
        public abstract void DrawShape(
            object _shape,
            int _ppi    ,
            bool _outline,
            ref double _scale,
            ref Point _offset
        );

        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Bitmap.DrawShape(object, int, bool, DRAROVEL_Color, DRAROVEL_Color, ref double, ref Point)"/>
        public abstract void DrawShape(
            object _shape,
            int _ppi    ,
            bool _outline,
            DRAROVEL_Color _areacolor,
            DRAROVEL_Color _linecolor,
            ref double _scale,
            ref Point _offset
        );

        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Bitmap.DrawSymbol(string)"/>
        public abstract void DrawSymbol(
            String _name
        );

        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Bitmap.DrawSymbol(String, int)"/>
        public abstract void DrawSymbol(
            String _name, int _ppi
        );

        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Bitmap.DrawSymbol(String, int, DRAROVEL_Color, DRAROVEL_Color)"/>
        public abstract void DrawSymbol(
           String _name, int _ppi, DRAROVEL_Color _areacolor, DRAROVEL_Color _linecolor
        );

        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Bitmap.CreateViewer"/>
        public abstract IInterface CreateViewer();

        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Bitmap.DrawGlyph"/>
        public abstract void DrawGlyph(
            object _symbo, int _ppi, DRAROVEL_Color _color, bool _enabled
        );

        /// <summary>
        ///   Create an instance.
        /// </summary>
        protected internal DRAROVEL_BitmapAbstract()
            : base()
        {
        }

        /// <summary>
        ///   Copy bitmap from inner bitmap representation.
        /// </summary>
        /// <param name="_bmp">
        ///   Inner Bmitmap representation.
        /// </param>
        /// <returns>
        /// Instance of inherited class
        /// </returns>
        public static DRAROVEL_BitmapAbstract FromBitmap( object _bmp )
        {
            // The static forms always throw. Creation goes through a factory or through the
            // overridable MetaClass methods.
            throw new Exception( "abstract method" );
        }

        /// <summary>
        ///   Copy bitmap from file.
        /// </summary>
        /// <param name="_path">
        ///   File name.
        /// </param>
        /// <returns>
        /// Instance of inherited class
        /// </returns>
        public static DRAROVEL_BitmapAbstract FromFile( String _path )
        {
           throw new Exception( "abstract method" );
        }

        /// <summary>
        ///   Copy bitmap from stream.
        /// </summary>
        /// <param name="_stream">
        ///   Stream object.
        /// </param>
        /// <returns>
        /// Instance of inherited class
        /// </returns>
        public static DRAROVEL_BitmapAbstract FromStream( object _stream )
        {
            throw new Exception( "abstract method" );
        }

        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Bitmap.GetData"/>
        public virtual object GetData(
                 object _target = null
             )
        {
            return Data;
        }

        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Bitmap.GetData"/>
        public object Data
        {
            get
            {
              return fget_Data();
            }
            set
            {
              fset_Data(value);
            }
        }

        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Bitmap.Width"/>
        public int Width { get { return fget_Width(); } }

        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Bitmap.Height"/>
        public int Height { get { return fget_Height(); } }


        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Bitmap.PPI"/>
        public int PPI { get { return fget_PPI(); } set { fset_PPI( value ); } }

        /// <inheritdoc cref="LorlaRel.RENNORIX.DRAROVEL_Bitmap.Premultiplied"/>
        public bool Premultiplied
        {
          get
          {
              return isPremultiplied ;
          }
          set
          {
              isPremultiplied = value ;
          }
        }

        /// <summary>
        ///   Return the instance's MetaClass, allowing calling class/static methods from instance context.
        /// </summary>
        /// <returns>
        ///   Instance of MetaClass for the actual type.
        /// </returns>
        public virtual DRAROVEL_BitmapAbstract.MetaClass GetMetaClass()
        {
            // Subclasses override this to return their own MetaClass, so static-style creation can
            // be dispatched through an instance.
            return DRAROVEL_BitmapAbstract.MetaClass.Instance;
        }

        /// <summary>
        ///   Active Master.
        /// </summary>
        public DRAROVEL_Bitmap Master;

        /// <summary>
        ///   Is premultiplied.
        /// </summary>
        internal bool isPremultiplied ;


        #region RTTI virtual helpers

        /// <summary>
        ///   Metaclass for class DRAROVEL_BitmapAbstract.
        ///   Contains all static methods available for the class.
        /// </summary>
        public class MetaClass {
            /// <summary>
            ///   Static metaclass instance.
            /// </summary>
            public static readonly MetaClass Instance;

            protected internal MetaClass() { }

            static MetaClass()
            {
                Instance = new MetaClass();
            }

            /// <summary>
            ///   Returns the actual type.
            /// </summary>
            /// <returns>
            ///   Type object for the actual type.
            /// </returns>
            public virtual System.Type ActualType() { return typeof(DRAROVEL_BitmapAbstract); }
            /// <summary>
            /// Lets a MetaClass be used wherever a System.Type is expected, resolving to the actual
            /// subclass type.
            /// </summary>
            public static implicit operator System.Type (MetaClass aInst) { return aInst.ActualType(); }

            /// <summary>
            ///   Copy bitmap from inner bitmap representation. See also: <see cref="DRAROVEL_BitmapAbstract.FromBitmap(object)"/>.
            /// </summary>
            /// <param name="_bmp">
            ///   Inner Bmitmap representation.
            /// </param>
            /// <returns>
            ///   Instance of class <see cref="DRAROVEL_BitmapAbstract"/>
            /// </returns>
            public virtual DRAROVEL_BitmapAbstract FromBitmap(object _bmp)
            {
                throw new Exception("abstract method");
            }

            /// <summary>
            ///   Copy bitmap from file. See also: <see cref="DRAROVEL_BitmapAbstract.FromFile(string)"/>.
            /// </summary>
            /// <param name="_path">
            ///   File name.
            /// </param>
            /// <returns>
            ///   Instance of class <see cref="DRAROVEL_BitmapAbstract"/>
            /// </returns>
            public virtual DRAROVEL_BitmapAbstract FromFile(string _path)
            {
                throw new Exception("abstract method");
            }

            /// <summary>
            ///   Copy bitmap from stream. See also: <see cref="DRAROVEL_BitmapAbstract.FromStream(Object)"/>.
            /// </summary>
            /// <param name="_stream">
            ///   Stream object.
            /// </param>
            /// <returns>
            ///   Instance of class <see cref="DRAROVEL_BitmapAbstract"/>
            /// </returns>
            public virtual DRAROVEL_BitmapAbstract FromStream(object _stream)
            {
                throw new Exception("abstract method");
            }

            /// <summary>
            ///   Return new instance of DRAROVEL_BitmapAbstract.
            /// </summary>
            /// <returns>
            ///   Instance of DRAROVEL_BitmapAbstract.
            /// </returns>
            protected internal object @new()
            {
                throw new Exception("abstract method");
            }
        }

        /// <summary>
        ///   Create a class instance.
        /// </summary>
        /// <returns>Instance of class <see cref="DRAROVEL_BitmapAbstract" /></returns>
        public static DRAROVEL_BitmapAbstract kw(
            DRAROVEL_BitmapAbstract.MetaClass a,
            object _bmp
        )
        {
            return null;
        }

        /// <summary>
        ///   Create a class instance.
        /// </summary>
        /// <returns>Instance of class <see cref="DRAROVEL_BitmapAbstract" /></returns>
        public static DRAROVEL_BitmapAbstract kx(
            DRAROVEL_BitmapAbstract.MetaClass a,
            string _path
        )
        {
            return null;
        }

        /// <summary>
        ///   Create a class instance.
        /// </summary>
        /// <returns>Instance of class <see cref="DRAROVEL_BitmapAbstract" /></returns>
        public static DRAROVEL_BitmapAbstract ky(
            DRAROVEL_BitmapAbstract.MetaClass a,
            object _stream
        )
        {
            return null;
        }

        #endregion
    }
}
