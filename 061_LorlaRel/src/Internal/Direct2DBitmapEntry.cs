/*
 * Pairs a SharpDX Direct2D bitmap with a color value.
 */
namespace Internal {
    internal struct Direct2DBitmapEntry {
        public SharpDX.Direct2D1.Bitmap Bitmap;
        public LorlaRel.RENNORIX.DRAROVEL_Color Color;
    }
}
