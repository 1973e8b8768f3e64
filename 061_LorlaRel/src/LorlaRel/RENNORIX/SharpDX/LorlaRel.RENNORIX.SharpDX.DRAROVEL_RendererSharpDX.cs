/*
 * Drawing helpers for a SharpDX (Direct2D) renderer: static methods take a state struct by ref
 * (the a parameter) and draw selection outlines, labels built with DRAROVEL_HtmlLabel, path
 * geometries and edge-length labels, while instance methods copy pen, brush and font settings from
 * the viewer's editing styles onto the canvas. Drawing goes to whichever canvas DNLe points at,
 * and several helpers point DNLe at aNLm for one call and restore it in a finally block.
 * InternalRendererStart and RendererInit pick a canvas by the type of the context: an existing
 * Direct2D RenderTarget, a DRAROVEL_Bitmap, or otherwise a cleared transparent texture.
 * InternalRendererFinish ends drawing and copies the texture back to the context. RendererStart
 * saves context properties that RendererFinish later restores.
 */
using System;
using System.Drawing;
using System.Linq;
using SharpDX.Direct2D1;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.SharpDX
{
  /// <summary>
  /// Implementation of the SharpDX renderer.
  /// </summary>
  public partial class DRAROVEL_RendererSharpDX : LorlaRel.RENNORIX.DRAROVEL_RendererAbstract
  {
    /// <summary>
    /// Draws the outline of one part or of every part of a._shp with the area's outline symbol.
    /// Prepare is called once before the loop and Unprepare once after it, so all parts share one
    /// prepared symbol state.
    /// </summary>
    internal static void RenderLineSelection( ref mHN a, ref XHZ pnts )
    {
      a.params_area.OutlineSymbol.Prepare( a.qn.Viewer,
                                           a.params_area.OutlineWidth,
                                           a.params_area.OutlineColor,
                                           a.params_area.OutlineColor,
                                           a.params_area.OutlineSymbolRotate,
                                           a.params_area.OutlineSymbolGap,
                                           DRAROVEL_LabelPosition.MiddleCenter,
                                           false,
                                           a.qn
                                          ) ;
      int bp, ep ;
      // A _part of -1 selects every part, from 0 to GetNumParts()-1. Any other value draws only
      // that part. With 3 parts and _part -1, the loop runs for i = 0, 1 and 2.
      if ( a._part == -1 )
      {
        bp = 0 ;
        ep = a._shp.GetNumParts() - 1 ;
      }
      else
      {
        bp = a._part ;
        ep  = a._part ;
      }
      for ( int i = bp ; i <= ep ; i++ )
      {
        // Parts for which pNLc returns zero or less are skipped. The point count passed to
        // DrawLine is the array length, or 0 when arr is null.
        if ( pNLc( ref a, ref pnts, a.qn.ENLK, i ) <= 0 )
          continue ;

        DRAROVEL_SymbolLineHelper.DrawLine( a.qn.Viewer       ,
                                        pnts.arr          ,
                                        a.params_area.OutlineSymbol  ,
                                        pnts.arr == null ? 0 : pnts.arr.Length
                                      ) ;
      }
      a.params_area.OutlineSymbol.Unprepare() ;
    }

    /// <summary>
    /// Measures the label's bounding box at pos and returns its size with both edges counted: Left
    /// 10 and Right 19 give X = 10. The label is freed in finally, even if BoundingBox throws.
    /// </summary>
    internal static Point RenderGetMaxLabelSize( ref JHu a, String lbl, Point pos, DRAROVEL_LabelAlignment align )
    {
      var l = new DRAROVEL_HtmlLabel( a.qo, lbl, align, pos.X, pos.Y ) ;
      try
      {
        var rct = l.BoundingBox ;
        Point p = new Point();
        p.X = rct.Right  - rct.Left + 1 ;
        p.Y = rct.Bottom - rct.Top  + 1 ;
        return p ;
      }
      finally
      {
        l.FreeObject() ;
      }

    }

    internal static Rectangle RenderRtfLabel( ref JHu a       ,
                                              String         lbl     ,
                                              Rectangle      rct     ,
                                              bool           lock_ppi,
                                              DRAROVEL_LabelAlignment align,
                                              double angle,
                                              Point offset
                                             )
    {
      // The label is sized to rct with both edges counted, so +1 on each axis. After drawing it is
      // freed in finally.
      var l = new DRAROVEL_HtmlLabel( a.qo, lbl, align, rct.Right-rct.Left+1, rct.Bottom-rct.Top+1  ) ;
  
      try
      {
        // ppi stays 0 unless lock_ppi is set.
        int ppi = 0;
        if ( lock_ppi )
        {
          using ( Factory fx = a.qo.iNL3.Target.Factory ) {
            // The ratio of the renderer PPI to the desktop DPI, scaled by FontScale as a percent,
            // then rounded, with any result below 1 raised to 1. Example: PPI 192, desktop DPI 96
            // and FontScale 100 give 2.
            ppi = (int)Math.Max( 1, LorlaRel.RTL.__Global.RoundS( ( a.qo.PPI / fx.DesktopDpi.Width ) * a.qo.FontScale / 100
                        )
                 );
          }
        }

        
        // The label is drawn into rct at the given angle and offset, in a.label_color.
        l.Draw( rct,  angle, offset, ppi, a.label_color ) ;
      }
      finally
      {
        l.FreeObject() ;
      }
      var rrct = new Rectangle() ;
      return rrct ;
    }

    /// <summary>
    /// Returns the hash code of the shape's parent layer when there is one, otherwise that of the
    /// layer itself, so sublayers of one parent give the same value.
    /// </summary>
    internal static int RenderGetFittedLayerHashCode( ref JHu a )
    {
      int hashcode ;
      if ( a._shp.Layer.ParentLayer!= null )
         hashcode = a._shp.Layer.ParentLayer.GetHashCode() ;
      else
         hashcode = a._shp.Layer.GetHashCode() ;

      return hashcode ;
    }

    internal static void RenderGeometry( ref NHa a )
    {
      // bN61 is cast with as, so it arrives as null when it is not an iHH. The three xHm members
      // are passed as DrawGeometry's brush, stroke width and stroke style. b is freed right after
      // drawing.
      Internal.xHm b = new Internal.xHm( a.qp.DNLe.Target,
                                         a.qp.bN61 as Internal.iHH,
                                         a.qp.CanvasPen
                                        ) ;

      a.qp.DNLe.Target.DrawGeometry( a.geo, b.UNuJ, b.oNud, b.LNuy ) ;
      b.FreeObject() ;
    }

    /// <summary>
    /// Builds a.geo as a PathGeometry with one hollow, open figure for each shape part, so the
    /// figures are meant to be stroked. RenderGeometry draws a.geo, so this method has to run
    /// first.
    /// </summary>
    internal static void PreparePath( ref NHa a )
    {
      global::SharpDX.Mathematics.Interop.RawVector2[] lst = null ;

      a.geo = new global::SharpDX.Direct2D1.PathGeometry( a.qp.BN6q ) ;
      using ( GeometrySink sink = a.geo.Open() )
      {
        // Joins between segments are always round, and winding fill mode applies to the whole
        // sink.
        sink.SetSegmentFlags( global::SharpDX.Direct2D1.PathSegment.ForceRoundLineJoin ) ;
        sink.SetFillMode( global::SharpDX.Direct2D1.FillMode.Winding );

        for ( int pp = 0; pp < a.shp.GetNumParts() ; pp++ )
        {
          if ( a.shp.GetPartSize( pp ) <= 0 )
            continue ;

          // A part of k points yields at most k-1 line targets after its start point, so lst is
          // sized to that. The same buffer is reused for every part.
          int n = a.shp.GetPartSize( pp ) - 1 ;
          Array.Resize( ref lst, n ) ;

          int i = 0 ;
          global::SharpDX.Vector2 pt1 = a.qp.lNAy( a.shp, pp, 0 ) ;

          n = a.shp.GetPartSize( pp ) - 1 ;
          for ( int ii = 1; ii <= n ; ii++ )
          {
            var pt2 = a.qp.lNAy( a.shp, pp, ii ) ;

            // Consecutive duplicate points are dropped, and pt1 only advances on a kept point.
            // Example: A, A, B, B, C keeps B and C, so i = 2.
            if ( pt2.X == pt1.X && pt2.Y == pt1.Y )
            {
              continue ;
            }

            lst[i] = (global::SharpDX.Mathematics.Interop.RawVector2)pt2;
            pt1 = pt2 ;
            i++ ;
          }

          // Trims lst to the kept count. A part with no distinct point after its start, such as a
          // single point or all-equal points, is skipped, so no empty figure is added.
          Array.Resize( ref lst, i ) ;

          if ( i == 0 )
            continue ;

          // The figure starts again at the part's first point, which is not stored in lst.
          sink.BeginFigure( a.qp.lNAy( a.shp, pp, 0 ), global::SharpDX.Direct2D1.FigureBegin.Hollow ) ;
          sink.AddLines( lst ) ;
          sink.EndFigure( global::SharpDX.Direct2D1.FigureEnd.Open ) ;
        }
        sink.Close() ;
      }
    }

    internal void CreateControlCanvas()
    {
      // Copies the editing-points font, in name, size, style and colour, to CanvasFont.
      CanvasFont.Name    = Viewer.Editor.EditingPointsStyle.PointsFont.Name  ;
      CanvasFont.Size    = Viewer.Editor.EditingPointsStyle.PointsFont.Size  ;
      CanvasFont.Style   = Viewer.Editor.EditingPointsStyle.PointsFont.Style ;
      CanvasFont.Color   = Viewer.Editor.EditingPointsStyle.PointsFont.Color ;
    }

    internal void SetActivePen()
    {
      // Pen and brush come from the ActivePoints style.
      CanvasBrush.Color = Viewer.Editor.EditingPointsStyle.ActivePoints.BrushColor ;
      CanvasBrush.Style = Viewer.Editor.EditingPointsStyle.ActivePoints.BrushStyle ;
      CanvasPen.Color   = Viewer.Editor.EditingPointsStyle.ActivePoints.PenColor   ;
      CanvasPen.Style   = Viewer.Editor.EditingPointsStyle.ActivePoints.PenStyle   ;
      CanvasPen.Width   = Viewer.Editor.EditingPointsStyle.ActivePoints.PenWidth   ;
    }

    internal void SetInactivePen()
    {
      // Pen and brush come from the InactivePoints style.
      CanvasBrush.Color = Viewer.Editor.EditingPointsStyle.InactivePoints.BrushColor ;
      CanvasBrush.Style = Viewer.Editor.EditingPointsStyle.InactivePoints.BrushStyle ;
      CanvasPen.Color   = Viewer.Editor.EditingPointsStyle.InactivePoints.PenColor   ;
      CanvasPen.Style   = Viewer.Editor.EditingPointsStyle.InactivePoints.PenStyle   ;
      CanvasPen.Width   = Viewer.Editor.EditingPointsStyle.InactivePoints.PenWidth   ;
    }

    /// <summary>
    /// Only the brush colour changes: olive for the start vertex, red otherwise. The brush style
    /// and the pen are left as they are.
    /// </summary>
    internal void SetCutBrush( bool start_vertex )
    {
      if ( start_vertex )
        CanvasBrush.Color = DRAROVEL_Color.Olive ;
      else
        CanvasBrush.Color = DRAROVEL_Color.Red ;
    }

    internal void SetActiveBrush()
    {
      // Pen and brush come from the SelectedPoints style.
      CanvasBrush.Color = Viewer.Editor.EditingPointsStyle.SelectedPoints.BrushColor ;
      CanvasBrush.Style = Viewer.Editor.EditingPointsStyle.SelectedPoints.BrushStyle ;
      CanvasPen.Color   = Viewer.Editor.EditingPointsStyle.SelectedPoints.PenColor   ;
      CanvasPen.Style   = Viewer.Editor.EditingPointsStyle.SelectedPoints.PenStyle   ;
      CanvasPen.Width   = Viewer.Editor.EditingPointsStyle.SelectedPoints.PenWidth   ;
    }

    internal void PaintForGeometry( int x1, int y1, int x2, int y2 )
    {
      // The corners are treated as inclusive: (10,20) to (14,22) gives an ellipse 5 wide and 3
      // high.
      CanvasDrawEllipse( x1, y1, x2 - x1 + 1, y2 - y1 + 1 ) ;
    }

    internal int LocateGetExtent( String txt )
    {
      // Only the width in pixels of the measured text is returned.
      var extx = CanvasTextExtent( txt ).X ;
      return extx ;
    }

    internal void PaintText( int x, int y, String txt )
    {
      // When the font colour equals the background colour, the brush style is set to Clear before
      // it is saved below. No background box is then drawn, and Clear is what the outer finally
      // puts back.
      if ( ( Viewer.Editor.EditingPointsStyle.PointsFont.Color ==
             Viewer.Editor.EditingPointsStyle.PointsBackground
           )
         ) CanvasBrush.Style = DRAROVEL_BrushStyle.Clear ;

      var old_sb_style = CanvasBrush.Style ;
      try
      {
        var ext = CanvasTextExtent( txt ) ;

        // The background box is widened by twx on each side and has the text's height. With ext.X
        // 40 and twx 1 it starts at x-1 and is 42 wide. The pen is cleared so the box has no
        // outline, and the pen style is restored in finally.
        if ( old_sb_style != DRAROVEL_BrushStyle.Clear )
        {
          var old_sp_style = CanvasPen.Style ;
          try {
            int twx = TwipsToPixels(15);
            CanvasPen.Style   = DRAROVEL_PenStyle.Clear ;
            CanvasBrush.Color = Viewer.Editor.EditingPointsStyle.PointsBackground ;
            CanvasDrawRectangle( new Rectangle( x - twx, y, ext.X + ( 2 * twx ), ext.Y ) ) ;
          }
          finally
          {
            CanvasPen.Style = old_sp_style ;
          }
        }

        var old_br = CanvasBrush.Color ;
        try
        {
          // Text is drawn with a solid brush in the font colour. The colour is restored here, and
          // the style is restored by the outer finally.
          CanvasBrush.Color = CanvasFont.Color ;
          CanvasBrush.Style = DRAROVEL_BrushStyle.Solid ;
          CanvasDrawText( new Rectangle( x, y, ext.X, ext.Y ), txt ) ;
        }
        finally
          {
            CanvasBrush.Color = old_br ;
          }

      }
      finally
      {
        CanvasBrush.Style = old_sb_style ;
      }
    }

    /// <summary>
    /// Sets up the aNLm canvas from EditingEdgeLengthsStyle: it copies the font, passes the
    /// background brush colour and style to zNAI, and passes the background pen colour, style and
    /// width, with round caps and joins, to YNAE.
    /// </summary>
    internal static void CreateControlCanvas( ref xH8 a )
    {
      a.qq.aNLm.Font.Name      = a.qq.Viewer.Editor.EditingEdgeLengthsStyle.Font.Name;
      a.qq.aNLm.Font.Size      = a.qq.Viewer.Editor.EditingEdgeLengthsStyle.Font.Size;
      a.qq.aNLm.Font.Style     = a.qq.Viewer.Editor.EditingEdgeLengthsStyle.Font.Style ;
      a.qq.aNLm.Font.Color     = a.qq.Viewer.Editor.EditingEdgeLengthsStyle.Font.Color ;

      a.qq.zNAI(
        a.qq.aNLm,
        a.qq.Viewer.Editor.EditingEdgeLengthsStyle.Background.BrushColor ,
        null,
        a.qq.Viewer.Editor.EditingEdgeLengthsStyle.Background.BrushStyle ,
        LorlaRel.RTL.__Global.Point( 0, 0 )
       ) ;

      a.qq.YNAE(
        a.qq.aNLm,
        a.qq.Viewer.Editor.EditingEdgeLengthsStyle.Background.PenColor,
        a.qq.Viewer.Editor.EditingEdgeLengthsStyle.Background.PenStyle,
        null,
        DRAROVEL_BrushStyle.Solid,
        LorlaRel.RTL.__Global.Point(0, 0 ),
        DRAROVEL_LineCap.Round, 
        DRAROVEL_LineJoin.Round,
        a.qq.Viewer.Editor.EditingEdgeLengthsStyle.Background.PenWidth
      ) ;

    }

    internal static int CalculateLabelWidth( ref xH8 a, String txt )
    {
      // Measures on aNLm by making it DNLe for the call. The previous canvas is restored in
      // finally, even when measuring throws.
      var old_CanvasTemp = a.qq.DNLe;
      a.qq.DNLe = a.qq.aNLm;
      try
      {
        var ext = a.qq.CanvasTextExtent( txt );
        return ext.X;
      }
      finally
      {
        a.qq.DNLe = old_CanvasTemp;
      }
    }

    /// <summary>
    /// Draws an edge-length label on aNLm, with DNLe pointed at it until the finally block restores
    /// the previous canvas.
    /// </summary>
    internal static void CalculatePaintLabel( ref xH8 a, int x, int y, String txt )
    {
      var old_CanvasTemp = a.qq.DNLe;
      try
      {
        a.qq.DNLe = a.qq.aNLm;
        var ext = a.qq.CanvasTextExtent( txt ) ;

        // A background box, widened by twx on each side as in PaintText, is drawn only when the
        // font colour differs from the background brush colour. Otherwise only the text is drawn.
        if ( a.qq.Viewer.Editor.EditingEdgeLengthsStyle.Font.Color !=
             a.qq.Viewer.Editor.EditingEdgeLengthsStyle.Background.BrushColor 
           )
        {
          a.qq.YNAE(
             a.qq.aNLm,
             a.qq.Viewer.Editor.EditingEdgeLengthsStyle.Background.PenColor,
             a.qq.Viewer.Editor.EditingEdgeLengthsStyle.Background.PenStyle,
             null,
             DRAROVEL_BrushStyle.Solid,
             LorlaRel.RTL.__Global.Point( 0, 0 ),
             DRAROVEL_LineCap.Round,
             DRAROVEL_LineJoin.Round,
             a.qq.Viewer.Editor.EditingEdgeLengthsStyle.Background.PenWidth
           ) ;

          a.qq.zNAI(
              a.qq.aNLm,
              a.qq.Viewer.Editor.EditingEdgeLengthsStyle.Background.BrushColor ,
              null,
              a.qq.Viewer.Editor.EditingEdgeLengthsStyle.Background.BrushStyle ,
              LorlaRel.RTL.__Global.Point( 0, 0 )
           ) ;
          int twx = a.qq.TwipsToPixels( 15 );
          a.qq.CanvasDrawRectangle( new Rectangle( x - twx, y, ext.X + ( 2 * twx ), ext.Y ) ) ;
        }

        // The brush is switched to the font colour, solid, before the text is drawn.
        a.qq.zNAI(
          a.qq.aNLm,
          a.qq.Viewer.Editor.EditingEdgeLengthsStyle.Font.Color ,
          null,
          DRAROVEL_BrushStyle.Solid,
          LorlaRel.RTL.__Global.Point( 0, 0 )
        ) ;
        a.qq.DNLe = a.qq.aNLm ;
        a.qq.CanvasDrawText( new Rectangle( x, y, ext.X, ext.Y ), txt );
      } finally {
        a.qq.DNLe = old_CanvasTemp ;
      }
    }
    internal static void DetermineUnitsAndLCS( ref xH8 a )
    {
      int du_units_epsg ;

      // A UnitsEPSG of 0 picks a default unit based on whether the system uses metric. Any other
      // value is looked up directly by that EPSG code.
      du_units_epsg = a.qq.Viewer.Editor.EditingEdgeLengthsStyle.UnitsEPSG;
      if ( du_units_epsg == 0 )
      {
        if ( LorlaRel.RENNORIX.__Global.GisIsMetricSystem() )
          a.lcs_units = LorlaRel.RENNORIX.__Global.CSUnitsList().ByEPSG( 904201 ) ;
        else
          a.lcs_units = LorlaRel.RENNORIX.__Global.CSUnitsList().ByEPSG( 904202 ) ;
      }
      else
        a.lcs_units = LorlaRel.RENNORIX.__Global.CSUnitsList().ByEPSG( du_units_epsg ) ;
      // The distance system is the layer's CS. valid_cs is false when its EPSG is 0.
      a.lcs = a._shp.Layer.CS ;
      a.valid_cs = a.lcs.EPSG != 0 ;
    }

    internal static double CalculateLength( ref xH8 a, LorlaRel.RENNORIX.DRAROVEL_Point ptg_1, LorlaRel.RENNORIX.DRAROVEL_Point ptg_2 )
    {
      double length ;
      // Uses lcs.Distance when valid_cs is set and falls back to GisPoint2Point otherwise.
      // valid_cs and lcs are filled by DetermineUnitsAndLCS, which has to run first.
      if ( a.valid_cs )
      {
        length = a.lcs.Distance( ptg_1, ptg_2 ) ;
      }
      else
        length = LorlaRel.RENNORIX.__Global.GisPoint2Point( ptg_1, ptg_2 ) ;
      return length ;
    }

    internal static void CalculateSetTransformation(
      ref xH8 a,
      double angle  , int cx     , int cy
     )
    {
      // Same pattern as CalculateLabelWidth: the transformation is set on aNLm, and DNLe is
      // restored afterwards.
      var old_CanvasTemp = a.qq.DNLe;
      try
      {
        a.qq.DNLe = a.qq.aNLm;
        a.qq.CanvasSetTransformation( angle, cx, cy ) ;
      }
      finally
      {
        a.qq.DNLe = old_CanvasTemp;
      }
    }

    internal static void CalculateClearTransformation( ref xH8 a )
    {
      T_CanvasEncapsulation old_CanvasTemp;
      // Clears the transformation on aNLm and restores DNLe in finally.
      old_CanvasTemp = a.qq.DNLe;
      try
      {
        a.qq.DNLe = a.qq.aNLm;
        a.qq.CanvasClearTransformation();
      }
      finally
      {
        a.qq.DNLe = old_CanvasTemp;
      }
    }

    internal static void InternalRendererStart( ref xHE a )
    {
      // An existing RenderTarget is only wrapped. No BeginDraw or Clear happens here, and
      // InternalRendererFinish returns without EndDraw for this case.
      if ( a._context is global::SharpDX.Direct2D1.RenderTarget ) {
        a.qr.aNLm = new T_CanvasEncapsulation();
        a.qr.aNLm.AssignTarget( a._context as global::SharpDX.Direct2D1.RenderTarget );
        a.qr.DNLe = a.qr.aNLm;
      }
      else
      if ( a._context is DRAROVEL_Bitmap )
      {
        // The texture is created on the rN6N device from the EN6T description, so its size follows
        // EN6T.
        a.qr.aNLm = new T_CanvasEncapsulation (
            a.qr.BN6q,
            new global::SharpDX.Direct3D10.Texture2D((global::SharpDX.Direct3D10.Device)a.qr.rN6N, a.qr.EN6T),
            a.qr.tN6c ) ;
        a.qr.DNLe = a.qr.aNLm;

        // The target is cleared to fully transparent. The context bitmap is then drawn at its own
        // size, with opacity 1 and nearest-neighbour sampling, as the starting content.
        a.qr.aNLm.Target.BeginDraw() ;
        a.qr.aNLm.Target.Clear( new global::SharpDX.Color4( 0, 0, 0, 0) ) ;

        // The temporary Direct2D bitmap is created against wNLg.Target and freed in finally after
        // drawing.
        global::SharpDX.Direct2D1.Bitmap bmp = Internal.YH2.mN6m( a._context as DRAROVEL_Bitmap,
                                      a.qr.wNLg.Target
                                     );
        try {
        a.qr.aNLm.Target.DrawBitmap(bmp ,
                                (global::SharpDX.Mathematics.Interop.RawRectangleF)new global::SharpDX.RectangleF( 0, 0,bmp.Size.Width ,bmp.Size.Height ),
                                1.0f,
                                 global::SharpDX.Direct2D1.BitmapInterpolationMode.NearestNeighbor
                               );
        }
        finally
        {
          bmp.FreeObject();
        }
      }
      else
      {
        // Any other context starts from a blank transparent texture.
        a.qr.aNLm = new T_CanvasEncapsulation (
            a.qr.BN6q,
            new global::SharpDX.Direct3D10.Texture2D((global::SharpDX.Direct3D10.Device)a.qr.rN6N, a.qr.EN6T),
            a.qr.tN6c ) ;
        a.qr.DNLe = a.qr.aNLm;

        a.qr.aNLm.Target.BeginDraw() ;
        a.qr.aNLm.Target.Clear( new global::SharpDX.Color4( 0, 0, 0, 0) ) ;
      }
    }

    internal static void InternalRendererFinish( ref xHE a )
    {
      // Expects InternalRendererStart to have run with the same context, since each branch ends
      // what that branch began.
      try {
        if ( a._context is global::SharpDX.Direct2D1.RenderTarget )
        {
          return ;
        }
        else
        if ( a._context is DRAROVEL_Bitmap )
        {
          // For a bitmap context, drawing is ended and the texture is copied back into the
          // DRAROVEL_Bitmap.
          a.qr.aNLm.Target.EndDraw() ;
          Internal.YH2.gN6g( a.qr.aNLm.Texture, a._context as DRAROVEL_Bitmap ) ;
        }
        else
        {
          a.qr.aNLm.Target.EndDraw() ;
          // Otherwise the texture is copied into a 32bpp ARGB bitmap of Width by Height. That
          // bitmap is drawn onto the Graphics context with the same source and destination
          // rectangles in pixel units, so without scaling.
          var bmp = new System.Drawing.Bitmap( a.qr.Width, a.qr.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb );
          try
          {
            Internal.YH2.kN6U( a.qr.aNLm.Texture, bmp ) ;
            (a._context as System.Drawing.Graphics).DrawImage( bmp,
             LorlaRel.RTL.__Global.RectF( 0, 0, bmp.Width, bmp.Height ),
             LorlaRel.RTL.__Global.RectF( 0, 0, bmp.Width, bmp.Height ),
             System.Drawing.GraphicsUnit.Pixel
            );
          } finally {
            bmp.FreeObject() ;
          }
        }
      }
      finally
      {
        // This finally also runs after the early return, so aNLm is freed and set to null in every
        // branch.
        a.qr.aNLm.SafeFreeNoDestroy() ;
        a.qr.aNLm = null ;
      }
    }

    /// <summary>
    /// Blends the oNL8 canvas onto wNLg at an opacity of transparency/100: a transparency of 60
    /// gives 0.6.
    /// </summary>
    internal void CombineMainWithSelection()
    {
      global::SharpDX.Direct2D1.Bitmap select_bmp ;

      // In this branch the eN6B bitmap of Width by Height receives a copy of oNL8.Target. In the
      // other branch the bitmap is obtained from oNL8.Texture through tN6i. Both branches free the
      // bitmap and flush wNLg.
      if ( ( Context.BaseMap == null && DN6O != null ) || Context.BaseMap is global::SharpDX.Direct2D1.Bitmap )
      {
        select_bmp = Internal.YH2.eN6B( DN6O, LorlaRel.RTL.__Global.Point( Width, Height ) ) ;
        try 
        {
          select_bmp.CopyFromRenderTarget( oNL8.Target );
          wNLg.Target.DrawBitmap( select_bmp, (float)( oNL8.transparency / 100.0), global::SharpDX.Direct2D1.BitmapInterpolationMode.NearestNeighbor);
        } finally {
          select_bmp.FreeObject() ;
        }
        wNLg.Target.Flush();
      }
      else
      {
        select_bmp = Internal.YH2.tN6i( wNLg.Target, oNL8.Texture ) ;
        try {
        wNLg.Target.DrawBitmap( select_bmp, (float)( oNL8.transparency / 100.0), global::SharpDX.Direct2D1.BitmapInterpolationMode.NearestNeighbor);
        }
        finally
        {
          select_bmp.FreeObject() ;
        }
        wNLg.Target.Flush();
      }
    }

    internal static void RendererStart( ref FHL a )
    {
        // Saves the texture description size and the context properties so that RendererFinish can
        // restore them.
        a.rd_desc_width = a.qs.EN6T.Width;
        a.rd_desc_height = a.qs.EN6T.Height;

        a.rd_parent    = a.qs.Parent ;
        a.rd_viewer    = a.qs.Viewer ;
        a.rd_contxt    = a.qs.Context;
        a.rd_shift     = a.qs.Shift ;
        a.rd_width     = a.qs.Width ;
        a.rd_height    = a.qs.Height ;
        a.rd_ppi       = a.qs.PPI  ;
        a.rd_fscale    = a.qs.FontScale  ;
    }

    internal static void RendererFinish( ref FHL a )
    {
        // Recreates the context from the values saved by RendererStart, then restores the EN6T
        // size. RendererStart must have run first.
        a.qs.InheritedCreateContext( a.rd_parent, a.rd_viewer, a.rd_contxt,
                                        a.rd_shift, a.rd_width, a.rd_height, a.rd_ppi, a.rd_fscale );

        a.qs.EN6T.Width = a.rd_desc_width;
        a.qs.EN6T.Height = a.rd_desc_height;
    }

    /// <summary>
    /// InheritedCreateContext and the three InheritedCreateContextFor methods below all forward the
    /// same arguments to base.CreateContext.
    /// </summary>
    internal void InheritedCreateContext( IGIS_ViewerParent parent, IGIS_Viewer viewer, DRAROVEL_RendererContext context,
                                          Point shift, int width, int height, int ppi,
                                          int fontscale )
    {
      base.CreateContext( parent, viewer, context, shift, width, height, ppi, fontscale ) ;
    }

    internal static void RendererInit( ref FHL a )
    {
      // Saves the current wNLg, DNLe and xNLU in ocnv, fcnv and osel, then builds a new wNLg for
      // the context.
      a.ocnv = a.qs.wNLg  ;
      a.fcnv = a.qs.DNLe  ;
      a.osel = a.qs.xNLU;
      
      a.qs.wNLg = null ;

      if ( a._context is global::SharpDX.Direct2D1.RenderTarget ) {
        RendererStart( ref a ) ;

        // _sender is cast directly, so a sender that is not an IGIS_ViewerParent throws. The
        // context is recreated with a null viewer and context, zero shift, the parent's canvas
        // size and PPI, and a font scale of 100.
        a.qs.Parent = (IGIS_ViewerParent)a._sender;

        a.qs.InheritedCreateContextForTarget( a.qs.Parent,
                            null,
                            null,
                            LorlaRel.RTL.__Global.Point(0,0),
                            a.qs.Parent.ControlCanvasWidth(),
                            a.qs.Parent.ControlCanvasHeight(),
                            a.qs.Parent.ControlPPI() ,
                            100	
                          );
        a.qs.wNLg = new T_CanvasEncapsulation();
        a.qs.wNLg.AssignTarget( a._context as global::SharpDX.Direct2D1.RenderTarget ) ;
      }
      else
      if ( a._context is DRAROVEL_Bitmap )
      {
        RendererStart( ref a ) ;

        a.qs.Parent = (IGIS_ViewerParent)a._sender;
        a.qs.InheritedCreateContextForBitmap( a.qs.Parent,
                            null,
                            null,
                            LorlaRel.RTL.__Global.Point( 0, 0 ),
                            ( a._context as DRAROVEL_Bitmap ).Width,
                            ( a._context as DRAROVEL_Bitmap ).Height,
                            ( a._context as DRAROVEL_Bitmap ).PPI,
                            100
                          );

        // EN6T is sized to the new Width and Height before the texture is created, so the texture
        // matches the bitmap.
        a.qs.EN6T.Width  = a.qs.Width;
        a.qs.EN6T.Height = a.qs.Height;
        a.qs.wNLg = new T_CanvasEncapsulation(
            a.qs.BN6q,
            new global::SharpDX.Direct3D10.Texture2D((global::SharpDX.Direct3D10.Device)a.qs.rN6N, a.qs.EN6T),
            a.qs.tN6c
        );

        // The target is cleared to transparent, and the context bitmap's pixels are drawn as the
        // starting content.
        a.qs.wNLg.Target.BeginDraw();
        a.qs.wNLg.Target.Clear( new global::SharpDX.Color4( 0, 0, 0, 0) ) ;

        global::SharpDX.Direct2D1.Bitmap bmp = Internal.YH2.mN6m( a._context as DRAROVEL_Bitmap, a.qs.wNLg.Target );
        try
        {
        a.qs.wNLg.Target.DrawBitmap( bmp,
                                (global::SharpDX.Mathematics.Interop.RawRectangleF)new global::SharpDX.RectangleF( 0, 0, bmp.Size.Width, bmp.Size.Height ),
                                1.0f,
                                global::SharpDX.Direct2D1.BitmapInterpolationMode.NearestNeighbor
                               );
        }
        finally
        {
          bmp.FreeObject() ;
        }
      }
      else if ( a._context is System.Drawing.Graphics )
      {
        RendererStart( ref a ) ;

        a.qs.Parent = (IGIS_ViewerParent)a._sender;

        a.qs.InheritedCreateContextForGraphics( a.qs.Parent,
                            null,
                            null,
                            LorlaRel.RTL.__Global.Point(0,0),
                            a.qs.Parent.ControlCanvasWidth(),
                            a.qs.Parent.ControlCanvasHeight(),
                            a.qs.Parent.ControlPPI()  ,
                            100
                          );

        // Same sizing as the bitmap case, but the texture starts blank.
        a.qs.EN6T.Width  = a.qs.Width;
        a.qs.EN6T.Height = a.qs.Height;
        a.qs.wNLg = new T_CanvasEncapsulation(
          a.qs.BN6q,
          new global::SharpDX.Direct3D10.Texture2D((global::SharpDX.Direct3D10.Device)a.qs.rN6N, a.qs.EN6T),
          a.qs.tN6c
        );

        a.qs.wNLg.Target.BeginDraw();
        a.qs.wNLg.Target.Clear( new global::SharpDX.Color4( 0, 0, 0, 0) ) ;
      }

      // The new wNLg becomes the drawing canvas and xNLU is cleared. When the context is none of
      // the three handled types, wNLg stays null and DNLe becomes null.
      a.qs.DNLe   = a.qs.wNLg ;
      a.qs.xNLU = null            ;
    }

    internal static void RendererUninit( ref HH9 a )
    {
      // gr is reset first. An exception in either branch is caught and leaves gr null, so null
      // means no Graphics is available.
      a.gr = null ;
      if ( a._context is global::SharpDX.Direct2D1.RenderTarget ) {
        try {
          a.rt  = a._context as global::SharpDX.Direct2D1.RenderTarget ;
          // A transparent bitmap the size of the control canvas. Its Graphics uses high-speed
          // compositing and nearest-neighbour interpolation but antialiased shapes and text.
          a.bmp = LorlaRel.RTL.__Global.CreateRendererTransparentBitmap( (a._sender as IGIS_ViewerParent).ControlCanvasWidth(),
                                         (a._sender as IGIS_ViewerParent).ControlCanvasHeight()
                                       );
          a.gr  = System.Drawing.Graphics.FromImage( a.bmp ) ;
          a.gr.CompositingQuality  = System.Drawing.Drawing2D.CompositingQuality.HighSpeed ;
          a.gr.InterpolationMode   = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor ;
          a.gr.SmoothingMode       = System.Drawing.Drawing2D.SmoothingMode.AntiAlias ;
          a.gr.TextRenderingHint   = System.Drawing.Text.TextRenderingHint.AntiAlias ;
        } catch ( System.Exception ) {
          a.gr  = null ;
        }
      }

      if ( a._context is DRAROVEL_Bitmap )
      {
        try {
        // The context bitmap's data is taken through NativeBitmapFactory. If it is not a
        // System.Drawing.Bitmap, as gives null, Graphics.FromImage throws, and the catch leaves gr
        // null.
        a.bmp = ( a._context as DRAROVEL_Bitmap ).GetData( LorlaRel.RENNORIX.__Global.NativeBitmapFactory, null )
              as System.Drawing.Bitmap ;
        a.gr  = System.Drawing.Graphics.FromImage( a.bmp ) ;

        a.gr.CompositingQuality          = System.Drawing.Drawing2D.CompositingQuality.HighSpeed;
        a.gr.InterpolationMode           = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
        a.gr.SmoothingMode               = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
        a.gr.TextRenderingHint           = System.Drawing.Text.TextRenderingHint.AntiAlias;
        } catch ( System.Exception ) {
          a.gr  = null ;
        }
      }
    }

    internal void InheritedCreateContextForTarget( IGIS_ViewerParent parent, IGIS_Viewer viewer, DRAROVEL_RendererContext context,
                                                   Point shift, int width, int height, int ppi,
                                                   int fontscale )
    {
      base.CreateContext( parent, viewer, context, shift, width, height, ppi, fontscale ) ;
    }

    internal void InheritedCreateContextForBitmap( IGIS_ViewerParent parent, IGIS_Viewer viewer, DRAROVEL_RendererContext context,
                                                   Point shift, int width, int height, int ppi,
                                                   int fontscale )
    {
      base.CreateContext( parent, viewer, context, shift, width, height, ppi, fontscale ) ;
    }

    internal void InheritedCreateContextForGraphics( IGIS_ViewerParent parent, IGIS_Viewer viewer, DRAROVEL_RendererContext context,
                                                     Point shift, int width, int height, int ppi,
                                                     int fontscale )
    {
      base.CreateContext( parent, viewer, context, shift, width, height, ppi, fontscale ) ;
    }
  }
}
