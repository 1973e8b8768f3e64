using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>Where a gallery item's image stands to its text.</summary>
    public enum GalleryItemTextImageRelation
    {
        ImageAboveText,
        ImageBeforeText,
        ImageAfterText,
        Overlay,
    }

    /// <summary>
    /// A gallery: a button that drops down a pane of picture items (with menu items under them); picking an item
    /// clicks it.
    /// </summary>
    public class RibbonGallery : RibbonItem
    {
        private readonly RibbonGalleryItemCollection _items;
        private readonly RibbonItemCollection _menuItems;

        /// <summary>Occurs when an item of an owner-drawn gallery is to be drawn.</summary>
        public event EventHandler<DrawItemEventArgs> DrawItem;

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonGallery"/> class.
        /// </summary>
        public RibbonGallery()
        {
            _items = new RibbonGalleryItemCollection(this);
            _menuItems = new RibbonItemCollection(this);
        }

        /// <summary>Gets the items of the gallery.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonGalleryItemCollection Items
        {
            get { return _items; }
        }

        /// <summary>Gets the items shown under the gallery's pane.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonItemCollection MenuItems
        {
            get { return _menuItems; }
        }

        /// <summary>Gets or sets the size of an item's image, in logical pixels.</summary>
        public Size ItemSize { get; set; } = new Size(32, 32);

        /// <summary>Gets or sets whether a hot item shows enlarged over the pane.</summary>
        [DefaultValue(false)]
        public bool AllowZooming { get; set; }

        /// <summary>Gets or sets whether the items are drawn by <see cref="DrawItem"/> handlers.</summary>
        [DefaultValue(false)]
        public bool OwnerDraw { get; set; }

        /// <summary>Gets whether the gallery's pane is open.</summary>
        [Browsable(false)]
        public bool DroppedDown
        {
            get { return HasElement && XRibbonGallery.IsDroppedDown; }
        }

        internal XRibbonGallery XRibbonGallery
        {
            get { return (XRibbonGallery)XRibbonElement; }
        }

        internal void OnDrawItem(DrawItemEventArgs e)
        {
            DrawItem?.Invoke(this, e);
        }

        internal override RibbonItemCollectionBase GetItems(ItemListType list)
        {
            return list == ItemListType.Items ? _items : list == ItemListType.ExtraItems ? _menuItems : null;
        }

        /// <summary>The gallery's items are gallery items; its menu takes the other items.</summary>
        internal override Type[] GetEditorNewItemTypes(ItemListType list)
        {
            return list == ItemListType.Items ? new[] { typeof(RibbonGalleryItem) } : base.GetEditorNewItemTypes(list);
        }

        internal override ElementList GetElements(ItemListType list)
        {
            return list == ItemListType.Items ? XRibbonGallery.ItemElements
                : list == ItemListType.ExtraItems ? XRibbonGallery.DropDownPane.GetItemList(ItemListType.ExtraItems) : null;
        }

        internal override Element CreateElement()
        {
            return new XRibbonGallery(this);
        }

        /// <summary>The pane shows the elements of the items, and under them those of the menu items.</summary>
        internal override void OnTreeChanged(bool structure)
        {
            if (structure && HasElement)
            {
                ElementList items = GetElements(ItemListType.Items);
                items.Clear();
                foreach (RibbonItem item in _items)
                    items.Add(item.XRibbonElement);
                ElementList extra = GetElements(ItemListType.ExtraItems);
                extra.Clear();
                foreach (RibbonItem item in _menuItems)
                    extra.Add(item.XRibbonElement);
            }
            base.OnTreeChanged(structure);
        }
    }

    /// <summary>The items of a <see cref="RibbonGallery"/>.</summary>
    public class RibbonGalleryItemCollection : RibbonItemCollectionBase
    {
        internal RibbonGalleryItemCollection(IRibbonItem owner)
            : base(owner)
        {
        }
    }

    /// <summary>An item of a gallery: a picture with a caption.</summary>
    public class RibbonGalleryItem : RibbonItem
    {
        /// <summary>Occurs when the item is right-clicked, with the pointer's screen position.</summary>
        public event MouseEventHandler ShowContextMenu;

        internal void OnShowContextMenu(MouseEventArgs e)
        {
            ShowContextMenu?.Invoke(this, e);
        }

        internal override Element CreateElement()
        {
            return new XRibbonGalleryItem(this);
        }
    }

    /// <summary>Tells a <see cref="RibbonGallery.DrawItem"/> handler what to draw and where.</summary>
    public class DrawItemEventArgs : EventArgs
    {
        public DrawItemEventArgs(Graphics graphics, Rectangle bounds, Font font, Color foreColor, RibbonGalleryItem item, DrawItemState state)
        {
            Graphics = graphics;
            Bounds = bounds;
            Font = font;
            ForeColor = foreColor;
            Item = item;
            State = state;
        }

        public Graphics Graphics { get; private set; }
        public Rectangle Bounds { get; private set; }
        public Font Font { get; private set; }
        public Color ForeColor { get; private set; }
        public RibbonGalleryItem Item { get; private set; }
        public DrawItemState State { get; private set; }
    }

    /// <summary>
    /// The element of a <see cref="RibbonGallery"/>: its label and arrow; its pane
    /// (<see cref="GalleryDropDownPane"/>) shows the items in a scrolling window.
    /// </summary>
    public class XRibbonGallery : XRibbonDropDownBase
    {
        private readonly LabelElement _label;
        private readonly FlowPanel _items = new FlowPanel();
        private ZoomGalleryItemPopup _zoom;

        internal XRibbonGallery(RibbonGallery gallery)
            : base(gallery)
        {
            _label = new LabelElement(this);
            _butLabelPanel.Children.Add(_label);
            _dropPart = new LabelElement(this) { Text = "\u25BE" };
            _butLabelPanel.Children.Add(_dropPart);
            _innerButton = _butLabelPanel;
            Children.Add(_butLabelPanel);
            IsResizable = true;
            _label.Text = gallery.Text;
        }

        private RibbonGallery Gallery
        {
            get { return (RibbonGallery)RibbonItem; }
        }

        /// <summary>The elements of the gallery's items.</summary>
        internal ElementList ItemElements
        {
            get { return _items.Children; }
        }

        /// <summary>The item element the pane scrolls to when it opens: the last one clicked, or null.</summary>
        internal XRibbonGalleryItem SelectedElement { get; private set; }

        /// <summary>How many items the gallery shows in the ribbon itself (none: it shows as a button).</summary>
        internal int VisibleItemCount
        {
            get { return 0; }
        }

        /// <summary>Whether the pane shows a row of filter buttons over the items (none here).</summary>
        internal bool HasControlPanel
        {
            get { return false; }
        }

        /// <summary>The control the pane hosts for its items instead of the item elements, or null (none here).</summary>
        internal ControlHostElement GalleryItemsPanel
        {
            get { return null; }
        }

        internal bool HasItemsPanel
        {
            get { return GalleryItemsPanel != null; }
        }

        internal IGalleryItemsPanel ItemsPanel
        {
            get { return GalleryItemsPanel != null ? GalleryItemsPanel.Control as IGalleryItemsPanel : null; }
        }

        /// <summary>The item the hosted items panel focuses when the pane opens.</summary>
        internal object ItemToFocus
        {
            get { return SelectedElement != null ? SelectedElement.RibbonItem : null; }
        }

        internal bool ShowLabels
        {
            get { return true; }
        }

        /// <summary>Whether the pane shows items under the gallery's items.</summary>
        internal bool ShowFooter
        {
            get { return Gallery.MenuItems.Count > 0; }
        }

        /// <summary>Whether the gallery opens over its own place in the ribbon (a gallery shown in the ribbon).</summary>
        internal bool IsExpandedInPlace
        {
            get { return VisibleItemCount > 0; }
        }

        internal bool UsesMediumHeight
        {
            get { return false; }
        }

        internal bool ItemTextWrapping
        {
            get { return false; }
        }

        /// <summary>Whether the gallery sits in a menu (its pane then opens beside it).</summary>
        internal bool IsSubItem
        {
            get { return RibbonItem.Owner is RibbonMenu; }
        }

        /// <summary>The tallest the pane opens to, in logical pixels.</summary>
        internal int MaxDropDownHeight
        {
            get { return 400; }
        }

        /// <summary>The height the items take at the pane's width.</summary>
        internal int ContentHeight
        {
            get { return _items.Height; }
        }

        /// <summary>The size of an item's image, in logical pixels.</summary>
        internal Size GroupImageSize
        {
            get { return Gallery.ItemSize; }
        }

        /// <summary>The narrowest the pane opens: as wide as the gallery's button.</summary>
        internal int PopupMinimumWidth
        {
            get { return Width; }
        }

        /// <summary>The popup showing a hot item enlarged.</summary>
        internal ZoomGalleryItemPopup ZoomForm
        {
            get { return _zoom ??= new ZoomGalleryItemPopup(); }
        }

        internal override XRibbonDropDownPane CreateDropDownPane()
        {
            GalleryDropDownPane pane = new GalleryDropDownPane(this);
            pane.ScrollBarHost.ContentElement = _items;
            return pane;
        }

        internal override ContainerStateData CreateDropDownHost()
        {
            return new GalleryPopupController(this);
        }

        /// <summary>The item styles are made again from the gallery's style set.</summary>
        internal void AddXStyleChanged()
        {
            IRibbonControl control = RibbonItem.RibbonControl;
            if (control != null)
                ApplyStyle2(control.XStyleSet);
        }

        /// <summary>The popup took its bounds: the items are laid out again at the pane's width.</summary>
        internal void OnSetBoundsCore()
        {
            _items.SetDirty();
        }

        /// <summary>An item of the gallery was picked (or lit): it is the one the pane scrolls to next time.</summary>
        internal void GalleryParentItemClicked(RibbonGalleryItem item)
        {
            SelectedElement = item != null ? item.XRibbonElement as XRibbonGalleryItem : null;
        }

        /// <summary>Shows the gallery's label again.</summary>
        internal void RefreshItems()
        {
            _label.Text = RibbonItem.TextLabel;
            _items.SetDirty();
            Invalidate();
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
                IsDroppedDown = !IsDroppedDown;
        }
    }

    /// <summary>
    /// A popup showing a gallery item enlarged (twice its size) over the pane, centred on the item.
    /// </summary>
    internal class ZoomGalleryItemPopup : Form
    {
        private XRibbonGalleryItem _item;

        internal ZoomGalleryItemPopup()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>Whether the current item is small enough to be worth enlarging.</summary>
        internal bool IsNeedZooming { get; private set; }

        /// <summary>Takes the item to enlarge; returns where the popup goes on the screen.</summary>
        internal Point SetCurrentItem(XRibbonGalleryItem item)
        {
            _item = item;
            Control host = item.HostControl;
            IsNeedZooming = host != null && item.Width > 0 && item.Height > 0;
            if (!IsNeedZooming)
                return Point.Empty;
            Rectangle r = host.RectangleToScreen(item.GetBounds(null));
            Size = new Size(r.Width * 2, r.Height * 2);
            return new Point(r.Left + r.Width / 2 - Width / 2, r.Top + r.Height / 2 - Height / 2);
        }

        internal void Show(Point location)
        {
            Location = location;
            Show();
            Invalidate();
        }

        internal new void Close()
        {
            Hide();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_item == null || _item.Width <= 0 || _item.Height <= 0)
                return;
            using (Bitmap bitmap = new Bitmap(_item.Width, _item.Height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    _item.Render(g, new Rectangle(Point.Empty, bitmap.Size));
                e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                e.Graphics.DrawImage(bitmap, ClientRectangle);
            }
        }
    }
}

/// <summary>A control a gallery's pane may host for its items, in place of the item elements.</summary>
internal interface IGalleryItemsPanel
{
    /// <summary>Occurs when the focus leaves the panel's last item (the pane's menu items come next).</summary>
    event EventHandler LastItemLostFocus;

    void FocusFirstItem();

    void FocusLastItem();

    /// <summary>Focuses the item; false when the panel doesn't hold it.</summary>
    bool FocusItem(object item);
}

/// <summary>The row of a gallery pane's control buttons (the filter buttons over its items).</summary>
internal class GalleryItemHost : C1.Framework.RowPanel
{
    private readonly C1.Win.Ribbon.IRibbonItem _gallery;

    internal GalleryItemHost(C1.Win.Ribbon.IRibbonItem gallery)
    {
        _gallery = gallery;
    }

    /// <summary>The buttons take the pane's panel style.</summary>
    internal void ApplyStyle2(C1.Win.Ribbon.XStyleSet styleSet)
    {
        Style = styleSet[C1.Win.Ribbon.XDropDownStyles.Panel];
    }

    /// <summary>The buttons are laid out and drawn again.</summary>
    internal void RefreshItems()
    {
        SetDirty();
        Invalidate();
    }
}
