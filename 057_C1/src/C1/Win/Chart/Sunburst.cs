/*
 * Sunburst chart control that lays hierarchical data out as rings through a TreeChartRenderer and
 * can let the user drill into slices with the mouse. Bind passes the data source, the value and
 * name bindings and ChildItemsPath to the renderer, which fills three flat lists by out
 * parameters. The IPieChart getters return those lists and rebind first whenever _dirty is set.
 * Index lookups go straight to the renderer. While Drilldown is on, a left click on a slice with
 * children swaps the renderer's current item list for those children, and a right click moves back
 * up. Each swap invalidates the control.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using System.Xml.Serialization;
using C1.Util.Licensing;
using C1.Chart;
using C1.Win.Chart.Localization;

namespace C1.Win.Chart
{
    /// <summary>
    /// Represents a Sunburst chart control.
    /// </summary>
    [C1AboutName("C1.Win.Chart.Sunburst")]
    [ToolboxBitmap(typeof(FlexChart), "FlexChart.png")]
    [ToolboxItem(true)]
    [LicenseProvider]
    [C1Description("Sunburst", "Represents a Sunburst chart control.")]
    public class Sunburst : FlexPie, IPieItemLookup, C1.Chart.IPieChart
    {
        /// <summary>
        /// Names, legend labels and values come from the renderer's Bind through out parameters and
        /// are returned as arrays by the IPieChart getters; each stays null until a bind runs with
        /// a non-null source and both bindings set.
        /// </summary>
        private List<string> _bindingName;
        private List<string> _bindingXString;
        private List<double> _bindingY;
        private string _childItemsPath;
        private bool _drilldown;

        #region API
        /// <summary>
        /// Gets or sets a value indicating whether the slice collapses when it's clicked.
        /// </summary>
        public bool Drilldown
        {
            get { return _drilldown; }
            set
            {
                if (_drilldown != value)
                {
                    _drilldown = value;
                    if (value)
                    {
                        // Removing before adding means the handler is attached once, even if it
                        // was already subscribed.
                        MouseClick -= MouseClickHandler;
                        MouseClick += MouseClickHandler;
                    }
                    else
                    {
                        MouseClick -= MouseClickHandler;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the property
        /// (or properties) used to generate child items
        /// in hierarchical data.
        /// Set this property to a string to specify the
        /// name of the property that contains an item's
        /// child items
        /// (e.g. <c>Items</c>).
        /// If items at different levels child items with
        /// different names, then set this property to an
        /// array containing the names of the properties.
        /// that contains child items at each level.
        /// (e.g. <c>"accounts,checks,earnings"</c>)
        /// </summary>
        [C1Description("Sunburst.ChildItemsPath", "Gets or sets the name of the property (or properties) used to generate child items in hierarchical data. Set this property to a string to specify the name of the property that contains an item's child items (e.g. Items). If items at different levels child items with different names, then set this property to an array containing the names of the properties. that contains child items at each level. (e.g. \"accounts,checks,earnings\")")]
        public string ChildItemsPath
        {
            get { return _childItemsPath; }
            set
            {
                if (_childItemsPath != value)
                {
                    _childItemsPath = value;
                    // Marking the control dirty makes the next IPieChart getter rebind with the
                    // new path before Redraw repaints.
                    _dirty = true;
                    Redraw();
                }
            }
        }
        #endregion

        #region Internals

        #region IPieChart
        string[] C1.Chart.IPieChart.GetLegendLabels()
        {
            // Rebinding happens lazily here, so several property changes between draws cost one
            // bind.
            if (_dirty) Bind();

            if (_bindingXString != null) return _bindingXString.ToArray();

            return null;
        }

        double[] C1.Chart.IPieChart.GetValues()
        {
            if (_dirty) Bind();

            if (_bindingY != null) return _bindingY.ToArray();

            return null;
        }

        string[] C1.Chart.IPieChart.GetNames()
        {
            if (_dirty) Bind();
            if (_bindingName != null) return _bindingName.ToArray();

            return null;
        }

        object C1.Chart.IPieChart.GetItem(int idx)
        {
            // The renderer resolves an original data index together with the child path, which is
            // a different index space from the render index used by GetAt below.
            return ((TreeChartRenderer)renderer).GetTreeItemByOriginIndex(ChildItemsPath, idx);
        }
        #endregion

        #region IPieItemLookup
        C1.Chart.TreeItem IPieItemLookup.GetAt(int index)
        {
            return ((TreeChartRenderer)renderer).GetTreeItemByRenderIndex(index);
        }
        #endregion

        /// <summary>
        /// Binding
        /// Chart only support binding series that has X as string and Y as double
        /// </summary>
        protected override void Bind()
        {
            string bindingY = Binding;
            string bindingXStr = BindingName;
            // A source of FlexPieSlice objects always binds to their Value and Name properties,
            // and Binding and BindingName are ignored.
            if (DataSource is IEnumerable<FlexPieSlice>)
            {
                bindingY = "Value";
                bindingXStr = "Name";
            }

            // When the source or either binding is null the renderer is not called, so the three
            // lists keep whatever the last bind gave them, yet _dirty is still cleared.
            if (DataSource != null && bindingY != null && bindingXStr != null)
            {
                ((TreeChartRenderer)renderer).Bind(DataSource, bindingY, bindingXStr, ChildItemsPath, out _bindingName, out _bindingXString, out _bindingY);
            }
            _dirty = false;
        }

        /// <summary>
        /// Every cast of renderer to TreeChartRenderer in this class relies on this override
        /// supplying that type.
        /// </summary>
        internal override ChartRenderer2 CreateChartRenderer()
        {
            return new TreeChartRenderer(this);
        }

        #region Drilldown
        #region drilldown
        private void MouseClickHandler(object sender, MouseEventArgs e)
        {
            // only drill down when no selection mode is set
            if (SelectionMode != ChartSelectionMode.None)
                return;
            if (e.Button == MouseButtons.Left)
            {
                C1.Chart.HitTestInfo target = renderer.ObjectHitTest(new C1.Chart._Point(e.X, e.Y));
                // Only hits closer than 2.0 to an item count as a click on a slice.
                if (target.Distance < 2.0)
                {
                    // A slice without children leaves the level unchanged, as does a hit that
                    // matches no tree item.
                    var targetItem = GetTreeItemByOriginalItem(CurrentTreeItems, target.Item);
                    if (targetItem != null && targetItem.Items.Any())
                        CurrentTreeItems = targetItem.Items;
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // At the root level a right click does nothing.
                if (CurrentTreeItems == RootTreeItems)
                    return;
                var originalItem = CurrentTreeItems.FirstOrDefault();
                // The current items are children of their ParentItem, so the grandparent's Items
                // is the level one step up. Example: with root A, child B and grandchildren C1 and
                // C2 on screen, C1's grandparent is A and A.Items is shown. With no grandparent
                // the view falls back to the root.
                if (originalItem != null && originalItem.ParentItem != null && originalItem.ParentItem.ParentItem != null && originalItem.ParentItem.ParentItem.Items.Any())
                    CurrentTreeItems = originalItem.ParentItem.ParentItem.Items;
                else
                    CurrentTreeItems = RootTreeItems;
            }
        }

        /// <summary>
        /// Depth-first search that checks a whole level before recursing into each item's children,
        /// matching by reference on OriginalItem or on OriginalFlatItems cast to object. An empty
        /// list or no match returns null.
        /// </summary>
        C1.Chart.TreeItem GetTreeItemByOriginalItem(List<C1.Chart.TreeItem> treeItems, object dataItem)
        {
            C1.Chart.TreeItem result = treeItems.Where(p => p.OriginalItem == dataItem || (object)p.OriginalFlatItems == dataItem).FirstOrDefault();
            if (result == null)
            {
                foreach (var item in treeItems)
                {
                    result = GetTreeItemByOriginalItem(item.Items, dataItem);
                    if (result != null)
                        break;
                }
            }
            return result;
        }

        internal List<C1.Chart.TreeItem> CurrentTreeItems
        {
            get
            {
                return ((TreeChartRenderer)renderer).CurrentItems;
            }
            set
            {
                ((TreeChartRenderer)renderer).CurrentItems = value;
                // Invalidate repaints the control so the new level appears at once.
                Invalidate();
            }
        }

        internal List<C1.Chart.TreeItem> RootTreeItems
        {
            get
            {
                // The root level is kept by the renderer and is the target a right click falls
                // back to.
                return ((TreeChartRenderer)renderer).OriginalItems;
            }
        }
        #endregion
        #endregion

        #endregion
    }
}
