/*
 * Pairs a SharpDX Direct2D Bitmap named Shade with a DRAROVEL_Color; it has the same shape as
 * GdiShadeEntry.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

using SharpDX.Direct2D1;

namespace Internal
{
    internal struct Direct2DShadeEntry
    {
        /// <summary>
        /// Shade.
        /// </summary>
        public SharpDX.Direct2D1.Bitmap Shade;

        /// <summary>
        /// Color.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_Color Color;
    }

}
