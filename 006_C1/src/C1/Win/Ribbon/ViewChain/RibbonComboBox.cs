using System;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.Accessibility;

namespace C1.Win.Ribbon
{
    /// <summary>How a combo box takes its text: typed in (DropDown) or only picked from the list (DropDownList).</summary>
    public enum RibbonComboBoxStyle
    {
        DropDown,
        DropDownList,
    }

    /// <summary>How a combo box completes typed text from its items.</summary>
    public enum ComboBoxAutoCompleteMode
    {
        None,
        Append,
        Suggest,
    }

    /// <summary>
    /// An edit box with a drop-down list of buttons: picking a button puts its text into the box.
    /// </summary>
    public class RibbonComboBox : RibbonItem
    {
        private readonly RibbonItemCollection _items;
        private readonly RibbonItemCollection _menuItems;
        private readonly ComboIndexNotifier _notifier;
        private object _accessibleItem; // typed object: the automation types load only where UI automation is installed
        private int _selectedIndex = -1;

        /// <summary>Occurs when another item of the list is picked.</summary>
        public event EventHandler SelectedIndexChanged;

        /// <summary>Occurs when the highlighted item of the open list changes.</summary>
        public event EventHandler DroppedItemChanged;

        /// <summary>Occurs when the open list highlights an item, to show it in advance.</summary>
        public event EventHandler ItemPreview;

        /// <summary>Occurs when the list closes without a pick after a preview.</summary>
        public event EventHandler ItemPreviewCanceled;

        /// <summary>Occurs when a picked item's text was put into the box.</summary>
        public event EventHandler ChangeCommitted;

        /// <summary>Occurs when the edit box takes the focus.</summary>
        public event EventHandler TextBoxGotFocus;

        /// <summary>Occurs when the edit box loses the focus.</summary>
        public event EventHandler TextBoxLostFocus;

        /// <summary>Occurs when a key is pressed in the edit box.</summary>
        public event KeyEventHandler TextBoxKeyDown;

        /// <summary>Occurs when a character is typed in the edit box.</summary>
        public event KeyPressEventHandler TextBoxKeyPress;

        /// <summary>Occurs when a key is released in the edit box.</summary>
        public event KeyEventHandler TextBoxKeyUp;

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonComboBox"/> class.
        /// </summary>
        public RibbonComboBox()
        {
            _items = new RibbonItemCollection(this);
            _menuItems = new RibbonItemCollection(this);
            _notifier = new ComboIndexNotifier(this);
        }

        /// <summary>Gets the items of the list.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonItemCollection Items
        {
            get { return _items; }
        }

        /// <summary>Gets the items shown under the list (commands rather than values).</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonItemCollection MenuItems
        {
            get { return _menuItems; }
        }

