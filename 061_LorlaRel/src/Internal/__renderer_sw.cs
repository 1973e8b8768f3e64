/*
 * Holds pen, brush and font settings for a renderer and builds native drawing objects from them
 * only when needed. T_Pen, T_Brush and T_Font keep plain values whose setters raise an FChanged
 * flag only when the value really differs. GetPen or Prepare then rebuilds the SharpDX pen or the
 * Skia paint and font from those values and clears the flag, so settings must be assigned before
 * that call and drawing done after it. Origin and PPI are stored without raising the flag.
 * T_SkiaUtils supplies the color conversion and the raw pixel copies between Skia and GDI+ bitmaps
 * that the brush relies on.
 */
namespace Internal {

using System ;
using LorlaRel.RENNORIX ;
using LorlaRel.RTL ;
using LorlaRel.RENNORIX.SkiaSharp ;

    internal class T_Pen
        : DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// Native pen built by GetPen from the fields below. It is null before the first GetPen
        /// call and stays null while the style is Clear or the width is 0. The class owns it: a
        /// rebuild frees the old pen and doDestroy frees the last one.
        /// </summary>
        private LorlaRel.RENNORIX.SharpDX.T_dxPen FPen = null ;
        private LorlaRel.RENNORIX.DRAROVEL_Color FColor = LorlaRel.RENNORIX.DRAROVEL_Color.Black ;
        private int FWidth = 1 ;
        private LorlaRel.RENNORIX.DRAROVEL_PenStyle FStyle = LorlaRel.RENNORIX.DRAROVEL_PenStyle.Solid ;
        private LorlaRel.RENNORIX.DRAROVEL_BrushStyle FBrushStyle = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Solid ;
        private LorlaRel.RENNORIX.DRAROVEL_LineCap FLineCap = LorlaRel.RENNORIX.DRAROVEL_LineCap.Round ;
        private LorlaRel.RENNORIX.DRAROVEL_LineJoin FLineJoin = LorlaRel.RENNORIX.DRAROVEL_LineJoin.Round ;
        private LorlaRel.RENNORIX.DRAROVEL_Bitmap FBitmap = null ;
        private System.Drawing.Point FOrigin = new System.Drawing.Point( 0 , 0 ) ;
        /// <summary>
        /// Handed to the pen constructor. Setting PPI does not raise FChanged, so a new value
        /// reaches the pen only when some other setter forces a rebuild.
        /// </summary>
        private int FPPI = 96 ;
        /// <summary>
        /// Raised by each fset_ method only on a real change and cleared by GetPen, which rebuilds
        /// the native pen only when the flag is raised or no pen exists yet.
        /// </summary>
        private bool FChanged = false ;
        protected internal
          void fset_Color(
              LorlaRel.RENNORIX.DRAROVEL_Color _value
          ) {
              // Compares the packed ARGB values, so two colors with equal channels count as no
              // change and cause no rebuild.
              if ( FColor.ARGB != _value.ARGB ) {
                FColor = _value ;
                FChanged = true ;
              }
        }

        protected internal
          void fset_Width(
              int _value
          ) {
              if ( FWidth != _value ) {
                FWidth = _value ;
                FChanged = true ;
              }
        }

        protected internal
          void fset_Style(
              LorlaRel.RENNORIX.DRAROVEL_PenStyle _value
          ) {
              if ( FStyle != _value ) {
                FStyle = _value ;
                FChanged = true ;
              }
        }

        protected internal
          void fset_LineCap(
              LorlaRel.RENNORIX.DRAROVEL_LineCap _value
          ) {
              if ( FLineCap != _value ) {
                FLineCap = _value ;
                FChanged = true ;
              }
        }

        protected internal
          void fset_LineJoin(
              LorlaRel.RENNORIX.DRAROVEL_LineJoin _value
          ) {
              if ( FLineJoin != _value ) {
                FLineJoin = _value ;
                FChanged = true ;
              }
        }

        protected internal
          void fset_Bitmap(
              LorlaRel.RENNORIX.DRAROVEL_Bitmap _value
          ) {
              // A different reference always counts as a change. For the same reference the test
              // falls to Equals, which is reached only for a non-null bitmap, so assigning null
              // while the field is null, for example, leaves FChanged untouched.
              if (
                ( System.Object.ReferenceEquals( FBitmap , _value ) )
                  ? ( FBitmap != null ) && ( !FBitmap.Equals( _value ) )
                  : true
              ) {
                FBitmap = _value ;
                FChanged = true ;
              }
        }

