/*
 * Pairs a SharpDX Direct2D bitmap with a color, the Direct2D counterpart of BitmapColorPair.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct Direct2DBitmapColor
  {
    public SharpDX.Direct2D1.Bitmap  Bitmap;
    public LorlaRel.RENNORIX.DRAROVEL_Color Color;
  }
}
