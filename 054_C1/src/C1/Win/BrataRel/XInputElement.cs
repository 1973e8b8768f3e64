/*
 * Base element for every input item placed on a BrataRel panel. It links the element to its
 * InputComponent and reads zoom, styles, image list and focus state from the component's panel. It
 * packs many boolean states into two BitVector32 fields. Its static constructor starts one shared
 * timer: each tick checks the element under the pointer inside a popup and, after a short delay,
 * opens a menu item's drop-down or closes popups stacked above it. Focus, validation, hit testing,
 * size and mouse forwarding all pass through the panel, so most members return early or do nothing
 * when the component has no panel.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.BrataRel
{
    /// <summary>
    /// The XInputElement class is the base class for all elements in BrataRel.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class XInputElement : StackPanel, IToolTipElement
    {
        private const int ElementFlag = 256;
        /// <summary>
        /// 3,200,000 ticks of 100 ns each is 0.32 s, the time the pointer must stay on one popup
        /// element before the hover timer acts.
        /// </summary>
        private const long HoverDelayTicks = 3200000L;

        private InputComponent component;
        private PopupForm hostPopup;
        private object userData;
        /// <summary>
        /// Each state property uses a different single-bit mask as the BitVector32 indexer, so the
        /// flags never overlap and all start false; extraStates holds the flags that did not fit in
        /// states.
        /// </summary>
        private BitVector32 states;
        private BitVector32 extraStates;

        /// <summary>
        /// These three statics are shared by every element: one timer, the one element currently
        /// hovered inside a popup, and the tick count when that element became hovered.
        /// </summary>
        private static Timer hoverTimer;
        private static XInputElement hoverElement;
        private static long hoverStartTicks;

        private string defaultToolTipText = string.Empty;
        private string customToolTipText = string.Empty;
        private string fallbackToolTipText = string.Empty;
        private BreakType lineBreakMode = BreakType.Row;

        #region State flags
        internal bool IsFocusRequested
        {
            get { return this.states[1]; }
            set { this.states[1] = value; }
        }

        internal bool IsMouseCaptured
        {
            get { return this.states[2]; }
            set { this.states[2] = value; }
        }

        internal bool IsScrollingIntoView
        {
            get { return this.states[4]; }
            set { this.states[4] = value; }
        }

        internal bool IsValidating
        {
            get { return this.states[8]; }
            set { this.states[8] = value; }
        }

        internal bool IsPointerDriven
        {
            get { return this.states[16]; }
            set { this.states[16] = value; }
        }

        internal bool IsKeyboardNavigating
        {
            get { return this.states[32]; }
            set { this.states[32] = value; }
        }

        internal bool IsCustomHitTest
        {
            get { return this.states[64]; }
            set { this.states[64] = value; }
        }

        internal bool IsAutoSized
        {
            get { return this.states[128]; }
            set { this.states[128] = value; }
        }

        internal bool IsLocked
        {
            get { return this.states[256]; }
            set { this.states[256] = value; }
        }

        internal bool IsLayoutPending
        {
            get { return this.states[512]; }
            set { this.states[512] = value; }
        }

        internal bool IsSelectionChanged
        {
            get { return this.states[1024]; }
            set { this.states[1024] = value; }
        }

        internal bool IsTextChanged
        {
            get { return this.states[2048]; }
            set { this.states[2048] = value; }
        }

        internal bool IsDraggable
        {
            get { return this.states[4096]; }
            set { this.states[4096] = value; }
        }

        internal bool IsReadOnly
        {
            get { return this.states[8192]; }
            set { this.states[8192] = value; }
        }

        internal bool IsChecked
        {
            get { return this.states[16384]; }
            set { this.states[16384] = value; }
        }

        internal bool IsExpanded
        {
            get { return this.states[32768]; }
            set { this.states[32768] = value; }
        }

        internal bool IsEditing
        {
            get { return this.states[65536]; }
            set { this.states[65536] = value; }
        }

        internal bool IsSkipped
        {
            get { return this.states[131072]; }
            set { this.states[131072] = value; }
        }

        internal bool IsRequired
        {
            get { return this.states[262144]; }
            set { this.states[262144] = value; }
        }

        internal bool IsHighlighted
        {
            get { return this.states[524288]; }
            set { this.states[524288] = value; }
        }

        internal bool IsSelected
        {
            get { return this.states[1048576]; }
            set { this.states[1048576] = value; }
        }

        internal bool IsEmbedded
        {
            get { return this.states[2097152]; }
            set { this.states[2097152] = value; }
        }

        internal bool IsFocusSuppressed
        {
            get { return this.states[4194304]; }
            set { this.states[4194304] = value; }
        }

        internal bool IsTabStop
        {
            get { return this.states[8388608]; }
            set { this.states[8388608] = value; }
        }

        internal bool IsDefaultButton
        {
            get { return this.states[16777216]; }
            set { this.states[16777216] = value; }
        }

        internal bool IsSettingFocus
        {
            get { return this.states[33554432]; }
            set { this.states[33554432] = value; }
        }

        internal bool IsAnimating
        {
            get { return this.states[67108864]; }
            set { this.states[67108864] = value; }
        }

        internal bool IsDisplayDirty
        {
            get { return this.states[134217728]; }
            set { this.states[134217728] = value; }
        }

        /// <summary>
        /// Whether the element's last validation passed; editors set it before validating and
        /// clear it when a handler cancels.
        /// </summary>
        internal bool Validated
        {
            get { return this.extraStates[128]; }
            set { this.extraStates[128] = value; }
        }

        internal bool IsTooltipShown
        {
            get { return this.extraStates[1]; }
            set { this.extraStates[1] = value; }
        }

        internal bool IsHoverPending
        {
            get { return this.extraStates[2]; }
            set { this.extraStates[2] = value; }
        }

        internal bool IsClickPending
        {
            get { return this.extraStates[4]; }
            set { this.extraStates[4] = value; }
        }

        internal bool IsCaptionVisible
        {
            get { return this.extraStates[8]; }
            set { this.extraStates[8] = value; }
        }

        internal bool IsBorderVisible
        {
            get { return this.extraStates[16]; }
            set { this.extraStates[16] = value; }
        }

        internal bool IsIconVisible
        {
            get { return this.extraStates[32]; }
            set { this.extraStates[32] = value; }
        }

        internal bool IsCompactMode
        {
            get { return this.extraStates[64]; }
            set { this.extraStates[64] = value; }
        }
        #endregion

        #region Hover popup
        /// <summary>
        /// Runs once per process, before any element exists; the timer is enabled at once and
        /// checks the hovered element every 100 ms.
        /// </summary>
        static XInputElement()
        {
            hoverTimer = new Timer();
            hoverTimer.Tick += new EventHandler(OnHoverTimerTick);
            hoverTimer.Interval = 100;
            hoverTimer.Enabled = true;
        }

        /// <summary>
        /// Nothing happens when the same element is set again, so the delay is not restarted while
        /// the pointer stays on it. Only elements that have a HostPopup are tracked; passing null
        /// or an element outside any popup clears the hovered element, but the start time is still
        /// reset.
        /// </summary>
        internal static void SetActiveElement(XInputElement element)
        {
            if (hoverElement != element)
            {
                hoverStartTicks = DateTime.UtcNow.Ticks;
                if (element != null && element.HostPopup != null)
                {
                    hoverElement = element;
                    return;
                }
                hoverElement = null;
            }
        }

        /// <summary>
        /// Acts once per hover: after the delay has passed, the start time is pushed so far ahead
        /// that the test can no longer succeed until SetActiveElement picks a different element.
        /// </summary>
        private static void OnHoverTimerTick(object sender, EventArgs e)
        {
            if (hoverElement != null && hoverElement.IsVisible)
            {
                if (DateTime.UtcNow.Ticks > hoverStartTicks + HoverDelayTicks)
                {
                    // After this, hoverStartTicks + HoverDelayTicks equals long.MaxValue, so the
                    // check above can never be true and the sum cannot overflow.
                    hoverStartTicks = long.MaxValue - HoverDelayTicks;
                    Control host = hoverElement.HostControl;
                    if (host != null && !host.IsDisposed && host.Visible)
                    {
                        // A menu item opens its own drop-down, but only when it is enabled, not
                        // already open, and every popup above its own popup could be closed; any
                        // other element just closes the popups stacked above the one it sits in.
                        if (hoverElement is MenuItemElement)
                        {
                            MenuItemElement item = (MenuItemElement)hoverElement;
                            if (item.IsEnabled && !((DropDownElement2)item).IsDropDownOpen && CloseNestedPopups())
                            {
                                item.ToggleDropDown();
                                return;
                            }
                        }
                        else
                        {
                            CloseNestedPopups();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each pass dismisses the topmost popup and reads PopupForm.ActivePopup again, until the
        /// element's own popup is on top (true) or no popup remains (true). An InputPopup on top
        /// stops the loop with false and is left open.
        /// </summary>
        private static bool CloseNestedPopups()
        {
            PopupForm elementPopup = hoverElement.HostPopup;
            while (true)
            {
                PopupForm activePopup = PopupForm.ActivePopup;
                if (activePopup == null || activePopup == elementPopup)
                {
                    return true;
                }
                if (activePopup is InputPopup)
                {
                    return false;
                }
                activePopup.DismissCurrent();
            }
        }
        #endregion

        /// <summary>
        /// The component is stored before Initialize runs, because Initialize is virtual and
        /// overrides may read InputComponent. For example, DropDownElement2 builds its mouse
        /// handler from it.
        /// </summary>
        internal XInputElement(InputComponent component)
        {
            this.component = component;
            // Called from the base constructor, so a subclass's Initialize runs before that
            // subclass's own constructor body.
            Initialize();
        }

        protected virtual void Initialize()
        {
            base.Orientation = Orientation.Horizontal;
            base.Focusable = true;
            base.ShowFocusRectangle = false;
            base.HitTestable = true;
            IsCustomHitTest = true;
            this.IsFocusSuppressed = true;
        }

        internal virtual void ReleasePopup()
        {
        }

        /// <summary>Takes the panel's styles for this element; the kinds of element override it.</summary>
        internal virtual void ApplyStyles(InputPanelStyles styles)
        {
        }

        /// <summary>Takes a style set of the panel's style host for this element.</summary>
        internal virtual void ApplyStyles(StyleHost.StyleSet styles)
        {
        }

        /// <summary>The control that the element hosts, if any.</summary>
        protected virtual Control HostedControl
        {
            get { return null; }
        }

        /// <summary>
        /// Chooses the text in this order: custom text, then default text, then fallback text. For
        /// example, an empty custom text and a default of "Name" gives "Name". Any non-empty result
        /// is replaced by an empty string when the mouse is outside the anchor element's bounds in
        /// the host XView.
        /// </summary>
        string IToolTipElement.ToolTipText
        {
            get
            {
                string text = this.customToolTipText.Length > 0 ? this.customToolTipText : this.defaultToolTipText;
                if (text.Length == 0)
                {
                    text = this.FallbackToolTipText;
                }
                if (text.Length > 0)
                {
                    XView view = base.HostControl as XView;
                    Element anchor = this.AnchorElement;
                    if (view != null && anchor != null)
                    {
                        Point mouse = view.PointToClient(Control.MousePosition);
                        if (!view.GetBounds(anchor).Contains(mouse))
                        {
                            text = string.Empty;
                        }
                    }
                }
                return text;
            }
        }

        public InputComponent InputComponent
        {
            get { return this.component; }
        }

        internal bool IsPanelExpanded
        {
            get
            {
                BrataRel panel = this.component.InputPanel;
                return panel != null && panel.IsRightToLeft;
            }
        }

        internal bool IsPanelFocusBorderEnabled
        {
            get
            {
                BrataRel panel = this.component.InputPanel;
                return panel != null && panel.IsStyleApplied;
            }
        }

        internal InputStyle ActiveInputStyle
        {
            get
            {
                BrataRel panel = this.component.InputPanel;
                if (panel == null)
                {
                    return null;
                }
                return panel.InputStyle;
            }
        }

        internal virtual PopupForm HostPopup
        {
            get { return this.hostPopup; }
            set { this.hostPopup = value; }
        }

        internal bool IsPanelLayoutHitTest
        {
            get
            {
                BrataRel panel = this.component.InputPanel;
                return panel != null && panel.IsDesignMode;
            }
        }

        /// <summary>
        /// Returns -1 and ignores the value assigned to it here; subclasses that size an inner
        /// element override both accessors, with -1 meaning no fixed size.
        /// </summary>
        internal virtual int ElementHeight
        {
            get { return -1; }
            set { }
        }

        internal virtual int ElementWidth
        {
            get { return -1; }
            set { }
        }

        internal bool IsWidthAutoAdjusted
        {
            get { return this.component != null && this.component.AutoAdjustWidth; }
        }

        internal virtual Element LayoutElement
        {
            get { return this; }
        }

        internal virtual bool IsElementFlagSet
        {
            // Reads and writes element flag bit 256 through the base class flag methods.
            get { return base.GetFlags((Element.ElementFlags)ElementFlag); }
            set { base.SetFlags((Element.ElementFlags)ElementFlag, value); }
        }

        internal virtual Element AnchorElement
        {
            get { return this.LayoutElement; }
        }

        internal string DefaultToolTipText
        {
            get { return this.defaultToolTipText; }
            set { this.defaultToolTipText = value; }
        }

        internal string CustomToolTipText
        {
            get { return this.customToolTipText; }
            set
            {
                // Repaints the element's layout bounds, grown on each side by the panel's error
                // frame thickness. For example, bounds (10,10,100,20) with a thickness of 2 become
                // (8,8,104,24), so a frame drawn around the element is also redrawn. It then
                // refreshes the component's tooltip and clears IsDisplayDirty.
                this.customToolTipText = value;
                BrataRel panel = base.HostControl as BrataRel;
                if (panel != null)
                {
                    Rectangle bounds = this.LayoutElement.GetBounds((Element)null);
                    int frame = panel.errorFrameThicknessValue;
                    bounds.Inflate(frame, frame);
                    ((Control)panel).Invalidate(bounds);
                }
                this.component.RefreshToolTip();
                this.IsDisplayDirty = false;
            }
        }

        internal string FallbackToolTipText
        {
            get { return this.fallbackToolTipText; }
            set { this.fallbackToolTipText = value; }
        }

        internal BreakType LineBreakMode
        {
            get { return this.lineBreakMode; }
            set
            {
                // Only an actual change marks the panel's XInputPanel dirty; setting the same mode
                // again triggers no new layout.
                if (this.lineBreakMode != value)
                {
                    this.lineBreakMode = value;
                    BrataRel panel = this.component.InputPanel;
                    if (panel != null)
                    {
                        ((Element)panel.XInputPanel).SetDirty();
                    }
                }
            }
        }

        internal object UserData
        {
            get { return this.userData; }
            set { this.userData = value; }
        }

        internal bool IsModalPopupActive
        {
            get { return this.hostPopup is InputPopup; }
        }

        internal bool IsTransientPopupActive
        {
            get { return this.hostPopup is ComboPopupController; }
        }

        /// <summary>
        /// True when the view holds focus and this element is the focused element or one of its
        /// ancestors. It walks up the Parent chain from the view's FocusedElement.
        /// </summary>
        internal bool IsFocusedInView
        {
            get
            {
                XView view = base.HostControl as XView;
                if (view != null && view.ContainsFocus)
                {
                    for (Element focusedElement = view.FocusedElement; focusedElement != null; focusedElement = focusedElement.Parent)
                    {
                        if (focusedElement == this)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        public virtual bool IsLayoutPanel
        {
            get { return false; }
        }

        public bool IsHostedInLayoutPanel
        {
            get { return this.component?.Parent is InputLayoutPanelBase; }
        }

        internal virtual void PaintFocusOverlay(Graphics g, BrataRel panel)
        {
        }

        /// <summary>
        /// Draws only when the panel has a style applied and the style's FocusedBorder flag is set.
        /// The corner mask is used only when rounded corners are enabled, and otherwise becomes 0
        /// (square). The border is filled as a path 2 units thick in the focused-border color.
        /// </summary>
        protected void DrawFocusBorder(Graphics g, BrataRel panel, Rectangle bounds, int corners)
        {
            if (!panel.IsStyleApplied)
            {
                return;
            }
            StyleFlagSet flags = panel.InputStyle.FlagSet;
            corners = flags[StyleFlag.ElementRoundedCorners] ? corners : 0;
            Color color = panel.InputStyle.ColorSet[StyleColor.FocusedBorderColor];
            if (flags[StyleFlag.FocusedBorder])
            {
                using (SolidBrush brush = new SolidBrush(color))
                {
                    using (GraphicsPath path = DrawUtil.CreateBorderPath((Corners)corners, false, bounds, (Thickness)2))
                    {
                        g.FillPath(brush, path);
                    }
                }
            }
        }

        internal virtual void OnHotChanged()
        {
        }

        internal virtual void OnPressedChanged()
        {
        }

        /// <summary>
        /// When the element sits in a popup that is showing, the popup is shown again for this
        /// element; otherwise a click does nothing at this level.
        /// </summary>
        internal virtual void OnClick()
        {
            if (this.hostPopup != null && this.hostPopup.Visible)
            {
                this.hostPopup.ShowForElement(this);
            }
        }

        internal virtual bool TryHandleMouseDown(MouseEventArgs e)
        {
            return false;
        }

        public override void Render(Graphics g, Rectangle r)
        {
            base.Render(g, r);
            if (base.Focused)
            {
                BrataRel panel = this.component.InputPanel;
                if (panel != null)
                {
                    this.PaintFocusOverlay(g, panel);
                }
            }
        }

        /// <summary>
        /// Scrolls the enclosing ScrollablePanel so that this element is visible. Walking up from
        /// that panel's host control, if any control is tagged as the hosted control of a
        /// ControlInputElement that does not forward focus, the scroll is skipped. The base handler
        /// runs in every case.
        /// </summary>
        public override void OnGotFocus(EventArgs e)
        {
            ScrollablePanel scrollablePanel = (ScrollablePanel)base.GetParentOfType(typeof(ScrollablePanel));
            if (scrollablePanel != null)
            {
                Control control = scrollablePanel.HostControl;
                bool hostedWithoutForwarding = false;
                for (; control != null; control = control.Parent)
                {
                    ControlInputElement controlElement = null;
                    ControlInputElement.HostedControlElement hosted = control.Tag as ControlInputElement.HostedControlElement;
                    if (hosted != null)
                    {
                        controlElement = hosted.Parent as ControlInputElement;
                    }
                    if (controlElement != null && !controlElement.ForwardsFocus)
                    {
                        hostedWithoutForwarding = true;
                        break;
                    }
                }
                if (!hostedWithoutForwarding)
                {
                    scrollablePanel.ScrollIntoView(this);
                }
            }
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Normally defers to the base hit test. When the panel is in design mode and this element
        /// is not a layout panel, any point inside the margin-deflated bounds of a visible,
        /// hit-testable element returns this element itself, so its children are never returned.
        /// </summary>
        public override Element HitTest(Point pt)
        {
            if (!this.IsPanelLayoutHitTest || IsLayoutPanel)
            {
                return base.HitTest(pt);
            }
            Rectangle bounds = this.RenderStyle.Margins.Deflate(this.Bounds);
            if (!base.Visible || !bounds.Contains(pt) || !base.HitTestable)
            {
                return null;
            }
            return this;
        }

        /// <summary>
        /// When a Validating handler cancels, the panel remembers this element in inputHostElement;
        /// OnValidated clears it. TakeFocus later uses that stored element to send focus back to
        /// it.
        /// </summary>
        public override void OnValidating(CancelEventArgs e)
        {
            this.component.RaiseValidating(e);
            if (e.Cancel)
            {
                BrataRel panel = base.HostControl as BrataRel;
                if (panel != null)
                {
                    panel.inputHostElement = this;
                }
            }
        }

        public override void OnValidated(EventArgs e)
        {
            BrataRel panel = base.HostControl as BrataRel;
            if (panel != null)
            {
                panel.inputHostElement = null;
            }
            this.component.RaiseValidated(e);
        }

        internal virtual bool ProcessCharInput(char c)
        {
            return false;
        }

        internal virtual bool ProcessCharPreview(char c)
        {
            return false;
        }

        internal virtual void OnLayoutChanged()
        {
        }

        /// <summary>
        /// Zoomed sizes are applied only where the component's value is 0 or more; -1 leaves the
        /// size to layout. The inner element size is skipped when an outer size is also set and
        /// alignment on that axis is Spread. For example, ElementHeight 20 with Height -1 sets
        /// Zoom(20), while ElementHeight 20 with Height 30 and Spread leaves the inner height
        /// alone. The panel must be non-null whenever any size is 0 or more.
        /// </summary>
        internal void ApplyComponentSize()
        {
            InputComponent inputComponent = this.component;
            BrataRel panel = inputComponent.InputPanel;
            if (inputComponent.ElementHeight >= 0)
            {
                if (inputComponent.Height < 0 || inputComponent.EffectiveVerticalAlign != InputContentAlignment.Spread)
                {
                    this.ElementHeight = panel.Zoom(inputComponent.ElementHeight);
                }
            }
            if (inputComponent.ElementWidth >= 0)
            {
                if (inputComponent.Width < 0 || inputComponent.EffectiveHorizontalAlign != InputContentAlignment.Spread)
                {
                    this.ElementWidth = panel.Zoom(inputComponent.ElementWidth);
                }
            }
            if (inputComponent.Height >= 0)
            {
                this.Height = panel.Zoom(inputComponent.Height);
            }
            if (inputComponent.Width >= 0)
            {
                this.Width = panel.Zoom(inputComponent.Width);
            }
        }

        public void ReapplyTheme()
        {
            BrataRel panel = this.component.InputPanel;
            if (panel != null)
            {
                panel.RefreshLayout();
            }
        }

        /// <summary>
        /// A non-empty key wins over the index, and the index is used only when it is within the
        /// image list's count. If there is no panel, no image list or no matching image, the
        /// explicit image is returned. imageKey must not be null, since its Length is read.
        /// </summary>
        internal Image ResolveImage(Image image, int imageIndex, string imageKey)
        {
            Image result = null;
            if (imageIndex >= 0 || imageKey.Length > 0)
            {
                ImageList imageList = null;
                BrataRel panel = this.component.InputPanel;
                if (panel != null)
                {
                    imageList = panel.ImageList;
                }
                if (imageList != null)
                {
                    if (imageKey.Length > 0)
                    {
                        result = imageList.Images[imageKey];
                    }
                    else if (imageIndex >= 0 && imageIndex < imageList.Images.Count)
                    {
                        result = imageList.Images[imageIndex];
                    }
                }
            }
            if (result == null)
            {
                result = image;
            }
            return result;
        }

        /// <summary>
        /// Changes the element's own Style object in place and returns it: the component's padding
        /// is zoomed to a Thickness and written into the base style and each state style that
        /// exists. The component must have an InputPanel.
        /// </summary>
        internal Style GetPaddedStyle()
        {
            Padding padding = this.component.Padding;
            Thickness thickness = this.component.InputPanel.ZoomThicknessAllSides(padding.Left, padding.Top, padding.Right, padding.Bottom);
            Style style = base.Style;
            if (style != null)
            {
                style.Padding = thickness;
                if (style.Hot != null)
                {
                    style.Hot.Padding = thickness;
                }
                if (style.Pressed != null)
                {
                    style.Pressed.Padding = thickness;
                }
                if (style.HotPressed != null)
                {
                    style.HotPressed.Padding = thickness;
                }
                if (style.Disabled != null)
                {
                    style.Disabled.Padding = thickness;
                }
            }
            return style;
        }

        /// <summary>
        /// Returns true at once when the element is already focused. Otherwise it tries only when
        /// the element is focusable, a hosted control (if any) can take focus, the flag bit is set
        /// when checkFlag asks for it, and the element is not inside a popup.
        /// </summary>
        internal bool TryFocus(bool checkFlag)
        {
            bool focused = false;
            if (base.Focused)
            {
                focused = true;
            }
            else
            {
                ControlInputElement controlElement = this as ControlInputElement;
                if (base.Focusable)
                {
                    if (controlElement == null || controlElement.HostedControl.CanFocus)
                    {
                        if (!checkFlag || this.IsElementFlagSet)
                        {
                            if (this.hostPopup == null)
                            {
                                // IsSettingFocus is true only during the Focus call, so focus
                                // handlers can tell that focus was moved from code.
                                this.IsSettingFocus = true;
                                focused = base.Focus();
                                this.IsSettingFocus = false;
                            }
                        }
                    }
                }
            }
            return focused;
        }

        /// <summary>
        /// When a plain Focus fails and an element has failed validation, focus first goes to the
        /// panel control with HandleElementFocus turned off, then the flag is restored and focus
        /// returns to that element. The method then returns true even though this element did not
        /// receive focus.
        /// </summary>
        internal bool TakeFocus()
        {
            BrataRel panel = this.component.InputPanel;
            if (base.ContainsFocus)
            {
                return true;
            }
            IsFocusRequested = true;
            if (!base.Focus() && panel != null)
            {
                XInputElement hostElement = panel.inputHostElement;
                if (hostElement != null)
                {
                    IsFocusRequested = false;
                    bool handleElementFocus = panel.HandleElementFocus;
                    panel.HandleElementFocus = false;
                    ((Control)panel).Focus();
                    panel.HandleElementFocus = handleElementFocus;
                    hostElement.Focus();
                    return true;
                }
            }
            IsFocusRequested = false;
            return false;
        }

        /// <summary>
        /// Disabling a control that has focus first clears the panel's element focus and moves
        /// focus to the panel itself, with HandleElementFocus briefly off. This happens before
        /// Enabled is set, so focus is no longer on a control being disabled.
        /// </summary>
        protected void SetControlEnabled(Control c, bool enabled)
        {
            if (!enabled && c.Focused)
            {
                BrataRel panel = this.component.InputPanel;
                if (panel != null)
                {
                    panel.Focus((Element)null);
                    bool handleElementFocus = panel.HandleElementFocus;
                    panel.HandleElementFocus = false;
                    ((Control)panel).Focus();
                    panel.HandleElementFocus = handleElementFocus;
                }
            }
            c.Enabled = enabled;
        }

        /// <summary>
        /// Converts the point from control c's client area to the panel's client area through
        /// screen coordinates. For example, c at screen (100,50), the panel at screen (80,40) and
        /// e.Location (5,5) give screen (105,55) and panel (25,15). The panel's handler then runs
        /// for this component.
        /// </summary>
        protected void RaisePanelMouseMove(MouseEventArgs e, Control c)
        {
            BrataRel panel = base.HostControl as BrataRel;
            if (panel != null)
            {
                Point location = panel.PointToClient(c.PointToScreen(e.Location));
                MouseEventArgs args = new MouseEventArgs(e.Button, e.Clicks, location.X, location.Y, e.Delta);
                panel.HandleMouseMoveFor(this.component, args);
            }
        }

        protected void RaisePanelMouseDown(MouseEventArgs e, Control c)
        {
            BrataRel panel = base.HostControl as BrataRel;
            if (panel != null)
            {
                Point location = panel.PointToClient(c.PointToScreen(e.Location));
                MouseEventArgs args = new MouseEventArgs(e.Button, e.Clicks, location.X, location.Y, e.Delta);
                panel.HandleMouseDownFor(this.component, args);
            }
        }

        protected void RaisePanelMouseUp(MouseEventArgs e, Control c)
        {
            BrataRel panel = base.HostControl as BrataRel;
            if (panel != null)
            {
                Point location = panel.PointToClient(c.PointToScreen(e.Location));
                MouseEventArgs args = new MouseEventArgs(e.Button, e.Clicks, location.X, location.Y, e.Delta);
                panel.HandleMouseUpFor(this.component, args);
            }
        }

        /// <summary>
        /// Skips drawing when there is no panel, when high contrast is on, or when the style has no
        /// textbox underline.
        /// </summary>
        protected void DrawEditorUnderline(Graphics graphics, Rectangle bounds, bool editorFocused)
        {
            if (this.component.InputPanel == null)
            {
                return;
            }
            if (SystemInformation.HighContrast)
            {
                return;
            }
            if (!this.ActiveInputStyle.FlagSet[StyleFlag.TextBoxUnderLine])
            {
                return;
            }
            // Unfocused: 1 unit thick and inset 1 unit at each end. Focused: 2 units thick at full
            // width. Both values are scaled to the device DPI.
            int thickness = 1;
            int indent = 1;
            if (editorFocused)
            {
                thickness = 2;
                indent = 0;
            }
            thickness = base.ScaleToDeviceDPI(thickness);
            indent = base.ScaleToDeviceDPI(indent);
            Color color = this.ActiveInputStyle.ColorSet[StyleColor.BoxBorder];
            if (base.IsHot)
            {
                color = this.ActiveInputStyle.ColorSet[StyleColor.BoxHotBorder];
            }
            // The underline sits on the element's bottom edge, offset to the bounds origin. For
            // example, a 100×24 unfocused element at scale 1 gives (1,23,98,1) before the offset.
            // It is not drawn unless the whole line fits inside bounds.
            Rectangle line = new Rectangle(indent, this.Height - thickness, this.Width - indent * 2, thickness);
            line.Offset(bounds.X, bounds.Y);
            if (!bounds.Contains(line))
            {
                return;
            }
            using (SolidBrush brush = new SolidBrush(color))
            {
                graphics.FillRectangle(brush, line);
            }
        }
    }
}
