/*
 * Wraps a SkiaSharp canvas with its backing surface, the current pen, brush and font, and flags
 * that decide whether strokes and fills are drawn. A constructor picks the target: a new raster
 * surface of a given size, a surface from an OpenGL connection, a surface seeded with a bitmap's
 * image, or a canvas the caller supplies. Each constructor that finishes calls initDefaults.
 * Drawing methods pass geometry to the canvas with the paint held by the Skia pen, brush or font
 * wrapper, or clip to the shape and cover the clip when bitmap stroke or fill is set. Flush turns
 * what was drawn into Image or writes it back into the source bitmap, and doDestroy frees what
 * this object owns.
 */
namespace LorlaRel.RENNORIX.SkiaSharp
{
  /// <summary>
  ///   For internal usage.
  /// </summary>
  public class T_CanvasEncapsulation : LorlaRel.RTL.DRAROVEL_ObjectDisposable
  {
    /// <summary>
    ///   For internal usage.
    /// </summary>
    #pragma warning disable 1591
    public DRAROVEL_OpenGLConnection
                       OpenGL ;
    /// <summary>
    /// Backing surface from the sized and bitmap constructors; it stays null when a caller's canvas
    /// is wrapped, so Flush(false) then does nothing.
    /// </summary>
    public global::SkiaSharp.SKSurface
                       Surface ;
    /// <summary>
    /// Holds the bitmap's data after the bitmap constructor, and after Flush(false) either a fresh
    /// read from GISBitmap or a snapshot this object owns.
    /// </summary>
    public global::SkiaSharp.SKImage
                       Image ;
    /// <summary>
    /// Source bitmap from the bitmap constructor; while set, Flush(false) writes snapshots back
    /// into it.
    /// </summary>
    public global::LorlaRel.RENNORIX.DRAROVEL_Bitmap
                       GISBitmap ;
    /// <summary>
    /// Target of every draw call, taken from the surface, from the OpenGL connection or from the
    /// caller.
    /// </summary>
    public global::SkiaSharp.SKCanvas  Canvas      ;
    public global::LorlaRel.RENNORIX.DRAROVEL_Pen       Pen         ;
    public global::LorlaRel.RENNORIX.DRAROVEL_Brush     Brush       ;
    public global::LorlaRel.RENNORIX.DRAROVEL_Font      Font        ;

    /// <summary>
    /// Typed as object and cast to the Internal wrapper types at each use; all three are created in
    /// initDefaults.
    /// </summary>
    public object                      SkiaPen     ;
    public object                      SkiaBrush   ;
    public object                      SkiaFont    ;

    /// <summary>
    /// initDefaults sets this to 100, and sets usePen and useBrush to true.
    /// </summary>
    public int                         transparency;
    public bool                        usePen      ;
    public bool                        useBrush    ;
    /// <summary>
    /// When set, the SKPoint DrawLine, DrawRect, DrawOval and DrawPath return without drawing.
    /// </summary>
    public bool                        skipStroke  ;
    /// <summary>
    /// When set, FillRect, FillOval and FillPath return without drawing.
    /// </summary>
    public bool                        skipFill    ;
    /// <summary>
    /// Makes DrawPath paint the pen's BitmapPaint inside the stroke outline instead of stroking
    /// directly.
    /// </summary>
    public bool                        isBitmapStroke ;
    /// <summary>
    /// Makes FillRect and FillPath clip to the shape and cover the clip with the brush paint.
    /// </summary>
    public bool                        isBitmapFill;
    #pragma warning restore 1591

    /// <summary>
    /// Becomes true only when Flush(false) stores its own snapshot in Image; until then Image may
    /// belong to the bitmap and is not freed here.
    /// </summary>
    internal bool                      ownsImage   ;
    /// <summary>
    /// True for the sized and bitmap constructors, false when a caller's canvas is wrapped.
    /// </summary>
    internal bool                      ownsSurface ;

    #region internal

      /// <inheritdoc/>
      protected internal override void doDestroy()
      {
        // Pen, brush and font objects are released unconditionally; the surface and image only
        // when the ownership flags mark them as made by this object.
        LorlaRel.RTL.__Global.FreeObject( ref SkiaFont )      ; // Dispose implicitly
        LorlaRel.RTL.__Global.FreeObject( ref SkiaBrush )     ; // Dispose implicitly
        LorlaRel.RTL.__Global.FreeObject( ref SkiaPen )       ; // Dispose implicitly
        LorlaRel.RTL.__Global.FreeObject( ref Font )          ; // Dispose implicitly
        LorlaRel.RTL.__Global.FreeObject( ref Brush )         ; // Dispose implicitly
        LorlaRel.RTL.__Global.FreeObject( ref Pen )           ; // Dispose implicitly
        if( ownsSurface ) LorlaRel.RTL.__Global.FreeObject( ref Surface )        ; // Dispose explicitly
        if( ownsImage ) LorlaRel.RTL.__Global.FreeObject( ref Image )          ; // Dispose explicitly
        base.doDestroy();
      }