        protected internal
          void fset_BrushStyle(
              LorlaRel.RENNORIX.DRAROVEL_BrushStyle _value
          ) {
              if ( FBrushStyle != _value ) {
                FBrushStyle = _value ;
                FChanged = true ;
              }
        }

        #region IDisposable
            /// <summary>
            /// FreeObject takes an object by ref, so the pen goes through a temporary and whatever
            /// FreeObject leaves there is cast back into FPen.
            /// </summary>
            protected internal override
            void doDestroy(
            ) {
                    Object obj = FPen ;
                    LorlaRel.RTL.__Global.FreeObject( ref obj );
                    FPen = (LorlaRel.RENNORIX.SharpDX.T_dxPen)obj;
                base.doDestroy() ;
            }
        #endregion

        /// <summary>
        /// Resets every field to the same defaults as the initializers, including FChanged = false,
        /// so a fresh pen builds its native object on the first GetPen because FPen is null.
        /// </summary>
        public T_Pen(
        ) : base() {
                         FPen = null      ;
                         FColor = LorlaRel.RENNORIX.DRAROVEL_Color.Black ;
                         FWidth = 1  ;
                         FStyle = LorlaRel.RENNORIX.DRAROVEL_PenStyle.Solid ;
                         FBrushStyle = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Solid ;
                         FLineCap = LorlaRel.RENNORIX.DRAROVEL_LineCap.Round ;
                         FLineJoin = LorlaRel.RENNORIX.DRAROVEL_LineJoin.Round ;
                         FBitmap = null  ;
                         FOrigin = new System.Drawing.Point( 0 , 0 ) ;
                         FPPI = 96  ;
                         FChanged = false ;
         }

        /// <summary>
        /// Returns the cached native pen, rebuilding it first when none exists or a setting
        /// changed. With style Clear or width 0 it returns null, and because FPen then stays null
        /// every later call enters the rebuild branch again. Callers must handle a null result.
        /// </summary>
        public LorlaRel.RENNORIX.SharpDX.T_dxPen GetPen(
          LorlaRel.RENNORIX.SharpDX.T_CanvasEncapsulation _canvas,
          LorlaRel.RENNORIX.SharpDX.T_dxBrushCache _context
        ) {
            LorlaRel.RENNORIX.SharpDX.T_dxPen result ;
                    Object obj;
            if ( FPen == null ? true : FChanged) {
                         // The old pen is kept in result while the new one is built and is freed
                         // afterwards. A pen returned by an earlier call is therefore no longer
                         // usable once a setter and a later GetPen have replaced it.
                         result = FPen;
              if ( ( FStyle == LorlaRel.RENNORIX.DRAROVEL_PenStyle.Clear )
               || ( FWidth == 0 ) )
                          FPen = null;
              else
                          FPen = new LorlaRel.RENNORIX.SharpDX.T_dxPen(
                            _canvas.Target,
                            _context,
                            FColor,
                            FBrushStyle ,
                            FBitmap ,
                            FLineCap,
                            FLineJoin,
                            FWidth,
                            FStyle,
                            FPPI
                          );

                         obj = result;
                         LorlaRel.RTL.__Global.FreeObject( ref obj );
                         result = (LorlaRel.RENNORIX.SharpDX.T_dxPen)obj;
            }

            // Only bitmap brushes and patterned styles (not Solid, not Clear) get a translation,
            // so the pattern tiles from FOrigin. For an origin of (5, 3) the brush is shifted by 5
            // and 3. This runs on every call, not only on a rebuild, because set_Origin does not
            // raise FChanged.
            if (
              ( FPen != null ) &&
              ( ( FBitmap != null ) ||
                ( ( FBrushStyle != LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Solid ) &&
                  ( FBrushStyle != LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Clear )
                )
              )
            )
                FPen.DXBrush.Transform = SharpDX.Matrix3x2.Translation( new SharpDX.Vector2( FOrigin.X, FOrigin.Y ) ) ;

            result = FPen ;
            // Cleared after the rebuild and the transform, so the next call reuses FPen until a
            // setter differs again.
            FChanged = false ;
            return result ;
        }

        public LorlaRel.RENNORIX.DRAROVEL_Color Color
        {
            get { return FColor ; }
            set { fset_Color( value ) ; }
        }

