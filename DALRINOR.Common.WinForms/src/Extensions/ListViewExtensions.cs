using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DALRINOR.Common.Extensions
{
    /// <summary>
    /// Helpers on list views.
    /// </summary>
    public static class ListViewExtensions
    {
        /// <summary>The items of the list view as a typed sequence, for LINQ.</summary>
        public static IEnumerable<ListViewItem> AsEnumerable(this ListView.ListViewItemCollection items) => items.Cast<ListViewItem>();
    }
}
