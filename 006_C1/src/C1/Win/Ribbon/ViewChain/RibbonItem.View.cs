using System;
using System.Collections;
using C1.Framework;

namespace C1.Win.Ribbon
{
    public abstract partial class RibbonItem
    {
        /// <summary>Occurs when the mouse enters the item's element.</summary>
        public event EventHandler MouseEnter;

        /// <summary>Occurs when the mouse leaves the item's element.</summary>
        public event EventHandler MouseLeave;

        /// <summary>Called by the item's element when the mouse enters it.</summary>
        internal void OnMouseEnter()
        {
            MouseEnter?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Called by the item's element when the mouse leaves it.</summary>
        internal void OnMouseLeave()
        {
            MouseLeave?.Invoke(this, EventArgs.Empty);
        }

        string IRibbonItem.TextLabel
        {
            get { return Text; }
        }

        /// <summary>Gets one of the item's child lists; an item without children has none.</summary>
        internal virtual RibbonItemCollectionBase GetItems(ItemListType list)
        {
            return null;
        }

        RibbonItemCollectionBase IRibbonItem.GetItems(ItemListType list)
        {
            return GetItems(list);
        }

        /// <summary>Gets the elements that show one of the item's child lists; none by default.</summary>
        internal virtual ElementList GetElements(ItemListType list)
        {
            return null;
        }

        ElementList IRibbonItem.GetElements(ItemListType list)
        {
            return GetElements(list);
        }
    }

    public abstract partial class RibbonItemCollectionBase
    {
        /// <summary>Gets a copy of the items, in order.</summary>
        internal ArrayList GetInnerList()
        {
            return new ArrayList(this);
        }
    }

    public partial class RibbonGroup
    {
        internal XRibbonGroup XRibbonGroup
        {
            get { return (XRibbonGroup)XRibbonElement; }
        }

        internal override RibbonItemCollectionBase GetItems(ItemListType list)
        {
            return list == ItemListType.Items ? Items : null;
        }

        internal override ElementList GetElements(ItemListType list)
        {
            return list == ItemListType.Items ? XRibbonGroup.ContentPanel.Children : null;
        }
    }

    public partial class MellaRa
    {
        internal RibbonLayout LayoutRoot
        {
            get { return (RibbonLayout)Element; }
        }

        string IRibbonItem.TextLabel
        {
            get { return Text; }
        }

        RibbonItemCollectionBase IRibbonItem.GetItems(ItemListType list)
        {
            return null;
        }

        ElementList IRibbonItem.GetElements(ItemListType list)
        {
            return null;
        }
    }
}