        public int Width
        {
            get { return FWidth ; }
            set { fset_Width( value ) ; }
        }

        public LorlaRel.RENNORIX.DRAROVEL_PenStyle Style
        {
            get { return FStyle ; }
            set { fset_Style( value ) ; }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public
          LorlaRel.RENNORIX.DRAROVEL_LineCap get_LineCap(
          ) { return FLineCap; }

        [System.Runtime.CompilerServices.SpecialName]
        public
          void set_LineCap(
              LorlaRel.RENNORIX.DRAROVEL_LineCap _value
          ) { fset_LineCap( _value ) ; }

        [System.Runtime.CompilerServices.SpecialName]
        public
          LorlaRel.RENNORIX.DRAROVEL_LineJoin get_LineJoin(
          ) { return FLineJoin; }

        [System.Runtime.CompilerServices.SpecialName]
        public
          void set_LineJoin(
              LorlaRel.RENNORIX.DRAROVEL_LineJoin _value
          ) { fset_LineJoin( _value ) ; }

        [System.Runtime.CompilerServices.SpecialName]
        public
          LorlaRel.RENNORIX.DRAROVEL_BrushStyle get_BrushStyle(
          ) { return FBrushStyle; }

        [System.Runtime.CompilerServices.SpecialName]
        public
          void set_BrushStyle(
              LorlaRel.RENNORIX.DRAROVEL_BrushStyle _value
          ) { fset_BrushStyle( _value ) ; }

        public LorlaRel.RENNORIX.DRAROVEL_Bitmap Bitmap
        {
            get { return FBitmap ; }
            set { fset_Bitmap( value ) ; }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public
          System.Drawing.Point get_Origin(
          ) { return FOrigin; }

        /// <summary>
        /// Stores the origin without raising FChanged; GetPen applies it at its next call through
        /// the brush transform.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public
          void set_Origin(
              System.Drawing.Point _value
          ) { FOrigin = _value ; }

        public int PPI
        {
            get { return FPPI ; }
            set { FPPI = value ; }
        }
    }
}


namespace Internal {

using System ;
using LorlaRel.RENNORIX ;
using LorlaRel.RTL ;
using LorlaRel.RENNORIX.SkiaSharp ;

    /// <summary>
    /// Conversions between the library's colors and bitmaps and their Skia and GDI+ counterparts.
    /// </summary>
    internal static class T_SkiaUtils {
        public static
          global::SkiaSharp.SKColor ToSKColor(
              LorlaRel.RENNORIX.DRAROVEL_Color _color
          ) {
                    // SKColor takes red, green, blue, alpha in that order, so each channel is
                    // copied straight across with no premultiplying.
                    global::SkiaSharp.SKColor result = new global::SkiaSharp.SKColor( _color.R, _color.G, _color.B, _color.A );
                    return result;
        }

        public static
          void ClearBitmap(
              global::SkiaSharp.SKBitmap _bitmap
          ) {
                    // Clears through a temporary canvas that the using block disposes.
                    // SKColors.Empty is fully transparent, so every pixel ends up with alpha 0.
                    using ( global::SkiaSharp.SKCanvas canvas = new global::SkiaSharp.SKCanvas( _bitmap ) ) {
                              canvas.Clear( global::SkiaSharp.SKColors.Empty ) ;
                    }
        }

        public static
          void ResetPath(
              ref global::SkiaSharp.SKPath _path
          ) {
                    // Frees the old path, then always assigns a new empty one, so the caller's
                    // variable is never left null after the call.
                    Object obj = _path;
                    LorlaRel.RTL.__Global.FreeObject( ref obj );
                    _path = (global::SkiaSharp.SKPath)obj;
                             _path = new global::SkiaSharp.SKPath();
        }

        public static
          System.Drawing.Bitmap ToGdiBitmap(
              global::SkiaSharp.SKBitmap _bitmap
          ) {
                    // Creates a 32-bit ARGB GDI+ bitmap of the same size and fills it. The caller
                    // owns the result and must dispose it.
                    System.Drawing.Bitmap bm = new System.Drawing.Bitmap( _bitmap.Width, _bitmap.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb );
                    CopyToGdiBitmap( _bitmap, bm );
                    System.Drawing.Bitmap result = bm;
                    return result;
        }

