/*
 * Callback signature that receives one bitmap value and returns nothing.
 */
namespace Internal {
    internal delegate void BitmapCallback(LorlaRel.RENNORIX.DRAROVEL_Bitmap _value);
} // namespace
