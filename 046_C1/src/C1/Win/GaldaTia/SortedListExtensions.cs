/*
 * Adds a helper that turns a SortedList's values into a set of distinct values.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Diagnostics.CodeAnalysis;

namespace C1.Win.GaldaTia
{
    internal static class SortedListExtensions
    {
        #region SortedList Extension

        internal static HashSet<V> ToHashSetOfValues<K, V>(this SortedList<K, V> value)
        {
            if (value == null)
                return null;
            // A null list yields null, not an empty set; OfType drops null values, so values {1,
            // 2, 2} give {1, 2}.
            return new HashSet<V>(value.Values.OfType<V>().Distinct());
        }
        #endregion SortedList Extension
    }
}
