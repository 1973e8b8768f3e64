// Stand-in for VisualHint's Smart PropertyGrid: the append call that gives attributes but no comment.
using System;

namespace VisualHint.SmartPropertyGrid
{
    public partial class PropertyGrid
    {
        public PropertyEnumerator AppendProperty(PropertyEnumerator parent, int id, string name, object container, string memberName, Attribute[] attributes) =>
            AppendProperty(parent, id, name, container, memberName, string.Empty, attributes);
    }
}