        public static
          void CopyToGdiBitmap(
              global::SkiaSharp.SKBitmap _source,
              System.Drawing.Bitmap _target
          ) {
                    // Copies _source.ByteCount raw bytes in one block, so the source must have the
                    // target's size and 4 bytes per pixel with no row padding. A 10 by 10 source
                    // copies 400 bytes. The finally block unlocks the target even when the copy
                    // throws.
                    System.Drawing.Imaging.BitmapData data = _target.LockBits( new System.Drawing.Rectangle( 0, 0, _target.Width, _target.Height ), System.Drawing.Imaging.ImageLockMode.WriteOnly, _target.PixelFormat );
                    try { System.Runtime.InteropServices.Marshal.Copy(_source.Bytes, 0, data.Scan0, _source.ByteCount); }
                    finally { _target.UnlockBits( data ); }
        }

        public static
          global::SkiaSharp.SKBitmap FromGdiBitmap(
              System.Drawing.Bitmap _bitmap
          ) {
                    global::SkiaSharp.SKBitmap result;
                    System.Drawing.Imaging.BitmapData data;
                    IntPtr pixels;
                    System.IntPtr picturePtr;
                    byte[] bmpBytes = null;
                    // Bgra8888 with unpremultiplied alpha has the same byte order in memory as
                    // GDI+ 32-bit ARGB (blue, green, red, alpha), so the pixels can be copied
                    // without conversion.
                    result = new global::SkiaSharp.SKBitmap( _bitmap.Width, _bitmap.Height, global::SkiaSharp.SKColorType.Bgra8888, global::SkiaSharp.SKAlphaType.Unpremul );
                    // Locked as 32-bit ARGB, so GDI+ delivers 4 bytes per pixel with no row
                    // padding whatever the bitmap's own format, as the byte copy expects.
                    data = _bitmap.LockBits( new System.Drawing.Rectangle( 0, 0, _bitmap.Width, _bitmap.Height ), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb );
                    try {
                              pixels = result.GetPixels( out picturePtr );
                              int bytesNeeded = result.ByteCount;
                              // The managed buffer is sized to the Skia bitmap's byte count, width
                              // times height times 4. A 20 by 10 bitmap needs 800 bytes, moved
                              // from the locked GDI+ memory into the buffer and then into the Skia
                              // pixels.
                              Array.Resize<byte>( ref bmpBytes, bytesNeeded );
                              System.Runtime.InteropServices.Marshal.Copy(data.Scan0, bmpBytes, 0, result.ByteCount);
                              System.Runtime.InteropServices.Marshal.Copy(bmpBytes, 0, pixels, result.ByteCount);
                    }
                    finally { _bitmap.UnlockBits( data ); }

                    return result;
        }
    }
}

namespace Internal {

using System ;
using LorlaRel.RENNORIX ;
using LorlaRel.RTL ;
using LorlaRel.RENNORIX.SkiaSharp ;

    internal class T_Brush
        : DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// Fill paint that Prepare and PreparePattern configure and drawing code reads. The brush
        /// owns it and frees it in doDestroy.
        /// </summary>
        public global::SkiaSharp.SKPaint SkPaint = null ;
        private LorlaRel.RENNORIX.DRAROVEL_BrushStyle FStyle = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Solid ;
        private LorlaRel.RENNORIX.DRAROVEL_Bitmap FBitmap = null ;
        private System.Drawing.Point FOrigin = new System.Drawing.Point( 0 , 0 ) ;
        /// <summary>
        /// Raised by the setters and by PreparePattern, and cleared by Prepare, which rebuilds the
        /// paint only while it is raised.
        /// </summary>
        private bool FChanged = false ;
        protected internal
          void fset_Color(
              LorlaRel.RENNORIX.DRAROVEL_Color _value
          ) {
              if ( FColor != _value ) {
                FColor = _value ;
                FChanged = true ;
              }
        }
        /// <summary>
        /// The default of white matches the paint color set in the constructor, so the field and
        /// the paint agree before the first Prepare.
        /// </summary>
        private LorlaRel.RENNORIX.DRAROVEL_Color FColor = LorlaRel.RENNORIX.DRAROVEL_Color.White ;

        protected internal
          void fset_Style(
              LorlaRel.RENNORIX.DRAROVEL_BrushStyle _value
          ) {
              if ( FStyle != _value ) {
                FStyle = _value ;
                FChanged = true ;
              }
        }

