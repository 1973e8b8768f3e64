using BranoMex.Elements.System;
using LorlaRel.RENNORIX;
namespace Internal
{
  /// <summary>
  /// Pen: an integer width, a style and a colour, with a pattern.
  /// </summary>
  internal struct PenDefinition
  {
    public int Width;

    public LorlaRel.RENNORIX.DRAROVEL_PenStyle Style;

    public LorlaRel.RENNORIX.DRAROVEL_Color Color;

    public Nv3 Pattern;
  } // end of class PenDefinition
} // end of namespace Internal
