using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// What the elements of the ribbon's view ask of the item they show.
    /// </summary>
    public partial interface IRibbonItem : ISupportDpi
    {
        /// <summary>Gets the item's name.</summary>
        string Name { get; }

        /// <summary>Gets the item's text (shown where it has no name).</summary>
        string TextLabel { get; }

        /// <summary>Gets whether the item is shown.</summary>
        bool Visible { get; }

        /// <summary>Gets one of the item's child lists (null: the item has no such list).</summary>
        RibbonItemCollectionBase GetItems(ItemListType list);

        /// <summary>Gets the elements that show one of the item's child lists (null: none).</summary>
        ElementList GetElements(ItemListType list);
    }

    internal static class RibbonItemDpi
    {
        /// <summary>Scales each side of a thickness in logical units to device units.</summary>
        internal static Thickness LogicalToDeviceThickness(this ISupportDpi dpi, Thickness t)
        {
            return dpi.LogicalToDeviceUnits(t.Left, t.Top, t.Right, t.Bottom);
        }

        /// <summary>Scales a size in logical units to device units.</summary>
        internal static System.Drawing.Size LogicalToDeviceUnits(this ISupportDpi dpi, System.Drawing.Size size)
        {
            return new System.Drawing.Size(dpi.LogicalToDeviceUnits(size.Width), dpi.LogicalToDeviceUnits(size.Height));
        }

        /// <summary>Makes a thickness of sides given in logical units, in device units.</summary>
        internal static Thickness LogicalToDeviceUnits(this ISupportDpi dpi, int left, int top, int right, int bottom)
        {
            return new Thickness(dpi.LogicalToDeviceUnits(left), dpi.LogicalToDeviceUnits(top),
                dpi.LogicalToDeviceUnits(right), dpi.LogicalToDeviceUnits(bottom));
        }
    }
}
