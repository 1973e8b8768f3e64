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
    internal byte display ;
    /// <summary>Fill on ("fill" other than none).</summary>
    internal byte fillOn ;
    /// <summary>Fill colour.</summary>
    internal DRAROVEL_Color fillColor ;
    /// <summary>Fill opacity.</summary>
    internal double fillOpacity ;
    /// <summary>Stroke on ("stroke" other than none).</summary>
    internal byte strokeOn ;
    /// <summary>Stroke colour.</summary>
    internal DRAROVEL_Color strokeColor ;
    /// <summary>Stroke width.</summary>
    internal double strokeWidth ;
    /// <summary>Line cap.</summary>
    internal DRAROVEL_LineCap capStyle ;
    /// <summary>Line join.</summary>
    internal DRAROVEL_LineJoin joinStyle ;
    /// <summary>Stroke opacity.</summary>
    internal double strokeOpacity ;
    /// <summary>Dash style.</summary>
    internal DRAROVEL_PenStyle dashStyle ;
    /// <summary>Group opacity.</summary>
    internal double groupOpacity ;
    /// <summary>Font size; 0 gives the default size.</summary>
    internal double fontSize ;
    /// <summary>Font family.</summary>
    internal String fontFamily ;
    /// <summary>Text anchor ("start", "middle", "end").</summary>
    internal String textAnchor ;

    /// <summary>
    /// New stack item: a copy of _parent, or the defaults when _parent is null.
    /// </summary>
    internal SvgStyleStackItem( SvgStyleStackItem _parent )
    {
      if ( _parent == null )
      {
        CDHo = new double[] { 1, 0, 0, 1, 0, 0 } ;
        display = 1 ;
        fillOpacity = 1 ;
        strokeOpacity = 1 ;
        groupOpacity = 1 ;
        dashStyle = DRAROVEL_PenStyle.Solid ;
        return ;
      }

      CDHo = (double[])_parent.CDHo.Clone() ;
      display = _parent.display ;
      fillOn = _parent.fillOn ;
      fillColor = _parent.fillColor ;
      fillOpacity = _parent.fillOpacity ;
      strokeOn = _parent.strokeOn ;
      strokeColor = _parent.strokeColor ;
      strokeWidth = _parent.strokeWidth ;
      capStyle = _parent.capStyle ;
      joinStyle = _parent.joinStyle ;
      strokeOpacity = _parent.strokeOpacity ;
      dashStyle = _parent.dashStyle ;
      groupOpacity = _parent.groupOpacity ;
      fontSize = _parent.fontSize ;
      fontFamily = _parent.fontFamily ;
      textAnchor = _parent.textAnchor ;
    }
  }
}
