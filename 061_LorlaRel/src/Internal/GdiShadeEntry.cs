/*
 * Pairs a System.Drawing Bitmap named Shade with a DRAROVEL_Color; it has the same shape as
 * Direct2DShadeEntry.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
    internal struct GdiShadeEntry
    {
        /// <summary>
        /// Shade.
        /// </summary>
        public System.Drawing.Bitmap Shade;

        /// <summary>
        /// Color.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_Color Color;
    }

}
