using System;
using System.Drawing;

namespace C1.Chart
{
    /// <summary>
    /// Helpers shared by the chart renderers for paint objects and text.
    /// </summary>
    internal static class RenderUtils
    {
        /// <summary>
        /// Returns the paint with its alpha set from opacity (0..1, 1 is opaque). An ARGB int gives an int and a
        /// SolidBrush a new SolidBrush; any other object is returned unchanged.
        /// </summary>
        public static object SetOpacity(object fill, double opacity)
        {
            if (fill is int)
            {
                return WithOpacity(Color.FromArgb((int)fill), opacity).ToArgb();
            }
            var sb = fill as SolidBrush;
            if (sb != null)
            {
                return new SolidBrush(WithOpacity(sb.Color, opacity));
            }
            return fill;
        }

        static Color WithOpacity(Color c, double opacity)
        {
            int a = (int)Math.Round(255 * Math.Max(0, Math.Min(1, opacity)));
            return Color.FromArgb(a, c);
        }

        /// <summary>
        /// Measures text as it will be drawn: vertical text takes the measured width as its height.
        /// </summary>
        public static _Size MeasureString(IRenderEngine engine, string text, bool vertical)
        {
            var sz = engine.MeasureString(text);
            return vertical ? new _Size(sz.Height, sz.Width) : sz;
        }
    }
}
