/*
 * Holds one shared Rectangle, starting as Rectangle.Empty until code assigns it.
 */
using System.Drawing;

namespace LorlaRel.RTL
{
    internal static class TRect
    {
        public static Rectangle Value;
    }
}
