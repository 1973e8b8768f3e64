using System;

namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  ///   One glyph of a TrueType font as TTFFont.GlyphItem gives it, written from its callers in
  ///   DRAROVEL_FontReader: the bounding box of its outline (glyf table, font units; all zero for
  ///   a glyph without outline) and the units per em of its font.
  /// </summary>
  internal class TTFGlyph
  {
    /// <summary>
    ///   Bounding box of a glyph outline in font units.
    /// </summary>
    internal struct TBounds
    {
      public Int16 xMin ;
      public Int16 yMin ;
      public Int16 xMax ;
      public Int16 yMax ;
    }

    public UInt16 Index ;
    public UInt16 unitsPerEm ;
    public TBounds Bounds ;
  }
}