        protected internal
          void fset_Bitmap(
              LorlaRel.RENNORIX.DRAROVEL_Bitmap _value
          ) {
              if (
                ( System.Object.ReferenceEquals( FBitmap , _value ) )
                  ? ( FBitmap != null ) && ( !FBitmap.Equals( _value ) )
                  : true
              ) {
                FBitmap = _value ;
                FChanged = true ;
              }
        }

        #region IDisposable
            protected internal override
            void doDestroy(
            ) {
                    // Frees the paint, then the pattern bitmap whose shader the paint may hold.
                    Object obj = SkPaint;
                    LorlaRel.RTL.__Global.FreeObject( ref obj );
                    SkPaint = (global::SkiaSharp.SKPaint)obj;
                             obj = SkPattern;
                             LorlaRel.RTL.__Global.FreeObject( ref obj );
                             SkPattern = (global::SkiaSharp.SKBitmap)obj;
                base.doDestroy() ;
            }
        #endregion

        /// <summary>
        /// Skia copy of FBitmap, made by doBitmap; the paint's shader tiles from it.
        /// </summary>
        public global::SkiaSharp.SKBitmap SkPattern = null ;
        public T_Brush(
        ) : base() {
                         SkPaint = new global::SkiaSharp.SKPaint() ;
                         SkPaint.IsAntialias = true ;
                         SkPaint.Style = global::SkiaSharp.SKPaintStyle.Fill ;
                         SkPaint.Color = new global::SkiaSharp.SKColor( (byte)255 , (byte)255 , (byte)255 );
                         FColor = LorlaRel.RENNORIX.DRAROVEL_Color.White ;
                         FStyle = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Solid ;
                         FBitmap = null  ;
                         FOrigin = new System.Drawing.Point( 0 , 0 ) ;
                         FChanged = false ;
         }

        /// <summary>
        /// Bundles the canvas, the brush and the renderer so doBitmap can be static and reach all
        /// three through one ref argument.
        /// </summary>
        internal struct T_BrushState {
          public LorlaRel.RENNORIX.SkiaSharp.T_CanvasEncapsulation _canvas;
          public T_Brush _brush;
          public LorlaRel.RENNORIX.SkiaSharp.DRAROVEL_RendererSkiaSharp _rnd;
        }

        #region procedure doBitmap
            /// <summary>
            /// Rebuilds the paint from the brush settings in priority order. A non-empty bitmap
            /// wins over any style; otherwise Clear only marks the fill to be skipped; otherwise a
            /// patterned style uses the renderer's pattern. Solid keeps the plain color set at the
            /// start.
            /// </summary>
            internal static void doBitmap(
              ref T_BrushState _state
            ) {
              global::SkiaSharp.SKCanvas _canvas  = _state._canvas.Canvas ;
              // Both canvas flags and every paint effect are reset first, so a shader or skip left
              // by an earlier brush cannot leak into a plain fill.
              _state._canvas.skipFill = false ;
              _state._canvas.isBitmapFill = false;
              _state._brush.SkPaint.PathEffect = null;
              _state._brush.SkPaint.Shader = null; 
              _state._brush.SkPaint.ImageFilter = null;
              _state._brush.SkPaint.Color = T_SkiaUtils.ToSKColor( _state._brush.FColor ) ;

              if (!LorlaRel.RENNORIX.DRAROVEL_Bitmap.IsNilOrEmpty( _state._brush.FBitmap ) )
              {
                 // The previous pattern is disposed before a new one replaces it, so a rebuild
                 // does not keep two copies of the bitmap.
                 if ( _state._brush.SkPattern != null) {
                    (_state._brush.SkPattern as IDisposable).Dispose();
                    _state._brush.SkPattern = null;
                 }
                 // The bitmap's native object is cast with 'as' to a GDI+ bitmap, so the
                 // conversion works only when the bitmap is backed by System.Drawing.
                 _state._brush.SkPattern = T_SkiaUtils.FromGdiBitmap( _state._brush.FBitmap.NativeBitmap  as System.Drawing.Bitmap) ;
                 _state._brush.SkPaint.Shader = _state._brush.SkPattern.ToShader( global::SkiaSharp.SKShaderTileMode.Repeat, global::SkiaSharp.SKShaderTileMode.Repeat) ;
                 // With a shader the paint color's alpha still applies, so opaque white shows the
                 // tiles unfaded.
                 _state._brush.SkPaint.Color = global::SkiaSharp.SKColors.White ;
                 _state._canvas.isBitmapFill = true;
              }
              else
              if (_state._brush.FStyle == LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Clear)
                 _state._canvas.skipFill = true;
              else
              if (_state._brush.FStyle != LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Solid) {
                 // The renderer supplies the tile for this style in the brush color; it repeats in
                 // both directions like a bitmap fill.
                 global::SkiaSharp.SKImage _pattern = _state._rnd.getBrushPattern( _state._brush.FStyle, _state._brush.FColor );
                 _state._brush.SkPaint.Shader = _pattern.ToShader( global::SkiaSharp.SKShaderTileMode.Repeat, global::SkiaSharp.SKShaderTileMode.Repeat) ;
                 _state._brush.SkPaint.Color = global::SkiaSharp.SKColors.White ;
                 _state._canvas.isBitmapFill = true;
              }
            }
        #endregion procedure doBitmap

