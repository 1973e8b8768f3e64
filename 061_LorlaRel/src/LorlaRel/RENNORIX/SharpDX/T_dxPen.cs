/*
 * Builds the Direct2D parts of a pen from a colour, a brush style, an optional bitmap, caps, join,
 * width and dash style. doCreate first makes a T_dxBrush through the shared brush cache and
 * exposes that brush. It then fills StrokeStyleProperties from the cap, join and pen style and
 * builds a StrokeStyle from the render target's factory, with a custom dash array for every
 * non-solid style. The width is stored alongside for the drawing calls, and doDestroy releases
 * both the owned brush and the stroke style.
 */
namespace LorlaRel.RENNORIX.SharpDX
{
  using System;
  using System.Xml.Serialization;
  using System.Drawing;

  using LorlaRel.RENNORIX;
  using LorlaRel.RTL;

  using global::SharpDX.Direct2D1;
  using sd = System.Drawing;


  internal class T_dxPen : DRAROVEL_ObjectDisposable
  {
    /// <summary>
    /// Owned by the pen and freed in doDestroy; DXBrush below is simply this object's brush.
    /// </summary>
    internal T_dxBrush oBrush;
    public global::SharpDX.Direct2D1.Brush DXBrush;
    /// <summary>
    /// Direct2D takes the stroke width per draw call, not in the stroke style, so it is stored
    /// here.
    /// </summary>
    public float Width;
    public global::SharpDX.Direct2D1.StrokeStyle DXStrokeStyle;