      /// <summary>
      ///   Create default drawing objects.
      /// </summary>
      internal void initDefaults()
      {
        // Each call replaces pen, brush and font with fresh defaults, both the RENNORIX objects
        // and their Skia wrappers.
        Pen          = new global::LorlaRel.RENNORIX.DRAROVEL_Pen();
        Brush        = new global::LorlaRel.RENNORIX.DRAROVEL_Brush();
        Font         = new global::LorlaRel.RENNORIX.DRAROVEL_Font();

        SkiaPen      = new Internal.T_SkiaPen() ;
        SkiaBrush    = new Internal.T_SkiaBrush() ;
        SkiaFont     = new Internal.T_SkiaFont() ;

        transparency = 100 ;
        usePen       = true ;
        useBrush     = true ;
      }
    #endregion

    #region .ctor

      /// <summary>
      ///   Initialize <see cref="T_CanvasEncapsulation"/> as renderer.
      /// <param name="_width">canvas width</param>
      /// <param name="_height">canvas height</param>
      /// <param name="_openGL">OpenGL connection</param>
      /// </summary>
      public T_CanvasEncapsulation(
          int                               _width  ,
          int                               _height ,
          object                            _openGL
        )
      {
        // No source bitmap, so the first Flush(false) takes the else branch and stores an owned
        // snapshot.
        Image = null;
        GISBitmap = null;
        // A non-null _openGL that is not a DRAROVEL_OpenGLConnection makes the constructor return
        // before Surface, Canvas and the defaults are set.
        if (_openGL != null && !(_openGL is DRAROVEL_OpenGLConnection))
          return;
        OpenGL = _openGL as DRAROVEL_OpenGLConnection;
        // With a connection, the connection fills Surface and Canvas through the ref arguments;
        // otherwise a raster surface is made here.
        if (_openGL != null)
          OpenGL.CreateRendererCanvas(_width, _height, ref Surface, ref Canvas);
        else
        {
          // 32-bit BGRA pixels with unpremultiplied alpha, sized exactly _width by _height, e.g.
          // 640 by 480.
          var info = new global::SkiaSharp.SKImageInfo(_width, _height, global::SkiaSharp.SKColorType.Bgra8888, global::SkiaSharp.SKAlphaType.Unpremul);
          Surface = global::SkiaSharp.SKSurface.Create(info);
          Canvas = Surface.Canvas;  
        }
        initDefaults();
        ownsImage = false;
        ownsSurface = true;
      }

      /// <summary>
      ///   Initialize <see cref="T_CanvasEncapsulation"/> as renderer.
      /// <param name="_bitmap">SkiaSharp bitmap</param>
      /// <param name="_openGL">OpenGL connection</param>
      /// </summary>
      public T_CanvasEncapsulation(
          global::LorlaRel.RENNORIX.DRAROVEL_Bitmap                   _bitmap ,
          object                                     _openGL
        )
      {
        // Image is read before the type check, so it is set even on an early return; the surface
        // below takes its width and height.
        Image = _bitmap.GetData(__Global.BitmapFactorySkia(), null) as global::SkiaSharp.SKImage;
        GISBitmap = _bitmap;
        if (_openGL != null && !(_openGL is DRAROVEL_OpenGLConnection))
          return;
        OpenGL = _openGL as DRAROVEL_OpenGLConnection;
        if (_openGL != null)
          OpenGL.CreateRendererCanvas(Image.Width, Image.Height, ref Surface, ref Canvas);
        else
        {
          var info = new global::SkiaSharp.SKImageInfo(Image.Width, Image.Height, global::SkiaSharp.SKColorType.Bgra8888, global::SkiaSharp.SKAlphaType.Unpremul);
          Surface = global::SkiaSharp.SKSurface.Create(info);
          Canvas = Surface.Canvas;
        }
        // Copies the bitmap onto the new surface at the origin, so drawing continues on top of its
        // pixels.
        Canvas.DrawImage(Image, 0, 0);
        initDefaults();
        // Image belongs to the bitmap, so doDestroy leaves it and Flush writes results back
        // through GISBitmap instead.
        ownsImage = false;
        ownsSurface = true;
      }

      /// <summary>
      ///   Initialize <see cref="T_CanvasEncapsulation"/> as renderer.
      /// <param name="_canvas">Skia canvas</param>
      /// </summary>
      public T_CanvasEncapsulation(
          global::SkiaSharp.SKCanvas                 _canvas
        )
      {
        Image = null;
        GISBitmap = null;
        // The caller's canvas is used as is; Surface and OpenGL stay null, so Flush(false) has
        // nothing to snapshot for this instance.
        Canvas = _canvas;
        initDefaults();
        ownsImage = false;
        ownsSurface = false;
      }
    #endregion