        /// <summary>
        /// Must be called after the setters and before the fill is drawn. When nothing changed,
        /// doBitmap is skipped and the canvas flags keep their earlier values, which then decide
        /// whether the origin offset is applied.
        /// </summary>
        public void Prepare(
          LorlaRel.RENNORIX.SkiaSharp.DRAROVEL_RendererSkiaSharp _renderer,
          LorlaRel.RENNORIX.SkiaSharp.T_CanvasEncapsulation _canvas ,
          LorlaRel.RENNORIX.DRAROVEL_Shape _shape
        ) {
            T_BrushState db = new T_BrushState() ;
            db._canvas = _canvas ;
            db._brush = this     ;
            db._rnd = _renderer  ;

              if ( FChanged )
                doBitmap( ref db );
             // The offset filter is rebuilt on every call because set_Origin changes FOrigin
             // without raising FChanged.
             if (db._canvas.isBitmapFill)
               SkPaint.ImageFilter = global::SkiaSharp.SKImageFilter.CreateOffset(get_Origin().X,get_Origin().Y);
             FChanged = false ;
        }

        /// <summary>
        /// Installs a caller's pattern directly, bypassing FBitmap and FStyle. FChanged is raised
        /// so the next Prepare rebuilds the paint from the brush's own settings and drops this
        /// shader.
        /// </summary>
        public void PreparePattern(
          LorlaRel.RENNORIX.SkiaSharp.T_CanvasEncapsulation _canvas,
          global::SkiaSharp.SKBitmap _pattern,
          System.Drawing.Point _origin
        ) {
            _canvas.skipFill = false;
            SkPaint.Shader = _pattern.ToShader( global::SkiaSharp.SKShaderTileMode.Repeat, global::SkiaSharp.SKShaderTileMode.Repeat ) ;
            SkPaint.ImageFilter = global::SkiaSharp.SKImageFilter.CreateOffset(_origin.X,_origin.Y);
            SkPaint.Color = global::SkiaSharp.SKColors.White ;
            _canvas.isBitmapFill = true;
            FChanged = true ;
        }

        public LorlaRel.RENNORIX.DRAROVEL_Color Color
        {
            get { return FColor ; }
            set { fset_Color( value ) ; }
        }

        public LorlaRel.RENNORIX.DRAROVEL_BrushStyle Style
        {
            get { return FStyle ; }
            set { fset_Style( value ) ; }
        }

        public LorlaRel.RENNORIX.DRAROVEL_Bitmap Bitmap
        {
            get { return FBitmap ; }
            set { fset_Bitmap( value ) ; }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public
          System.Drawing.Point get_Origin(
          ) { return FOrigin; }

        [System.Runtime.CompilerServices.SpecialName]
        public
          void set_Origin(
              System.Drawing.Point _value
          ) { FOrigin = _value ; }
    }
}

namespace Internal {

using System ;
using LorlaRel.RENNORIX ;
using LorlaRel.RTL ;
using LorlaRel.RENNORIX.SkiaSharp ;

