/*
 * Holds one shared PointF, starting at (0,0) until code assigns it.
 */
using System.Drawing;

namespace LorlaRel.RTL
{
    internal static class TPointF
    {
        public static PointF Value;
    }
}
