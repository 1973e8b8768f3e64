/*
 * A composite combo box: a hosted content control shows the current item inside a painted border
 * with a drop-down button, and a second control is shown either in a popup DropDownContainer or,
 * in SimpleCombo style, as a child placed below the content. HandleMsg and PrefilterMsg take
 * mouse, focus and key messages whose coordinates are relative to the content control. They map
 * those coordinates into this control's client area and feed them to its own mouse, focus and key
 * handling. Layout derives the content, button and gap rectangles from BorderDelta, ContentHeight
 * and ButtonWidth, and painting reads those cached rectangles. DroppedDown routes to
 * PerformDropDown and PerformCloseUp, which show or hide the popup and raise BeforeOpen, Open and
 * Close.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using C1.Util.Win;
using C1.Framework;
using C1.Win.CybeLor.Localization;

namespace C1.Win.CybeLor
{
    /// <summary>
    /// Represents a Windows combo box control.
    /// </summary>
    [ToolboxItem(false)]
    public class ComboBoxContainer : Control, IComboBoxHost
    {
        #region Inner types
        /// <summary>
        /// Wraps the single native call used to set edit margins; it is invoked only from
        /// ContentControl_HandleCreated, and only when right-to-left layout is on.
        /// </summary>
        private static class NativeMethods
        {
            private const int EM_SETMARGINS = 0xD3;
            private const int EC_LEFTMARGIN = 1;
            private const int EC_RIGHTMARGIN = 2;

            [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "SendMessage", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
            public static extern IntPtr SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

            public static void SetTextMargins(Control control, int margin)
            {
                // wParam ORs both margin flags (1 | 2 = 3) so left and right are set in one
                // message. lParam packs the left margin in the low word and the right margin in
                // the high word, so a margin of 2 becomes (2 << 16) | 2 = 131074, two pixels on
                // each side.
                SendMessage(control.Handle, EM_SETMARGINS, (IntPtr)(EC_LEFTMARGIN | EC_RIGHTMARGIN), (IntPtr)(margin << 16 | margin));
            }
        }
        #endregion

        /// <summary>
        /// WndProc forwards these clipboard and undo messages unchanged to the content window, so
        /// commands sent to the container act on the hosted editor's text.
        /// </summary>
        private const int WM_CUT = 0x0300;
        private const int WM_COPY = 0x0301;
        private const int WM_PASTE = 0x0302;
        private const int WM_CLEAR = 0x0303;
        private const int WM_UNDO = 0x0304;

        /// <summary>
        /// Fires before the list is dropped down.
        /// </summary>
        [
        C1Description("ComboBoxContainer.BeforeOpen", "Fires before the list is dropped down.")
        ]
        public event CancelEventHandler BeforeOpen;

        /// <summary>
        /// Fires when the user opens the list portion of the control 
        /// by clicking the dropdown button or by pressing ALT + DOWN ARROW 
        /// while the control is closed.
        /// </summary>
        [
        C1Description("ComboBoxContainer.Open", "Fires when the user opens the list portion of the control by clicking the dropdown button or by pressing ALT + DOWN ARROW while the control is closed.")
        ]
        public event OpenEventHandler Open;
        /// <summary>
        /// Fires when the user closes the list portion of the control 
        /// by clicking the dropdown button or by pressing ALT + Down Arrow 
        /// while the control is open.
        /// </summary>
        [
        C1Description("ComboBoxContainer.Close", "Fires when the user closes the list portion of the control by clicking the dropdown button or by pressing ALT + Down Arrow while the control is open.")
        ]
        public event CloseEventHandler Close;
        /// <summary>
        /// Fires when the user changes the ComboStyle property.
        /// </summary>
        [
        C1Description("ComboBoxContainer.ComboStyleChanged", "Fires when the user changes the ComboStyle property.")
        ]
        public event EventHandler ComboStyleChanged;
        /// <summary>
        /// Fires when BorderStyle property is changed
        /// </summary>
        [
        C1Description("ComboBoxContainer.BorderStyleChanged", "Fires when BorderStyle property is changed.")
        ]
        public event EventHandler BorderStyleChanged;

        /// <summary>
        /// One pixel wider than a vertical scroll bar. ButtonWidth returns a fixed 14 instead
        /// whenever UsesOfficeStyle is true, so this value only matters for the other styles.
        /// </summary>
        private int _buttonWidth = SystemInformation.VerticalScrollBarWidth + 1;
        private bool _autoSize = true;
        private BorderStyle _borderStyle = BorderStyle.Fixed3D;
        private string _toolTip = string.Empty;
        private FlatModeEnum _flatMode = FlatModeEnum.System;
        private int _gapHeight = 2;
        private ComboStyleEnum _comboStyle;
        /// <summary>
        /// Written directly only by PerformDropDown, PerformCloseUp and the SimpleCombo branch of
        /// DroppedDown; all other code goes through DroppedDown so the popup, capture and events
        /// stay in step with the flag.
        /// </summary>
        private bool _isDroppedDown;
        /// <summary>
        /// Bit flags (Hover, Pushed) describing the drop-down button; change it through
        /// ButtonTrackingState so a repaint is requested. Inactive is only added to a local copy
        /// while rendering.
        /// </summary>
        private ButtonStateEnum _tracking;
        /// <summary>
        /// Zero means the popup takes the control's own width; see GetDropDownWidth.
        /// </summary>
        private int _dropDownWidth;
        /// <summary>
        /// Exposed through DropDownHeight, which has no setter, and applied to the popup content's
        /// height each time the list drops down.
        /// </summary>
        private int _dropDownHeight = 100;

        /// <summary>
        /// Height of the content strip in pixels. While AutoSize is on and a content control
        /// exists, every read of ContentHeight overwrites it with the content font height plus 2,
        /// so a 13-pixel font gives 15.
        /// </summary>
        private int _contentHeight = 15;

        /// <summary>
        /// These three rectangles are recomputed by UpdateButtonContentRect on every layout;
        /// hit-testing and painting read the cached values, so they reflect the last layout, not
        /// the current size.
        /// </summary>
        private Rectangle _buttonRect = Rectangle.Empty;
        private Rectangle _contentRect = Rectangle.Empty;
        private Rectangle _gapRect = Rectangle.Empty;

        /// <summary>
        /// Used by DrawBorder and GetBorderColor. customFrameColor wins in GetBorderColor when
        /// useCustomColors is set; DrawBorder picks focusBorderColor while hovered or focused and
        /// normalBorderColor otherwise.
        /// </summary>
        internal Color customFrameColor = SystemColors.WindowFrame;
        internal Color normalBorderColor = SystemColors.WindowFrame;
        internal Color focusBorderColor = SystemColors.WindowFrame;

        /// <summary>
        /// Popup window hosting the drop-down control in every style except SimpleCombo.
        /// PerformDropDown replaces it with a fresh instance if it has been disposed.
        /// </summary>
        internal DropDownContainer dropDownForm;

        /// <summary>
        /// BorderSet supplies the state-dependent lines drawn by RenderBackColor and the maximum
        /// thickness that SetBoundsCore adds to the auto height. TintedImageCache supplies the
        /// images, colours and margins for the custom button and is disposed with the control.
        /// </summary>
        private readonly BorderSet _borders = new BorderSet();
        private readonly TintedImageCache _images = new TintedImageCache();

        #region private fields
        private Control _contentControl;
        /// <summary>
        /// Holds the drop-down control only in SimpleCombo style, where it is a child of this
        /// control; in the other styles it is null and the control lives in dropDownForm.Content.
        /// </summary>
        private Control _simpleContent;

        /// <summary>
        /// Kept within 0..5 by the Corners setter; a non-zero value gives the control a rounded
        /// Region and changes the paint order in OnPaint.
        /// </summary>
        private int _corners;
        private bool _readOnly;
        /// <summary>
        /// Set right after a forwarded double-click raises DoubleClick, so the button-up that
        /// follows does not also raise Click; cleared on each forwarded press.
        /// </summary>
        private bool _isInDoubleClick;

        private VisualStyle _visualStyle;
        private OfficeTheme _renderer;
        private ToolTip _tooltip = null;
        /// <summary>
        /// True means a MouseEnter may still be raised: OnMouseEnter forwards to the base only
        /// while it is true and then clears it, and OnMouseLeave sets it again once the cursor is
        /// really outside the client area.
        /// </summary>
        private bool _mouseOverControl = true;
        private DropdownPositionEnum _dropdownPosition = 0;
        /// <summary>
        /// Attached to the content window's handle when that handle is created and detached when it
        /// is destroyed; disposed in Dispose.
        /// </summary>
        private MessageHookWindow _eventHandlerMessageFilter;
        /// <summary>
        /// True only between the popup being shown and the Open event finishing inside
        /// PerformDropDown, covering the focus change made there.
        /// </summary>
        internal bool isOpening;
        internal VisualStyleHelper themeRenderer;
        internal bool useCustomColors;
        /// <summary>
        /// Set by HandleDropDownKey when Tab or Escape closed the popup. PreProcessMessage then
        /// swallows the escape character that follows, and IsInputKey treats Escape and Enter as
        /// input keys in DropdownList style.
        /// </summary>
        private bool _escapePressed;
        /// <summary>
        /// True only while ProcessDialogKey runs, so the WM_SETFOCUS produced by tab navigation
        /// does not push focus into the content control.
        /// </summary>
        private bool _processingDialogKey = false;
        #endregion
        #region ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="ComboBoxContainer"/> class.
        /// </summary>
        public ComboBoxContainer()
            : base()
        {
            // StandardClick and StandardDoubleClick also gate the Click and DoubleClick events
            // that TrySendChildMouseEvent raises for messages forwarded from the content window.
            SetStyle(ControlStyles.StandardClick, true);
            SetStyle(ControlStyles.StandardDoubleClick, true);
            SetStyle(ControlStyles.UserMouse, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            _eventHandlerMessageFilter = new MessageHookWindow();
            // The popup is created with this control as its owner. Its Resize event repositions it
            // while it is open, because the vertical fit test in GetPopupLocation depends on the
            // list height.
            dropDownForm = new DropDownContainer(this);
            dropDownForm.Resize += _form_Resize;
            VisualStyleHelper.CreateIfNull(this, ref themeRenderer);
            // Corners is still 0 here, so this call only clears any existing Region.
            UpdateRegion();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ComboBoxContainer"/> class with 
        /// specified content control and specified dropdown control.
        /// </summary>
        /// <param name="contentCtrl">The <see cref="Control"/> used to display currently selected item.</param>
        /// <param name="dropDownCtrl">The <see cref="Control"/> shown in dropdown form.</param>
        public ComboBoxContainer(Control contentCtrl, Control dropDownCtrl)
            : this()
        {
            // The content control is assigned first. DropDownControl then places the list
            // according to the ComboStyle in effect, which is still the default at this point.
            ContentControl = contentCtrl;
            DropDownControl = dropDownCtrl;
        }
        /// <summary>
        /// Releases the unmanaged resources used by the Control and its child controls and optionally releases the managed resources. 
        /// </summary>
        /// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The tooltip and image cache are released only when disposing managed resources for
            // the first time. The popup teardown and base disposal below run on both paths, inside
            // a try block whose exceptions are discarded.
            if (disposing && !IsDisposed)
            {
                if (_tooltip != null)
                {
                    _tooltip.Dispose();
                }
                _tooltip = null;
                Images.Dispose();
            }
            try
            {
                if (dropDownForm != null)
                {
                    dropDownForm.Resize -= _form_Resize;
                    // The popup content is disposed and detached before the popup is closed, so
                    // closing the popup does not leave it holding the disposed control.
                    if (dropDownForm.Content != null)
                    {
                        dropDownForm.Content.Dispose();
                        dropDownForm.Content = null;
                    }
                    dropDownForm.Close();
                }
                // The children are removed before base.Dispose, so the base disposal no longer
                // reaches the content control or the simple-style list through the Controls
                // collection.
                Controls.Clear();
                base.Dispose(disposing);
            }
            catch
            {
            }
            // The hook window and theme resources are released on both the disposing and finalizer
            // paths, after the try block, so they are freed even if the popup teardown threw.
            _eventHandlerMessageFilter.Dispose();

            if (themeRenderer != null)
            {
                themeRenderer.ReleaseResources();
            }
        }
        #endregion
        #region message filter
        /// <summary>
        /// Message filter for keyboard messages.
        /// </summary>
        /// <param name="m">message</param>
        /// <returns>True if the message was processed.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool PrefilterMsg(ref Message m)
        {
            // Messages in two adjacent ranges and one extra code go to PreProcessMessage, which
            // handles key-down, key-up and character messages; anything else returns false so the
            // caller processes it normally.
            int msg = m.Msg;
            if ((msg >= 0x100 && msg <= 0x102)
                || (msg >= 0x104 && msg <= 0x106) || msg == 0x286)
            {
                if (PreProcessMessage(ref m))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The wheel is accepted when neither Shift nor Control is held, or at any time while the
        /// list is dropped down; for example, Ctrl plus wheel over a closed combo is ignored but
        /// passes through once it is open.
        /// </summary>
        protected internal bool allowMouseWheel
        {
            get
            { return (ModifierKeys & (Keys.Shift | Keys.Control)) == 0 || _isDroppedDown; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void HandleMsg(ref Message m)
        {
            // Presses are replayed with one click, double-clicks with one then two clicks,
            // releases through the two-argument overload that raises Click and MouseUp, and the
            // remaining codes map to move, hover, wheel, focus and a colour refresh.
            switch (m.Msg)
            {
                case 0x201:
                    TrySendChildMouseEvent(ref m, MouseButtons.Left, 1);
                    break;
                case 0x204:
                    TrySendChildMouseEvent(ref m, MouseButtons.Right, 1);
                    break;
                case 0x207:
                    TrySendChildMouseEvent(ref m, MouseButtons.Middle, 1);
                    break;
                case 0x203:
                    // A double-click message arrives without a second press, so the clicks-1 call
                    // replays the mouse-down first; the clicks-2 call then raises DoubleClick and
                    // sets _isInDoubleClick, which suppresses Click on the following release.
                    TrySendChildMouseEvent(ref m, MouseButtons.Left, 1);
                    TrySendChildMouseEvent(ref m, MouseButtons.Left, 2);
                    break;
                case 0x206:
                    TrySendChildMouseEvent(ref m, MouseButtons.Right, 1);
                    TrySendChildMouseEvent(ref m, MouseButtons.Right, 2);
                    break;
                case 0x209:
                    TrySendChildMouseEvent(ref m, MouseButtons.Middle, 1);
                    TrySendChildMouseEvent(ref m, MouseButtons.Middle, 2);
                    break;
                case 0x202:
                    TrySendChildMouseEvent(ref m, MouseButtons.Left);
                    break;
                case 0x205:
                    TrySendChildMouseEvent(ref m, MouseButtons.Right);
                    break;
                case 0x208:
                    TrySendChildMouseEvent(ref m, MouseButtons.Middle);
                    break;
                case 0x200:
                    TrySendChildMouseMove(ref m);
                    break;
                case 0x2A1:
                    TrySendChildMouseEvent(ref m);
                    break;
                case 0x20A:
                    // Checked here and again inside TrySendChildMouseWheel, so both call paths
                    // apply the same modifier rule.
                    if (allowMouseWheel)
                        TrySendChildMouseWheel(ref m);
                    break;
                // The two focus codes go to handlers that compare WParam, the handle of the other
                // window involved, against this control's own windows before reacting.
                case 7:
                    Message_SetFocus(ref m);
                    break;
                case 8:
                    Message_KillFocus(ref m);
                    break;
                // Refreshing colours here lets the themed background drop its hot state when the
                // pointer leaves the content window.
                case 0x2A3:
                    RefreshColors();
                    break;
            }
        }
        #endregion
        #region internal properties
        internal BorderSet Colors
        {
            get { return _borders; }
        }

        internal TintedImageCache Images
        {
            get { return _images; }
        }

        internal bool UsesOfficeStyle
        {
            get
            {
                // True for exactly six VisualStyle values; these switch ButtonWidth to 14 and
                // route back colour, border and button drawing through Theme.
                return _visualStyle == VisualStyle.Office2007Black
                    || _visualStyle == VisualStyle.Office2007Blue
                    || _visualStyle == VisualStyle.Office2007Silver
                    || _visualStyle == VisualStyle.Office2010Black
                    || _visualStyle == VisualStyle.Office2010Blue
                    || _visualStyle == VisualStyle.Office2010Silver;
            }
        }
        /// <summary>
        /// Gets or sets a value that determines the overall appearance of the control.
        /// </summary>
        [C1Description("ComboBoxContainer.VisualStyle", "Gets or sets a value that determines the overall appearance of the control."), 
        Browsable(true), Category("Appearance")]
        public virtual VisualStyle VisualStyle
        {
            get { return _visualStyle; }
            set
            {
                if (value != _visualStyle)
                {
                    _visualStyle = value;
                    // Each pair of themed styles shares one of three palettes. Custom and System
                    // leave the palette untouched, and Theme returns null for them anyway.
                    switch (_visualStyle)
                    {
                        case VisualStyle.Office2007Blue:
                            Theme.ColorScheme = ColorPalette.Blue;
                            break;
                        case VisualStyle.Office2007Black:
                            Theme.ColorScheme = ColorPalette.Black;
                            break;
                        case VisualStyle.Office2007Silver:
                            Theme.ColorScheme = ColorPalette.Silver;
                            break;
                        case VisualStyle.Office2010Blue:
                            Theme.ColorScheme = ColorPalette.Blue;
                            break;
                        case VisualStyle.Office2010Black:
                            Theme.ColorScheme = ColorPalette.Black;
                            break;
                        case VisualStyle.Office2010Silver:
                            Theme.ColorScheme = ColorPalette.Silver;
                            break;
                    }
                    // VisualStyleChanged is raised before layout and recolouring, so handlers see
                    // the new value while the control still shows the old layout and colours.
                    OnVisualStyleChanged(EventArgs.Empty);
                    PerformLayout();
                    RefreshColors();
                }
            }
        }
        /// <summary>
        /// Occurs when the VisualStyle property changes.
        /// </summary>
        [C1Description("ComboBoxContainer.VisualStyleChanged", "Occurs when the VisualStyle property changes.")]
        public event EventHandler VisualStyleChanged;
        /// <summary>
        /// Occurs when the value of the VisualStyle property changes.
        /// </summary>
        protected void OnVisualStyleChanged(EventArgs e)
        {
            if (VisualStyleChanged != null)
                VisualStyleChanged(this, e);
        }
        internal OfficeTheme Theme
        {
            get
            {
                // Returns null for Custom and System; each caller in this class reaches Theme only
                // after UsesOfficeStyle is true. The renderer is created once and reused across
                // later style changes.
                if (_visualStyle == VisualStyle.Custom || _visualStyle == VisualStyle.System)
                    return null;
                if (_renderer == null)
                    _renderer = new OfficeTheme();
                return _renderer;
            }
        }
        /// <summary>
        /// Controls whether the text in the control can be changed or not.
        /// </summary>
        [C1Description("ComboBoxContainer.ReadOnly", "Controls whether the text in the control can be changed or not.")]
        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                if (value != _readOnly)
                {
                    _readOnly = value;
                    // The popup is closed before repainting so a read-only combo is never left
                    // open; the mouse handlers already ignore input while ReadOnly is set.
                    if (_readOnly && DroppedDown)
                        DroppedDown = false;
                    // Refresh repaints immediately; OnPaint uses SystemColors.Control as the
                    // background while read-only unless custom colours are in use.
                    Refresh();
                }
            }
        }
        #endregion

        #region protected properties

        /// <summary>
        /// Default size for the control.
        /// </summary>
        /// <returns>A <see cref="Size"/>   that represents default size of the control.</returns>
        protected override Size DefaultSize
        {
            get { return new Size(121, 21); }
        }

        #endregion

        internal virtual void ApplyContentControl(Control value)
        {
        }

        /// <summary>
        /// Gets or sets the <see cref="Control"/> used to display currently selected item.
        /// </summary>
        internal Control ContentControl
        {
            get
            {
                return _contentControl;
            }
            set
            {
                // The outgoing control is unhooked first. Calling the destroyed handler by hand
                // detaches the message hook from its live window, since no HandleDestroyed event
                // will arrive after it is unsubscribed.
                if (_contentControl != null)
                {
                    SuspendLayout();
                    if (_contentControl.IsHandleCreated)
                        ContentControl_HandleDestroyed(_contentControl, EventArgs.Empty);
                    _contentControl.HandleCreated -= ContentControl_HandleCreated;
                    _contentControl.HandleDestroyed -= ContentControl_HandleDestroyed;

                    Controls.Remove(_contentControl);
                    ResumeLayout(false);
                }
                _contentControl = value;
                if (_contentControl != null)
                {
                    // A control whose handle already exists will never raise HandleCreated again,
                    // so the hook is attached immediately by calling the handler directly.
                    if (_contentControl.IsHandleCreated)
                        ContentControl_HandleCreated(_contentControl, EventArgs.Empty);
                    _contentControl.HandleCreated += ContentControl_HandleCreated;
                    _contentControl.HandleDestroyed += ContentControl_HandleDestroyed;
                    
                    // TabStop is turned off so keyboard navigation stops on the container, which
                    // forwards focus to the content in WndProc.
                    _contentControl.TabStop = false;
                    
                    Controls.Add(_contentControl);

                    ApplyContentControl(_contentControl);
                }
                // SetToolTip is re-run so the tooltip text is registered on the new content
                // control, which otherwise would show none.
                SetToolTip();
            }
        }

        /// <summary>
        /// Subscribed only on the simple-style list. In design mode the list's mouse position is
        /// converted to this control's client coordinates and sent back to this window as a
        /// left-button press, so the designer sees clicks on the container. At run time focus moves
        /// to the editor, or to the container in DropdownList style.
        /// </summary>
        void _contentControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (DesignMode)
            {
                Point p = new Point(e.X, e.Y);
                p = _simpleContent.PointToScreen(p);
                p = PointToClient(p);
                IntPtr lParam = Win32.IntPtrFromPoint(p);
                Win32.SendMessage(Handle, 0x0201, IntPtr.Zero, lParam);
            }
            else
            {
                if (this.ComboStyle != ComboStyleEnum.DropdownList)
                {
                    if (_contentControl != null)
                        _contentControl.Focus();
                }
                else
                {
                    this.Focus();
                }
            }
        }

        /// <summary>
        /// Re-raises a click on the simple-style list as this control's Click.
        /// </summary>
        void _contentControl_Click(object sender, EventArgs e)
        {
            OnClick(e);
        }

        internal virtual void ApplyDropDownControl(Control value)
        {
        }

        /// <summary>
        /// Gets or sets the <see cref="Control"/> shown in dropdown form.
        /// </summary>
        internal Control DropDownControl
        {
            get
            {
                // SimpleCombo's child list takes precedence; otherwise the popup's content is
                // returned, or null when there is no popup.
                if (_simpleContent != null)
                    return _simpleContent;
                if (dropDownForm != null)
                    return dropDownForm.Content;
                return null;
            }
            set
            {
                // The derived-type hook runs before placement and only for a non-null control.
                if (value != null)
                    ApplyDropDownControl(value);

                // In SimpleCombo style the list becomes a child of this control, with mouse-down
                // and click re-raised; in other styles it becomes the popup content, and Site is
                // passed on so design-time services reach it.
                if (this.ComboStyle == ComboStyleEnum.SimpleCombo)
                {
                    if (_simpleContent != null)
                    {
                        SuspendLayout();
                        _simpleContent.MouseDown -= new MouseEventHandler(_contentControl_MouseDown);
                        _simpleContent.Click -= new EventHandler(_contentControl_Click);
                        Controls.Remove(_simpleContent);
                        ResumeLayout(false);
                    }
                    _simpleContent = value;
                    if (_simpleContent != null)
                    {
                        _simpleContent.MouseDown += new MouseEventHandler(_contentControl_MouseDown);
                        _simpleContent.Click += new EventHandler(_contentControl_Click);
                        Controls.Add(_simpleContent);
                    }
                }
                else
                {
                    _simpleContent = null;
                    if (dropDownForm != null)
                    {
                        dropDownForm.Content = value;
                        dropDownForm.Site = Site;
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the control's text can be changed by the user.
        /// </summary>
        [C1Category("Behavior"),
        C1Description("ComboBoxContainer.AutoSize", "Determines whether or not the combo height can be resized."),
        DefaultValue(true), EditorBrowsable(EditorBrowsableState.Always), Browsable(true), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override bool AutoSize
        {
            get
            {
                return _autoSize;
            }
            set
            {
                if (value != _autoSize)
                {
                    _autoSize = value;
                    // UpdateHeight re-applies the height rule immediately for the new mode.
                    UpdateHeight();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the control should display text from right to left.
        /// </summary>
        [C1Category("Appearance"),
        C1Description("ComboBoxContainer.RightToLeft", "When True, applies right to left text functionality.")]
        public override RightToLeft RightToLeft
        {
            get
            {
                return base.RightToLeft;
            }
            set
            {
                // Right-to-left is pushed to the content and drop-down controls, and a layout
                // swaps the button to the other side of the content.
                base.RightToLeft = value;
                Control dd = this.DropDownControl;
                if (_contentControl != null)
                    _contentControl.RightToLeft = value;
                if (dd != null)
                    dd.RightToLeft = value;
                PerformLayout();
            }
        }

        /// <summary>
        /// Gets or sets the border style for the control.
        /// </summary>
        [DefaultValue(BorderStyle.Fixed3D),
        C1Category("Appearance"),
        C1Description("ComboBoxContainer.BorderStyle", "Returns or sets the border style for the control.")]
        public BorderStyle BorderStyle
        {
            get
            {
                return _borderStyle;
            }

            set
            {
                if (value != _borderStyle)
                {
                    _borderStyle = value;

                    // BorderStyleChanged is raised before the height is recomputed, so handlers
                    // see the old size.
                    OnBorderStyleChanged(EventArgs.Empty);

                    // With AutoSize on, the height grows or shrinks with the border. Otherwise
                    // SetBoundsCore re-runs with the current height, so the content height absorbs
                    // the change: at height 21, going from Fixed3D to FixedSingle changes it from
                    // 21 - 6 = 15 to 21 - 4 = 17.
                    if (_autoSize)
                        UpdateHeight();
                    else
                    {
                        this.SetBoundsCore(Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height, BoundsSpecified.Height);
                        PerformLayout();
                    }
                }
                // Invalidate runs even when the value is unchanged.
                Invalidate();
            }
        }
        /// <summary>
        /// Gets the width for the combo button. 
        /// </summary>
        [C1Description("ComboBoxContainer.ButtonWidth", "Gets the width for the combo button.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public int ButtonWidth
        {
            get
            {
                // Themed styles always use a 14-pixel button, whatever width was stored.
                if (UsesOfficeStyle)
                    return 14;
                return _buttonWidth;
            }
            set
            {
                // Widths below 4 are ignored without an error; an accepted change calls OnLayout
                // directly with no affected control.
                if (value < 4)
                    return;
                if (value != _buttonWidth)
                {
                    _buttonWidth = value;
                    OnLayout(new LayoutEventArgs((Control)null, ""));
                }
            }
        }
        /// <summary>
        /// Returns or sets a value indicating the display type and behavior of the control.
        /// </summary>
        [C1Category("Appearance"),
        C1Description("ComboBoxContainer.ComboStyle", "Returns or sets a value indicating the display type and behavior of the control."),
        DefaultValue(ComboStyleEnum.DropdownCombo)]
        public ComboStyleEnum ComboStyle
        {
            get
            {
                return _comboStyle;
            }

            set
            {
                if (value != _comboStyle)
                {
                    try
                    {
                        Control oldControl = this.DropDownControl;
                        ComboStyleEnum oldStyle = _comboStyle;
                        // Switching into or out of SimpleCombo moves the list between the popup
                        // and this control's children. It is detached under the old style so the
                        // matching branch of DropDownControl releases it, the style changes, and
                        // it is reattached under the new style before the height is recomputed.
                        // For example, DropdownCombo to SimpleCombo clears the popup content and
                        // then adds the list as a child.
                        if (value == ComboStyleEnum.SimpleCombo || oldStyle == ComboStyleEnum.SimpleCombo)
                        {
                            this.DropDownControl = null;
                        }
                        _comboStyle = value;
                        if (value == ComboStyleEnum.SimpleCombo || oldStyle == ComboStyleEnum.SimpleCombo)
                        {
                            SuspendLayout();
                            this.DropDownControl = oldControl;
                            ResumeLayout(false);
                            UpdateHeight();
                        }
                        // Only transitions involving DropdownList re-run ApplyContentControl.
                        if (value == ComboStyleEnum.DropdownList || oldStyle == ComboStyleEnum.DropdownList)
                            ApplyContentControl(_contentControl);

                        (_contentControl as EditorCtrl).VerticalAlign = GetVerticalAlign();
                        OnComboBoxStyleChanged(EventArgs.Empty);
                    }
                    catch
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets the ContextMenuStrip associated with this control.
        /// </summary>
        [C1Description("ComboBoxContainer.ContextMenuStrip", "Gets or sets the ContextMenuStrip associated with this control.")]
        public override ContextMenuStrip ContextMenuStrip
        {
            get
            {
                // The menu lives on the content control when one exists, since that window covers
                // most of the surface; the setter writes both so either window shows it.
                if (_contentControl != null)
                    return _contentControl.ContextMenuStrip;
                return base.ContextMenuStrip;
            }
            set
            {
                if (_contentControl != null)
                {
                    _contentControl.ContextMenuStrip = value;
                }
                base.ContextMenuStrip = value;
            }
        }
        /// <summary>
        /// Returns or sets whether the drop-down window is visible.
        /// </summary>
        [Browsable(false), DefaultValue(false), C1Category("Display"),
        C1Description("ComboBoxContainer.DroppedDown", "Returns or sets whether the drop-down window is visible.")]
        public bool DroppedDown
        {
            get
            {
                return _isDroppedDown;
            }

            set
            {
                if (value != _isDroppedDown)
                {
                    // In SimpleCombo the list is always visible, so only the flag flips and no
                    // popup or events are involved.
                    if (ComboStyle == ComboStyleEnum.SimpleCombo)
                    {
                        _isDroppedDown = value;
                        return;
                    }
                    // PerformDropDown and PerformCloseUp can decline, for example with no list or
                    // a cancelled BeforeOpen, leaving the flag unchanged.
                    if (value)
                        PerformDropDown();
                    else
                        PerformCloseUp();
                }
            }
        }
        /// <summary>
        /// Returns true if the combo box has current focus 
        /// whether it's the selecting control or the drop down list,
        /// otherwise returns false.
        /// </summary>
        public override bool Focused
        {
            get
            {
                // Redirected to ContainsFocus so focus inside the popup still counts as focus on
                // the combo.
                return ContainsFocus;
            }
        }
        /// <summary>
        /// Controls the 3D look of the combo box.
        /// </summary>
        [C1Category("Appearance"),
        DefaultValue(FlatModeEnum.Standard),
        C1Description("ComboBoxContainer.FlatStyle", "Controls the 3D look of the combo box.")]
        public FlatModeEnum FlatStyle
        {
            get
            {
                return _flatMode;
            }

            set
            {
                if (value != _flatMode)
                {
                    _flatMode = value;                    
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Returns or sets the length between the edit portion and the dropdown portion.
        /// </summary>
        [DefaultValue(2), C1Category("Display"),
        C1Description("ComboBoxContainer.GapHeight", "Returns or sets the length between the edit portion and the dropdown portion of the combo box.")]
        public int GapHeight
        {
            get
            {
                return _gapHeight;
            }

            set
            {
                // Negative values are rejected by throwing. A change relays out, which moves the
                // simple-style list and, through GetPopupLocation, the popup offset on the next
                // drop-down.
                if (value < 0)
                    throw new ArgumentNullException();
                if (value != _gapHeight)
                {
                    _gapHeight = value;
                    PerformLayout();
                }
            }
        }
        /// <summary>
        /// Gets a value indicating whether the control or 
        /// any of its child controls currently has the focus.
        /// </summary>
        public bool ContainsFocus
        {
            get
            {
                // The popup is not among this control's children, so base.ContainsFocus alone
                // cannot see focus inside it.
                if (base.ContainsFocus)
                    return true;
                if (dropDownForm != null && dropDownForm.ContainsFocus)
                    return true;
                return false;
            }
        }
        /// <summary>
        /// Gets or sets content height.
        /// </summary>
        public virtual int ContentHeight
        {
            get
            {
                // The read has a side effect: under AutoSize the font-derived value replaces the
                // stored one, so a later switch to manual sizing starts from it.
                if (_autoSize && _contentControl != null)
                    _contentHeight = _contentControl.Font.Height + 2;
                return _contentHeight;
            }
            set
            {
                // Ignored while AutoSize is on, except in SimpleCombo style where the content
                // height can still be set.
                if (AutoSize && ComboStyle != ComboStyleEnum.SimpleCombo)
                {
                    return;
                }
                if (value != _contentHeight)
                {
                    _contentHeight = value;
                    UpdateHeight();
                }
            }
        }
        /// <summary>
        /// This method returns true when the ContentHeight property should be serialized.
        /// </summary>
        /// <returns>true if should be serialized; otherwise false</returns>
        protected virtual bool ShouldSerializeContentHeight()
        {
            bool result = true;

            // Serialized only when it differs from the font-derived value; with no content control
            // or font it is always serialized.
            if (_contentControl != null && _contentControl.Font != null)
                result = !(_contentHeight == _contentControl.Font.Height + 2);

            return result;
        }

        /// <summary>
        /// Resets the ContentHeight to default value.
        /// </summary>
        protected virtual void ResetContentHeight()
        {
            // Restores the font-derived value without calling UpdateHeight, so the control's
            // height is not changed until the next layout or height update.
            if (_contentControl != null && _contentControl.Font != null)
                _contentHeight = _contentControl.Font.Height + 2;
        }
        /// <summary>
        /// Returns or sets the height of the dropped down.
        /// </summary>
        [DefaultValue(100),
        C1Category("Display"),
        C1Description("ComboBoxContainer.Display", "Returns or sets the height of the dropped down.")]
        public virtual int DropDownHeight
        {
            get
            {
                return _dropDownHeight;
            }
        }

        /// <summary>
        /// Returns or sets the width of the dropped down. 
        /// </summary>
        [DefaultValue(0),
        C1Category("Display"),
        C1Description("ComboBoxContainer.Display", "Returns or sets the width of the dropped down.")]
        public virtual int DropDownWidth
        {
            get
            {
                return _dropDownWidth;
            }
            set
            {
                if (value != _dropDownWidth)
                {
                    _dropDownWidth = value;
                }
            }
        }
        /// <summary>
        /// Returns or sets the dropdown position.
        /// </summary>
        [DefaultValue(DropdownPositionEnum.DefaultPosition),
        C1Description("ComboBoxContainer.DropdownPosition", "Returns or sets the dropdown position."), C1Category("Display")]
        public DropdownPositionEnum DropdownPosition
        {
            get
            {
                return _dropdownPosition;
            }
            set
            {
                // Values outside the enum throw InvalidEnumArgumentException; a valid change
                // repositions the popup at once if it is open.
                if (!Enum.IsDefined(typeof(DropdownPositionEnum), value))
                {
                    throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(DropdownPositionEnum));
                }
                if (value != _dropdownPosition)
                {
                    _dropdownPosition = value;
                    UpdatePopupFormLocation();
                }
            }
        }
        private void SetToolTip()
        {
            // Tooltips are not installed in design mode. Empty text removes every registration but
            // keeps the ToolTip object for reuse.
            if (DesignMode)
                return;

            if (string.IsNullOrEmpty(ToolTip))
            {
                if(_tooltip != null)
                    _tooltip.RemoveAll();
                return;
            }

            if (_tooltip == null)
                _tooltip = new ToolTip();
            // The text is registered on both windows because the content control covers most of
            // the surface and would otherwise show no tip.
            if (_contentControl != null)
                _tooltip.SetToolTip(_contentControl, ToolTip);
            _tooltip.SetToolTip(this, ToolTip);
        }
        /// <summary>
        /// Gets or sets the tooltip text.
        /// </summary>
        [DefaultValue(""),
        C1Description("ComboBoxContainer.ToolTip", "Gets or sets the tooltip text."),
        C1Category("Behavior")]
        public string ToolTip
        {
            get
            {
                return _toolTip;
            }
            set
            {
                if (_toolTip != value)
                {
                    _toolTip = value;
                    SetToolTip();
                }
            }
        }
        /// <summary>
        /// Returns or sets a value indicating the radii of the control corners;
        /// </summary>
        [DefaultValue(0),
        C1Category("Appearance"),
        C1Description("ComboBoxContainer.Corners", "The radii of the control corners.")]
        public int Corners
        {
            get
            {
                return _corners;
            }
            set
            {
                // The value is clamped into 0..5, so 8 becomes 5 and -3 becomes 0; the Region and
                // the drawing then follow.
                int newVal = value;
                if (newVal > 5)
                    newVal = 5;
                if (newVal < 0)
                    newVal = 0;
                if (_corners != newVal)
                {
                    _corners = newVal;
                    UpdateRegion();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Returns or sets a value indicating the radii of the drop down form corners.
        /// </summary>
        [DefaultValue(0),
        C1Category("Appearance"),
        C1Description("ComboBoxContainer.DropDownCorners", "The radii of the drop down form corners.")]
        public int DropDownCorners
        {
            // Passed straight to the popup with no clamping here.
            get { return dropDownForm.CornerRadius; }
            set { dropDownForm.CornerRadius = value; }
        }

        /// <summary>
        /// Processes key events for controls hosted inside combo boxes.
        /// </summary>
        /// <param name="m">The Message.</param>
        /// <returns>Always false.</returns>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            // Always reports key messages as unhandled, so keys from child windows are not
            // consumed here.
            return false;
        }

        /// <summary>
        /// Determines whether the specified key is a regular input key.
        /// </summary>
        /// <param name="keyData">One of the Keys values.</param>
        /// <returns>True if the specified key is a regular input key.</returns>
        protected override bool IsInputKey(Keys keyData)
        {
            // Tab counts as input except in DropdownList. Escape and Enter count as input only in
            // DropdownList right after HandleDropDownKey closed the popup with Tab or Escape.
            // Every other key is input.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Tab:
                    return this.ComboStyle != ComboStyleEnum.DropdownList;
                case Keys.Escape:
                case Keys.Enter:
                    return ComboStyle == ComboStyleEnum.DropdownList && _escapePressed;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Returns a value indicating whether the ASCII code of a key is a normal input key. 
        /// </summary>
        /// <param name="charCode">The character to test.</param>
        /// <returns>A value indicating whether the ASCII code of a key is a normal input key.</returns>
        protected override bool IsInputChar(System.Char charCode)
        {
            // Character code 27 stops being an input character while the list is open; every other
            // character is always input.
            return charCode != 27 || !this.DroppedDown;
        }

        /// <summary>
        /// Called when a key is processed.
        /// </summary>
        /// <param name="m">The Message.</param>
        /// <returns>True if key is processed.</returns>
        public override bool PreProcessMessage(ref Message m)
        {
            switch (m.Msg)
            {
                case (int)Win32.WM_KEYDOWN:
                case (int)Win32.WM_SYSKEYDOWN:
                    {
                        Keys keyData;
                        // The virtual key from WParam is combined with the modifiers currently
                        // held, so Shift+Tab arrives as Tab | Shift.
                        KeyEventArgs e = new KeyEventArgs((Keys)(int)m.WParam | ModifierKeys);
                        keyData = (Keys)(int)m.WParam | ModifierKeys;
                        // For editable styles, when the message is still unhandled, Return and
                        // Escape are forced to count as input and other keys are tested with
                        // IsInputKey. Input keys are processed as key events first and then passed
                        // to HandleDropDownKey, which may close the popup.
                        if (ComboStyle != ComboStyleEnum.DropdownList && m.Result == IntPtr.Zero)
                        {
                            bool isInput;
                            switch (keyData & Keys.KeyCode)
                            {
                                case Keys.Return:
                                case Keys.Escape:
                                    isInput = true;
                                    break;
                                default:
                                    isInput = IsInputKey(keyData);
                                    break;
                            }
                            if (isInput)
                            {
                                bool res = ProcessKeyMessage(ref m);
                                HandleDropDownKey(e);
                                return res;
                            }
                        }
                        // DropdownList and non-input keys only get the drop-down handling before
                        // the base pre-processing.
                        HandleDropDownKey(e);
                        break;
                    }
                case (int)Win32.WM_KEYUP:
                case (int)Win32.WM_SYSKEYUP:
                    if (m.Result == IntPtr.Zero)
                        return ProcessKeyMessage(ref m);
                    break;
                case (int)Win32.WM_CHAR:
                case (int)Win32.WM_SYSCHAR:
                case (int)Win32.WM_IME_CHAR:
                    // The escape character that follows an escape key-down which closed the popup
                    // is consumed here; in editable styles other characters are dispatched as key
                    // events when not already handled.
                    char c = (char)(int)m.WParam;
                    if (c == (char)Keys.Escape && _escapePressed)
                        return true; // special flags set in HandleDropDownKey method, needed to commit escape handling in editor
                    if (ComboStyle != ComboStyleEnum.DropdownList)
                    {
                        if (IsInputChar(c))
                        {
                            if (m.Result == IntPtr.Zero)
                                return ProcessKeyMessage(ref m);
                        }
                    }
                    break;
            }
            return base.PreProcessMessage(ref m);
        }

        private void UpdateRegion()
        {
            // The old Region is disposed and cleared first. With no corner radius the control
            // stays rectangular; otherwise a rounded path built from the client rectangle clips
            // the window.
            if (Region != null)
            {
                Region.Dispose();
            }
            Region = null;
            if (Corners == 0)
                return;
            Rectangle rc = ClientRectangle;
            using (GraphicsPath path = DrawUtil.CreatePath((C1.Framework.Corners)Corners, false, rc))
            {
                Region = new Region(path);
            }
        }
        /// <summary>
        /// Raises the Resize event and updates region if needed.
        /// </summary>
        /// <param name="e">The EventArgs.</param>
        protected override void OnSizeChanged(EventArgs e)
        {
            // The rounded Region is built from the client size, so it must be rebuilt after every
            // resize.
            base.OnSizeChanged(e);
            UpdateRegion();
        }
        /// <summary>
        /// Raises the Open event.
        /// </summary>
        /// <param name="e">The EventArgs.</param>
        protected virtual void OnOpen(EventArgs e)
        {
            if (Open != null)
                Open(this, e);
        }
        /// <summary>
        /// Raises the BeforeOpen event.
        /// </summary>
        /// <param name="e">The EventArgs.</param>
        protected virtual void OnBeforeOpen(CancelEventArgs e)
        {
            // A handler setting Cancel stops PerformDropDown before anything is sized or shown.
            if (BeforeOpen != null)
                BeforeOpen(this, e);
        }
        /// <summary>
        /// Raises the Close event.
        /// </summary>
        /// <param name="e">The EvenArgs.</param>
        protected virtual void OnClose(EventArgs e)
        {
            if (Close != null)
                Close(this, e);
        }
        /// <summary>
        /// Raises the BorderStyleChanged event.
        /// </summary>
        /// <param name="e">The EventArgs.</param>
        protected virtual void OnBorderStyleChanged(EventArgs e)
        {
            if (BorderStyleChanged != null)
                BorderStyleChanged(this, e);
        }
        /// <summary>
        /// Raises the ComboStyleChanged event.
        /// </summary>
        /// <param name="e">The Eventargs.</param>
        protected virtual void OnComboBoxStyleChanged(EventArgs e)
        {
            if (ComboStyleChanged != null)
                ComboStyleChanged(this, e);
        }

        /// <summary>
        /// Raises the OnHandleCreated event.
        /// </summary>
        /// <param name="e">The EventArgs.</param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The height can only be applied meaningfully once the window exists, so it is
            // recomputed here.
            UpdateHeight();
        }

        /// <summary>
        /// Raises the Layout event.
        /// </summary>
        /// <param name="levent">The LayoutEventArgs.</param>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            SuspendLayout();
            // When the content control itself was resized, its new height becomes ContentHeight;
            // the setter ignores this under AutoSize unless the style is SimpleCombo.
            if (_contentControl != null && levent.AffectedControl == _contentControl
                && levent.AffectedProperty == "Size")
                ContentHeight = _contentControl.Height;
            UpdateButtonContentRect();
            if (_contentControl != null)
                _contentControl.Bounds = _contentRect;

            // The simple-style list fills the rest of the control below the content strip and gap.
            // With Height 120, a Fixed3D border of 3, content 15 and gap 2, it gets y = 3 + 15 + 2
            // = 20, height 120 - 6 - 15 - 2 = 97 and width Width - 6.
            if (ComboStyle == ComboStyleEnum.SimpleCombo && _simpleContent != null)
            {
                Rectangle rc = _contentRect;
                rc.Offset(0, _contentRect.Height + _gapHeight);
                rc.Width = Width - BorderDelta * 2;
                rc.Height = Height - BorderDelta * 2 - _contentRect.Height - _gapHeight;
                _simpleContent.Bounds = rc;
                _simpleContent.Show();
            }
            // Refresh repaints synchronously on every layout pass, so the rectangles computed
            // above are used at once.
            Refresh();
            ResumeLayout(false);
        }

        /// <summary>
        /// Processes a dialog key.
        /// </summary>
        /// <param name="keyData">One of the Keys values that represents the key to process.</param>
        /// <returns>True if the key was processed by the control.</returns>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            _processingDialogKey = true;
            if (keyData == (Keys.Shift | Keys.Tab) && _contentControl != null && _contentControl.Visible == true)
            {
                // Editors might be able to process these keys for their  own purpose
                base.ProcessDialogKey(keyData);
            }
            // The flag stays set for the whole base call so WM_SETFOCUS raised during tab
            // navigation does not redirect focus into the content.
            bool result = base.ProcessDialogKey(keyData);
            _processingDialogKey = false;
            return result;
        }

        /// <summary>
        /// Raises the KeyDown event.
        /// </summary>
        /// <param name="e">The KeyEventArgs.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // The base runs first, so a KeyDown handler that sets Handled keeps the popup from
            // reacting to the key.
            HandleDropDownKey(e);
        }

        internal void HandleDropDownKey(KeyEventArgs e)
        {
            // The escape flag is cleared on every call; each early return below leaves it false.
            _escapePressed = false;

            // These keys will commit escape if editor doesn't want to host them,
            // as they would not reach OnKeyDown event in editor
            if (ComboStyle == ComboStyleEnum.SimpleCombo)
            {
                return;
            }

            if (!this.DroppedDown || e.Handled)
            {
                return;
            }

            bool _resetDroppedDown = false;
            // Only the low 16 bits, the key code, are compared, so Shift+Tab closes the list just
            // like Tab.
            int keyCode = ((int)e.KeyData & 0xFFFF);
            if (keyCode == (int)Keys.Tab)
            {
                _resetDroppedDown = true;
            }
            if (keyCode == (int)Keys.Escape)
            {
                _resetDroppedDown = true;
            }

            // Tab and Escape close the open list and set the escape flag. Any other key assigns
            // true, which changes nothing because the list is already open.
            _escapePressed = _resetDroppedDown;
            DroppedDown = !_resetDroppedDown;
        }

        /// <summary>
        /// Processes the mouse enter event.
        /// </summary>
        /// <param name="e">The EventArgs.</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            // Hover is added to the button state only when the cursor enters directly over the
            // button.
            if (MouseOverButton())
            {
                ButtonStateEnum state = _tracking;
                state |= ButtonStateEnum.Hover;
                ButtonTrackingState = state;
            }
            // MouseEnter is raised once per visit; moving between this control and its content
            // child does not raise it again.
            if (_mouseOverControl == true)
            {
                _mouseOverControl = false;
                base.OnMouseEnter(e);
            }
            RefreshColors();
        }
        /// <summary>
        /// Updates the content colors depending on the visual style.
        /// </summary>
        internal virtual void RefreshColors()
        {
            // Without a content control there is nothing to recolour. Themed styles give the
            // content a hot background while hovered or focused; other styles reset it to the
            // window colour.
            if (_contentControl == null) return;
            if (UsesOfficeStyle)
            {
                bool mouseOnControl = IsMouseHovering() || Focused;
                _contentControl.BackColor = Theme.BackColor((
                    mouseOnControl) ? ThemeState.Hot : ThemeState.Normal);
            }
            else
            {
                _contentControl.BackColor = SystemColors.Window;
            }
            Invalidate();
        }
        internal Color GetBackgroundColor()
        {
            if (UsesOfficeStyle)
            {
                return Theme.BackColor(ThemeState.Normal);
            }
            return SystemColors.Window;
        }
        internal Color GetTextColor()
        {
            return SystemColors.WindowText;
        }
        internal Color GetBorderColor()
        {
            // Custom colours take precedence, then the system theme's border colour when the
            // system flat style is active and visual styles are enabled, then the standard
            // window-frame colour.
            if (useCustomColors)
                return customFrameColor;
            if (UsesSystemFlatStyle && VisualStyleHelper.IsVisualStylesEnabled())
            {
                return themeRenderer.GetColor(System.Windows.Forms.VisualStyles.ColorProperty.BorderColor);
            }
            return SystemColors.WindowFrame;
        }
        internal VerticalAlignEnum GetVerticalAlign()
        {
            // Only DropdownList centres the content vertically; editable styles keep text at the
            // top.
            if (ComboStyle == ComboStyleEnum.DropdownList)
                return VerticalAlignEnum.Middle;
            return VerticalAlignEnum.Top;
        }
        /// <summary>
        /// Processes the mouse leave event.
        /// </summary>
        /// <param name="e">The EventArgs.</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            // Hover is always removed from the button when the pointer leaves.
            ButtonStateEnum state = _tracking;
            state &= ~ButtonStateEnum.Hover;
            ButtonTrackingState = state;

            Point p = System.Windows.Forms.Control.MousePosition;
            p = PointToClient(p);
            // Moving onto the content child also produces a leave here, so MouseLeave is raised
            // only when the screen position is truly outside the client area.
            if (!ClientRectangle.Contains(p))
            {
                _mouseOverControl = true;

                base.OnMouseLeave(e);
            }
            RefreshColors();
        }

        /// <summary>
        /// Raises the MouseDown event.
        /// </summary>
        /// <param name="e">The MouseEventArgs.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // No drop-down interaction in SimpleCombo, when disabled or read-only, or when
            // CausesNormalValidation reports true.
            if (ComboStyle == ComboStyleEnum.SimpleCombo || !Enabled
                || ReadOnly)
                return;
            if (CausesNormalValidation())
                return;
            if ((e.Button & MouseButtons.Left) != 0)
            {
                Rectangle rect = _buttonRect;
                // With no visible content control the whole content strip plus the button is
                // clickable. Math.Min picks whichever rectangle starts further left, which covers
                // the right-to-left layout where the button sits first.
                if (_contentControl == null || !_contentControl.Visible)
                {
                    rect = new Rectangle(Math.Min(_contentRect.Left, _buttonRect.Left),
                        _contentRect.Top, _contentRect.Width + _buttonRect.Width, _contentRect.Height);
                }
                // A click outside the hot area, or any click while open, closes the list. A click
                // inside while closed presses the button if it was hit, captures the mouse so the
                // release is seen, and opens the list.
                if (!rect.Contains(e.X, e.Y) || DroppedDown)
                {
                    if (DroppedDown)
                    {
                        DroppedDown = false;
                        return;
                    }
                }
                else
                {
                    if (_buttonRect.Contains(e.X, e.Y))
                        ButtonTrackingState = ButtonStateEnum.Pushed | ButtonStateEnum.Hover;
                    Capture = true;
                    DroppedDown = true;
                }
            }
        }
        /// <summary>
        /// Raises the MouseUp event.
        /// </summary>
        /// <param name="e">The MouseEventArgs.</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (ComboStyle == ComboStyleEnum.SimpleCombo || !Enabled
                || ReadOnly)
                return;
            if (CausesNormalValidation())
                return;
            if ((e.Button & MouseButtons.Left) != 0)
            {
                // Releasing over the button clears both Pushed and Hover; a release elsewhere
                // leaves the state for the next move to correct.
                if (_buttonRect.Contains(e.X, e.Y))
                {
                    ButtonStateEnum state = _tracking;
                    state &= ~ButtonStateEnum.Pushed;
                    state &= ~ButtonStateEnum.Hover;

                    ButtonTrackingState = state;
                }
            }
            // Capture passes to the open drop-down control, so the following mouse input goes to
            // the list.
            if (DroppedDown && DropDownControl != null)
                DropDownControl.Capture = true;
        }
        /// <summary>
        /// Raises the MouseMove event.
        /// </summary>
        /// <param name="e">The MouseEventArgs.</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Any move over the control marks the visit as started.
            _mouseOverControl = false;            
            base.OnMouseMove(e);
            if (ComboStyle == ComboStyleEnum.SimpleCombo || !Enabled || ReadOnly)
                return;
            bool overButton = MouseOverButton();
            ButtonStateEnum newState = _tracking;
            if (overButton)
                newState |= ButtonStateEnum.Hover;
            else
                newState &= ~ButtonStateEnum.Hover;
            // While capture is held after a press, Pushed follows whether the cursor is over the
            // button. Once the pointer enters the open list's client area, capture moves to the
            // list so a press-drag-release can pick an item.
            if (Capture)
            {
                if ((e.Button & MouseButtons.Left) != 0)
                {
                    if (overButton)
                        newState |= ButtonStateEnum.Pushed;
                    else
                        newState &= ~ButtonStateEnum.Pushed;
                }

                ButtonTrackingState = newState;

                Control dd = DropDownControl;
                if (dd != null && ComboStyle != ComboStyleEnum.SimpleCombo && DroppedDown)
                {
                    Point pArg = PointToScreen(new Point(e.X, e.Y));
                    Point pScr = dd.PointToClient(pArg);
                    if (dd.ClientRectangle.Contains(pScr))
                        dd.Capture = true;
                }
            }
            else
            {
                ButtonTrackingState = newState;
            }
            RefreshColors();
        }

        /// <summary>
        /// Repositions the popup whenever it changes size.
        /// </summary>
        private void _form_Resize(object sender, EventArgs e)
        {
            UpdatePopupFormLocation();
        }
        /// <summary>
        /// Gets the flag indicating whether the flat mode is System and visual styles are supported.
        /// </summary>
        internal bool UsesSystemFlatStyle
        {
            // True only when FlatStyle is System and the platform supports visual styles.
            get { return _flatMode == FlatModeEnum.System && VisualStyleHelper.VisualStylesSupported; }
        }
        private void UpdatePopupFormLocation()
        {
            // A closed popup or SimpleCombo style has nothing to move.
            if (ComboStyle != ComboStyleEnum.SimpleCombo && DroppedDown)
            {
                dropDownForm.Location = GetPopupLocation();
            }
        }
        /// <summary>
        /// Returns location of the popup form.
        /// </summary>
        /// <returns>The location of the popup form in screen coordinates.</returns>
        protected virtual Point GetPopupLocation()
        {
            // With no drop-down control the result is Point.Empty.
            Control dropDownControl = this.DropDownControl;
            if (dropDownControl == null)
                return Point.Empty;

            // DefaultPosition is treated as RightDown, and under right-to-left the left and right
            // variants are swapped so the popup mirrors the layout.
            DropdownPositionEnum position = _dropdownPosition;
            if (position == DropdownPositionEnum.DefaultPosition)
                position = DropdownPositionEnum.RightDown;

            if (RightToLeft == RightToLeft.Yes)
            {
                switch (position)
                {
                    case DropdownPositionEnum.RightDown:
                        position = DropdownPositionEnum.LeftDown;
                        break;
                    case DropdownPositionEnum.RightUp:
                        position = DropdownPositionEnum.LeftUp;
                        break;
                    case DropdownPositionEnum.LeftDown:
                        position = DropdownPositionEnum.RightDown;
                        break;
                    case DropdownPositionEnum.LeftUp:
                        position = DropdownPositionEnum.RightUp;
                        break;
                }
            }

            Rectangle rcScr = Screen.GetWorkingArea(this);
            Point p = Point.Empty;
            // Down positions start just below the control plus the gap. If the list would pass the
            // working area's bottom it moves above the control, and back below if it would also
            // pass the top. With the control at screen y 900, height 21, gap 2, list 100 and
            // bottom 1000: 923 + 100 > 1000, so y becomes 900 - 102 = 798.
            if (position == DropdownPositionEnum.RightDown || position == DropdownPositionEnum.LeftDown)
            {
                p = new Point(0, Height + _gapHeight);
                // check bottom
                if (PointToScreen(p).Y + dropDownControl.Height > rcScr.Bottom)
                {
                    p = Point.Empty;
                    p.Offset(0, -(dropDownControl.Height + _gapHeight));
                    if (PointToScreen(p).Y < rcScr.Top)
                    {
                        p = new Point(0, Height + _gapHeight);
                    }
                }
                // The Right variants align the right edges: Width 121 and a list 200 wide give an
                // x offset of -79, so the list extends leftwards.
                if (position == DropdownPositionEnum.RightDown)
                    p.Offset(Width - dropDownControl.Width, 0);
            }
            else
            {
                // Up positions mirror the down rule: above first, below if the top would be cut,
                // and back above if both would overflow.
                p = new Point(0, -(dropDownControl.Height + _gapHeight));
                // check top
                if (PointToScreen(p).Y < rcScr.Top)
                {
                    p = new Point(0, Height + _gapHeight);
                    if (PointToScreen(p).Y + dropDownControl.Height > rcScr.Bottom)
                    {
                        p = new Point(0, -(dropDownControl.Height + _gapHeight));
                    }
                }
                if (position == DropdownPositionEnum.RightUp)
                    p.Offset(Width - dropDownControl.Width, 0);
            }
            // After conversion to screen coordinates the x position is pulled inside the working
            // area. The left test runs last, so a list wider than the screen starts at the left
            // edge.
            p = PointToScreen(p);
            if (p.X + dropDownControl.Width > rcScr.Right)
            {
                p.X = rcScr.Right - dropDownControl.Width;
            }
            if (p.X < rcScr.Left)
            {
                p.X = rcScr.Left;
            }
            return p;
        }
        /// <summary>
        /// Drops the form down.
        /// </summary>
        protected virtual void PerformDropDown()
        {
            // Opening requires a popup with content and a closed list; otherwise nothing happens.
            if(dropDownForm != null && dropDownForm.Content != null && !DroppedDown)
            {
                // A disposed popup is replaced with a new one carrying the current drop-down
                // control and its size, and the old popup drops its reference to that control.
                if (dropDownForm.IsDisposed)
                {
                    DropDownContainer oldForm = dropDownForm;
                    dropDownForm = new DropDownContainer(this, DropDownControl);
                    dropDownForm.Size = DropDownControl.Size;
                    oldForm.Content = null;
                }

                CancelEventArgs e = new CancelEventArgs(false);
                OnBeforeOpen(e);
                if (e.Cancel)
                    return;

                // The width comes from GetDropDownWidth, which falls back to the control width
                // when DropDownWidth is 0, and the height from DropDownHeight.
                dropDownForm.Content.Width = GetDropDownWidth();
                dropDownForm.Content.Height = DropDownHeight;

                dropDownForm.ShowAt(GetPopupLocation());
                // Index -8 is passed to SetWindowLong together with this control's handle. This
                // ties the popup window to this control's window.
                // Where the window API is missing (Mono off Windows) the popup stays unowned.
                try
                {
                    Win32.SetWindowLong(dropDownForm.Handle, -8, Handle);
                }
                catch (EntryPointNotFoundException)
                {
                }
                // The open flag is set only after the popup is shown. Focus then goes to the
                // editor, or to the container in DropdownList, so keystrokes keep reaching the
                // combo.
                _isDroppedDown = true;
                isOpening = true;
                if (ComboStyle != ComboStyleEnum.DropdownList)
                {
                    if (_contentControl != null)
                        _contentControl.Focus();
                }
                else
                {
                    Focus();
                }
                OnOpen(EventArgs.Empty);
                Invalidate();
                isOpening = false;
            }
        }
        /// <summary>
        /// Closes the dropped down form.
        /// </summary>
        protected virtual void PerformCloseUp()
        {
            if(dropDownForm != null && dropDownForm.Content != null && DroppedDown)
            {
                // Mouse capture is released on both the list and the container before hiding, so
                // no window keeps receiving mouse input for a hidden popup.
                if (dropDownForm.Content.Capture)
                    dropDownForm.Content.Capture = false;
                if (Capture)
                    Capture = false;
                // The flag is cleared before Hide and the Close event, so handlers already see the
                // list as closed.
                _isDroppedDown = false;
                dropDownForm.Hide();
                OnClose(EventArgs.Empty);
                Invalidate();
            }
        }
        private void DrawBorder(Graphics g)
        {
            // With rounded corners only a one-pixel rounded ring is filled, in the focus colour
            // while hovered or focused, and the style-specific borders are skipped.
            if (Corners > 0)
            {
                using (SolidBrush brush = new SolidBrush((IsMouseHovering() || Focused) ? focusBorderColor
                    : normalBorderColor))
                {
                    using (GraphicsPath path = DrawUtil.CreateBorderPath((C1.Framework.Corners)Corners, false, ClientRectangle, (Thickness)1))
                    {
                        g.FillPath(brush, path);
                    }
                }
                return;
            }
            // Themed styles draw their own border, hot while hovered; focus does not change it
            // here.
            if (UsesOfficeStyle)
            {
                ThemeState state = ThemeState.Normal;
                if (IsMouseHovering())
                    state = ThemeState.Hot;
                Theme.FillBorder(g, this.ClientRectangle, state);
                return;
            }
            // FixedSingle draws a flat line in the focus or normal colour. Fixed3D uses the system
            // theme's edit frame when available; in SimpleCombo a sunken frame surrounds the whole
            // control and the themed frame only the content strip. BorderStyle.None draws nothing.
            if (BorderStyle == BorderStyle.FixedSingle)
            {
                Color color = (IsMouseHovering() || Focused) ? focusBorderColor : normalBorderColor;
                ControlPaint.DrawBorder(g, ClientRectangle, color, ButtonBorderStyle.Solid);
            }
            else if (BorderStyle == BorderStyle.Fixed3D)
            {
                if (UsesSystemFlatStyle)
                {
                    bool disabled = !Enabled || ReadOnly;
                    if (_comboStyle == ComboStyleEnum.SimpleCombo)
                    {
                        ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.Sunken);
                        themeRenderer.DrawEdit(g, _contentRect, !disabled, Focused);
                    }
                    else
                    {
                        themeRenderer.DrawEdit(g, ClientRectangle, !disabled, Focused);
                    }
                }
                else
                {
                    ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.Sunken);
                }
            }
        }

        /// <summary>
        /// Determines whether the mouse is over the button.
        /// </summary>
        /// <returns>True if mouse is over the button, otherwise false.</returns>
        private bool MouseOverButton()
        {
            // SimpleCombo has no button. The cursor position is read from the screen and
            // converted, so this also works when called outside a mouse event.
            if (_comboStyle == ComboStyleEnum.SimpleCombo)
                return false;
            Point p = System.Windows.Forms.Control.MousePosition;
            p = PointToClient(p);
            return _buttonRect.Contains(p);
        }

        /// <summary>
        /// Determines whether the mouse is over the control.
        /// </summary>
        /// <returns>True if mouse is over the control and no button is pressed.</returns>
        internal bool IsMouseHovering()
        {
            // Hover requires the cursor inside the client area with no mouse button held, so hover
            // styling drops while dragging; it is always false in SimpleCombo.
            if (_comboStyle == ComboStyleEnum.SimpleCombo)
                return false;
            Point p = System.Windows.Forms.Control.MousePosition;
            p = PointToClient(p);
            return ClientRectangle.Contains(p) && System.Windows.Forms.Control.MouseButtons == MouseButtons.None;
        }

        /// <summary>
        /// Reports whether the container's active control is this control or its content.
        /// RenderButton uses it to keep the themed button lit while focus is inside the combo.
        /// </summary>
        private bool ContextMenuIsVisible()
        {
            IContainerControl c = GetContainerControl();
            if (c != null && c.ActiveControl != null)
            {
                if (c.ActiveControl == _contentControl || c.ActiveControl == this)
                {
                    return true;
                }
            }
            return false;
        }

        internal Rectangle GetButtonRectangle()
        {
            if (ComboStyle == ComboStyleEnum.SimpleCombo)
                return Rectangle.Empty;
            return _buttonRect;
        }

        internal Rectangle GetContentRectangle()
        {
            return _contentRect;
        }

        private void RenderBackColor(PaintEventArgs e)
        {
            // The line is chosen by state with precedence disabled, then focused, then hovered,
            // then the outer line by default.
            BorderLine element = Colors.OuterBorder;
            if (!Enabled)
                element = Colors.FifthBorder;
            else if (Focused)
                element = Colors.ThirdBorder;
            else if (IsMouseHovering())
                element = Colors.SecondBorder;

            // An empty, transparent or zero-width line draws nothing.
            if (element.Color.IsEmpty || element.Color == Color.Transparent || element.Width == 0)
                return;
            // A horizontal line runs along the bottom between the image margins. Its y is Bottom -
            // max(1, width - bottom margin), so a 2-pixel line with no bottom margin on a 21-pixel
            // control sits at y 19. It is drawn last in OnPaint, so it lies on top.
            int lineWidth = element.Width;
            Point p1 = new Point(ClientRectangle.Left + Images.DefaultState.Margin.Left,
                ClientRectangle.Bottom - Math.Max(1, (lineWidth - Images.DefaultState.Margin.Bottom)));
            Point p2 = new Point(ClientRectangle.Right - Images.DefaultState.Margin.Right,
                p1.Y);
            using (Pen pen = new Pen(element.Color, lineWidth))
            {
                e.Graphics.DrawLine(pen, p1, p2);
            }
        }

        private void RenderButton(Graphics g)
        {
            // Nothing is drawn in SimpleCombo or before layout has given the button a size.
            if (_comboStyle == ComboStyleEnum.SimpleCombo)
                return;
            if (_buttonRect.Width <= 0 || _buttonRect.Height <= 0)
                return;
            ButtonStateEnum state = _tracking;
            if (!Enabled)
                state |= ButtonStateEnum.Inactive;

            // With custom colours and a base image, the image-based button replaces all the
            // style-specific drawing.
            if (useCustomColors && Images.BaseImage != null)
            {
                RenderResetButton(g, state);
                return;
            }

            // Flat mode never shows hover on the button.
            if (_flatMode == FlatModeEnum.Flat)
                state &= ~ButtonStateEnum.Hover;

            Rectangle rect;
            if (UsesOfficeStyle)
            {
                // The themed button is grown by 1 pixel horizontally and 2 vertically and shifted
                // one pixel toward the outer edge so it covers the border.
                rect = _buttonRect;
                rect.Inflate(1,2);
                rect.Offset((RightToLeft == RightToLeft.Yes) ? -1 : 1, 0);
                // When neither hovered nor holding focus, or when read-only, the button area is
                // filled with the window colour and a plain arrow is drawn. Otherwise the state
                // precedence is open (Checked), then pushed (Selected), then hover (Hot).
                if ((!IsMouseHovering() && !ContextMenuIsVisible()) || _readOnly)
                {
                    g.FillRectangle(SystemBrushes.Window, _buttonRect);
                    Theme.DrawDropDownButton(g, rect, true, ButtonPaintState.Normal);
                }
                else
                { 
                    ButtonPaintState colorState = ButtonPaintState.Normal;
                    if ((state & ButtonStateEnum.Hover) != 0)
                        colorState = ButtonPaintState.Hot;
                    if ((state & ButtonStateEnum.Pushed) != 0)
                        colorState = ButtonPaintState.Selected;
                    if (DroppedDown)
                        colorState = ButtonPaintState.Checked;
                    Theme.FillDropDownButton(g, rect, colorState);
                }
            }
            else if (UsesSystemFlatStyle)
            {
                // Disabled wins over everything; otherwise Pressed overrides Hot because it is
                // tested second.
                ButtonDrawState buttonStyle = ButtonDrawState.Normal;
                if (((int)state & (int)ButtonStateEnum.Inactive) > 0)
                    buttonStyle = ButtonDrawState.Disabled;
                else
                {
                    if (((int)state & (int)ButtonStateEnum.Hover) > 0)
                        buttonStyle = ButtonDrawState.Hot;
                    if (((int)state & (int)ButtonStateEnum.Pushed) > 0)
                        buttonStyle = ButtonDrawState.Pressed;
                }

                // modify the rect to synching with std behavior
                rect = _buttonRect;
                // The rectangle is grown and nudged outward by an amount that depends on the
                // border width, so the themed button lines up with the frame.
                if (BorderStyle == BorderStyle.Fixed3D)
                {
                    rect.Inflate(1, 2);
                    if (RightToLeft == RightToLeft.No)
                        rect.X += 1;
                    else
                        rect.X -= 1;

                }
                else if (BorderStyle == BorderStyle.FixedSingle)
                {
                    rect.Inflate(0, 1);
                    if (RightToLeft == RightToLeft.No)
                        rect.X += 1;
                    else
                        rect.X -= 1;
                }

                themeRenderer.DrawComboBox(g, rect, buttonStyle);
            }
            else
            {
                // Without custom colours a default colour scheme is used; otherwise the cache's
                // default foreground, background and border colours are applied.
                ColorScheme scheme;
                if (!this.useCustomColors)
                    scheme = new ColorScheme();
                else
                {
                    scheme = new ColorScheme(Images.DefaultState.ForeColor,
                        Images.DefaultState.BackColor,
                        Images.DefaultState.BorderColor);
                }
                FlatButtonPainter.DrawFlatComboButton(g, _flatMode, _buttonRect, state, scheme);
            }
        }

        private void RenderResetButton(Graphics g, ButtonStateEnum state)
        {
            Rectangle rect = _buttonRect;

            // Disabled wins; otherwise Pressed overrides Hot because it is tested second.
            ButtonDrawState buttonStyle = ButtonDrawState.Normal;
            if (((int)state & (int)ButtonStateEnum.Inactive) > 0)
                buttonStyle = ButtonDrawState.Disabled;
            else
            {
                if (((int)state & (int)ButtonStateEnum.Hover) > 0)
                    buttonStyle = ButtonDrawState.Hot;
                if (((int)state & (int)ButtonStateEnum.Pushed) > 0)
                    buttonStyle = ButtonDrawState.Pressed;
            }
            Color bkgrClr = Images.GetBackColor(buttonStyle);
            Image btnImage = Images.GetImage(buttonStyle);
            Color lineClr = Images.GetBorderColor(buttonStyle);
            Thickness drawMargin = Images.GetMargin(buttonStyle);

            using (Brush b = new SolidBrush(bkgrClr))
            {
                g.FillRectangle(b, rect);
            }
            // The image is centred in the button: a rectangle starting at 100 and 18 wide with an
            // 8-pixel image gives x = 100 + 9 - 4 = 105.
            int drawX = rect.Left + rect.Width / 2 - btnImage.Width / 2;
            int drawY = rect.Top + rect.Height / 2 - btnImage.Height / 2;
            g.DrawImage(btnImage, new Point(drawX, drawY));

            // border drawing
            if (Corners > 0)
            {
                using (GraphicsPath path = DrawUtil.CreateBorderPath((C1.Framework.Corners)Corners, false, rect, drawMargin))
                {
                    using (SolidBrush brush = new SolidBrush(lineClr))
                    {
                        g.FillPath(brush, path);
                    }
                }
                return;
            }
            if (drawMargin.Left > 0)
            {
                using (Pen pen = new Pen(lineClr, drawMargin.Left))
                {
                    Point p1 = new Point(rect.Left, rect.Top);
                    Point p2 = new Point(rect.Left, rect.Bottom - drawMargin.Bottom);
                    g.DrawLine(pen, p1, p2);
                }
            }
            if (drawMargin.Top > 0)
            {
                using (Pen pen = new Pen(lineClr, drawMargin.Top))
                {
                    Point p1 = new Point(rect.Left, rect.Top);
                    Point p2 = new Point(rect.Right - drawMargin.Right, rect.Top);
                    g.DrawLine(pen, p1, p2);
                }
            }
            if (drawMargin.Right > 0)
            {
                using (Pen pen = new Pen(lineClr, drawMargin.Right))
                {
                    Point p1 = new Point(rect.Right - drawMargin.Right, rect.Top);
                    Point p2 = new Point(rect.Right - drawMargin.Right, rect.Bottom - drawMargin.Bottom);
                    g.DrawLine(pen, p1, p2);
                }
            }
            if (drawMargin.Bottom > 0)
            {
                using (Pen pen = new Pen(lineClr, drawMargin.Bottom))
                {
                    Point p1 = new Point(rect.Right - drawMargin.Right, rect.Bottom - drawMargin.Bottom);
                    Point p2 = new Point(rect.Left, rect.Bottom - drawMargin.Bottom);
                    g.DrawLine(pen, p1, p2);
                }
            }
        }

        private void RenderGap(Graphics g)
        {
            // The gap only exists in SimpleCombo. It is painted with the parent's background so
            // the content and the list look like separate boxes.
            if (_comboStyle != ComboStyleEnum.SimpleCombo)
                return;
            if (_gapRect.Width <= 0 || _gapRect.Height <= 0)
                return;

            using (Brush b = new SolidBrush(Parent.BackColor))
            {
                g.FillRectangle(b, _gapRect);
            }
        }
        /// <summary>
        /// Hook for derived types, called at the end of OnPaint and directly on focus changes with
        /// a Graphics taken from the window handle.
        /// </summary>
        internal virtual void PaintOverlay(Graphics g, Rectangle r, bool focused)
        {
        }
        /// <summary>
        /// Raises the Paint event.
        /// </summary>
        /// <param name="e">The PaintEventArgs.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (_contentControl != null)
            {
                // The background follows the content control's colour. Without custom colours a
                // disabled or read-only combo uses SystemColors.Control, and in DropdownList a
                // focused combo with a hidden content control is highlighted with ActiveCaption.
                Color bcolor = _contentControl.BackColor;
                if (!useCustomColors)
                {
                    if (!Enabled || ReadOnly)
                        bcolor = SystemColors.Control;
                }
                if (ComboStyle == ComboStyleEnum.DropdownList)
                {
                    if (!_contentControl.Visible)
                    {
                        if (Focused)
                            bcolor = SystemColors.ActiveCaption;
                    }
                }
                e.Graphics.Clear(bcolor);
            }
            else
            {
                e.Graphics.Clear((Enabled) ? SystemColors.Window : SystemColors.Control);
            }


            RenderGap(e.Graphics);
            // Later drawing covers earlier drawing. With rounded corners the border ring is drawn
            // after the button so it trims the button's corners; otherwise the button is drawn
            // after the border and covers it.
            if (_corners > 0)
            {
                RenderButton(e.Graphics);
                DrawBorder(e.Graphics);
            }
            else
            {
                DrawBorder(e.Graphics);
                RenderButton(e.Graphics);
            }

            PaintOverlay(e.Graphics, _contentRect, Focused);
            RenderBackColor(e);
        }

        /// <summary>
        /// Raises the RightToLeftChanged event.
        /// </summary>
        /// <param name="e">The EventArgs.</param>
        protected override void OnRightToLeftChanged(EventArgs e)
        {
            base.OnRightToLeftChanged(e);
            PerformLayout();
        }
        private int BorderDelta
        {
            get
            {
                // Inset in pixels that each border style reserves on every side; it drives the
                // content rectangle and all the height formulas.
                switch (BorderStyle)
                {
                    case BorderStyle.FixedSingle:
                        return 2;
                    case BorderStyle.Fixed3D:
                        return 3;
                    default:
                        return 0;
                }
            }
        }
        private void UpdateButtonContentRect()
        {
            int borderWidth = BorderDelta;

            // Example: a 121 x 21 control, Fixed3D (3) and content height 15 give content (3, 3,
            // 115, 15). The button is grown to (2, 2, 117, 17) and then narrowed to 18 wide, and
            // the gap starts at y 18 with height 2. The content width drops to 97, and the button
            // moves to x = 121 - 18 - 3 + 1 = 101, overlapping the border by one pixel.
            _contentRect = ClientRectangle;
            _contentRect.Inflate(-borderWidth, -borderWidth);
            _contentRect.Height = _contentHeight;

            _buttonRect = _contentRect;
            _buttonRect.Inflate(1, 1);
            _buttonRect.Width = ButtonWidth;

            _gapRect = _contentRect;
            _gapRect.Offset(0, _contentRect.Height);
            _gapRect.Height = _gapHeight;

            if (ComboStyle == ComboStyleEnum.SimpleCombo)
            {
                _buttonRect = System.Drawing.Rectangle.Empty;
            }
            else
                _contentRect.Width -= ButtonWidth;

            // Under right-to-left the content is shifted right by the button width and the button
            // moves to the left inset. SimpleCombo has an empty button, so the shift is zero.
            if (RightToLeft == RightToLeft.Yes)
            {
                _contentRect.Offset(_buttonRect.Width, 0);
                _buttonRect.Location = new Point(borderWidth - 1, borderWidth - 1);
            }
            else
            {
                _buttonRect.Location = new Point(ClientRectangle.Width - ButtonWidth - borderWidth + 1, borderWidth - 1);
            }
        }
        private ButtonStateEnum ButtonTrackingState
        {
            get
            {
                return _tracking;
            }
            set
            {
                // Repainting is requested only for a real change and only when a button exists.
                if (value != _tracking)
                {
                    _tracking = value;
                    if (!_buttonRect.IsEmpty)
                        Invalidate();
                }
            }
        }
        /// <summary>
        /// Gets the width of the drop down.
        /// </summary>
        /// <returns>The drop down width, or the control width if none is set.</returns>
        internal virtual int GetDropDownWidth()
        {
            if (_dropDownWidth == 0)
                return Width;
            return _dropDownWidth;
        }

        internal void UpdateHeight()
        {
            // The height is the content strip plus twice the border inset, plus the list and gap
            // in SimpleCombo: 15 + 2 × 3 = 21, matching DefaultSize. Setting Height passes through
            // SetBoundsCore, which in other styles recomputes the value again under AutoSize.
            int newHeight = ContentHeight + BorderDelta * 2;
            if (ComboStyle == ComboStyleEnum.SimpleCombo && _simpleContent != null)
            {
                newHeight += _simpleContent.Height;
                newHeight += _gapHeight;
            }
            Height = newHeight;
        }
        /// <summary>
        /// Performs the work of setting the specified bounds of this control.
        /// </summary>
        /// <param name="x">x</param>
        /// <param name="y">y</param>
        /// <param name="width">width</param>
        /// <param name="height">height</param>
        /// <param name="specified">BoundsSpecified</param>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (ComboStyle != ComboStyleEnum.SimpleCombo)
            {
                // Outside SimpleCombo, any height request is rewritten under AutoSize as content +
                // 2 × inset + (BorderSet maximum thickness - inset / 2); with content 15, Fixed3D
                // and a thickness of 1 this is 15 + 6 + (1 - 1) = 21. Without AutoSize the
                // requested height is kept and the content height is derived from it.
                if ((int)(specified & BoundsSpecified.Height) > 0 || specified == BoundsSpecified.None)
                {
                    if (_autoSize)
                    {
                        height = ContentHeight + BorderDelta * 2 + (Colors.GetMaxThickness() - (BorderDelta / 2));
                    }
                    else
                    {
                        _contentHeight = height - BorderDelta * 2;
                    }
                }
            }
            base.SetBoundsCore(x, y, width, height, specified);
            // A full-bounds change forces a layout so the rectangles match the new size.
            if (specified == BoundsSpecified.All)
                OnLayout(new LayoutEventArgs(this, "Size"));
        }
        private void ContentControl_HandleCreated(object sender, EventArgs e)
        {
            // The hook is attached to the content window with this control as host, so its
            // messages reach this control; under right-to-left the editor also gets two-pixel text
            // margins. Nothing is hooked in design mode.
            if(!DesignMode)
            {
                _eventHandlerMessageFilter.Attach(((Control)sender).Handle, this);
                if(RightToLeft == RightToLeft.Yes)
                    NativeMethods.SetTextMargins((Control)sender, 2);
            }
        }
        private void ContentControl_HandleDestroyed(object sender, EventArgs e)
        {
            if (!DesignMode)
            {
                _eventHandlerMessageFilter.Detach();
            }
        }

        private void TrySendChildMouseEvent(ref Message m, MouseButtons buttons, int clicks)
        {
            // Coordinates arrive relative to the content control and are mapped through screen
            // space into this control's client area before being raised as its own events.
            int x = Win32.GET_X_LPARAM(m.LParam);
            int y = Win32.GET_Y_LPARAM(m.LParam);
            Point pOfs = new Point(x, y);
            Point pScr = _contentControl.PointToScreen(pOfs);
            Point pArg = PointToClient(pScr);

            // Only the first click of a sequence raises MouseDown; the clicks-2 call relies on the
            // preceding clicks-1 call for that.
            if (clicks == 1)
            {
                OnMouseDown(new MouseEventArgs(buttons, clicks, pArg.X, pArg.Y, 0));
            }

            // react to custom right-click context menu
            if (buttons == MouseButtons.Right && ContextMenuStrip != null)
            {
                ContextMenuStrip.Show(this, pArg);
            }

            // The flag is cleared on each press and set only after a double-click is raised, so
            // only the release that ends a double-click skips Click.
            _isInDoubleClick = false;
            if (clicks == 2 && GetStyle(ControlStyles.StandardDoubleClick))
            {
                OnDoubleClick(EventArgs.Empty);
                _isInDoubleClick = true;
            }
        }
        private void TrySendChildMouseEvent(ref Message m, MouseButtons buttons)
        {
            int x = Win32.GET_X_LPARAM(m.LParam);
            int y = Win32.GET_Y_LPARAM(m.LParam);
            Point pOfs = new Point(x, y);
            Point pScr = _contentControl.PointToScreen(pOfs);
            Point pArg = PointToClient(pScr);
            // Click fires only when the release lands inside this control and does not end a
            // double-click; MouseUp is always raised, with a click count of 0.
            if (GetStyle(ControlStyles.StandardClick))
                if (ClientRectangle.Contains(pArg) && _isInDoubleClick == false)
                {
                    OnClick(EventArgs.Empty);
                }
            OnMouseUp(new MouseEventArgs(buttons, 0, pArg.X, pArg.Y, 0));
        }
        private void TrySendChildMouseEvent(ref Message m)
        {
            // A hover over the content window is raised as hover on this control.
            OnMouseHover(EventArgs.Empty);
        }
        private void TrySendChildMouseMove(ref Message m)
        {
            int x = Win32.GET_X_LPARAM(m.LParam);
            int y = Win32.GET_Y_LPARAM(m.LParam);
            Point pOfs = new Point(x, y);
            Point pScr = _contentControl.PointToScreen(pOfs);
            Point pArg = PointToClient(pScr);
            // The button state is taken from the current mouse state rather than the message.
            OnMouseMove(new MouseEventArgs(MouseButtons, 0, pArg.X, pArg.Y, 0));
        }
        private void TrySendChildMouseWheel(ref Message m)
        {
            if (!allowMouseWheel)
            {
                return;
            }

            // Casting to short sign-extends the 16-bit fields, so negative positions and downward
            // wheel deltas stay negative.
            int x = (short)Win32.GET_X_LPARAM(m.LParam);
            int y = (short)Win32.GET_Y_LPARAM(m.LParam);
            int delta = (short)Win32.GET_WHEEL_DELTA_WPARAM(m.WParam);
            // While open the delta is scaled by the system scroll-line setting: -120 with 3 lines
            // becomes -360.
            if (_isDroppedDown)
                delta *= SystemInformation.MouseWheelScrollLines;

            Point pOfs = new Point(x, y);
            Point pScr = _contentControl.PointToScreen(pOfs);
            Point pArg = PointToClient(pScr);
            OnMouseWheel(new HandledMouseEventArgs(MouseButtons, 0, pArg.X, pArg.Y, delta));
        }
        private bool IsContains(Control c, IntPtr mHwnd)
        {
            // Depth-first search of a control tree for a window handle; controls without a created
            // handle never match.
            if (c.IsHandleCreated && c.Handle == mHwnd)
            {
                return true;
            }
            foreach (Control cc in c.Controls)
            {
                if (IsContains(cc, mHwnd))
                {
                    return true;
                }
            }
            return false;
        }
        internal virtual bool ContainsHandle(IntPtr mHwnd)
        {
            // Covers this window, the content, the popup and the simple-style list, so focus
            // moving between the combo's own parts can be told apart from focus leaving it.
            if (mHwnd == Handle)
                return true;
            if (_contentControl != null && IsContains(_contentControl, mHwnd))
                return true;
            if (dropDownForm != null && IsContains(dropDownForm, mHwnd))
                return true;
            if (_simpleContent != null && IsContains(_simpleContent, mHwnd))
                return true;
            return false;
        }
        void Message_SetFocus(ref Message m)
        {
            // WParam holds the other window in the focus change; moves between the combo's own
            // parts are ignored. GotFocus is raised only when CausesNormalValidation reports
            // false.
            if (ContainsHandle(m.WParam))
                return;
            if (!CausesNormalValidation())
            {
                OnGotFocus(EventArgs.Empty);
            }
        }
        void Message_KillFocus(ref Message m)
        {
            // Focus moving to another part of the combo changes nothing. Otherwise the list is
            // closed, the button state cleared, LostFocus raised and the colours refreshed.
            if (ContainsHandle(m.WParam))
                return;
            if (ComboStyle != ComboStyleEnum.SimpleCombo && DroppedDown)
            {
                DroppedDown = false;

                ButtonStateEnum state = _tracking;
                state &= ~ButtonStateEnum.Pushed;
                state &= ~ButtonStateEnum.Hover;

                ButtonTrackingState = state;
            }

            OnLostFocus(EventArgs.Empty);
            RefreshColors();
        }
        private bool CausesNormalValidation()
        {
            // The parameterless form passes false, so this control's own CausesValidation is not
            // consulted, only the content control's.
            return CausesNormalValidation(false);
        }
        private bool CausesNormalValidation(bool doParentCheck)
        {
            // Always false in design mode. True when the checked CausesValidation flag is set.
            // Otherwise false only when the container's active control is this control or its
            // content, and true in every other case. Callers return early when it is true.
            if (DesignMode)
                return false;
            if ((doParentCheck == true? CausesValidation : false)
                || (_contentControl != null && _contentControl.CausesValidation))
                return true;
            IContainerControl c = GetContainerControl();
            if (c != null && c.ActiveControl != null)
            {
                if (c.ActiveControl == _contentControl || c.ActiveControl == this)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Processes Windows messages.
        /// </summary>
        /// <param name="m">The Windows Message to process.</param>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // The overlay is painted focused straight onto the window. Focus is forwarded into
                // the content in editable styles, except during dialog-key processing. The base
                // handler is skipped when CausesNormalValidation is true or focus came from one of
                // the combo's own windows.
                case (int)Win32.WM_SETFOCUS:
                    using (Graphics g = Graphics.FromHwnd(Handle))
                    {
                        PaintOverlay(g, _contentRect, true);
                    }
                    if (ComboStyle != ComboStyleEnum.DropdownList && _contentControl != null && !_processingDialogKey)
                        _contentControl.Focus();
                    if (CausesNormalValidation())
                        return;
                    if (ContainsHandle(m.WParam))
                        return;
                    break;
                
                // The overlay is painted unfocused first. Focus moving to one of the combo's own
                // windows skips the base handler; any other loss closes an open list.
                case (int)Win32.WM_KILLFOCUS:
                    using (Graphics g = Graphics.FromHwnd(Handle))
                    {
                        PaintOverlay(g, _contentRect, false);
                    }
                    if (ContainsHandle(m.WParam))
                        return;
                    if (ComboStyle != ComboStyleEnum.SimpleCombo && DroppedDown)
                        DroppedDown = false;
                    break;
                case WM_CUT:
                case WM_COPY:
                case WM_PASTE:
                case WM_CLEAR:
                case WM_UNDO:
                    // The command is forwarded only when the content window exists, and the base
                    // handler still runs afterwards.
                    if (_contentControl != null && _contentControl.IsHandleCreated)
                    {
                        Win32.SendMessage(_contentControl.Handle, m.Msg, IntPtr.Zero, IntPtr.Zero);
                    }
                    break;
                case (int)Win32.WM_MOUSEWHEEL:
                    // When allowed, the wheel is handled as this control's own event and the base
                    // handler is skipped; otherwise default processing applies.
                    if (allowMouseWheel)
                    {
                        TrySendChildMouseWheel(ref m);
                        return;
                    }
                    break;
            }
            base.WndProc(ref m);
        }

        #region implementation
        /// <summary>
        /// Expose the protected DesignMode and GetService to other types in the assembly.
        /// </summary>
        internal bool InDesignMode
        {
            get { return DesignMode; }
        }
        internal object GetServiceInternal(Type serviceType)
        {
            return GetService(serviceType);
        }
        #endregion
    }
}
