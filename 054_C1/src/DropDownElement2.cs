/*
 * Abstract element that opens a popup list: subclasses supply the content and the popup, and a
 * DropDownMouseHandler acts as its clickable layout element. Opening goes through the
 * IsDropDownOpen setter, which creates the popup when it is first needed, copies tooltip settings
 * to it, gives each content item this popup as its HostPopup, sets the handler pressed or hot, and
 * shows the popup. ResumeTooltips reverses that work on closing, restores the tooltip state saved
 * by SuspendTooltips, raises DropDownClosed and records the close time. ToggleDropDown uses that
 * time to avoid reopening at once from the keyboard.
 */
using System;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.BrataRel;
using C1.Win.C1SuperTooltip;

internal abstract class DropDownElement2 : XInputElement
{
    /// <summary>
    /// 2,000,000 ticks of 100 ns each is 0.2 s, the minimum gap after a close before a non-pointer
    /// toggle may reopen.
    /// </summary>
    private const long ReopenDelayTicks = 2000000L;

    private DropDownMouseHandler mouseHandler;
    private DropDownElementBase content;
    private PopupForm popup;
    private long lastCloseTicks;
    private bool isOpening;
    private bool isHoldingOpen;
    private bool savedTooltipActive;
    private bool isPopupSuppressed;

    internal abstract DropDownElementBase CreateContent();
    internal abstract PopupForm CreatePopup();

    internal DropDownElement2(InputDropDown dropDown) : base(dropDown)
    {
    }

    /// <summary>
    /// Runs from the base constructor, so the handler and content exist before any subclass
    /// constructor body runs; the handler is built first, from the already stored InputComponent.
    /// </summary>
    protected override void Initialize()
    {
        base.Initialize();
        this.mouseHandler = this.CreateMouseHandler();
        this.content = this.CreateContent();
    }

    /// <summary>
    /// Closes and disposes the popup, then releases the content and drops the reference to it.
    /// </summary>
    internal override void ReleasePopup()
    {
        this.ClosePopup();
        if (this.content != null)
        {
            this.content.ReleaseResources();
            this.content = null;
        }
    }

    internal virtual DropDownMouseHandler CreateMouseHandler()
    {
        return new DropDownMouseHandler(this);
    }

    internal DropDownMouseHandler MouseHandler
    {
        get { return this.mouseHandler; }
    }

    internal DropDownElementBase Content
    {
        get { return this.content; }
    }

    internal PopupForm Popup
    {
        get { return this.popup; }
    }

    internal bool IsHoldingOpen
    {
        get { return this.isHoldingOpen; }
        set { this.isHoldingOpen = value; }
    }

    protected virtual void ResetOpenState()
    {
    }

    internal bool IsOpening
    {
        get { return this.isOpening; }
    }

    internal bool IsPopupSuppressed
    {
        get { return this.isPopupSuppressed; }
        set { this.isPopupSuppressed = value; }
    }

    internal bool IsDropDownOpen
    {
        get { return this.popup != null && this.popup.Visible; }
        set
        {
            // Opening needs a visible XView host, and the popup is created on first use. Nothing
            // opens if creation returns null or the popup is disposed. Here IsHighlighted is the
            // member redeclared below, true when the content has no elements, so an empty list
            // raises the opening event but is never shown. The keyboard path marks the handler
            // pressed and the pointer path marks it hot.
            if (value != this.IsDropDownOpen)
            {
                if (value)
                {
                    XView view = base.HostControl as XView;
                    if (view == null || !view.Visible)
                    {
                        return;
                    }
                    if (view.ShowToolTips)
                    {
                        view.HideToolTip();
                    }
                    if (this.popup == null)
                    {
                        this.popup = this.CreatePopup();
                        if (this.popup == null)
                        {
                            return;
                        }
                    }
                    if (this.popup.IsDisposed)
                    {
                        return;
                    }
                    this.isOpening = true;
                    this.OnPopupOpening();
                    if (!this.IsHighlighted)
                    {
                        this.CopyToolTipSettings();
                        this.AttachPopupToItems();
                        if (!base.IsPointerDriven)
                        {
                            ((Element)this.mouseHandler).IsPressed = true;
                        }
                        else
                        {
                            ((Element)this.mouseHandler).IsHot = true;
                        }
                        this.popup.SyncWithInputPanel();
                        this.popup.ShowPopup();
                    }
                    this.isOpening = false;
                    return;
                }
                // Closing only dismisses a popup that is not already closing.
                if (this.popup != null && !this.popup.IsClosing)
                {
                    this.popup.DismissCurrent();
                }
            }
        }
    }

    /// <summary>
    /// An open drop-down always closes. A closed one opens at once from the pointer. From the
    /// keyboard it opens only if more than 0.2 s have passed since the last close and the element
    /// takes focus. For example, a toggle 0.1 s after closing (1,000,000 ticks) leaves it closed.
    /// </summary>
    internal virtual void ToggleDropDown()
    {
        if (this.IsDropDownOpen)
        {
            this.IsDropDownOpen = false;
            return;
        }
        if (base.IsPointerDriven)
        {
            this.IsDropDownOpen = true;
            return;
        }
        if (DateTime.UtcNow.Ticks - this.lastCloseTicks > ReopenDelayTicks && this.TryFocus(false))
        {
            this.IsDropDownOpen = true;
        }
    }

