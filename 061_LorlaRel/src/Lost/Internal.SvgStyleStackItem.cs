namespace Internal
{
  using System;

  using LorlaRel.RENNORIX;

  /// <summary>
  /// One item of the SVG symbol parser's style stack (LT2): the presentation attributes of the
  /// current group. A new item starts as a copy of the one below it (OpenGroup), or, at the bottom,
  /// with an identity transform, visible, and with fill, stroke and group opacity 1.
  /// </summary>
  internal class SvgStyleStackItem
  {
    /// <summary>Transform matrix a, b, c, d, e, f.</summary>
    internal double[] CDHo ;
    /// <summary>Visibility ("display"): 0 hidden.</summary>
    internal byte vDHc ;
    /// <summary>Fill on ("fill" other than none).</summary>
    internal byte VDHO ;
    /// <summary>Fill colour.</summary>
    internal DRAROVEL_Color iDHB ;
    /// <summary>Fill opacity.</summary>
    internal double RDHC ;
    /// <summary>Stroke on ("stroke" other than none).</summary>
    internal byte GDHS ;
    /// <summary>Stroke colour.</summary>
    internal DRAROVEL_Color LDHe ;
    /// <summary>Stroke width.</summary>
    internal double IDHP ;
    /// <summary>Line cap.</summary>
    internal DRAROVEL_LineCap GDHq ;
    /// <summary>Line join.</summary>
    internal DRAROVEL_LineJoin aDHQ ;
    /// <summary>Stroke opacity.</summary>
    internal double PDHb ;
    /// <summary>Dash style.</summary>
    internal DRAROVEL_PenStyle LDHk ;
    /// <summary>Group opacity.</summary>
    internal double bDH0 ;
    /// <summary>Font size; 0 gives the default size.</summary>
    internal double GDHt ;
    /// <summary>Font family.</summary>
    internal String NDH1 ;
    /// <summary>Text anchor ("start", "middle", "end").</summary>
    internal String RDHn ;

    /// <summary>
    /// New stack item: a copy of _parent, or the defaults when _parent is null.
    /// </summary>
    internal SvgStyleStackItem( SvgStyleStackItem _parent )
    {
      if ( _parent == null )
      {
        CDHo = new double[] { 1, 0, 0, 1, 0, 0 } ;
        vDHc = 1 ;
        RDHC = 1 ;
        PDHb = 1 ;
        bDH0 = 1 ;
        LDHk = DRAROVEL_PenStyle.Solid ;
        return ;
      }

      CDHo = (double[])_parent.CDHo.Clone() ;
      vDHc = _parent.vDHc ;
      VDHO = _parent.VDHO ;
      iDHB = _parent.iDHB ;
      RDHC = _parent.RDHC ;
      GDHS = _parent.GDHS ;
      LDHe = _parent.LDHe ;
      IDHP = _parent.IDHP ;
      GDHq = _parent.GDHq ;
      aDHQ = _parent.aDHQ ;
      PDHb = _parent.PDHb ;
      LDHk = _parent.LDHk ;
      bDH0 = _parent.bDH0 ;
      GDHt = _parent.GDHt ;
      NDH1 = _parent.NDH1 ;
      RDHn = _parent.RDHn ;
    }
  }
}