    #region public

      /// <summary>
      ///   Draw a line.
      /// </summary>
      /// <param name="_point0">point0</param>
      /// <param name="_point1">point1</param>
      public void DrawLine(
        global::SkiaSharp.SKPoint _point0,
        global::SkiaSharp.SKPoint _point1
        )
      {
        if (skipStroke)
          return;

        // Strokes with the pen's paint.
        Canvas.DrawLine(_point0, _point1, (SkiaPen as Internal.T_SkiaPen).Paint);
      }

      /// <summary>
      ///   Draw a line.
      /// </summary>
      /// <param name="_x0">x0</param>
      /// <param name="_y0">y0</param>
      /// <param name="_x1">x1</param>
      /// <param name="_y1">y1</param>
      public void DrawLine(
        float _x0,
        float _y0,
        float _x1,
        float _y1
        )
      {
        // Same stroke as the SKPoint overload, from raw coordinates.
        Canvas.DrawLine(_x0, _y0, _x1, _y1, (SkiaPen as Internal.T_SkiaPen).Paint);
      }

      /// <summary>
      ///   Draw an arc.
      /// </summary>
      /// <param name="_rect">rect</param>
      /// <param name="_start">start angle</param>
      /// <param name="_sweep">sweep angle</param>
      /// <param name="_center">center</param>
      public void DrawArc(
          global::SkiaSharp.SKRect _rect,
          float                    _start,
          float                    _sweep,
          bool                     _center
        )
      {
        // Uses the pen's paint; with _center true SkiaSharp closes the arc through the center of
        // _rect into a wedge.
        Canvas.DrawArc(_rect, _start, _sweep, _center, (SkiaPen as Internal.T_SkiaPen).Paint);
      }

      /// <summary>
      ///   Draw a rect.
      /// </summary>
      /// <param name="_rect">rect</param>
      public void DrawRect(
          global::SkiaSharp.SKRect _rect
        )
      {
        if (skipStroke)
          return;

        Canvas.DrawRect(_rect, (SkiaPen as Internal.T_SkiaPen).Paint);
      }

      /// <summary>
      ///   Fill a rect.
      /// </summary>
      /// <param name="_rect">rect</param>
      public void FillRect(
          global::SkiaSharp.SKRect _rect
        )
      {
        if (skipFill)
          return;

        if (isBitmapFill)
        {
          // Save and Restore bracket the clip so it does not limit later draws; DrawPaint covers
          // the whole clip, so the brush shows only inside _rect, antialiased at the edges.
          Canvas.Save();
          Canvas.ClipRect(_rect, global::SkiaSharp.SKClipOperation.Intersect, true);
          Canvas.DrawPaint((SkiaBrush as Internal.T_SkiaBrush).Paint);
          Canvas.Restore();
        }
        else
          Canvas.DrawRect(_rect, (SkiaBrush as Internal.T_SkiaBrush).Paint);
      }

      /// <summary>
      ///   Draw an oval.
      /// </summary>
      /// <param name="_rect">rect</param>
      public void DrawOval(
          global::SkiaSharp.SKRect _rect
        )
      {
        if (skipStroke)
          return;

        Canvas.DrawOval(_rect, (SkiaPen as Internal.T_SkiaPen).Paint );
      }

      /// <summary>
      ///   Fill an oval.
      /// </summary>
      /// <param name="_rect">rect</param>
      public void FillOval(
          global::SkiaSharp.SKRect _rect
        )
      {
        if (skipFill)
          return;

        Canvas.DrawOval(_rect, (SkiaBrush as Internal.T_SkiaBrush).Paint);
      }

      /// <summary>
      ///   Draw a path.
      /// </summary>
      /// <param name="_path">path</param>
      public void DrawPath(
          global::SkiaSharp.SKPath _path
        )
      {
        if (skipStroke)
          return;

        if (isBitmapStroke)
        {
          var path = new global::SkiaSharp.SKPath();
          // GetFillPath turns the pen's stroke of _path into an outline path; when it returns
          // false nothing is drawn.
          if ((SkiaPen as Internal.T_SkiaPen).Paint.GetFillPath( _path, path ))
          {
            Canvas.Save();
            Canvas.ClipPath(path, global::SkiaSharp.SKClipOperation.Intersect, true);
            // BitmapPaint fills the clip, so its content appears only where the stroke would be.
            Canvas.DrawPaint((SkiaPen as Internal.T_SkiaPen).BitmapPaint);
            Canvas.Restore();
          }
        }
        else
          Canvas.DrawPath(_path, (SkiaPen as Internal.T_SkiaPen).Paint);
      }

