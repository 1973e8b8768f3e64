// Stand-in for VisualHint's Smart PropertyGrid: the append calls that give no comment for the row.
namespace VisualHint.SmartPropertyGrid
{
    public partial class PropertyGrid
    {
        public PropertyEnumerator AppendProperty(PropertyEnumerator parent, int id, string name, object container, string memberName) =>
            AppendProperty(parent, id, name, container, memberName, string.Empty);

        public PropertyEnumerator AppendManagedProperty(PropertyEnumerator parent, int id, string name, System.Type type, object initialValue) =>
            AppendManagedProperty(parent, id, name, type, initialValue, string.Empty);

        public PropertyEnumerator AppendHyperLinkProperty(PropertyEnumerator parent, int id, string name) =>
            AppendHyperLinkProperty(parent, id, name, string.Empty);
    }
}
