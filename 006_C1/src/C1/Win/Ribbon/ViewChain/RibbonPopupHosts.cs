using C1.Framework;
using C1.Win.Ribbon;

/// <summary>
/// The popup of the quick access toolbar's chevron (<see cref="RibbonQatDropDown"/>): the items that don't fit on
/// the toolbar, shown as on the toolbar (<see cref="XRibbonElement.IsInQatPopup"/>).
/// </summary>
internal class QatPopup : ContainerStateData
{
    internal QatPopup(XRibbonDropDownBase owner)
        : base(owner)
    {
        _autoclose = true;
    }
}

/// <summary>
/// The popup of the quick access toolbar's menu (<see cref="MenuDropDown"/>): its commands, one of them
/// highlighted; a command whose submenu closes stays highlighted.
/// </summary>
internal class MenuDropDownHost : ContainerStateData
{
    private Element _selected;

    internal MenuDropDownHost(XRibbonDropDownBase owner)
        : base(owner)
    {
        _autoclose = true;
    }

    /// <summary>Highlights the element (the one highlighted before loses it).</summary>
    internal void Select(XRibbonElement element)
    {
        if (_selected != null && _selected != element)
            XRibbonElement.SetHotWithoutEvents(_selected, false);
        _selected = element;
        if (element != null)
            XRibbonElement.SetHotWithoutEvents(element, true);
    }

    /// <summary>The submenu of a command closed: the command keeps the highlight.</summary>
    internal void DropDownClosed(XRibbonDropDownBase source)
    {
        Select(source);
    }
}
