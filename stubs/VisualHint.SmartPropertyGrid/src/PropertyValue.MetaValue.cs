// Stand-in for VisualHint's Smart PropertyGrid: the text a value row shows.
namespace VisualHint.SmartPropertyGrid
{
    public partial class PropertyValue
    {
        /// <summary>The value as the row shows it.</summary>
        public PropertyValueText MetaValue => new PropertyValueText(DisplayString);
    }

    /// <summary>
    /// The shown text of a value row.
    /// </summary>
    public class PropertyValueText
    {
        public PropertyValueText(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }
}
