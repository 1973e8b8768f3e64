/*
 * Drop-down popups for three ribbon elements: a combo box list, a gallery and a date picker menu.
 * Each class overrides PositionDropDown and/or LayoutDropDown, which fill in left, top, width and
 * height in screen pixels, add a border, and keep the result inside the working area of the screen
 * that holds the anchor rectangle. DropDownPanel sizes the list from the combo box's heights,
 * chooses whether it opens below, above or beside the anchor, and switches the vertical scroll bar
 * on or off. It also makes the hot button the combo box's DroppedButton and exposes the items to
 * UI Automation. PopupPositioner centres a gallery on its owner control or places it at a stored
 * point, and RibbonMenuPanel aligns a date picker popup to its anchor and closes it on F4 or
 * Alt+Up.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Automation.Provider;

using C1.Framework;
using C1.Win.Ribbon;
using C1.Win.Accessibility;
using C1.Win.Accessibility.Items;

internal class DropDownPanel : ContainerStateData
{
    private RibbonComboBoxElement _comboBox;
    private DropDownLayout _layout;

    public DropDownPanel(RibbonComboBoxElement v) : base(v)
    {
        _comboBox = v;
        // The cast throws InvalidCastException if the element's DropDownPane is not a
        // DropDownLayout.
        _layout = (DropDownLayout)v.DropDownPane;
        // Mouse resizing is always on, while keyboard resizing and select-all are only turned on
        // for a non-editable combo box.
        _it_MouseResizeColumns = true;
        _it_MouseResizeRows = true;

        if (!v.IsEditable)
        {
            _it_KeyResizeColumns = true;
            _it_KeyResizeRows = true;
            _it_CanSelectAll = true;
        }
    }

    protected override Image DropDownImage
    {
        get
        {
            RibbonControl rc = OwnerElement.RibbonItem.RibbonControl;
            return base.DropDownImage;
        }
    }

    protected override bool PositionDropDown(ref int left, ref int top, ref int width, ref int height, Rectangle screenBounds)
    {
        // Resets the scroll panel before LayoutDropDown runs: vertical scroll bars, scrolled to
        // the top, and -1 for both the content width and the panel width.
        ScrollBarPanel svp = _layout.ScrollPanel;
        svp.ScrollBars = ScrollBars.Vertical;
        svp.ScrollablePanel.ScrollPosition = new Point(0, 0);
        svp.ContentElement.Width = -1;
        svp.Width = -1;

        return false;
    }

    protected override void LayoutDropDown(ref int left, ref int top, ref int width, ref int height, Rectangle screenBounds)
    {
        ScrollBarPanel svp = _layout.ScrollPanel;
        int listHeight = _comboBox.GetDropDownHeight();
        svp.Height = listHeight;

        // headers counts the fixed rows above and below the list: the separator and extra items
        // panel only when that panel has children, plus the grip when the combo box is resizable.
        int headers = 0;
        if (_layout.ExtraItemsPanel.HasChildren)
        {
            headers = _layout.ItemsSeparator.Height
                + _layout.ExtraItemsPanel.Height;
        }
        if (_comboBox.IsResizable)
            headers += _layout.GripPanel.Height;

        int bestH = _comboBox.GetItemsHeight();
        // With headers 20, bestH 200 and a scale of 1, the user can resize between 60 (20 +
        // min(200, 40)) and 220 (20 + 200).
        _layout.MinHeight = headers + Math.Min(bestH, GetScale(40));
        _layout.MaxHeight = headers + bestH;

        height = headers + listHeight;

        int w = _layout.Width;
        svp.ContentElement.Width = w;
        width = w;

        // Account the border.
        int border = GetScale(4);
        width += border;
        height += border;

        // Ensure the bounds within the screen working area.
        Rectangle r = screenBounds;
        Rectangle wa = Screen.FromRectangle(r).WorkingArea;
        bool reverse = false;
        bool rtl = _comboBox.IsRightToLeft;
        // In a menu the list opens beside its item, level with r.Top. If it would run past the
        // bottom it is shifted up; if even that goes above wa.Top it is pinned there and both
        // height and svp.Height shrink to fit. Example: wa 0–800, r.Top 700, height 300 gives top
        // 500 and reverse set.
        if (_comboBox.IsInMenuContext)
        {
            // Turn to top
            top = r.Top;
            if ((top + height) > wa.Bottom)
            {
                top = wa.Bottom - height;
                if (top >= wa.Top)
                {
                    reverse = true;
                }
                else
                {
                    top = wa.Top;
                    height = wa.Bottom - top;
                    svp.Height = height - headers - border;
                }
            }
        }
        else if (PreferDropUp)
        {
            // Drop-up is clamped to wa.Top without shrinking, so the bottom may cover the anchor.
            top = r.Top - height;
            reverse = true;
            if (top < wa.Top)
            {
                top = wa.Top;
            }
        }
        else
        {
            // Turn to bottom
            top = r.Bottom;
            if ((top + height) > wa.Bottom)
            {
                top = r.Top - height;
                if (top >= wa.Top)
                {
                    reverse = true;
                }
                else
                {
                    top = r.Bottom;
                    height = wa.Bottom - top;
                    svp.Height = height - headers - border;
                }
            }
        }

        // Adjust scroll bars
        if ((height - headers - border) < bestH || _comboBox.IsResizable)
        {
            svp.ForceScrollBars = true;
            // Adjust the width by the added vertical scroll bar.
            w += svp.ScrollBarVertical.Width;
            svp.Width = w;
            width = w + border;
        }
        else
        {
            svp.ForceScrollBars = false;
            svp.ScrollBars = ScrollBars.None;
        }

        if (_comboBox.IsInMenuContext)
        {
            // Adjust horizontal position
            int border1 = GetScale(1);
            if (!rtl)
            {
                left = r.Right + border1;
                if ((left + width) > wa.Right)
                {
                    left = r.Left - width - border1;
                }
            }
            else
            {
                left = r.Left - width - border1;
                if (left < wa.Left)
                {
                    left = r.Right + border1;
                }
            }
        }
        else
        {
            // Adjust the width
            if (width < r.Width)
            {
                width = r.Width;
                w = width - border;
                svp.Width = w;

                if (svp.ForceScrollBars)
                {
                    // Exclude the length of the vertical scroll bar.
                    w -= svp.ScrollBarVertical.Width;
                }

                svp.ContentElement.Width = w;
            }

            // Adjust horizontal position
            switch (_comboBox.Alignment)
            {
                case DropDownAlignment.Default:
                case DropDownAlignment.Left: left = !rtl ? r.X : r.Right - width; break;
                case DropDownAlignment.Center: left = r.X + (r.Width - width) / 2; break;
                case DropDownAlignment.Right: left = !rtl ? r.Right - width : r.X; break;
            }
            if ((left + width) > wa.Right)
            {
                left = wa.Right - width;
            }
        }

        // This check comes after the right-edge check, so a popup wider than the working area ends
        // up aligned to wa.Left.
        if (left < wa.Left) { left = wa.Left; }

        // Set up direction.
        _layout.DropUp = reverse;
    }

    protected override void AttachHandlers()
    {
        // Each visible button reports hover changes so the hot one becomes DroppedButton.
        foreach (XRibbonButton li in _comboBox.VisibleButtons)
        {
            li.HotStateChanged += OnButtonHotStateChanged;
        }

        if (!_comboBox.IsInDesignMode() && _comboBox.IsEditable)
        {
            // Focus the edit box to work the shortcut keys.
            TextBox a = _comboBox.EditTextBox;
            if (!a.Focused)
            {
                a.Focus();
            }
        }

        base.AttachHandlers();
        // IsShown is set only after the base attaches its handlers.
        _layout.IsShown = true;
    }

    protected override void DetachHandlers()
    {
        // DroppedButton is cleared before unsubscribing, so a closed popup leaves no hot item
        // behind.
        _comboBox.DroppedButton = null;
        foreach (XRibbonButton a in _comboBox.VisibleButtons)
        {
            a.HotStateChanged -= OnButtonHotStateChanged;
        }

        base.DetachHandlers();
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);

        // Keys go to the combo box only if the base left them unhandled, the popup is not closing,
        // and there is no edit box to receive them.
        if (!e.Handled && !IsClosing && !_comboBox.IsEditable)
        {
            _comboBox.HandleKeyDown(e);
        }
    }

    protected override void OnKeyPress(KeyPressEventArgs e)
    {
        base.OnKeyPress(e);

        if (!e.Handled && !IsClosing && !_comboBox.IsEditable)
        {
            _comboBox.HandleKeyPress(e);
        }
    }

    internal override XView CreateView()
    {
        return new ComboBoxListView();
    }

    /// <summary>
    /// Hot tracking only ever sets DroppedButton; a button losing its hot state does not clear it.
    /// </summary>
    private void OnButtonHotStateChanged(object sender, EventArgs e)
    {
        if (!SuppressHotTracking)
        {
            XRibbonButton i = (XRibbonButton)sender;
            if (i.IsHot)
            {
                _comboBox.DroppedButton = i;
            }
        }
    }

    /// <summary>
    /// Scrollable list view that gives UI Automation a single-selection list of the combo box's
    /// items.
    /// </summary>
    private class ComboBoxListView : ContainerStateData.ScrollableView,
        ISupportUiaContainer, ISelectionProvider
    {
        RibbonComboBox dropDown
        {
            get { return (RibbonComboBox)((XRibbonDropDownPane)Element).OwnerItem; }
        }

        protected override void InitializeList()
        {
            // The view itself is passed several times, so it serves as both the item container and
            // the selection provider for the UiaList.
            _accessibleItems = new UiaList((UiaItemContainer)this.dropDown.AccessibleItem, this.OwnerControl as Control, this.OwnerControl as ISupportUia, this, this, null, this);
            _accessibleItems.Initialize();
        }

        /// <summary>
        /// A new list is built on each call. Only RibbonButton items get a UiaListItem and other
        /// items are skipped, so a combo box without buttons yields an empty list.
        /// </summary>
        IEnumerable<UiaItem> ISupportUiaContainer.InnerItems
        {
            get
            {
                var items = new List<UiaItem>();
                foreach (RibbonItem o in this.dropDown.Items)
                {
                    RibbonButton obj = o as RibbonButton;
                    if (obj != null)
                    {
                        UiaListItem item = new UiaListItem(
                            _accessibleItems,
                            o.XRibbonElement,
                            obj, obj, null, null, null);
                        items.Add(item);
                    }
                }
                return items;
            }
        }

        bool ISelectionProvider.CanSelectMultiple { get { return false; } }
        bool ISelectionProvider.IsSelectionRequired { get { return false; } }

        IRawElementProviderSimple[] ISelectionProvider.GetSelection()
        {
            // Single selection; reports the owner's selected item whenever the view has an
            // element and an item is selected.
            return (this.Element != null && this.dropDown.SelectedItem != null) ? new UiaItem[] { this.dropDown.SelectedItem.AccessibleItem } : null;
        }
    }
}

/// <summary>
/// Positions a GalleryDropDown popup at its exact measured size, either centred on the owner
/// control or at the gallery's stored position.
/// </summary>
internal class PopupPositioner : RibbonDropDownNavigator
{
    public PopupPositioner(GalleryDropDown v) : base(v)
    {
    }

    protected override bool PositionDropDown(ref int left, ref int top, ref int width, ref int height, Rectangle screenBounds)
    {
        GalleryDropDown gallery = (GalleryDropDown)OwnerElement;
        ScrollablePanel svp = Host.ScrollArea;
        // Widths of -1 are set and Layout is run with a Graphics from the host control, which the
        // using block disposes, so the scroll area measures its own size.
        svp.Width = -1;
        svp.Height = -1;

        using (Graphics g = HostControl.CreateGraphics())
        {
            svp.Layout(g);
        }

        width = svp.Width;
        height = svp.Height;

        Host.ContentPanel.Size = new Size(width, height);
        // Min and max height are both the measured height, so the popup cannot change height.
        Host.MinHeight = height;
        Host.MaxHeight = height;

        // Account the border.
        width += 4;
        height += 4;

        left = gallery.position.X;
        top = gallery.position.Y;
        Control owner = gallery.Owner;
        // A visible owner takes priority over the stored position. The popup is centred on the
        // part of the owner's client area inside the working area of the screen under the owner's
        // centre. Example: r (0,0,1000,600) with a 404×204 popup gives left 298 and top 198.
        if (owner != null && owner.Visible)
        {
            Rectangle r = owner.RectangleToScreen(owner.ClientRectangle);

            int nX = r.Width / 2 + r.X;
            left = nX;

            int nY = r.Height / 2 + r.Y;
            top = nY;

            Rectangle wa = Screen.FromPoint(new Point(nX, nY)).WorkingArea;
            r.Intersect(wa);

            left = (r.Width - width) / 2 + r.X;
            if ((left + width) > wa.Right)
                left = wa.Right - width;
            if (left < wa.Left)
                left = wa.Left;

            top = (r.Height - height) / 2 + r.Y;
            if ((top + height) > wa.Bottom)
                top = wa.Bottom - height;
            if (top < wa.Top)
                top = wa.Top;
        }
        else
        {
            Rectangle wa = Screen.FromPoint(new Point(left, top)).WorkingArea;

            // LTR opens to the right of the point, flips left if it overflows, and right-aligns to
            // the working area if the flip also passes wa.Left.
            if (!gallery.RightToLeftLayout)
            {
                if ((left + width) > wa.Right)
                {
                    left = left - width;
                    if (left < wa.Left)
                        left = wa.Right - width;
                }
            }
            else
            {
                // RTL opens to the left and returns to the original point only if a popup starting
                // there still fits before wa.Right.
                left = left - width;
                if (left < wa.Left)
                    if (left + width + width <= wa.Right)
                        left = left + width;
            }

            if (left < wa.Left)
                left = wa.Left;

            // Overflowing the bottom flips above the point; if that passes wa.Top, the bottom is
            // aligned to wa.Bottom instead.
            if ((top + height) > wa.Bottom)
            {
                top = top - height;
                if (top < wa.Top)
                    top = wa.Bottom - height;
            }
        }

        // Returns true, while DropDownPanel.PositionDropDown returns false.
        return true;
    }

    protected override Control PopupControl()
    {
        return ((GalleryDropDown)OwnerElement).GetContent();
    }
}

/// <summary>
/// Popup state for a DatePickerElement, with mouse and keyboard resizing and select-all all
/// enabled.
/// </summary>
internal class RibbonMenuPanel : ContainerStateData
{
    public RibbonMenuPanel(DatePickerElement v) : base(v)
    {
        _it_MouseResizeColumns = true;
        _it_MouseResizeRows = true;
        _it_KeyResizeColumns = true;
        _it_KeyResizeRows = true;
        _it_CanSelectAll = true;
    }

    internal override XView CreateView()
    {
        return new MenuView();
    }

    protected override Image DropDownImage
    {
        get
        {
            RibbonControl rc = OwnerElement.RibbonItem.RibbonControl;
            return base.DropDownImage;
        }
    }

    internal override AccessibleRole Role
    {
        get { return AccessibleRole.Window; }
    }

    protected override void LayoutDropDown(ref int left, ref int top, ref int width, ref int height, Rectangle screenBounds)
    {
        // Account the border.
        width += GetScale(4);
        height += GetScale(4);

        Rectangle r = screenBounds;
        Rectangle wa = Screen.FromRectangle(r).WorkingArea;
        bool rtl = OwnerElement.IsRightToLeft;

        // Adjust horizontal position
        switch (OwnerElement.Alignment)
        {
            case DropDownAlignment.Default:
                // Default alignment centres a popup at least as wide as the anchor by shifting it
                // left half the excess (>> 1). Example: r.X 100, r.Width 120, width 200 gives left
                // 60. A narrower popup is right-aligned in LTR and left-aligned in RTL.
                if (width >= r.Width)
                    left = r.X - ((width - r.Width) >> 1);
                else if (!rtl)
                    left = r.Right - width;
                else
                    left = r.X;
                break;
            case DropDownAlignment.Left: left = !rtl ? r.X : r.Right - width; break;
            case DropDownAlignment.Center: left = r.X + (r.Width - width) / 2; break;
            case DropDownAlignment.Right: left = !rtl ? r.Right - width : r.X; break;
        }
        if ((left + width) > wa.Right)
            left = wa.Right - width;
        if (left < wa.Left)
            left = wa.Left;

        // Unlike the combo box, height never shrinks: if neither below nor above fits, the bottom
        // is aligned to wa.Bottom.
        if (PreferDropUp)
        {
            top = r.Top - height;
            if (top < wa.Top)
                top = wa.Top;
        }
        else
        {
            top = r.Bottom;
            if ((top + height) > wa.Bottom)
            {
                top = r.Top - height;
                if (top < wa.Top)
                    top = wa.Bottom - height;
            }
        }
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);
        if (!e.Handled && !IsClosing)
        {
            // KeyData == F4 matches F4 with no modifiers, and Alt+Up needs Alt alone; either one
            // closes the popup and marks the key handled.
            if (e.KeyData == Keys.F4 || (e.Modifiers == Keys.Alt && e.KeyCode == Keys.Up))
            {
                e.Handled = true;
                CloseDropDown();
            }
        }
    }

    private class MenuView : ContainerStateData.ScrollableView
    {
        public MenuView()
        {
            // SmallChange is zero on both axes.
            SmallChange = new Size(0, 0);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // After the base processes the press, capture is released whenever the captured
            // element is a CalendarPanel.DayCell2.
            if (CapturedElement is CalendarPanel.DayCell2)
                CapturedElement = null;
        }
    }
}
