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

        /// <summary>Gets or sets whether the user may put the item on the quick access toolbar (from its context menu).</summary>
        [System.ComponentModel.DefaultValue(true)]
        public bool CanBeAddedToQat { get; set; } = true;

        /// <summary>Gets the control the item is on (the ribbon or the status bar), or null.</summary>
        internal System.Windows.Forms.Control OwnerControl
        {
            get { return ((IRibbonItem)this).RibbonControl; }
        }

        // typed object: the automation types load only where UI automation is installed (not under Mono)
        private object _accessibleItem;

        /// <summary>The item as UI automation lists it.</summary>
        internal C1.Win.Accessibility.UiaItem AccessibleItem
        {
            get { return (C1.Win.Accessibility.UiaItem)(_accessibleItem ??= new C1.Win.Accessibility.UiaItem(null, Ribbon, Text)); }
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
        /// <summary>Gets which of its owner's lists this is (its items where the owner doesn't name it).</summary>
        internal ItemListType ListType
        {
            get
            {
                foreach (ItemListType list in new[] { ItemListType.RightPaneItems, ItemListType.ExtraItems })
                {
                    if (Owner != null && Owner.GetItems(list) == this)
                        return list;
                }
                return ItemListType.Items;
            }
        }

        /// <summary>Whether the list holds the item (an element knows its item as an <see cref="IRibbonItem"/>).</summary>
        internal bool Contains(IRibbonItem item)
        {
            RibbonItem ribbonItem = item as RibbonItem;
            return ribbonItem != null && Contains(ribbonItem);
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
            return null;
        }
    }
}
