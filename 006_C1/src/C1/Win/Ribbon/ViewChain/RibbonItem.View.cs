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
        private bool _hasLauncherButton;

        internal XRibbonGroup XRibbonGroup
        {
            get { return (XRibbonGroup)XRibbonElement; }
        }

        /// <summary>Gets the tab the group is on, or null.</summary>
        internal RibbonTab Tab
        {
            get { return ((IRibbonItem)this).Owner as RibbonTab; }
        }

        /// <summary>Gets or sets whether the group shows the button that opens its dialog.</summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool HasLauncherButton
        {
            get { return _hasLauncherButton; }
            set
            {
                _hasLauncherButton = value;
                XRibbonGroup group = HasElement ? XRibbonElement as XRibbonGroup : null;
                if (group != null)
                    group.LauncherVisible = value;
            }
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
