/*
 * Concrete group designer that appends new items to the group's own Items collection. Hit-testing
 * and floatie placement both use the group's launcher button when one resolves, or the label area
 * otherwise, so both always refer to the same element.
 */
using C1.Framework;
using C1.Win.Ribbon;
using System.Drawing;
using System.Windows.Forms;

internal class RibbonGroupDesigner2 : RibbonGroupDesignerBase
{
    internal RibbonGroupDesigner2(RibbonGroup c)
        : base(c)
    {
    }

    internal override bool IsInsideOwner()
    {
        // The cursor must be over the group and not over any glyph before the launcher or label
        // check matters.
        if (!behavior.ContainsItem(group) || behavior.IsCursorOverAnyGlyph())
            return false;

        // special case if we are looking at the group's launcher with the mouse
        XRibbonGroup top = group.XRibbonGroup;
        XRibbonGroupButton butt = behavior.ResolveElement(top) as XRibbonGroupButton;
        return behavior.IsCursorOverElement(butt != null ? (Element)butt : top.LabelArea);
    }

    internal override Point GetFloatiePosition()
    {
        XRibbonGroup top = group.XRibbonGroup;

        XRibbonGroupButton butt = behavior.ResolveElement(top) as XRibbonGroupButton;

        Rectangle rect = behavior.DesignView.GetBounds(butt != null ? (Element)butt : top.LabelArea);

        // Takes the element's bottom-left corner in screen coordinates, so the floatie opens just
        // below it.
        return ((Control)behavior.DesignView).PointToScreen(new Point(rect.X, rect.Y + rect.Height));
    }

    internal override bool AddItemToGroup(RibbonItem item)
    {
        // The item is prepared against the group's items before the change is announced; if the
        // change is refused, the caller disposes the item.
        item.InitializeNew(group.Items);

        if (!(behavior.NotifyChanging(group, itemsDescriptor)))
            return false;

        group.Items.Add(item);
        behavior.NotifyChanged(group, itemsDescriptor);

        return true;
    }
}