    internal void doCreate( RenderTarget _tgt, T_dxBrushCache _bhc, DRAROVEL_Color _clr, DRAROVEL_BrushStyle _bst, DRAROVEL_Bitmap _bmp, DRAROVEL_LineCap _cap, DRAROVEL_LineJoin _join, float _wdt, DRAROVEL_PenStyle _pst, int _ppi )
    {
      StrokeStyleProperties ssp = default(StrokeStyleProperties);
      float[] fa=null;

      // The brush gets the pen's ppi, so hatch and bitmap strokes are scaled the same way as
      // filled areas.
      oBrush = new T_dxBrush( _tgt, _bhc, _clr, _bst, _bmp, _ppi ) ;
      DXBrush = oBrush.DXBrush ;
      Width = _wdt;

      // Caps not listed fall back to Round, matching the Round cap passed by the DRAROVEL_Pen
      // constructor.
      switch ( _cap ) {
        case DRAROVEL_LineCap.Flat   : ssp.StartCap = System.String.Empty == System.String.Empty 
                                                  ? CapStyle.Flat : CapStyle.Flat;
                                   ssp.EndCap = System.String.Empty == System.String.Empty 
                                                ? CapStyle.Flat : CapStyle.Flat;
                                   break;
        case DRAROVEL_LineCap.Round  : ssp.StartCap = System.String.Empty == System.String.Empty 
                                                  ? CapStyle.Round : CapStyle.Round;
                                   ssp.EndCap = System.String.Empty == System.String.Empty 
                                                ? CapStyle.Round : CapStyle.Round;
                                   break;
        case DRAROVEL_LineCap.Square : ssp.StartCap = System.String.Empty == System.String.Empty 
                                                  ? CapStyle.Square : CapStyle.Square;
                                   ssp.EndCap = System.String.Empty == System.String.Empty 
                                                ? CapStyle.Square : CapStyle.Square;
                                   break;
        default                  : ssp.StartCap = System.String.Empty == System.String.Empty 
                                                  ? CapStyle.Round : CapStyle.Round;
                                   ssp.EndCap = System.String.Empty == System.String.Empty 
                                                ? CapStyle.Round : CapStyle.Round;
                                   break;
      }

      // Dash ends are flat, which keeps the dash lengths below exact and lets zero-length dashes
      // draw nothing.
      ssp.DashCap = System.String.Empty == System.String.Empty 
                    ? CapStyle.Flat : CapStyle.Flat;


      // Joins not listed fall back to Round, as caps do.
      switch ( _join ) {
        case DRAROVEL_LineJoin.Bevel : ssp.LineJoin = System.String.Empty == System.String.Empty 
                                                  ? LineJoin.Bevel : LineJoin.Bevel;
                                   break;
        case DRAROVEL_LineJoin.Miter : ssp.LineJoin = System.String.Empty == System.String.Empty 
                                                  ? LineJoin.Miter : LineJoin.Miter;
                                   break;
        case DRAROVEL_LineJoin.Round : ssp.LineJoin = System.String.Empty == System.String.Empty 
                                                  ? LineJoin.Round : LineJoin.Round;
                                   break;
        default                  : ssp.LineJoin = System.String.Empty == System.String.Empty
                                                  ? LineJoin.Round : LineJoin.Round;
                                   break;
      }

      // Solid needs no dash array; every other style uses a custom pattern.
      if ( _pst == DRAROVEL_PenStyle.Solid ) {
        ssp.DashStyle = System.String.Empty == System.String.Empty
                        ? DashStyle.Solid : DashStyle.Solid;

        // The stroke style is created from the render target's own factory, because Direct2D
        // resources from different factories cannot be used together.
        using (Factory fct = _tgt.Factory)
          DXStrokeStyle = new StrokeStyle(fct, ssp);
      }
      else {
        switch ( _pst ) {
          // Direct2D measures custom dash entries in multiples of the stroke width, alternating
          // dash and gap. At width 2, Dash {3,1} gives 6-unit dashes and 2-unit gaps, and DashDot
          // {3,1,1,1} adds a 2-unit dot after each gap.
          case  DRAROVEL_PenStyle.Dash        : System.Array.Resize <float>(ref fa, 2);
                                            fa[0] = 3;
                                            fa[1] = 1;
                                            break;
          case  DRAROVEL_PenStyle.Dot         : System.Array.Resize <float>(ref fa, 2);
                                            fa[0] = 1;
                                            fa[1] = 1;
                                            break;
          case  DRAROVEL_PenStyle.DashDot     : System.Array.Resize <float>(ref fa, 4);
                                            fa[0] = 3;
                                            fa[1] = 1;
                                            fa[2] = 1;
                                            fa[3] = 1;
                                            break;
          case  DRAROVEL_PenStyle.DashDotDot  : System.Array.Resize <float>(ref fa, 6);
                                            fa[0] = 3;
                                            fa[1] = 1;
                                            fa[2] = 1;
                                            fa[3] = 1;
                                            fa[4] = 1;
                                            fa[5] = 1;
                                            break;
          // A zero-length dash followed by a gap, combined with the flat dash cap set above,
          // leaves a Clear pen's stroke invisible.
          case  DRAROVEL_PenStyle.Clear       : System.Array.Resize <float>(ref fa, 2);
                                            fa[0] = 0;
                                            fa[1] = 1;
                                            break;
        }
        
        ssp.DashStyle = System.String.Empty == System.String.Empty 
                        ? DashStyle.Custom : DashStyle.Custom;
        
        using (Factory fct = _tgt.Factory) 
          DXStrokeStyle = new StrokeStyle(fct, ssp, fa);
      }
    }

    protected internal override void doDestroy()
    {
      // FreeObject takes its argument by reference as object, so the brush passes through a local
      // and the result is written back to oBrush.
      object obj = oBrush ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      oBrush = (T_dxBrush)obj ;
      // DXBrush is the same object as oBrush.DXBrush, so it is only cleared here, not disposed a
      // second time.
      DXBrush = null;
      DXStrokeStyle.Dispose();
    }

    /// <summary>
    /// Pens built from a DRAROVEL_Pen always use a solid brush, round caps and joins, and 96 ppi.
    /// </summary>
    public T_dxPen( RenderTarget _tgt, T_dxBrushCache _bhc, DRAROVEL_Pen _pen )
    {
      doCreate(_tgt, _bhc, _pen.Color, DRAROVEL_BrushStyle.Solid, null, DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round, _pen.Width, _pen.Style, 96);
    }

    public T_dxPen( RenderTarget _tgt, T_dxBrushCache _bhc, DRAROVEL_Color _clr, DRAROVEL_BrushStyle _bst, DRAROVEL_Bitmap _bmp, DRAROVEL_LineCap _cap, DRAROVEL_LineJoin _join, float _wdt, DRAROVEL_PenStyle _pst, int _ppi )
    {
      doCreate(_tgt, _bhc, _clr, _bst, _bmp, _cap, _join, _wdt, _pst, _ppi);
    }
  }
}