    internal void ClosePopup()
    {
        // The field is cleared before Close and Dispose, so IsDropDownOpen already reads false
        // during them and the next open builds a new popup.
        PopupForm oldPopup = this.popup;
        if (oldPopup != null)
        {
            this.popup = null;
            oldPopup.Close();
            oldPopup.Dispose();
        }
    }

    internal override int ElementHeight
    {
        // -1 means the handler sizes itself automatically; any other value is the handler's fixed
        // size, matching what ApplyComponentSize writes.
        get
        {
            if (!((Element)MouseHandler).AutoHeight)
            {
                return ((Element)MouseHandler).Height;
            }
            return -1;
        }
        set { ((Element)MouseHandler).Height = value; }
    }

    internal override int ElementWidth
    {
        get
        {
            if (!((Element)MouseHandler).AutoWidth)
            {
                return ((Element)MouseHandler).Width;
            }
            return -1;
        }
        set { ((Element)MouseHandler).Width = value; }
    }

    internal override Element LayoutElement
    {
        get { return MouseHandler; }
    }

    internal new virtual bool IsHighlighted
    {
        get { return this.content.GetElements().Count == 0; }
    }

    internal new virtual bool IsHoverPending
    {
        get { return false; }
    }

    internal virtual Control GetPopupOwnerControl()
    {
        return null;
    }

    internal virtual void OnPopupOpening()
    {
        this.DropDown.RaiseDropDownOpening();
    }

    /// <summary>
    /// SuspendTooltips must run before ResumeTooltips, which restores the Active value saved here;
    /// otherwise the view's tooltip is left inactive.
    /// </summary>
    internal virtual void SuspendTooltips()
    {
        XView view = base.HostControl as XView;
        if (view != null && view.ShowToolTips)
        {
            this.savedTooltipActive = view.EffectiveTooltip.Active;
            view.EffectiveTooltip.Active = false;
        }
        ComboPopupController.RecordActivity();
    }

    internal virtual void ResumeTooltips()
    {
        this.DetachPopupFromItems();
        XView view = base.HostControl as XView;
        if (view != null && view.ShowToolTips)
        {
            view.EffectiveTooltip.Active = this.savedTooltipActive;
        }
        ComboPopupController.RecordActivity();
        // Undoes the state set when the popup opened: pressed for keyboard use, or hot for pointer
        // use unless IsHoldingOpen keeps it hot.
        if (!base.IsPointerDriven)
        {
            ((Element)this.mouseHandler).IsPressed = false;
        }
        else if (!this.isHoldingOpen)
        {
            ((Element)this.mouseHandler).IsHot = false;
        }
        this.DropDown.RaiseDropDownClosed();
        this.lastCloseTicks = DateTime.UtcNow.Ticks;
    }

    internal virtual void OnElementActivated(Element element)
    {
    }

    internal virtual void OnPopupClosed()
    {
    }

    private InputDropDown DropDown
    {
        get { return (InputDropDown)InputComponent; }
    }

    private void CopyToolTipSettings()
    {
        XView view = base.HostControl as XView;
        XView popupView = this.popup.ContentView;
        // With tooltips on in the host view, the popup's tooltip takes the host's timing, look and
        // images, and always has ShowAlways set; otherwise tooltips are turned off in the popup.
        if (view != null && view.ShowToolTips)
        {
            popupView.ShowToolTips = true;
            C1SuperTooltipBase source = view.EffectiveTooltip;
            C1SuperTooltipBase target = popupView.EffectiveTooltip;
            target.ShowAlways = true;
            target.Active = source.Active;
            target.AutomaticDelay = source.AutomaticDelay;
            target.AutoPopDelay = source.AutoPopDelay;
            target.InitialDelay = source.InitialDelay;
            target.ReshowDelay = source.ReshowDelay;
            target.BackColor = source.BackColor;
            target.BackgroundGradient = source.BackgroundGradient;
            target.BackgroundImage = source.BackgroundImage;
            target.BackgroundImageLayout = source.BackgroundImageLayout;
            target.Border = source.Border;
            target.BorderColor = source.BorderColor;
            target.Font = source.Font;
            target.ForeColor = source.ForeColor;
            target.IsBalloon = source.IsBalloon;
            target.MaximumWidth = source.MaximumWidth;
            target.RoundedCorners = source.RoundedCorners;
            target.Shadow = source.Shadow;
            target.StripAmpersands = source.StripAmpersands;
            target.UseFading = source.UseFading;
            target.Opacity = source.Opacity;
            target.Images.Clear();
            for (int i = 0; i < source.Images.Count; i++)
            {
                target.Images.Add(source.Images[i]);
            }
            return;
        }
        popupView.ShowToolTips = false;
    }

    private void AttachPopupToItems()
    {
        // Every content element must be an XInputElement. Giving each one this popup lets the
        // shared hover timer track it and stops TryFocus on it.
        ElementList elements = this.content.GetElements();
        for (int i = 0; i < elements.Count; i++)
        {
            ((XInputElement)elements[i]).HostPopup = this.popup;
        }
    }

    private void DetachPopupFromItems()
    {
        ElementList elements = this.content.GetElements();
        for (int i = 0; i < elements.Count; i++)
        {
            ((XInputElement)elements[i]).HostPopup = null;
        }
    }
}