      /// <summary>
      ///   Fill a path.
      /// </summary>
      /// <param name="_path">path</param>
      public void FillPath(
          global::SkiaSharp.SKPath _path
        )
      {
        if (skipFill)
          return;

        if (isBitmapFill)
        {
          // Same clip-and-cover fill as FillRect, with the path as the clip.
          Canvas.Save();
          Canvas.ClipPath(_path, global::SkiaSharp.SKClipOperation.Intersect, true);
          Canvas.DrawPaint((SkiaBrush as Internal.T_SkiaBrush).Paint);
          Canvas.Restore();
        }
        else
          Canvas.DrawPath(_path, (SkiaBrush as Internal.T_SkiaBrush).Paint);
      }

      /// <summary>
      ///   Measure a text.
      /// </summary>
      /// <param name="_text">text</param>
      /// <param name="_bounds">bounds</param>
      /// <returns>text width</returns>
      public float MeasureText(
          string                     _text,
          ref global::SkiaSharp.SKRect _bounds
        )
      {
        var ctx = SkiaFont as Internal.T_SkiaFont;
        // SKPaint.MeasureText fills _bounds with the glyph bounds; its returned width is replaced
        // below.
        var textWidth = ctx.Paint.MeasureText(_text, ref _bounds);
        // Right becomes Left plus the shaped advance, e.g. Left 1 and shaped width 40 give Right
        // 41 and a return of 40.
        _bounds.Right = _bounds.Left + ctx.GetShaper().Shape(_text, 0, 0, ctx.Paint).Width;
        textWidth = _bounds.Width;
        return textWidth;
      }

      /// <summary>
      ///   Draw a text.
      /// </summary>
      /// <param name="_text">text</param>
      /// <param name="_x">x-offset</param>
      /// <param name="_y">y-offset</param>
      public void DrawText(
          string                     _text,
          float                      _x,
          float                      _y
        )
      {
        var ctx = SkiaFont as Internal.T_SkiaFont;
        // Uses the same shaper and paint as MeasureText, so drawn text matches the measured width.
        global::SkiaSharp.HarfBuzz.CanvasExtensions.DrawShapedText(Canvas, ctx.GetShaper(), _text, _x, _y, ctx.Paint);
      }

      /// <summary>
      ///   Draw an image.
      /// </summary>
      /// <param name="_image">image</param>
      /// <param name="_src">src-rect</param>
      /// <param name="_dst">dst-rect</param>
      public void DrawImage(
          global::SkiaSharp.SKImage    _image,
          global::SkiaSharp.SKRect     _src ,
          global::SkiaSharp.SKRect     _dst

        )
      {
        // Scales the _src part of _image into _dst with no paint.
        Canvas.DrawImage(_image, _src, _dst);
      }

      /// <summary>
      ///   Draw an image.
      /// </summary>
      /// <param name="_image">image</param>
      /// <param name="_src">src-rect</param>
      /// <param name="_dst">dst-rect</param>
      /// <param name="_paint">paint</param>
      public void DrawImage(
        global::SkiaSharp.SKImage _image,
        global::SkiaSharp.SKRect _src,
        global::SkiaSharp.SKRect _dst,
        global::SkiaSharp.SKPaint _paint

        )
      {
        // Same as the other overload, drawn with the given paint.
        Canvas.DrawImage(_image, _src, _dst, _paint);
      }

      /// <summary>
      ///   Render canvas to it's internal bitmap
      /// </summary>
      /// <param name="_useOpenGL">render with OpenGL</param>
      public void Flush(bool _useOpenGL)
      {
        if (_useOpenGL)
        {
          // Needs the connection from a constructor; surface, canvas and image go to the
          // connection.
          OpenGL.RendererFlush(Surface, Canvas, Image);
        } 
        else
        {
          if (Surface != null)
          {
            // Snapshot of what the surface holds now.
            var tmpImage = Surface.Snapshot();
            // Image came from the bitmap: the snapshot is written into GISBitmap, Image is re-read
            // from it, and the snapshot is freed.
            if( Image != null && !ownsImage )
            {
              if (GISBitmap != null)
              {
                GISBitmap.SetData(__Global.BitmapFactorySkia(), tmpImage);
                Image = GISBitmap.GetData(__Global.BitmapFactorySkia(), null) as global::SkiaSharp.SKImage;
              }
              LorlaRel.RTL.__Global.FreeObject( ref tmpImage )  ;
            }
            else
            {
              // Otherwise the previous owned snapshot, or null, is freed and replaced, e.g. a
              // first call stores snapshot A and a second frees A and keeps B.
              LorlaRel.RTL.__Global.FreeObject( ref Image )     ; // Dispose explicitly
              Image = tmpImage;
              ownsImage = true;
            }

          } 
        }
      }
    #endregion
  }
}
