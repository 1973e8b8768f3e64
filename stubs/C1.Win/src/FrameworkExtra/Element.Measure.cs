// Stand-in (C1.Framework element engine): the instance form of the text measure that the
// ribbon's helpers call.
using System.Drawing;

namespace C1.Framework
{
    public partial class Element
    {
        /// <summary>The size of a text drawn in a style on one line (no wrapping).</summary>
        public Size Measure(Style style, Graphics g, string text)
        {
            return Measure(style, g, text, -1);
        }
    }
}