    internal class T_Font
        : DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// Skia font whose typeface and size Prepare and PrepareChar set; the paint below is built
        /// from it.
        /// </summary>
        public global::SkiaSharp.SKFont SkFont = null ;
        /// <summary>
        /// Text paint rebuilt from SkFont on each Prepare or PrepareChar that does work, carrying
        /// the color and text size.
        /// </summary>
        public global::SkiaSharp.SKPaint SkPaint = null ;
        /// <summary>
        /// GDI+ font kept next to the Skia objects; it is recreated, with the old one disposed, on
        /// each rebuild.
        /// </summary>
        public System.Drawing.Font GdiFont = null ;
        private string FName = "Arial" ;
        private int FSize = 9 ;
        private LorlaRel.RENNORIX.DRAROVEL_FontStyle FStyle ;
        private LorlaRel.RENNORIX.DRAROVEL_Color FColor ;
        /// <summary>
        /// Raised by the setters and cleared by Prepare and PrepareChar.
        /// </summary>
        private bool FChanged = false ;
        protected internal
          void fset_Name(
              string _value
          ) {
              if ( FName != _value ) {
                FName = _value ;
                FChanged = true ;
              }
        }
        protected internal
          void fset_Size(
              int _value
          ) {
              if ( FSize != _value ) {
                FSize = _value ;
                FChanged = true ;
              }
        }

        protected internal
          void fset_Style(
              LorlaRel.RENNORIX.DRAROVEL_FontStyle _value
          ) {
              if ( FStyle != _value ) {
                FStyle = _value ;
                FChanged = true ;
              }
        }

        protected internal
          void fset_Color(
              LorlaRel.RENNORIX.DRAROVEL_Color _value
          ) {
              if ( FColor != _value ) {
                FColor = _value ;
                FChanged = true ;
              }
        }

        #region IDisposable
            protected internal override
            void doDestroy(
            ) {
                    Object obj = SkFont;
                    LorlaRel.RTL.__Global.FreeObject( ref obj );
                    SkFont = (global::SkiaSharp.SKFont)obj;
                base.doDestroy() ;
            }
        #endregion

        /// <summary>
        /// FChanged starts false, so these constructor objects (Arial at Skia size 13, white paint,
        /// GDI+ size 8) stay in use until a setter changes something and Prepare runs.
        /// </summary>
        public T_Font(
        ) : base() {
                         SkFont = new global::SkiaSharp.SKFont()        ;
                         SkFont.Typeface = global::SkiaSharp.SKTypeface.FromFamilyName("Arial");
                         SkFont.Size = 13 ; 
                         SkPaint = new global::SkiaSharp.SKPaint( SkFont ) ;
                         SkPaint.IsAntialias = true ;
                         SkPaint.Style = global::SkiaSharp.SKPaintStyle.Fill ;
                         SkPaint.Color = new global::SkiaSharp.SKColor( (byte)255 , (byte)255 , (byte)255 );
                         FName = "Arial"  ;
                         FSize = 9  ;
                         LorlaRel.RENNORIX.DRAROVEL_FontStyle style ;
                         style = new LorlaRel.RENNORIX.DRAROVEL_FontStyle();
                         FStyle = style ;
                         FChanged = false ;
                         // Size 8 is FSize 9 minus one, the same rule Prepare applies.
                         GdiFont = new System.Drawing.Font( get_Name( ), 8 ) ;
         }

        /// <summary>
        /// Does nothing unless a setter raised FChanged. Otherwise it picks the typeface from the
        /// style bits, sets the size, frees and rebuilds the paint from SkFont, and replaces the
        /// GDI+ font.
        /// </summary>
        public void Prepare(
          LorlaRel.RENNORIX.SkiaSharp.DRAROVEL_RendererSkiaSharp _renderer ,
          LorlaRel.RENNORIX.SkiaSharp.T_CanvasEncapsulation _canvas
        ) {
          if ( !FChanged ) return ;
          // Normal is the fallback; the tests below overwrite it when bit 1 (bold) or bit 2
          // (italic) is set.
          SkFont.Typeface = global::SkiaSharp.SKTypeface.FromFamilyName( get_Name() , global::SkiaSharp.SKFontStyle.Normal );
          // Both bits are tested first, so style value 3 yields BoldItalic, while 1 yields Bold
          // and 2 yields Italic.
          if ( ( ( (int)this.Style & 1) != 0 && ( (int)this.Style & 2 ) != 0 ) )
            SkFont.Typeface = global::SkiaSharp.SKTypeface.FromFamilyName( get_Name(), global::SkiaSharp.SKFontStyle.BoldItalic );
          else
          if ( ( (int)this.Style & 1) != 0 )
            SkFont.Typeface = global::SkiaSharp.SKTypeface.FromFamilyName( get_Name(), global::SkiaSharp.SKFontStyle.Bold );
          else
          if ( ( (int)this.Style & 2) != 0 )
            SkFont.Typeface = global::SkiaSharp.SKTypeface.FromFamilyName( get_Name(), global::SkiaSharp.SKFontStyle.Italic );

          SkFont.Size = Size;
          // The old paint is freed before the new one is made from the font, so the paint picks up
          // the typeface and size just chosen.
          Object obj = SkPaint;
          LorlaRel.RTL.__Global.FreeObject( ref obj );
          SkPaint = (global::SkiaSharp.SKPaint)obj;
               SkPaint = new global::SkiaSharp.SKPaint( SkFont ) ;
               SkPaint.IsAntialias = true ;
               SkPaint.Style = global::SkiaSharp.SKPaintStyle.Fill ;
               SkPaint.Color = T_SkiaUtils.ToSKColor( FColor );
               // The paint is given the text size too, so it matches SkFont.Size.
               SkPaint.TextSize = Size;
               // UTF-16 matches .NET strings, so text can be passed to the paint as it is.
               SkPaint.TextEncoding = global::SkiaSharp.SKTextEncoding.Utf16;
          if ( GdiFont != null )
            GdiFont.Dispose() ;
          // The GDI+ font is one point smaller than Size: Size 9 gives 8. A Size of 1 or less
          // gives a size of 0 or below, which the GDI+ Font constructor rejects with an exception.
          GdiFont = new System.Drawing.Font( get_Name() , Size - 1  ) ;
          FChanged = false ;
        }

