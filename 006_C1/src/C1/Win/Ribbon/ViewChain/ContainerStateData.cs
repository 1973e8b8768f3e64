using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.Ribbon;

/// <summary>
/// Base of the ribbon's popup windows (menus, galleries, collapsed groups, combo lists, calendars):
/// a borderless window showing a view of its owner drop-down's pane, placed by the derived class
/// (<see cref="PositionDropDown"/>, else measured and placed by <see cref="LayoutDropDown"/>).
/// Open popups stack; <see cref="Current"/> is the top one.
/// </summary>
internal class ContainerStateData : Form
{
    private static readonly List<ContainerStateData> _stack = new List<ContainerStateData>();

    protected XRibbonDropDownBase _menuItem;
    protected XView _pack;

    // behaviour flags the derived popups set
    protected bool _autoclose, _auto_focus, _above_aligned, _disable_key_handling;
    protected bool _ignore_owner_move, _ignore_owner_click, _ignore_owner_deactivate;
    protected bool _it_MouseResizeColumns, _it_MouseResizeRows, _it_KeyResizeColumns, _it_KeyResizeRows, _it_CanSelectAll;

    public ContainerStateData(XRibbonDropDownBase owner)
    {
        _menuItem = owner;
        FormBorderStyle = FormBorderStyle.None;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.Manual;
        KeyPreview = true;
    }

    /// <summary>The top open popup, or null.</summary>
    internal static ContainerStateData Current
    {
        get { return _stack.Count > 0 ? _stack[_stack.Count - 1] : null; }
    }

    /// <summary>True while the top popup is the active window.</summary>
    internal static bool IsActive
    {
        get { ContainerStateData c = Current; return c != null && c.Visible && Form.ActiveForm == c; }
    }

    internal XRibbonDropDownBase OwnerElement { get { return _menuItem; } }
    internal XView HostControl { get { return _pack; } }

    internal bool IsVertical { get; set; }
    internal bool SensesScrolling { get; set; }
    internal bool WantsKeyDown { get; set; }
    internal bool WantsKeyPress { get; set; }
    internal bool FormOwnerActivate { get; set; }
    internal bool PreferDropUp { get; set; }
    internal bool SuppressHotTracking { get; set; }
    internal bool IsResizing { get; set; }
    internal bool IsClosing { get; private set; }
    /// <summary>True while the popup opens or closes, when the focus moves that it causes are to be ignored.</summary>
    internal bool IsNotifying { get; private set; }

    protected virtual Image DropDownImage { get { return null; } }
    internal virtual AccessibleRole Role { get { return AccessibleRole.MenuPopup; } }
    internal virtual XView CreateView() { return new ScrollableView(); }
    protected virtual Control PopupControl() { return _pack; }
    protected virtual void AttachHandlers() { }
    protected virtual void DetachHandlers() { }
    protected virtual void ConfigureTooltipPosition(C1.Win.C1SuperTooltip.PopupEventArgs e) { }

    /// <summary>Places the popup itself and returns true, or prepares the pane and returns false.</summary>
    protected virtual bool PositionDropDown(ref int x, ref int y, ref int width, ref int height, Rectangle ownerBounds)
    {
        return false;
    }

    /// <summary>Places the popup of the measured size: below the owner, or above when it doesn't fit.</summary>
    protected virtual void LayoutDropDown(ref int x, ref int y, ref int width, ref int height, Rectangle ownerBounds)
    {
        Rectangle wa = Screen.FromRectangle(ownerBounds).WorkingArea;
        x = Math.Max(wa.Left, Math.Min(ownerBounds.Left, wa.Right - width));
        y = PreferDropUp || ownerBounds.Bottom + height > wa.Bottom ? ownerBounds.Top - height : ownerBounds.Bottom;
        if (y < wa.Top)
            y = wa.Top;
    }

    internal int GetScale(int value)
    {
        return _pack != null ? (int)Math.Round(value * _pack.DeviceDpi / 96f) : value;
    }

