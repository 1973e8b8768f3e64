/*
 * Holds one shared Point, starting at (0,0), separate from TPoint's.
 */
using System.Drawing;

namespace LorlaRel.RTL
{
    internal static class _TPoint
    {
        public static Point Value;
    }
}
