using System.ComponentModel;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// The ribbon's application menu: the button at the start of the tab row and the pane it drops
    /// down, with its items, the right pane's items and the extra items at the bottom.
    /// </summary>
    public class RibbonApplicationMenu : RibbonItem
    {
        private readonly RibbonItemCollection _items, _rightPaneItems, _extraItems;

        internal RibbonApplicationMenu()
        {
            _items = new RibbonItemCollection(this);
            _rightPaneItems = new RibbonItemCollection(this);
            _extraItems = new RibbonItemCollection(this);
        }

        /// <summary>Gets the items of the menu.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonItemCollection Items
        {
            get { return _items; }
        }

        /// <summary>Gets the items of the menu's right pane.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonItemCollection RightPaneItems
        {
            get { return _rightPaneItems; }
        }

        /// <summary>Gets the items under the menu.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonItemCollection ExtraItems
        {
            get { return _extraItems; }
        }

        internal override RibbonItemCollectionBase GetItems(ItemListType list)
        {
            switch (list)
            {
                case ItemListType.Items:
                    return _items;
                case ItemListType.RightPaneItems:
                    return _rightPaneItems;
                default:
                    return _extraItems;
            }
        }

        internal override ElementList GetElements(ItemListType list)
        {
            return ((AppButtonDropDown)XRibbonElement).DropDownPane.GetItemList(list);
        }

        internal override Element CreateElement()
        {
            return new AppButtonDropDown(this);
        }

        /// <summary>The menu's pane shows the elements of its items, in each list's order.</summary>
        internal override void OnTreeChanged(bool structure)
        {
            if (structure && HasElement)
            {
                foreach (ItemListType list in new[] { ItemListType.Items, ItemListType.RightPaneItems, ItemListType.ExtraItems })
                {
                    ElementList elements = GetElements(list);
                    elements.Clear();
                    foreach (RibbonItem item in GetItems(list))
                        elements.Add(item.XRibbonElement);
                }
            }
            base.OnTreeChanged(structure);
        }
    }

    public partial class MellaRa
    {
        private RibbonApplicationMenu _applicationMenu;

        /// <summary>Gets the application menu.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonApplicationMenu ApplicationMenu
        {
            get { return _applicationMenu ?? (_applicationMenu = Own(new RibbonApplicationMenu())); }
        }
    }
}
