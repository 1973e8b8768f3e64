using System.Collections.Generic;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.Ribbon;

/// <summary>
/// The drop-down a tab shows after its groups in simplified view: its menu holds the elements the
/// groups had to hide (<see cref="XRibbonGroup.CollectAllElements"/>); it is shown only when there are some.
/// </summary>
internal class GroupContainer : XRibbonDropDownBase
{
    private int _groups;

    internal GroupContainer(IRibbonItem tab)
        : base(tab)
    {
        Visible = false;
    }

    /// <summary>Empties the menu (before the tab rebuilds its content).</summary>
    internal void Reset()
    {
        DropDownPane.GetItemList(ItemListType.Items).Clear();
        _groups = 0;
        Visible = false;
    }

    /// <summary>Fills the menu with the hidden elements of the given groups, and shows the container when any.</summary>
    internal void Fill(List<XRibbonGroup> groups)
    {
        Reset();
        ElementList items = DropDownPane.GetItemList(ItemListType.Items);
        foreach (XRibbonGroup group in groups)
        {
            List<XRibbonElement> hidden = group.CollectAllElements();
            if (hidden.Count == 0)
                continue;
            _groups++;
            foreach (XRibbonElement e in hidden)
                items.Add(e);
        }
        Visible = _groups > 0;
    }

    /// <summary>The number of groups that have elements in the menu.</summary>
    internal int CountGroups()
    {
        return _groups;
    }

    public override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        if (e.Button == MouseButtons.Left)
            IsDroppedDown = !IsDroppedDown;
    }
}
