using BranoMex.Elements.System;
using BranoMex.Elements.EUnit;
using LorlaRel.RENNORIX;
using SharpDX.Direct3D9;
namespace Internal
{
  /// <summary>
  /// Bitmap paired with a colour; the struct copy shares the Bitmap reference, so disposing it
  /// affects every copy.
  /// </summary>
  internal struct ColoredBitmap
  {
    public System.Drawing.Bitmap Bitmap;

    public LorlaRel.RENNORIX.DRAROVEL_Color Color;
  } // end of class ColoredBitmap
} // end of namespace Internal
