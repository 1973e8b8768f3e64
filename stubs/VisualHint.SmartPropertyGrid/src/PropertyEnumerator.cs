// Stand-in for VisualHint's Smart PropertyGrid: a position in the grid's tree of rows.
using System.Collections.Generic;

namespace VisualHint.SmartPropertyGrid
{
    /// <summary>
    /// Points at a row of the grid. MoveNext walks all rows depth first; past the last row
    /// Property is null (the grid's RightBound).
    /// </summary>
    public class PropertyEnumerator
    {
        internal PropertyEnumerator(PropertyGrid grid, Property property)
        {
            Grid = grid;
            Property = property;
        }

        public PropertyGrid Grid { get; }
        public Property Property { get; private set; }

        public PropertyEnumerator Parent => new PropertyEnumerator(Grid, Property?.ParentProperty);

        public PropertyEnumerator Children =>
            new PropertyEnumerator(Grid, Property != null && Property.Children.Count > 0 ? Property.Children[0] : null);

        public bool HasChildren => Property != null && Property.Children.Count > 0;

        public int Depth
        {
            get
            {
                int depth = 0;
                for (var p = Property?.ParentProperty; p != null; p = p.ParentProperty) depth++;
                return depth;
            }
        }

        /// <summary>Moves to the next row in depth-first order.</summary>
        public PropertyEnumerator MoveNext()
        {
            Property = Next(Property);
            return this;
        }

        /// <summary>Moves to the next row of the same parent.</summary>
        public PropertyEnumerator MoveNextSibling()
        {
            if (Property != null)
            {
                var siblings = Siblings(Property);
                int index = siblings.IndexOf(Property);
                Property = index + 1 < siblings.Count ? siblings[index + 1] : null;
            }
            return this;
        }

        public PropertyEnumerator MoveParent()
        {
            Property = Property?.ParentProperty;
            return this;
        }

        public PropertyEnumerator GetDeepEnumerator() => new PropertyEnumerator(Grid, Property);

        public PropertyEnumerator Clone() => new PropertyEnumerator(Grid, Property);

        private List<Property> Siblings(Property p) => p.ParentProperty?.Children ?? Grid.RootProperties;

        private Property Next(Property p)
        {
            if (p == null) return null;
            if (p.Children.Count > 0) return p.Children[0];
            for (; p != null; p = p.ParentProperty)
            {
                var siblings = Siblings(p);
                int index = siblings.IndexOf(p);
                if (index + 1 < siblings.Count) return siblings[index + 1];
            }
            return null;
        }

        public override bool Equals(object obj) => obj is PropertyEnumerator other && ReferenceEquals(other.Property, Property);

        public override int GetHashCode() => Property?.GetHashCode() ?? 0;

        public static bool operator ==(PropertyEnumerator a, PropertyEnumerator b) =>
            ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && a.Equals(b));

        public static bool operator !=(PropertyEnumerator a, PropertyEnumerator b) => !(a == b);
    }
}
