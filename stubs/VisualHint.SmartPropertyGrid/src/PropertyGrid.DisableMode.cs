// Stand-in for VisualHint's Smart PropertyGrid: how disabled properties are shown (kept, not drawn differently here).
namespace VisualHint.SmartPropertyGrid
{
    public partial class PropertyGrid
    {
        public enum DisableModes { None, ValueColumn }

        public DisableModes DisableMode { get; set; }

        public bool DisableModeGrayedOut { get; set; }
    }
}
