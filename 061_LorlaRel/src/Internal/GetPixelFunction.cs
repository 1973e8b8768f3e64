using BranoMex.Elements.System;
using LorlaRel.RENNORIX;
namespace Internal
{
  /// <summary>
  /// Receives a bitmap.
  /// </summary>
  internal delegate void GetPixelFunction(LorlaRel.RENNORIX.DRAROVEL_Bitmap _value);
} // end of namespace Internal
