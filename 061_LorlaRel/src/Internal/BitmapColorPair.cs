#pragma warning disable 1591
using System.Drawing;

using LorlaRel.RENNORIX;

namespace Internal
{

  /// <summary>
  ///    Pair bitmap/color.
  /// </summary>
  internal struct BitmapColorPair
  {
    /// <summary>
    ///   Bitmap.
    /// </summary>
    public Bitmap       Bitmap;

    /// <summary>
    ///   Color.
    /// </summary>
    public DRAROVEL_Color Color;
  }
}
