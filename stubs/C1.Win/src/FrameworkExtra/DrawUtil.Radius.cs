// Stand-in for the vendor's C1.Framework element engine (C1.Win assembly): the border path for one corner radius.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace C1.Framework
{
    public static partial class DrawUtil
    {
        /// <summary>The border path of a box whose four corners share one radius.</summary>
        public static GraphicsPath CreateBorderPath(int radius, bool forBorder, Rectangle r, int border)
        {
            return CreateBorderPath(new Corners(radius), forBorder, r, new Thickness(border));
        }
    }
}
