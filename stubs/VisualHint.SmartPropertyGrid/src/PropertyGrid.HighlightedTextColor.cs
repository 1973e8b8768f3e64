// Stand-in for VisualHint's Smart PropertyGrid: the colour that the Interchange forms set for highlighted text.
using System.Drawing;

namespace VisualHint.SmartPropertyGrid
{
    public partial class PropertyGrid
    {
        public Color HighlightedTextColor { get; set; } = SystemColors.HighlightText;
    }
}
