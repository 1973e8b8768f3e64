// Stand-in for VisualHint's Smart PropertyGrid: how read-only properties are shown (kept, not drawn differently here).
namespace VisualHint.SmartPropertyGrid
{
    public partial class PropertyGrid
    {
        public enum ReadOnlyVisuals { FullEnabled, Fields, Light }

        public ReadOnlyVisuals ReadOnlyVisual { get; set; }
    }
}
