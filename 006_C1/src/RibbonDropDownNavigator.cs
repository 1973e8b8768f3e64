/*
 * Works out where and how large a ribbon drop-down popup opens, and moves a keyboard highlight
 * through its items. PositionDropDown measures the pane's scroll area, limits the visible rows,
 * adds grip and border room, then places the popup on the parent's screen. AttachHandlers builds
 * NavigableElements from the pane's content, and the key handlers move CurrentElement through that
 * list. Child_HotChange keeps CurrentElement in step with mouse hovering. The _insideActiveElement
 * flag stops the highlight changes made here from coming back through those hover events.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.Ribbon;

// class RibbonDropDownNavigator -- derived from ContainerStateData
[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
internal class RibbonDropDownNavigator : ContainerStateData
{
    #region Fields

    /// <summary>
    /// Drop-down pane that owns the scroll area, content items and grip panel; it is null when the
    /// owner's DropDownPane is not a StackDropDownPane, and nearly every member below dereferences
    /// it.
    /// </summary>
    protected StackDropDownPane Host;
    /// <summary>
    /// Element that carries the keyboard highlight, or null when none does; ResetCurrent clears its
    /// hot parts and sets it back to null.
    /// </summary>
    private XRibbonElement _activeElement;
    /// <summary>
    /// Set while this class changes hot states itself, so that Child_HotChange ignores the
    /// HotStateChanged events those changes raise.
    /// </summary>
    private bool _insideActiveElement;
    /// <summary>
    /// Items the arrow, Home and End keys step through, in content order; AttachHandlers rebuilds
    /// it and DetachHandlers clears it.
    /// </summary>
    internal List<XRibbonElement> NavigableElements = new List<XRibbonElement>();

    #endregion

    #region Constructor

    /// <summary>
    /// The flags ask the base for scroll notices, key-down and key-press events and owner-form
    /// activation; IsVertical marks a vertical item list.
    /// </summary>
    public RibbonDropDownNavigator(XRibbonDropDownBase owner)
        : base(owner)
    {
        // remember panel for container
        Host = owner.DropDownPane as StackDropDownPane;
        // memorize drop-down mode
        IsVertical = true;
        // set flags 
        SensesScrolling = true;
        WantsKeyDown = true;
        WantsKeyPress = true;
        FormOwnerActivate = true;
    }

    #endregion

    #region Properties

    // XRibbonElement CurrentElement
    internal XRibbonElement CurrentElement
    {
        get { return _activeElement; }
        set
        {
            // Setting the same element again does nothing; use Select to force the highlight and
            // scrolling to run again.
            if (value != _activeElement)
            {
                // The old element's hot parts are cleared under the flag, so the resulting
                // HotStateChanged events do not reach Child_HotChange as a mouse leave.
                _insideActiveElement = true;
                ResetCurrent();
                _insideActiveElement = false;
                _activeElement = value;

                if (_activeElement != null)
                {
                    // avoid recursion in MouseEnter/OnGotFocus()
                    _insideActiveElement = true;

                    // Only the part that shows the hover look is made hot, without events: the
                    // active part of a button, the drop part of a split button, and the drop part
                    // of other drop-downs. A combo box also gets its image row made hot. Since the
                    // checks run in order, a type that matches an earlier test never reaches a
                    // later one.
                    if (_activeElement is XRibbonButton)
                    {
                        XRibbonElement.SetHotWithoutEvents(((XRibbonButton)_activeElement)._active, true);
                    }
                    else if (_activeElement is XRibbonSplitButton)
                    {
                        XRibbonElement.SetHotWithoutEvents(((XRibbonSplitButton)_activeElement)._drop, true);
                    }
                    else if (_activeElement is RibbonComboBoxElement)
                    {
                        XRibbonElement.SetHotWithoutEvents(((XRibbonDropDownBase)_activeElement)._dropPart, true);
                        ((Element)((RibbonComboBoxElement)_activeElement).ImageRow).IsHot = true;
                    }
                    else if (_activeElement is XRibbonDropDownBase)
                    {
                        XRibbonElement.SetHotWithoutEvents(((XRibbonDropDownBase)_activeElement)._dropPart, true);
                    }

                    // get context
                    Element parent = ((Element)_activeElement).Parent;
                    // The steps below find the nearest visible item before the element, so that a
                    // heading placed above it scrolls into view along with it.
                    ElementList list = Host.ContentItems;

                    int index;
                    // Inside a CollapsibleGroup, only the first visible child looks outside the
                    // group, at the item before the group. A later child sets index to -1, because
                    // its heading is its own sibling. For example, children [A, B] with A visible:
                    // selecting B gives -1, while selecting A looks before the group.
                    if ( parent is CollapsibleGroup )
                    {
                        index = (parent.Children.IndexOf(_activeElement)) - 1;
                        while (index >= 0 && !parent.Children[index].Visible) index--;
                        if (index < 0)
                        {
                            index = list.IndexOf(parent) - 1;
                        }
                        else
                        {
                            index = -1;
                        }

                    }
                    else
                    {
                        index = list.IndexOf(_activeElement) - 1;
                    }
                    while (index >= 0 && !list[index].Visible) index--;
                    // A RibbonTextElement just above is scrolled into view first, and the element
                    // itself second, so that the element stays visible even when both do not fit.
                    if (index >= 0 && list[index] is RibbonTextElement)
                    {
                        Host.ScrollArea.ScrollIntoView(list[index]);
                    }

                    Host.ScrollArea.ScrollIntoView((Element)_activeElement);
                    // The element is also passed to the scroll panel with SetPendingElement, after
                    // the scroll area has been scrolled.
                    Host.ScrollPanel.SetPendingElement(_activeElement);

                    // exit
                    _insideActiveElement = false;
                }
            }
        }
    }

    #endregion

    #region Internal Methods

    /// <summary>
    /// Clearing _activeElement first makes the setter's equality check fail, so the highlight and
    /// scrolling are applied even when element is already current. With the field null,
    /// ResetCurrent has nothing to unhighlight.
    /// </summary>
    internal void Select(XRibbonElement element)
    {
        _activeElement = null;
        CurrentElement = element;
    }

    #endregion

    #region ScrollablePanel Overrides

    protected override Image DropDownImage
    {
        get
        {
            _ = _menuItem.RibbonItem.RibbonControl;

            return base.DropDownImage;
        }
    }

    /// <summary>
    /// Sets x, y, w and h in screen pixels and chooses whether the grip goes on top. The steps run
    /// in order: width limit, layout, row limit, grip, border, then placement inside the working
    /// area of the screen that holds parent.
    /// </summary>
    protected override bool PositionDropDown(ref int x, ref int y, ref int w, ref int h, Rectangle parent)
    {
        // check parent type
        int maximumWidth = 0;
        int collapseBy = 0;

        // Width and row limits are read only from a menu or a split button that is outside the
        // application menu; any other item keeps both at 0, which turns both limits off.
        if (!_menuItem.IsInApplicationMenu)
        {
            XRibbonMenu menu = _menuItem as XRibbonMenu;
            if (menu != null)
            {
                maximumWidth = GetScale(menu.MaximumMenuSize);
                collapseBy = menu.CollapseServiceAt;
            }
            else
            {
                XRibbonSplitButton split = _menuItem as XRibbonSplitButton;
                if (split != null)
                {
                    maximumWidth = GetScale(split.MaximumMenuSize);
                    collapseBy = split.CollapseServiceAt;
                }
            }
        }

        // Layout panel
        ScrollablePanel panel = Host.ScrollArea;

        // prepare
        panel.ScrollPosition = Point.Empty;
        // The scroll position is reset to the top before the panel is measured again.
        panel.Width = -1;
        panel.Height = -1;

        // check Maximum
        if (maximumWidth >= GetScale(100))
        {
            // change AutoSizeElement
            HostControl.AutoSizeElement = AutoSizeElement.Both;

            // activate
            w = maximumWidth;
            ((Element)Host.ScrollPanel).Width = w;
            ((Element)Host.ContentPanel).Width = w;
            panel.Width = w;

            using (Graphics gr = HostControl.CreateGraphics())
            {
                panel.Layout(gr);
            }

            base.OnLayout();
        }

        // calculate
        using (Graphics gr = HostControl.CreateGraphics())
        {
            // The second layout gives the size used from here on, with or without a fixed width.
            panel.Layout(gr);
        }

        // origin
        w = panel.Width;
        h = panel.Height;

        // check CollapseBy
        if ( collapseBy > 0 && ((System.Collections.ArrayList)Host.ContentItems).Count > 0 )
        {
            // Row heights of visible items, with CollapsibleGroup children flattened, are gathered
            // in the same order as the rows are shown.
            List<int> heights = new List<int>(((System.Collections.ArrayList)Host.ContentItems).Count);
            GetHeights(heights, Host.ContentItems);
            int count = heights.Count;

            // Heights of the rows past the first collapseBy are taken away, starting from the end.
            // For example, five rows of 20, a height of 100 and collapseBy 3 give 100 - 20 - 20 =
            // 60, and then the scroll button size is added because rows were hidden.
            while (count > collapseBy)
            {
                count--;
                h = h - heights[count];
            }

            if (count < heights.Count)
            {
                h = h + Host.ScrollPanel.ButtonSize;
            }
        }

        //   separate header from items
        ((Element)Host.ScrollPanel).Size = new Size(w, h);

        int totalHeight = 0;

        // The grip adds height, and takes the panel's width, only on a resizable popup that is not
        // aligned to a group.
        if (_menuItem.IsResizable && !((XRibbonElement)_menuItem).IsAlignedToGroup)
        {
            totalHeight = ((Element)Host.GripPanel).Height;
            ((Element)Host.GripPanel).Width = panel.Width;
        }

        // Resizing may go down to the grip plus the smaller of h and 72 scaled pixels, and up to
        // the grip plus the full, uncut panel height.
        Host.MinHeight = totalHeight + Math.Min(h, GetScale(72));
        Host.MaxHeight = totalHeight + panel.Height;

        // recalculate full size
        h = h + totalHeight;
        // and emulate border
        int border = GetScale(4);
        // Room is made for a border of about 4 logical pixels (scaled through GetScale) on the
        // total size.
        w = w + border;
        h = h + border;

        Rectangle r = parent;
        // WorkingArea is the usable part of the screen that holds the parent rectangle, with
        // taskbars and docked bars left out.
        Rectangle desktop = Screen.FromRectangle(r).WorkingArea;
        // Set when the popup ends up above its anchor or aligned to the bottom of the screen; it
        // becomes GripOnTop at the end.
        bool scroller = false;

        // main loop
        bool reverseDirection = _menuItem.IsRightToLeft;
        int move = GetScale(1);
        // A translucent owner opens beside the parent, one scaled pixel away, and flips to the
        // other side when it would leave the screen. For example, r.Right = 900, w = 200 and
        // desktop.Right = 1024 give x = 901, and since 1101 > 1024, x becomes r.Left - 201.
        if (_menuItem._translucent)
        {
            if (!reverseDirection)
            {
                x = r.Right + move;
                if (x + w > desktop.Right)
                {
                    x = r.Left - w - move;
                }
            }
            else
            {
                x = r.Left - w - move;
                if (x < desktop.Left)
                {
                    x = r.Right + move;
                }
            }
            
            y = r.Top;
            // Too tall below r.Top: the bottom edge is set to the screen bottom. If the top would
            // then go off screen, the popup is pinned to the top and cut to the screen height, and
            // the scroll panel takes the height left after grip and border.
            if (y + h > desktop.Bottom)
            {
                // try to align by bottom
                y = desktop.Bottom - h;
                if (y >= desktop.Top)
                {
                    scroller = true;
                }
                else
                {
                    y = desktop.Top;
                    h = desktop.Bottom - y;
                    ((Element)Host.ScrollPanel).Height = h - totalHeight - border;
                }
            }
        }
        else
        {
            switch (_menuItem.Alignment)
            {
                case DropDownAlignment.Default:
                    // Default puts the far edge on the parent's far edge when the popup is
                    // narrower. For example, r.X = 100, r.Width = 300 and w = 200 give x = 200
                    // left to right. A wider popup starts at the parent's near edge instead.
                    if (w < r.Width)
                    {
                        x = (reverseDirection) ? r.X : r.Right - w;
                    }
                    else
                    {
                        x = (reverseDirection) ? r.Right - w : r.X;
                    }
                    break;
                case DropDownAlignment.Left:
                    // respect align
                    x = (reverseDirection) ? r.Right - w : r.X;
                    break;
                case DropDownAlignment.Center:
                    // force align by center
                    x = r.X + (r.Width - w) / 2;
                    break;
                case DropDownAlignment.Right:
                    // respect align
                    x = (reverseDirection) ? r.X : r.Right - w;
                    break;
            }

            // adjust to display
            if (x + w > desktop.Right)
            {
                x = desktop.Right - w;
            }

            // A popup that prefers to open upward sits above the parent with its grip on top, and
            // is clamped to the top of the screen without being cut.
            if (PreferDropUp)
            {
                y = r.Top - h;
                scroller = true;
                // adjust to desktop
                if (y < desktop.Top)
                {
                    y = desktop.Top;
                }
            }
            else
            {
                y = r.Bottom;
                // Not enough room below: the popup flips above the parent. If it still does not
                // fit there, it stays below and is cut to the room left on screen, with the scroll
                // panel shrunk to match.
                if (y + h > desktop.Bottom)
                {
                    // try to align by bottom
                    y = r.Top - h;
                    if (y >= desktop.Top)
                    {
                        scroller = true;
                    }
                    else
                    {
                        y = r.Bottom;
                        h = desktop.Bottom - y;
                        ((Element)Host.ScrollPanel).Height = h - totalHeight - border;
                    }
                }
            }
        }
        
        // in any case
        if (x < desktop.Left)
        {
            x = desktop.Left;
        }

        Host.GripOnTop = scroller;
        return true;
    }

    /// <summary>
    /// Only visible, enabled buttons and drop-downs, and every child of a visible, enabled
    /// CollapsibleGroup, go into the list and get HotStateChanged subscriptions. Group children are
    /// treated as toggle buttons, and their own Visible and Enabled are not checked.
    /// </summary>
    protected override void AttachHandlers()
    {
        NavigableElements.Clear();
        foreach (Element element in (System.Collections.ArrayList)Host.ContentItems)
        {
            if (element.Visible && element.Enabled)
            {
                if (element is XRibbonButton || element is XRibbonDropDownBase)
                {
                    XRibbonElement re = (XRibbonElement)element;
                    NavigableElements.Add(re);
                    
                    re.HotStateChanged += Child_HotChange;
                }
                else if (element is CollapsibleGroup)
                {
                    foreach (XRibbonToggleButton child in (System.Collections.ArrayList)element.Children)
                    {
                        NavigableElements.Add(child);

                        child.HotStateChanged += Child_HotChange;
                    }
                }
            }
        }
        // reset
        ResetCurrent();
        base.AttachHandlers();
    }

    protected override void DetachHandlers()
    {
        // Undoes AttachHandlers: the highlight is cleared and each subscription made there is
        // removed, so the list can be rebuilt with no handlers left over.
        base.DetachHandlers();
        ResetCurrent();
        for (int i = 0; i < NavigableElements.Count; i++)
        {
            NavigableElements[i].HotStateChanged -= Child_HotChange;
        }
        NavigableElements.Clear();
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        // Right-to-left order swaps the roles of Left and Right: one key opens a submenu and the
        // other goes back to the parent level.
        bool reverseDirection = _menuItem.IsRightToLeft;
        base.OnKeyDown(e);

        // _disable_key_handling turns off all keyboard navigation, and keys that base already handled are not
        // processed again.
        if (!e.Handled && !_disable_key_handling)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    // While a combo box list is open, or its text box has focus, Enter is left
                    // unhandled for that control.
                    if (IsHostInvolved() || IsCurrentInvolved())
                    {
                        return;
                    }

                    if (!(_activeElement is XRibbonButton
                        || _activeElement is XRibbonSplitButton
                        || _activeElement is RibbonComboBoxElement))
                    {
                        // Items that only drop down, such as menus and galleries, open their
                        // submenu on Enter just as the Right key (Left in right-to-left order)
                        // does. With no current element this branch is taken, and that case only
                        // acts when the element is a drop-down.
                        if (reverseDirection)
                        {
                            goto case Keys.Left;
                        }
                        goto case Keys.Right;
                    }

                    // Buttons, split buttons and combo boxes are clicked, and the key counts as
                    // handled.
                    _activeElement.RaiseClick();
                    e.Handled = true;
                    break;
                case Keys.Escape:
                    // The first Escape closes only an open combo box list. An editable combo with
                    // focus that is marked IsFlowBreak keeps the key. Otherwise this popup closes
                    // and the owner item is highlighted in the popup that holds it, according to
                    // that popup's type.
                    if (IsHostInvolved())
                    {
                        ((RibbonComboBoxElement)_activeElement).DropDownHost.ClosePopup(false);
                    }
                    else if (IsCurrentInvolved() && ((XRibbonElement)_activeElement).IsFlowBreak)
                    {
                        return;
                    }
                    else
                    {
                        ClosePopup(false);
                        XRibbonDropDownBase main = _menuItem;
                        if (main.PopupHost is RibbonDropDownNavigator)
                        {
                            ((RibbonDropDownNavigator)main.PopupHost).Select(main);
                        }
                        else if (main.PopupHost is MenuDropDownHost)
                        {
                            ((MenuDropDownHost)main.PopupHost).Select(main);
                        }
                        else if (main.PopupHost is GalleryPopupController)
                        {
                            ((GalleryPopupController)main.PopupHost).SelectElement(main);
                        }
                    }
                    e.Handled = true;
                    break;
                // Text editing in a combo keeps Left. Left to right, Left collapses an open combo
                // list, or acts as Escape when this popup sits in another container popup, so that
                // one menu level closes. Right to left, Left opens the current drop-down and
                // highlights the first item of its child navigator.
                case Keys.Left:
                    if (IsCurrentInvolved())
                    {
                        return;
                    }

                    if (!reverseDirection)
                    {
                        if (IsHostInvolved())
                        {
                            ((RibbonComboBoxElement)_activeElement).DropDownHost.Collapse();
                            e.Handled = true;
                            break;
                        }

                        if (GetParentPopup() is ContainerStateData)
                        {
                            goto case Keys.Escape;
                        }
                        break;
                    }
                    else if (_activeElement is XRibbonDropDownBase)
                    {
                        XRibbonDropDownBase drop = (XRibbonDropDownBase)_activeElement;
                        drop.ShowDropDown();
                        // The child's first item is highlighted only when its host is a navigator
                        // that is showing and has items. The key counts as handled whether the
                        // child opened or not.
                        RibbonDropDownNavigator dropMenu = drop.DropDownHost as RibbonDropDownNavigator;
                        if (dropMenu != null && dropMenu.Visible && dropMenu.NavigableElements.Count > 0)
                        {
                            dropMenu.CurrentElement = dropMenu.NavigableElements[0];
                        }

                        e.Handled = true;
                        break;
                    }
                    break;
                // Mirrors Left: left to right it opens the current drop-down, and right to left it
                // collapses a combo or goes back one level.
                case Keys.Right:
                    if (IsCurrentInvolved())
                    {
                        return;
                    }

                    if (!reverseDirection)
                    {
                        if (_activeElement is XRibbonDropDownBase)
                        {
                            XRibbonDropDownBase drop = (XRibbonDropDownBase)_activeElement;
                            drop.ShowDropDown();
                            RibbonDropDownNavigator dropMenu = drop.DropDownHost as RibbonDropDownNavigator;
                            if (dropMenu != null && dropMenu.Visible && dropMenu.NavigableElements.Count > 0)
                            {
                                dropMenu.CurrentElement = dropMenu.NavigableElements[0];
                            }

                            e.Handled = true;
                            break;
                        }

                        break;
                    }

                    if (IsHostInvolved())
                    {
                        ((RibbonComboBoxElement)_activeElement).DropDownHost.Collapse();
                        e.Handled = true;
                        break;
                    }

                    if (GetParentPopup() is ContainerStateData)
                    {
                        goto case Keys.Escape;
                    }

                    break;

                case Keys.Up:
                    // While a combo list is open, Up and Down are left unhandled. Otherwise they
                    // count as handled even with nothing to select, and the highlight wraps at
                    // both ends.
                    if (IsHostInvolved())
                    {
                        break;
                    }

                    if (NavigableElements.Count > 0)
                    {
                        PrevCurrent();
                    }

                    e.Handled = true;
                    break;

                case Keys.Down:
                    if (IsHostInvolved())
                    {
                        break;
                    }

                    if (NavigableElements.Count > 0)
                    {
                        NextCurrent();
                    }

                    e.Handled = true;
                    break;

                case Keys.Home:
                    // Home and End jump to the first or last item, but not while a combo is
                    // dropped down or being edited.
                    if (IsHostInvolved() || IsCurrentInvolved())
                    {
                        return;
                    }

                    if (NavigableElements.Count > 0)
                    {
                        FirstCurrent();
                    }

                    e.Handled = true;
                    break;

                case Keys.End:
                    if (IsHostInvolved() || IsCurrentInvolved())
                    {
                        return;
                    }

                    if (NavigableElements.Count > 0)
                    {
                        LastCurrent();
                    }

                    e.Handled = true;
                    break;
            }
        }
    }

    protected override void OnKeyPress(KeyPressEventArgs e)
    {
        base.OnKeyPress(e);
        // run from Mnemonic[SingleChar]
        if (!e.Handled && !_disable_key_handling && e.KeyChar > ' ')
        {
            // When several elements share the character, the first one RibbonUtil returns wins.
            // The highlight is cleared before that element handles its mnemonic, and e.Handled
            // takes its result.
            IMnemonicElement el = System.Linq.Enumerable.FirstOrDefault(RibbonUtil.FindMnemonicElements(Host, e.KeyChar));
            if (el != null)
            {
                ResetCurrent();
                e.Handled = el.HandleMnemonic();
            }
        }
    }

    #endregion

    #region Private Methods

    // ActiveElement.Hot changed as a result of MouseEnter/MouseLeave
    private void Child_HotChange(object sender, EventArgs e)
    {
        // Hot changes made by the navigator itself are ignored here, so only mouse-driven changes
        // get through.
        if (_insideActiveElement)
        {
            return;
        }

        XRibbonElement element = (XRibbonElement)sender;
        // The mouse leaving the current element clears the highlight. The mouse entering another
        // element makes it current without the setter's forced highlighting, because the mouse has
        // already made it hot, and it is still scrolled into view.
        if (element == _activeElement && !element.IsHot)
        {
            _insideActiveElement = true;
            ResetCurrent();
            _insideActiveElement = false;
        }
        else if (element.IsHot && element != _activeElement)
        {
            _activeElement = element;
            Host.ScrollArea.ScrollIntoView((Element)element);
            Host.ScrollPanel.SetPendingElement(element);
        }
    }

    /// <summary>
    /// Adds one height per visible item and walks into CollapsibleGroup children instead of adding
    /// the group, in the same order as the rows used by the collapseBy limit.
    /// </summary>
    private void GetHeights(List<int> heights, ElementList list)
    {
        for (int i = 0; i < ((System.Collections.ArrayList)list).Count; i++)
        {
            Element element = list[i];
            if (element.Visible)
            {
                if (element is CollapsibleGroup)
                {
                    GetHeights(heights, ((CollapsibleGroup)element).Children);
                }
                else
                {
                    heights.Add(element.Height);
                }
            }
        }
    }

    /// <summary>
    /// Clears, without events, the hot state on the parts that CurrentElement made hot, and also
    /// the inner or combo panels for items in gallery layout. An element that matches no branch is
    /// just forgotten.
    /// </summary>
    private void ResetCurrent()
    {
        if (_activeElement != null)
        {
            // do slightly differren approach to different items
            if (_activeElement is XRibbonButton)
            {
                XRibbonButton button = (XRibbonButton)_activeElement;
                XRibbonElement.SetHotWithoutEvents(button._active, false);
                if (button.IsInGalleryLayout)
                {
                    ((Element)button._innerButton).IsHot = false;
                }
            }
            else if (_activeElement is XRibbonSplitButton)
            {
                XRibbonSplitButton split = (XRibbonSplitButton)_activeElement;
                XRibbonElement.SetHotWithoutEvents(split._drop, false);
                XRibbonElement.SetHotWithoutEvents(split._dropPart, false);

                if (split.IsInGalleryLayout)
                {
                    ((Element)split._innerButton).IsHot = false;
                }
            }
            else if (_activeElement is RibbonComboBoxElement)
            {
                RibbonComboBoxElement picker = (RibbonComboBoxElement)_activeElement;
                XRibbonElement.SetHotWithoutEvents(picker, false);
                XRibbonElement.SetHotWithoutEvents(picker._dropPart, false);

                if (picker.IsInGalleryLayout)
                {
                    ((Element)picker.ImageRow).IsHot = false;
                    ((Element)picker.GetComboPanel()).IsHot = false;
                }
            }
            else if (_activeElement is XRibbonMenu)
            {
                XRibbonMenu menu = (XRibbonMenu)_activeElement;
                XRibbonElement.SetHotWithoutEvents(menu._dropPart, false);
                if (menu.IsInGalleryLayout)
                {
                    ((Element)menu._innerButton).IsHot = false;
                }
            }
            else if (_activeElement is XRibbonGallery)
            {
                XRibbonGallery gallery = (XRibbonGallery)_activeElement;
                XRibbonElement.SetHotWithoutEvents(gallery._dropPart, false);
                if (gallery.IsInGalleryLayout)
                {
                    ((Element)gallery._innerButton).IsHot = false;
                }
            }
        }

        _activeElement = null;
    }

    /// <summary>
    /// The list must not be empty, and the callers check this. Host.Ticks gets the current UTC tick
    /// count after each keyboard move.
    /// </summary>
    private void FirstCurrent()
    {
        CurrentElement = NavigableElements[0];
        Host.Ticks = DateTime.UtcNow.Ticks;
    }

    private void LastCurrent()
    {
        CurrentElement = NavigableElements[NavigableElements.Count - 1];
        Host.Ticks = DateTime.UtcNow.Ticks;
    }

    private void NextCurrent()
    {
        // Moves forward and wraps. For example, with three items and the current one at index 2, i
        // = 3 is not below 3, so the first item is chosen. With no current element, or one not in
        // the list (IndexOf gives -1, so i = 0), the first item is chosen too.
        int index = 0;

        if (_activeElement != null)
        {
            int i = NavigableElements.IndexOf(_activeElement) + 1;
            if (i < NavigableElements.Count)
            {
                index = i;
            }
        }

        CurrentElement = NavigableElements[index];
        Host.Ticks = DateTime.UtcNow.Ticks;
    }

    private void PrevCurrent()
    {
        // Moves back and wraps. With the current item at index 0, i = -1 picks the last item. With
        // no current element, or one not in the list (i = -2), the last item is chosen as well.
        int index = NavigableElements.Count - 1;

        if (_activeElement != null)
        {
            int i = NavigableElements.IndexOf(_activeElement) - 1;
            if (i >= 0)
            {
                index = i;
            }
        }

        CurrentElement = NavigableElements[index];
        Host.Ticks = DateTime.UtcNow.Ticks;
    }

    private bool IsHostInvolved()
    {
        // True while the current element is a combo box whose list is dropped down; the key
        // handlers then leave most keys to that list.
        RibbonComboBoxElement picture = _activeElement as RibbonComboBoxElement;
        return (picture != null && picture.IsDroppedDown);
    }

    private bool IsCurrentInvolved()
    {
        RibbonComboBoxElement picture = _activeElement as RibbonComboBoxElement;
        // True while the current element is an editable combo box whose text box has focus, so
        // that editing keys stay in the text box.
        return (picture != null && picture.IsEditable && picture.EditTextBox.Focused);
    }

    #endregion
}
