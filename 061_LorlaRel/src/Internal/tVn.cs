/*
 * Delegate that receives one DRAROVEL_Bitmap value and returns nothing.
 */
#pragma warning disable 1591

namespace Internal
{
  internal delegate void BitmapCallback(
    LorlaRel.RENNORIX.DRAROVEL_Bitmap      _value
    );
}
