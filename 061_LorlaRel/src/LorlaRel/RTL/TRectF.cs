using System.Drawing;
using LorlaRel.DK;
using LorlaRel.DK.Silverlight.CS;

namespace LorlaRel.RTL
{
    /// <summary>
    /// One shared RectangleF; every caller reads the last assigned rectangle.
    /// </summary>
    internal static class TRectF
    {
        public static RectangleF Value;
    }
}
