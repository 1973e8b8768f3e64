using System.Drawing;
using LorlaRel.DK;
using LorlaRel.DK.Silverlight.CS;

namespace LorlaRel.RTL
{
    /// <summary>
    /// A separate store from TPoint; writing one never changes the other.
    /// </summary>
    internal static class _TPoint
    {
        public static Point Value;
    }
}
