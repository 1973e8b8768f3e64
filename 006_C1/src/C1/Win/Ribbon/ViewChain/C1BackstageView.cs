using System.ComponentModel;
using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// The backstage view: in place of the application menu, the application button opens a view
    /// over the whole form listing the view's items (<see cref="LeftPaneItems"/>, with
    /// <see cref="LeftBottomPaneItems"/> below them); Escape closes it.
    /// </summary>
    public class C1BackstageView : RibbonItem
    {
        private readonly RibbonItemCollection _items, _bottomItems;
        private MellaRa _owner;
        private XView _view;
        private ColumnPanel _left, _bottom;

        public C1BackstageView()
        {
            _items = new RibbonItemCollection(this);
            _bottomItems = new RibbonItemCollection(this);
        }

        /// <summary>Gets the items listed at the left of the view.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonItemCollection LeftPaneItems
        {
            get { return _items; }
        }

        /// <summary>Gets the items listed under them.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonItemCollection LeftBottomPaneItems
        {
            get { return _bottomItems; }
        }

        /// <summary>Gets or sets the ribbon whose application button opens the view.</summary>
        [DefaultValue(null)]
        public MellaRa Owner
        {
            get { return _owner; }
            set
            {
                if (_owner == value)
                    return;
                if (_owner != null)
                    _owner.BackstageView = null;
                _owner = value;
                SetOwner(value);
                if (value != null)
                    value.BackstageView = this;
            }
        }

        /// <summary>The application button's element that opens the view.</summary>
        internal AppButtonDropDown DropDownElement
        {
            get { return (AppButtonDropDown)XRibbonElement; }
        }

        internal override Element CreateElement()
        {
            return new AppButtonDropDown(this);
        }

        internal override RibbonItemCollectionBase GetItems(ItemListType list)
        {
            return list == ItemListType.Items ? _items : list == ItemListType.ExtraItems ? _bottomItems : null;
        }

        internal override ElementList GetElements(ItemListType list)
        {
            if (_view == null)
                return null;
            return list == ItemListType.Items ? _left.Children : list == ItemListType.ExtraItems ? _bottom.Children : null;
        }

        /// <summary>Whether the view is open.</summary>
        internal bool IsOpen
        {
            get { return _view != null && _view.Parent != null; }
        }

        /// <summary>Opens the view over the ribbon's form (once; it stays open until closed).</summary>
        internal void Open()
        {
            Form form = _owner != null ? _owner.FindForm() : null;
            if (form == null || IsOpen)
                return;
            if (_view == null)
            {
                _left = new ColumnPanel();
                _bottom = new ColumnPanel();
                ColumnPanel root = new ColumnPanel();
                root.Children.Add(_left);
                root.Children.Add(_bottom);
                _view = new XView { Dock = DockStyle.Fill, Element = root };
                _view.KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) Close(); };
            }
            foreach (ItemListType list in new[] { ItemListType.Items, ItemListType.ExtraItems })
            {
                ElementList elements = GetElements(list);
                elements.Clear();
                foreach (RibbonItem item in GetItems(list))
                    elements.Add(item.XRibbonElement);
            }
            form.Controls.Add(_view);
            _view.BringToFront();
            _view.Visible = true;
            _view.Focus();
        }

        /// <summary>Closes the view.</summary>
        internal void Close()
        {
            if (_view != null && _view.Parent != null)
                _view.Parent.Controls.Remove(_view);
        }
    }

    public partial class MellaRa
    {
        private C1BackstageView _backstageView;

        /// <summary>Gets the backstage view the application button opens (set through the view's Owner), or null.</summary>
        [Browsable(false)]
        public C1BackstageView BackstageView
        {
            get { return _backstageView; }
            internal set
            {
                if (_backstageView == value)
                    return;
                if (_backstageView != null && Element is RibbonLayout)
                    LayoutRoot.DetachBackstageView();
                _backstageView = value;
                if (value != null && Element is RibbonLayout)
                    LayoutRoot.AttachBackstageView(value);
            }
        }
    }
}