        /// <summary>Gets or sets the index of the picked item (-1: none).</summary>
        [DefaultValue(-1)]
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                if (value < -1 || value >= _items.Count)
                    throw new ArgumentOutOfRangeException("value");
                RibbonComboBoxElement element = HasElement ? XRibbonElement as RibbonComboBoxElement : null;
                if (element != null)
                {
                    element.SelectButton(value < 0 ? null : element.Items[value] as XRibbonButton, false);
                }
                else if (_selectedIndex != value)
                {
                    _selectedIndex = value;
                    NotifySelectedItemChanged();
                }
            }
        }

        /// <summary>Gets the picked item, or null.</summary>
        [Browsable(false)]
        public RibbonItem SelectedItem
        {
            get { return _selectedIndex >= 0 && _selectedIndex < _items.Count ? _items[_selectedIndex] : null; }
        }

        /// <summary>Keeps the index and the other elements of the item (its toolbar copies) in step.</summary>
        internal ComboIndexNotifier IndexNotifier
        {
            get { return _notifier; }
        }

        /// <summary>The combo box as UI automation lists it (its list's items go under it).</summary>
        internal new UiaItem AccessibleItem
        {
            get { return (UiaItem)(_accessibleItem ??= new UiaItemContainer(null, Ribbon, Text)); }
        }

        internal void SetSelectedIndexCore(int index)
        {
            _selectedIndex = index;
        }

        internal void NotifySelectedItemChanged() { SelectedIndexChanged?.Invoke(this, EventArgs.Empty); }
        internal void NotifyDroppedItemChanged() { DroppedItemChanged?.Invoke(this, EventArgs.Empty); }
        internal void NotifyComboBoxItemPreview() { ItemPreview?.Invoke(this, EventArgs.Empty); }
        internal void NotifyComboBoxItemCancel() { ItemPreviewCanceled?.Invoke(this, EventArgs.Empty); }
        internal void NotifyComboBoxItemApply() { ChangeCommitted?.Invoke(this, EventArgs.Empty); }
        internal void NotifyEditBoxGotFocus() { TextBoxGotFocus?.Invoke(this, EventArgs.Empty); }
        internal void NotifyEditBoxLostFocus() { TextBoxLostFocus?.Invoke(this, EventArgs.Empty); }
        internal void NotifyEditBoxKeyDown(KeyEventArgs e) { TextBoxKeyDown?.Invoke(this, e); }
        internal void NotifyEditBoxKeyPress(KeyPressEventArgs e) { TextBoxKeyPress?.Invoke(this, e); }
        internal void NotifyEditBoxKeyUp(KeyEventArgs e) { TextBoxKeyUp?.Invoke(this, e); }

        internal override RibbonItemCollectionBase GetItems(ItemListType list)
        {
            return list == ItemListType.Items ? _items : list == ItemListType.ExtraItems ? _menuItems : null;
        }

        internal override ElementList GetElements(ItemListType list)
        {
            DropDownLayout pane = (DropDownLayout)((XRibbonDropDownBase)XRibbonElement).DropDownPane;
            return list == ItemListType.Items ? pane.Items : list == ItemListType.ExtraItems ? pane.FooterItems : null;
        }

        private string _label = string.Empty;
        private string _cueBanner = string.Empty;

        /// <summary>Gets or sets the text shown beside the edit box.</summary>
        [DefaultValue("")]
        public string Label
        {
            get { return _label; }
            set
            {
                _label = value ?? string.Empty;
                if (HasElement)
                    ((RibbonComboBoxElement)XRibbonElement).Label = _label;
            }
        }

        /// <summary>Gets or sets the text shown greyed in the edit box while it is empty.</summary>
        [DefaultValue("")]
        public string CueBanner
        {
            get { return _cueBanner; }
            set
            {
                _cueBanner = value ?? string.Empty;
                if (HasElement)
                    ((RibbonComboBoxElement)XRibbonElement).CueText = _cueBanner;
            }
        }

        /// <summary>The element, with its list pane built and showing the items' elements.</summary>
        internal override Element CreateElement()
        {
            RibbonComboBoxElement element = new RibbonComboBoxElement(this);
            element.Label = _label;
            element.CueText = _cueBanner;
            DropDownLayout pane = (DropDownLayout)((XRibbonDropDownBase)element).DropDownPane;
            Fill(pane.Items, _items);
            Fill(pane.FooterItems, _menuItems);
            return element;
        }

        /// <summary>The list shows the elements of the items, the footer those of the menu items.</summary>
        internal override void OnTreeChanged(bool structure)
        {
            if (structure && HasElement)
            {
                Fill(GetElements(ItemListType.Items), _items);
                Fill(GetElements(ItemListType.ExtraItems), _menuItems);
                ((RibbonComboBoxElement)XRibbonElement).ItemsValid = false;
            }
            base.OnTreeChanged(structure);
        }

        private static void Fill(ElementList elements, RibbonItemCollection items)
        {
            elements.Clear();
            foreach (RibbonItem item in items)
                elements.Add(item.XRibbonElement);
        }
    }

    /// <summary>
    /// Tells a combo box's other elements (its copies on the toolbars) which item one of them picked or highlighted,
    /// and keeps the item's index.
    /// </summary>
    internal sealed class ComboIndexNotifier
    {
        private readonly RibbonComboBox _owner;

        internal ComboIndexNotifier(RibbonComboBox owner)
        {
            _owner = owner;
        }

        /// <summary>The element picked the item at the index (-1: none).</summary>
        internal void NotifyValueIndex(int index, RibbonComboBoxElement source)
        {
            _owner.SetSelectedIndexCore(index);
            foreach (XRibbonElement element in _owner.SharedItem.SyncElements)
            {
                RibbonComboBoxElement copy = element as RibbonComboBoxElement;
                if (copy != null && copy != source)
                    copy.SetSelectedIndex(index);
            }
        }

        /// <summary>The element's open list highlights the item at the index (-1: none).</summary>
        internal void NotifyHoverIndex(int index, RibbonComboBoxElement source)
        {
            foreach (XRibbonElement element in _owner.SharedItem.SyncElements)
            {
                RibbonComboBoxElement copy = element as RibbonComboBoxElement;
                if (copy != null && copy != source)
                    copy.SetDroppedIndex(index);
            }
        }
    }

    /// <summary>
    /// The pane of a combo box's list: the items in a scrolling window, then (after a separator) the menu items, and a
    /// grip to resize it at the side away from the box.
    /// </summary>
    internal class DropDownLayout : XRibbonDropDownPane
    {
        private readonly ScrollBarPanel _scroll = new ScrollBarPanel();
        private readonly ColumnPanel _items = new ColumnPanel();
        private readonly Element _separator = new Element();
        private readonly ColumnPanel _extra = new ColumnPanel();
        private readonly RowPanel _grip = new RowPanel();
        private bool _dropUp;

        internal DropDownLayout(RibbonComboBoxElement owner)
            : base(owner)
        {
            _scroll.ContentElement = _items;
            Children.Add(_scroll);
            Children.Add(_separator);
            Children.Add(_extra);
            Children.Add(_grip);
        }

        internal ElementList Items
        {
            get { return _items.Children; }
        }

        internal ElementList FooterItems
        {
            get { return _extra.Children; }
        }

        internal ScrollBarPanel ScrollPanel
        {
            get { return _scroll; }
        }

        internal ColumnPanel ExtraItemsPanel
        {
            get { return _extra; }
        }

        internal Element ItemsSeparator
        {
            get { return _separator; }
        }

        internal RowPanel GripPanel
        {
            get { return _grip; }
        }

        /// <summary>The smallest and largest height the grip resizes the pane to.</summary>
        internal int MinHeight { get; set; }

        internal int MaxHeight { get; set; }

        /// <summary>Whether the pane is open.</summary>
        internal bool IsShown { get; set; }

        /// <summary>When the keyboard last moved the highlight (UTC ticks).</summary>
        internal long LastNavigationTicks { get; set; }

        /// <summary>Whether the pane opens above the box: the grip then sits at its top.</summary>
        internal bool DropUp
        {
            get { return _dropUp; }
            set
            {
                if (_dropUp == value)
                    return;
                _dropUp = value;
                Children.Remove(_grip);
                if (value)
                    Children.Insert(0, _grip);
                else
                    Children.Add(_grip);
            }
        }

        internal override ElementList GetItemList(ItemListType listType)
        {
            return listType == ItemListType.ExtraItems ? _extra.Children : _items.Children;
        }
    }

    /// <summary>A combo box listing the fonts installed on the machine (its list has no drop-down arrow of its own).</summary>
    public class RibbonFontComboBox : RibbonComboBox
    {
        /// <summary>The list holds a button for each installed font family, in the order the system gives them.</summary>
        internal override Element CreateElement()
        {
            if (Items.Count == 0)
            {
                using (System.Drawing.Text.InstalledFontCollection fonts = new System.Drawing.Text.InstalledFontCollection())
                {
                    foreach (System.Drawing.FontFamily family in fonts.Families)
                        Items.Add(new RibbonButton { Text = family.Name });
                }
            }
            return base.CreateElement();
        }
    }
}
