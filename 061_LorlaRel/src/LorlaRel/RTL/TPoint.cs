/*
 * Holds one shared Point, starting at (0,0), separate from _TPoint's.
 */
using System.Drawing;

namespace LorlaRel.RTL
{
    internal static class TPoint
    {
        public static Point Value;
    }
}
