using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DALRINOR.Common.WinForms.BindingLists
{
    /// <summary>
    /// A BindingList that a bound grid can sort by clicking a column: items are ordered by the column's
    /// property (IComparable values; others by their text), nulls first.
    /// </summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool _IsSorted;
        private ListSortDirection _SortDirection;
        private PropertyDescriptor _SortProperty;

        public SortableBindingList()
        {
        }

        /// <summary>
        /// A null sequence gives an empty list. ToList always hands the base class a List&lt;T&gt;,
        /// which the cast in ApplySortCore relies on.
        /// </summary>
        public SortableBindingList(IEnumerable<T> items) : base(items?.ToList() ?? new List<T>())
        {
        }

        protected override bool SupportsSortingCore => true;
        protected override bool IsSortedCore => _IsSorted;
        protected override ListSortDirection SortDirectionCore => _SortDirection;
        protected override PropertyDescriptor SortPropertyCore => _SortProperty;

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            var items = (List<T>)Items;
            // OrderBy is stable, so rows with equal values keep their current order. Descending is
            // made by reversing, so ties come out reversed and nulls come last.
            var sorted = items.OrderBy(item => prop.GetValue(item), ValueComparer.Instance).ToList();
            if (direction == ListSortDirection.Descending)
            {
                sorted.Reverse();
            }

            // The same backing list is refilled in place. The Reset event makes a bound grid
            // reload every row.
            items.Clear();
            items.AddRange(sorted);
            _SortProperty = prop;
            _SortDirection = direction;
            _IsSorted = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            // The earlier order is not restored; the items stay as they were last sorted.
            _IsSorted = false;
            _SortProperty = null;
        }

        private sealed class ValueComparer : IComparer<object>
        {
            public static readonly ValueComparer Instance = new ValueComparer();

            public int Compare(object x, object y)
            {
                if (x == null) return y == null ? 0 : -1;
                if (y == null) return 1;
                // Only values of the same type are compared directly. Mixed types compare as text,
                // so the int 10 sorts before the long 9.
                if (x is IComparable c && x.GetType() == y.GetType()) return c.CompareTo(y);
                return Comparer.Default.Compare(x.ToString(), y.ToString());
            }
        }
    }
}
