/*
 * Holds one shared RectangleF, starting as RectangleF.Empty until code assigns it.
 */
using System.Drawing;

namespace LorlaRel.RTL
{
    internal static class TRectF
    {
        public static RectangleF Value;
    }
}
