// Stand-in for VisualHint's Smart PropertyGrid: the grid bound to one object (one row per browsable property)
// and the display switches that the callers set.
using System.ComponentModel;

namespace VisualHint.SmartPropertyGrid
{
    public partial class PropertyGrid
    {
        private object _SelectedObject;

        /// <summary>Whether the toolbar above the rows is shown.</summary>
        public bool ToolbarVisibility { get; set; }

        /// <summary>Whether a hyperlink row needs the Control key held to be followed.</summary>
        public bool NeedsControlKeyForHyperlinks { get; set; }

        /// <summary>
        /// The object whose browsable properties the grid shows, one row each, grouped by category; null clears the grid.
        /// </summary>
        public object SelectedObject
        {
            get { return _SelectedObject; }
            set
            {
                _SelectedObject = value;
                BeginUpdate();
                Clear();
                if (value != null)
                {
                    int id = 1;
                    var categories = new System.Collections.Generic.Dictionary<string, PropertyEnumerator>();
                    foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(value))
                    {
                        if (!descriptor.IsBrowsable)
                            continue;
                        string category = descriptor.Category ?? string.Empty;
                        PropertyEnumerator parent;
                        if (!categories.TryGetValue(category, out parent))
                            categories[category] = parent = AppendRootCategory(id++, category);
                        AppendProperty(parent, id++, descriptor.DisplayName, value, descriptor.Name, descriptor.Description);
                    }
                }
                EndUpdate();
            }
        }
    }
}
