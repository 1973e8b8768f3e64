using System.Drawing;
using LorlaRel.DK;
using LorlaRel.DK.Silverlight.CS;

namespace LorlaRel.RTL
{
    /// <summary>
    /// One Point shared by every caller in the AppDomain; starts at (0,0).
    /// </summary>
    internal static class TPoint
    {
        public static Point Value;
    }
}
