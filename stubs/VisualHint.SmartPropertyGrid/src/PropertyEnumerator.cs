// Stand-in for VisualHint's Smart PropertyGrid: a position in the grid's tree of rows.
using System.Collections.Generic;
using System.Linq;

namespace VisualHint.SmartPropertyGrid
{
    /// <summary>
    /// Points at a row of the grid. A deep enumerator's MoveNext walks all rows depth first, a sibling
    /// enumerator's the rows of the same parent; a visible one skips hidden rows and the rows under collapsed
    /// ones. Past the last row Property is null (RightBound).
    /// </summary>
    public class PropertyEnumerator
    {
        private readonly bool _Deep;
        private readonly bool _VisibleOnly;

        /// <summary>A position in no grid, past the last row.</summary>
        public PropertyEnumerator() : this(null, null) { }

        internal PropertyEnumerator(PropertyGrid grid, Property property, bool deep = true, bool visibleOnly = false)
        {
            Grid = grid;
            Property = property;
            _Deep = deep;
            _VisibleOnly = visibleOnly;
        }

        private bool _Restricted;
        private Property _RestrictParent;

        /// <summary>
        /// When set, a deep walk stays among the rows of this level (the current row's siblings) and the rows
        /// under them: it reaches RightBound instead of climbing above the current row's parent.
        /// </summary>
        public bool RestrictedToThisLevelAndUnder
        {
            get { return _Restricted; }
            set
            {
                _Restricted = value;
                _RestrictParent = value ? Property?.ParentProperty : null;
            }
        }

        public PropertyGrid Grid { get; }
        public Property Property { get; private set; }

        public bool HasParent => Property?.ParentProperty != null;

        public PropertyEnumerator Parent => new PropertyEnumerator(Grid, Property?.ParentProperty, _Deep, _VisibleOnly);

        /// <summary>The first child row (Property null when there is none), walking the children.</summary>
        public PropertyEnumerator Children =>
            new PropertyEnumerator(Grid, Property == null ? null : Shown(Property.Children).FirstOrDefault(), false, _VisibleOnly);

        public bool HasChildren => Property != null && Shown(Property.Children).Any();

        /// <summary>The position past the last row of this enumerator's walk.</summary>
        public PropertyEnumerator RightBound => new PropertyEnumerator(Grid, null, _Deep, _VisibleOnly);

        public int Depth
        {
            get
            {
                int depth = 0;
                for (var p = Property?.ParentProperty; p != null; p = p.ParentProperty) depth++;
                return depth;
            }
        }

        public PropertyEnumerator GetDeepEnumerator() => new PropertyEnumerator(Grid, Property, true, false);

        public PropertyEnumerator GetVisibleDeepEnumerator() => new PropertyEnumerator(Grid, Property, true, true);

        public PropertyEnumerator GetSiblingEnumerator() => new PropertyEnumerator(Grid, Property, false, false);

        public PropertyEnumerator GetVisibleSiblingEnumerator() => new PropertyEnumerator(Grid, Property, false, true);

        public PropertyEnumerator MoveNext()
        {
            Property = _Deep ? NextDeep(Property) : NextSibling(Property);
            return this;
        }

        public PropertyEnumerator MoveParent()
        {
            Property = Property?.ParentProperty;
            return this;
        }

        /// <summary>To the first row of the walk (of the siblings, or of the grid).</summary>
        public PropertyEnumerator MoveFirst()
        {
            var list = _Deep || Property == null ? Grid.RootProperties : Siblings(Property);
            Property = Shown(list).FirstOrDefault();
            return this;
        }

        /// <summary>
        /// To the last row of the walk: the last sibling, or for a deep walk the last row of the grid (the last
        /// row under the last root, down its shown children).
        /// </summary>
        public PropertyEnumerator MoveLast()
        {
            if (!_Deep && Property != null)
            {
                Property = Shown(Siblings(Property)).LastOrDefault();
                return this;
            }

            var last = Shown(Grid.RootProperties).LastOrDefault();
            while (last != null && (!_VisibleOnly || last.Expanded) && Shown(last.Children).Any())
                last = Shown(last.Children).Last();
            Property = last;
            return this;
        }

        public PropertyEnumerator Clone() =>
            new PropertyEnumerator(Grid, Property, _Deep, _VisibleOnly) { _Restricted = _Restricted, _RestrictParent = _RestrictParent };

        private IEnumerable<Property> Shown(IEnumerable<Property> rows) => _VisibleOnly ? rows.Where(p => p.Visible) : rows;

        private List<Property> Siblings(Property p) => p.ParentProperty?.Children ?? Grid.RootProperties;

        private Property NextSibling(Property p)
        {
            if (p == null) return null;
            var siblings = Siblings(p);
            return Shown(siblings.Skip(siblings.IndexOf(p) + 1)).FirstOrDefault();
        }

        private Property NextDeep(Property p)
        {
            if (p == null) return null;
            if (!_VisibleOnly || p.Expanded)
            {
                var child = Shown(p.Children).FirstOrDefault();
                if (child != null) return child;
            }

            for (; p != null; p = p.ParentProperty)
            {
                var next = NextSibling(p);
                if (next != null) return next;
                if (_Restricted && p.ParentProperty == _RestrictParent) return null;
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
