using System.ComponentModel;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// The side of the ribbon's bottom bar a toolbar keeps to.
    /// </summary>
    public enum ToolBarHorizontalAlignment
    {
        Left,
        Right,
    }

    /// <summary>
    /// An item that holds items of its own (a toolbar, the quick access toolbar).
    /// </summary>
    public abstract class RibbonItemContainer : RibbonItem
    {
        /// <summary>Gets the items the container holds.</summary>
        public RibbonItemCollectionBase Items
        {
            get { return ContainerItems; }
        }

        internal abstract RibbonItemCollectionBase ContainerItems { get; }
    }

    /// <summary>
    /// An item that holds a row of items: the base of the ribbon's toolbars.
    /// </summary>
    public abstract class RibbonToolBarBase : RibbonItemContainer
    {
        private readonly RibbonItemCollection _items;

        internal RibbonToolBarBase()
        {
            _items = new RibbonItemCollection(this);
        }

        /// <summary>Gets the items of the toolbar.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RibbonItemCollection Items
        {
            get { return _items; }
        }

        internal override RibbonItemCollectionBase ContainerItems
        {
            get { return _items; }
        }

        internal override RibbonItemCollectionBase GetItems(ItemListType list)
        {
            return list == ItemListType.Items ? _items : null;
        }
    }

    /// <summary>A row of small items in a ribbon group.</summary>
    public class RibbonToolBar : RibbonToolBarBase
    {
        internal override Element CreateElement()
        {
            return new ToolBarGroup(this);
        }
    }

    /// <summary>A set of toggle buttons of which one at most is pressed (shown as one group of buttons).</summary>
    public class RibbonToggleGroup : RibbonToolBarBase
    {
        internal override Element CreateElement()
        {
            return new CollapsibleGroup(this);
        }
    }

    /// <summary>The toolbar in the ribbon's title bar.</summary>
    public class RibbonTopToolBar : RibbonToolBarBase
    {
        internal override Element CreateElement()
        {
            return new QuickAccessBar(this);
        }
    }

    /// <summary>The toolbar at the right end of the ribbon's tab row.</summary>
    public class RibbonConfigToolBar : RibbonToolBarBase
    {
        internal override Element CreateElement()
        {
            return new ConfigToolBarElement(this);
        }
    }

    /// <summary>The toolbar in the bar under the ribbon's groups.</summary>
    public class RibbonBottomToolBar : RibbonToolBarBase
    {
        /// <summary>Gets or sets the side of the bottom bar the toolbar keeps to.</summary>
        [DefaultValue(ToolBarHorizontalAlignment.Right)]
        public ToolBarHorizontalAlignment HorizontalAlignment { get; set; } = ToolBarHorizontalAlignment.Right;

        internal override Element CreateElement()
        {
            return new RibbonBottomToolBar2(this);
        }
    }
}
