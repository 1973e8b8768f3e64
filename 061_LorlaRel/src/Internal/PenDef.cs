/*
 * Describes a pen by integer size, pen style, color and a Y0q extra value.
 */
#pragma warning disable 1591
using LorlaRel.RENNORIX;

namespace Internal
{
  internal struct PenDef
  {
    public int Size;
    public DRAROVEL_PenStyle Style;
    public DRAROVEL_Color Color;
    public Y0q Extra;
  }
}
