/*
 * Implements the SharpDX (Direct2D/DirectWrite) side of the renderer for off-screen drawing,
 * bitmap compositing and primitive drawing on the current canvas. Temporary paints are
 * texture-backed or compatible render targets: a caller creates one, opens it with
 * ViewerBeginDrawOnTemporaryPaint, draws, closes it with ViewerEndDrawOnTemporaryPaint, then
 * flushes it onto a canvas or copies it into a DRAROVEL_Bitmap before freeing it. The bitmap
 * methods convert a DRAROVEL_Bitmap to a Direct2D bitmap, either a cached one from GetData or a
 * fresh one from ToDirectX2D that is disposed after the draw. The Canvas methods read font, pen,
 * brush and target from the shared DNLe state and build short-lived T_FontArgs, T_PenArgs or
 * T_BrushArgs holders that are freed after each call. OptimizeBitmapCache frees cached device
 * bitmaps that have gone unused for a while, under the shared wicLock.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using LorlaRel.RTL;

using SharpDX;
using SharpDX.DirectWrite;
using SharpDX.Direct3D10;
using SharpDX.Direct2D1;
using SharpDX.Mathematics.Interop;
using LorlaRel.RENNORIX.WinForms;

using RectangleF = SharpDX.RectangleF;
using BitmapRenderTarget = SharpDX.Direct2D1.BitmapRenderTarget;
using FillMode = SharpDX.Direct2D1.FillMode;

namespace LorlaRel.RENNORIX.SharpDX
{
    /// <summary> 
    /// Implementation of DRAROVEL_RendererAbstract.
    /// </summary> 
    public partial class DRAROVEL_RendererSharpDX : DRAROVEL_RendererAbstract
    {
        /// <inheritdoc/> 
        public override object ViewerCreateTemporaryPaint( int _width, int _height, object _context )
        {
            // Stays null when _context is none of the three handled kinds (a RenderTarget, a
            // DRAROVEL_Bitmap or null), so any other kind of context yields no paint.
            object res = null ;

            // With an existing render target, a compatible BitmapRenderTarget of _width by _height
            // is created, sharing that target's device so its bitmap can later be drawn back onto
            // it by ViewerFlushTemporaryPaint.
            if ( _context is RenderTarget )
            {
                res = new BitmapRenderTarget( _context as RenderTarget,
                                              global::SharpDX.Direct2D1.CompatibleRenderTargetOptions.None,
                                              new Size2F((float)_width, (float)_height)
                                            ) ;
            }
            else
            if ( _context is DRAROVEL_Bitmap )
            {
                // A nil or empty bitmap gives no paint; the bitmap itself is not read further
                // here.
                if ( DRAROVEL_Bitmap.IsNilOrEmpty( ( _context as DRAROVEL_Bitmap ) ) ) return res ;
                // BN6q, rN6N, EN6T and tN6c fill the factory, device, texture description and
                // render-target properties slots of the SharpDX constructors. EN6T is not resized
                // in this branch, so the texture takes whatever width and height EN6T last held.
                res = new RenderTarget(
                                        BN6q,
                                        new Texture2D( rN6N,
                                                       EN6T
                                                     ).AsSurface(),
                                        tN6c
                                      ) ;
            }
            else
                if ( _context == null )
                {
                    // EN6T is shared state: writing the size here also changes the size used by
                    // later texture creations in the DRAROVEL_Bitmap branch and in the bitmap
                    // overload below. For example, a call with 200 by 100 leaves EN6T at 200 by
                    // 100 for those later calls.
                    EN6T.Width = _width ;
                    EN6T.Height = _height ;

                    res = new RenderTarget(
                                            BN6q,
                                            new Texture2D( rN6N,
                                                           EN6T
                                                         ).AsSurface(),
                                            tN6c
                                          ) ;
                }

            // The caller owns the returned target and releases it through
            // ViewerFreeTemporaryPaint.
            return res ;
        }

        /// <inheritdoc/> 
        public override object ViewerCreateTemporaryPaint( DRAROVEL_Bitmap _bitmap )
        {
            global::SharpDX.Direct2D1.Bitmap tmp_bmp ;
            // Returns null for a nil or empty bitmap; otherwise returns a target that already
            // holds the bitmap and is still inside BeginDraw.
            object res = null ;

            if ( DRAROVEL_Bitmap.IsNilOrEmpty( _bitmap ) ) return res ;

            // The texture size comes from EN6T as last set, not from _bitmap, while the bitmap
            // below is drawn at its own Width by Height at the origin.
            res = new RenderTarget( BN6q,
                                    new Texture2D( rN6N,
                                                   EN6T
                                                 ).AsSurface(),
                                    tN6c
                                   ) ;

            ( res as RenderTarget ).BeginDraw() ;
            ( res as RenderTarget ).Clear( new Color4( 0, 0, 0, 0 ) ) ;

            // The conversion uses the new target, so the resulting Direct2D bitmap belongs to the
            // same device as the target that draws it.
            tmp_bmp       = Internal.T_BitmapHelper.ToDirectX2D( _bitmap, res as RenderTarget ) ;

            // The try/finally frees the converted bitmap even if DrawBitmap throws. The target is
            // left open, so drawing can continue on it and the caller must end the drawing later.
            try
            {
                ( res as RenderTarget ).DrawBitmap( tmp_bmp,
                                                    new RectangleF( 0, 0,
                                                                    _bitmap.Width,
                                                                    _bitmap.Height
                                                                  ),
                                                    1,
                                                    BitmapInterpolationMode.NearestNeighbor
                                                  ) ;
            }
            finally
            {
                // FreeObject takes a ref object, so the bitmap is moved into a local of that type
                // first.
                object obj = tmp_bmp ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            }

            return res ;
        }

        /// <inheritdoc/> 
        public override void ViewerFreeTemporaryPaint( ref object _paint )
        {
            // Anything that is not a RenderTarget is left as it is. A BitmapRenderTarget also
            // passes this test because it derives from RenderTarget.
            if ( _paint is RenderTarget )
                LorlaRel.RTL.__Global.FreeObject( ref _paint ) ;
        }

        /// <inheritdoc/> 
        public override void ViewerFreeTemporaryPaint( ref object _paint, DRAROVEL_Bitmap _bitmap )
        {
            // The pixels are copied into _bitmap before the target is freed; reversing the two
            // steps would lose the contents.
            if ( _paint is RenderTarget )
            {
                 // ToBitmap receives the same target as both of its first two arguments.
                 Internal.T_BitmapHelper.ToBitmap( _paint as RenderTarget,
                                                   _paint as RenderTarget,
                                                   _bitmap
                                                 ) ;

                LorlaRel.RTL.__Global.FreeObject( ref _paint ) ;
            }
        }

        /// <inheritdoc/> 
        public override void ViewerFlushTemporaryPaint( object _canvas, int _width, int _height,
                                                        object _paint , System.Drawing.Rectangle _rect )
        {
            // Both checks return silently, so a wrong canvas or a paint that is not a compatible
            // bitmap target draws nothing. Paints built on a texture surface fail the second test.
            if ( ! ( _canvas is RenderTarget ) )
                return;

            if ( ! ( _paint is BitmapRenderTarget ) )
                return;

            global::SharpDX.Direct2D1.Bitmap tmp_bmp ;

            // The paint's bitmap is used directly as the draw source, with no copy of its pixels.
            tmp_bmp =
                ( _paint as BitmapRenderTarget ).Bitmap ;

            // The paint is stretched into _rect with full opacity and nearest-neighbour sampling,
            // so scaling repeats pixels and does not blur them.
            try
            {
                ( _canvas as RenderTarget ).DrawBitmap( tmp_bmp,
                                                        new RectangleF( _rect.Left, _rect.Top,
                                                                        _rect.Width, _rect.Height
                                                                      ),
                                                        1, BitmapInterpolationMode.NearestNeighbor
                                                      ) ;
            }
            finally
            {
                // The Bitmap reference is freed in the finally block, so it is released whether or
                // not the draw succeeds.
                object obj = tmp_bmp ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            }
        }

        /// <inheritdoc/> 
        public override void ViewerFlushTemporaryPaint( object _canvas, int _width, int _height,
                                                        object _paint , object _fullcache,
                                                        System.Drawing.Rectangle _rect
                                                      )
        {
            // Draws the same way as the overload without _fullcache: it needs a RenderTarget
            // canvas and a BitmapRenderTarget paint, and the paint's bitmap goes into _rect at
            // full opacity.
            if ( ! ( _canvas is RenderTarget ) )
                return ;

            if ( ! ( _paint is BitmapRenderTarget ) )
                return ;

            global::SharpDX.Direct2D1.Bitmap tmp_bmp ;

            tmp_bmp =
                ( _paint as BitmapRenderTarget ).Bitmap ;

            try
            {
                ( _canvas as RenderTarget ).DrawBitmap( tmp_bmp,
                                                        new RectangleF( _rect.Left, _rect.Top,
                                                                        _rect.Width, _rect.Height
                                                                      ),
                                                        1, BitmapInterpolationMode.NearestNeighbor
                                                      ) ;
            }
            finally
            {
                object obj = tmp_bmp ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            }
        }

        /// <inheritdoc/> 
        public override void ViewerBeginDrawOnTemporaryPaint ( object _paint, DRAROVEL_Color _color)
        {
            // Opens drawing and clears to fully transparent black, so any area not painted later
            // lets the canvas show through when the paint is composed onto it.
            if ( ! ( _paint is RenderTarget ) ) return ;

            ( _paint as RenderTarget ).BeginDraw() ;
            ( _paint as RenderTarget ).Clear( new Color4( 0, 0, 0, 0 ) ) ;
        }

        /// <inheritdoc/> 
        public override void ViewerEndDrawOnTemporaryPaint ( object _paint )
        {
            // Flush runs the queued drawing commands before EndDraw closes the drawing pass that
            // ViewerBeginDrawOnTemporaryPaint opened; both need a prior BeginDraw.
            if ( ! ( _paint is RenderTarget ) ) return ;

            ( _paint as RenderTarget ).Flush() ;
            ( _paint as RenderTarget ).EndDraw() ;
        }


        /// <inheritdoc/>
        public override void ViewerStretchBitmapFast ( Object      _bitmap  ,
                                                       Object      _paint   ,
                                                       System.Drawing.Rectangle _rect
                                                     )
        {
            global::SharpDX.Direct2D1.Bitmap d2d_bmp ;
            // Each guard returns without drawing: the source must be a non-empty DRAROVEL_Bitmap
            // and the paint must be a RenderTarget.
            if ( ! ( _bitmap is DRAROVEL_Bitmap ) )
                return ;
            if ( DRAROVEL_Bitmap.IsNilOrEmpty( _bitmap as DRAROVEL_Bitmap ) )
                return ;
            if ( ! ( _paint is RenderTarget ) )
                return ;

            // GetData supplies a bitmap owned by the DRAROVEL_Bitmap cache, so it is not disposed
            // here, unlike ToDirectX2D results elsewhere.
            d2d_bmp =
              (_bitmap as DRAROVEL_Bitmap)
              .GetData( BitmapFactory,
                        (_paint as RenderTarget)
                      ) as global::SharpDX.Direct2D1.Bitmap ;

            // GetData may return no bitmap, or a non-Direct2D object that the "as" cast turns into
            // null, and then nothing is drawn.
            if ( d2d_bmp != null )
            {
                ( _paint as RenderTarget ).DrawBitmap( d2d_bmp,
                                                        new  RectangleF( _rect.Left, _rect.Top, _rect.Width, _rect.Height ),
                                                        1.0f,
                                                        BitmapInterpolationMode.NearestNeighbor
                                                     ) ;
            }
        }

        /// <inheritdoc/>
        public override void ViewerStretchBitmapFast ( Object _bitmap,
                                                       Object _paint ,
                                                       System.Drawing.Rectangle _rect,
                                                       int    _transparency)
        {
            // Same guards as the overload above, but this version builds a fresh Direct2D bitmap
            // with ToDirectX2D and disposes it afterwards.
            global::SharpDX.Direct2D1.Bitmap d2d_bmp ;
            if ( ! ( _bitmap is DRAROVEL_Bitmap ) )
                return ;
            if ( DRAROVEL_Bitmap.IsNilOrEmpty( _bitmap as DRAROVEL_Bitmap ) )
                return ;
            if ( ! ( _paint is RenderTarget ) )
                return ;

            // _transparency is a percentage of opacity: 100 gives 1.0, 50 gives 0.5 and 0 makes
            // the bitmap invisible.
            d2d_bmp = Internal.T_BitmapHelper.ToDirectX2D( _bitmap as DRAROVEL_Bitmap, _paint as RenderTarget ) ;
            try
            {
                ( _paint as RenderTarget ).DrawBitmap( d2d_bmp,
                                                        new RectangleF( _rect.Left, _rect.Top, _rect.Width, _rect.Height ),
                                                        (float)_transparency / 100.0f,
                                                        BitmapInterpolationMode.NearestNeighbor
                                                     ) ;
            }
            finally
            {
                d2d_bmp.Dispose() ;
            }
        }

        /// <inheritdoc/>
        public override void ViewerBlendBitmaps( Object _bitmap,
                                                 Object _paint ,
                                                 int    _transparency,
                                                 bool    _merge_alpha
                                               )
        {
            // Draws the whole bitmap at its own size from the target's origin, with no destination
            // rectangle, at the opacity given by _transparency.
            global::SharpDX.Direct2D1.Bitmap d2d_bmp ;
            if ( ! ( _bitmap is DRAROVEL_Bitmap ) )
                return ;
            if ( DRAROVEL_Bitmap.IsNilOrEmpty( _bitmap as DRAROVEL_Bitmap ) )
                return ;
            if ( ! ( _paint is RenderTarget ) )
                return ;

            // The converted bitmap belongs to this call and is disposed in the finally block.
            d2d_bmp = Internal.T_BitmapHelper.ToDirectX2D( _bitmap as DRAROVEL_Bitmap, _paint as RenderTarget ) ;
            try
            {
                ( _paint as RenderTarget ).DrawBitmap( d2d_bmp,
                                                        (float)_transparency / 100.0f,
                                                        BitmapInterpolationMode.NearestNeighbor
                                                     ) ;
            }
            finally
            {
                d2d_bmp.Dispose() ;
            }
        }

        /// <inheritdoc/>
        public override void ViewerBlendLabelBitmaps( Object _bitmap,
                                                      Object _paint,
                                                      bool    _merge_alpha
                                                    )
        {
            // Label blending is a full-opacity blend: 100 percent becomes an opacity of 1.0 in
            // ViewerBlendBitmaps.
            ViewerBlendBitmaps( _bitmap,
                                _paint,
                                100,
                                _merge_alpha
                               ) ;
        }

        /// <inheritdoc/> 
        override public Object ViewerCreateFullCache ( Int32   _width,
                                                       Int32   _height,
                                                       Object _paint,
                                                       Object _addObj
                                                     )
        {
            Object res = default(Object) ;

            // Returns null when _paint is not a render target; otherwise returns a new
            // DRAROVEL_Bitmap snapshot of it.
            if ( ! ( _paint is RenderTarget ) )
                return res ;

            // The cache is sized by _width and _height as passed, and BitmapFactory is handed to
            // the bitmap's constructor.
            res = new DRAROVEL_Bitmap( _width, _height, BitmapFactory ) ;
            // The current contents of the paint are copied into the new cache bitmap, so it
            // captures what has been drawn so far.
            Internal.T_BitmapHelper.ToBitmap( _paint       as RenderTarget,
                                              _paint       as RenderTarget,
                                              res as DRAROVEL_Bitmap
                                            ) ;

            return res ;
        }

        /// <inheritdoc/> 
        override public void ViewerFlushToFullCache ( ref Object      _paint   ,
                                                          DRAROVEL_Bitmap _fullcache
                                                    )
        {
            // Unlike ViewerCreateFullCache, this refreshes an existing cache in place and does
            // nothing for an empty one.
            if ( ! ( _paint is RenderTarget ) )
                return ;

            if ( DRAROVEL_Bitmap.IsNilOrEmpty( _fullcache ) )
                return ;

            // _paint is not freed here, even though it is passed by ref; the caller still owns it.
            Internal.T_BitmapHelper.ToBitmap( _paint       as RenderTarget,
                                              _paint       as RenderTarget,
                                              _fullcache as DRAROVEL_Bitmap
                                            ) ;
        }

        /// <inheritdoc/>
        public override void ViewerDrawProgressBitmapEx( Object         _bitmap,
                                                         Object        _paint ,
                                                         System.Drawing.Rectangle _rect
                                                       )
        {
            // Draws the progress bitmap stretched into _rect at full opacity, using a per-call
            // converted bitmap.
            global::SharpDX.Direct2D1.Bitmap d2d_bmp ;
            if ( ! ( _bitmap is DRAROVEL_Bitmap ) )
                return ;
            if ( DRAROVEL_Bitmap.IsNilOrEmpty( _bitmap as DRAROVEL_Bitmap ) )
                return ;
            if ( ! ( _paint is RenderTarget ) )
                return ;

            // The converted bitmap is disposed in the finally block, so each call pays for a fresh
            // conversion.
            d2d_bmp = Internal.T_BitmapHelper.ToDirectX2D( _bitmap as DRAROVEL_Bitmap, _paint as RenderTarget ) ;
            try
            {
                ( _paint as RenderTarget ).DrawBitmap( d2d_bmp,
                                                        new RectangleF( _rect.Left, _rect.Top, _rect.Width, _rect.Height ),
                                                    1.0f,
                                                    BitmapInterpolationMode.NearestNeighbor
                                                    ) ;
            }
            finally
            {
                d2d_bmp.Dispose() ;
            }
        }

        /// <inheritdoc/> 
        public override void ViewerDrawCacheEx ( Object        _cache ,
                                                  Object        _paint ,
                                                  System.Drawing.Rectangle _rect
                                                )
        {
            // Draws the cache into _rect at full opacity from the bitmap that GetData returns, so
            // no per-call conversion is needed.
            global::SharpDX.Direct2D1.Bitmap tmp_bmp ;
            if ( ! ( _cache is DRAROVEL_Bitmap ) )
                return ;
            if ( DRAROVEL_Bitmap.IsNilOrEmpty( _cache as DRAROVEL_Bitmap ) )
                return ;
            if ( ! ( _paint is RenderTarget ) )
                return ;

            // Uses the cached device bitmap, owned by the DRAROVEL_Bitmap, so it is not disposed here.
            tmp_bmp =
              (_cache as DRAROVEL_Bitmap)
              .GetData( BitmapFactory,
                        (_paint as RenderTarget)
                      ) as global::SharpDX.Direct2D1.Bitmap ;

            // Skips the draw when GetData gives no Direct2D bitmap.
            if ( tmp_bmp != null )
            {
                ( _paint as RenderTarget ).DrawBitmap( tmp_bmp,
                                                        new RectangleF( _rect.Left, _rect.Top, _rect.Width, _rect.Height ),
                                                        1.0f,
                                                        BitmapInterpolationMode.NearestNeighbor
                                                      ) ;
            }
        }

        /// <inheritdoc/> 
        public override void ViewerDrawCacheEx ( Object        _cache,
                                                  Object        _paint,
                                                  System.Drawing.Rectangle _rect,
                                                  int _transparency
                                              )
        {
            // Because a transparency is applied, this overload converts with ToDirectX2D and does
            // not use the cached GetData bitmap.
            global::SharpDX.Direct2D1.Bitmap tmp_bmp ;
            if ( ! ( _cache is DRAROVEL_Bitmap ) )
                return ;
            if ( DRAROVEL_Bitmap.IsNilOrEmpty( _cache as DRAROVEL_Bitmap ) )
                return ;
            if ( ! ( _paint is RenderTarget ) )
                return ;

            // Opacity follows the same percentage rule: for example, 25 gives 0.25.
            tmp_bmp = Internal.T_BitmapHelper.ToDirectX2D( _cache as DRAROVEL_Bitmap, _paint as RenderTarget ) ;
            try
            {
                ( _paint as RenderTarget ).DrawBitmap( tmp_bmp,
                                                        new RectangleF( _rect.Left, _rect.Top, _rect.Width, _rect.Height ),
                                                        (float)_transparency / 100.0f,
                                                        BitmapInterpolationMode.NearestNeighbor
                                                     ) ;
            }
            finally
            {
                tmp_bmp.Dispose() ;
            }
        }

        /// <inheritdoc/> 
        override public string FriendlyName(       )
        {
            // Returns the same constant name on every call.
            string res  = "SharpDX" ;
            return res ;
        }

        /// <inheritdoc/> 
        override public void OptimizeBitmapCache()
        {
            // The whole walk runs under wicLock, so no other holder of the lock can change the
            // list or the bitmaps while entries are freed.
            __Global.wicLock.Enter() ;
            try
            {
                // Walks the singly linked list that starts at __Global.oCache.tmpBitmap and
                // follows nextBitmap to the end.
                DRAROVEL_BitmapSharpDX cur = __Global.oCache.tmpBitmap ;

                while ( cur != null )
                {
                    // A device bitmap is freed once its ticks value is more than 5000 below the
                    // current tick count. For example, with the count at 20000 the threshold is
                    // 15000: ticks 14000 is freed and ticks 16000 is kept.
                    if (
                         ( cur.d2dbitmap != null ) &&
                         ( cur.ticks < (long)( LorlaRel.RTL.__Global.GetTickCount() - 5000u ) )
                       )
                    {
                        // The field is copied into an object local because FreeObject needs a ref
                        // object.
                        object obj = cur.d2dbitmap ;
                        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                        // The field is given back whatever FreeObject left in the local, and
                        // imgSource is cleared with it, so that the entry keeps no freed bitmap or
                        // stale image source.
                        cur.d2dbitmap = (global::SharpDX.Direct2D1.Bitmap)obj ;
                        cur.imgSource = null;
                    }

                    // The next link is read after any freeing; only the bitmap is released, and
                    // the list entry itself stays in the list.
                    cur = cur.nextBitmap;
                }
            }
            finally
            {
                // Leaving the lock in finally keeps it from staying held if freeing throws.
                __Global.wicLock.Leave() ;
            }
        }

        /// <inheritdoc/>
        override public Object CanvasNative()
        {
            // Returns the current Direct2D target from the shared canvas state as a plain object.
            Object res = DNLe.Target ;
            return res ;
        }

        /// <inheritdoc/>
        override public void CanvasFontMetrics ( ref char   _break_char,
                                                  ref int    _height    ,
                                                  ref int    _ascent    ,
                                                  ref bool   _true_type
                                               )
        {
            // A zero font size returns zero metrics, ' ' as the break character and false for true
            // type, without creating any DirectWrite objects.
            if ( DNLe.Font.Size == 0 )
            {
                _break_char = ' ' ;
                _height     =  0  ;
                _ascent     =  0  ;
                _true_type  = false ;
                return ;
            }

            global::SharpDX.DirectWrite.TextFormat      Format  ;
            global::SharpDX.DirectWrite.TextLayout      Layout  ;
            // Font size is in points and becomes pixels through PPI / 72. For example, 12 pt at a
            // PPI of 96 gives 12 * 96 / 72 = 16.
            Internal.T_FontArgs t_args = new Internal.T_FontArgs(
                                                    DNLe.Target,
                                                    bN61 as Internal.T_ExceptionSync,
                                                    DNLe.Font.Color,
                                                    DRAROVEL_BrushStyle.Solid,
                                                    null, // bitmap
                                                    DNLe.Font.Name,
                                                    (float)(DNLe.Font.Size * PPI / 72.0),
                                                    DNLe.Font.Style,
                                                    PPI
                                                   ) ;

            // One TextFormat serves both measurements below and is disposed after them.
            Format = getFormat( t_args ) ;

            _break_char = ' ';
            // The ascent is taken as the laid-out height of a single "Y" inside a box of 10 times
            // sTextScaling on each side.
            Layout = getLayout( new string( new char[1] { 'Y' } ),
                                Format,
                                10 * t_args.sTextScaling, 10 * t_args.sTextScaling 
                              ) ;
            // Convert.ToInt32 rounds the float to the nearest integer (ties to even), so a height
            // of 14.6 gives 15.
            _ascent = System.Convert.ToInt32( Layout.Metrics.Height ) ;
            Layout.Dispose() ;

            // "Yy" adds a descender to the capital, so its layout height serves as the full line
            // height.
            Layout = getLayout( "Yy", Format, 10 * t_args.sTextScaling, 10 * t_args.sTextScaling) ;
            _height = System.Convert.ToInt32( Layout.Metrics.Height ) ;
            Layout.Dispose() ;
            Format.Dispose() ;

            // Every non-zero size reports true type, whatever the font.
            _true_type = true ;

            // Format and Layout are disposed above, as in CanvasTextExtent.
            object obj = t_args ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        }

        /// <inheritdoc/>
        override public float CanvasTextBaseline( String _text )
        {
            // Returns -1 for any text; _text is not examined.
            float res = -1 ;
            return res ;
        }

        /// <inheritdoc/>
        override public System.Drawing.Point
                                    CanvasTextExtent( String _text )
        {
            global::SharpDX.DirectWrite.TextFormat      Format   ;
            global::SharpDX.DirectWrite.TextLayout      Layout   ;
            global::SharpDX.DirectWrite.TextMetrics     Metrics  ;
            Internal.T_FontArgs t_args ;
            System.Drawing.Point res;

            // A zero font size yields a 0,0 extent and skips building any DirectWrite objects.
            if ( DNLe.Font.Size == 0 )
            {
                res = LorlaRel.RTL.__Global.Point( 0, 0 );
                return res ;
            }

            // Built the same way as in CanvasFontMetrics, with the point-to-pixel size conversion
            // through PPI / 72.
            t_args = new Internal.T_FontArgs( DNLe.Target,
                                        bN61 as Internal.T_ExceptionSync,
                                       DNLe.Font.Color,
                                       DRAROVEL_BrushStyle.Solid,
                                               null ,// bitmap
                                       DNLe.Font.Name,
                                       (float)( DNLe.Font.Size * PPI / 72.0 ),
                                       DNLe.Font.Style,
                                       PPI
                                     ) ;

            Format = getFormat( t_args ) ;
            // The layout box is _text.Length times sTextScaling on each side, so the measured
            // width depends on that bound.
            Layout = getLayout( _text, Format, _text.Length * t_args.sTextScaling, _text.Length * t_args.sTextScaling ) ;

            // Underline and strikethrough are applied to the whole text before measuring, so the
            // metrics take the decorated layout.
            if ( ( ( DNLe.Font.Style & DRAROVEL_FontStyle.Underline ) != 0 ) )
                Layout.SetUnderline( true, new TextRange( 0, _text.Length ) ) ;

            if ( ( ( DNLe.Font.Style & DRAROVEL_FontStyle.StrikeOut ) != 0 ) )
                Layout.SetStrikethrough( true, new TextRange( 0, _text.Length ) ) ;

            Metrics = Layout.Metrics ;
            // One pixel is added to the width, trailing spaces included, before rounding. For
            // example, a width of 42.4 becomes 43.4 and then 43; the height is only rounded.
            res = new System.Drawing.Point(
                System.Convert.ToInt32( Metrics.WidthIncludingTrailingWhitespace +1 ),
                System.Convert.ToInt32( Layout.Metrics.Height )
            );

            // Layout and Format are disposed before t_args is freed, and nothing outside this
            // method holds them.
            Layout.Dispose() ;
            Format.Dispose() ;
            object obj = t_args ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;

            return res ;
        }

        /// <inheritdoc/>
        override public void CanvasDrawText( System.Drawing.Rectangle _rect, String _text )
        {
            global::SharpDX.DirectWrite.TextFormat      Format ;
            global::SharpDX.DirectWrite.TextLayout      Layout ;
            Internal.T_FontArgs t_args ;

            // Draws nothing for a zero font size.
            if ( DNLe.Font.Size == 0 )
                return ;

            // t_args supplies the solid brush in the font color that DrawTextLayout uses below.
            t_args = new Internal.T_FontArgs(
                                       DNLe.Target,
                                       bN61 as Internal.T_ExceptionSync,
                                       DNLe.Font.Color,
                                       DRAROVEL_BrushStyle.Solid,
                                       null, // bitmap
                                       DNLe.Font.Name,
                                       (float)( DNLe.Font.Size * PPI / 72.0 ),
                                       DNLe.Font.Style,
                                       PPI
                                     ) ;

            Format = getFormat( t_args ) ;
            // The layout is bounded by _rect's width and height, and its top-left corner is placed
            // at _rect.X, _rect.Y.
            Layout = getLayout( _text, Format, _rect.Width, _rect.Height ) ;

            if ( ( ( DNLe.Font.Style & DRAROVEL_FontStyle.Underline ) != 0 ) )
                Layout.SetUnderline( true, new TextRange( 0, _text.Length ) ) ;

            if ( ( ( DNLe.Font.Style & DRAROVEL_FontStyle.StrikeOut ) != 0 ) )
                Layout.SetStrikethrough( true, new TextRange( 0, _text.Length ) ) ;

            // NoSnap leaves glyph positions at their fractional pixel places.
            DNLe.Target.DrawTextLayout( new Vector2( _rect.X, _rect.Y ),
                                         Layout,
                                         t_args._brush,
                                         DrawTextOptions.NoSnap
                                       );

            // All three per-call objects are released after the draw, in this order.
            Layout.Dispose() ;
            Format.Dispose() ;
            object obj = t_args ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        }

        /// <inheritdoc/>
        override public void CanvasDrawLine( Int32 _x1, Int32 _y1, Int32 _x2, Int32 _y2 )
        {
            Internal.T_PenArgs t_args ;

            // The pen holder turns DNLe.Pen into a brush, a width and a stroke style for this one
            // line.
            t_args = new Internal.T_PenArgs( DNLe.Target,
                                    bN61 as Internal.T_ExceptionSync,
                                        DNLe.Pen
                                      ) ;

            // Integer end points become float vectors, so the line runs between pixel corners as
            // given, with no half-pixel offset.
            DNLe.Target.DrawLine( new Vector2( _x1,
                                               _y1
                                             ),
                                  new Vector2( _x2 ,
                                               _y2
                                             ),
                                  t_args._brush  ,
                                  t_args.tWidth_ ,
                                  t_args.tStrokeStyle_
                                );

            // The pen holder is freed right after the single draw.
            object obj = t_args ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        }

        /// <inheritdoc/>
        override public void CanvasDrawPolyLine( PointF[] _points )
        {
            // The whole array is drawn as one part. A null array gives a single part of 0 points.
            CanvasDrawPolyLine( _points, new int[] { _points?.Length ?? 0} ) ;
        }

        /// <inheritdoc/>
        override public void CanvasDrawPolyLine( System.Drawing.Point[] _points )
        {
            CanvasDrawPolyLine( _points, new int[] { _points?.Length ?? 0} ) ;
        }

        /// <inheritdoc/>
        override public void CanvasDrawPolyLine( PointF[] _points, int _count )
        {
            // Draws the first _count points as one part.
            CanvasDrawPolyLine( _points, new int[]{_count} ) ;
        }

        /// <inheritdoc/>
        override public void CanvasDrawPolyLine( System.Drawing.Point[] _points, int _count )
        {
            CanvasDrawPolyLine( _points, new int[]{_count} ) ;
        }


        /// <inheritdoc/>
        override public void CanvasDrawPolyLine( System.Drawing.Point[] _points, int[] _parts )
        {
            MultiPart t_args ;
            RawVector2[] ptsTmp ;
            PathGeometry path ;
            Internal.T_PenArgs b_pen ;
            int parts_start, parts_end, parts_count ;


            // t_args carries _parts into MultiPart_loop, which updates it for each part;
            // t_args.idx is then used as the index of that part's first point.
            t_args = new MultiPart() ;
            t_args._parts = _parts ;
            ptsTmp = null ;
            // The path is created from BN6q and filled through a sink that must be closed before
            // the path can be drawn.
            path = new PathGeometry(BN6q);
            GeometrySink sink = path.Open();

            try
            {
                // Every segment uses round joins, and the fill mode is set to Winding; the figures
                // are stroked and never filled below.
                sink.SetSegmentFlags( PathSegment.ForceRoundLineJoin ) ;
                sink.SetFillMode( FillMode.Winding ) ;


                // If _parts is null the comparison with a null length is false, so no figures are
                // added and an empty path is drawn.
                for ( t_args.i = 0 ; t_args.i <= t_args._parts?.Length-1 ; t_args.i++ )
                {
                    // The buffer is first sized to the full part count, then trimmed once the
                    // duplicate points have been dropped.
                    System.Array.Resize<RawVector2>( ref ptsTmp, _parts[t_args.i] ) ;
                    parts_count = 0 ;

                    MultiPart_loop( ref t_args ) ;
                    // Points idx+1 through idx+count-1 become line targets after the start point
                    // idx. For example, with idx 0 and count 4, points 1 to 3 are considered.
                    for ( parts_end = t_args.idx + _parts[t_args.i] - 1 + 1,
                              parts_start = t_args.idx + 1   ;
                              parts_start < parts_end     ;
                              parts_start++
                        )
                    {
                        // A point equal to the point just before it in the input is skipped. For
                        // example, (0,0),(0,0),(5,0),(5,5) keeps (5,0) and (5,5).
                        if (
                             ( _points[parts_start].X == _points[parts_start-1].X ) &&
                             ( _points[parts_start].Y == _points[parts_start-1].Y )
                           )
                            continue ;

                        ptsTmp[parts_count] = new Vector2(_points[parts_start].X,
                                                          _points[parts_start].Y
                                                         );
                        parts_count += 1 ;
                    }

                    // A part with one point, or whose points all repeat the start point, adds no
                    // figure.
                    if ( parts_count < 1 ) continue ;

                    // AddLines takes the whole array, so it is trimmed to the points actually
                    // kept.
                    System.Array.Resize<RawVector2>( ref ptsTmp, parts_count ) ;

                    // Each part becomes its own open figure, so no segment joins the end of one
                    // part to the start of the next.
                    sink.BeginFigure( new Vector2( _points[t_args.idx].X,
                                                    _points[t_args.idx].Y
                    ),
                        FigureBegin.Filled
                    ) ;
                    sink.AddLines( ptsTmp );
                    sink.EndFigure( FigureEnd.Open );
                }

                // Closing the sink ends the geometry before it is drawn; the finally block then
                // disposes the sink even if building fails.
                sink.Close();
            }
            finally
            {
                (sink as IDisposable)?.Dispose();
            }

            // The pen is built after the geometry, so a failure while building the path creates no
            // pen holder.
            b_pen = new Internal.T_PenArgs( DNLe.Target,
                                   bN61 as Internal.T_ExceptionSync,
                                   DNLe.Pen
                                 ) ;

            // The whole multi-part path is stroked in one call with the current pen's brush, width
            // and stroke style.
            DNLe.Target.DrawGeometry( path        ,
                                      b_pen._brush,
                                      b_pen.tWidth_,
                                      b_pen.tStrokeStyle_
                                     ) ;
            object obj = b_pen ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;

            // The path is disposed after the pen holder is freed.
            path.Dispose() ;
        }


        /// <inheritdoc/>
        override public void CanvasDrawPolyLine( PointF[] _points, int[] _parts )
        {
            MultiPartF t_args ;
            RawVector2[] ptsTmp ;
            PathGeometry path ;
            Internal.T_PenArgs b_pen ;
            int parts_start, parts_end, parts_count ;

            // Same algorithm as the Point[] overload, with MultiPartF and MultiPartF_loop stepping
            // through the float points.
            t_args = new MultiPartF() ;
            t_args._parts = _parts ;
            ptsTmp = null ;
            path = new PathGeometry( BN6q ) ;
            GeometrySink sink = path.Open();

            try
            {
                sink.SetSegmentFlags( PathSegment.ForceRoundLineJoin ) ;
                sink.SetFillMode( FillMode.Winding ) ;


                // A null _parts again means no iterations and an empty path.
                for ( t_args.i = 0 ; t_args.i <= t_args._parts?.Length-1 ; t_args.i++ )
                {
                    System.Array.Resize<RawVector2>( ref ptsTmp, _parts[t_args.i] ) ;
                    parts_count = 0 ;

                    MultiPartF_loop( ref t_args ) ;
                    // The part runs from t_args.idx for _parts[i] points, and each point that
                    // repeats its input predecessor is dropped.
                    for ( parts_end = t_args.idx + _parts[t_args.i] - 1 + 1,
                              parts_start = t_args.idx + 1   ;
                              parts_start < parts_end     ;
                              parts_start++
                        )
                    {
                        if (
                             ( _points[parts_start].X == _points[parts_start-1].X ) &&
                             ( _points[parts_start].Y == _points[parts_start-1].Y )
                           )
                            continue ;

                        ptsTmp[parts_count] = new Vector2(_points[parts_start].X,
                                                          _points[parts_start].Y
                                                         );
                        parts_count += 1 ;
                    }

                    // Parts that leave no line targets are skipped, so BeginFigure is never called
                    // without any lines.
                    if ( parts_count < 1 ) continue ;

                    System.Array.Resize<RawVector2>( ref ptsTmp, parts_count ) ;

                    sink.BeginFigure( new Vector2( _points[t_args.idx].X,
                                             _points[t_args.idx].Y
                                            ),
                                       FigureBegin.Filled
                                     ) ;
                    sink.AddLines( ptsTmp ) ;
                    sink.EndFigure( FigureEnd.Open ) ;
                }

                // The sink must be closed before DrawGeometry uses the path.
                sink.Close();
            }
            finally
            {
                (sink as IDisposable)?.Dispose();
            }

            b_pen = new Internal.T_PenArgs( DNLe.Target,
                                 bN61 as Internal.T_ExceptionSync,
                                 DNLe.Pen
                               ) ;

            // The path is stroked once with the pen's settings and then released together with the
            // pen holder.
            DNLe.Target.DrawGeometry( path        ,
                                      b_pen._brush,
                                      b_pen.tWidth_,
                                      b_pen.tStrokeStyle_
                                    ) ;
            object obj = b_pen ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            path.Dispose() ;
        }

        /// <inheritdoc/>
        override public void CanvasDrawRectangle( System.Drawing.Rectangle _rect )
        {
            // The integer rectangle becomes a float one with the same origin and size.
            RectangleF r = new RectangleF( _rect.X,
                                           _rect.Y,
                                           _rect.Width,
                                           _rect.Height
                                         ) ;

            Internal.T_BrushArgs b_brush ;
            Internal.T_PenArgs b_pen ;
            object obj ;

            // The fill is drawn first and the outline after it, so the outline sits on top of the
            // fill edge. A Clear brush skips the fill.
            if ( DNLe.Brush.Style != DRAROVEL_BrushStyle.Clear )
            {
                b_brush = new Internal.T_BrushArgs( DNLe.Target,
                                         bN61 as Internal.T_ExceptionSync,
                                         DNLe.Brush
                                       ) ;

                DNLe.Target.FillRectangle( r, b_brush._brush ) ;

                obj = b_brush ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            }

            // The outline needs both a non-Clear pen style and a non-zero width; either one alone
            // suppresses it.
            if (
                 ( DNLe.Pen.Style != DRAROVEL_PenStyle.Clear ) &&
                 ( DNLe.Pen.Width != 0 )
               )
            {
                // This pen is built from DNLe.Pen's color, width and style only, with fixed square
                // caps, miter joins and an empty dash array, so the corners come out sharp.
                b_pen = new Internal.T_PenArgs( DNLe.Target,
                                       bN61 as Internal.T_ExceptionSync,
                                       DNLe.Pen.Color,
                                       DRAROVEL_BrushStyle.Solid,
                                       null,
                                       DRAROVEL_LineCap.Square,
                                       DRAROVEL_LineJoin.Miter,
                                       new float[] { },
                                       DNLe.Pen.Width,
                                       DNLe.Pen.Style,
                                       PPI
                                     ) ;

                // The same rectangle r is used for both fill and outline, so the stroke is centred
                // on the fill's edge.
                DNLe.Target.DrawRectangle( r                ,
                                           b_pen._brush,
                                           b_pen.tWidth_,
                                           b_pen.tStrokeStyle_
                                          ) ;

                obj = b_pen ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            }
        }

        /// <inheritdoc/>
        override public void CanvasDrawEllipse( Int32 _x     , Int32 _y,
                                                 Int32 _width , Int32 _height
                                               )
        {
            // Box coordinates become a centre and two radii. For example, x 10 and width 21 give a
            // centre x of 20.5 and a radius of 10.5; halving in double keeps odd sizes exact.
            Ellipse e = new Ellipse( new Vector2( (float)(_x + _width  / 2.0),
                                                  (float)(_y + _height / 2.0)
                                                ),
                                     (float)(_width  / 2.0),
                                     (float)(_height / 2.0)
                                   ) ;
            Internal.T_BrushArgs b_brush ;
            Internal.T_PenArgs b_pen ;
            object obj ;

            // As with rectangles, a non-Clear brush fills first and the pen then strokes over the
            // fill.
            if ( DNLe.Brush.Style != DRAROVEL_BrushStyle.Clear )
            {
                b_brush = new Internal.T_BrushArgs( DNLe.Target,
                                         bN61 as Internal.T_ExceptionSync,
                                         DNLe.Brush
                                       ) ;

                DNLe.Target.FillEllipse( e, b_brush._brush ) ;

                obj = b_brush ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            }

            // A Clear pen or a zero width leaves the ellipse unoutlined.
            if (
                 ( DNLe.Pen.Style != DRAROVEL_PenStyle.Clear ) &&
                 ( DNLe.Pen.Width != 0 )
               )
            {
                b_pen = new Internal.T_PenArgs( DNLe.Target,
                                       bN61 as Internal.T_ExceptionSync,
                                       DNLe.Pen
                                     ) ;
                // Unlike CanvasDrawRectangle, the pen here comes straight from DNLe.Pen, so its
                // own caps and joins apply.
                DNLe.Target.DrawEllipse( e              ,
                                         b_pen._brush   ,
                                         b_pen.tWidth_  ,
                                         b_pen.tStrokeStyle_
                                       );

                obj = b_pen ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            }
        }
    }
}
