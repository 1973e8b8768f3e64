/*
 * Draws map content with GDI+ (System.Drawing): points, multipoints, arcs, polygons, multipatches
 * and complex shapes, their labels and charts, editor vertices and edge lengths, and the viewer's
 * bitmap, cache and temporary-paint operations. RestoreContext wraps the context's base-map image
 * as canvas_no_shadow. The selection, chart and label images are wrapped on first use by the
 * prepare*Canvas methods and released in AfterDraw. The field canvas is the current target: render
 * entry points switch it to the right canvas and put the old one back in finally. The fill*
 * helpers load pen, brush and font objects into a canvas, and the draw* helpers then read them.
 * Map coordinates become pixels as ((x + FExtentX) * FZoom, (-y + FExtentY) * FZoom), and runs of
 * points are thinned by a Manhattan distance threshold before drawing.
 */
namespace LorlaRel.RENNORIX.GdiPlus {
  using System;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using LorlaRel.RTL;
  /// <summary>
  ///   Renderer using GDI+.
  /// </summary>
  public partial class DRAROVEL_RendererGdiPlus : DRAROVEL_RendererAbstract {
    /// <summary>
    /// Base drawing surface. It wraps the context's base-map image (RestoreContext) or a printer
    /// Graphics (CreatePrinterContext). RenderShape does nothing while it is null, and the
    /// selection, chart and label canvases fall back to it when the context supplies no image of
    /// their own.
    /// </summary>
    internal DRAROVEL_CanvasInternal        canvas_no_shadow ;
    /// <summary>
    /// Selection target, built on first use by prepareSelectedCanvas. It lasts until AfterDraw
    /// frees or clears it. preparePaintExtra saves it, sets it to null for the length of a
    /// paint-extra event, and then restores it.
    /// </summary>
    internal DRAROVEL_CanvasInternal        canvas_selected ;
    /// <summary>
    /// Chart target, built on first use by prepareChartsCanvas and released in AfterDraw; it may be
    /// the same object as canvas_no_shadow.
    /// </summary>
    internal DRAROVEL_CanvasInternal        canvas_charts ;
    /// <summary>
    /// Label target, built on first use by prepareLabelsCanvas and released in AfterDraw; it may be
    /// the same object as canvas_no_shadow.
    /// </summary>
    internal DRAROVEL_CanvasInternal        canvas_labels ;
    /// <summary>
    /// Editor overlay canvas. renderEditorShape creates it around the Graphics it is given and
    /// frees it on exit, so it is set only while editor helpers are drawn.
    /// </summary>
    internal DRAROVEL_CanvasInternal        canvas_helpers ;
    /// <summary>
    /// Off-screen layer created by LockTransparent, together with the Graphics and canvas on the
    /// next two lines. UnlockTransparent blends it onto canvas_no_shadow and frees all three, and
    /// RestoreContext clears them.
    /// </summary>
    internal Bitmap                     bmp_transparent ;
    internal System.Drawing.Graphics    gr_transparent ;
    internal DRAROVEL_CanvasInternal        canvas_transparent ;
    /// <summary>
    /// Selection colour set by prepareSelectedCanvas: the layer's selection colour, or red when
    /// there is no viewer, with its alpha scaled by the selection transparency in the cases that
    /// method lists.
    /// </summary>
    internal DRAROVEL_Color                 color_selected ;
    /// <summary>
    /// Every helper without a canvas argument draws here, and the CanvasPen, CanvasBrush and
    /// CanvasFont accessors read and write its state. Methods that switch it save the old value and
    /// restore it in finally.
    /// </summary>
    internal DRAROVEL_CanvasInternal        canvas ; // current canvas

    /// <summary>
    /// Manhattan pixel distance a vertex must exceed to be kept by the point-thinning routines
    /// during ordinary drawing; RestoreContext sets it to 1.
    /// </summary>
    internal int                        points_belowtreshold ;
    /// <summary>
    /// Lower bound of the larger thinning threshold drawPolygon uses when filling a selected
    /// polygon; RestoreContext sets it to 2.
    /// </summary>
    internal int                        points_threshold ;
    /// <summary>
    /// True only inside renderEditorShape. While it is set, renderArcs and renderPolygons draw
    /// editor helper lines on canvas_helpers instead of the styled shape.
    /// </summary>
    internal bool                       in_render_helpers ;
    /// <summary>
    /// The render* entry points set it to the source shape and clear it in finally. getOffset reads
    /// it to anchor bitmap patterns and returns (0, 0) when it is null.
    /// </summary>
    internal object                     shape ; // cache for a currently rendering shape
    /// <summary>
    /// Passed as a T_BrushCache to every SelectPen and SelectBrush call in this class.
    /// </summary>
    internal object                     line_pen ; // Pen cache
    /// <summary>
    /// Set only while RenderShapeFlashed runs. The draw* routines then let in_paint_extra decide
    /// whether the selection colour is made translucent, as they do for cached layers.
    /// </summary>
    internal bool                       is_flashed ;
    /// <summary>
    /// Set only while a PaintExtra renderer event runs. prepareSelectedCanvas then skips the
    /// selection image and draws selections on the paint target.
    /// </summary>
    internal bool                       in_paint_extra ;

    #region state records
      /// <summary>
      /// Marker being drawn: centre in pixels, size in pixels and the style actually used. encodeX,
      /// encodeY and encodePoint scale their offsets against it.
      /// </summary>
      internal struct MarkerContext {
        public Point                    _pt ;
        public int                      isize ;
        public DRAROVEL_MarkerStyle         style ;
        public DRAROVEL_ParamsMarker        _marker ;
      }

      /// <summary>
      /// Screen position of one vertex, with the marker offset already added by
      /// computePointPosition.
      /// </summary>
      internal struct PointPosition {
        public int                      pt_x ;
        public int                      pt_y ;
        public Point                    offset ;
      }

      /// <summary>
      /// Per-call state of renderPoint; angle is filled in only when a symbol is drawn.
      /// </summary>
      internal struct PointContext {
        public DRAROVEL_ShapePoint          _shp ;
        public DRAROVEL_ParamsMarker        params_marker ;
        public bool                     _selectionOnly ;
        public double                   angle ;
      }

      /// <summary>
      /// Same as PointContext, for a multipoint whose points share one symbol preparation and one
      /// pen and brush setup.
      /// </summary>
      internal struct MultiPointContext {
        public DRAROVEL_ShapeMultiPoint     _shp ;
        public DRAROVEL_ParamsMarker        params_marker ;
        public bool                     _selectionOnly ;
        public double                   angle ;
      }

      /// <summary>
      /// Per-call state of renderArcs; _outlineMode carries the Outline and Line flags tested in
      /// drawArcs.
      /// </summary>
      internal struct ArcContext {
        public DRAROVEL_ShapeArc              _shp ;
        public DRAROVEL_ParamsLine            params_line ;
        public bool                       _selectionOnly ;
        public DRAROVEL_RendererMultipassMode _outlineMode ;
      }

      /// <summary>
      /// Pixel buffers for one arc part. draw_buf holds rounded points for pens, draw_bufF holds
      /// unrounded points for line symbols, and offset is added to every point.
      /// </summary>
      internal struct ArcBuffers {
        public Point                    offset ;
        public Point[]                  draw_buf ;
        public PointF[]                 draw_bufF ;
      }

      /// <summary>
      /// Per-call state of renderPolygons. _part is -1 for all parts of the shape, or a single part
      /// index. rect_screen is the viewer rectangle used to bound and reset the clip.
      /// </summary>
      internal struct PolygonContext {
        public int                      _part ;
        public DRAROVEL_ShapePolygon        _shp ;
        public RectangleF               rect_screen ;
        public DRAROVEL_ParamsArea          params_area ;
        public bool                     _selectionOnly ;
      }

      /// <summary>
      /// Thinned polygon points. draw_buf holds all kept parts back to back, part_buf[n] is the
      /// length of part n, hole_buf[n] marks parts that prepareHolesClip turns into clip regions,
      /// and num_parts counts the parts kept. The F arrays are the float counterparts.
      /// </summary>
      internal struct PolygonBuffers {
        public Point[]                  draw_buf ;
        public int[]                    part_buf ;
        public byte[]                   hole_buf ;
        public Point                    offset ;
        public PointF[]                 draw_bufF ;
        public int[]                    part_bufF ;
        public byte[]                   hole_bufF ;
        public int                      num_parts ;
      }

      /// <summary>
      /// Cursor for walking PolygonBuffers: i is the part index, isize is the offset in draw_buf
      /// where that part starts, and localBuf with part_len is the copy passed to addPolygonRegion.
      /// </summary>
      internal struct HoleContext {
        public int                      i ;
        public int                      isize ;
        public int                      part_len ;
        public Point[]                  localBuf ;
      }

      /// <summary>
      /// Per-label state shared by renderText and renderLabelAtPosition: the text, the anchor in
      /// pixels, the measured box rct, the gap kept from the anchor, and the sine and cosine of a
      /// non-zero rotation.
      /// </summary>
      internal struct LabelContext {
        public DRAROVEL_Shape               _shp ;
        public double                   angle ;
        public int                      pt_origin_x ;
        public int                      pt_origin_y ;
        public DRAROVEL_ParamsLabel         params_label ;
        public Rectangle                rct ;
        public int                      gap ;
        public double                   ssin ;
        public double                   scos ;
        public string                   txt ;
        public bool                     _savePoints ;
        public Point[]                  _points ;
        public DRAROVEL_LabelAlignment      label_alignment ;
      }

      /// <summary>
      /// Units and coordinate system for editor edge lengths; valid_cs is true only when the
      /// layer's system exists and has a non-zero EPSG code.
      /// </summary>
      internal struct EdgeLengthsContext {
        public DRAROVEL_CSUnits             lcs_units ;
        public DRAROVEL_CSCoordinateSystem  lcs ;
        public DRAROVEL_Shape               _shp ;
        public bool                     valid_cs ;
      }

      /// <summary>
      /// Canvases saved by preparePaintExtra and put back by releasePaintExtra, plus the Graphics
      /// it creates when the context is a DRAROVEL_Bitmap.
      /// </summary>
      internal struct PaintExtraContext {
        public DRAROVEL_CanvasInternal      saved_no_shadow ;
        public DRAROVEL_CanvasInternal      saved_canvas ;
        public DRAROVEL_CanvasInternal      saved_selected ;
        public object                   _context ;
        public Graphics                 gr ;
      }
    #endregion

    #region internal routines
      /// <summary>
      /// Picks the selection colour and the canvas that selected shapes go to. The colour's alpha
      /// is multiplied by a percentage: the viewer's SelectionTransparency when _use_transparency
      /// is set, otherwise 100, and 60 (with red) when there is no viewer. For example, alpha 255
      /// at 60 becomes 255 * 60 / 100 = 153. A selection image from the context gets its own
      /// canvas, and the colour is left unscaled. Without such an image, selections draw on
      /// canvas_no_shadow with the scaled colour.
      /// </summary>
      internal void prepareSelectedCanvas(
        bool _use_transparency, bool _in_paint_extra,
        DRAROVEL_Shape shp
       ) {
        int sel_transparency ;

        if (Viewer is not null) {
          // The layer is read through shp, so shp must be non-null whenever a viewer is present.
          color_selected = shp.Layer.SelectionGisColor;

          if(_use_transparency)
            sel_transparency = Viewer.SelectionTransparency ;
          else
            sel_transparency = 100 ;
        }
        else {
          color_selected = DRAROVEL_Color.Red ;
          sel_transparency = 60 ;
        }

        // The canvas is already prepared for this draw, so only the colour is refreshed. It is
        // scaled in a paint-extra call or when the context holds no selection image, matching the
        // fallback branch at the end.
        if  (canvas_selected is not null) {
          if(_in_paint_extra || (Context.Selection is null)) {
            color_selected = DRAROVEL_Color.FromARGB (
              (byte)(color_selected.A * sel_transparency / 100),
              color_selected.R,
              color_selected.G,
              color_selected.B
            ) ;
          }
          return ;
        }

        // On-demand selection: a transparent Width by Height bitmap is made and handed to the
        // context before the type checks below look at Context.Selection.
        if ( (!_in_paint_extra) && Context.SelectionOnDemand ) {
          var bmp = new DRAROVEL_Bitmap(  ) ;
          bmp.SetData(
            BitmapFactory,
            LorlaRel.RTL.__Global.CreateRendererTransparentBitmap( Width, Height )
          ) ;
          Context.AssignSelection( bmp, true ) ;
        }

      // A DRAROVEL_Bitmap is wrapped through its native image. Anti-aliased shapes and text, a
      // clip to Width by Height and pixel page units match the base canvas set up in
      // RestoreContext.
      if ((!_in_paint_extra) && (Context.Selection is DRAROVEL_Bitmap)) {
          canvas_selected =
              new DRAROVEL_CanvasInternal(
                  (
                   Context.Selection as DRAROVEL_Bitmap
                  ).GetData(
                    BitmapFactory, null
                   ) as System.Drawing.Image) ;
              canvas_selected.m_graphics.SmoothingMode =
                   System.Drawing.Drawing2D.SmoothingMode.AntiAlias ;
              canvas_selected.m_graphics.TextRenderingHint =
                 System.Drawing.Text.TextRenderingHint.AntiAlias ;
              canvas_selected.m_graphics.SetClip( new Rectangle( 0, 0, Width, Height ) ) ;
              canvas_selected.m_graphics.PageUnit =  GraphicsUnit.Pixel;
      }
      else if ((!_in_paint_extra) && (Context.Selection is System.Drawing.Image)) {
          // A plain System.Drawing.Image from the context is wrapped directly, with the same four
          // settings.
          canvas_selected =
              new DRAROVEL_CanvasInternal(
                Context.Selection as System.Drawing.Image
                ) ;
              canvas_selected.m_graphics.SmoothingMode =
                    System.Drawing.Drawing2D.SmoothingMode.AntiAlias ;
              canvas_selected.m_graphics.TextRenderingHint =
                  System.Drawing.Text.TextRenderingHint.AntiAlias ;
              canvas_selected.m_graphics.SetClip( new Rectangle( 0, 0, Width, Height ) ) ;
              canvas_selected.m_graphics.PageUnit =  GraphicsUnit.Pixel;
      }
      else {
          // Fallback, also taken by every paint-extra call. Selections share the current base
          // canvas, so the colour itself is made translucent instead of using a separate image.
          canvas_selected = canvas_no_shadow;
          color_selected = DRAROVEL_Color.FromARGB (
              (byte)(color_selected.A * sel_transparency / 100),
              color_selected.R,
              color_selected.G,
              color_selected.B
          ) ;
      }
    }

    /// <summary>
    /// Chart version of prepareSelectedCanvas, without any colour work. An existing canvas is kept,
    /// an on-demand bitmap is created if the context asks for one, and a missing image makes charts
    /// draw straight onto canvas_no_shadow.
    /// </summary>
    internal void prepareChartsCanvas()
    {
      if( canvas_charts is not null ) return ;

      // Context.ChartsOnDemand makes a transparent Width by Height bitmap and assigns it to the
      // context, so the branch below finds a DRAROVEL_Bitmap.
      if( Context.ChartsOnDemand )
      {
          var bmp = new DRAROVEL_Bitmap( ) ;
          bmp.SetData(
            BitmapFactory,
            LorlaRel.RTL.__Global.CreateRendererTransparentBitmap( Width, Height )
          ) ;
          Context.AssignCharts( bmp, true ) ;
      }

      // The chart image gets the same anti-aliasing, clip and pixel-unit settings as the base
      // canvas.
      if(Context.Charts is DRAROVEL_Bitmap) {
          canvas_charts =
              new DRAROVEL_CanvasInternal(
                  (
                   Context.Charts as DRAROVEL_Bitmap
                  ).GetData(
                    BitmapFactory, null
                   ) as System.Drawing.Image) ;
            canvas_charts.m_graphics.SmoothingMode =
                    System.Drawing.Drawing2D.SmoothingMode.AntiAlias ;
            canvas_charts.m_graphics.TextRenderingHint =
                System.Drawing.Text.TextRenderingHint.AntiAlias ;
            canvas_charts.m_graphics.SetClip( new Rectangle( 0, 0, Width, Height ) ) ;
            canvas_charts.m_graphics.PageUnit =  GraphicsUnit.Pixel;
      }
      else if(Context.Charts is System.Drawing.Image) {
          canvas_charts =
              new DRAROVEL_CanvasInternal(
                  Context.Charts as System.Drawing.Image
                  ) ;
              canvas_charts.m_graphics.SmoothingMode =
                    System.Drawing.Drawing2D.SmoothingMode.AntiAlias ;
              canvas_charts.m_graphics.TextRenderingHint =
                  System.Drawing.Text.TextRenderingHint.AntiAlias ;
              canvas_charts.m_graphics.SetClip( new Rectangle( 0, 0, Width, Height ) ) ;
              canvas_charts.m_graphics.PageUnit =  GraphicsUnit.Pixel;
      }
      else {
          // No chart image: charts share the base canvas, and AfterDraw then clears this field
          // without freeing it.
          canvas_charts = canvas_no_shadow;
      }
    }

    /// <summary>
    /// Label version of prepareChartsCanvas. RenderLabel calls it before every label, so only the
    /// first call after AfterDraw builds anything.
    /// </summary>
    internal void prepareLabelsCanvas()
    {
      if( canvas_labels is not null ) return ;

      if( Context.LabelsOnDemand )
      {
          var bmp = new DRAROVEL_Bitmap( ) ;
          bmp.SetData(
            BitmapFactory,
            LorlaRel.RTL.__Global.CreateRendererTransparentBitmap( Width, Height )
          ) ;
          Context.AssignLabels( bmp, true ) ;
      }

      // The label image is wrapped with the same anti-aliasing, clip and pixel-unit settings as
      // the base canvas.
      if(Context.Labels is DRAROVEL_Bitmap) {
          canvas_labels =
              new DRAROVEL_CanvasInternal(
                  (
                   Context.Labels as DRAROVEL_Bitmap
                  ).GetData(
                    BitmapFactory, null
                   ) as System.Drawing.Image) ;
            canvas_labels.m_graphics.SmoothingMode =
                    System.Drawing.Drawing2D.SmoothingMode.AntiAlias ;
            canvas_labels.m_graphics.TextRenderingHint =
                System.Drawing.Text.TextRenderingHint.AntiAlias ;
            canvas_labels.m_graphics.SetClip( new Rectangle( 0, 0, Width, Height ) ) ;
            canvas_labels.m_graphics.PageUnit =  GraphicsUnit.Pixel;
      }
      else if(Context.Labels is System.Drawing.Image) {
          canvas_labels =
              new DRAROVEL_CanvasInternal(
                     Context.Labels as System.Drawing.Image
                    ) ;
            canvas_labels.m_graphics.SmoothingMode =
                    System.Drawing.Drawing2D.SmoothingMode.AntiAlias ;
            canvas_labels.m_graphics.TextRenderingHint =
                    System.Drawing.Text.TextRenderingHint.AntiAlias ;
            canvas_labels.m_graphics.SetClip( new Rectangle( 0, 0, Width, Height ) ) ;
            canvas_labels.m_graphics.PageUnit = GraphicsUnit.Pixel ;
      }
      else {
          // No label image: labels draw on the base canvas, and AfterDraw clears the field without
          // freeing it.
          canvas_labels = canvas_no_shadow;
      }
    }
    #endregion

    #region DRAROVEL_RendererAbstract overrides

      #region LorlaRel.RTL.DRAROVEL_RendererAbstract

        #region DRAROVEL_RendererAbstract
          /// <inheritdoc/>
          protected internal override DRAROVEL_BitmapFactory fget_BitmapFactory(
          )
          {
            // Each call asks __Global for the GDI+ bitmap factory; every bitmap in this class is
            // created and read through it.
            var bf = __Global.BitmapFactoryGdiPlus() ;
            return bf ;
          }

          /// <inheritdoc/>
          protected internal override DRAROVEL_Pen fget_CanvasPen() {
            // The pen, brush and font accessors act on whichever canvas is current when called, so
            // the same property can reach the label, chart, helper or base canvas depending on the
            // caller.
            var tp = canvas.m_pen ;
            return tp ;
          }

          /// <inheritdoc/>
          protected internal override void fset_CanvasPen(
              DRAROVEL_Pen _value
          ) {
            canvas.m_pen = _value ;
          }

          /// <inheritdoc/>
          protected internal override DRAROVEL_Brush fget_CanvasBrush() {
            var tb = canvas.m_brush ;
            return tb ;
          }

          /// <inheritdoc/>
          protected internal override void fset_CanvasBrush(
              DRAROVEL_Brush _value
          ) {
            canvas.m_brush = _value ;
          }

          /// <inheritdoc/>
          protected internal override DRAROVEL_Font fget_CanvasFont() {
            var f = canvas.m_font ;
            return f ;
          }

          /// <inheritdoc/>
          protected internal override void fset_CanvasFont(
            DRAROVEL_Font _value
          ) {
            canvas.m_font = _value ;
          }

          /// <inheritdoc/>
          protected internal override string fget_Info()
          {
            // Fixed string naming this renderer and its graphics backend.
            var i = "[DRAROVEL_RendererGdiPlus:System.Drawing.Graphics]" ;
            return i ;
          }
        #endregion LorlaRel.RTL.DRAROVEL_RendererAbstract

