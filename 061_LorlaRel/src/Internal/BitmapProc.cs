/*
 * Declares a callback that receives one DRAROVEL_Bitmap and returns nothing.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal delegate void BitmapProc(DRAROVEL_Bitmap _value);
}