        /// <summary>
        /// Like Prepare, but the typeface is the one the default font manager matches for _char in
        /// the current family and style. A different typeface forces a rebuild even when no setter
        /// ran; the same typeface returns early unless FChanged is raised.
        /// </summary>
        public void PrepareChar(
          LorlaRel.RENNORIX.SkiaSharp.DRAROVEL_RendererSkiaSharp _renderer ,
          LorlaRel.RENNORIX.SkiaSharp.T_CanvasEncapsulation _canvas,
          char _char
        ) {
          global::SkiaSharp.SKFontStyle sts = global::SkiaSharp.SKFontStyle.Normal;
          if ( ( ( (int)this.Style & 1) != 0 && ( (int)this.Style & 2 ) != 0 ) )
            sts = global::SkiaSharp.SKFontStyle.BoldItalic;
          else
          if ( ( (int)this.Style & 1) != 0 )
            sts = global::SkiaSharp.SKFontStyle.Bold;
          else
          if ( ( (int)this.Style & 2) != 0 )
            sts = global::SkiaSharp.SKFontStyle.Italic;

          // The character is passed as its UTF-16 code unit value, for example 65 for 'A'.
          global::SkiaSharp.SKTypeface no = global::SkiaSharp.SKFontManager.Default.MatchCharacter( get_Name(), sts, null, (int)_char );
          // A reference comparison, so a different typeface object always triggers a rebuild.
          if ( no != SkFont.Typeface )
            SkFont.Typeface = no;
          else if ( !FChanged ) return ;
          SkFont.Size = Size;
          Object obj = SkPaint;

          LorlaRel.RTL.__Global.FreeObject( ref obj );
          SkPaint = (global::SkiaSharp.SKPaint)obj;
               SkPaint = new global::SkiaSharp.SKPaint( SkFont ) ;
               SkPaint.IsAntialias = true ;
               SkPaint.Style = global::SkiaSharp.SKPaintStyle.Fill ;
               SkPaint.Color = T_SkiaUtils.ToSKColor( FColor );
               SkPaint.TextSize = Size;
               SkPaint.TextEncoding = global::SkiaSharp.SKTextEncoding.Utf16;
          if ( GdiFont != null )
            GdiFont.Dispose() ;
          GdiFont = new System.Drawing.Font( get_Name() , Size - 1  ) ;

          FChanged = false ;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public
          string get_Name(
          ) { return FName; }

        [System.Runtime.CompilerServices.SpecialName]
        public
          void set_Name(
              string _value
          ) { fset_Name( _value ) ; }

        public int Size
        {
            get { return FSize ; }
            set { fset_Size( value ) ; }
        }

        public LorlaRel.RENNORIX.DRAROVEL_FontStyle Style
        {
            get { return FStyle ; }
            set { fset_Style( value ) ; }
        }

        public LorlaRel.RENNORIX.DRAROVEL_Color Color
        {
            get { return FColor ; }
            set { fset_Color( value ) ; }
        }
    }
}
