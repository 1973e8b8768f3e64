/*
 * Hosts a tree map chart as a WinForms control, delegating layout, hit testing, legend labels and
 * drawing to a TreeMapRenderer that reads data back through the ITreeMap interface. Most property
 * setters store the value and call Redraw only when it actually changed. Data source change
 * notifications and a RedrawScheduler fed after each render keep the chart in step with its data.
 * When MaxDepth is above zero, mouse clicks drill into the tree (left) or back out (right) by
 * replacing the renderer's CurrentItems. NodeRendering and NodeRendered are raised from the
 * renderer's callbacks with a RenderNodeEventArgs that describes each node rectangle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using C1.Win.Chart.Localization;
using C1.Chart;
using C1.Win.Chart.Design;
using C1.Util.Licensing;
using System.Collections.Specialized;
using BindingList = System.ComponentModel.BindingList<object>;

namespace C1.Win.Chart
{
    /// <summary>
    /// Represents a TreeMap chart control.
    /// </summary>
    [ToolboxItem(true)]
    [Designer(typeof(TreeMapDesigner))]
    [C1Description("TreeMap", "Represents a TreeMap chart control.")]
    [ToolboxBitmap(typeof(TreeMap), "FlexChart.png")]
    [LicenseProvider]
    [C1AboutName("C1.Win.Chart.TreeMap")]
    public class TreeMap : FlexChartBase, ITreeMap
    {

        /// <summary>
        /// Drawing surface that OnPaint points at the current Graphics before each render.
        /// </summary>
        private GdiRenderEngine _renderEngine;
        /// <summary>
        /// Kept typed as TreeMapRenderer because the base Renderer property does not expose
        /// HitTest, TopItems, CurrentItems or GetLegendLabels.
        /// </summary>
        private TreeMapRenderer _renderer;
        private string _bindingName;
        private string _childItemsPath;
        private string _binding;
        private object _dataSource;
        private TreeMapType _type;
        private DataLabel _dataLabels;
        /// <summary>
        /// Compared by reference in SelectedItem, so setting an equal but distinct object still
        /// counts as a change.
        /// </summary>
        private object _selItem;
        private int _maxDepth;
        /// <summary>
        /// Calls Refresh when a collection it observes changes; re-pointed after every render and
        /// released when the data source is swapped or the control is disposed.
        /// </summary>
        private RedrawScheduler _oh;
        /// <summary>
        /// Built lazily once and reused, so the placeholder data shown in the designer stays the
        /// same object across renders.
        /// </summary>
        private object[] _defaultItems;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeMap"/> class.
        /// </summary>
        public TreeMap()
        {
            ProviderInfo.Validate(typeof(TreeMap), this);

            _renderEngine = new GdiRenderEngine();
            // The renderer takes this control as its ITreeMap, so it pulls items, bindings and
            // data label settings from the explicit interface members below.
            Renderer = _renderer = new TreeMapRenderer(this);
            // Labels default to the centre of each node and show its name.
            _dataLabels = new DataLabel(this, LabelPosition.Center, "{name}") ;

            ToolTip.Content = "{value}";

            // Observation is re-established after each render because the set of item collections
            // can differ from one render to the next.
            this._oh = new RedrawScheduler(Refresh);
            Rendered += (s, e) =>
                {
                    _oh.ObserveCollection(TreeMapHelper.GetItems(this));
                };
        }
        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Gets or sets the name of the chart value property.
        /// </summary>
        [C1Description("TreeMap.Binding", "Gets or sets the name of the property of the data item that contains the chart value.")]
        public string Binding
        {
            get
            {
                return _binding;
            }
            set
            {
                if (_binding != value)
                {
                    _binding = value;
                    Redraw();
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the property that contains the name of the item.
        /// </summary>
        [C1Description("TreeMap.BindingName", "Gets or sets the name of the property that contains the name of the data item.")]
        public string BindingName
        {
            get
            {
                return _bindingName;
            }
            set
            {
                if (_bindingName != value)
                {
                    _bindingName = value;
                    Redraw();
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the collection property for getting the child items.
        /// </summary>
        [C1Description("TreeMap.ChildItemsPath", "Gets or sets the name of the property of collection that contains child items.")]
        public string ChildItemsPath
        {
            get { return _childItemsPath; }
            set
            {
                if (_childItemsPath != value)
                {
                    _childItemsPath = value;
                    Redraw();
                }
            }
        }

        /// <summary>
        /// Gets or sets the collection of objects for the chart.
        /// </summary>
        [C1Description("TreeMap.DataSource", "Gets or sets the collection of objects that contains the data for tree map chart.")]
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                if (_dataSource != value)
                {
                    // Handlers on the old source are removed before the field is overwritten, so a
                    // replaced collection no longer triggers redraws of this chart.
                    if (_dataSource is INotifyCollectionChanged co)
                        co.CollectionChanged -= OnCollectionChanged;
                    if (_dataSource is IBindingList gd)
                        gd.ListChanged -= OnListChanged;
                    this._oh.Unregister();

                    _dataSource = value;
                    // A source implementing both interfaces is subscribed twice, so a single
                    // change can call Redraw twice.
                    if (_dataSource is INotifyCollectionChanged co2)
                        co2.CollectionChanged += OnCollectionChanged;
                    if (_dataSource is IBindingList gd2)
                        gd2.ListChanged += OnListChanged;

                    Redraw();

                }
            }
        }

        /// <summary>
        /// Gets or sets the chart type.
        /// </summary>
        [C1Description("TreeMap.ChartType", "Gets or sets the chart type.")]
        public TreeMapType ChartType
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    Redraw();
                }
            }
        }

        /// <summary>
        /// Gets the data label for data items.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [C1Description("TreeMap.DataLabel", "Gets the data label for data items.")]
        public DataLabel DataLabel
        {
            get { return _dataLabels; }
        }

        /// <summary>
        /// Gets or sets the selected object.
        /// </summary>
        [Browsable(false)]
        [C1Description("TreeMap.SelectedItem", "Gets or sets the selected data item.")]
        public object SelectedItem
        {
            get
            {
                return _selItem;
            }
            set
            {
                if (_selItem != value)
                {
                    _selItem = value;
                    // SelectionChanged is raised before the redraw, so handlers see the new
                    // SelectedItem while the old highlight is still on screen.
                    OnSelectionChanged(EventArgs.Empty);
                    Redraw();
                }
            }
        }

        /// <summary>
        /// Gets or sets the maximum number of displayed node levels.
        /// </summary>
        [C1Description("TreeMap.MaxDepth", "Gets or sets the maximum number of displayed node levels.")]
        public int MaxDepth
        {
            get { return _maxDepth; }
            set
            {
                if (_maxDepth != value)
                {
                    _maxDepth = value;
                    // Removing before adding keeps exactly one subscription, however many times a
                    // positive value is assigned, for example 1, then 3, then 2.
                    if (_maxDepth > 0)
                    {
                        MouseClick -= OnNodeClick;
                        MouseClick += OnNodeClick;
                    }
                    else
                    {
                        // A value of zero or below turns drill-down off; the node level already on
                        // display is left as it is.
                        MouseClick -= OnNodeClick;
                    }
                
                    Redraw();
                }
            }
        }
        #endregion PublicProperties

        #region Events
        /// <summary>
        /// Fires before render node.
        /// </summary>
        [C1Description("TreeMap.NodeRendering", "Fires before rendering node.")]
        public event EventHandler<RenderNodeEventArgs> NodeRendering;
        /// <summary>
        /// Fires after render node. 
        /// </summary>
        [C1Description("TreeMap.NodeRendered", "Fires after rendering node.")]
        public event EventHandler<RenderNodeEventArgs> NodeRendered;
        #endregion Events

        #region Abstract Implementation
        IEnumerable ITreeMap.Items
        {
            get
            {
                // Only in the designer with no data source: three placeholder entries are shown so
                // the design surface has something to lay out.
                if (DesignMode && DataSource == null)
                {
                    if (_defaultItems == null)
                    {
                        _defaultItems = new object[]
                        {
                            new KeyValueEntry<string, string>("Group1", "15"),
                            new KeyValueEntry<string, string>("Group2", "12"),
                            new KeyValueEntry<string, string>("Group3", "8"),
                        };
                    }
                    return _defaultItems;
                }
                // A data source that is not IEnumerable yields null here.
                return this.DataSource as IEnumerable;
            }
        }
        /// <summary>
        /// Gets the name of the property of the data object that contains the chart value.
        /// </summary>
        string ITreeMap.Binding
        {
            get
            {
                // The designer falls back to "Value" while Binding is unset, matching the
                // placeholder items above.
                if (DesignMode && string.IsNullOrEmpty(Binding))
                    return "Value";
                return Binding;
            }
        }

        /// <summary>
        /// Gets the name of the property that contains the name of data object.
        /// </summary>
        string ITreeMap.BindingName
        {
            get
            {
                if (DesignMode && string.IsNullOrEmpty(Binding))
                    return "Name";
                return BindingName;
            }
        }

        IDataLabel ITreeMap.DataLabel
        {
            get
            {
                return this.DataLabel;
            }
        }

        /// <summary>
        /// Legend labels are computed by the renderer from its laid-out items.
        /// </summary>
        string[] ITreeMap.GetLegendLabels()
        {
            return _renderer.GetLegendLabels();
        }

        #endregion Abstract Implementation

        #region Overridden event handlers
        public override HitTestInfo HitTest(Point pt)
        {
            // Converts to the chart's own point type; the renderer does the lookup against its
            // last layout.
            return _renderer.HitTest(new _Point(pt.X, pt.Y));
        }
        /// <summary>
        /// Raises the System.Windows.Forms.UserControl.Paint event.
        /// </summary>
        /// <param name="pe">A System.Windows.Forms.PaintEventArgs that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            // The engine must hold this paint's Graphics before Render runs, because the Graphics
            // object is valid only for this Paint event.
            _renderEngine.SetGraphics(pe.Graphics);

            if (SmoothingMode == ChartSmoothingMode.HighSpeed)
            {
                pe.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            }
            else
            {
                pe.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            }

            // Layout is recomputed from the current client size on every paint.
            _renderer.Render(this._renderEngine, ClientSize.Width, ClientSize.Height);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Forces a full repaint, since the tree map layout depends on the whole client area.
            Invalidate();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.UserControl.MouseClick"></see>  event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs"></see>  that contains the event data.</param>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (SelectionMode == ChartSelectionMode.Point)
            {
                // Selection by clicking happens only in Point selection mode; any other mode
                // leaves SelectedItem untouched.
                CalClickedPoint(e.X, e.Y);
            }
        }

        private void CalClickedPoint(int x, int y)
        {
            C1.Chart.HitTestInfo hti = HitTest(new Point(x, y));
            // A hit counts only when it lies closer than 2 units; a click at distance 2 or more,
            // or on empty space, clears the selection.
            if (hti.Item != null && hti.Distance < 2)
            {
                SelectedItem = hti.Item;
            }
            else
            {
                SelectedItem = null;
            }
        }

        #endregion Overridden

        #region Other ITreeMap implementation
        protected override string GetContent(HitTestInfo hti, string s)
        {
            return _renderer.GetContent(hti, s);
        }

        bool ITreeMap.OnLabelRendering(IRenderEngine _re, ref string s, object item, _Point pt)
        {
            return true;
        }

        void ITreeMap.OnLabelRendered(IRenderEngine _re, string s, object item, _Point pt)
        {
        }
        #endregion Other ITreeMap implementation

        #region Helper Methods
        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Redraw();
        }

        void OnListChanged(object sender, ListChangedEventArgs e)
        {
            Redraw();
        }

        private void OnNodeClick(object sender, MouseEventArgs e)
        {
            // Left click drills into the node under the pointer, but only when the hit is closer
            // than 2 units and the node has children.
            if (e.Button == MouseButtons.Left)
            {
                HitTestInfo hti = _renderer.HitTest(new _Point(e.X, e.Y));
                if (hti.Distance < 2)
                {
                    TreeItem hoverItem = FindNodeItem(TopItems, hti.Item);
                    if (hoverItem != null && hoverItem.Items.Any())
                    {
                        List<TreeItem> l = new List<TreeItem>();
                        // With MaxDepth 1, clicking a node with three children shows those three
                        // children; with MaxDepth 3 the clicked node alone becomes the root and is
                        // drawn with its subtree.
                        if (MaxDepth < 2 && hoverItem.Items != null && hoverItem.Items.Any())
                        {
                            l.AddRange(hoverItem.Items);
                        }
                        else
                        {
                            l.Add(hoverItem);
                        }
                        CurrentItems = l;
                    }
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // Right click does nothing when no drill-down level has been set.
                if (CurrentItems == null)
                {
                    return;
                }
                // The first item of the current level is enough to find the parent, because every
                // item on one level shares a parent.
                TreeItem ti = CurrentItems.FirstOrDefault();
                if (ti != null && ti.ParentItem != null)
                {
                    List<TreeItem> l = new List<TreeItem>();
                    if (MaxDepth < 2)
                    {
                        // With MaxDepth below 2 the level shown holds siblings, so going up shows
                        // the grandparent's children; without a grandparent the full tree comes back.
                        if (ti.ParentItem.ParentItem != null && ti.ParentItem.ParentItem.Items.Any())
                        {
                            l.AddRange(ti.ParentItem.ParentItem.Items);
                        }
                        else
                        {
                            // Null CurrentItems hands the renderer back its full tree.
                            l = null;
                        }
                    }
                    else
                    {
                        // With MaxDepth 2 or more the current level is a single node shown as
                        // root, so going up shows its parent as the new single root.
                        l.Add(ti.ParentItem);
                    }
                    CurrentItems = l;
                }
                else
                {
                    // The top of the tree has been reached, so the whole tree is shown again.
                    CurrentItems = null;
                }
            }
        }

        /// <summary>
        /// Depth-first search that checks every item at one level before descending into the
        /// children of each, and returns the first match or null. An item matches when its
        /// OriginalItem or OriginalFlatItems is the same reference as dataItem; value equality is
        /// not used.
        /// </summary>
        private TreeItem FindNodeItem(List<TreeItem> items, object dataItem)
        {
            TreeItem res = null;
            res = items.Where(p => p.OriginalItem == dataItem || (object)p.OriginalFlatItems == dataItem).FirstOrDefault();
            if (res == null)
            {
                foreach (var item in items)
                {
                    res = FindNodeItem(item.Items, dataItem);
                    if (res != null)
                        break;
                }
            }
            return res;
        }


        void ITreeMap.OnNodeRendering(IRenderEngine _re,
            object item, double x, double y, double width, double height, int depth, bool isTitle)
        {
            // Event arguments are allocated only when a handler is attached, which keeps rendering
            // without subscribers cheap.
            if (NodeRendering != null)
            {
                RenderNodeEventArgs e = new RenderNodeEventArgs(_re, item, x, y, width, height, depth, isTitle);
                NodeRendering(this, e);
            }
        }
        void ITreeMap.OnNodeRendered(IRenderEngine _re,
            object item, double x, double y, double width, double height, int depth, bool isTitle)
        {
            if (NodeRendered != null)
            {
                RenderNodeEventArgs e = new RenderNodeEventArgs(_re, item, x, y, width, height, depth, isTitle);
                NodeRendered(this, e);
            }
        }

        /// <summary>
        /// Root nodes as built by the renderer during layout; drill-down lookups start here.
        /// </summary>
        internal List<TreeItem> TopItems
        {
            get
            {
                return _renderer.TopItems;
            }
        }

        internal List<TreeItem> CurrentItems
        {
            get
            {
                return _renderer.CurrentItems;
            }
            // Setting the level invalidates instead of calling Redraw, so only a repaint happens
            // and the data is not reloaded.
            set
            {
                _renderer.CurrentItems = value;
                this.Invalidate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The scheduler is released even on the finalizer path, where disposing is false; the
            // data source handlers are removed only when disposing is true.
            this._oh?.Unregister();

            if (disposing)
            {
                if (_dataSource is INotifyCollectionChanged co)
                    co.CollectionChanged -= OnCollectionChanged;
                if (_dataSource is IBindingList gd)
                    gd.ListChanged -= OnListChanged;
            }

            base.Dispose(disposing);
        }
        #endregion Helper Methods
    }

    /// <summary>
    /// Carries the render engine plus one node's rectangle, data item, depth and title flag to
    /// NodeRendering and NodeRendered handlers; every property is set once in the constructor and
    /// is read-only afterwards.
    /// </summary>
    public class RenderNodeEventArgs : RenderEventArgs
    {
        internal RenderNodeEventArgs(IRenderEngine _re, object item, double x, double y, double width, double height, int depth, bool isTitle)
            : base(_re)
        {
            Item = item;
            X = x;
            Y = y;
            Width = width;
            Height = height;
            Depth = depth;
            IsTitle = isTitle;
        }


        /// <summary>
        /// Gets the x coordinate of left top corner of node rectangle.
        /// </summary>
        [C1Description("RenderNodeEventArgs.X", "Gets the top left x-coordinate of the node rectangle.")]
        public double X { get; private set; }
        /// <summary>
        /// Gets the y coordinate of left top corner of node rectangle.
        /// </summary>
        [C1Description("RenderNodeEventArgs.Y", "Gets the top left y-coordinate of the node rectangle.")]
        public double Y { get; private set; }
        /// <summary>
        /// Gets the width of node rectangle.
        /// </summary>
        [C1Description("RenderNodeEventArgs.Width", "Gets the width of the node rectangle.")]
        public double Width { get; private set; }
        /// <summary>
        ///  Gets the height of node rectangle.
        /// </summary>
        [C1Description("RenderNodeEventArgs.Height", "Gets the height of the node rectangle.")]
        public double Height { get; private set; }
        /// <summary>
        /// Gets the data item of node.
        /// </summary>
        [C1Description("RenderNodeEventArgs.Item", "Gets the data item of the node.")]
        public object Item { get; private set; }
        /// <summary>
        /// Gets the depth of node
        /// </summary>
        [C1Description("RenderNodeEventArgs.Depth", "Gets the depth of the node")]
        public int Depth { get; private set; }
        /// <summary>
        /// Gets if the node is a Title node or not
        /// </summary>
        [C1Description("RenderNodeEventArgs.IsTitle", "Gets if the node is a Title node or not")]
        public bool IsTitle { get; private set; }
    }
}
