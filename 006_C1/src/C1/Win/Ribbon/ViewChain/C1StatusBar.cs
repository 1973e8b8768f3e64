using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// A status bar docked at the bottom of a form: two panes of ribbon items, one at its left and one at its right.
    /// </summary>
    [ToolboxItem(true)]
    [LicenseProvider(typeof(LicenseProvider))]
    public partial class C1StatusBar : RibbonControl, IRibbonItem, ISupportInitialize
    {
        private readonly PaneItemCollection _left;
        private readonly PaneItemCollection _right;
        private XStyleSet _styleSet;
        private int _initializing;

        /// <summary>
        /// Initializes a new instance of the <see cref="C1StatusBar"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public C1StatusBar()
        {
            // The license is validated before any state is built.
            C1.Util.Licensing.ProviderInfo.Validate(typeof(C1StatusBar), this);
            _left = new PaneItemCollection(this);
            _right = new PaneItemCollection(this);
            Dock = DockStyle.Bottom;
            AutoSizeElement = AutoSizeElement.Width;
            Element = new XStatusBar(this);
        }

        /// <summary>Gets the items of the left pane.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonItemCollection LeftPaneItems
        {
            get { return _left; }
        }

        /// <summary>Gets the items of the right pane.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonItemCollection RightPaneItems
        {
            get { return _right; }
        }

        /// <summary>Gets or sets whether the items' labels underline the letters of their access keys.</summary>
        [DefaultValue(false)]
        public bool ShowHotKeys { get; set; }

        /// <summary>Gets the status bar's element.</summary>
        internal XStatusBar XStatusBar
        {
            get { return (XStatusBar)Element; }
        }

        internal override XStyleSet StyleSet
        {
            get { return _styleSet ??= new XStyleSet(this); }
        }

        internal override bool Initializing
        {
            get { return _initializing > 0; }
        }

        internal override void UpdateState(bool restyle, bool now = false)
        {
            if (restyle && _styleSet != null)
                _styleSet.Reset();
            Element.SetDirty();
            if (now && _initializing == 0)
                PerformElementLayout();
            Invalidate();
        }

        /// <summary>Shows the elements of the panes' items, in order.</summary>
        internal void RefreshPanes()
        {
            if (_initializing > 0)
                return;
            Fill(XStatusBar.LeftPaneArea.Children, _left);
            Fill(XStatusBar.RightPaneArea.Children, _right);
            UpdateState(false, true);
        }

        private static void Fill(ElementList elements, RibbonItemCollection items)
        {
            elements.Clear();
            foreach (RibbonItem item in items)
                elements.Add(item.XRibbonElement);
        }

        void ISupportInitialize.BeginInit()
        {
            _initializing++;
        }

        void ISupportInitialize.EndInit()
        {
            if (--_initializing == 0)
                RefreshPanes();
        }

        IRibbonItem IRibbonItem.Owner
        {
            get { return null; }
        }

        RibbonControl IRibbonItem.RibbonControl
        {
            get { return this; }
        }

        bool IRibbonItem.Initializing
        {
            get { return _initializing > 0; }
        }

        string IRibbonItem.TextLabel
        {
            get { return Text; }
        }

        RibbonItemCollectionBase IRibbonItem.GetItems(ItemListType list)
        {
            return list == ItemListType.Items ? _left : list == ItemListType.RightPaneItems ? _right : null;
        }

        string IRibbonItem.GetEditorCaption(ItemListType list)
        {
            return CollectionEditorInfo.GetCaption(this, list);
        }

        System.Type[] IRibbonItem.GetEditorNewItemTypes(ItemListType list)
        {
            return CollectionEditorInfo.ItemTypes;
        }

        ElementList IRibbonItem.GetElements(ItemListType list)
        {
            return list == ItemListType.Items ? XStatusBar.LeftPaneArea.Children
                : list == ItemListType.RightPaneItems ? XStatusBar.RightPaneArea.Children : null;
        }

        /// <summary>A pane's items: the status bar shows them again when the list changes.</summary>
        private sealed class PaneItemCollection : RibbonItemCollection
        {
            internal PaneItemCollection(C1StatusBar owner)
                : base(owner)
            {
            }

            internal override void OnListChanged()
            {
                ((C1StatusBar)Owner).RefreshPanes();
            }
        }
    }

    /// <summary>The element of a <see cref="C1StatusBar"/>: its left pane and, at the far end, its right pane.</summary>
    internal class XStatusBar : XRibbonElement
    {
        internal XStatusBar(C1StatusBar statusBar)
            : base(statusBar)
        {
            Orientation = Orientation.Horizontal;
            LeftPaneArea = new RowPanel();
            RightPaneArea = new RowPanel();
            Children.Add(LeftPaneArea);
            Children.Add(RightPaneArea);
        }

        /// <summary>The panel holding the left pane's items.</summary>
        internal RowPanel LeftPaneArea { get; private set; }

        /// <summary>The panel holding the right pane's items.</summary>
        internal RowPanel RightPaneArea { get; private set; }

        protected override void LayoutChildren(System.Drawing.Graphics g)
        {
            base.LayoutChildren(g);
            // the right pane keeps to the far end of the bar
            int x = Width - RightPaneArea.Width;
            if (x > LeftPaneArea.Left + LeftPaneArea.Width)
                RightPaneArea.Left = x;
        }
    }
}