    /// <summary>The popup this one was opened from, or null for a top-level drop-down.</summary>
    internal ContainerStateData GetParentPopup()
    {
        int i = _stack.IndexOf(this);
        return i > 0 ? _stack[i - 1] : null;
    }

    /// <summary>Lays the view out at its element's natural size.</summary>
    protected void OnLayout()
    {
        if (_pack != null)
            _pack.PerformElementLayout();
    }

    /// <summary>Opens the popup for the owner whose screen bounds are given.</summary>
    internal void ShowPopup(Rectangle ownerBounds)
    {
        if (_pack == null)
        {
            _pack = CreateView();
            _pack.Element = _menuItem.DropDownPane;
            // The view fills the popup, and the popup follows the view when its content sizes it.
            _pack.SizeChanged += (s, e) => ClientSize = _pack.Size;
            Controls.Add(_pack);
            AttachHandlers();
        }
        int x = ownerBounds.Left, y = ownerBounds.Bottom, w = 0, h = 0;
        if (!PositionDropDown(ref x, ref y, ref w, ref h, ownerBounds))
        {
            OnLayout();
            Size s = _pack.Element.Size;
            w = s.Width;
            h = s.Height;
            LayoutDropDown(ref x, ref y, ref w, ref h, ownerBounds);
        }
        IsNotifying = true;
        SetBounds(x, y, w, h);
        _stack.Remove(this);
        _stack.Add(this);
        Show();
        if (_auto_focus)
            _pack.Focus();
        IsNotifying = false;
    }

    /// <summary>Closes this popup and every popup opened from it.</summary>
    internal void CloseDropDown()
    {
        while (Current != null && _stack.Contains(this))
            Current.Close();
    }

    /// <summary>Hides the popup without disposing it, so it can drop down again.</summary>
    internal void Collapse()
    {
        Hide();
        _stack.Remove(this);
    }

    /// <summary>Gives the top of the stack to the next popup (the one opened from this).</summary>
    internal void MoveToNextPopup()
    {
        int i = _stack.IndexOf(this);
        if (i >= 0 && i + 1 < _stack.Count)
            _stack[i + 1].Activate();
    }

    /// <summary>Re-lays the view out after its pane changed or the popup was resized.</summary>
    internal void UpdateContent()
    {
        OnLayout();
        Invalidate(true);
    }

    /// <summary>Closes this popup (back one level), or with <paramref name="all"/> the whole stack.</summary>
    internal void ClosePopup(bool all)
    {
        if (all && _stack.Count > 0)
            _stack[0].Close();
        else
            Close();
    }

    protected override void OnResize(EventArgs e)
    {
        base.OnResize(e);
        if (_pack != null)
            _pack.Size = ClientSize;
    }

    protected override bool ShowWithoutActivation { get { return !_auto_focus; } }

    protected override void OnDeactivate(EventArgs e)
    {
        base.OnDeactivate(e);
        if (_autoclose && !_ignore_owner_deactivate && !IsClosing && !_stack.Exists(p => p != this && p.ContainsFocus))
            CloseDropDown();
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);
        if (!e.Handled && e.KeyCode == Keys.Escape)
        {
            e.Handled = true;
            Close();
        }
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        IsClosing = IsNotifying = true;
        base.OnFormClosing(e);
    }

    protected override void OnFormClosed(FormClosedEventArgs e)
    {
        int i = _stack.IndexOf(this);
        // the popups opened from this one close with it
        while (i >= 0 && _stack.Count > i + 1)
            _stack[_stack.Count - 1].Close();
        _stack.Remove(this);
        if (_pack != null)
            DetachHandlers();
        base.OnFormClosed(e);
    }

    /// <summary>The view a popup shows its pane in; it scrolls when the pane is larger.</summary>
    internal class ScrollableView : XView
    {
        /// <summary>Amount one arrow key or wheel step scrolls.</summary>
        internal Size SmallChange { get; set; }

        /// <summary>The popup window holding this view.</summary>
        internal Control OwnerControl { get { return Parent; } }

        protected virtual void InitializeList() { }
    }
}