        #region routines
          /// <summary>
          /// Returns the pixel position of the current shape's projected extent corner (XMin,
          /// YMax); fillPen and fillBrush use it as the origin of bitmap patterns, so patterns stay
          /// attached to the shape. For example, XMin 10, FExtentX -5 and FZoom 2 give x = (10 - 5)
          /// * 2 = 10. YMax 20 with FExtentY 25 gives y = (-20 + 25) * 2 = 10.
          /// </summary>
          internal Point getOffset(
            )
          {
            DRAROVEL_Extent ext ;
            int x, y ;
            double t_x, t_y ;

            // No shape is being rendered (editor helpers or direct canvas calls), so patterns
            // start at the canvas origin.
            if (shape is null)
              return new System.Drawing.Point(0, 0);

            ext = (shape as DRAROVEL_Shape).ProjectedExtent;

            t_x = (ext.XMin + FExtentX) * FZoom;
            t_y = (-ext.YMax + FExtentY) * FZoom;

            // A value at or below -1073741824 is raised to that bound before rounding, so a far
            // off-screen extent stays inside the int range; -5e9 becomes -1073741824.
            if (t_x > -1073741824 && t_y > -1073741824) {
              x = (int)LorlaRel.RTL.__Global.RoundS(t_x);
              y = (int)LorlaRel.RTL.__Global.RoundS(t_y);
            } else {
              x = (int)LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.Max(t_x, -1073741824.0));
              y = (int)LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.Max(t_y, -1073741824.0));
            }
            return new Point(x, y);
          }

          /// <summary>
          /// Overload without a dash pattern.
          /// </summary>
          internal void fillPen(
            DRAROVEL_CanvasInternal    _canvas,
            DRAROVEL_Color             _color,
            DRAROVEL_PenStyle          _style,
            DRAROVEL_Bitmap            _bitmap,
            DRAROVEL_BrushStyle        _pattern,
            DRAROVEL_LineCap           _cap,
            DRAROVEL_LineJoin          _join,
            int _width
          ) {
            fillPen(_canvas, _color, _style, _bitmap, _pattern, _cap, _join, null, _width);
          }
          /// <summary>
          /// Loads pen settings into _canvas.m_penobject. Nothing is drawn here; the drawing
          /// helpers later turn the settings into a GDI+ Pen through SelectPen.
          /// </summary>
          internal void fillPen(
            DRAROVEL_CanvasInternal    _canvas,
            DRAROVEL_Color             _color,
            DRAROVEL_PenStyle          _style,
            DRAROVEL_Bitmap            _bitmap,
            DRAROVEL_BrushStyle        _pattern,
            DRAROVEL_LineCap           _cap,
            DRAROVEL_LineJoin          _join,
            float[]                _dash,
            int _width
          ) {
            // The pen object is created on first use and reused by every later setup on the same
            // canvas.
            if (_canvas.m_penobject is null) {
              _canvas.m_penobject = new T_Pen();
            }

            // Width 0 means no outline, so the style becomes Clear whatever _style asks for.
            if (_width == 0) {
              (_canvas.m_penobject as  T_Pen).Style = DRAROVEL_PenStyle.Clear;
            } else {
              (_canvas.m_penobject as  T_Pen).Style = _style;
            }

            // A non-empty bitmap takes precedence over the pattern; otherwise the bitmap is
            // cleared so an earlier one does not carry over. The remaining lines copy width,
            // colour, caps, join and dash, anchor any bitmap at getOffset() and pass the
            // renderer's PPI.
            if (!DRAROVEL_Bitmap.IsNilOrEmpty(_bitmap)) {
              (_canvas.m_penobject as T_Pen).Bitmap = _bitmap;
            }
            else {
              (_canvas.m_penobject as  T_Pen).Bitmap = null;
              (_canvas.m_penobject as T_Pen).
                Pattern = _pattern;
            }

            (_canvas.m_penobject as  T_Pen).Width = _width;

            // A colour equal to DRAROVEL_Color.RenderColor by ARGB becomes DRAROVEL_Color.None.
            if (   _color.ARGB == DRAROVEL_Color.RenderColor.ARGB ) {
              (_canvas.m_penobject as T_Pen).Color = DRAROVEL_Color.None;
            } else
              (_canvas.m_penobject as T_Pen).Color = _color;

            (_canvas.m_penobject as  T_Pen).LineCap = _cap;
            (_canvas.m_penobject as  T_Pen).LineJoin = _join;
            (_canvas.m_penobject as  T_Pen).SetDash(_dash);
            (_canvas.m_penobject as
              T_Pen).BitmapOrigin = getOffset();
            (_canvas.m_penobject as  T_Pen).PPI = PPI;
          }

          /// <summary>
          /// Brush version of fillPen. It expects _canvas.m_brushobject to hold a T_Brush already;
          /// unlike the pen, the brush object is not created here.
          /// </summary>
          internal void fillBrush(
              DRAROVEL_CanvasInternal _canvas,
              DRAROVEL_Color          _color,
              DRAROVEL_Bitmap         _bitmap,
              DRAROVEL_BrushStyle        _pattern
          ) {
            // A bitmap brush always gets Solid style, so the bitmap covers the whole area. Without
            // a bitmap, the pattern sets the style and any earlier bitmap is cleared.
            if (!DRAROVEL_Bitmap.IsNilOrEmpty(_bitmap)) {
              (_canvas.m_brushobject as T_Brush).Bitmap = _bitmap;
              (_canvas.m_brushobject as
                T_Brush).Style = DRAROVEL_BrushStyle.Solid;
            }
            else {
              (_canvas.m_brushobject as T_Brush).Bitmap = null;
              (_canvas.m_brushobject as
                T_Brush).Style = _pattern;
            }

            // As for pens, the RenderColor value becomes DRAROVEL_Color.None, and the bitmap
            // origin and PPI follow the same rules.
            if (   _color.ARGB == DRAROVEL_Color.RenderColor.ARGB ) {
              (_canvas.m_brushobject as T_Brush).Color = DRAROVEL_Color.None;
            } else
              (_canvas.m_brushobject as T_Brush).Color = _color;

            (_canvas.m_brushobject as
              T_Brush).BitmapOrigin = getOffset();
            (_canvas.m_brushobject as T_Brush).PPI = PPI;
          }

          /// <summary>
          /// Loads font settings into _canvas.m_fontobject; drawText and CanvasTextExtent turn them
          /// into a GDI+ Font with SelectFont.
          /// </summary>
          internal void fillFont(
              DRAROVEL_CanvasInternal _canvas,
              string        _name,
              int           _size,
              DRAROVEL_FontStyle   _style,
              DRAROVEL_Color    _color
          ) {
            // Only Bold, Italic, Underline and StrikeOut are copied from _style; any other bits
            // are dropped.
            DRAROVEL_FontStyle style = 0 ;

            if((DRAROVEL_FontStyle.Bold & _style) !=0)
              style = style | DRAROVEL_FontStyle.Bold ;
            if((DRAROVEL_FontStyle.Italic & _style) !=0)
              style = style | DRAROVEL_FontStyle.Italic ;
            if((DRAROVEL_FontStyle.Underline & _style) !=0)
              style = style | DRAROVEL_FontStyle.Underline ;
            if((DRAROVEL_FontStyle.StrikeOut & _style) !=0)
              style = style | DRAROVEL_FontStyle.StrikeOut ;

            // The font object is created on first use. Its size is _size scaled from PPI to the
            // Graphics' DpiX and by FontScale percent, rounded and kept at least 1. For example,
            // size 10, PPI 192, DpiX 96 and FontScale 100 give 10 * 192 / 96 = 20, and size 0
            // gives 1.
            if(_canvas.m_fontobject is null)
              _canvas.m_fontobject = new T_Font() ;

            (_canvas.m_fontobject as T_Font).Name = _name;
            (_canvas.m_fontobject as T_Font).Size =
                (int)LorlaRel.RTL.__Global.Max( 1L, LorlaRel.RTL.__Global.RoundS(
                  (double)( _size * PPI )/(double)_canvas.m_graphics.DpiX * FontScale/100.0 ));
            (_canvas.m_fontobject as T_Font).Style = style;
            (_canvas.m_fontobject as T_Font).Color = _color;
          }

          /// <summary>
          /// Draws on the current canvas.
          /// </summary>
          internal void drawRect(
              int _x1,
              int _y1,
              int _x2,
              int _y2
          ) {
            drawRect( _x1, _y1, _x2, _y2, canvas ) ;
          }

          /// <summary>
          /// Fills and outlines the rectangle from (_x1, _y1) to (_x2, _y2). Each step depends on
          /// the canvas's m_brushused or m_penused flag and is skipped when SelectBrush or
          /// SelectPen returns null.
          /// </summary>
          internal void drawRect(
              int                 _x1,
              int                 _y1,
              int                 _x2,
              int                 _y2,
              DRAROVEL_CanvasInternal _canvas
          ) {
            Pen         pen ;
            Brush       brush ;
            int width ;
            int height ;

            // Width and height are plain differences, so callers must pass the top-left corner
            // first; CanvasDrawRectangle sorts its corners for this.
            width = _x2 - _x1 ;
            height = _y2 - _y1 ;

            // The fill runs before the outline, so the outline is drawn on top of it.
            if (_canvas.m_brushused  ) {
              brush = (_canvas.m_brushobject as
                     T_Brush).SelectBrush(
                                      line_pen as T_BrushCache
                                     ) ;
              if (brush is not null) {
                _canvas.m_graphics.FillRectangle(
                       brush, new Rectangle(
                                    _x1, _y1,width, height
                                  )
                     ) ;
              }
            }

            if (_canvas.m_penused  )  {
              pen = (_canvas.m_penobject as
                  T_Pen).SelectPen(line_pen as T_BrushCache);
              if (pen is not null) {
                // Degenerate outlines: a zero-size rectangle becomes a 1 by 1 rectangle, and a
                // zero width or height becomes a line. For example, (5, 5, 5, 9) draws a vertical
                // line from y 5 to y 9.
                if (   (width == 0)
                        && (height == 0)
                       ) {
                  _canvas.m_graphics.DrawRectangle(
                            pen, new Rectangle(_x1, _y1, 1, 1)
                        ) ;
                }
                else if (   (width == 0)
                        || (height == 0)
                       ) {
                  _canvas.m_graphics.DrawLine(pen, _x1, _y1, _x2, _y2) ;
                }
                else {
                  _canvas.m_graphics.DrawRectangle(
                     pen, new Rectangle(
                            _x1, _y1,
                            width, height
                          )
                    ) ;
                }
              }
            }
          }

          /// <summary>
          /// Draws on the current canvas.
          /// </summary>
          internal void drawEllipse(
              int _x1,
              int _y1,
              int _x2,
              int _y2
          ) {
            drawEllipse( _x1, _y1, _x2, _y2, canvas ) ;
          }

          /// <summary>
          /// Fills and outlines the ellipse inside the two corners, counting both corners as
          /// inside; (0, 0, 9, 9) gives a 10 by 10 box.
          /// </summary>
          internal void drawEllipse(
              int                 _x1,
              int                 _y1,
              int                 _x2,
              int                 _y2,
              DRAROVEL_CanvasInternal _canvas
          ) {
            Pen    pen ;

            if (_canvas.m_brushused  ) {
              System.Drawing.Brush brush =
                (_canvas.m_brushobject as
                  T_Brush).SelectBrush(line_pen as T_BrushCache) ;
              if (brush is not null) {
                _canvas.m_graphics.FillEllipse(
                  brush,
                  _x1, _y1,
                  _x2 - _x1 + 1, _y2 - _y1 + 1
                ) ;
              }
            }
            if (_canvas.m_penused  )  {
              pen = (_canvas.m_penobject as
                T_Pen).SelectPen(line_pen as T_BrushCache);
              if (pen is not null) {
                _canvas.m_graphics.DrawEllipse(
                       pen,
                       _x1, _y1,
                       _x2 - _x1 + 1, _y2 - _y1 + 1
                 ) ;
              }
            }
          }

          /// <summary>
          /// Fills and outlines a closed polygon on the current canvas; a null array or fewer than
          /// 3 points draws nothing.
          /// </summary>
          internal void drawGDIPolygon(
              Point[] _points
          ) {
            int            points_count ;
            Brush brush ;
            Pen    pen ;

            points_count = _points is not null ? _points.Length : 0 ;
            if (points_count < 3) return ;

            if (canvas.m_brushused  ) {
              brush =
                (canvas.m_brushobject as T_Brush).SelectBrush(
                  line_pen as T_BrushCache
                );
              if (brush is not null) {
                canvas.m_graphics.FillPolygon(brush, _points) ;
              }
            }

            if (canvas.m_penused  )  {
              pen = ( canvas.m_penobject as
                 T_Pen).SelectPen(line_pen as T_BrushCache);
              if (pen is not null) {
                canvas.m_graphics.DrawPolygon(pen, _points) ;
              }
            }
          }

          /// <summary>
          /// Uses only the first _count points, copying them into an array of exactly that length
          /// because the GDI+ calls take whole arrays.
          /// </summary>
          internal void drawGDIPolygon(
              Point[] _points,
              int     _count
          ) {
            Brush brush ;
            Pen    pen ;
            Point[] pts = null ;

            if (_count < 3) return ;

            System.Array.Resize<Point>(ref pts, _count);
            for (int i = 0; i < _count; i++)
              pts[i] = _points[i];

            if (canvas.m_brushused  ) {
              brush =
                (canvas.m_brushobject as T_Brush).SelectBrush(
                  line_pen as T_BrushCache
                );
              if (brush is not null) {
                canvas.m_graphics.FillPolygon(brush, pts) ;
              }
            }

            if (canvas.m_penused  )  {
              pen = ( canvas.m_penobject as
                 T_Pen).SelectPen(line_pen as T_BrushCache);
              if (pen is not null) {
                canvas.m_graphics.DrawPolygon(pen, pts) ;
              }
            }
          }

        /// <summary>
        /// Fills and then outlines all of _points on _canvas with its brush and pen; a _count below
        /// 3 draws nothing.
        /// </summary>
        internal void fillGDIPolygon(
            Point[]     _points,
              int         _offset,
              int         _count,
              DRAROVEL_CanvasInternal _canvas
          ) {
            Brush brush ;
            Pen    pen ;

            if (_count < 3) return ;

            if (_canvas.m_brushused  ) {
              brush =
                (_canvas.m_brushobject as T_Brush).SelectBrush(
                  line_pen as T_BrushCache
                );
              if (brush is not null) {
                _canvas.m_graphics.FillPolygon(brush, _points) ;
              }
            }

            if (_canvas.m_penused  )  {
              pen = ( _canvas.m_penobject as
                 T_Pen).SelectPen(line_pen as T_BrushCache);
              if (pen is not null) {
                _canvas.m_graphics.DrawPolygon(pen, _points) ;
              }
            }
        }

        /// <summary>
        /// The float points are copied into a new array only when the brush or pen is in use, so
        /// nothing is allocated when both are off.
        /// </summary>
        internal void fillGDIPolygon(
            PointF[]    _points,
              int         _offset,
              int         _count,
              DRAROVEL_CanvasInternal _canvas
          ) {
            Brush brush ;
            Pen    pen ;
            PointF[] pts = null ;

            if (_count < 3) return ;

            if (_canvas.m_brushused || _canvas.m_penused) {
              System.Array.Resize<PointF>(ref pts, _points is not null ? _points.Length : 0);
              for (int i = 0; i < pts.Length; i++)
                pts[i] = new PointF(_points[i].X, _points[i].Y);
            }

            if (_canvas.m_brushused  ) {
              brush =
                (_canvas.m_brushobject as T_Brush).SelectBrush(
                  line_pen as T_BrushCache
                );
              if (brush is not null) {
                _canvas.m_graphics.FillPolygon(brush, pts) ;
              }
            }

            if (_canvas.m_penused  )  {
              pen = ( _canvas.m_penobject as
                 T_Pen).SelectPen(line_pen as T_BrushCache);
              if (pen is not null) {
                _canvas.m_graphics.DrawPolygon(pen, pts) ;
              }
            }
        }

        /// <summary>
        /// Draws on the current canvas.
        /// </summary>
        internal void fillGDIPolyPolygon(Point[] _points, int[] _parts, int _count) {
          fillGDIPolyPolygon(_points, _parts, _count, canvas);
        }

        /// <summary>
        /// Fills several rings as one polygon, then outlines each ring on its own. For the fill,
        /// the parts are joined into one array, and every part after the first is followed by the
        /// shape's first point; under GDI+'s default alternate fill, inner rings can then appear as
        /// holes. The outline is drawn from the original parts with drawGDIPolyline, so the joining
        /// edges are never stroked.
        /// </summary>
        internal void fillGDIPolyPolygon(Point[]     _points, int[]       _parts, int _count, DRAROVEL_CanvasInternal _canvas)
          {
              int              i, P;
              Point[] pts = null ;

              // The pen width is saved because the fill pass sets it to 0; finally restores it
              // before the outline pass.
              var ow = (_canvas.m_penobject as  T_Pen).Width;

              try{
              // A Clear brush skips the fill pass entirely, but the outline pass in finally still
              // runs.
              if ((_canvas.m_brushobject as
                         T_Brush).Style!= DRAROVEL_BrushStyle.Clear) {
                (_canvas.m_penobject as  T_Pen).Width = 0;
                // P is the joined length: the sum of all part sizes plus one closing point for
                // each part after the first. For parts {4, 3}, P = 4 + 3 + 1 = 8.
                P = 0;
                for( i=0; i<=_count-1; i++ )  P+=_parts[i];
                P = P + _count - 1;

                System.Array.Resize<Point>(ref pts, P);
                int p_pts = 0;
                int pt_pts = 0;
                // Trace for parts {4, 3}: indices 0-3 get part 0, indices 4-6 get part 1, and
                // index 7 gets _points[0].
                for( i=0; i<=_count-1; i++ ) {
                  for( int z=0; z<=_parts[i]-1; z++ ) {
                     pts[p_pts+z] = _points[pt_pts+z];
                  }
                  if (i == 0)
                    p_pts +=_parts[i];
                  else {
                    pts[p_pts + _parts[i]] = _points[0];
                    p_pts = p_pts + _parts[i]+1;
                  }
                  pt_pts = pt_pts + _parts[i];
                }
                fillGDIPolygon(pts, 0, P, _canvas );
              }
              }
              finally {
                (_canvas.m_penobject as  T_Pen).Width = ow;
                // Runs even when the fill pass throws or is skipped, drawing every part with the
                // restored pen width.
                drawGDIPolyline(_points, _parts, _count, _canvas);
              }
          }

        /// <summary>
        /// PointF version of the Point overload above, with the same joining and the same fill and
        /// outline passes.
        /// </summary>
        internal void fillGDIPolyPolygon(PointF[]     _points, int[]       _parts, int _count, DRAROVEL_CanvasInternal _canvas)
          {
              int              i, P;
              PointF[] pts = null ;

              var ow = (_canvas.m_penobject as  T_Pen).Width;

              try{
              if ((_canvas.m_brushobject as
                         T_Brush).Style!= DRAROVEL_BrushStyle.Clear) {
                (_canvas.m_penobject as  T_Pen).Width = 0;
                P = 0;
                for( i=0; i<=_count-1; i++ )  P+=_parts[i];
                P = P + _count - 1;

                System.Array.Resize<PointF>(ref pts, P);
                int p_pts = 0;
                int pt_pts = 0;
                for( i=0; i<=_count-1; i++ ) {
                  for( int z=0; z<=_parts[i]-1; z++ ) {
                     pts[p_pts+z] = _points[pt_pts+z];
                  }
                  if (i == 0)
                    p_pts +=_parts[i];
                  else {
                    pts[p_pts + _parts[i]] = _points[0];
                    p_pts = p_pts + _parts[i]+1;
                  }
                  pt_pts = pt_pts + _parts[i];
                }
                fillGDIPolygon(pts, 0, P, _canvas );
              }
              }
              finally{
                (_canvas.m_penobject as  T_Pen).Width = ow;
                drawGDIPolyline(_points, _parts, _count, _canvas);
              }
          }

        /// <summary>
        /// Draws one segment with the canvas pen whether or not m_penused is set. Odd whole-number
        /// widths use whole-pixel coordinates, and other widths shift by half a pixel: width 1
        /// gives offset 0, and width 2 gives 0.5.
        /// </summary>
        internal void drawLine(
              int _x1,
              int _y1,
              int _x2,
              int _y2,
              DRAROVEL_CanvasInternal _canvas
          ) {
            Pen    pen ;
            PointF[] pts = null ;
            float offset ;

            pen = (_canvas.m_penobject as T_Pen).SelectPen(line_pen as T_BrushCache);
            if (pen is not null) {
              if (pen.Width % 2 == 1)
                offset = 0;
              else
                offset = .5f;

              System.Array.Resize<PointF>(ref pts, 2);
              pts[0] = new PointF(_x1 + offset, _y1 + offset);
              pts[1] = new PointF(_x2 + offset, _y2 + offset);
              _canvas.m_graphics.DrawLines(pen, pts) ;
            }
          }

        /// <summary>
        /// Draws on the current canvas.
        /// </summary>
        internal void drawGDIPolyline(
              Point[] _points,
              int          _count
          ) {
            drawGDIPolyline ( _points, _count, canvas);
          }

          /// <summary>
          /// Draws one open polyline on _canvas; fewer than 2 points, or a disabled pen, draws
          /// nothing.
          /// </summary>
          internal void drawGDIPolyline(
              Point[] _points,
              int          _count,
              DRAROVEL_CanvasInternal _canvas
          ) {
            Brush brush ;
            int[] parts = null ;

            if (_count < 2) return ;
            if (!_canvas.m_penused) return ;

            // Two identical points would make an empty line, so one pixel is filled in the pen
            // colour instead. This overwrites the bitmap, colour and style of the canvas brush
            // object, so a later fill must set its brush again.
            if ((_count == 2) && (_points[0].X == _points[1].X) && (_points[0].Y == _points[1].Y)) {
              (_canvas.m_brushobject as T_Brush).Bitmap = null;
              (_canvas.m_brushobject as T_Brush).Color =
                (_canvas.m_penobject as T_Pen).Color;
              (_canvas.m_brushobject as T_Brush).Style = DRAROVEL_BrushStyle.Solid;
              brush = (_canvas.m_brushobject as T_Brush).SelectBrush(
                        line_pen as T_BrushCache);
              if (brush is not null) {
                _canvas.m_graphics.FillRectangle(brush, _points[0].X, _points[0].Y, 1, 1);
              }
            }
            else {
              // Otherwise the points become a single part for the multi-part overload.
              System.Array.Resize<int>(ref parts, 1);
              parts[0] = _count;
              drawGDIPolyline(_points, parts, 1, _canvas);
            }
        }

        internal void drawGDIPolyline(
              Point[] _points,
              int[]          _parts,
              int          _count
          ) {
            drawGDIPolyline ( _points, _parts, _count, canvas);
          }

          /// <summary>
          /// Draws each part as a separate open polyline on _canvas. _parts lists part lengths laid
          /// end to end in _points, and _count is the number of _parts entries used.
          /// </summary>
          internal void drawGDIPolyline(
              Point[]     _points,
              int[]          _parts,
              int          _count,
              DRAROVEL_CanvasInternal _canvas
          ) {
              Pen    pen ;
              int i, c, partIndex ;
              PointF[] partPoints = null ;

            if (_count == 0) return ;
            if (!_canvas.m_penused) return ;

            pen = (_canvas.m_penobject as T_Pen).SelectPen(line_pen as T_BrushCache);
            if (pen is null) return ;

            // Same half-pixel rule as drawLine: odd whole-number widths use whole pixels, and
            // other widths shift by 0.5.
            float offset;
            if (pen.Width % 2 == 1)
              offset = 0;
            else
              offset = .5f;

            partIndex = 0;
            int maxPartsDim = _count - 1 ;
            for (i = 0; i <= maxPartsDim; i++) {
                // A part of 0 or 1 point draws nothing, but its length still advances partIndex so
                // later parts stay aligned. For parts {3, 1, 2}, points 0-2 are drawn, point 3 is
                // skipped and points 4-5 are drawn.
                if (_parts[i]  > 1) {
                  System.Array.Resize<PointF>(ref partPoints, _parts[i]);
                  int max = _parts[i] - 1 ;
                  for (c = 0; c <= max; c++) {
                    partPoints[c].X = _points[partIndex + c].X + offset;
                    partPoints[c].Y = _points[partIndex + c].Y + offset;
                  }
                  _canvas.m_graphics.DrawLines(pen, partPoints) ;
                }

               partIndex =  partIndex + _parts[i];
             }
        }

        /// <summary>
        /// Float version of the multi-part polyline; coordinates are used as given, without the
        /// half-pixel shift.
        /// </summary>
        internal void drawGDIPolyline(
          PointF[]     _points,
              int[]          _parts,
              int          _count,
              DRAROVEL_CanvasInternal _canvas
          ) {
              Pen    pen ;
              int i, c, partIndex ;
              PointF[] partPoints = null ;

            if (_count == 0) return ;
            if (!_canvas.m_penused) return ;

            pen = (_canvas.m_penobject as T_Pen).SelectPen(line_pen as T_BrushCache);
            if (pen is null) return ;

            partIndex = 0;
            int maxPartsDim = _count - 1 ;
            for (i = 0; i <= maxPartsDim; i++) {
                if (_parts[i]  > 1) {
                  System.Array.Resize<PointF>(ref partPoints, _parts[i]);
                  int max = _parts[i] - 1 ;
                  for (c = 0; c <= max; c++) {
                    partPoints[c] = new PointF(_points[partIndex + c].X, _points[partIndex + c].Y) ;
                  }
                  _canvas.m_graphics.DrawLines(pen, partPoints) ;
                }
               partIndex =  partIndex + _parts[i];
             }
        }

        /// <summary>
        /// Draws s with its top-left corner at (x, y), using the canvas font object and the current
        /// brush object. GenericTypographic avoids the padding of the default string format.
        /// Callers set the brush to the text colour first.
        /// </summary>
        internal void drawText(
                          int x, int y, string s,
                DRAROVEL_CanvasInternal _canvas
            ) {
            Font     font ;
            System.Drawing.Brush brush;
            System.Drawing.StringFormat sf;

            font = (_canvas.m_fontobject as T_Font).SelectFont(1f);
            brush = (_canvas.m_brushobject as
                       T_Brush).SelectBrush(line_pen as T_BrushCache) ;

            sf = System.Drawing.StringFormat.GenericTypographic;
            _canvas.m_graphics.DrawString(s, font, brush, x, y, sf);
          }

        /// <summary>
        /// Draws one point marker centred on _pt and _size pixels across. Unselected markers under
        /// 3 pixels are drawn as boxes, markers under 8 pixels use renderOldMarker, and larger ones
        /// use renderNewMarker. A selected marker is drawn as a box on canvas_selected.
        /// </summary>
        internal void drawMarker(
              DRAROVEL_MarkerStyle  _style,
              int               _size,
              Point             _pt,
              bool              _selected,
              DRAROVEL_ParamsMarker _marker
          ) {
            var m = new MarkerContext() ;
            m._pt = _pt ;
            m._marker = _marker ;

            // Size 0 draws nothing, selected or not.
            if (_size == 0) return ;

            m.isize = _size ;
            if (!_selected) {
              if (m.isize < 3)
                m.style = DRAROVEL_MarkerStyle.Box ;
              else
                m.style = _style ;

              if (m.isize < 8)
                renderOldMarker(ref m) ;
              else
                renderNewMarker(ref m) ;
            }

            if (_selected) {
              // The selection box spans offsets of ±64/128 of the size; size 10 at (100, 50) gives
              // x 95..105 and y 45..55.
              drawRect(encodeX(ref m, -64), encodeY(ref m, -64),
                       encodeX(ref m, 64), encodeY(ref m, 64),
                       canvas_selected) ;
            }
          }

        /// <summary>
        /// Entry point for a single point shape. _shp supplies geometry and parameters, and _source
        /// becomes shape so getOffset anchors patterns to it.
        /// </summary>
        internal void renderPoint(
              DRAROVEL_ShapePoint _shp,
              DRAROVEL_ShapePoint _source,
              bool            _selectionOnly
          ) {
            var ctx = new PointContext() ;
            ctx._shp = _shp ;
            ctx._selectionOnly = _selectionOnly ;

            // A zero or negative zoom aborts before any coordinate is computed.
            if (FZoom <= 0) LorlaRel.RTL.__Global.Abort() ;

            ctx.params_marker = ctx._shp.Params.Marker ;
            // Marker size 0 means the point is not drawn at all, not even its selection.
            if (ctx.params_marker.Size == 0) return ;

            shape = _source ;
            // Exceptions while drawing one shape are swallowed so the rest of the map keeps
            // drawing; shape is cleared in any case.
            try {
              try {
                drawPoint(ref ctx) ;
              } catch (Exception) {
              }
            } finally {
              shape = null ;
            }
          }

        /// <summary>
        /// Multipoint version of renderPoint, with the same zoom check, size rule, exception
        /// handling and shape bookkeeping.
        /// </summary>
        internal void renderPoints(
              DRAROVEL_ShapeMultiPoint _shp,
              DRAROVEL_ShapeMultiPoint _source,
              bool                 _selectionOnly
          ) {
            var ctx = new MultiPointContext() ;
            ctx._shp = _shp ;
            ctx._selectionOnly = _selectionOnly ;

            if (FZoom <= 0) LorlaRel.RTL.__Global.Abort() ;

            ctx.params_marker = ctx._shp.Params.Marker ;
            if (ctx.params_marker.Size == 0) return ;

            shape = _source ;
            try {
              try {
                drawPoints(ref ctx) ;
              } catch (Exception) {
              }
            } finally {
              shape = null ;
            }
          }

        /// <summary>
        /// Entry point for line shapes. Inside renderEditorShape it draws only editor helper lines;
        /// otherwise drawArcs draws the styled line and its selection.
        /// </summary>
        internal void renderArcs(
              DRAROVEL_ShapeArc              _shp,
              DRAROVEL_ShapeArc              _source,
              bool                       _selectionOnly,
              DRAROVEL_RendererMultipassMode _outlineMode
          ) {
            var ctx = new ArcContext() ;
            ctx._shp = _shp ;
            ctx._selectionOnly = _selectionOnly ;
            ctx._outlineMode = _outlineMode ;

            if (FZoom <= 0) LorlaRel.RTL.__Global.Abort() ;

            if (in_render_helpers) {
              renderHelperLines(ctx._shp) ;
              return ;
            }

            ctx.params_line = ctx._shp.Params.Line ;
            shape = _source ;
            try {
              try {
                drawArcs(ref ctx) ;
              } catch (Exception) {
              }
            } finally {
              shape = null ;
            }
          }

        /// <summary>
        /// Adds the region of _path to canvas.m_region, ignoring regions whose bounds on the
        /// current Graphics are empty. The first region is stored as canvas.m_region. Later ones
        /// are XORed in unless _mode is 1, so an area covered by two regions drops out.
        /// </summary>
        internal void addRegion(
              GraphicsPath _path,
              int          _mode
          ) {
            Region region = new Region(_path) ;
            try {
              RectangleF bounds ;
              if (region is null)
                bounds = new RectangleF(0, 0, 0, 0) ;
              else
                bounds = region.GetBounds(canvas.m_graphics) ;

              // Bounds with equal left and right and equal top and bottom mean an empty area,
              // which adds nothing.
              if ((bounds.Left == bounds.Right) && (bounds.Top == bounds.Bottom))
                return ;

              if (canvas.m_region is null)
                canvas.m_region = region ;
              else if (_mode != 1)
                canvas.m_region.Xor(region) ;
            } finally {
              object obj = region ;
              LorlaRel.RTL.__Global.FreeObject(ref obj) ;
            }
          }

        /// <summary>
        /// Builds a winding-mode path from _count points starting at _offset and passes it to
        /// addRegion; fewer than 3 points add nothing.
        /// </summary>
        internal void addPolygonRegion(
              Point[] _points,
              int     _offset,
              int     _count,
              int     _mode
          ) {
            GraphicsPath path ;

            if (_count < 3) return ;

            path = new GraphicsPath(FillMode.Winding) ;
            try {
              addPolygonToPath(path, _points, _offset, _count) ;
              addRegion(path, _mode) ;
            } finally {
              object obj = path ;
              LorlaRel.RTL.__Global.FreeObject(ref obj) ;
            }
          }

        /// <summary>
        /// Entry point for polygons. _part -1 draws all parts as one shape, and renderMultiPatches
        /// passes single part indices. Editor helper mode works as in renderArcs.
        /// </summary>
        internal void renderPolygons(
              DRAROVEL_ShapePolygon _shp,
              DRAROVEL_ShapePolygon _source,
              bool              _selectionOnly,
              int               _part
          ) {
            var ctx = new PolygonContext() ;
            ctx._part = _part ;
            ctx._shp = _shp ;
            ctx._selectionOnly = _selectionOnly ;

            if (FZoom <= 0) LorlaRel.RTL.__Global.Abort() ;

            if (in_render_helpers) {
              renderHelperLines(ctx._shp) ;
              return ;
            }

            ctx.params_area = ctx._shp.Params.Area ;
            // Screen rectangle used later to bound the hole clip and to reset the clip after
            // symbol and hatch fills.
            ctx.rect_screen = new Rectangle(0, 0, Width, Height) ;
            shape = _source ;
            try {
              try {
                drawPolygon(ref ctx) ;
              } catch (Exception) {
              }
            } finally {
              shape = null ;
            }
          }

        /// <summary>
        /// Draws each part of a multipatch as its own polygon, so one part never becomes a hole in
        /// another; each call also handles that part's selection.
        /// </summary>
        internal void renderMultiPatches(
              DRAROVEL_ShapePolygon _shp,
              DRAROVEL_ShapePolygon _source,
              bool              _selectionOnly
          ) {
            int parts = _shp.GetNumParts() ;
            for (int i = 0; i < parts; i++)
              renderPolygons(_shp, _source, _selectionOnly, i) ;
          }

        /// <summary>
        /// Draws every member of the complex shape through RenderShape, which picks the canvas and
        /// dispatches on the member's own type.
        /// </summary>
        internal void renderComplex(
              DRAROVEL_ShapeComplex          _shp,
              DRAROVEL_ShapeComplex          _source,
              bool                       _selectionOnly,
              DRAROVEL_RendererMultipassMode _outlineMode
          ) {
            int count = _shp.ShapesCount ;
            for (int i = 0; i < count; i++)
              RenderShape(_shp.GetShape(i), _source, _selectionOnly, _outlineMode) ;
          }

        /// <summary>
        /// Places and draws one label for _shp on the current canvas, which RenderLabel sets to
        /// canvas_labels. It returns early when labels are hidden, the text is empty, a duplicate
        /// is not allowed, the box or font size is not positive, or no allowed position is free.
        /// _points passes through ctx and is copied back in finally.
        /// </summary>
        internal void renderText(
              DRAROVEL_Shape  _shp,
              bool        _savePoints,
              ref Point[] _points
          ) {
            var ctx = new LabelContext() ;
            ctx._shp = _shp ;
            ctx._savePoints = _savePoints ;
            ctx._points = _points ;
            try {
              Point size = new Point() ;
              DRAROVEL_Point pt ;
              Point offset ;
              int chart_gap ;
              DRAROVEL_ParamsMarker marker ;
              DRAROVEL_LabelPosition position ;

              ctx.params_label = ctx._shp.Params.Labels ;
              if (!ctx.params_label.Visible) return ;

              ctx.txt = ctx._shp.GetLabel() ;
              if (LorlaRel.RTL.__Global.IsStringEmpty(ctx.txt)) return ;

              // In non-tiled drawing, a text already placed is refused here when duplicates are
              // off; tiled drawing checks later, per position, in renderLabelAtPosition.
              if (!FTiled && !ctx.params_label.Duplicates && Viewer.LabelsReg.IsDuplicated(ctx.txt))
                return ;

              // Pen and brush are switched on for the label canvas. renderLabelAtPosition narrows
              // them for its background box and then restores these values.
              canvas_labels.m_penused = true ;
              canvas_labels.m_brushused = true ;

              marker = ctx._shp.Params.Marker ;
              ctx.label_alignment = ctx.params_label.Alignment ;
              position = ctx.params_label.Position ;

              // Starting box in pixels from the label Width and Height in twips; it is the largest
              // size the HTML label may take when measured below.
              ctx.rct = LorlaRel.RTL.__Global.Rect(0, 0,
                          TwipsToPixels(ctx.params_label.Width, 0),
                          TwipsToPixels(ctx.params_label.Height, 0)) ;
              if ((ctx.rct.Right - ctx.rct.Left <= 0) || (ctx.rct.Bottom - ctx.rct.Top <= 0))
                return ;

              pt = ctx._shp.PointOnShape() ;
              offset = getOffsetPoint(ctx.params_label) ;
              // The anchor is the shape's point-on-shape in pixels plus the label offset. For
              // example, X 12 with FExtentX -2, FZoom 3 and offset 4 gives 30 + 4 = 34.
              ctx.pt_origin_x = (int)(LorlaRel.RTL.__Global.RoundS((pt.X + FExtentX) * FZoom) + offset.X) ;
              ctx.pt_origin_y = (int)(LorlaRel.RTL.__Global.RoundS((-pt.Y + FExtentY) * FZoom) + offset.Y) ;

              // CanvasFont is the current canvas's font, which here is canvas_labels;
              // measureHtmlLabel and drawHtmlLabel then use it.
              CanvasFont.Name = ctx.params_label.FontName ;
              CanvasFont.Size = TwipsToPoints(ctx.params_label.FontSize) ;
              CanvasFont.Style = ctx.params_label.FontStyle ;
              if (ctx.params_label.FontColor.ARGB == DRAROVEL_Color.RenderColor.ARGB)
                CanvasFont.Color = DRAROVEL_Color.None ;
              else
                CanvasFont.Color = ctx.params_label.FontColor ;

              if (CanvasFont.Size < 1) return ;

              // The angle starts as the label's own rotation, and LabelingMode decides when the
              // viewer rotation is added: mode 1 only with RotateIndirect, mode 2 with
              // RotateIndirect or a non-zero rotation, mode 3 always, other modes never. Rotate
              // 0.5 with viewer angle 0.2 gives 0.7 in mode 3, and stays 0.5 in mode 1 without
              // RotateIndirect.
              ctx.angle = ctx.params_label.Rotate ;
              switch ((int)ctx._shp.Layer.LabelingMode) {
                case 1 :
                  if (ctx.params_label.RotateIndirect)
                    ctx.angle = ctx.params_label.Rotate + Viewer.RotationAngle ;
                  break ;
                case 2 :
                  if (ctx.params_label.RotateIndirect || (ctx.angle != 0))
                    ctx.angle = ctx.params_label.Rotate + Viewer.RotationAngle ;
                  break ;
                case 3 :
                  ctx.angle = ctx.params_label.Rotate + Viewer.RotationAngle ;
                  break ;
              }

              // A rotated label moves the canvas origin to the anchor and rotates about it.
              // renderLabelAtPosition then places boxes around (0, 0) and uses the stored sine and
              // cosine to map corners back.
              if (ctx.angle != 0) {
                CanvasSetTransformation(ctx.angle, ctx.pt_origin_x, ctx.pt_origin_y) ;
                ctx.ssin = LorlaRel.RTL.__Global.Sin(ctx.angle) ;
                ctx.scos = LorlaRel.RTL.__Global.Cos(ctx.angle) ;
              }

              try {
                size.X = ctx.rct.Right ;
                size.Y = ctx.rct.Bottom ;
                // The measured size replaces the box, with right and bottom stored inclusive, so a
                // 50 by 12 label gives rct (0, 0) to (49, 11).
                size = measureHtmlLabel(ref ctx, ctx.txt, size, ctx.label_alignment) ;
                ctx.rct = new Rectangle(0, 0, size.X - 1, size.Y - 1) ;
                if ((ctx.rct.Right - ctx.rct.Left <= 0) || (ctx.rct.Bottom - ctx.rct.Top <= 0))
                  return ;

                // Point and multipoint labels keep clear of the marker by half its size plus its
                // outline; a 10 pixel marker with a 2 pixel outline gives a gap of 7.
                if ((ctx._shp.ShapeType == DRAROVEL_ShapeType.Point) ||
                    (ctx._shp.ShapeType == DRAROVEL_ShapeType.MultiPoint)) {
                  ctx.gap = TwipsToPixels(marker.Size) / 2 ;
                  ctx.gap = ctx.gap + TwipsToPixels(marker.OutlineWidth) ;
                }
                else
                  ctx.gap = 0 ;

                // A chart on the shape pushes the label out by half the chart size when that is
                // larger than the marker gap.
                if ((ctx._shp.Params.Chart.Size != 0) &&
                    !LorlaRel.RTL.__Global.IsStringEmpty(ctx._shp.Params.Chart.Values)) {
                  chart_gap = TwipsToPixels(ctx._shp.Params.Chart.Size) / 2 ;
                  if (chart_gap > ctx.gap)
                    ctx.gap = chart_gap ;
                }

                // The label's own outline width is added last, so the background frame does not
                // touch the marker or chart.
                ctx.gap = ctx.gap + TwipsToPixels(ctx.params_label.OutlineWidth) ;

                // Allowed positions are tried in a fixed order (centre, right, left, up, down,
                // then the four corners), and the first one renderLabelAtPosition accepts ends the
                // method.
                if (((DRAROVEL_LabelPosition.MiddleCenter & position) != 0) &&
                    renderLabelAtPosition(ref ctx, DRAROVEL_LabelPosition.MiddleCenter)) return ;
                if (((DRAROVEL_LabelPosition.MiddleRight & position) != 0) &&
                    renderLabelAtPosition(ref ctx, DRAROVEL_LabelPosition.MiddleRight)) return ;
                if (((DRAROVEL_LabelPosition.MiddleLeft & position) != 0) &&
                    renderLabelAtPosition(ref ctx, DRAROVEL_LabelPosition.MiddleLeft)) return ;
                if (((DRAROVEL_LabelPosition.UpCenter & position) != 0) &&
                    renderLabelAtPosition(ref ctx, DRAROVEL_LabelPosition.UpCenter)) return ;
                if (((DRAROVEL_LabelPosition.DownCenter & position) != 0) &&
                    renderLabelAtPosition(ref ctx, DRAROVEL_LabelPosition.DownCenter)) return ;
                if (((DRAROVEL_LabelPosition.UpRight & position) != 0) &&
                    renderLabelAtPosition(ref ctx, DRAROVEL_LabelPosition.UpRight)) return ;
                if (((DRAROVEL_LabelPosition.UpLeft & position) != 0) &&
                    renderLabelAtPosition(ref ctx, DRAROVEL_LabelPosition.UpLeft)) return ;
                if (((DRAROVEL_LabelPosition.DownRight & position) != 0) &&
                    renderLabelAtPosition(ref ctx, DRAROVEL_LabelPosition.DownRight)) return ;
                if (((DRAROVEL_LabelPosition.DownLeft & position) != 0) &&
                    renderLabelAtPosition(ref ctx, DRAROVEL_LabelPosition.DownLeft)) return ;
              } finally {
                // The transformation set above is undone however the block is left.
                if (ctx.angle != 0)
                  CanvasClearTransformation() ;
              }
            } finally {
              _points = ctx._points ;
            }
          }

        /// <summary>
        /// Labels for line shapes. With Follow alignment, GisDrawArcLabel draws the text along each
        /// part; any other alignment uses the ordinary renderText path.
        /// </summary>
        internal void renderArcText(
              DRAROVEL_ShapeArc _shp,
              bool          _savePoints,
              ref Point[]   _points
          ) {
            DRAROVEL_ParamsLabel params_label = _shp.Params.Labels ;
            string txt ;
            int parts ;

            if (params_label.Alignment != DRAROVEL_LabelAlignment.Follow) {
              renderText(_shp, _savePoints, ref _points) ;
              return ;
            }

            txt = _shp.GetLabel() ;
            parts = _shp.GetNumParts() ;
            for (int i = 0; i < parts; i++)
              LorlaRel.RENNORIX.__Global.GisDrawArcLabel(_shp, _shp, i, txt, FTiled, _savePoints, ref _points) ;
          }

        /// <summary>
        /// Draws the outline of _shp in the editor's line style on canvas_helpers, part by part,
        /// after thinning the points with points_belowtreshold.
        /// </summary>
        internal void renderHelperLines(
              DRAROVEL_Shape _shp
          ) {
            Point[] draw_buf = null ;
            int count ;
            int parts ;

            if (_shp is null) return ;

            fillBrush(canvas_helpers,
                      Viewer.Editor.EditingLinesStyle.BrushColor, null,
                      Viewer.Editor.EditingLinesStyle.BrushStyle) ;
            fillPen(canvas_helpers,
                    Viewer.Editor.EditingLinesStyle.PenColor,
                    Viewer.Editor.EditingLinesStyle.PenStyle,
                    null, DRAROVEL_BrushStyle.Solid,
                    DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round,
                    Viewer.Editor.EditingLinesStyle.PenWidth) ;

            parts = _shp.GetNumParts() ;
            for (int part = 0; part < parts; part++) {
              // The buffer is grown to the part size before thinning because prepareHelperPoints
              // shrinks it to the number of points kept.
              System.Array.Resize<Point>(ref draw_buf, _shp.GetPartSize(part)) ;
              count = prepareHelperPoints(_shp, ref draw_buf, points_belowtreshold, part) ;
              if (count < 1) continue ;
              drawGDIPolyline(draw_buf, count, canvas_helpers) ;
            }
          }

        /// <summary>
        /// Marks the vertices of the edited shape on canvas_helpers. Vertices outside the visible
        /// extent are skipped, as are markers that would overlap the last one drawn, and numbers
        /// and Z values appear only where there is room. The editor's current vertex is drawn last
        /// in the selected style.
        /// </summary>
        internal void renderEditorPoints(
              DRAROVEL_Shape _shp
          ) {
            DRAROVEL_Extent ext ;
            int size, part, i, last ;
            int last_x, last_y, last_txt_x, last_txt_y ;
            double x = 0 ;
            double y = 0 ;
            DRAROVEL_Point3D pt3 ;
            int px, py, txt_width ;
            int parts ;

            ext = Viewer.VisibleExtent ;
            // Half size of a vertex marker in pixels; a marker spans px - size + 1 to px + size -
            // 1.
            size = TwipsToPixels(45) ;
            prepareEditorFont() ;

            // Starting far off-screen makes the first visible vertex pass both spacing tests.
            last_x = -1000 ;
            last_y = -1000 ;
            last_txt_x = -1000 ;
            last_txt_y = -1000 ;

            parts = _shp.GetNumParts() ;
            for (part = 0; part < parts; part++) {
              if (_shp.GetPartSize(part) <= 0) continue ;

              // Polygon parts stop one vertex earlier, so the last vertex of each ring gets no
              // marker or number.
              if (_shp is DRAROVEL_ShapePolygon)
                last = _shp.GetPartSize(part) - 2 ;
              else
                last = _shp.GetPartSize(part) - 1 ;

              for (i = 0; i <= last; i++) {
                _shp.GetPointEx(part, i, ref x, ref y) ;
                pt3 = _shp.GetPoint3D(part, i) ;

                if ((x < ext.XMin) || (x > ext.XMax) || (y < ext.YMin) || (y > ext.YMax))
                  continue ;

                px = (int)LorlaRel.RTL.__Global.RoundS((x + FExtentX) * FZoom) ;
                py = (int)LorlaRel.RTL.__Global.RoundS((-y + FExtentY) * FZoom) ;

                // Vertices of the part being edited use the active style, and all others use the
                // inactive style.
                if (part == Viewer.Editor.Part)
                  prepareActivePoints() ;
                else
                  prepareInactivePoints() ;

                // A marker is drawn only when its Manhattan distance from the last drawn marker is
                // at least twice the half size. With size 3 that is 6 pixels, so (10, 10) after
                // (7, 8) is 3 + 2 = 5 away and is skipped.
                if (LorlaRel.RTL.__Global.Abs(last_x - px) + LorlaRel.RTL.__Global.Abs(py - last_y) >= 2 * size) {
                  last_x = px ;
                  last_y = py ;
                  drawEditorPoint(px - size + 1, py - size + 1, px + size - 1, py + size - 1) ;

                  // Numbers need more room: the distance from the last numbered vertex must reach
                  // twice the font height.
                  if (LorlaRel.RTL.__Global.Abs(last_txt_x - px) + LorlaRel.RTL.__Global.Abs(py - last_txt_y) >=
                      2 * LorlaRel.RTL.__Global.Abs((canvas_helpers.m_fontobject as T_Font).Height)) {
                    last_txt_x = px ;
                    last_txt_y = py ;
                    if (Viewer.Editor.ShowPointsNumbers) {
                      drawEditorText(px + size, py + size, LorlaRel.RTL.__Global.IntToStr(i)) ;
                      if (Viewer.Editor.ShowPoints3D) {
                        // The Z text is olive for a non-zero Z and red for a Z of about zero. It
                        // sits up and to the left of the marker, with its right edge 2 * size left
                        // of the vertex.
                        prepare3DPointBrush(LorlaRel.RTL.__Global.Abs(pt3.Z) > 1e-15) ;
                        txt_width = editorTextWidth(LorlaRel.RTL.__Global.Format("%.2f", new object[]{pt3.Z})) ;
                        drawEditorText(px - size * 2 - txt_width, py - size * 2,
                                       LorlaRel.RTL.__Global.Format("%.2f", new object[]{pt3.Z})) ;
                      }
                    }
                  }
                }
              }
            }

            // The editor's current point is drawn in the selected style when its index is valid
            // for the current part and the point lies in the visible extent.
            if ((Viewer.Editor.PointPos >= 0) &&
                (Viewer.Editor.PointPos < _shp.GetPartSize(Viewer.Editor.Part))) {
              prepareSelectedPoint() ;
              _shp.GetPointEx(Viewer.Editor.Part, Viewer.Editor.PointPos, ref x, ref y) ;
              if ((x >= ext.XMin) && (x <= ext.XMax) && (y >= ext.YMin) && (y <= ext.YMax)) {
                px = (int)LorlaRel.RTL.__Global.RoundS((x + FExtentX) * FZoom) ;
                py = (int)LorlaRel.RTL.__Global.RoundS((-y + FExtentY) * FZoom) ;
                drawEditorPoint(px - size + 1, py - size + 1, px + size - 1, py + size - 1) ;
              }
            }
          }

        /// <summary>
        /// Writes edge lengths between vertices of the edited shape when the editor shows them.
        /// Vertices too close to the last kept one, by marker spacing or font size, are skipped. A
        /// length therefore runs in a straight line from the previous kept vertex to the current
        /// one and is placed at their midpoint.
        /// </summary>
        internal void renderEdgeLengths(
              DRAROVEL_Shape _shp
          ) {
            var ctx = new EdgeLengthsContext() ;
            int size, part, i, last ;
            int last_x, last_y ;
            double x = 0 ;
            double y = 0 ;
            int px, py, half_width, txt_x, txt_y ;
            DRAROVEL_Point3D pt3 ;
            DRAROVEL_Point3D prev_pt3 = new DRAROVEL_Point3D() ;
            int mid_x, mid_y ;
            double length ;
            string txt ;
            double angle ;
            int edges ;
            bool follow ;
            int parts ;

            ctx._shp = _shp ;

            if (!Viewer.Editor.ShowEdgesLengths) return ;

            size = TwipsToPixels(45) ;
            follow = Viewer.Editor.EditingEdgeLengthsStyle.FollowEdgeAngle ;
            // Units and coordinate system are looked up once for the whole shape.
            prepareEdgeUnits(ref ctx) ;

            last_x = -1000 ;
            last_y = -1000 ;
            txt_x = -1000 ;
            txt_y = -1000 ;

            parts = ctx._shp.GetNumParts() ;
            for (part = 0; part < parts; part++) {
              if (ctx._shp.GetPartSize(part) <= 0) continue ;

              last = ctx._shp.GetPartSize(part) - 1 ;
              edges = 0 ;
              for (i = 0; i <= last; i++) {
                ctx._shp.GetPointEx(part, i, ref x, ref y) ;
                px = (int)LorlaRel.RTL.__Global.RoundS((x + FExtentX) * FZoom) ;
                py = (int)LorlaRel.RTL.__Global.RoundS((-y + FExtentY) * FZoom) ;

                // Same spacing rule as renderEditorPoints; a skipped vertex does not become the
                // start of the next edge.
                if (LorlaRel.RTL.__Global.Abs(last_x - px) + LorlaRel.RTL.__Global.Abs(py - last_y) < 2 * size)
                  continue ;

                last_x = px ;
                last_y = py ;

                if (LorlaRel.RTL.__Global.Abs(txt_x - px) + LorlaRel.RTL.__Global.Abs(py - txt_y) <
                    2 * LorlaRel.RTL.__Global.Abs(canvas_helpers.m_font.Size))
                  continue ;

                // Midpoint between the previous text position and this vertex. The first kept
                // vertex of a part only records its position, because edges is still 0.
                mid_x = (txt_x + px) / 2 ;
                mid_y = (txt_y + py) / 2 ;
                txt_x = px ;
                txt_y = py ;
                pt3 = ctx._shp.GetPoint3D(part, i) ;

                // Without a layer coordinate system no text is written. edgeLength then uses the
                // system's Distance or a planar distance, according to valid_cs.
                if ((ctx.lcs is not null) && (edges > 0)) {
                  length = edgeLength(ref ctx,
                             LorlaRel.RENNORIX.__Global.GisPoint2DFrom3D(prev_pt3),
                             LorlaRel.RENNORIX.__Global.GisPoint2DFrom3D(pt3)) ;
                  txt = ctx.lcs_units.AsLinear(length, true) ;
                  prepareEdgeFont() ;
                  half_width = edgeTextWidth(txt) / 2 ;
                  // The angle is always taken from the left end to the right end, so the text
                  // never reads upside down. Midpoint (0, 0) and vertex (10, 10) give atan2(10,
                  // 10) = 45 degrees, and the same edge with its ends swapped gives the same
                  // angle.
                  if (follow) {
                    if (mid_x > px)
                      angle = LorlaRel.RTL.__Global.ArcTan2(mid_y - py, mid_x - px) ;
                    else
                      angle = LorlaRel.RTL.__Global.ArcTan2(py - mid_y, px - mid_x) ;
                    setEdgeTransformation(angle, mid_x, mid_y) ;
                    // Under the rotation, the text is centred on the midpoint by starting half its
                    // width to the left of the new origin.
                    drawEdgeText(-half_width, 0, txt) ;
                    clearEdgeTransformation() ;
                  }
                  else
                    drawEdgeText(mid_x - half_width, mid_y, txt) ;
                }
                // The previous point moves only for vertices that passed both spacing tests.
                prev_pt3 = pt3 ;
                edges++ ;
              }
            }
          }

        /// <summary>
        /// Draws the editor overlay for _shp onto _gr: helper lines through the shape's own Draw,
        /// then vertices and edge lengths. While in_render_helpers is set, renderArcs and
        /// renderPolygons on this renderer draw helper lines only. The temporary canvas is freed
        /// and the flag cleared in finally.
        /// </summary>
        internal void renderEditorShape(
              Graphics   _gr,
              DRAROVEL_Shape _shp
          ) {
            if (_shp.IsEmpty) return ;

            canvas_helpers = new DRAROVEL_CanvasInternal(_gr) ;
            in_render_helpers = true ;
            try {
              // Only lines and polygons draw an outline; other shape types get vertex markers
              // only.
              if ((_shp.ShapeType == DRAROVEL_ShapeType.Arc) || (_shp.ShapeType == DRAROVEL_ShapeType.Polygon))
                _shp.Draw() ;
              renderEditorPoints(_shp) ;
              renderEdgeLengths(_shp) ;
            } finally {
              in_render_helpers = false ;
              object obj = canvas_helpers ;
              LorlaRel.RTL.__Global.FreeObject(ref obj) ;
              canvas_helpers = obj as DRAROVEL_CanvasInternal ;
            }
          }

          /// <inheritdoc/>
          protected internal override void doDestroy() {
            // Frees the shared T_BrushCache before the base class tears down the rest.
            object obj = line_pen ;
            LorlaRel.RTL.__Global.FreeObject(ref obj) ;
            line_pen = obj ;
            base.doDestroy() ;
          }

          #endregion
      #endregion LorlaRel.RTL.DRAROVEL_RendererAbstract

      #region DRAROVEL_RendererContext
        /// <inheritdoc/>
        public override DRAROVEL_RendererAbstract CreateInstance(
        )
        {
          // Returns a new renderer of this type with no context; CreateContext must run before it
          // can draw.
          DRAROVEL_RendererAbstract rnd = new DRAROVEL_RendererGdiPlus(  ) ;
          return rnd ;
        }

        /// <inheritdoc/>
        public override void CreateContext(
          IGIS_ViewerParent _parent,
          IGIS_Viewer       _viewer,
          DRAROVEL_RendererContext  _context,
          System.Drawing.Point    _shift,
          int              _width,
          int              _height,
          int              _ppi,
          int              _fontscale
        )
        {
          // The base class stores the viewer, context and sizes, then RestoreContext builds the
          // base canvas from the context image.
          base.CreateContext( _parent, _viewer, _context,
                              _shift, _width, _height,
                              _ppi, _fontscale
                            ) ;
          RestoreContext( ) ;
        }

        /// <inheritdoc/>
        public override void CreateContext(
          IGIS_ViewerParent _parent,
          IGIS_Viewer       _viewer,
        DRAROVEL_RendererContext  _context,
        System.Drawing.Point    _shift,
        int              _width,
          int              _height,
        int              _ppi,
        int              _fontscale,
          System.Drawing.Rectangle _tilerect
        )
        {
          // Same as the overload above, with a tile rectangle passed to the base class.
          base.CreateContext( _parent, _viewer, _context,
            _shift, _width, _height,
            _ppi, _fontscale, _tilerect
          ) ;
          RestoreContext( ) ;
        }

        /// <inheritdoc/>
        public override void CreatePrinterContext(
          object _canvas,
          int              _width,
          int              _height,
          int              _ppi,
          int              _fontscale
        )
        {
          // Printing draws straight onto the caller's Graphics, so _canvas must be a
          // System.Drawing.Graphics; no context image is wrapped here.
          base.CreatePrinterContext( _canvas, _width, _height, _ppi, _fontscale ) ;
            canvas_no_shadow =  new DRAROVEL_CanvasInternal( _canvas as System.Drawing.Graphics ) ;
            canvas = canvas_no_shadow;
        }

        /// <inheritdoc/>
        public override void RestoreContext(
        )
        {
          // Does nothing when the base canvas already exists or there is no context, so calling it
          // again keeps the current surface.
          if( canvas_no_shadow is not null ) return ;
          if( Context is null ) return ;

          // Context.BaseMapOnDemand first makes a transparent Width by Height bitmap and gives it
          // to the context.
          if( Context.BaseMapOnDemand )
          {
              var bmp = new DRAROVEL_Bitmap( ) ;
              bmp.SetData(
                BitmapFactory,
                LorlaRel.RTL.__Global.CreateRendererTransparentBitmap( Width, Height )
                ) ;
              Context.AssignBaseMap( bmp, true ) ;
          }

          // The base-map image is wrapped with anti-aliasing, a clip to the renderer area and
          // pixel units. Any other BaseMap type leaves canvas_no_shadow null, and RenderShape then
          // draws nothing.
          if(Context.BaseMap is DRAROVEL_Bitmap) {
            canvas_no_shadow =
                new DRAROVEL_CanvasInternal(
                  (Context.BaseMap as DRAROVEL_Bitmap).GetData(
                      BitmapFactory, null
                      ) as System.Drawing.Image
                ) ;
              canvas_no_shadow.m_graphics.SmoothingMode =
                    System.Drawing.Drawing2D.SmoothingMode.AntiAlias ;
              canvas_no_shadow.m_graphics.TextRenderingHint =
                    System.Drawing.Text.TextRenderingHint.AntiAlias ;
              canvas_no_shadow.m_graphics.SetClip(
                  new Rectangle( 0, 0, Width, Height )
              );
              canvas_no_shadow.m_graphics.PageUnit = GraphicsUnit.Pixel ;
          }
          else if(Context.BaseMap is System.Drawing.Image) {
              canvas_no_shadow =
                new DRAROVEL_CanvasInternal( Context.BaseMap as System.Drawing.Image ) ;
              canvas_no_shadow.m_graphics.SmoothingMode =
                  System.Drawing.Drawing2D.SmoothingMode.AntiAlias ;
              canvas_no_shadow.m_graphics.TextRenderingHint =
                    System.Drawing.Text.TextRenderingHint.AntiAlias ;
              canvas_no_shadow.m_graphics.SetClip(
                  new Rectangle( 0, 0, Width, Height )
                ) ;
              canvas_no_shadow.m_graphics.PageUnit = GraphicsUnit.Pixel ;
          }
          // The current canvas starts on the base map, and per-draw state is reset: no helpers, no
          // transparency layer, no shape, and thresholds 1 and 2.
          canvas = canvas_no_shadow;
          canvas_helpers = null;
          bmp_transparent = null;
          gr_transparent = null;
          canvas_transparent = null;
          shape = null;
          points_belowtreshold = 1;
          points_threshold = 2;
        }

        /// <inheritdoc/>
        public override void ReleaseContext()
        {
          // The base canvas is freed through FreeObject before the base class releases its part of
          // the context.
          object obj = canvas_no_shadow ;
          LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
          canvas_no_shadow = obj as DRAROVEL_CanvasInternal ;
          base.ReleaseContext() ;
        }

        /// <inheritdoc/>
        public override void PrepareHourglassContext(
        )
        {
        }
      #endregion LorlaRel.RTL.DRAROVEL_RendererContext

      #region DRAROVEL_RendererIntermediate
        /// <inheritdoc/>
        public override void AfterDraw()
        {
          // Ends a draw by dropping the canvases built on demand. When the context holds an image,
          // the matching canvas is freed. When it holds none, the field came from a fallback
          // branch that shares canvas_no_shadow, so it is only cleared.
          object obj ;

          if( Context.Selection is not null ) {
            obj = canvas_selected ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            canvas_selected = obj as DRAROVEL_CanvasInternal ;
          }
          else
            canvas_selected = null ;

          if( Context.Charts is not null ) {
            obj = canvas_charts ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            canvas_charts = obj as DRAROVEL_CanvasInternal ;
          }
          else
            canvas_charts = null ;

          if( Context.Labels is not null ) {
            obj = canvas_labels ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            canvas_labels = obj as DRAROVEL_CanvasInternal ;
          }
          else
            canvas_labels = null ;
        }

        /// <inheritdoc/>
        public override void LockTransparent(
          int _transparency
        ) {
          // Transparency 100 draws straight onto the current canvas, so no layer is made.
          if (_transparency == 100)
            return ;

          // Drawing until UnlockTransparent goes to this transparent bitmap; RenderShape and
          // RenderBitmap also pick canvas_transparent while it is set.
          bmp_transparent =
            LorlaRel.RTL.__Global.CreateRendererTransparentBitmap(Width, Height);
          gr_transparent =
            System.Drawing.Graphics.FromImage(bmp_transparent);
          canvas_transparent = new DRAROVEL_CanvasInternal(gr_transparent);
          canvas_transparent.m_transparency = _transparency;

          canvas = canvas_transparent ;
        }

        /// <inheritdoc/>
        public override void UnlockTransparent()
        {
          // Blends the transparency layer onto the base canvas at the stored percentage and
          // returns drawing to canvas_no_shadow; with no open layer, nothing happens.
          int transparency ;
          object obj ;

          if (bmp_transparent is not null) {
            if (canvas_transparent is not null) {
              transparency = canvas_transparent.m_transparency;
              obj = canvas_transparent ;
              LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
              canvas_transparent = obj as DRAROVEL_CanvasInternal ;
              // The Graphics on the layer bitmap is disposed before the bitmap is drawn onto the
              // base canvas, and the bitmap itself is freed afterwards.
              gr_transparent.Dispose();
              gr_transparent = null;
              LorlaRel.RTL.__Global.DrawRendererTransparentBitmap(
                    canvas_no_shadow.m_graphics,
                    bmp_transparent,
                    transparency
              );
            }
            obj = bmp_transparent ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            bmp_transparent = obj as Bitmap ;
            canvas = canvas_no_shadow;
          }
        }
      #endregion DRAROVEL_RendererIntermediate

      #region DRAROVEL_RendererAbstract Renders
        /// <inheritdoc/>
        public override void RenderShape(
          object                          _shp,
          bool                            _selectionOnly = false,
          DRAROVEL_RendererMultipassMode      _outlineMode = DRAROVEL_RendererMultipassMode.Single
        )
        {
          // Delegates with no source shape and Single mode.
          RenderShape( _shp, null, _selectionOnly, DRAROVEL_RendererMultipassMode.Single ) ;
        }

        /// <inheritdoc/>
        public override void RenderShape(
          object                          _shp,
          object                          _source,
          bool                            _selectionOnly = false,
          DRAROVEL_RendererMultipassMode      _outlineMode = DRAROVEL_RendererMultipassMode.Single
        )
        {
          // Nothing is drawn without a shape or before the base canvas exists.
          if(_shp is null) return ;
          if(canvas_no_shadow is null) return ;

          // Shapes go to the transparency layer when one is open, otherwise to the base canvas;
          // the previous canvas returns in finally.
          var save_canvas = canvas  ;
          if(canvas_transparent is not null) {
            canvas = canvas_transparent ;
          } else {
            canvas = canvas_no_shadow ;
          }
          try {
             // _shp must be a DRAROVEL_Shape; types not listed fall through without drawing.
             // Polygons pass -1 so all parts are drawn together.
             switch((_shp as DRAROVEL_Shape).ShapeType)
             {
               case DRAROVEL_ShapeType.Point :
                 renderPoint(
                   _shp as DRAROVEL_ShapePoint, _source as DRAROVEL_ShapePoint, _selectionOnly);
                   break ;
               case DRAROVEL_ShapeType.MultiPoint :
                 renderPoints(
                   _shp as DRAROVEL_ShapeMultiPoint, _source as DRAROVEL_ShapeMultiPoint, _selectionOnly) ;
                   break ;
               case DRAROVEL_ShapeType.Arc :
                 renderArcs(
                   _shp as DRAROVEL_ShapeArc, _source as DRAROVEL_ShapeArc, _selectionOnly, _outlineMode
                  );
                   break ;
               case DRAROVEL_ShapeType.Polygon :
                 renderPolygons(
                   _shp as DRAROVEL_ShapePolygon, _source as DRAROVEL_ShapePolygon, _selectionOnly, -1) ;
                   break ;
               case DRAROVEL_ShapeType.MultiPatch :
                 renderMultiPatches(
                   _shp as DRAROVEL_ShapeMultiPatch, _source as DRAROVEL_ShapeMultiPatch, _selectionOnly);
                   break ;
               case DRAROVEL_ShapeType.Complex :
                renderComplex(
                   _shp as DRAROVEL_ShapeComplex, _source as DRAROVEL_ShapeComplex, _selectionOnly, _outlineMode);
                   break ;
               default    :
                  break ;
             }
          } finally {
            canvas = save_canvas;
          }
        }

        /// <inheritdoc/>
        public override void RenderLabel(
          object _shp
        ) {
          // Label without point collection: renderText runs with _savePoints false and a local
          // array.
          System.Drawing.Point[] points = null ;

          // The label canvas is made current for the whole call and the previous canvas restored
          // afterwards.
          prepareLabelsCanvas();

          var save_canvas = canvas;
          try {
            canvas = canvas_labels;

            switch((_shp as DRAROVEL_Shape).ShapeType) {
              case DRAROVEL_ShapeType.Point :
                renderText(_shp as DRAROVEL_Shape, false, ref points);
                break ;
              case DRAROVEL_ShapeType.MultiPoint :
                renderText(_shp as DRAROVEL_Shape, false, ref points);
                break ;
              case DRAROVEL_ShapeType.Arc :
                renderArcText(_shp as DRAROVEL_ShapeArc, false, ref points);
                break ;
              case DRAROVEL_ShapeType.Polygon :
                renderText(_shp as DRAROVEL_Shape, false, ref points);
                break ;
              case DRAROVEL_ShapeType.MultiPatch :
                renderText(_shp as DRAROVEL_Shape, false, ref points);
                break ;
              case DRAROVEL_ShapeType.Complex :
                renderText(_shp as DRAROVEL_Shape, false, ref points);
                break ;
              default    :
                break ;
            }
          } finally {
            canvas = save_canvas;
          }
        }

        /// <inheritdoc/>
        public override void RenderLabel(
          object                    _shp,
          ref System.Drawing.Point[]              _points
        ) {
          prepareLabelsCanvas();

          var save_canvas = canvas;
          try {
            canvas = canvas_labels;
            // The caller's array is emptied before the label routines get it.
            System.Array.Resize<Point>(ref _points, 0);

            switch((_shp as DRAROVEL_Shape).ShapeType) {
              case DRAROVEL_ShapeType.Point :
                renderText(_shp as DRAROVEL_Shape, true, ref _points);
                break ;
              case DRAROVEL_ShapeType.MultiPoint :
                renderText(_shp as DRAROVEL_Shape, true, ref _points);
                break ;
              case DRAROVEL_ShapeType.Arc :
                renderArcText(_shp as DRAROVEL_ShapeArc, true, ref _points);
                break ;
              case DRAROVEL_ShapeType.Polygon :
                renderText(_shp as DRAROVEL_Shape, true, ref _points);
                break ;
              case DRAROVEL_ShapeType.MultiPatch :
                renderText(_shp as DRAROVEL_Shape, true, ref _points);
                break ;
              case DRAROVEL_ShapeType.Complex :
                renderText(_shp as DRAROVEL_Shape, true, ref _points);
                break ;
              default    :
                break ;
            }
          } finally {
            canvas = save_canvas;
          }
        }

        /// <summary>
        /// Draws the shape's chart through GisDrawChart, centred on the shape's point on surface,
        /// which is also the origin labels keep their gap from. A chart with no size or no values
        /// draws nothing.
        /// </summary>
        private void renderChartShape(
          DRAROVEL_Shape _shp
        ) {
          // A null shape draws nothing.
          if (_shp is null) return ;
          DRAROVEL_ParamsChart prm = _shp.Params.Chart ;
          if ((prm.Size == 0) || LorlaRel.RTL.__Global.IsStringEmpty(prm.Values)) return ;

          DRAROVEL_Point pt = _shp.PointOnShape() ;
          // The centre uses the same map-to-screen formula as vertices, with no offset, and the
          // chart size is passed in pixels.
          Point center = new Point(
            (int)LorlaRel.RTL.__Global.RoundS((pt.X + FExtentX) * FZoom),
            (int)LorlaRel.RTL.__Global.RoundS((-pt.Y + FExtentY) * FZoom)) ;
          LorlaRel.RENNORIX.__Global.GisDrawChart(this, center, TwipsToPixels(prm.Size),
                                                  prm.Style, prm.ValuesInternal, prm.ColorsInternal) ;
        }

        /// <inheritdoc/>
        public override void RenderChart(
          object _shp
        ) {
            // The chart canvas is prepared on first use and made current for the call.
            prepareChartsCanvas() ;
            var save_canvas = canvas;
            try {
              canvas = canvas_charts;
              renderChartShape(_shp as DRAROVEL_Shape);
            } finally {
              canvas = save_canvas;
            }
        }

        /// <inheritdoc/>
        public override void RenderShapeFlashed(
          object _shp
        ) {
          // Renders only the shape's selection. is_flashed makes the selection transparency follow
          // in_paint_extra, as for cached layers, and is cleared even if drawing throws.
          is_flashed = true;
          try {
            RenderShape(_shp, true, DRAROVEL_RendererMultipassMode.Single) ;
          } finally {
             is_flashed = false;
          }
        }

        /// <inheritdoc/>
        public override object RenderBitmapBegin()
        {
          // GDI+ keeps no begin/end state, so the handle is null and RenderBitmapEnd does nothing.
          object handle = null ;
          return handle ;
        }

        /// <inheritdoc/>
        public override void RenderBitmapEnd(
          object _handle
        )
        {
        }

        /// <inheritdoc/>
        public override void RenderBitmap(
          object                _handle,
          int[]                 _bmp,
          Point                 _size,
          Rectangle             _dst,
          DRAROVEL_BitmapFormat     _format,
          DRAROVEL_BitmapLinesOrder _order
        )
        {
          DRAROVEL_Bitmap bmp ;
          int[] pixels = null ;

          // Wraps raw pixels in a temporary bitmap and draws it without smoothing. _size.X *
          // _size.Y values are copied (4 by 3 copies 12), so _bmp must hold at least that many.
          // The bitmap is freed after drawing.
          bmp = new DRAROVEL_Bitmap( _size.X, _size.Y ) ;
          try {
            bmp.LockPixels( ref pixels, true, _format, _order ) ;
            try {
              System.Array.Copy( _bmp, pixels, _size.X * _size.Y ) ;
            } finally {
              bmp.UnlockPixels() ;
            }
            RenderBitmap( _handle, bmp, _dst, false ) ;
          } finally {
            object obj = bmp ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
          }
        }

        /// <inheritdoc/>
        public override void RenderBitmap(
          object      _handle,
          DRAROVEL_Bitmap _bmp,
          Rectangle   _dst,
          bool        _antialias
        )
        {
          // Draws _bmp scaled into _dst on the transparency layer if one is open, otherwise on the
          // current canvas.
          DRAROVEL_CanvasInternal rc ;
          PixelOffsetMode     offset_mode = default(PixelOffsetMode) ;
          InterpolationMode   interpolation = default(InterpolationMode) ;

          if(canvas_transparent is not null) {
            rc = canvas_transparent ;
          } else {
            rc = canvas ;
          }

          // Without anti-aliasing, pixel offset Half and nearest-neighbour interpolation give hard
          // pixel edges when scaling; the previous modes return in finally.
          if( !_antialias ) {
            offset_mode = rc.m_graphics.PixelOffsetMode ;
            rc.m_graphics.PixelOffsetMode = PixelOffsetMode.Half ;
            interpolation = rc.m_graphics.InterpolationMode ;
            rc.m_graphics.InterpolationMode = InterpolationMode.NearestNeighbor ;
          }
          try {
            rc.m_graphics.DrawImage( _bmp.NativeBitmap as Image, _dst ) ;
          } finally {
            if( !_antialias ) {
              rc.m_graphics.InterpolationMode = interpolation ;
              rc.m_graphics.PixelOffsetMode = offset_mode ;
            }
          }
        }

        /// <inheritdoc/>
        public override DRAROVEL_RendererAbstractCache PrepareBitmapCache(
          int[]                 _bmp,
          DRAROVEL_Extent           _extent,
          Point                 _size,
          int                   _serial,
          DRAROVEL_BitmapFormat     _format,
          DRAROVEL_BitmapLinesOrder _order
        )
        {
          // Builds a reusable cache from raw pixels. Unlike RenderBitmap, the bitmap is not freed:
          // the cache keeps it and its native image for RenderBitmapCache.
          DRAROVEL_Bitmap bmp ;
          int[] pixels = null ;
          Image img ;
          DRAROVEL_RendererGdiPlusCache cache ;

          bmp = new DRAROVEL_Bitmap( _size.X, _size.Y ) ;
          bmp.LockPixels( ref pixels, true, _format, _order ) ;
          try {
            System.Array.Copy( _bmp, pixels, _size.X * _size.Y ) ;
          } finally {
            bmp.UnlockPixels() ;
          }
          img = bmp.NativeBitmap as Image ;

          cache = new DRAROVEL_RendererGdiPlusCache( _extent, _size, _serial ) ;
          cache.bitmap = bmp ;
          cache.image = img ;
          return cache ;
        }

        #region private routines

        /// <summary>
        /// Offsets are in 1/128 of the marker size, so ±64 reaches half the size. Integer division
        /// truncates: size 7 with -64 gives -448 / 128 = -3.
        /// </summary>
        internal static int encodeX(ref MarkerContext _m, int _p) {
          if (_p != 0)
            return _m._pt.X + _m.isize * _p / 128 ;
          else
            return _m._pt.X ;
        }

        /// <summary>
        /// Same as encodeX on the y axis, with positive offsets pointing down the screen.
        /// </summary>
        internal static int encodeY(ref MarkerContext _m, int _p) {
          if (_p != 0)
            return _m._pt.Y + _m.isize * _p / 128 ;
          else
            return _m._pt.Y ;
        }

        /// <summary>
        /// Like encodeX and encodeY, except y is subtracted, so positive offsets point up on screen
        /// as in the shape tables below.
        /// </summary>
        internal static Point encodePoint(ref MarkerContext _m, int x, int y) {
          int ret_x, ret_y ;

          if (x != 0)
            ret_x = _m._pt.X + _m.isize * x / 128 ;
          else
            ret_x = _m._pt.X ;

          if (y != 0)
            ret_y = _m._pt.Y - _m.isize * y / 128 ;
          else
            ret_y = _m._pt.Y ;

          return LorlaRel.RTL.__Global.Point(ret_x, ret_y) ;
        }

        /// <summary>
        /// Markers of 8 pixels and more. Boxes and circles use the rectangle and ellipse helpers;
        /// crosses and triangles are filled polygons outlined with the current pen.
        /// </summary>
        private void renderNewMarker(
          ref MarkerContext _m
        )
        {
          switch(_m.style) {
            case DRAROVEL_MarkerStyle.Box :
              drawRect(encodeX(ref _m, -64),
                encodeY(ref _m, -64),
                encodeX(ref _m, 64),
                encodeY(ref _m, 64)
                );
              break ;
            case DRAROVEL_MarkerStyle.Circle :
              drawEllipse(encodeX(ref _m, -64),
                encodeY(ref _m, -64),
                encodeX(ref _m, 64),
                encodeY(ref _m, 64)
                );
              break ;
            case DRAROVEL_MarkerStyle.Cross :
              // The cross is one 12-vertex outline whose arms are a quarter of the size wide (±16
              // of 128).
              drawGDIPolygon(new Point[]{
                  encodePoint(ref _m, -16, 64),
                  encodePoint(ref _m, 16, 64),
                  encodePoint(ref _m, 16, 16),
                  encodePoint(ref _m, 64, 16),
                  encodePoint(ref _m, 64, -16),
                  encodePoint(ref _m, 16, -16),
                  encodePoint(ref _m, 16, -64),
                  encodePoint(ref _m, -16, -64),
                  encodePoint(ref _m, -16, -16),
                  encodePoint(ref _m, -64, -16),
                  encodePoint(ref _m, -64, 16),
                  encodePoint(ref _m, -16, 16)
                }
              );
              break ;
            case DRAROVEL_MarkerStyle.DiagCross :
              // The diagonal cross is a 12-vertex outline of an X, with each arm reaching out to
              // ±56 of 128 along the diagonals.
              drawGDIPolygon(new Point[]{
                  encodePoint(ref _m, -56, 34),
                  encodePoint(ref _m, -34, 56),
                  encodePoint(ref _m, 0, 22),
                  encodePoint(ref _m, 34, 56),
                  encodePoint(ref _m, 56, 34),
                  encodePoint(ref _m, 22, 0),
                  encodePoint(ref _m, 56, -34),
                  encodePoint(ref _m, 34, -56),
                  encodePoint(ref _m, 0, -22),
                  encodePoint(ref _m, -34, -56),
                  encodePoint(ref _m, -56, -34),
                  encodePoint(ref _m, -22, 0)
                }
              );
              break ;
            case DRAROVEL_MarkerStyle.TriangleUp :
              drawGDIPolygon(new Point[]{
                  encodePoint(ref _m, -64, -64),
                  encodePoint(ref _m, 0, 64),
                  encodePoint(ref _m, 64, -64)
                }
              );
              break ;
            case DRAROVEL_MarkerStyle.TriangleDown :
              drawGDIPolygon(new Point[]{
                  encodePoint(ref _m, 0, -64),
                  encodePoint(ref _m, -64, 64),
                  encodePoint(ref _m, 64, 64)
                }
              );
              break ;
            case DRAROVEL_MarkerStyle.TriangleLeft :
              drawGDIPolygon(new Point[]{
                  encodePoint(ref _m, -64, 0),
                  encodePoint(ref _m, 64, 64),
                  encodePoint(ref _m, 64, -64)
                }
              );
              break ;
            case DRAROVEL_MarkerStyle.TriangleRight :
              drawGDIPolygon(new Point[]{
                  encodePoint(ref _m, -64, 64),
                  encodePoint(ref _m, 64, 0),
                  encodePoint(ref _m, -64, -64)
                }
              );
              break ;
          }
        }

        /// <summary>
        /// Markers under 8 pixels. When the outline width is 0 or the marker is under 3 pixels, the
        /// pen is reset to the marker colour and pattern with width TwipsToPixels(-1). Crosses are
        /// then drawn as two lines with that pen and no fill.
        /// </summary>
        private void renderOldMarker(
          ref MarkerContext _m
        ) {
          if ((_m._marker.OutlineWidth == 0) || (_m.isize < 3))
            fillPen(canvas, _m._marker.Color, DRAROVEL_PenStyle.Solid, null, _m._marker.Pattern,
              DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round, TwipsToPixels(-1));

          switch(_m.style) {
            case DRAROVEL_MarkerStyle.Box :
              drawRect(encodeX(ref _m, -64),
                encodeY(ref _m, -64),
                encodeX(ref _m, 64),
                encodeY(ref _m, 64)
                );
              break ;
            case DRAROVEL_MarkerStyle.Circle :
              drawEllipse(encodeX(ref _m, -64),
                encodeY(ref _m, -64),
                encodeX(ref _m, 64),
                encodeY(ref _m, 64)
                );
              break ;
            case DRAROVEL_MarkerStyle.Cross :
              // Cross: one vertical and one horizontal line through the centre, each the full
              // marker size.
              drawGDIPolyline(new Point[]{
                  encodePoint(ref _m, 0, 64),
                  encodePoint(ref _m, 0, -64)
                },
                2
              );

              drawGDIPolyline(new Point[]{
                  encodePoint(ref _m, -64, 0),
                  encodePoint(ref _m, 64, 0),
                },
                2
              );
              break ;
            case DRAROVEL_MarkerStyle.DiagCross :
              // Diagonal cross: two corner-to-corner lines at ±56/128 of the size.
              drawGDIPolyline(new Point[]{
                  encodePoint(ref _m, -56, 56),
                  encodePoint(ref _m, 56, -56),
                },
                 2
              );

              drawGDIPolyline(new Point[]{
                  encodePoint(ref _m, -56, -56),
                  encodePoint(ref _m, 56, 56),
                },
                2
              );
             break ;
            case DRAROVEL_MarkerStyle.TriangleUp :
              drawGDIPolygon(new Point[]{
                  encodePoint(ref _m, -64, -64),
                  encodePoint(ref _m, 0, 64),
                  encodePoint(ref _m, 64, -64)
                }
              );
              break ;
            case DRAROVEL_MarkerStyle.TriangleDown :
              drawGDIPolygon(new Point[]{
                  encodePoint(ref _m, 0, -64),
                  encodePoint(ref _m, -64, 64),
                  encodePoint(ref _m, 64, 64)
                }
              );
              break ;
            case DRAROVEL_MarkerStyle.TriangleLeft :
              drawGDIPolygon(new Point[]{
                  encodePoint(ref _m, -64, 0),
                  encodePoint(ref _m, 64, 64),
                  encodePoint(ref _m, 64, -64)
                }
              );
              break ;
            case DRAROVEL_MarkerStyle.TriangleRight :
              drawGDIPolygon(new Point[]{
                  encodePoint(ref _m, -64, 64),
                  encodePoint(ref _m, 64, 0),
                  encodePoint(ref _m, -64, -64)
                }
              );
              break ;
          }
        }

        /// <summary>
        /// Pixel position of vertex _index in part 0, plus the offset already in _pos; points and
        /// multipoints read every vertex from part 0.
        /// </summary>
        private void computePointPosition(
          DRAROVEL_Shape        _shp,
          int               _index,
          ref PointPosition _pos
        ) {
          double x = 0 ;
          double y = 0 ;

          _shp.GetPointEx(0, _index, ref x, ref y) ;
          _pos.pt_x = (int)(LorlaRel.RTL.__Global.RoundS((x + FExtentX) * FZoom) + _pos.offset.X) ;
          _pos.pt_y = (int)(LorlaRel.RTL.__Global.RoundS((-y + FExtentY) * FZoom) + _pos.offset.Y) ;
        }

        /// <summary>
        /// Draws one point: its symbol or marker unless only the selection is wanted, then the
        /// selection marker when the shape is selected or _selectionOnly is set.
        /// </summary>
        private void drawPoint(
          ref PointContext _ctx
        ) {
          var pos = new PointPosition() ;
          int size ;

          // Pen and brush are both on for markers, since drawRect, drawEllipse and drawGDIPolygon
          // test these flags.
          canvas.m_penused = true ;
          canvas.m_brushused = true ;
          pos.offset = getOffsetPoint(_ctx.params_marker) ;

          computePointPosition(_ctx._shp, 0, ref pos) ;

          // A marker size of -268435455 makes the layer's selection width the marker size.
          if (_ctx.params_marker.Size != -268435455)
            size = TwipsToPixels(_ctx.params_marker.Size) ;
          else
            size = TwipsToPixels(_ctx._shp.Layer.SelectionWidth) ;

          if (!_ctx._selectionOnly) {
            if (_ctx.params_marker.Symbol is not null) {
              _ctx.angle = _ctx.params_marker.SymbolRotate ;
              // Symbol rotation follows the same mode rules as label rotation in renderText.
              switch ((int)_ctx._shp.Layer.SymbolingMode) {
                case 1 :
                  if (_ctx.params_marker.SymbolRotateIndirect)
                    _ctx.angle = _ctx.params_marker.SymbolRotate + Viewer.RotationAngle ;
                  break ;
                case 2 :
                  if (_ctx.params_marker.SymbolRotateIndirect || (_ctx.angle != 0))
                    _ctx.angle = _ctx.params_marker.SymbolRotate + Viewer.RotationAngle ;
                  break ;
                case 3 :
                  _ctx.angle = _ctx.params_marker.SymbolRotate + Viewer.RotationAngle ;
                  break ;
              }
              // A symbol is drawn between Prepare and Unprepare; Prepare takes the raw size,
              // colours and angle, and Draw takes the pixel position.
              _ctx.params_marker.Symbol.Prepare(
                Viewer, _ctx.params_marker.Size,
                _ctx.params_marker.Color, _ctx.params_marker.OutlineColor,
                _ctx.angle, 0, DRAROVEL_LabelPosition.MiddleCenter, true, this
              ) ;
              _ctx.params_marker.Symbol.Draw(pos.pt_x, pos.pt_y) ;
              _ctx.params_marker.Symbol.Unprepare() ;
            }
            else {
              // Plain markers: the fill comes from colour, bitmap or pattern, and the outline uses
              // square caps and mitre joins.
              fillBrush(canvas, _ctx.params_marker.Color,
                        _ctx.params_marker.Bitmap, _ctx.params_marker.Pattern) ;
              fillPen(canvas, _ctx.params_marker.OutlineColor, _ctx.params_marker.OutlineStyle,
                      _ctx.params_marker.OutlineBitmap, _ctx.params_marker.OutlinePattern,
                      DRAROVEL_LineCap.Square, DRAROVEL_LineJoin.Miter,
                      TwipsToPixels(_ctx.params_marker.OutlineWidth)) ;
              drawMarker(_ctx.params_marker.Style, size,
                         LorlaRel.RTL.__Global.Point(pos.pt_x, pos.pt_y), false, _ctx.params_marker) ;
            }
          }

          if (_ctx._shp.IsSelected || _ctx._selectionOnly) {
            // For cached or flashed layers, the colour is made translucent only in paint-extra
            // drawing; for other layers, _use_transparency is true.
            prepareSelectedCanvas(
              (_ctx._shp.Layer.CachedPaint || is_flashed) ? in_paint_extra : true,
              in_paint_extra, _ctx._shp
            ) ;
            // The selection marker is outlined at the layer selection width and filled, unless
            // SelectionOutlineOnly asks for a Clear brush.
            fillPen(canvas_selected, color_selected, DRAROVEL_PenStyle.Solid, null,
                    DRAROVEL_BrushStyle.Solid, DRAROVEL_LineCap.Square, DRAROVEL_LineJoin.Miter,
                    TwipsToPixels(_ctx._shp.Layer.SelectionWidth)) ;
            if (_ctx._shp.Layer.SelectionOutlineOnly)
              fillBrush(canvas_selected, color_selected, null, DRAROVEL_BrushStyle.Clear) ;
            else
              fillBrush(canvas_selected, color_selected, null, DRAROVEL_BrushStyle.Solid) ;
            drawMarker(_ctx.params_marker.Style, size,
                       LorlaRel.RTL.__Global.Point(pos.pt_x, pos.pt_y), true, _ctx.params_marker) ;
          }
        }

        /// <summary>
        /// Multipoint version of drawPoint. Pen, brush and symbol are set up once and every point
        /// is drawn with them; plain markers here use round caps and joins.
        /// </summary>
        private void drawPoints(
          ref MultiPointContext _ctx
        ) {
          var pos = new PointPosition() ;
          int i, size, count ;

          canvas.m_penused = true ;
          canvas.m_brushused = true ;
          pos.offset = getOffsetPoint(_ctx.params_marker) ;

          if (_ctx.params_marker.Size != -268435455)
            size = TwipsToPixels(_ctx.params_marker.Size) ;
          else
            size = TwipsToPixels(_ctx._shp.Layer.SelectionWidth) ;

          count = _ctx._shp.GetNumPoints() ;

          if (_ctx.params_marker.Symbol is not null) {
            _ctx.angle = _ctx.params_marker.SymbolRotate ;
            switch ((int)_ctx._shp.Layer.SymbolingMode) {
              case 1 :
                if (_ctx.params_marker.SymbolRotateIndirect)
                  _ctx.angle = _ctx.params_marker.SymbolRotate + Viewer.RotationAngle ;
                break ;
              case 2 :
                if (_ctx.params_marker.SymbolRotateIndirect || (_ctx.angle != 0))
                  _ctx.angle = _ctx.params_marker.SymbolRotate + Viewer.RotationAngle ;
                break ;
              case 3 :
                _ctx.angle = _ctx.params_marker.SymbolRotate + Viewer.RotationAngle ;
                break ;
            }
            _ctx.params_marker.Symbol.Prepare(
              Viewer, _ctx.params_marker.Size,
              _ctx.params_marker.Color, _ctx.params_marker.OutlineColor,
              _ctx.angle, 0, DRAROVEL_LabelPosition.MiddleCenter, true, this
            ) ;
            // The symbol is prepared once and drawn at every point.
            for (i = 0; i < count; i++) {
              computePointPosition(_ctx._shp, i, ref pos) ;
              _ctx.params_marker.Symbol.Draw(pos.pt_x, pos.pt_y) ;
            }
            _ctx.params_marker.Symbol.Unprepare() ;
          }
          else {
            fillBrush(canvas, _ctx.params_marker.Color,
                      _ctx.params_marker.Bitmap, _ctx.params_marker.Pattern) ;
            fillPen(canvas, _ctx.params_marker.OutlineColor, _ctx.params_marker.OutlineStyle,
                    _ctx.params_marker.OutlineBitmap, _ctx.params_marker.OutlinePattern,
                    DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round,
                    TwipsToPixels(_ctx.params_marker.OutlineWidth)) ;
            for (i = 0; i < count; i++) {
              computePointPosition(_ctx._shp, i, ref pos) ;
              drawMarker(_ctx.params_marker.Style, size,
                         LorlaRel.RTL.__Global.Point(pos.pt_x, pos.pt_y), false, _ctx.params_marker) ;
            }
          }

          // Selection markers are drawn for all points after all normal markers.
          if (_ctx._shp.IsSelected || _ctx._selectionOnly) {
            prepareSelectedCanvas(
              (_ctx._shp.Layer.CachedPaint || is_flashed) ? in_paint_extra : true,
              in_paint_extra, _ctx._shp
            ) ;
            fillPen(canvas_selected, color_selected, DRAROVEL_PenStyle.Solid, null,
                    DRAROVEL_BrushStyle.Solid, DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round,
                    TwipsToPixels(_ctx._shp.Layer.SelectionWidth)) ;
            if (_ctx._shp.Layer.SelectionOutlineOnly)
              fillBrush(canvas_selected, color_selected, null, DRAROVEL_BrushStyle.Clear) ;
            else
              fillBrush(canvas_selected, color_selected, null, DRAROVEL_BrushStyle.Solid) ;
            for (i = 0; i < count; i++) {
              computePointPosition(_ctx._shp, i, ref pos) ;
              drawMarker(_ctx.params_marker.Style, size,
                         LorlaRel.RTL.__Global.Point(pos.pt_x, pos.pt_y), true, _ctx.params_marker) ;
            }
          }
        }

        /// <summary>
        /// Draws a line shape part by part: an optional outline pass, the line pass, then the
        /// selection, all from the same thinned points.
        /// </summary>
        private void drawArcs(
          ref ArcContext _ctx
        ) {
          var buf = new ArcBuffers() ;
          int part, count, count_f, width, parts ;

          canvas.m_penused = true ;
          canvas.m_brushused = true ;
          buf.offset = getOffsetPoint(_ctx.params_line) ;

          parts = _ctx._shp.GetNumParts() ;
          for (part = 0; part < parts; part++) {
            // The buffer is grown back to the part size each time, because prepareArcPoints
            // shrinks it to the number of points kept.
            System.Array.Resize<Point>(ref buf.draw_buf, _ctx._shp.GetPartSize(part)) ;
            count = prepareArcPoints(ref _ctx, ref buf, points_belowtreshold, part) ;
            if (count < 1) continue ;

            if (!_ctx._selectionOnly) {
              // The outline pass draws a wider line under the main one, sized as width plus twice
              // the outline: 3 + 2 * 1 = 5 pixels. It is skipped for line symbols and for a zero
              // outline.
              if (((_ctx._outlineMode & DRAROVEL_RendererMultipassMode.Outline) != 0) &&
                  (_ctx.params_line.OutlineWidth != 0) &&
                  (_ctx.params_line.Symbol is null)) {
                // Caps are round when this call draws only the outline pass, and flat when the
                // line pass follows in the same call.
                if ((_ctx._outlineMode & DRAROVEL_RendererMultipassMode.Line) == 0)
                  fillPen(canvas, _ctx.params_line.OutlineColor, _ctx.params_line.OutlineStyle,
                          _ctx.params_line.OutlineBitmap, _ctx.params_line.OutlinePattern,
                          DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round,
                          TwipsToPixels(_ctx.params_line.Width) +
                          2 * TwipsToPixels(_ctx.params_line.OutlineWidth)) ;
                else
                  fillPen(canvas, _ctx.params_line.OutlineColor, _ctx.params_line.OutlineStyle,
                          _ctx.params_line.OutlineBitmap, _ctx.params_line.OutlinePattern,
                          DRAROVEL_LineCap.Flat, DRAROVEL_LineJoin.Round,
                          TwipsToPixels(_ctx.params_line.Width) +
                          2 * TwipsToPixels(_ctx.params_line.OutlineWidth)) ;
                drawGDIPolyline(buf.draw_buf, count) ;
              }

              if ((_ctx._outlineMode & DRAROVEL_RendererMultipassMode.Line) != 0) {
                // Line symbols use unrounded float points, thinned separately, and are drawn
                // through DRAROVEL_SymbolLineHelper.
                if (_ctx.params_line.Symbol is not null) {
                  _ctx.params_line.Symbol.Prepare(
                    Viewer, _ctx.params_line.Width,
                    _ctx.params_line.Color, _ctx.params_line.OutlineColor,
                    _ctx.params_line.SymbolRotate, _ctx.params_line.SymbolGap,
                    DRAROVEL_LabelPosition.MiddleCenter, false, this
                  ) ;
                  System.Array.Resize<PointF>(ref buf.draw_bufF, _ctx._shp.GetPartSize(part)) ;
                  count_f = prepareArcPointsF(ref _ctx, ref buf, points_belowtreshold, part) ;
                  DRAROVEL_SymbolLineHelper.DrawLine(Viewer, buf.draw_bufF, _ctx.params_line.Symbol, count_f) ;
                  _ctx.params_line.Symbol.Unprepare() ;
                }
                else {
                  // The plain line pass uses round caps and joins at the line width, reusing the
                  // points of the outline pass.
                  fillPen(canvas, _ctx.params_line.Color, _ctx.params_line.Style,
                          _ctx.params_line.Bitmap, _ctx.params_line.Pattern,
                          DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round,
                          TwipsToPixels(_ctx.params_line.Width)) ;
                  drawGDIPolyline(buf.draw_buf, count) ;
                }
              }
            }

            // The selection is drawn per part on canvas_selected, after that part's normal
            // drawing.
            if (_ctx._shp.IsSelected || _ctx._selectionOnly) {
              prepareSelectedCanvas(
                (_ctx._shp.Layer.CachedPaint || is_flashed) ? in_paint_extra : true,
                in_paint_extra, _ctx._shp
              ) ;
              // The selection width is the layer selection width plus the line width and twice its
              // outline, unless either is -268435455. For example, 2 + 3 + 2 * 1 = 7 pixels.
              width = TwipsToPixels(_ctx._shp.Layer.SelectionWidth) ;
              if ((_ctx.params_line.Width != -268435455) && (_ctx.params_line.OutlineWidth != -268435455))
                width = width + TwipsToPixels(_ctx.params_line.Width) +
                        2 * TwipsToPixels(_ctx.params_line.OutlineWidth) ;

              // Points are prepared again because the buffer was cut to the previous count.
              System.Array.Resize<Point>(ref buf.draw_buf, _ctx._shp.GetPartSize(part)) ;
              count = prepareArcPoints(ref _ctx, ref buf, points_belowtreshold, part) ;
              if (count < 1) continue ;

              fillPen(canvas_selected, color_selected, DRAROVEL_PenStyle.Solid, null,
                      DRAROVEL_BrushStyle.Solid, DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round, width) ;
              drawGDIPolyline(buf.draw_buf, count, canvas_selected) ;
            }
          }
        }

        /// <summary>
        /// Converts one part to pixels and thins it. The first and last points are kept, and a
        /// middle point is kept only when its Manhattan distance from the last kept point exceeds
        /// the threshold. With threshold 1, (0,0), (1,0), (2,0), (2,5) keep (0,0), (2,0) and (2,5),
        /// because (1,0) is only 1 away. The pass repeats with the threshold one higher while
        /// 20000000 or more points are kept.
        /// </summary>
        private int prepareArcPoints(
          ref ArcContext _ctx,
          ref ArcBuffers _buf,
          int            _threshold,
          int            _part
        ) {
          int part_size, threshold, i, count ;
          double x = 0 ;
          double y = 0 ;
          int px, py ;
          int last_x = 0 ;
          int last_y = 0 ;
          int dist ;

          part_size = _ctx._shp.GetPartSize(_part) ;
          if (part_size <= 0) return 0 ;

          threshold = _threshold ;
          do {
            count = 0 ;
            for (i = 0; i < part_size; i++) {
              _ctx._shp.GetPointEx(_part, i, ref x, ref y) ;
              // The offset is added after rounding, so every point moves by the same whole number
              // of pixels.
              px = (int)(LorlaRel.RTL.__Global.RoundS((x + FExtentX) * FZoom) + _buf.offset.X) ;
              py = (int)(LorlaRel.RTL.__Global.RoundS((-y + FExtentY) * FZoom) + _buf.offset.Y) ;
              if (i == 0) {
                _buf.draw_buf[count] = LorlaRel.RTL.__Global.Point(px, py) ;
                last_x = px ;
                last_y = py ;
                count++ ;
              }
              else if (i < part_size - 1) {
                dist = LorlaRel.RTL.__Global.Abs(px - last_x) + LorlaRel.RTL.__Global.Abs(py - last_y) ;
                if (dist > threshold) {
                  _buf.draw_buf[count] = LorlaRel.RTL.__Global.Point(px, py) ;
                  last_x = px ;
                  last_y = py ;
                  count++ ;
                }
              }
              else {
                _buf.draw_buf[count] = LorlaRel.RTL.__Global.Point(px, py) ;
                count++ ;
              }
            }
            threshold++ ;
          } while (count >= 20000000) ;

          // Trims the buffer to the count, which is why callers grow it again before each use.
          System.Array.Resize<Point>(ref _buf.draw_buf, count) ;
          return count ;
        }

        /// <summary>
        /// Float version of prepareArcPoints for line symbols; coordinates stay unrounded and only
        /// the distance test is rounded.
        /// </summary>
        private int prepareArcPointsF(
          ref ArcContext _ctx,
          ref ArcBuffers _buf,
          int            _threshold,
          int            _part
        ) {
          int part_size, threshold, i, count ;
          double x = 0 ;
          double y = 0 ;
          float px, py ;
          float last_x = 0 ;
          float last_y = 0 ;
          int dist ;

          part_size = _ctx._shp.GetPartSize(_part) ;
          if (part_size <= 0) return 0 ;

          threshold = _threshold ;
          do {
            count = 0 ;
            for (i = 0; i < part_size; i++) {
              _ctx._shp.GetPointEx(_part, i, ref x, ref y) ;
              px = (float)((x + FExtentX) * FZoom + _buf.offset.X) ;
              py = (float)((-y + FExtentY) * FZoom + _buf.offset.Y) ;
              if (i == 0) {
                _buf.draw_bufF[count] = LorlaRel.RTL.__Global.PointF(px, py) ;
                last_x = px ;
                last_y = py ;
                count++ ;
              }
              else if (i < part_size - 1) {
                dist = (int)LorlaRel.RTL.__Global.RoundS(
                         LorlaRel.RTL.__Global.Abs((double)(px - last_x)) +
                         LorlaRel.RTL.__Global.Abs((double)(py - last_y))) ;
                if (dist > threshold) {
                  _buf.draw_bufF[count] = LorlaRel.RTL.__Global.PointF(px, py) ;
                  last_x = px ;
                  last_y = py ;
                  count++ ;
                }
              }
              else {
                _buf.draw_bufF[count] = LorlaRel.RTL.__Global.PointF(px, py) ;
                count++ ;
              }
            }
            threshold++ ;
          } while (count >= 20000000) ;

          System.Array.Resize<PointF>(ref _buf.draw_bufF, count) ;
          return count ;
        }

        /// <summary>
        /// Copies the _count points starting at _offset into a new array and adds them as one
        /// closed figure.
        /// </summary>
        private static void addPolygonToPath(
          GraphicsPath _path,
          Point[]      _points,
          int          _offset,
          int          _count
        ) {
          Point[] pts = null ;

          System.Array.Resize<Point>(ref pts, _count) ;
          for (int i = 0; i < _count; i++)
            pts[i] = _points[_offset + i] ;
          _path.AddPolygon(pts) ;
        }

        /// <summary>
        /// Draws a polygon: the fill (plain, pattern, bitmap, symbol or hatch), then the outline,
        /// then the selection. Each step thins the points with its own threshold and changes the
        /// canvas pen or brush flag only while it runs.
        /// </summary>
        private void drawPolygon(
          ref PolygonContext _ctx
        ) {
          var buf = new PolygonBuffers() ;
          int c, d, e ;
          PointF[] pts = null ;
          int threshold, width ;

          canvas.m_penused = true ;
          canvas.m_brushused = true ;
          buf.offset = getOffsetPoint(_ctx.params_area) ;

          if (!_ctx._selectionOnly) {
            // Normal drawing thins with points_belowtreshold. If no part is left, the method
            // returns, so neither the outline nor the selection is drawn.
            buf.num_parts = preparePolygonPoints(ref _ctx, ref buf, points_belowtreshold) ;
            if (buf.num_parts < 1) return ;

            if (_ctx.params_area.Symbol is not null) {
              if (_ctx.params_area.Symbol is DRAROVEL_SymbolHatch)
                drawPolygonHatch(ref _ctx, ref buf) ;
              else
                drawPolygonSymbol(ref _ctx, ref buf) ;
            }
            else {
              // The fill pass runs with the pen off, so only the area is painted; the flag returns
              // in finally.
              canvas.m_penused = false ;
              try {
                // A bitmap fill is used only when the layer exists and its 3D mode is not Dem;
                // otherwise the colour and pattern are used.
                if (!DRAROVEL_Bitmap.IsNilOrEmpty(_ctx.params_area.Bitmap) &&
                    (_ctx._shp.Layer is not null) &&
                    (_ctx._shp.Layer.View3D.Mode != DRAROVEL_3DLayerType.Dem))
                  fillBrush(canvas, _ctx.params_area.Color, _ctx.params_area.Bitmap, _ctx.params_area.Pattern) ;
                else
                  fillBrush(canvas, _ctx.params_area.Color, null, _ctx.params_area.Pattern) ;
                fillGDIPolyPolygon(buf.draw_buf, buf.part_buf, buf.num_parts) ;
              } finally {
                canvas.m_penused = true ;
              }
            }

            // A symbol outline is drawn along each part's points with DRAROVEL_SymbolLineHelper,
            // between Prepare and Unprepare.
            if (_ctx.params_area.OutlineSymbol is not null) {
              _ctx.params_area.OutlineSymbol.Prepare(
                Viewer, _ctx.params_area.OutlineWidth,
                _ctx.params_area.OutlineColor, _ctx.params_area.OutlineColor,
                _ctx.params_area.OutlineSymbolRotate, _ctx.params_area.OutlineSymbolGap,
                DRAROVEL_LabelPosition.MiddleCenter, false, this
              ) ;
              e = 0 ;
              preparePolygonPointsF(ref _ctx, ref buf, points_belowtreshold) ;
              // Parts are cut out of draw_buf in order: e starts at 0 and advances by each part
              // length.
              for (c = 0; c < buf.num_parts; c++) {
                System.Array.Resize<PointF>(ref pts, buf.part_buf[c]) ;
                for (d = 0; d < buf.part_buf[c]; d++)
                  pts[d] = buf.draw_buf[e + d] ;
                DRAROVEL_SymbolLineHelper.DrawLine(Viewer, pts, _ctx.params_area.OutlineSymbol, buf.part_buf[c]) ;
                e += buf.part_buf[c] ;
              }
              _ctx.params_area.OutlineSymbol.Unprepare() ;
            }
            else {
              // The outline pass runs with the brush off, so fillGDIPolyPolygon only strokes.
              canvas.m_brushused = false ;
              try {
                // With no visible outline and a plain solid fill, a fully opaque colour (alpha
                // 255) gets a 1-pixel outline in the fill colour, and a translucent colour gets
                // none.
                if (((_ctx.params_area.OutlineWidth == 0) ||
                     (_ctx.params_area.OutlineStyle == DRAROVEL_PenStyle.Clear)) &&
                    (_ctx.params_area.Symbol is null) &&
                    (_ctx.params_area.Bitmap is null) &&
                    (_ctx.params_area.Pattern == DRAROVEL_BrushStyle.Solid)) {
                  if (_ctx.params_area.Color.A == 255) {
                    fillPen(canvas, _ctx.params_area.Color, DRAROVEL_PenStyle.Solid, null,
                            DRAROVEL_BrushStyle.Solid, DRAROVEL_LineCap.Flat, DRAROVEL_LineJoin.Round,
                            TwipsToPixels(1)) ;
                    fillGDIPolyPolygon(buf.draw_buf, buf.part_buf, buf.num_parts) ;
                  }
                }
                else if ((_ctx.params_area.OutlineWidth != 0) &&
                         (_ctx.params_area.OutlineStyle != DRAROVEL_PenStyle.Clear)) {
                  fillPen(canvas, _ctx.params_area.OutlineColor, _ctx.params_area.OutlineStyle,
                          _ctx.params_area.OutlineBitmap, _ctx.params_area.OutlinePattern,
                          DRAROVEL_LineCap.Flat, DRAROVEL_LineJoin.Round,
                          TwipsToPixels(_ctx.params_area.OutlineWidth)) ;
                  fillGDIPolyPolygon(buf.draw_buf, buf.part_buf, buf.num_parts) ;
                }
              } finally {
                canvas.m_brushused = true ;
              }
            }
          }

          if (_ctx._shp.IsSelected || _ctx._selectionOnly) {
            prepareSelectedCanvas(
              (_ctx._shp.Layer.CachedPaint || is_flashed) ? in_paint_extra : true,
              in_paint_extra, _ctx._shp
            ) ;
            width = TwipsToPixels(_ctx._shp.Layer.SelectionWidth) ;
            // Filled selections may thin more. The threshold is at least points_threshold and at
            // most the smaller of a quarter of the selection width and a tenth of the shape's
            // visible extent's larger side in pixels. Width 8 and a 100-unit side at zoom 0.5 give
            // Max(2, Min(2, 5)) = 2.
            if (!_ctx._shp.Layer.SelectionOutlineOnly) {
              DRAROVEL_Extent ext = LorlaRel.RENNORIX.__Global.GisCommonExtent(Viewer.VisibleExtent, _ctx._shp.Extent) ;
              threshold = (int)LorlaRel.RTL.__Global.TruncS(
                LorlaRel.RTL.__Global.Max(
                  (double)points_threshold,
                  LorlaRel.RTL.__Global.Min(
                    (double)(width / 4),
                    LorlaRel.RTL.__Global.Max(ext.XMax - ext.XMin, ext.YMax - ext.YMin) * FZoom / 10
                  )
                )
              ) ;
            }
            else
              threshold = points_belowtreshold ;

            // The outline width is added unless it is -268435455.
            if (_ctx.params_area.OutlineWidth != -268435455)
              width += TwipsToPixels(_ctx.params_area.OutlineWidth) ;

            // Points are thinned again with the selection threshold before the selection fill and
            // outline.
            buf.num_parts = preparePolygonPoints(ref _ctx, ref buf, threshold) ;
            if (buf.num_parts < 1) return ;

            if (_ctx._shp.Layer.SelectionOutlineOnly)
              fillBrush(canvas_selected, color_selected, null, DRAROVEL_BrushStyle.Clear) ;
            else
              fillBrush(canvas_selected, color_selected, null, DRAROVEL_BrushStyle.Solid) ;
            fillPen(canvas_selected, color_selected, DRAROVEL_PenStyle.Solid, null,
                    DRAROVEL_BrushStyle.Solid, DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round, width) ;
            fillGDIPolyPolygon(buf.draw_buf, buf.part_buf, buf.num_parts, canvas_selected) ;
          }
        }

        /// <summary>
        /// Converts the chosen parts to pixels and thins them into draw_buf. Kept parts are
        /// appended back to back, with their lengths in part_buf and 1 in hole_buf. The first point
        /// is written only once a later point passes the distance test, so a part that collapses
        /// within the threshold adds nothing. Returns the number of parts kept.
        /// </summary>
        private int preparePolygonPoints(
          ref PolygonContext _ctx,
          ref PolygonBuffers _buf,
          int                _threshold
        ) {
          int part, part_size, threshold, part_count, i ;
          double x = 0 ;
          double y = 0 ;
          int px = 0 ;
          int py = 0 ;
          int dist ;
          int last_x = 0 ;
          int last_y = 0 ;
          int first_x = 0 ;
          int first_y = 0 ;
          int parts = 0 ;
          int pos = 0 ;
          int start = 0 ;
          int first_part, last_part ;

          // Buffers are sized for one part or for the whole shape; everything written fits,
          // because thinning never adds points and the square below needs at most part_size slots.
          if (_ctx._part != -1) {
            System.Array.Resize<Point>(ref _buf.draw_buf, _ctx._shp.GetPartSize(_ctx._part)) ;
            System.Array.Resize<int>(ref _buf.part_buf, 1) ;
            System.Array.Resize<byte>(ref _buf.hole_buf, 1) ;
          }
          else {
            System.Array.Resize<Point>(ref _buf.draw_buf, _ctx._shp.GetNumPoints()) ;
            System.Array.Resize<int>(ref _buf.part_buf, _ctx._shp.GetNumParts()) ;
            System.Array.Resize<byte>(ref _buf.hole_buf, _ctx._shp.GetNumParts()) ;
          }

          if (_ctx._part == -1) {
            first_part = 0 ;
            last_part = _ctx._shp.GetNumParts() - 1 ;
          }
          else {
            first_part = _ctx._part ;
            last_part = _ctx._part ;
          }

          for (part = first_part; part <= last_part; part++) {
            part_size = _ctx._shp.GetPartSize(part) ;
            if (part_size <= 0) continue ;

            threshold = _threshold ;
            // The retry loop raises the threshold while a part keeps 20000000 or more points,
            // restarting the part at start each time.
            do {
              pos = start ;
              part_count = 0 ;
              for (i = 0; i < part_size; i++) {
                _ctx._shp.GetPointEx(part, i, ref x, ref y) ;
                px = (int)(LorlaRel.RTL.__Global.RoundS((x + FExtentX) * FZoom) + _buf.offset.X) ;
                py = (int)(LorlaRel.RTL.__Global.RoundS((-y + FExtentY) * FZoom) + _buf.offset.Y) ;
                if (i == 0) {
                  first_x = px ;
                  first_y = py ;
                  last_x = px ;
                  last_y = py ;
                }
                else if (i < part_size - 1) {
                  dist = LorlaRel.RTL.__Global.Abs(px - last_x) + LorlaRel.RTL.__Global.Abs(py - last_y) ;
                  if (dist > threshold) {
                    if (part_count == 0) {
                      _buf.draw_buf[pos] = new Point(first_x, first_y) ;
                      pos++ ;
                      part_count++ ;
                    }
                    _buf.draw_buf[pos] = new Point(px, py) ;
                    last_x = px ;
                    last_y = py ;
                    pos++ ;
                    part_count++ ;
                  }
                }
                else {
                  // pos 0 means no earlier part wrote anything and this part has written nothing
                  // yet; the first point is then written if the last point is far enough from it.
                  if (pos == 0) {
                    dist = LorlaRel.RTL.__Global.Abs(px - last_x) + LorlaRel.RTL.__Global.Abs(py - last_y) ;
                    if (dist > threshold) {
                      _buf.draw_buf[pos] = LorlaRel.RTL.__Global.Point(first_x, first_y) ;
                      pos++ ;
                    }
                  }
                  // The last point is kept whenever the part already has points.
                  if (part_count > 0) {
                    _buf.draw_buf[pos] = new Point(px, py) ;
                    pos++ ;
                    part_count++ ;
                  }
                }
              }
              threshold++ ;
            } while (part_count >= 20000000) ;

            // When no point has been written at all and the part has more than 4 points, it
            // becomes a 1-pixel closed square of 5 points at the last vertex. part_size > 4
            // guarantees the buffer has room for those 5 points.
            if ((pos == 0) && (part_size > 4)) {
              _buf.draw_buf[pos + 0] = new Point(px    , py    ) ;
              _buf.draw_buf[pos + 1] = new Point(px    , py + 1) ;
              _buf.draw_buf[pos + 2] = new Point(px + 1, py + 1) ;
              _buf.draw_buf[pos + 3] = new Point(px + 1, py    ) ;
              _buf.draw_buf[pos + 4] = new Point(px    , py    ) ;
              pos += 5 ;
              part_count = 5 ;
            }
            start = pos ;
            if (part_count > 0) {
              _buf.part_buf[parts] = part_count ;
              _buf.hole_buf[parts] = 1 ;
              parts++ ;
            }
          }

          // Trims draw_buf to the points written. part_buf and hole_buf keep their length, and
          // only their first parts entries are meaningful.
          System.Array.Resize<Point>(ref _buf.draw_buf, pos) ;
          return parts ;
        }

        /// <summary>
        /// Float version of preparePolygonPoints, filling draw_bufF, part_bufF and hole_bufF; its
        /// buffers are always sized for the whole shape.
        /// </summary>
        private int preparePolygonPointsF(
          ref PolygonContext _ctx,
          ref PolygonBuffers _buf,
          int                _threshold
        ) {
          int part, part_size, threshold, part_count, i ;
          double x = 0 ;
          double y = 0 ;
          float px = 0 ;
          float py = 0 ;
          int dist ;
          float last_x, last_y, first_x, first_y ;
          int pos, parts, start, first_part, last_part ;

          System.Array.Resize<PointF>(ref _buf.draw_bufF, _ctx._shp.GetNumPoints()) ;
          System.Array.Resize<int>(ref _buf.part_bufF, _ctx._shp.GetNumParts()) ;
          System.Array.Resize<byte>(ref _buf.hole_bufF, _ctx._shp.GetNumParts()) ;

          pos = 0 ;
          parts = 0 ;
          start = 0 ;
          last_x = 0 ;
          last_y = 0 ;
          first_x = 0 ;
          first_y = 0 ;

          if (_ctx._part == -1) {
            first_part = 0 ;
            last_part = _ctx._shp.GetNumParts() - 1 ;
          }
          else {
            first_part = _ctx._part ;
            last_part = _ctx._part ;
          }

          for (part = first_part; part <= last_part; part++) {
            part_size = _ctx._shp.GetPartSize(part) ;
            if (part_size <= 0) continue ;

            threshold = _threshold ;
            do {
              pos = start ;
              part_count = 0 ;
              for (i = 0; i < part_size; i++) {
                _ctx._shp.GetPointEx(part, i, ref x, ref y) ;
                px = (float)((x + FExtentX) * FZoom + _buf.offset.X) ;
                py = (float)((-y + FExtentY) * FZoom + _buf.offset.Y) ;
                if (i == 0) {
                  first_x = px ;
                  first_y = py ;
                  last_x = px ;
                  last_y = py ;
                }
                else if (i < part_size - 1) {
                  dist = (int)LorlaRel.RTL.__Global.RoundS(
                           LorlaRel.RTL.__Global.Abs((double)(px - last_x)) +
                           LorlaRel.RTL.__Global.Abs((double)(py - last_y))) ;
                  if (dist > threshold) {
                    if (part_count == 0) {
                      _buf.draw_bufF[pos] = LorlaRel.RTL.__Global.PointF(first_x, first_y) ;
                      pos++ ;
                      part_count++ ;
                    }
                    _buf.draw_bufF[pos] = LorlaRel.RTL.__Global.PointF(px, py) ;
                    last_x = px ;
                    last_y = py ;
                    pos++ ;
                    part_count++ ;
                  }
                }
                else {
                  if (pos == 0) {
                    dist = (int)LorlaRel.RTL.__Global.RoundS(
                             LorlaRel.RTL.__Global.Abs((double)(px - last_x)) +
                             LorlaRel.RTL.__Global.Abs((double)(py - last_y))) ;
                    if (dist > threshold) {
                      _buf.draw_bufF[pos] = LorlaRel.RTL.__Global.PointF(first_x, first_y) ;
                      pos++ ;
                    }
                  }
                  if (part_count > 0) {
                    _buf.draw_bufF[pos] = LorlaRel.RTL.__Global.PointF(px, py) ;
                    pos++ ;
                    part_count++ ;
                  }
                }
              }
              threshold++ ;
            } while (part_count >= 20000000) ;

            if ((pos == 0) && (part_size > 4)) {
              _buf.draw_bufF[pos + 0] = new PointF(px     , py     ) ;
              _buf.draw_bufF[pos + 1] = new PointF(px     , py + 1f) ;
              _buf.draw_bufF[pos + 2] = new PointF(px + 1f, py + 1f) ;
              _buf.draw_bufF[pos + 3] = new PointF(px + 1f, py     ) ;
              _buf.draw_bufF[pos + 4] = new PointF(px     , py     ) ;
              pos += 5 ;
              part_count = 5 ;
            }
            start = pos ;
            if (part_count > 0) {
              _buf.part_bufF[parts] = part_count ;
              _buf.hole_bufF[parts] = 1 ;
              parts++ ;
            }
          }

          System.Array.Resize<PointF>(ref _buf.draw_bufF, pos) ;
          return parts ;
        }

        /// <summary>
        /// Builds a clip region from the parts flagged in hole_buf and sets it on the canvas for
        /// symbol and hatch fills. The region starts empty but non-null, so addRegion XORs every
        /// part in and a ring inside another cuts it out. The clip is then limited to the screen
        /// rectangle grown by 1 pixel.
        /// </summary>
        private void prepareHolesClip(
          ref PolygonContext _ctx,
          ref PolygonBuffers _buf
        ) {
          var hole = new HoleContext() ;
          int mode ;

          object obj = canvas.m_region ;
          LorlaRel.RTL.__Global.FreeObject(ref obj) ;
          canvas.m_region = obj as Region ;
          canvas.m_region = new Region(new Rectangle(0, 0, 0, 0)) ;

          // hole.isize tracks where each part starts in draw_buf, advancing by every part length
          // whether or not the part is used.
          hole.isize = 0 ;
          for (hole.i = 0; hole.i < _buf.num_parts; hole.i++) {
            if (_buf.hole_buf[hole.i] == 0) {
              hole.isize = hole.isize + _buf.part_buf[hole.i] ;
            }
            else {
              // Mode 0 makes addRegion XOR the part in.
              mode = 0 ;
              prepareHole(ref _buf, ref hole) ;
              addPolygonRegion(hole.localBuf, 0, hole.part_len, mode) ;
              hole.isize = hole.isize + _buf.part_buf[hole.i] ;
            }
          }

          canvas.m_graphics.Clip = canvas.m_region ;
          canvas.m_graphics.IntersectClip(
            new RectangleF(
              _ctx.rect_screen.Left - 1, _ctx.rect_screen.Top - 1,
              _ctx.rect_screen.Right + 1, _ctx.rect_screen.Bottom + 1
            )
          ) ;
        }

        /// <summary>
        /// Copies one part into localBuf for addPolygonRegion. A part whose points all coincide
        /// gets one extra point before and one after. For example, three copies of (5, 5) become
        /// (5, 4), (5, 5), (5, 5), (5, 5), (6, 6). The coordinates of the added first point are
        /// kept at 0 or more.
        /// </summary>
        private static void prepareHole(
          ref PolygonBuffers _buf,
          ref HoleContext    _hole
        ) {
          int d ;
          int single = 1 ;
          Point first = _buf.draw_buf[_hole.isize] ;

          for (d = 1; d < _buf.part_buf[_hole.i]; d++) {
            if ((_buf.draw_buf[_hole.isize + d].X != first.X) ||
                (_buf.draw_buf[_hole.isize + d].Y != first.Y)) {
              single = 0 ;
              break ;
            }
          }

          // single is 1 for a collapsed part and 0 otherwise, giving either two extra points or
          // none.
          _hole.part_len = _buf.part_buf[_hole.i] + 2 * single ;
          System.Array.Resize<Point>(ref _hole.localBuf, _hole.part_len) ;

          for (d = 0; d < _hole.part_len; d++) {
            if ((single == 1) && (d == 0))
              _hole.localBuf[d] = LorlaRel.RTL.__Global.Point(
                LorlaRel.RTL.__Global.Max(0, first.X),
                LorlaRel.RTL.__Global.Max(0, first.Y - 1)) ;
            else if ((single == 1) && (d == _hole.part_len - 1))
              _hole.localBuf[d] = LorlaRel.RTL.__Global.Point(
                LorlaRel.RTL.__Global.Min(first.X + 1, first.X + 1),
                LorlaRel.RTL.__Global.Min(first.Y + 1, first.Y + 1)) ;
            else
              _hole.localBuf[d] = _buf.draw_buf[_hole.isize + d - single] ;
          }
        }

        /// <summary>
        /// Tiles the area symbol over the polygon's screen box, clipped to the polygon by
        /// prepareHolesClip. The step is the symbol size plus its gap. The box is cut at the clip's
        /// right and bottom edges, and the clip is reset to the screen rectangle afterwards.
        /// </summary>
        private void drawPolygonSymbol(
          ref PolygonContext _ctx,
          ref PolygonBuffers _buf
        ) {
          Point step = new Point() ;
          Point start = new Point() ;
          DRAROVEL_Extent ext ;
          double x_min, y_min, x_max, y_max ;
          RectangleF clip ;
          Rectangle rct ;
          int left, top, right, bottom, x, y ;

          _ctx.params_area.Symbol.Prepare(
            Viewer, _ctx.params_area.SymbolSize,
            _ctx.params_area.Color, _ctx.params_area.Color,
            _ctx.params_area.SymbolRotate, 0,
            DRAROVEL_LabelPosition.MiddleCenter, false, this
          ) ;
          prepareHolesClip(ref _ctx, ref _buf) ;

          if (canvas.m_region is not null) {
            step.X = _ctx.params_area.Symbol.Width + TwipsToPixels(_ctx.params_area.SymbolGap) ;
            step.Y = _ctx.params_area.Symbol.Height + TwipsToPixels(_ctx.params_area.SymbolGap) ;

            ext = _ctx._shp.ProjectedExtent ;
            x_min = (ext.XMin + FExtentX) * FZoom ;
            y_min = (-ext.YMax + FExtentY) * FZoom ;

            // A zero symbol size or a non-positive step draws nothing, which also avoids dividing
            // by zero below.
            if ((_ctx.params_area.SymbolSize != 0) && (step.X > 0) && (step.Y > 0)) {
              // start is x_min (or y_min) reduced by whole steps; it becomes the left or top edge
              // when the shape begins off-screen.
              start.X = (int)LorlaRel.RTL.__Global.TruncS(x_min - LorlaRel.RTL.__Global.Int(x_min / step.X) * step.X) ;
              start.Y = (int)LorlaRel.RTL.__Global.TruncS(y_min - LorlaRel.RTL.__Global.Int(y_min / step.Y) * step.Y) ;

              x_max = (ext.XMax + FExtentX) * FZoom ;
              y_max = (-ext.YMin + FExtentY) * FZoom ;
              clip = canvas.m_graphics.ClipBounds ;

              if (x_min < 0)
                left = start.X ;
              else
                left = (int)LorlaRel.RTL.__Global.RoundS(x_min) ;
              if (x_max > clip.Right)
                right = (int)LorlaRel.RTL.__Global.RoundS(clip.Right) ;
              else
                right = (int)LorlaRel.RTL.__Global.RoundS(x_max) ;
              if (y_min < 0)
                top = start.Y ;
              else
                top = (int)LorlaRel.RTL.__Global.RoundS(y_min) ;
              if (y_max > clip.Bottom)
                bottom = (int)LorlaRel.RTL.__Global.RoundS(clip.Bottom) ;
              else
                bottom = (int)LorlaRel.RTL.__Global.RoundS(y_max) ;

              rct = LorlaRel.RTL.__Global.Rect(left, top, right, bottom) ;
              // Symbols are centred half a symbol in from the box corner and repeat every step
              // until half a step past the far edge. A box from 0 to 100 with symbol width 10 and
              // step 20 gives centres 5, 25, 45, 65, 85 and 105.
              for (y = rct.Top + _ctx.params_area.Symbol.Height / 2; y <= rct.Bottom + step.Y / 2; y += step.Y) {
                for (x = rct.Left + _ctx.params_area.Symbol.Width / 2; x <= rct.Right + step.X / 2; x += step.X) {
                  _ctx.params_area.Symbol.Draw(x, y) ;
                }
              }
            }
            canvas.m_graphics.SetClip(_ctx.rect_screen) ;
          }
          _ctx.params_area.Symbol.Unprepare() ;
        }

        /// <summary>
        /// Hatch fill: the symbol is prepared with its gap and drawn once with the box width and
        /// height, clipped to the polygon. The box is found as in drawPolygonSymbol, but its start
        /// is the extent corner itself.
        /// </summary>
        private void drawPolygonHatch(
          ref PolygonContext _ctx,
          ref PolygonBuffers _buf
        ) {
          DRAROVEL_Extent ext ;
          Point start = new Point() ;
          double x_min, y_min, x_max, y_max ;
          RectangleF clip ;
          Rectangle rct ;
          int left, top, right, bottom ;

          _ctx.params_area.Symbol.Prepare(
            Viewer, _ctx.params_area.SymbolSize,
            _ctx.params_area.Color, _ctx.params_area.Color,
            _ctx.params_area.SymbolRotate, _ctx.params_area.SymbolGap,
            DRAROVEL_LabelPosition.MiddleCenter, false, this
          ) ;
          prepareHolesClip(ref _ctx, ref _buf) ;

          if (canvas.m_region is not null) {
            ext = _ctx._shp.ProjectedExtent ;
            x_min = (ext.XMin + FExtentX) * FZoom ;
            y_min = (-ext.YMax + FExtentY) * FZoom ;
            start.X = (int)LorlaRel.RTL.__Global.TruncS(x_min) ;
            start.Y = (int)LorlaRel.RTL.__Global.TruncS(y_min) ;

            x_max = (ext.XMax + FExtentX) * FZoom ;
            y_max = (-ext.YMin + FExtentY) * FZoom ;
            clip = canvas.m_graphics.ClipBounds ;

            if (x_min < 0)
              left = start.X ;
            else
              left = (int)LorlaRel.RTL.__Global.RoundS(x_min) ;
            if (x_max > clip.Right)
              right = (int)LorlaRel.RTL.__Global.RoundS(clip.Right) ;
            else
              right = (int)LorlaRel.RTL.__Global.RoundS(x_max) ;
            if (y_min < 0)
              top = start.Y ;
            else
              top = (int)LorlaRel.RTL.__Global.RoundS(y_min) ;
            if (y_max > clip.Bottom)
              bottom = (int)LorlaRel.RTL.__Global.RoundS(clip.Bottom) ;
            else
              bottom = (int)LorlaRel.RTL.__Global.RoundS(y_max) ;

            rct = LorlaRel.RTL.__Global.Rect(left, top, right, bottom) ;
            _ctx.params_area.Symbol.Draw(rct.Width, rct.Height) ;
            canvas.m_graphics.SetClip(_ctx.rect_screen) ;
          }
          _ctx.params_area.Symbol.Unprepare() ;
        }

        /// <summary>
        /// Measures text as an HTML label limited to _size and returns its bounding size with both
        /// edges counted, so a box from 0 to 49 gives 50.
        /// </summary>
        private Point measureHtmlLabel(
          ref LabelContext    _ctx,
          string              _text,
          Point               _size,
          DRAROVEL_LabelAlignment _align
        ) {
          Rectangle rct ;
          var lbl = new DRAROVEL_HtmlLabel(this, _text, _align, _size.X, _size.Y) ;
          try {
            rct = lbl.BoundingBox ;
          } finally {
            object obj = lbl ;
            LorlaRel.RTL.__Global.FreeObject(ref obj) ;
          }

          Point res = new Point() ;
          res.X = rct.Right - rct.Left + 1 ;
          res.Y = rct.Bottom - rct.Top + 1 ;
          return res ;
        }

        /// <summary>
        /// Draws text as an HTML label filling _rect. When _outline is set, the outline is PPI / 96
        /// pixels thick and at least 1: 96 PPI gives 1 and 192 gives 2. The returned rectangle is
        /// always empty.
        /// </summary>
        private Rectangle drawHtmlLabel(
          ref LabelContext    _ctx,
          string              _text,
          Rectangle           _rect,
          bool                _outline,
          DRAROVEL_LabelAlignment _align,
          double              _angle,
          Point               _offset
        ) {
          int outline ;
          var lbl = new DRAROVEL_HtmlLabel(this, _text, _align,
                                       _rect.Right - _rect.Left + 1,
                                       _rect.Bottom - _rect.Top + 1) ;
          try {
            outline = 0 ;
            if (_outline)
              outline = LorlaRel.RTL.__Global.Max(1, PPI / 96) ;
            lbl.Draw(_rect, 0, _offset, outline, _ctx._shp.Params.Labels.Color) ;
          } finally {
            object obj = lbl ;
            LorlaRel.RTL.__Global.FreeObject(ref obj) ;
          }
          return new Rectangle() ;
        }

        /// <summary>
        /// Tries one label position: the measured box ctx.rct is placed beside the origin (the gap
        /// apart) at _pos, a layer label-position handler may move or resize it, and with the
        /// allocator on its footprint (rotated when the label is) is reserved in the viewer's label
        /// register in map units. Only a reserved, or not allocated, label is drawn: background,
        /// outline and text. Returns false when the position is taken.
        /// </summary>
        private bool renderLabelAtPosition(
          ref LabelContext        _ctx,
          DRAROVEL_LabelPosition  _pos
        ) {
          int origin_x, origin_y ;
          // A rotated canvas already has its origin at the anchor, so positions are worked out
          // around (0, 0).
          if (_ctx.angle == 0) {
            origin_x = _ctx.pt_origin_x ;
            origin_y = _ctx.pt_origin_y ;
          }
          else {
            origin_x = 0 ;
            origin_y = 0 ;
          }
          Rectangle rct = _ctx.rct ;
          int shift_x = 0 ;
          int shift_y = 0 ;
          // With rct (0, 0, 49, 11), gap 7 and origin (100, 200), UpRight gives shift (107, 182),
          // MiddleCenter gives (76, 195) and DownLeft gives (44, 207).
          switch (_pos) {
            case DRAROVEL_LabelPosition.UpLeft :
              shift_x = origin_x - rct.Right - _ctx.gap ;
              shift_y = origin_y - rct.Bottom - _ctx.gap ;
              break ;
            case DRAROVEL_LabelPosition.UpCenter :
              shift_x = origin_x - rct.Right / 2 ;
              shift_y = origin_y - rct.Bottom - _ctx.gap ;
              break ;
            case DRAROVEL_LabelPosition.UpRight :
              shift_x = origin_x + _ctx.gap ;
              shift_y = origin_y - rct.Bottom - _ctx.gap ;
              break ;
            case DRAROVEL_LabelPosition.MiddleLeft :
              shift_x = origin_x - rct.Right - _ctx.gap ;
              shift_y = origin_y - rct.Bottom / 2 ;
              break ;
            case DRAROVEL_LabelPosition.MiddleCenter :
              shift_x = origin_x - rct.Right / 2 ;
              shift_y = origin_y - rct.Bottom / 2 ;
              break ;
            case DRAROVEL_LabelPosition.MiddleRight :
              shift_x = origin_x + _ctx.gap ;
              shift_y = origin_y - rct.Bottom / 2 ;
              break ;
            case DRAROVEL_LabelPosition.DownLeft :
              shift_x = origin_x - rct.Right - _ctx.gap ;
              shift_y = origin_y + _ctx.gap ;
              break ;
            case DRAROVEL_LabelPosition.DownCenter :
              shift_x = origin_x - rct.Right / 2 ;
              shift_y = origin_y + _ctx.gap ;
              break ;
            case DRAROVEL_LabelPosition.DownRight :
              shift_x = origin_x + _ctx.gap ;
              shift_y = origin_y + _ctx.gap ;
              break ;
          }

          // A layer handler may move the label or resize its box; the values are read back in
          // finally, so they apply even if the handler throws.
          if (_ctx._shp.Layer.FOnLabelPos is not null) {
            var args = new DRAROVEL_ShapePosEventArgs(_ctx._shp, _pos,
                             new Point(shift_x, shift_y),
                             new Rectangle(rct.Left, rct.Top, rct.Right - rct.Left, rct.Bottom - rct.Top)) ;
            try {
              _ctx._shp.Layer.FOnLabelPos(this, args) ;
            } finally {
              shift_x = args.Point.X ;
              shift_y = args.Point.Y ;
              rct = args.Rect ;
              object obj = args ;
              LorlaRel.RTL.__Global.FreeObject(ref obj) ;
            }
          }

          // Final box on the canvas; for a rotated label these values are relative to the anchor.
          int left   = rct.Left + shift_x ;
          int top    = rct.Top + shift_y ;
          int right  = rct.Right + shift_x ;
          int bottom = rct.Bottom + shift_y ;

          // The footprint in map units: for rotated labels the four corners are rotated about the
          // anchor first, so the register checks the real rotated area.
          DRAROVEL_Point pt_a, pt_b, pt_c, pt_d ;
          if (_ctx.angle != 0) {
            // Corners are given relative to the anchor for labelCorner; origin is 0 here, so the
            // box values are already relative.
            pt_a = labelCorner(ref _ctx, left  - origin_x, top    - origin_y) ;
            pt_b = labelCorner(ref _ctx, left  - origin_x, bottom - origin_y) ;
            pt_c = labelCorner(ref _ctx, right - origin_x, top    - origin_y) ;
            pt_d = labelCorner(ref _ctx, right - origin_x, bottom - origin_y) ;
          }
          else {
            // The screen bottom becomes the map minimum y because the axis is flipped.
            double min_x = left / FZoom - FExtentX ;
            double max_x = right / FZoom - FExtentX ;
            double min_y = -bottom / FZoom + FExtentY ;
            double max_y = -top / FZoom + FExtentY ;
            pt_a = LorlaRel.RENNORIX.__Global.GisPoint(min_x, min_y) ;
            pt_b = LorlaRel.RENNORIX.__Global.GisPoint(min_x, max_y) ;
            pt_c = LorlaRel.RENNORIX.__Global.GisPoint(max_x, min_y) ;
            pt_d = LorlaRel.RENNORIX.__Global.GisPoint(max_x, max_y) ;
          }

          // In tiled drawing, the duplicate check runs here, and only when the register holds
          // nothing yet for this layer and shape.
          if (_ctx.params_label.Allocator) {
            if (FTiled && !Viewer.LabelsReg.IsAny(layerHash(ref _ctx), _ctx._shp.Uid)) {
              if (!_ctx.params_label.Duplicates && Viewer.LabelsReg.IsDuplicated(_ctx.txt))
                return false ;
            }
            // The 1.5 / FZoom margin is about 1.5 pixels in map units.
            if (!Viewer.LabelsReg.AllocateEx(pt_a, pt_b, pt_c, pt_d,
                                             layerHash(ref _ctx), _ctx._shp.Uid, 1.5 / FZoom))
              return false ;
          }

          // The text is recorded after placement, so later labels that disallow duplicates can
          // find it.
          if (!_ctx._shp.Params.Labels.Duplicates)
            Viewer.LabelsReg.AddDuplicated(_ctx.txt) ;

          // The background box extends past the text by half the outline width, plus 2 em
          // horizontally and 1 em vertically as given by CanvasTextEm.
          int padding = TwipsToPixels(_ctx.params_label.OutlineWidth) / 2 ;
          int em_x = CanvasTextEm(2) ;
          int em_y = CanvasTextEm(1) ;
          bool fill = _ctx.params_label.Pattern != DRAROVEL_BrushStyle.Clear ;
          bool frame = (_ctx.params_label.OutlineStyle != DRAROVEL_PenStyle.Clear) &&
                       (_ctx.params_label.OutlineWidth != 0) ;
          if (fill || frame) {
            // The caller's pen and brush flags are saved and restored, so the box settings do not
            // affect later drawing.
            bool brushused = canvas.m_brushused ;
            bool penused = canvas.m_penused ;
            try {
              if (fill)
                fillBrush(canvas, _ctx.params_label.Color, _ctx.params_label.Bitmap,
                          _ctx.params_label.Pattern) ;
              if (frame)
                fillPen(canvas, _ctx.params_label.OutlineColor, _ctx.params_label.OutlineStyle,
                        _ctx.params_label.OutlineBitmap, _ctx.params_label.OutlinePattern,
                        DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round,
                        TwipsToPixels(_ctx.params_label.OutlineWidth)) ;
              canvas.m_brushused = fill ;
              canvas.m_penused = frame ;
              drawRect(left - padding - em_x, top - padding - em_y,
                       right + padding + em_x, bottom + padding + em_y) ;
            } finally {
              canvas.m_brushused = brushused ;
              canvas.m_penused = penused ;
            }
          }

          // An outlined (haloed) text is used only when there is no background and the label
          // colour differs from the font colour.
          bool outline = (_ctx.params_label.Pattern == DRAROVEL_BrushStyle.Clear) &&
                         DRAROVEL_Bitmap.IsNilOrEmpty(_ctx.params_label.Bitmap) &&
                         (_ctx.params_label.Color.ARGB != _ctx.params_label.FontColor.ARGB) ;
          // Angle 0 and offset (0, 0) are passed because any rotation is already in the canvas
          // transform.
          drawHtmlLabel(ref _ctx, _ctx.txt, LorlaRel.RTL.__Global.Rect(left, top, right, bottom),
                        outline, _ctx.label_alignment, 0, LorlaRel.RTL.__Global.Point(0, 0)) ;
          return true ;
        }

        /// <summary>
        /// Map point of a label corner given relative to the anchor: rotated by the label angle
        /// (ctx.ssin, ctx.scos), moved back by the anchor and converted from screen to map units.
        /// </summary>
        private DRAROVEL_Point labelCorner(
          ref LabelContext _ctx,
          double           _rx,
          double           _ry
        ) {
          // Rotates (_rx, _ry) by the label angle, then flips y into map units. At 90 degrees (sin
          // 1, cos 0), (10, 0) maps to anchor x and anchor y + 10 before conversion.
          double x = _rx * _ctx.scos - _ry * _ctx.ssin + _ctx.pt_origin_x ;
          double y = _rx * _ctx.ssin + _ry * _ctx.scos + _ctx.pt_origin_y ;
          return LorlaRel.RENNORIX.__Global.GisPoint(x / FZoom - FExtentX, -y / FZoom + FExtentY) ;
        }

        /// <summary>
        /// Labels of sublayers use their parent's hash, so they are registered under one key.
        /// </summary>
        private static int layerHash(
          ref LabelContext _ctx
        ) {
          if (_ctx._shp.Layer.ParentLayer is not null)
            return _ctx._shp.Layer.ParentLayer.GetHashCode() ;
          else
            return _ctx._shp.Layer.GetHashCode() ;
        }

        /// <summary>
        /// Editor version of the point thinning, with no label offset. The first point is written
        /// once a later point passes the threshold, or once the last point is far enough from it. A
        /// part that collapses gives 0, and renderHelperLines skips it.
        /// </summary>
        private int prepareHelperPoints(
          DRAROVEL_Shape  _shp,
          ref Point[] _draw_buf,
          int         _threshold,
          int         _part
        ) {
          int part_size, threshold, i, count ;
          double x = 0 ;
          double y = 0 ;
          int px, py ;
          int last_x = 0 ;
          int last_y = 0 ;
          int first_x = 0 ;
          int first_y = 0 ;
          int dist ;

          part_size = _shp.GetPartSize(_part) ;
          if (part_size <= 0) return 0 ;

          threshold = _threshold ;
          do {
            count = 0 ;
            for (i = 0; i < part_size; i++) {
              _shp.GetPointEx(_part, i, ref x, ref y) ;
              px = (int)LorlaRel.RTL.__Global.RoundS((x + FExtentX) * FZoom) ;
              py = (int)LorlaRel.RTL.__Global.RoundS((-y + FExtentY) * FZoom) ;
              if (i == 0) {
                first_x = px ;
                first_y = py ;
                last_x = px ;
                last_y = py ;
              }
              else if (i < part_size - 1) {
                dist = LorlaRel.RTL.__Global.Abs(px - last_x) + LorlaRel.RTL.__Global.Abs(py - last_y) ;
                if (dist > threshold) {
                  if (count == 0) {
                    _draw_buf[count] = LorlaRel.RTL.__Global.Point(first_x, first_y) ;
                    count++ ;
                  }
                  _draw_buf[count] = LorlaRel.RTL.__Global.Point(px, py) ;
                  last_x = px ;
                  last_y = py ;
                  count++ ;
                }
              }
              else {
                if (count == 0) {
                  dist = LorlaRel.RTL.__Global.Abs(px - last_x) + LorlaRel.RTL.__Global.Abs(py - last_y) ;
                  if (dist > threshold) {
                    _draw_buf[count] = LorlaRel.RTL.__Global.Point(first_x, first_y) ;
                    count++ ;
                  }
                }
                if (count > 0) {
                  _draw_buf[count] = LorlaRel.RTL.__Global.Point(px, py) ;
                  count++ ;
                }
              }
            }
            threshold++ ;
          } while (count >= 20000000) ;

          System.Array.Resize<Point>(ref _draw_buf, count) ;
          return count ;
        }

        /// <summary>
        /// Loads the editor's point-number font into canvas_helpers.
        /// </summary>
        internal void prepareEditorFont() {
          fillFont(canvas_helpers,
                   Viewer.Editor.EditingPointsStyle.PointsFont.Name,
                   Viewer.Editor.EditingPointsStyle.PointsFont.Size,
                   Viewer.Editor.EditingPointsStyle.PointsFont.Style,
                   Viewer.Editor.EditingPointsStyle.PointsFont.Color) ;
        }

        /// <summary>
        /// Style for vertices of the part being edited; caps and joins are always round.
        /// </summary>
        internal void prepareActivePoints() {
          fillBrush(canvas_helpers,
                    Viewer.Editor.EditingPointsStyle.ActivePoints.BrushColor, null,
                    Viewer.Editor.EditingPointsStyle.ActivePoints.BrushStyle) ;
          fillPen(canvas_helpers,
                  Viewer.Editor.EditingPointsStyle.ActivePoints.PenColor,
                  Viewer.Editor.EditingPointsStyle.ActivePoints.PenStyle,
                  null, DRAROVEL_BrushStyle.Solid,
                  DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round,
                  Viewer.Editor.EditingPointsStyle.ActivePoints.PenWidth) ;
        }

        /// <summary>
        /// Style for vertices of parts other than the edited one.
        /// </summary>
        internal void prepareInactivePoints() {
          fillBrush(canvas_helpers,
                    Viewer.Editor.EditingPointsStyle.InactivePoints.BrushColor, null,
                    Viewer.Editor.EditingPointsStyle.InactivePoints.BrushStyle) ;
          fillPen(canvas_helpers,
                  Viewer.Editor.EditingPointsStyle.InactivePoints.PenColor,
                  Viewer.Editor.EditingPointsStyle.InactivePoints.PenStyle,
                  null, DRAROVEL_BrushStyle.Solid,
                  DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round,
                  Viewer.Editor.EditingPointsStyle.InactivePoints.PenWidth) ;
        }

        /// <summary>
        /// Style for the editor's current vertex.
        /// </summary>
        internal void prepareSelectedPoint() {
          fillBrush(canvas_helpers,
                    Viewer.Editor.EditingPointsStyle.SelectedPoints.BrushColor, null,
                    Viewer.Editor.EditingPointsStyle.SelectedPoints.BrushStyle) ;
          fillPen(canvas_helpers,
                  Viewer.Editor.EditingPointsStyle.SelectedPoints.PenColor,
                  Viewer.Editor.EditingPointsStyle.SelectedPoints.PenStyle,
                  null, DRAROVEL_BrushStyle.Solid,
                  DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round,
                  Viewer.Editor.EditingPointsStyle.SelectedPoints.PenWidth) ;
        }

        /// <summary>
        /// Colours the Z text background olive when a Z value is present and red when not, keeping
        /// the brush style already set.
        /// </summary>
        internal void prepare3DPointBrush(
          bool _has_z
        ) {
          DRAROVEL_Color color ;

          if (_has_z)
            color = DRAROVEL_Color.Olive ;
          else
            color = DRAROVEL_Color.Red ;

          fillBrush(canvas_helpers, color, null,
                    (canvas_helpers.m_brushobject as T_Brush).Style) ;
        }

        /// <summary>
        /// Vertex markers are ellipses on canvas_helpers.
        /// </summary>
        internal void drawEditorPoint(int _x1, int _y1, int _x2, int _y2) {
          drawEllipse(_x1, _y1, _x2, _y2, canvas_helpers) ;
        }

        /// <summary>
        /// CanvasTextExtent measures on the current canvas, so canvas_helpers is made current for
        /// the call and the old canvas restored afterwards.
        /// </summary>
        internal int editorTextWidth(
          string _text
        ) {
          DRAROVEL_CanvasInternal save_canvas = canvas ;
          canvas = canvas_helpers ;
          try {
            Point size = CanvasTextExtent(_text) ;
            return size.X ;
          } finally {
            canvas = save_canvas ;
          }
        }

        /// <summary>
        /// Writes an editor label. When PointsBackground differs from the font colour, a background
        /// box 15 twips wider on each side is drawn first. The brush is then set to the font colour
        /// for the text.
        /// </summary>
        internal void drawEditorText(
          int    _x,
          int    _y,
          string _text
        ) {
          if (Viewer.Editor.EditingPointsStyle.PointsFont.Color != Viewer.Editor.EditingPointsStyle.PointsBackground) {
            Point size ;
            DRAROVEL_CanvasInternal save_canvas = canvas ;
            try {
              canvas = canvas_helpers ;
              size = CanvasTextExtent(_text) ;
            } finally {
              canvas = save_canvas ;
            }
            fillBrush(canvas_helpers, Viewer.Editor.EditingPointsStyle.PointsBackground, null, DRAROVEL_BrushStyle.Solid) ;
            int margin = TwipsToPixels(15) ;
            drawRect(_x - margin, _y, _x + size.X + margin, _y + size.Y, canvas_helpers) ;
          }
          fillBrush(canvas_helpers, Viewer.Editor.EditingPointsStyle.PointsFont.Color, null, DRAROVEL_BrushStyle.Solid) ;
          drawText(_x, _y, _text, canvas_helpers) ;
        }

        /// <summary>
        /// The edge-length font is copied into m_font first, because CanvasTextExtent reads m_font
        /// when measuring.
        /// </summary>
        private void prepareEdgeFont() {
          canvas_helpers.m_font.Name  = Viewer.Editor.EditingEdgeLengthsStyle.Font.Name ;
          canvas_helpers.m_font.Size  = Viewer.Editor.EditingEdgeLengthsStyle.Font.Size ;
          canvas_helpers.m_font.Style = Viewer.Editor.EditingEdgeLengthsStyle.Font.Style ;
          canvas_helpers.m_font.Color = Viewer.Editor.EditingEdgeLengthsStyle.Font.Color ;
          fillFont(canvas_helpers,
                   canvas_helpers.m_font.Name,
                   canvas_helpers.m_font.Size,
                   canvas_helpers.m_font.Style,
                   canvas_helpers.m_font.Color) ;
        }

        /// <summary>
        /// Same canvas swap as editorTextWidth.
        /// </summary>
        private int edgeTextWidth(
          string _text
        ) {
          DRAROVEL_CanvasInternal save_canvas = canvas ;
          canvas = canvas_helpers ;
          try {
            Point size = CanvasTextExtent(_text) ;
            return size.X ;
          } finally {
            canvas = save_canvas ;
          }
        }

        /// <summary>
        /// Background box for an edge length, drawn only when its colour differs from the font
        /// colour. It runs from two margins left of the text to the text's right edge, and is one
        /// margin shorter than the text height.
        /// </summary>
        private void drawEdgeText(
          int    _x,
          int    _y,
          string _text
        ) {
          if (Viewer.Editor.EditingEdgeLengthsStyle.Font.Color !=
              Viewer.Editor.EditingEdgeLengthsStyle.Background.BrushColor) {
            Point size ;
            DRAROVEL_CanvasInternal save_canvas = canvas ;
            try {
              canvas = canvas_helpers ;
              fillBrush(canvas_helpers,
                        Viewer.Editor.EditingEdgeLengthsStyle.Background.BrushColor, null,
                        Viewer.Editor.EditingEdgeLengthsStyle.Background.BrushStyle) ;
              size = CanvasTextExtent(_text) ;
            } finally {
              canvas = save_canvas ;
            }
            int margin = TwipsToPixels(15) ;
            drawRect(_x - 2 * margin, _y, _x + size.X, _y + size.Y - margin, canvas_helpers) ;
          }
          fillBrush(canvas_helpers, Viewer.Editor.EditingEdgeLengthsStyle.Font.Color, null, DRAROVEL_BrushStyle.Solid) ;
          drawText(_x, _y, _text, canvas_helpers) ;
        }

        /// <summary>
        /// An EPSG code of 0 picks one of two unit codes according to GisIsMetricSystem; any other
        /// code is looked up as given.
        /// </summary>
        private void prepareEdgeUnits(
          ref EdgeLengthsContext _ctx
        ) {
          int epsg = Viewer.Editor.EditingEdgeLengthsStyle.UnitsEPSG ;
          if (epsg == 0) {
            if (LorlaRel.RENNORIX.__Global.GisIsMetricSystem())
              _ctx.lcs_units = LorlaRel.RENNORIX.__Global.CSUnitsList().ByEPSG(904201) ;
            else
              _ctx.lcs_units = LorlaRel.RENNORIX.__Global.CSUnitsList().ByEPSG(904202) ;
          }
          else
            _ctx.lcs_units = LorlaRel.RENNORIX.__Global.CSUnitsList().ByEPSG(epsg) ;

          _ctx.lcs = _ctx._shp.Layer.CS ;
          _ctx.valid_cs = (_ctx.lcs is not null) && (_ctx.lcs.EPSG != 0) ;
        }

        /// <summary>
        /// Distance in the layer's coordinate system when it is valid; otherwise plain
        /// point-to-point distance.
        /// </summary>
        private static double edgeLength(
          ref EdgeLengthsContext _ctx,
          DRAROVEL_Point             _ptA,
          DRAROVEL_Point             _ptB
        ) {
          if (_ctx.valid_cs)
            return _ctx.lcs.Distance(_ptA, _ptB) ;
          else
            return LorlaRel.RENNORIX.__Global.GisPoint2Point(_ptA, _ptB) ;
        }

        /// <summary>
        /// Applies the rotation to canvas_helpers while keeping the current canvas unchanged.
        /// </summary>
        private void setEdgeTransformation(
          double _angle,
          int    _x,
          int    _y
        ) {
          DRAROVEL_CanvasInternal save_canvas = canvas ;
          try {
            canvas = canvas_helpers ;
            CanvasSetTransformation(_angle, _x, _y) ;
          } finally {
            canvas = save_canvas ;
          }
        }

        /// <summary>
        /// Undoes setEdgeTransformation on canvas_helpers.
        /// </summary>
        private void clearEdgeTransformation() {
          DRAROVEL_CanvasInternal save_canvas = canvas ;
          try {
            canvas = canvas_helpers ;
            CanvasClearTransformation() ;
          } finally {
            canvas = save_canvas ;
          }
        }

        /// <summary>
        /// A Graphics passed in is used as it is. For a DRAROVEL_Bitmap a new Graphics is created, and
        /// releaseEditorGraphics disposes it. Other types give null, and nothing is drawn.
        /// </summary>
        private Graphics prepareEditorGraphics(
          object _context
        ) {
          Graphics gr = null ;

          // Only a DRAROVEL_Bitmap gets a new Graphics here; a Graphics or DRAROVEL_GdiPlusObject
          // context lends its own and keeps ownership of it.
          if (_context is System.Drawing.Graphics)
            gr = _context as System.Drawing.Graphics ;
          if (_context is DRAROVEL_Bitmap)
            gr = System.Drawing.Graphics.FromImage(
                   (_context as DRAROVEL_Bitmap).GetData(BitmapFactory, null) as Bitmap) ;
          if (_context is DRAROVEL_GdiPlusObject)
            gr = (_context as DRAROVEL_GdiPlusObject).Graphics ;

          return gr ;
        }

        /// <summary>
        /// Disposes only a Graphics that was made for a DRAROVEL_Bitmap.
        /// </summary>
        private void releaseEditorGraphics(
          object   _context,
          Graphics _gr
        ) {
          if (_context is DRAROVEL_Bitmap)
            _gr.Dispose() ;
        }

        /// <summary>
        /// Redirects drawing to the paint-extra target. The base, current and selection canvases
        /// are saved, and a new canvas_no_shadow wraps the target's Graphics. canvas_selected is
        /// cleared, so prepareSelectedCanvas falls back to this target. An unknown context leaves
        /// canvas null, and PaintExtra then skips the event.
        /// </summary>
        private void preparePaintExtra(
          ref PaintExtraContext _ctx
        ) {
          _ctx.saved_no_shadow = canvas_no_shadow ;
          _ctx.saved_canvas = canvas ;
          _ctx.saved_selected = canvas_selected ;
          canvas_no_shadow = null ;

          if (_ctx._context is System.Drawing.Graphics) {
            canvas_no_shadow = new DRAROVEL_CanvasInternal(_ctx._context as System.Drawing.Graphics) ;
          }
          else if (_ctx._context is DRAROVEL_Bitmap) {
            _ctx.gr = System.Drawing.Graphics.FromImage(
                        (_ctx._context as DRAROVEL_Bitmap).GetData(BitmapFactory, null) as Bitmap) ;
            canvas_no_shadow = new DRAROVEL_CanvasInternal(_ctx.gr) ;
          }
          else if (_ctx._context is DRAROVEL_GdiPlusObject) {
            canvas_no_shadow = new DRAROVEL_CanvasInternal((_ctx._context as DRAROVEL_GdiPlusObject).Graphics) ;
          }

          canvas = canvas_no_shadow ;
          canvas_selected = null ;
        }

        /// <summary>
        /// Frees the wrapper canvas, disposes the Graphics made for a bitmap target, and puts back
        /// the three saved canvases.
        /// </summary>
        private void releasePaintExtra(
          ref PaintExtraContext _ctx
        ) {
          object obj ;

          if (_ctx._context is System.Drawing.Graphics) {
            obj = canvas ;
            LorlaRel.RTL.__Global.FreeObject(ref obj) ;
            canvas = obj as DRAROVEL_CanvasInternal ;
          }
          else if (_ctx._context is DRAROVEL_Bitmap) {
            obj = canvas ;
            LorlaRel.RTL.__Global.FreeObject(ref obj) ;
            canvas = obj as DRAROVEL_CanvasInternal ;
            _ctx.gr.Dispose() ;
          }
          else if (_ctx._context is DRAROVEL_GdiPlusObject) {
            obj = canvas ;
            LorlaRel.RTL.__Global.FreeObject(ref obj) ;
            canvas = obj as DRAROVEL_CanvasInternal ;
          }

          canvas_no_shadow = _ctx.saved_no_shadow ;
          canvas = _ctx.saved_canvas ;
          canvas_selected = _ctx.saved_selected ;
        }

        /// <summary>
        /// Same ownership as prepareEditorGraphics, except that a DRAROVEL_GdiPlusObject gives null, so
        /// its handler is skipped.
        /// </summary>
        private Graphics preparePaintEvent(
          object _context
        ) {
          Graphics gr = null ;

          if (_context is System.Drawing.Graphics)
            gr = _context as System.Drawing.Graphics ;
          else if (_context is DRAROVEL_Bitmap)
            gr = System.Drawing.Graphics.FromImage(
                   (_context as DRAROVEL_Bitmap).GetData(BitmapFactory, null) as Bitmap) ;

          return gr ;
        }

        private void releasePaintEvent(
          object   _context,
          Graphics _gr
        ) {
          if (_context is DRAROVEL_Bitmap)
            _gr.Dispose() ;
        }

        #endregion private routines

        /// <inheritdoc/>
        public override void RenderBitmapCache(
              object _handle,
              DRAROVEL_RendererAbstractCache _cache,
              Rectangle _dst
          ) {
              // Cache images are always scaled with pixel offset Half and nearest-neighbour
              // interpolation; the previous modes are restored afterwards.
              DRAROVEL_CanvasInternal rc ;

          if(canvas_transparent is not null) {
            rc = canvas_transparent ;
          } else {
            rc = canvas ;
          }

            var avq = rc.m_graphics.PixelOffsetMode;
            rc.m_graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
            var avi = rc.m_graphics.InterpolationMode;
            rc.m_graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            try {
            rc.m_graphics.DrawImage(
              (_cache as DRAROVEL_RendererGdiPlusCache).image,
              _dst
             ) ;
            }
            finally {
            rc.m_graphics.InterpolationMode = avi;
            rc.m_graphics.PixelOffsetMode = avq;
            }
        }

        /// <inheritdoc/>
        public override void RenderEditor(
          object                    _context
        )
        {
          // Draws the editor overlay only while a viewer is editing a shape. Anti-aliasing is
          // switched on for the call and then restored. The shape's layer gets this renderer as
          // its Renderer, and a shape without a layer draws nothing.
          Graphics gr ;
          SmoothingMode smoothing ;

          if( ( Viewer is not null ) &&
              Viewer.Editor.InEdit &&
              ( Viewer.Editor.CurrentShape is not null ) ) {
            gr = prepareEditorGraphics( _context ) ;
            try {
              if( gr is not null ) {
                smoothing = gr.SmoothingMode ;
                gr.SmoothingMode = SmoothingMode.AntiAlias ;
                try {
                  var shp = Viewer.Editor.CurrentShape as DRAROVEL_Shape ;
                  if( shp.Layer is not null ) {
                    shp.Layer.Renderer = this ;
                    renderEditorShape( gr, shp ) ;
                  }
                } finally {
                  gr.SmoothingMode = smoothing ;
                }
              }
            } finally {
              releaseEditorGraphics( _context, gr ) ;
            }
          }
        }

        /// <inheritdoc/>
        public override void PaintExtra(
            object _sender,
            object _context,
            DRAROVEL_RendererEvent _event
         )
        {
          // Raises a renderer event with this renderer drawing on _context. Shapes drawn by the
          // handler go to the wrapped target with in_paint_extra set, and the saved canvases
          // return even if the handler throws.
          var ctx = new PaintExtraContext() ;
          ctx._context = _context ;

          if( _event is not null ) {
            preparePaintExtra(ref ctx);
            try {
              if (canvas is not null) {
                in_paint_extra = true ;
                _event(
                  _sender,
                  new DRAROVEL_RendererEventArgs(
                    this,
                    DRAROVEL_DrawMode.All
                  )
                 ) ;
              }
            } finally {
              in_paint_extra = false ;
              releasePaintExtra(ref ctx);
            }
          }
        }

        /// <inheritdoc/>
        public override void PaintExtra(
            object _sender,
            object _context,
            DRAROVEL_PaintEvent _event
        )
        {
          // Raises a plain paint event with a Graphics for _context. No event is raised when
          // preparePaintEvent returns null, and a Graphics made for a bitmap is disposed
          // afterwards.
          Graphics gr ;

          if( _event is not null ) {
            gr = preparePaintEvent(_context);
            try {
              if (gr is not null)
                _event(
                  _sender,
                  new DRAROVEL_PaintEventArgs(
                    gr
                  )
                );
            } finally {
              releasePaintEvent(_context, gr);
            }
         }
        }

      #endregion DRAROVEL_RendererAbstract Renders

      #region DRAROVEL_RendererAbstract Painters

        /// <inheritdoc/>
        public override void Update()
        {
        }

        /// <inheritdoc/>
        public override void Flush()
        {
        }

        /// <inheritdoc/>
        public override void ViewerDrawBackground(object _canvas,
                                     int _width, int _height,
                                     DRAROVEL_Color _color
                                     )
        {
            // Only a Graphics is accepted. Compositing and interpolation are set to their fast
            // modes and left that way, and the canvas is cleared to _color's ARGB value.
            if (_canvas is not System.Drawing.Graphics) return ;

            var gr = _canvas as System.Drawing.Graphics;
            gr.CompositingQuality = CompositingQuality.HighSpeed;
            gr.InterpolationMode = InterpolationMode.NearestNeighbor ;
            gr.Clear(System.Drawing.Color.FromArgb((int)_color.ARGB)) ;
        }

        /// <inheritdoc/>
        public override void ViewerClearBitmap(
                       DRAROVEL_Bitmap _bitmap
                       )
        {
          // Empty bitmaps are ignored; others are cleared through ClearRendererTransparentBitmap.
          if( DRAROVEL_Bitmap.IsNilOrEmpty( _bitmap ) ) return ;

           LorlaRel.RTL.__Global.ClearRendererTransparentBitmap(_bitmap.GetData(BitmapFactory, null) as System.Drawing.Bitmap);
        }

        /// <inheritdoc/>
        public override object ViewerCreateTemporaryPaint(
                          int _width, int _height,
                          object _context
                          ) {
          // With no context, returns a DRAROVEL_GdiPlusObject owning a new bitmap of the given
          // size and a Graphics on it. With a non-empty DRAROVEL_Bitmap, returns a plain Graphics
          // on its data. Any other context, or an empty bitmap, gives null.
          // ViewerFreeTemporaryPaint releases either kind.
          object paint = default;

        if  (_context is null) {
          paint = new DRAROVEL_GdiPlusObject() ;
          (paint as DRAROVEL_GdiPlusObject).Bitmap =
            new DRAROVEL_Bitmap(_width, _height);
          (paint as DRAROVEL_GdiPlusObject).Graphics =
            System.Drawing.Graphics.FromImage(
              ((paint as DRAROVEL_GdiPlusObject).Bitmap.NativeBitmap as Bitmap));
        }
        else if (_context is DRAROVEL_Bitmap) {
          paint = null ;
          if (DRAROVEL_Bitmap.IsNilOrEmpty(_context as DRAROVEL_Bitmap)) return paint;

            paint = System.Drawing.Graphics.FromImage (
                      (
                        (_context as DRAROVEL_Bitmap).
                           GetData(BitmapFactory, null) as Bitmap
                      )
            );
          }

          return paint ;
        }

        /// <inheritdoc/>
        public override object ViewerCreateTemporaryPaint(
                          DRAROVEL_Bitmap     _context
                          ) {
          // Returns a Graphics on the bitmap's data, or null for a null or empty bitmap.
          object paint = null ;

          if(_context is null) return paint;
          if(DRAROVEL_Bitmap.IsNilOrEmpty(_context)) return paint;

          paint = System.Drawing.Graphics.FromImage (
               (_context.GetData(BitmapFactory, null) as Bitmap)
          );

          return paint ;
          }

        /// <inheritdoc/>
        public override void ViewerFreeTemporaryPaint(
                    ref object _paint
                    )
        {
          // Both branches write FreeObject's result back into _paint through wrk.
          object wrk ;
          // A plain Graphics is freed alone. A DRAROVEL_GdiPlusObject frees its Graphics, then its
          // bitmap, then itself.
          if (_paint is System.Drawing.Graphics) {
              wrk = _paint ;
              LorlaRel.RTL.__Global.FreeObject(ref wrk) ;
              _paint = wrk ;
          }
          if (_paint is DRAROVEL_GdiPlusObject)
          {
            var tgp = _paint as DRAROVEL_GdiPlusObject;
            if (tgp.Graphics is not null)
              tgp.Graphics.Dispose();
            if (tgp.Bitmap is not null) {
                wrk = tgp.Bitmap ;
                LorlaRel.RTL.__Global.FreeObject(ref wrk) ;
                tgp.Bitmap = wrk as DRAROVEL_Bitmap ;
            }
              wrk = _paint ;
              LorlaRel.RTL.__Global.FreeObject(ref wrk) ;
              _paint = wrk ;
          }
        }

        /// <inheritdoc/>
        public override void ViewerFreeTemporaryPaint(
                    ref object _paint,
                    DRAROVEL_Bitmap _bitmap
                    )
        {
          // Only a plain Graphics paint is freed; _bitmap is not touched.
          if(_paint is not System.Drawing.Graphics) return ;
            object wrk = _paint ;
            LorlaRel.RTL.__Global.FreeObject(ref wrk) ;
            _paint = wrk ;
        }

        /// <inheritdoc/>
        public override void ViewerFlushTemporaryPaint(
                        object     _canvas,
                        int        _width, int _height,
                        object     _paint,
                        Rectangle  _rect
                        ) {
          // Copies a DRAROVEL_GdiPlusObject paint onto the canvas, scaling its whole bitmap into
          // _rect. Its Graphics is disposed and set to null first, so later draws onto this paint,
          // such as ViewerStretchBitmapFast, return early.
          if(_canvas is not System.Drawing.Graphics) return ;
          if(_paint  is not DRAROVEL_GdiPlusObject) return ;

          if((_paint as DRAROVEL_GdiPlusObject).Graphics is not null)
          {
            (_paint as DRAROVEL_GdiPlusObject).Graphics.Dispose() ;
            (_paint as DRAROVEL_GdiPlusObject).Graphics = null;
          }

          if((_paint as DRAROVEL_GdiPlusObject).Bitmap is null) return ;

          (_canvas as System.Drawing.Graphics).DrawImage (
            (
              (_paint as DRAROVEL_GdiPlusObject).Bitmap.NativeBitmap as Bitmap
            ),
            (RectangleF)_rect,
            LorlaRel.RTL.__Global.RectF(
              0f, 0f,
              (_paint as DRAROVEL_GdiPlusObject).Bitmap.Width,
              (_paint as DRAROVEL_GdiPlusObject).Bitmap.Height),
            GraphicsUnit.Pixel
          );
        }

        /// <inheritdoc/>
        public override void ViewerFlushTemporaryPaint(
                        object     _canvas,
                        int        _width, int _height,
                        object     _paint,
                        object     _fullcache,
                        Rectangle  _rect
                        )
        {
          // Draws the whole full-cache bitmap scaled into _rect; other types or an empty bitmap
          // draw nothing.
          if(_canvas is not System.Drawing.Graphics) return ;
          if(_fullcache is not DRAROVEL_Bitmap) return ;
          if(DRAROVEL_Bitmap.IsNilOrEmpty(_fullcache as DRAROVEL_Bitmap)) return ;

            (_canvas as System.Drawing.Graphics).DrawImage(
          (
            (_fullcache as DRAROVEL_Bitmap).GetData(BitmapFactory, null) as Bitmap
          ),
          (RectangleF)_rect,
            LorlaRel.RTL.__Global.RectF(
              0f, 0f,
            (_fullcache as DRAROVEL_Bitmap).Width, (_fullcache as DRAROVEL_Bitmap).Height),
            GraphicsUnit.Pixel
           ) ;
        }

        /// <inheritdoc/>
        public override void ViewerBeginDrawOnTemporaryPaint(
                            object _paint,
                            DRAROVEL_Color _color
                          ) {
          // Clears a Graphics or a DRAROVEL_GdiPlusObject paint to fully transparent (ARGB 0).
          if(_paint is System.Drawing.Graphics)
             (_paint as System.Drawing.Graphics).Clear( System.Drawing.Color.FromArgb( 0 ) ) ;
          else if(_paint is DRAROVEL_GdiPlusObject)
             (_paint as DRAROVEL_GdiPlusObject).Graphics.Clear( System.Drawing.Color.FromArgb( 0 ) ) ;
        }

        /// <inheritdoc/>
        public override void ViewerStretchBitmapFast(
            object _bitmap,
            object _paint,
            Rectangle _rect
          ) {
          // Draws the whole bitmap into _rect, either on a DRAROVEL_GdiPlusObject with a live
          // Graphics or on a plain Graphics; anything else is ignored.
          if(_bitmap is not DRAROVEL_Bitmap) return ;
          if(DRAROVEL_Bitmap.IsNilOrEmpty(_bitmap as DRAROVEL_Bitmap)) return ;

          if(_paint is DRAROVEL_GdiPlusObject) {
              if((_paint as DRAROVEL_GdiPlusObject).Graphics is null) return ;
              (_paint as DRAROVEL_GdiPlusObject).Graphics.DrawImage(
              (
              (_bitmap as DRAROVEL_Bitmap).GetData(BitmapFactory, null) as Bitmap
              ),
             LorlaRel.RTL.__Global.RectF(_rect.Left, _rect.Top, _rect.Right, _rect.Bottom),
              LorlaRel.RTL.__Global.RectF(
                0f, 0f,
            (_bitmap as DRAROVEL_Bitmap).Width, (_bitmap as DRAROVEL_Bitmap).Height),
              GraphicsUnit.Pixel
             );
          }
          else if(_paint is System.Drawing.Graphics) {
              (_paint as System.Drawing.Graphics).DrawImage(
                  (
                    (_bitmap as DRAROVEL_Bitmap).
                        GetData(BitmapFactory, null) as Bitmap
                  ),
                    LorlaRel.RTL.__Global.RectF(_rect.Left, _rect.Top, _rect.Right, _rect.Bottom),
                  LorlaRel.RTL.__Global.RectF(
                  0f, 0f,
                    (_bitmap as DRAROVEL_Bitmap).Width, (_bitmap as DRAROVEL_Bitmap).Height),
                    GraphicsUnit.Pixel
               ) ;
          }
        }

        /// <inheritdoc/>
        public override void ViewerStretchBitmapFast(
            object _bitmap,
            object _paint,
            Rectangle _rect,
            int _transparency
          ) {
          // A non-bitmap or empty input draws nothing.
          if(_bitmap is not DRAROVEL_Bitmap) return ;
          if(DRAROVEL_Bitmap.IsNilOrEmpty(_bitmap as DRAROVEL_Bitmap)) return ;

          // Only a DRAROVEL_GdiPlusObject paint with a live Graphics is drawn on.
          if(_paint is not DRAROVEL_GdiPlusObject) return;
          if((_paint as DRAROVEL_GdiPlusObject).Graphics is null) return ;

          // The whole bitmap is drawn into _rect at _transparency through
          // DrawRendererTransparentBitmap.
          LorlaRel.RTL.__Global.DrawRendererTransparentBitmap(
            (_paint as DRAROVEL_GdiPlusObject).Graphics,
            ( (_bitmap as DRAROVEL_Bitmap).GetData(BitmapFactory, null) as Bitmap ),
            LorlaRel.RTL.__Global.RectF(
              _rect.Left, _rect.Top, _rect.Right,
              _rect.Bottom
            ),
            LorlaRel.RTL.__Global.RectF(
                0f, 0f,
              (_bitmap as DRAROVEL_Bitmap).Width,
              (_bitmap as DRAROVEL_Bitmap).Height),
            _transparency
          ) ;
        }

        /// <inheritdoc/>
        public override void ViewerBlendBitmaps(
            object _bitmap,
            object _paint,
            int     _transparency,
            bool    _merge_alpha
          ) {
          // Draws the whole bitmap over a plain Graphics at _transparency; other paint types or an
          // empty bitmap are ignored.
          if(_bitmap is not DRAROVEL_Bitmap) return ;
          if(DRAROVEL_Bitmap.IsNilOrEmpty(_bitmap as DRAROVEL_Bitmap)) return ;
          if(_paint is not System.Drawing.Graphics) return ;

          LorlaRel.RTL.__Global.DrawRendererTransparentBitmap (
                _paint as System.Drawing.Graphics,
                ( (_bitmap as DRAROVEL_Bitmap).GetData(BitmapFactory, null) as Bitmap ),
                _transparency
           ) ;
        }

        /// <inheritdoc/>
        public override void ViewerBlendLabelBitmaps(
            object _bitmap,
            object _paint,
            bool    _merge_alpha
          ) {
          // Label bitmaps are blended fully opaque.
          ViewerBlendBitmaps(_bitmap, _paint, 100, _merge_alpha);
        }

        /// <inheritdoc/>
        public override object ViewerCreateFullCache(
                   int     _width,   int     _height,
                   object  _paint,   object  _addObj
                   )
        {
          // The full cache is the paint's own Bitmap reference; nothing is allocated here, and
          // other paint types give null.
          object full = default;

          if(_paint is not DRAROVEL_GdiPlusObject) return full ;

          full = (_paint as DRAROVEL_GdiPlusObject).Bitmap;

          return full ;
        }

        /// <inheritdoc/>
        public override void ViewerFlushToFullCache(
                   ref object      _paint,
                   DRAROVEL_Bitmap _fullcache
                   )
        {
          // Frees a plain Graphics paint; the full-cache bitmap is left alone.
          object wrk ;
          if(_paint is not System.Drawing.Graphics) return;
          wrk = _paint ;
          LorlaRel.RTL.__Global.FreeObject(ref wrk) ;
          _paint = wrk ;
        }

        /// <inheritdoc/>
        public override object ViewerCreateTemporaryPaintEx(
          int       _width,   int     _height,
          object    _context
          )
        {
          // Same as ViewerCreateTemporaryPaint.
          var paint = ViewerCreateTemporaryPaint(_width, _height, _context);
          return paint;
        }

        /// <inheritdoc/>
        public override void ViewerFreeTemporaryPaintEx(
          ref object _paint
          )
        {
          // Same as ViewerFreeTemporaryPaint.
          ViewerFreeTemporaryPaint(ref _paint);
        }

        /// <inheritdoc/>
        public override void ViewerStretchBitmapFastEx(
          object    _bitmap,
          object    _paint,
          Rectangle _rect
          )
        {
          // Like ViewerStretchBitmapFast, but only for a plain Graphics paint.
          if(_bitmap is not DRAROVEL_Bitmap) return ;
          if(DRAROVEL_Bitmap.IsNilOrEmpty(_bitmap as DRAROVEL_Bitmap)) return ;
          if(_paint is not System.Drawing.Graphics) return;

          (_paint as System.Drawing.Graphics).DrawImage(
          (
          (_bitmap as DRAROVEL_Bitmap).GetData(BitmapFactory, null) as Bitmap
          ),
          LorlaRel.RTL.__Global.RectF(_rect.Left, _rect.Top, _rect.Right, _rect.Bottom),
          LorlaRel.RTL.__Global.RectF(
            0f, 0f,
            (_bitmap as DRAROVEL_Bitmap).Width, (_bitmap as DRAROVEL_Bitmap).Height),
          GraphicsUnit.Pixel
         );
        }

        /// <inheritdoc/>
        public override void ViewerDrawCacheEx(
          object  _cache,
          object  _paint,
          Rectangle _rect
          )
        {
          // Draws the cache fully opaque (100) through the transparent-bitmap routine.
          if(_cache is not DRAROVEL_Bitmap) return ;
          if(DRAROVEL_Bitmap.IsNilOrEmpty(_cache as DRAROVEL_Bitmap)) return ;
          if(_paint is not System.Drawing.Graphics) return;

          LorlaRel.RTL.__Global.DrawRendererTransparentBitmap(
            (_paint as System.Drawing.Graphics),
            ( (_cache as DRAROVEL_Bitmap).GetData(BitmapFactory, null) as Bitmap ),
            LorlaRel.RTL.__Global.RectF(
              _rect.Left, _rect.Top, _rect.Right,
              _rect.Bottom
            ),
            LorlaRel.RTL.__Global.RectF(
                0f, 0f,
              (_cache as DRAROVEL_Bitmap).Width,
              (_cache as DRAROVEL_Bitmap).Height),
            100
          ) ;
        }

        /// <inheritdoc/>
        public override void ViewerDrawCacheEx(
          object  _cache,
          object  _paint,
          Rectangle _rect,
          int     _transparency
          )
        {
          // Same as the overload above, with the given transparency.
          if(_cache is not DRAROVEL_Bitmap) return ;
          if(DRAROVEL_Bitmap.IsNilOrEmpty(_cache as DRAROVEL_Bitmap)) return ;
          if(_paint is not System.Drawing.Graphics) return;

          LorlaRel.RTL.__Global.DrawRendererTransparentBitmap(
            _paint as System.Drawing.Graphics,
            ( (_cache as DRAROVEL_Bitmap).GetData(BitmapFactory, null) as Bitmap ),
            LorlaRel.RTL.__Global.RectF(
              _rect.Left,    _rect.Top,
              _rect.Right,   _rect.Bottom
            ),
            LorlaRel.RTL.__Global.RectF(
                0f, 0f,
              (_cache as DRAROVEL_Bitmap).Width,
              (_cache as DRAROVEL_Bitmap).Height),
            _transparency
          ) ;
        }

        /// <inheritdoc/>
        public override void ViewerDrawProgressBitmapEx(
          object  _bitmap,
          object  _paint,
          Rectangle _rect
          )
        {
          // Draws the progress bitmap scaled into _rect on a plain Graphics paint.
          if(_bitmap is not DRAROVEL_Bitmap) return ;
          if(DRAROVEL_Bitmap.IsNilOrEmpty(_bitmap as DRAROVEL_Bitmap)) return ;
          if(_paint is not System.Drawing.Graphics) return ;

          (_paint as System.Drawing.Graphics).DrawImage(
          (
          (_bitmap as DRAROVEL_Bitmap).GetData(BitmapFactory, null) as Bitmap
            ),
            (RectangleF)_rect,
            LorlaRel.RTL.__Global.RectF(
                0f, 0f,
              (_bitmap as DRAROVEL_Bitmap).Width,
              (_bitmap as DRAROVEL_Bitmap).Height),
            GraphicsUnit.Pixel
          );
        }
      #endregion DRAROVEL_RendererAbstract Painters
    #endregion DRAROVEL_RendererAbstract overrides

    #region DRAROVEL_RendererAbstract_
          /// <inheritdoc/>
          public override string FriendlyName()
          {
            // Short renderer name.
            var rn = "GdiPlus" ;
            return rn ;
          }

          /// <inheritdoc/>
          public override object CanvasNative()
          {
            // Exposes the current canvas's Graphics for direct GDI+ drawing; it follows whichever
            // canvas is current.
            var n = canvas.m_graphics ;
            return n ;
          }

          /// <inheritdoc/>
          public override void CanvasFontMetrics(
              ref char _break_char,
              ref int _height,
              ref int _ascent,
              ref bool _true_type
            )
          {
          }

          /// <inheritdoc/>
          public override float CanvasTextBaseline(
            string _text
           ) {
            // Always -1.
            var ret = -1f ;
            return ret ;
          }

          /// <inheritdoc/>
          public override System.Drawing.Point CanvasTextExtent(
            string _text
            )
          {
            // Measures _text with the current canvas's m_font and returns the rounded width and
            // height in pixels. Empty text, a zero font size or any exception gives (0, 0).
            Font f ;
            StringFormat sf ;
            SizeF tres ;

            var size = new System.Drawing.Point() ;
            if (LorlaRel.RTL.__Global.IsStringEmpty(_text) || (canvas.m_font.Size == 0))
            {
              size.X = 0;
              size.Y = 0;
            }
            else
            {
              try {
                // The font object is refreshed from m_font before measuring, so a font changed
                // through CanvasFont is picked up.
                fillFont(canvas,
                          canvas.m_font.Name,
                          canvas.m_font.Size,
                          canvas.m_font.Style,
                          canvas.m_font.Color) ;

                // MeasureTrailingSpaces makes trailing spaces count towards the width.
                sf = new StringFormat(StringFormat.GenericTypographic);
                sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                sf.LineAlignment = StringAlignment.Near;
                sf.Alignment = StringAlignment.Near;

                f = (canvas.m_fontobject as
                       T_Font).SelectFont(1f) ;
                try {
                  // A layout width of 10000 pixels keeps ordinary single-line text from wrapping.
                  tres = canvas.m_graphics.MeasureString(
                    _text,
                    f,
                    10000,
                    sf
                  );
                } finally {
                  object obj = sf ;
                  LorlaRel.RTL.__Global.FreeObject(ref obj);
                }
                size.X = (int)LorlaRel.RTL.__Global.RoundS(tres.Width);
                size.Y = (int)LorlaRel.RTL.__Global.RoundS(tres.Height);
              }
              catch (Exception) {
                size.X = 0;
                size.Y = 0;
              }
            }
            return size ;
          }

          /// <inheritdoc/>
          public override void CanvasDrawText(
            System.Drawing.Rectangle _rect,
            string _text
            )
          {
            // A zero font size draws nothing.
            if(canvas.m_font.Size == 0) return ;

            fillFont(canvas,
                      canvas.m_font.Name,
                      canvas.m_font.Size,
                      canvas.m_font.Style,
                      canvas.m_font.Color) ;

            // The brush takes the font colour, and the text is drawn from the rectangle's top-left
            // corner.
            fillBrush(canvas, canvas.m_font.Color, null, DRAROVEL_BrushStyle.Solid);
            drawText(_rect.Left, _rect.Top, _text, canvas);
         }

          /// <inheritdoc/>
        public override void CanvasDrawLine(
            int _x1, int _y1, int _x2, int _y2
          )
          {
            // The pen is rebuilt from m_pen, including its dash, before the segment is drawn.
            fillPen(
                       canvas, canvas.m_pen.Color, canvas.m_pen.Style,
                       null, DRAROVEL_BrushStyle.Solid,
                       canvas.m_pen.LineCap, canvas.m_pen.LineJoin,
                       canvas.m_pen.LineDash,
                       canvas.m_pen.Width
                     );
              drawLine( _x1, _y1, _x2, _y2, canvas ) ;
          }

          /// <inheritdoc/>
        public override void CanvasDrawPolyLine(
            System.Drawing.Point[]    _points
          )
          {
            // The whole array is treated as one part.
            CanvasDrawPolyLine(_points, new int[]{(_points is not null ? _points.Length : 0)});
          }
          /// <inheritdoc/>
        public override void CanvasDrawPolyLine(
            System.Drawing.PointF[]    _points
          )
          {
            CanvasDrawPolyLine(_points, new int[]{(_points is not null ? _points.Length : 0)});
          }

          /// <inheritdoc/>
        public override void CanvasDrawPolyLine(
            System.Drawing.Point[]    _points,
            int          _count
          )
          {
            CanvasDrawPolyLine(_points, new int[]{_count});
          }
          /// <inheritdoc/>
        public override void CanvasDrawPolyLine(
            System.Drawing.PointF[]    _points,
            int          _count
          )
          {
            CanvasDrawPolyLine(_points, new int[]{_count});
          }

          /// <inheritdoc/>
        public override void CanvasDrawPolyLine(
            System.Drawing.Point[] _points,
            int[]          _parts
          )
          {
            // Multi-part polyline with the pen rebuilt from m_pen; this path passes no dash
            // pattern.
            fillPen(
                       canvas, canvas.m_pen.Color, canvas.m_pen.Style,
                       null, DRAROVEL_BrushStyle.Solid,
                       canvas.m_pen.LineCap, canvas.m_pen.LineJoin,
                       canvas.m_pen.Width
                     );
            drawGDIPolyline( _points, _parts, ( _parts is not null ? _parts.Length : 0), canvas) ;
          }
          /// <inheritdoc/>
        public override void CanvasDrawPolyLine(
            System.Drawing.PointF[]    _points,
            int[]          _parts
          )
          {
            fillPen(
                       canvas, canvas.m_pen.Color, canvas.m_pen.Style,
                       null, DRAROVEL_BrushStyle.Solid,
                       canvas.m_pen.LineCap, canvas.m_pen.LineJoin,
                       canvas.m_pen.Width
                     );
            drawGDIPolyline( _points, _parts, ( _parts is not null ? _parts.Length : 0), canvas) ;
          }

          /// <inheritdoc/>
        public override void CanvasDrawRectangle(
            System.Drawing.Rectangle _rect
          )
          {
            // Corners are sorted with Min and Max, so a rectangle with Left 10 and Right 5 draws
            // from x 5 to x 10.
            fillBrush(canvas,
                       canvas.m_brush.Color,
                       null, canvas.m_brush.Style
                     ) ;

            fillPen(
                      canvas, canvas.m_pen.Color, canvas.m_pen.Style,
                      null, DRAROVEL_BrushStyle.Solid,
                      DRAROVEL_LineCap.Square, DRAROVEL_LineJoin.Miter,
                      canvas.m_pen.Width
                    ) ;

              drawRect(
                        LorlaRel.RTL.__Global.Min(_rect.Left, _rect.Right),
                        LorlaRel.RTL.__Global.Min(_rect.Top, _rect.Bottom),
                        LorlaRel.RTL.__Global.Max(_rect.Left, _rect.Right),
                        LorlaRel.RTL.__Global.Max(_rect.Top, _rect.Bottom)
                      );
          }

          /// <inheritdoc/>
        public override void CanvasDrawEllipse(
            int   _x,
            int   _y,
            int   _width,
            int   _height
          )
          {
            // drawEllipse counts both corners as inside, so a _width of 10 covers 11 pixels.
            fillBrush(canvas,
                       canvas.m_brush.Color,
                       null, canvas.m_brush.Style) ;

            fillPen(
                      canvas, canvas.m_pen.Color, canvas.m_pen.Style,
                      null, DRAROVEL_BrushStyle.Solid,
                      DRAROVEL_LineCap.Round, canvas.m_pen.LineJoin, canvas.m_pen.Width
                    ) ;

              drawEllipse(
                            _x, _y, (_x+_width), (_y+_height), canvas
                         );
          }

            /// <inheritdoc/>
        public override void CanvasDrawPie(
            double _angle_0,
            double _angle_1,
            int    _radius,
            int    _origin_x,
            int    _origin_y
          )
          {
            // Draws a filled and outlined pie whether or not the canvas pen and brush flags are
            // set.
            fillBrush(canvas,
                       canvas.m_brush.Color,
                       null, canvas.m_brush.Style) ;

            fillPen(
                      canvas, canvas.m_pen.Color, canvas.m_pen.Style,
                      null, DRAROVEL_BrushStyle.Solid,
                      DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round, canvas.m_pen.Width
                    ) ;

            // The box spans _radius / 2 on each side of the origin, so _radius is the full box
            // width; radius 20 at (50, 50) gives 40..60.
            Point topLeft = LorlaRel.RTL.__Global.Point(_origin_x - _radius / 2, _origin_y - _radius / 2);
            Point bottomRight = LorlaRel.RTL.__Global.Point(_origin_x + _radius / 2, _origin_y + _radius / 2);

            Pen pen;
            Brush brush;
            // Angles are converted from radians to degrees, and the start is turned by -90, so
            // angle 0 starts at the top. A sweep of π/2 gives 90 degrees clockwise on screen.
            int startAngle = (int)(LorlaRel.RTL.__Global.RoundS(_angle_0 * 180 / Math.PI) - 90);
            int sweepAngle = (int)LorlaRel.RTL.__Global.RoundS((_angle_1 - _angle_0) * 180 / Math.PI);

            pen = (canvas.m_penobject as T_Pen).SelectPen(line_pen as T_BrushCache);
            brush =
              (canvas.m_brushobject as
              T_Brush).SelectBrush(line_pen as T_BrushCache);

            if (brush is not null) {
              canvas.m_graphics.FillPie(brush, topLeft.X, topLeft.Y,
                                  bottomRight.X - topLeft.X,
                                  bottomRight.Y - topLeft.Y,
                                  startAngle,
                                  sweepAngle
                                  );
            }
            if (pen is not null) {
              canvas.m_graphics.DrawPie(pen, topLeft.X, topLeft.Y,
                                  bottomRight.X - topLeft.X,
                                  bottomRight.Y - topLeft.Y,
                                  startAngle,
                                  sweepAngle
                                  );
            }
          }

          /// <inheritdoc/>
        public override void CanvasDrawArc(
            int   _x,
            int   _y,
            int   _width,
            int   _height,
            int   _startX,
            int   _startY,
            int   _endX,
            int   _endY
          )
          {
            // Draws an arc of the ellipse in the box from the direction of (_startX, _startY) to
            // the direction of (_endX, _endY), both seen from the box centre. A box at (40, 40) of
            // size 20 has centre (50, 50); start (60, 50) gives 0 degrees, end (50, 60) gives 90,
            // and the sweep is 90.
            fillBrush(canvas,
                       canvas.m_brush.Color,
                       null, canvas.m_brush.Style) ;

            fillPen(
                      canvas, canvas.m_pen.Color, canvas.m_pen.Style,
                      null, DRAROVEL_BrushStyle.Solid,
                      DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round, canvas.m_pen.Width
                    ) ;

            Pen pen ;
            float startAngle, sweepAngle;
            Point point = LorlaRel.RTL.__Global.Point(_x + _width / 2, _y + _height / 2);
            float radStart = (float)LorlaRel.RTL.__Global.ArcTan2(_startY - point.Y, _startX - point.X);
            float radEnd = (float)LorlaRel.RTL.__Global.ArcTan2(_endY - point.Y, _endX - point.X);
            float radSweep = radEnd - radStart;
            startAngle = (float)LorlaRel.RTL.__Global.RadToDeg(radStart);
            sweepAngle = (float)LorlaRel.RTL.__Global.RadToDeg(radSweep);
            pen = (canvas.m_penobject as
            T_Pen).SelectPen(line_pen as T_BrushCache);

           if (pen is not null) {
            canvas.m_graphics.DrawArc(pen, _x, _y, _width, _height, startAngle, sweepAngle);
           }
          }
          /// <inheritdoc/>
        public override void CanvasDrawArc(int _x, int _y, int _radius, float _startAngle, float _sweepAngle) {
            // Circle of _radius around (_x, _y). The sweep is negated, so a positive _sweepAngle
            // runs counter-clockwise on screen.
            fillBrush(canvas, canvas.m_brush.Color, null, canvas.m_brush.Style);
            fillPen(
                    canvas, canvas.m_pen.Color, canvas.m_pen.Style,
                    null, DRAROVEL_BrushStyle.Solid,
                    DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round, canvas.m_pen.Width
                  );

            Pen pen = (canvas.m_penobject as T_Pen).SelectPen(line_pen as T_BrushCache);

            if  (pen is not null) {
              canvas.m_graphics.DrawArc(pen, _x - _radius, _y - _radius, 2 * _radius, 2 * _radius, _startAngle, -_sweepAngle);
            }
          }

          /// <inheritdoc/>
        public override void CanvasDrawPolygon(
            System.Drawing.Point[]    _points
          )
          {
            // The whole array is treated as one part.
            CanvasDrawPolygon(_points, new int[]{(_points is not null ? _points.Length : 0)});
          }
          /// <inheritdoc/>
        public override void CanvasDrawPolygon(
            System.Drawing.PointF[]    _points
          )
          {
            CanvasDrawPolygon(_points, new int[]{(_points is not null ? _points.Length : 0)});
          }

          /// <inheritdoc/>
        public override void CanvasDrawPolygon(
            System.Drawing.Point[]    _points,
            int          _count
          )
          {
            CanvasDrawPolygon(_points, new int[]{_count});
          }
          /// <inheritdoc/>
        public override void CanvasDrawPolygon(
            System.Drawing.PointF[]    _points,
            int          _count
          )
          {
            CanvasDrawPolygon(_points, new int[]{_count});
          }

          /// <inheritdoc/>
        public override void CanvasDrawPolygon(
            System.Drawing.Point[]    _points,
            int[]          _parts_
          )
          {
            // Fills and outlines several rings, closing each open ring by appending its first
            // point. parts refers to the caller's array itself, so a closed ring's length is also
            // increased there. For example, parts {3} with points A, B, C where C differs from A
            // becomes A, B, C, A and parts {4}.
            int i, p_len;
            Point p_first, p_last;
            int changed_len, save;
            int[] parts = _parts_;
            Point[] changed_points = null;
            fillBrush(canvas,
                       canvas.m_brush.Color,
                       null, canvas.m_brush.Style
                     );

            fillPen(
                      canvas, canvas.m_pen.Color, canvas.m_pen.Style,
                      null, DRAROVEL_BrushStyle.Solid,
                      DRAROVEL_LineCap.Round, canvas.m_pen.LineJoin, canvas.m_pen.Width
                    );

            save = 0;
            p_len = 0;
            if (parts is not null)
            {
              // The first pass counts the rings whose first and last points differ; only if there
              // are any is a new array built.
              for( i=0; i<=parts.Length-1; i++ ) {
                p_first = _points[p_len];
                p_last = _points[p_len+parts[i]-1];
                if (p_first.X != p_last.X  ||  p_first.Y != p_last.Y)
                  save++;
                p_len +=parts[i];
              }
            }

            if (save > 0)
            {
              changed_len = _points.Length + save;
              System.Array.Resize<Point>(ref changed_points, changed_len);
              p_len = 0;
              int points_start = 0;
              if (parts is not null)
              {
                for( i=0; i<=parts.Length-1; i++ ) {
                  p_first = _points[points_start];
                  p_last = _points[points_start+parts[i]-1];
                  {
                   int max = parts[i] - 1 ;
                    for( int z=0; z<=max; z++ ) {
                      changed_points[p_len+z] = _points[points_start+z];
                    }
                  }
                  points_start +=parts[i];
                  if (p_first.X != p_last.X  ||  p_first.Y != p_last.Y)
                  {
                    changed_points[p_len+ parts[i]] = p_first;
                    parts[i] = parts[i] + 1;
                  }
                  p_len +=parts[i];
                }
              }
              // Draws on the current canvas with the closed rings.
              fillGDIPolyPolygon(changed_points, parts, ( parts is not null ? parts.Length : 0));
            }
            else
              fillGDIPolyPolygon(_points, parts, ( parts is not null ? parts.Length : 0));
          }

          /// <inheritdoc/>
        public override void CanvasDrawPolygon(
            System.Drawing.PointF[]    _points_,
            int[]          _parts_
          )
          {
            // PointF version of the Point overload above, with the same ring closing and the same
            // in-place change to parts.
            int i, p_len;
            PointF p_first, p_last;
            int changed_len, save;
            int[] parts = _parts_;
            PointF[] _points = _points_;
            PointF[] changed_points = null;
            fillBrush(canvas,
                       canvas.m_brush.Color,
                       null, canvas.m_brush.Style
                     );

            fillPen(
                      canvas, canvas.m_pen.Color, canvas.m_pen.Style,
                      null, DRAROVEL_BrushStyle.Solid,
                      DRAROVEL_LineCap.Round, canvas.m_pen.LineJoin, canvas.m_pen.Width
                    );

            save = 0;
            p_len = 0;
            if (parts is not null)
            {
              for( i=0; i<=parts.Length-1; i++ ) {
                p_first = _points[p_len];
                p_last = _points[p_len+parts[i]-1];
                if (p_first.X != p_last.X  ||  p_first.Y != p_last.Y)
                  save++;
                p_len +=parts[i];
              }
            }

            if (save > 0)
            {
              changed_len = _points.Length + save;
              System.Array.Resize<PointF>(ref changed_points, changed_len);
              p_len = 0;
              int points_start = 0;
              if (parts is not null)
              {
                for( i=0; i<=parts.Length-1; i++ ) {
                  p_first = _points[points_start];
                  p_last = _points[points_start+parts[i]-1];
                  {
                   int max = parts[i] - 1 ;
                    for( int z=0; z<=max; z++ ) {
                      changed_points[p_len+z] = _points[points_start+z];
                    }
                  }
                  points_start +=parts[i];
                  if (p_first.X != p_last.X  ||  p_first.Y != p_last.Y)
                  {
                    changed_points[p_len+ parts[i]] = p_first;
                    parts[i] = parts[i] + 1;
                  }
                  p_len +=parts[i];
                }
              }
              fillGDIPolyPolygon(changed_points, parts, ( parts is not null ? parts.Length : 0), canvas);
            }
            else
              fillGDIPolyPolygon(_points, parts, ( parts is not null ? parts.Length : 0), canvas);
          }

          /// <inheritdoc/>
        public override void CanvasDrawBitmap(
            int[]         _bmp,
            System.Drawing.Point            _size,
            System.Drawing.Rectangle          _dst,
            DRAROVEL_BitmapFormat   _format,
            DRAROVEL_BitmapLinesOrder _order
          )
          {
            // Drawn through RenderBitmap with no handle, hence without smoothing.
            RenderBitmap(
              null,
              _bmp, _size, _dst,
              _format, _order
            ) ;
          }

          /// <inheritdoc/>
          public override void CanvasDrawBitmap(
            DRAROVEL_Bitmap _bmp,
            System.Drawing.Rectangle       _dst
          )
          {
            // Drawn through RenderBitmap with anti-aliasing left on.
            RenderBitmap(null, _bmp, _dst, true) ;
          }

          /// <inheritdoc/>
        public override void CanvasSetTransformation(
            double _angle,
            int       _origin_x,
            int       _origin_y
          )
          {
             // Saves the current transform, then moves the origin to (_origin_x, _origin_y) and
             // rotates. 360 - deg(-a) equals 360 + deg(a), so π/6 rotates by 390 degrees, the same
             // as 30 degrees clockwise on screen. Calls must be paired with
             // CanvasClearTransformation.
             canvas.wasTM = canvas.m_graphics.Transform;
             canvas.m_graphics.TranslateTransform((float)_origin_x, (float)_origin_y);
             canvas.m_graphics.RotateTransform((float)(360 - LorlaRel.RTL.__Global.RadToDeg(-_angle)));
          }

          /// <inheritdoc/>
          public override void CanvasClearTransformation()
          {
              // Puts back the matrix saved by CanvasSetTransformation and then frees the saved
              // copy.
              if (canvas.wasTM is null) canvas.m_graphics.Transform.Reset();
              else                      canvas.m_graphics.Transform = canvas.wasTM;
              object obj = canvas.wasTM ;
              LorlaRel.RTL.__Global.FreeObject(ref obj);
              canvas.wasTM = obj as Matrix ;
          }

          /// <inheritdoc/>
          public override DRAROVEL_RendererAbstract.MetaClass GetMetaClass()
          {
            // Returns the shared MetaClass instance.
            return DRAROVEL_RendererGdiPlus.MetaClass.Instance ;
          }
        #endregion DRAROVEL_RendererAbstract_

    #region Metaclass
      /// <summary>
      ///   Provides "virtual" class capability for DRAROVEL_RendererGdiPlus class.
      /// </summary>
      public class MetaClass : DRAROVEL_RendererAbstract.   MetaClass {
        /// <summary>
        ///   Single instance of MetaClass.
        /// </summary>
        public static readonly DRAROVEL_RendererGdiPlus.MetaClass Instance =
            new DRAROVEL_RendererGdiPlus.MetaClass() ;
              /// <summary>
              /// Protected so the single Instance above is the normal way to get one.
              /// </summary>
              protected internal MetaClass(
        ) { }

        /// <summary>
        ///   Get pointer to renderer actual type.
        /// </summary>
        /// <returns>
        ///   Actual renderer type.
        /// </returns>
        public override System.Type ActualType() {
          // The type this metaclass creates.
          return typeof(DRAROVEL_RendererGdiPlus ) ;
        }

        /// <summary>
        ///   Dynamically construct an instance of DRAROVEL_RendererGdiPlus class.
        /// </summary>
        /// <returns>
        ///   Dynamically constructed class.
        /// </returns>
        public object @new(
        ) {
          // Creates a new renderer, like CreateInstance.
          return new DRAROVEL_RendererGdiPlus() ;
        }
      }
    #endregion
    #region Constructors

      /// <summary>
      ///   Default constructor.
      /// </summary>
      public DRAROVEL_RendererGdiPlus(
      )
      {
        // Creating and disposing a 10 by 10 bitmap checks that GDI+ is usable. On failure this
        // renderer's class name is removed from the renderer manager and the exception is
        // rethrown.
        System.Drawing.Bitmap a ;
        try{
            a = new System.Drawing.Bitmap(10, 10);
        } catch(Exception) {
          LorlaRel.RENNORIX.__Global.RendererManager().Remove(__Global.GdiPlusRendererClassName);
          throw;
        }
        a.Dispose() ;

        // Runs the renderer self-registration after the GDI+ check has passed.
        LorlaRel.RENNORIX.__Global.SelfRegisterRenderers();

        // line_pen is passed to every SelectPen and SelectBrush call and is freed in doDestroy.
        line_pen = new T_BrushCache();
        // All three mode flags start cleared; only RenderEditor, RenderShapeFlashed and PaintExtra
        // set them, each for the length of its own call.
        in_render_helpers = false;
        is_flashed = false;
        in_paint_extra = false;
     }
    #endregion

  }
}
