using System.ComponentModel;
using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// A button that drops down a menu of items.
    /// </summary>
    public class RibbonMenu : RibbonItem
    {
        private readonly RibbonItemCollection _items;

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonMenu"/> class.
        /// </summary>
        public RibbonMenu()
        {
            _items = new RibbonItemCollection(this);
        }

        /// <summary>Gets the items of the menu.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonItemCollection Items
        {
            get { return _items; }
        }

        /// <summary>Gets or sets the width of the menu's popup in logical pixels (below 100: the items' own width).</summary>
        [DefaultValue(0)]
        public int MaximumMenuSize { get; set; }

        /// <summary>Gets or sets how many items the popup shows before it scrolls (0: all).</summary>
        [DefaultValue(0)]
        public int CollapseServiceAt { get; set; }

        internal override RibbonItemCollectionBase GetItems(ItemListType list)
        {
            return list == ItemListType.Items ? _items : null;
        }

        internal override ElementList GetElements(ItemListType list)
        {
            return list == ItemListType.Items ? ((XRibbonDropDownBase)XRibbonElement).DropDownPane.GetItemList(list) : null;
        }

        internal override Element CreateElement()
        {
            return new XRibbonMenu(this);
        }

        /// <summary>The menu's pane shows the elements of its items, in order.</summary>
        internal override void OnTreeChanged(bool structure)
        {
            if (structure && HasElement)
                RibbonMenuElements.Fill(this);
            base.OnTreeChanged(structure);
        }
    }

    /// <summary>
    /// A button that runs its own click and drops down a menu of items from its arrow part.
    /// </summary>
    public class RibbonSplitButton : RibbonMenu
    {
        internal override Element CreateElement()
        {
            return new XRibbonSplitButton(this);
        }
    }

    internal static class RibbonMenuElements
    {
        /// <summary>Puts the elements of the item's items into its drop-down pane, in order.</summary>
        internal static void Fill(RibbonMenu menu)
        {
            ElementList elements = menu.GetElements(ItemListType.Items);
            elements.Clear();
            foreach (RibbonItem item in menu.Items)
                elements.Add(item.XRibbonElement);
        }
    }

    /// <summary>The element of a <see cref="RibbonMenu"/>: its label and arrow; a click drops the menu down.</summary>
    public class XRibbonMenu : XRibbonDropDownBase
    {
        private readonly LabelElement _label;

        internal XRibbonMenu(IRibbonItem item)
            : base(item)
        {
            _label = new LabelElement(this);
            _butLabelPanel.Children.Add(_label);
            _dropPart = new LabelElement(this) { Text = "\u25BE" };
            _butLabelPanel.Children.Add(_dropPart);
            Children.Add(_butLabelPanel);
            UpdateLabel();
        }

        /// <summary>Shows the item's text on the button.</summary>
        internal void UpdateLabel()
        {
            _label.Text = RibbonItem != null ? RibbonItem.TextLabel : null;
            Invalidate();
        }

        /// <summary>The item's popup width in logical pixels.</summary>
        internal int MaximumMenuSize
        {
            get { return ((RibbonMenu)RibbonItem).MaximumMenuSize; }
        }

        /// <summary>The item's count of items shown before the popup scrolls.</summary>
        internal int CollapseServiceAt
        {
            get { return ((RibbonMenu)RibbonItem).CollapseServiceAt; }
        }

        /// <summary>Whether a press drops the menu down (a left press anywhere on the menu).</summary>
        internal virtual bool DropsOnPress(MouseEventArgs e)
        {
            return e.Button == MouseButtons.Left;
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (DropsOnPress(e))
                IsDroppedDown = !IsDroppedDown;
        }
    }

    /// <summary>
    /// The element of a <see cref="RibbonSplitButton"/>: its button part (<see cref="SplitButton"/>) raises the
    /// click, its arrow part (<see cref="XRibbonDropDownBase.DropDown"/>) drops the menu down.
    /// </summary>
    public class XRibbonSplitButton : XRibbonMenu
    {
        /// <summary>The arrow part.</summary>
        internal readonly Element _drop;
        private readonly SplitButtonElement _split;

        internal XRibbonSplitButton(IRibbonItem item)
            : base(item)
        {
            _split = new SplitButtonElement(this);
            _innerButton = _split;
            _drop = _dropPart;
            Children.Insert(0, _split);
        }

        /// <summary>The button part.</summary>
        internal SplitButtonElement SplitButton
        {
            get { return _split; }
        }

        /// <summary>The button part was pressed or released: the whole button is drawn again.</summary>
        internal void OnPressedChanged()
        {
            Invalidate();
        }

        /// <summary>Only the arrow part drops the menu down; the button part handles its own press.</summary>
        internal override bool DropsOnPress(MouseEventArgs e)
        {
            return base.DropsOnPress(e) && _drop.IsHot;
        }
    }
}
