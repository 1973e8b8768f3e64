using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.Ribbon;
using C1.Win.Ribbon.Localization;

/// <summary>
/// The ribbon's context menu: a drop-down with no place of its own in the ribbon that opens at a
/// point (or centred over <see cref="Owner"/>) with the commands for an item, the quick access
/// toolbar and the ribbon (<see cref="PopupPositioner"/> places it).
/// </summary>
internal class GalleryDropDown : XRibbonDropDownBase
{
    private readonly MellaRa _ribbon;
    private bool _rightDown;

    /// <summary>Where the menu opens, in screen coordinates.</summary>
    internal Point position;

    internal GalleryDropDown(MellaRa ribbon)
        : base(ribbon)
    {
        _ribbon = ribbon;
    }

    /// <summary>The control the menu is centred over, or null to open it at <see cref="position"/>.</summary>
    internal Control Owner { get; private set; }

    internal bool RightToLeftLayout
    {
        get { return _ribbon.RightToLeft == System.Windows.Forms.RightToLeft.Yes; }
    }

    /// <summary>The control the menu was opened from.</summary>
    internal Control GetContent()
    {
        return Owner ?? _ribbon;
    }

    internal override ContainerStateData CreateDropDownHost()
    {
        return new PopupPositioner(this);
    }

    /// <summary>A right press on the tab row starts the ribbon's menu ...</summary>
    internal void OnRightMouseDown(MouseEventArgs e)
    {
        _rightDown = true;
    }

    /// <summary>... which opens where the button is released.</summary>
    internal void OnRightMouseUp(MouseEventArgs e)
    {
        if (_rightDown && _ribbon.AllowContextMenu)
            ShowItemContextMenu(null, false, false, Control.MousePosition, null);
        _rightDown = false;
    }

    /// <summary>
    /// Opens the menu for an item (null: the ribbon itself): adding the item to the quick access
    /// toolbar or removing it from there, moving the toolbar, minimizing the ribbon, then the
    /// ribbon's own context menu items.
    /// </summary>
    /// <param name="item">The item clicked, or null.</param>
    /// <param name="inQat">The item was clicked in the quick access toolbar.</param>
    /// <param name="noQatCommand">No add/remove command (the application button).</param>
    /// <param name="screen">Where to open the menu.</param>
    /// <param name="owner">The control to centre the menu over, or null.</param>
    internal void ShowItemContextMenu(IRibbonItem item, bool inQat, bool noQatCommand, Point screen, Control owner)
    {
        IsDroppedDown = false;
        ElementList items = DropDownPane.GetItemList(ItemListType.Items);
        items.Clear();
        RibbonQat qat = _ribbon.Qat;
        RibbonItem ribbonItem = item as RibbonItem;
        if (!noQatCommand && ribbonItem != null)
        {
            if (inQat)
                items.Add(new ContextMenuCommand(this, Strings.ContextMenu.RemoveFromQat, () => qat.Items.Remove(ribbonItem)));
            else if (!qat.Items.Contains(ribbonItem))
                items.Add(new ContextMenuCommand(this, Strings.ContextMenu.AddToQat, () => qat.Items.Add(ribbonItem)));
        }
        items.Add(new ContextMenuCommand(this, qat.BelowRibbon ? Strings.ContextMenu.ShowQatAbove : Strings.ContextMenu.ShowQatBelow,
            () => qat.BelowRibbon = !qat.BelowRibbon));
        if (_ribbon.AllowMinimize)
            items.Add(new ContextMenuCommand(this, Strings.ContextMenu.Minimize, () => _ribbon.LayoutRoot.ToggleMinimized()));
        foreach (RibbonItem extra in _ribbon.ContextMenuItems)
            items.Add(extra.XRibbonElement);
        DropDownPane.ApplyStyleSet(_ribbon.LayoutRoot.RibbonStyleSet);
        position = screen;
        Owner = owner;
        IsDroppedDown = true;
    }
}

/// <summary>One command of the ribbon's context menu: its text, run on a click, closing the menu.</summary>
internal class ContextMenuCommand : XRibbonElement
{
    private readonly GalleryDropDown _menu;
    private readonly Action _run;
    private readonly LabelElement _label;

    internal ContextMenuCommand(GalleryDropDown menu, string text, Action run)
        : base(menu.RibbonItem)
    {
        _menu = menu;
        _run = run;
        _label = new LabelElement(this);
        _label.Text = text;
        Children.Add(_label);
    }

    internal override void RaiseClick()
    {
        _menu.IsDroppedDown = false;
        _run();
        base.RaiseClick();
    }

    public override void OnMouseUp(MouseEventArgs e)
    {
        base.OnMouseUp(e);
        if (e.Button == MouseButtons.Left)
            RaiseClick();
    }
}

/// <summary>The drop-down at the end of the quick access toolbar: the commands of the toolbar (its menu items).</summary>
internal class MenuDropDown : XRibbonDropDownBase
{
    internal MenuDropDown(MellaRa ribbon)
        : base(ribbon)
    {
    }

    internal override ContainerStateData CreateDropDownHost()
    {
        return new MenuDropDownHost(this);
    }

    public override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        if (e.Button == MouseButtons.Left)
            IsDroppedDown = !IsDroppedDown;
    }
}

/// <summary>
/// The chevron the quick access toolbar shows when its items don't fit: its pane
/// (<see cref="ShevronDropDownPane"/>) holds the items moved out of the toolbar, and the toolbar's menu at its right.
/// </summary>
internal class RibbonQatDropDown : XRibbonDropDownBase
{
    internal RibbonQatDropDown(MellaRa ribbon)
        : base(ribbon)
    {
    }

    internal override XRibbonDropDownPane CreateDropDownPane()
    {
        return new ShevronDropDownPane(this);
    }

    internal override ContainerStateData CreateDropDownHost()
    {
        return new QatPopup(this);
    }

    public override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        if (e.Button == MouseButtons.Left)
            IsDroppedDown = !IsDroppedDown;
    }
}
