/*
 * Shows borderless, topmost drop-down windows that host an XView displaying the owner element's
 * content, and closes them again. Popups form a chain: each popup's parent is the form holding its
 * host control, so a popup opened from another popup links to it through m_childPopup, and closing
 * walks up that chain. The one popup in the static m_openForm registers itself as an application
 * message filter, and closes or commits the chain when clicks or focus land outside. InputPopup
 * specializes this for a combo-box list: it sizes the list against the screen and auto-scrolls
 * while an item is dragged, using a timer shared by all list popups.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Permissions;

using C1.Framework;
using C1.Util.Win;
using C1.Win.BrataRel;

/// <summary>
/// Base drop-down form. Subclasses supply the view through CreateView and can override placement,
/// the panel image and the owner notifications. The chain methods below (ShowPopup, Dismiss,
/// HideChain, CommitChain, CheckPopupClosing) all close popups through InternalCloseDropDown.
/// </summary>
internal abstract class PopupForm : Form, IMessageFilter
{
	//--------------------------------------------------------------------------------
	private static PopupForm m_openForm;

	// Corners
	private Corners _borderCorners;

	// owner element
	private DropDownElement2 m_elementComboBox;

	// popup opened from this one
	private PopupForm m_childPopup;

	// popups already marked while focusing
	private ArrayList m_markedPopups;

	/// <summary>
	/// Child view made by CreateView. It shows the owner's Content element, and its size changes
	/// resize the whole form through OnXViewSizeChanged.
	/// </summary>
	private XView m_xview;

	//--------------------------------------------------------------------------------
	private BitVector32 m_flags = new BitVector32();
	private const int Flags_IntendsVisible = 0x1;
	private const int Flags_IsClosing = 0x2;
	private const int Flags_NativeWindow = 0x4;
	private const int Flags_ShowShadow = 0x8;
	private const int Flags_FocusMarked = 0x10;
	private const int Flags_InMouseMove = 0x20;
	private const int Flags_IsLayingOut = 0x40;
	private const int Flags_EscapeIgnored = 0x80;
	private const int Flags_StopsChain = 0x100;
	private const int Flags_EnterIgnored = 0x200;
	private const int Flags_HasStyledBorder = 0x800;
	private const int Flags_OpensLeft = 0x1000;

	// Square
	private int m_roundWidth = -1;
	/// <summary>
	/// Start at -1 so that the first size seen in ApplyLayout never matches them.
	/// </summary>
	private int m_roundHeight = -1;

	//--------------------------------------------------------------------------------
	public PopupForm(DropDownElement2 inputElement)
	{
		m_elementComboBox = inputElement;

		// Because Opaque is set, the background is not erased before painting. OnPaint or the
		// child view must cover the whole client area.
		this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
		this.SetStyle(ControlStyles.ResizeRedraw, true);
		this.SetStyle(ControlStyles.Opaque, true);

		// Key events reach the form before the focused view, so OnKeyPress can catch Enter and
		// Escape.
		this.KeyPreview = true;
		this.StartPosition = FormStartPosition.Manual;
		this.FormBorderStyle = FormBorderStyle.None;
		this.ShowInTaskbar = false;

		// Both flags are set here, before any handle exists. ShowShadow is only read in
		// CreateParams when the handle is created, and OpensLeft makes ApplyLayout use
		// CreatePopupRegion.
		if (!inputElement.IsPanelFocusBorderEnabled)
		{
			this.OpensLeft = true;
			this.ShowShadow = true;
		}

		// CreateView is called from this base constructor, so an override runs before the subclass
		// constructor body and must not depend on fields that body assigns.
		m_xview = CreateView();
		m_xview.BorderStyle = BorderStyle.None;
		m_xview.Cursor = Cursors.Default; // Arrow
		m_xview.ScrollBars = ScrollBars.None;
		m_xview.Element = m_elementComboBox.Content;
		// With no docking and a top-left anchor, the view keeps the size its element gives it. The
		// form then follows the view through SizeChanged, not the other way round.
		m_xview.Dock = DockStyle.None;
		m_xview.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
		m_xview.SizeChanged += OnXViewSizeChanged;

		// Font and text rendering are copied only when the host is an XView, so that popup text
		// matches the host.
		XView xview = m_elementComboBox.HostControl as XView;
		if (xview != null)
		{
			m_xview.TextRenderingHint = xview.TextRenderingHint;
			m_xview.Font = xview.Font;
		}

		this.Controls.Add(m_xview);
	}

	#region Technical
	protected override void Dispose(bool disposing)
	{
		// If this popup still holds the application filter, the filter is removed so the
		// application's filter list does not keep a reference to a disposed form.
		if (m_openForm == this)
			EndMessageFilter();

		base.Dispose(disposing);
	}
	#endregion

	//--------------------------------------------------------------------------------
	// helper

	#region XView
	internal abstract XView CreateView();
	#endregion

	#region Properties
	internal static PopupForm ActivePopup
	{
		get{return m_openForm;}
		set{m_openForm = value;}
	}

	/// <summary>
	/// Hides Form.Owner: this returns the drop-down element that owns the popup, not an owning
	/// form.
	/// </summary>
	internal new DropDownElement2 Owner
	{
		get{return m_elementComboBox;}
	}

	internal XView ContentView
	{
		get{return m_xview;}
	}

	internal bool IntendsVisible
	{
		get{return m_flags[Flags_IntendsVisible];}
		set{m_flags[Flags_IntendsVisible] = value;}
	}

	internal bool IsClosing
	{
		get{return m_flags[Flags_IsClosing];}
		set{m_flags[Flags_IsClosing] = value;}
	}

	internal bool NativeWindow
	{
		get{return m_flags[Flags_NativeWindow];}
		// CreateParams and CreateHandle both depend on this flag, so a real change recreates the
		// handle. Setting the same value does nothing.
		set
		{
			if (value != this.NativeWindow)
			{
				m_flags[Flags_NativeWindow] = value;
				this.RecreateHandle();
			}
		}
	}

	internal bool ShowShadow
	{
		get{return m_flags[Flags_ShowShadow];}
		set{m_flags[Flags_ShowShadow] = value;}
	}

	/// <summary>
	/// Set along the chain by UnActivatePopupForms while focus is moved elsewhere, and cleared
	/// again by ActivatePopupForms.
	/// </summary>
	internal bool FocusMarked
	{
		get{return m_flags[Flags_FocusMarked];}
		set{m_flags[Flags_FocusMarked] = value;}
	}

	internal bool InMouseMove
	{
		get{return m_flags[Flags_InMouseMove];}
		set{m_flags[Flags_InMouseMove] = value;}
	}

	/// <summary>
	/// Guards OnXViewSizeChanged against reentry. It is also set during OnVisibleChanged, so size
	/// changes made there are not handled twice.
	/// </summary>
	internal bool IsLayingOut
	{
		get{return m_flags[Flags_IsLayingOut];}
		set{m_flags[Flags_IsLayingOut] = value;}
	}

	internal bool EscapeIgnored
	{
		get{return m_flags[Flags_EscapeIgnored];}
		set{m_flags[Flags_EscapeIgnored] = value;}
	}

	/// <summary>
	/// CommitChain stops climbing at a parent popup with this flag set, and returns at once when it
	/// is set on the popup itself, unless noForceClickClose is true.
	/// </summary>
	internal bool StopsChain
	{
		get{return m_flags[Flags_StopsChain];}
		set{m_flags[Flags_StopsChain] = value;}
	}

	internal bool EnterIgnored
	{
		get{return m_flags[Flags_EnterIgnored];}
		set{m_flags[Flags_EnterIgnored] = value;}
	}

	internal bool HasStyledBorder
	{
		get{return m_flags[Flags_HasStyledBorder];}
		set{m_flags[Flags_HasStyledBorder] = value;}
	}

	internal bool OpensLeft
	{
		get{return m_flags[Flags_OpensLeft];}
		set{m_flags[Flags_OpensLeft] = value;}
	}

	internal Corners RoundedCorners
	{
		get{return _borderCorners;}
		// A changed value drops the current Region. ApplyLayout builds the new one on the next
		// layout.
		set
		{
			if (_borderCorners != value)
			{
				_borderCorners = value;
				if (Region != null) Region.Dispose();
				Region = null;
			}
		}
	}
	#endregion

	//--------------------------------------------------------------------------------
	#region Layout
	internal virtual void SyncWithInputPanel()
	{
		// Copies right-to-left and styling from the input panel to the view and its content. When
		// there is no panel, nothing changes. A panel with applied styles gives the drop-down
		// background color; otherwise the pointer-state style set is used.
		BrataRel inputPanel = m_elementComboBox.InputComponent.InputPanel;
		if (inputPanel != null)
		{
			bool rtl = inputPanel.IsRightToLeft;
			m_xview.RightToLeft = rtl ? RightToLeft.Yes : RightToLeft.No;
			m_xview.Element.RightToLeft = rtl;

			if (inputPanel.IsStyleApplied)
			{
				InputPanelStyles styles = inputPanel.TooltipElement;

				this.BackColor = InputUtil.MakeOpaque(styles.InputStyle.ColorSet[StyleColor.DropDownBackground]);
				m_elementComboBox.Content.ApplyStyles(styles);
			}
			else
			{
				StyleHost.StyleSet styleSet = inputPanel.PointerState;
				this.BackColor = styleSet.Panel.BackColor;
				m_elementComboBox.Content.ApplyStyles(styleSet);
			}
		}
	}
	#endregion

	#region Bounds
	/// <summary>
	/// Returning true makes OnVisibleChanged use x, y, width and height as this override leaves
	/// them, skipping element layout and PositionRelative. The base version always returns false.
	/// </summary>
	protected virtual bool TryPositionCustom(ref int x, ref int y, ref int width, ref int height, Rectangle targetBounds)
	{
		return false;
	}

	/// <summary>
	/// A non-null image gets tiled in OnPaint and adds a 2-pixel frame on each side in every layout
	/// path.
	/// </summary>
	protected virtual Image PanelImage
	{
		get{return null;}
	}

	/// <summary>
	/// Places the popup against targetBounds, given in screen coordinates, inside the working area.
	/// Below the target, when IsPanelExpanded is false and the popup is at least as wide as the
	/// target, the left edges line up; otherwise the right edges line up. Expanded reverses this.
	/// Example: target X 100, width 80, popup width 50, not expanded gives x = 180 - 50 = 130.
	/// </summary>
	protected virtual void PositionRelative(ref int x, ref int y, ref int width, ref int height, Rectangle targetBounds)
	{
		if (this.HasStyledBorder || this.PanelImage != null)
		{
			// The frame takes 2 pixels on each side, matching the inset that OnVisibleChanged
			// gives the view.
			width += 4;
			height += 4;
		}

		Rectangle screenBounds = Screen.FromControl(this.GetHostControl()).WorkingArea;
		bool sideways = m_elementComboBox.IsHoverPending;

		if (!m_elementComboBox.IsPanelExpanded)
		{
			// Sideways placement tries the right side of the target first, then the left side. If
			// neither fits, the popup is pushed flush against the screen edge.
			if (sideways)
			{
				x = targetBounds.Right + 1;
				if (x + width > screenBounds.Right)
				{
					x = targetBounds.Left - width - 1;
					if (x < screenBounds.Left)
						x = screenBounds.Right - width;
				}
			}
			else if (width >= targetBounds.Width)
				x = targetBounds.X;
			else
				x = targetBounds.Right - width;
		}
		else if (sideways)
		{
			x = targetBounds.Left - width - 1;
			if (x < screenBounds.Left)
			{
				x = targetBounds.Right + 1;
				if (x + width > screenBounds.Right)
					x = screenBounds.Left;
			}
		}
		else if (width >= targetBounds.Width)
			x = targetBounds.Right - width;
		else
			x = targetBounds.X;

		// Sideways popups start level with the target's top and are clamped vertically. Others are
		// clamped horizontally and then open below the target. Example: working-area bottom 1040,
		// target top 980, bottom 1000, height 200: 1200 > 1040, so y = 780.
		if (sideways)
		{
			y = targetBounds.Top;
			if (y + height > screenBounds.Bottom)
				y = screenBounds.Bottom - height;
			if (y < screenBounds.Top)
				y = screenBounds.Top;
		}
		else
		{
			if (x + width > screenBounds.Right)
				x = screenBounds.Right - width;
			if (x < screenBounds.Left)
				x = screenBounds.Left;

			y = targetBounds.Bottom;
			if (y + height > screenBounds.Bottom)
			{
				y = targetBounds.Top - height;
				if (y < screenBounds.Top)
					y = screenBounds.Bottom - height;
			}
		}
	}

	/// <summary>
	/// Fires when the view's size changes after showing. It keeps the form's top-left corner and
	/// shifts it back into the working area. Example: right edge 1920, left 1800, width 200 gives
	/// left = 1720. A popup larger than the screen stays pinned to the left or top edge.
	/// </summary>
	private void OnXViewSizeChanged(object sender, EventArgs e)
	{
		if (this.IsLayingOut)
			return;

		this.IsLayingOut = true;

		int left = this.Bounds.X;
		int top = this.Bounds.Y;
		int width = m_xview.Width;
		int height = m_xview.Height;

		if (this.HasStyledBorder || this.PanelImage != null)
		{
			width += 4;
			height += 4;
		}

		// popup
		Screen curScreen = Screen.FromControl(this.GetHostControl());
		Rectangle popupBounds = curScreen.WorkingArea;

		if (left + width > popupBounds.Right)
		{
			left = popupBounds.Right - width;
			if (left < popupBounds.Left)
				left = popupBounds.Left;
		}
		if (top + height > popupBounds.Bottom)
		{
			top = popupBounds.Bottom - height;
			if (top < popupBounds.Top)
				top = popupBounds.Top;
		}

		// SetBounds resizes the form but not the view, which keeps its own position.
		this.SetBounds(left, top, width, height);
		this.ApplyLayout();

		this.IsLayingOut = false;
	}

	/// <summary>
	/// Parent lookup goes through this control's form, which is what links one popup to the next in
	/// a chain.
	/// </summary>
	protected virtual Control GetHostControl()
	{
		return m_elementComboBox.HostControl;
	}
	#endregion

	#region Owner notifications
	/// <summary>
	/// Runs at the end of OnVisibleChanged when the popup is shown. ReleaseHost is its counterpart
	/// on hide.
	/// </summary>
	protected virtual void AfterShow()
	{
		m_elementComboBox.SuspendTooltips();
	}

	/// <summary>
	/// Called while closing with focus true. CommitSelection is called instead when focus is false.
	/// </summary>
	protected virtual void SelectElement(Element element)
	{
		m_elementComboBox.OnElementActivated(element);
	}

	protected virtual void CommitSelection()
	{
		m_elementComboBox.OnPopupClosed();
	}

	protected virtual void ReleaseHost()
	{
		m_elementComboBox.ResumeTooltips();
	}
	#endregion

	#region Form override : CreateParams, CreateHandle, OnPaint, OnVisibleChanged, WndProc, OnDeactivate
	/// <summary>
	/// Non-native popups are created as child windows with WS_EX_NOACTIVATE, so clicking them does
	/// not take activation from the main form. CreateHandle then detaches them from any parent.
	/// </summary>
	protected override CreateParams CreateParams
	{
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		get
		{
			CreateParams cp = base.CreateParams;
			cp.ClassStyle |= 0x800; // CS_SAVEBITS, save the screen bits hidden by pop-up window

			if (InputUtil.IsWinXPOrBetter && this.ShowShadow)
				cp.ClassStyle |= 0x20000; // CS_DROPSHADOW

			cp.Style |= 0x04000000; // WS_CLIPSIBLINGS

			if (!this.NativeWindow)
			{
				cp.Style |= 0x42000000; // WS_CHILD | WS_CLIPCHILDREN

				cp.ExStyle |= 0x08000000; // WS_EX_NOACTIVATE
			}

			cp.ExStyle |= 0x80; // WS_EX_TOOLWINDOW

			return cp; 
		}
	}

	protected override void CreateHandle()
	{
		// Passing a zero parent handle detaches the window from any parent window, so it is
		// positioned in screen coordinates even when it has child styles.
		base.CreateHandle();

		Win32.SetParent(this.Handle, IntPtr.Zero);

		// Native popups get WM_SETFOCUS sent straight to default processing. Non-native ones also
		// clear the WinForms Parent, matching the detached handle.
		if (this.NativeWindow)
		{
			Message msg = Message.Create(this.Handle, 0x0007, IntPtr.Zero, IntPtr.Zero); // WM_SETFOCUS
			this.DefWndProc(ref msg);
		}
		else
		{
			this.Parent = null;
		}
	}

	/// <summary>
	/// A styled border clears to the opaque drop-down background, then draws either a 1-pixel
	/// rectangle or a filled rounded border path. Without it, any PanelImage is stretched over the
	/// whole form.
	/// </summary>
	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);

		if (this.HasStyledBorder)
		{
			InputStyle style = this.Owner.ActiveInputStyle;
			e.Graphics.Clear(InputUtil.MakeOpaque(style.ColorSet[StyleColor.DropDownBackground]));

			if (this.RoundedCorners.IsEmpty)
			{
				using (Pen pen = new Pen(style.ColorSet[StyleColor.DropDownBorder]))
				{
					e.Graphics.DrawRectangle(pen, 0, 0, this.Width - 1, this.Height - 1);
				}
			}
			else
			{
				XView view = this.GetHostControl() as XView;
				Rectangle rect = view.RectangleToScreen(view.GetBounds(m_elementComboBox.LayoutElement));
				Corners corners = this.RoundedCorners;

				// When the popup sits above the field, top and bottom corners are swapped so the
				// rounding follows the side it opened on. ApplyLayout uses the same test for the
				// region.
				if (this.Location.Y < rect.Y)
				{
					corners = this.RoundedCorners.SwapTopBottom();
				}

				using (SolidBrush brush = new SolidBrush(style.ColorSet[StyleColor.DropDownBorder]))
				using (GraphicsPath path = DrawUtil.CreateBorderPath(corners, m_elementComboBox.RightToLeft, this.ClientRectangle, (Thickness)1))
				{
					e.Graphics.FillPath(brush, path);
				}
			}
		}
		else
		{
			Image image = this.PanelImage;
			if (image != null)
				InputUtil.TileStretchImage(e.Graphics, image, 0, 0, this.Width, this.Height);
		}
	}

	/// <summary>
	/// Showing runs the whole layout pass: find the target in screen coordinates, size, position,
	/// inset the view, build the region and notify. Hiding only calls ReleaseHost.
	/// </summary>
	protected override void OnVisibleChanged(EventArgs e)
	{
		if (this.IsDisposed)
			return;

		base.OnVisibleChanged(e); 
		
		if (!this.Visible)
		{
			ReleaseHost();
			return;
		}

		// popup bounds
		XView view = this.GetHostControl() as XView;			
		Rectangle bounds = view.GetBounds(m_elementComboBox.LayoutElement);
		bounds = view.RectangleToScreen(bounds);

		// bounds
		int x = 0, y = 0, width = 0, height = 0;

		// Set while bounds change below, so the view's SizeChanged does not run OnXViewSizeChanged
		// in the middle of this layout.
		this.IsLayingOut = true;

		if (!this.TryPositionCustom(ref x, ref y, ref width, ref height, bounds))
		{
			Element element = m_xview.Element;
			// The element is measured with a Graphics from the view before its width and height
			// are used as the starting size.
			using (Graphics g = m_xview.CreateGraphics())
			{
				element.Layout(g);
			}

			width = element.Width;
			height = element.Height;
			
			PositionRelative(ref x, ref y, ref width, ref height, bounds);
		}

		this.SetBounds(x, y, width, height);

		// dropdown
		if (this.HasStyledBorder || this.PanelImage != null)
			m_xview.SetBounds(2, 2, width - 4, height - 4);
		else
			m_xview.SetBounds(0, 0, width, height);

		ApplyLayout();

		this.IsLayingOut = false;

		m_xview.CheckHover();

		// Checked again because the calls above can dispose the form.
		if (!this.IsDisposed)
		{
			AfterShow();	
		}
	}
	#endregion

	#region MessageFilter & Handle

	[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
	protected override void WndProc(ref Message m)
	{
		// WM_CANCELMODE closes the whole chain. SC_CLOSE (Alt+F4) is forwarded to the root form,
		// and SC_KEYMENU is swallowed, so neither acts on the popup.
		switch (m.Msg)
		{
			case 0x001F : // WM_CANCELMODE
				this.HideChain();
				break;

			case 0x0112 : // WM_SYSCOMMAND
				int msg = m.WParam.ToInt32();
				if (msg == 0xF060 || msg == 0xF100) // SC_CLOSE, SC_KEYMENU
				{
					// pass Alt+F4 to the main form
					if (msg == 0xF060)
					{
						Form form = GetRootForm();
						if (form != null)
							Win32.SendMessage(form.Handle, m.Msg, m.WParam, IntPtr.Zero);
					}

					m.Result = IntPtr.Zero;
					return;
				}
				break;
		}

		base.WndProc(ref m);

		// These run after base processing so they override its results. Mouse clicks never
		// activate the popup, and every point counts as client area, so the borderless form offers
		// no caption or sizing zones.
		switch (m.Msg)
		{
			case 0x0021 : // WM_MOUSEACTIVATE
				m.Result = (IntPtr)3; // MA_NOACTIVATE
				return;

			case 0x0084 : // WM_NCHITTEST
				m.Result = (IntPtr)1; // HTCLIENT
				return;
		}
	}

	/// <summary>
	/// Unless a close is already in progress, the chain closes when activation goes to a form that
	/// is neither a popup nor the root form. Switching to another application leaves ActiveForm
	/// null, which also closes the chain.
	/// </summary>
	protected override void OnDeactivate(EventArgs e)
	{
		base.OnDeactivate(e);

		if (!this.IsClosing)
		{
			// ActiveForm
			Form activeForm = Form.ActiveForm;
			Form parentForm = this.GetRootForm();
			
			if (!(activeForm is PopupForm) && activeForm != parentForm)
			{
				HideChain();
			}
		}
	}
	#endregion

	#region LAST - Key & Mouse
	protected override void OnKeyPress(KeyPressEventArgs e)
	{
		base.OnKeyPress(e);

		if (!e.Handled)
		{
			// Enter commits with focus true. With noForceClickClose false, a popup with StopsChain
			// set ignores it. Escape closes only this popup.
			if (e.KeyChar == '\r' && !this.EnterIgnored)
			{
				e.Handled = true;
				CommitChain(null, true, false);
			}
			else if (e.KeyChar == (char)27 && !this.EscapeIgnored)
			{
				e.Handled = true;
				this.Dismiss(false);
			}
		}
	}
	#endregion

	//--------------------------------------------------------------------------------
	// for Form
	internal void ShowPopup()
	{
		// Any popup holding the filter that is not this one's parent form gets closed back to that
		// form first. A parent popup becomes linked to this one and hands over the message filter.
		if (this.IsDisposed)
			return;

		Form parentForm = this.GetParentForm();
		if (m_openForm != null && m_openForm != parentForm)
			m_openForm.CheckPopupClosing(parentForm);

		PopupForm popup = parentForm as PopupForm;
		
		if (popup != null)
		{
			popup.m_childPopup = this;
			if (popup == m_openForm)
				popup.EndMessageFilter();
		}

		// owner
		DialogResult = DialogResult.None;
		// Visible runs OnVisibleChanged, which lays out the form. DialogResult is reset just above
		// because PreFilterMessage commits the chain whenever it is not None.
		this.Visible = true;

		if (!this.IsDisposed)
		{
			ShowThis();        
			this.TopMost = true;
		}
	}

	/// <summary>
	/// Closes this popup, passing IntendsVisible as the focus flag.
	/// </summary>
	internal void DismissCurrent()
	{
		Dismiss(this.IntendsVisible);
	}

	internal void Dismiss(bool focus)
	{
		// Held true for the whole close and cleared at the end.
		m_elementComboBox.IsPopupSuppressed = true;

		// close owner
		Form parentForm = this.GetParentForm();
		PopupForm popup = parentForm as PopupForm;
		PopupForm closeForm = null;
		// A focusable parent form that is either not a popup or a native popup takes focus. A
		// non-native parent popup instead becomes afterForm, so its focus marks hold while this
		// one hides.
		if (parentForm != null && parentForm.CanFocus && (popup == null || popup.NativeWindow))
		{
			parentForm.Focus();
		}
		else if (popup != null && !popup.NativeWindow)
		{
			closeForm = popup;            
		}
		
		InternalCloseDropDown(null, focus, closeForm);

		// The parent popup gets its filter and z-order back, or the root form is shown again.
		if (popup != null)
		{
			popup.m_childPopup = null;
			popup.ShowThis();
		}
		else ShowOwner(true);

		m_elementComboBox.IsPopupSuppressed = false;
	}

	//--------------------------------------------------------------------------------
	// close
	private bool CloseHost(IntPtr hWnd)
	{
		// Decides whether a click or focus on hWnd has been dealt with. Returns true for this
		// popup's own windows; for another popup or the root form after closing down to it; and
		// for unmanaged windows after hiding the chain. A zero handle, or a managed control on any
		// other form, returns false.
		bool result = false;

		if (hWnd != IntPtr.Zero)
		{
			Control control = Control.FromChildHandle(hWnd);

			if (control != null)
			{
				Form form = control.FindForm();

				if (form == this)
				{
					result = true;
				}
				else if (form is PopupForm || form == this.GetRootForm())
				{
					// A click on the control from GetPopupOwnerControl, inside the focus-owner
					// form, leaves the popups open. Any other click in that form or in another
					// popup closes back to it.
					if (form != this.GetFocusOwner() || control != m_elementComboBox.GetPopupOwnerControl())
					{
						CheckPopupClosing(form);
					}

					result = true;
				}
			}
			else
			{
				HideChain();
				result = true;
			}
		}
		
		return result;
	}

	//--------------------------------------------------------------------------------
	internal void HideSelf()
	{
		// Closes this popup and its child only. It neither refocuses nor re-shows a parent.
		m_elementComboBox.IsPopupSuppressed = true;
		InternalCloseDropDown(null, this.IntendsVisible, null);
		m_elementComboBox.IsPopupSuppressed = false;
	}

	internal void HideChain()
	{
		// Closes this popup and every ancestor popup, each with its own IntendsVisible, and
		// unlinks the child references. It stops at the first non-popup form and does not show it.
		PopupForm popup = this;
		do
		{
			popup.InternalCloseDropDown(null, popup.IntendsVisible, null);

			popup = popup.GetParentForm() as PopupForm;

			if (popup != null)
				popup.m_childPopup = null;
		}
		while (popup != null);
	}

	private void CheckPopupClosing(Form parentForm)
	{
		// close host
		Form form = this.GetRootForm();
		if (form != null && form.CanFocus && !form.ContainsFocus)
		{
			UnActivatePopupForms();
			form.Focus();
			ActivatePopupForms();
		}
		
		// close popup
		PopupForm popup = this;
		bool exit;
		do
		{
			exit = false;

			popup.InternalCloseDropDown(null, popup.IntendsVisible, null);

			// next popup
			popup = popup.GetParentForm() as PopupForm;
			if (popup != null)
			{
				popup.m_childPopup = null;

				// exit on top new host form
				for (PopupForm p = parentForm as PopupForm; p != null; p = p.GetParentForm() as PopupForm)
				{
					if (popup == p)
					{
						exit = true;
						break;
					}
				}
			}
			else
			{
				// exit on top form
				exit = true;
			}
		}
		while (!exit);

		// show
		if (parentForm != null)
		{
			// If parentForm is the root form, the walk ends at null and the owner is shown. If
			// parentForm is null, nothing is shown.
			if (popup == null)
				ShowOwner(true);
			else popup.ShowThis();
		}
	}

	private void InternalCloseDropDown(Element element, bool focus, PopupForm afterForm)
	{
		// IsClosing makes nested calls do nothing, for example a deactivation raised by hiding
		// that would otherwise call HideChain on this popup.
		if (!this.IsClosing)
		{
			this.IsClosing = true;

			// The child closes first, so the chain always closes from the innermost popup outward.
			if (m_childPopup != null)
			{
				m_childPopup.InternalCloseDropDown(null, m_childPopup.IntendsVisible, null);
				m_childPopup = null;
			}

			if (m_openForm == this)
				EndMessageFilter();

			// afterForm keeps its focus marks set while this window hides.
			if (afterForm == null)
			{
				this.Visible = false;
			}
			else
			{
				afterForm.UnActivatePopupForms();
				this.Visible = false;
				afterForm.ActivatePopupForms();
			}

			// Only the focus path passes the element on to the owner.
			if (focus)
				SelectElement(element);
			else
				CommitSelection();

			// When the owner reports the drop-down as no longer open, the view drops its element
			// and the owner's popup is closed.
			if (!m_elementComboBox.IsDropDownOpen)
			{
				m_xview.Element = null;
				m_elementComboBox.ClosePopup();
			}

			this.IsClosing = false;
		}  
	}

	//--------------------------------------------------------------------------------
	internal void ShowForElement(Element element)
	{
		// Closes the chain through CommitChain. focus is true whenever element is non-null;
		// otherwise IntendsVisible decides.
		CommitChain(element, element != null || this.IntendsVisible, false);
	}

	internal void CommitChain(Element element, bool focus, bool noForceClickClose)
	{            
		// PreFilterMessage passes true here so a DialogResult can commit even a popup with
		// StopsChain set.
		if (!noForceClickClose && this.StopsChain)
			return;

		// close owner
		Form parentForm = this.GetRootForm();
		if (parentForm != null && parentForm.CanFocus && !parentForm.ContainsFocus)
		{
			UnActivatePopupForms();
			parentForm.Focus();
			ActivatePopupForms();
		}
		
		PopupForm popup = this;
		do
		{
			// Only the first popup receives element. Each parent then closes with its own
			// IntendsVisible.
			popup.InternalCloseDropDown(element, focus, null);

			element = null;

			// next popup
			popup = popup.GetParentForm() as PopupForm;

			if (popup != null)
			{
				focus = popup.IntendsVisible;
				popup.m_childPopup = null;
				// A StopsChain parent stays open and is shown with ShowThis below. Otherwise the
				// walk ends and the root form is shown with focus.
				if (popup.StopsChain)
					break;
			}
		}
		while (popup != null);

		if (popup == null)
			ShowOwner(true);
		else popup.ShowThis();
	}

	//--------------------------------------------------------------------------------
	private void ShowThis()
	{
		// Installs this popup's filter, raises it, and repaints the owner as active without moving
		// focus. A native popup moves keyboard focus into its view, with focus marks held around
		// the move.
		StartMessageFilter();
		BringToFront();
		ShowOwner(false);

		if (this.NativeWindow && this.m_xview.CanFocus && !this.m_xview.ContainsFocus)
		{
			UnActivatePopupForms();
			this.m_xview.Focus();
			ActivatePopupForms();
		}
	}

	//--------------------------------------------------------------------------------
	// Region
	internal void ApplyLayout()
	{
		// The region is rebuilt from scratch each time. The rounded path uses client coordinates
		// and the owner's right-to-left setting.
		if (Region != null) Region.Dispose();
		Region = null;

		if (!this.RoundedCorners.IsEmpty)
		{
			XView host = GetHostControl() as XView;
			Rectangle rect = host.RectangleToScreen(host.GetBounds(m_elementComboBox.LayoutElement));
			Corners corners = this.RoundedCorners;

			if (this.Bounds.Y < rect.Y)
			{
				corners = this.RoundedCorners.SwapTopBottom();
			}

			using (GraphicsPath path = DrawUtil.CreatePath(corners, this.Owner.RightToLeft, this.ClientRectangle))
			{
				Region = new Region(path);
			}
		}

		this.UpdateBounds();

		if (this.OpensLeft)
		{
			int width = this.Width;
			int height = this.Height;
			// The region from CreatePopupRegion is rebuilt on every layout, since the region was
			// cleared above, and it replaces the rounded-corner region set above.
			if (width != m_roundWidth || height != m_roundHeight)
			{
				m_roundWidth = width;
				m_roundHeight = height;
			}
			this.Region = InputUtil.CreatePopupRegion(width, height);
		}
	}

	//--------------------------------------------------------------------------------
	// focus marks
	private void UnActivatePopupForms()
	{
		// Marks this popup and every ancestor FocusMarked, and records the ones already marked.
		// ActivatePopupForms then clears only the marks set here. The list is replaced on each
		// call, so each call must be paired with ActivatePopupForms on the same popup.
		m_markedPopups = new ArrayList();

		PopupForm popup = this;
		do
		{
			if (popup.FocusMarked)
				m_markedPopups.Add(popup);
			else popup.FocusMarked = true;

			popup = popup.GetParentForm() as PopupForm;
		}
		while (popup != null);
	}

	private void ActivatePopupForms()
	{
		PopupForm popup = this;
		do
		{
			// Disposed popups are skipped. Example: chain B then A with A already marked: the list
			// holds A, B gets marked, and only B is cleared here.
			if (!m_markedPopups.Contains(popup) && !popup.IsDisposed)
				popup.FocusMarked = false;

			popup = popup.GetParentForm() as PopupForm;
		}
		while (popup != null);

		m_markedPopups = null;
	}

	//--------------------------------------------------------------------------------
	private void ShowOwner(bool focus)
	{
		// WM_NCACTIVATE with wParam 1 makes the root form's caption paint as active when it is not
		// the active form. With focus, the root form also gets focus when it does not hold it.
		// Transparent forms are invalidated.
		Form form = GetRootForm();
		
		// activate owner
		if (form != null)
		{
			if (Form.ActiveForm != form)
			{
				Win32.SendMessage(form.Handle, 0x0086, (IntPtr)1, IntPtr.Zero); // WM_NCACTIVATE
			}

			if (focus && form.CanFocus && !form.ContainsFocus)
			{
				UnActivatePopupForms();
				form.Focus();
				ActivatePopupForms();
			}

			if (form.AllowTransparency)
			{
				form.Invalidate();
			}
		}
	}

	#pragma warning disable 1591
	//---------------------------------------------
	// form
	internal Form GetRootForm()
	{
		// Climbs through parent popups to the first non-popup form. It returns null if a host
		// control is missing along the way.
		Form form = GetParentForm();
		PopupForm popup;
		while ((popup = form as PopupForm) != null)
			form = popup.GetParentForm();

		return form;
	}
	
	internal Form GetFocusOwner()
	{
		// Nearest form, starting with this one, that can hold keyboard focus: a non-popup or a
		// native-window popup. Non-native popups are WS_EX_NOACTIVATE, so they are skipped.
		Form form = this;
		while (form != null)
		{
			PopupForm popup = form as PopupForm;
			if (popup == null || popup.NativeWindow)                    
				return form;

			form = popup.GetParentForm();
		}

		return null;
	}

	internal Form GetParentForm()
	{
		// The parent is whatever form contains the host control. This link forms the popup chain.
		Control host = GetHostControl();
		if (host == null)
			return null;

		return host.FindForm();
	}
	#pragma warning restore 1591

	//--------------------------------------------------------------------------------
	#region MessageFilter
	private void StartMessageFilter()
	{
		// Nothing here removes an existing registration first. EndMessageFilter or Dispose must
		// remove it.
		Application.AddMessageFilter(this);
		ActivePopup = this;
	}

	private void EndMessageFilter()
	{
		Application.RemoveMessageFilter(this);
		ActivePopup = null;
	}

	/// <summary>
	/// Never consumes a message: it always returns false. WM_PAINT serves as a frequent check that
	/// keyboard focus is still inside the focus owner; if not, the focused window is handled like a
	/// click. Button-down messages are handled through CloseHost.
	/// </summary>
	[SecurityPermission(SecurityAction.InheritanceDemand, Unrestricted=true)]
	public bool PreFilterMessage(ref System.Windows.Forms.Message m)
	{
		if (this.IsDisposed)
			return false;

		bool close = false;
		if (m.Msg == 0x000F) // WM_PAINT
		{
			Form parentForm = GetFocusOwner();
			IntPtr focus = Win32.GetFocus();
			if (parentForm == null || !Win32.IsChild(parentForm.Handle, focus))
				this.CloseHost(focus);
		}
		else if (m.Msg == 0x0201 || // WM_LBUTTONDOWN
			m.Msg == 0x0203 ||      // WM_LBUTTONDBLCLK
			m.Msg == 0x0204 ||      // WM_RBUTTONDOWN
			m.Msg == 0x00A1 ||      // WM_NCLBUTTONDOWN
			m.Msg == 0x00A3)        // WM_NCLBUTTONDBLCLK
		{
			close = CloseHost(m.HWnd);

			if (!close)
			{
				// root window of the click: GA_ROOT, GWL_EXSTYLE
				int extStyle = Win32.GetWindowLong(Win32.GetAncestor(m.HWnd, 2), -20);
				// Unless the clicked root window is both topmost and a tool window, the chain
				// closes. Example: extended style 0x88 keeps it open; 0x80 alone closes it.
				if ((extStyle & 0x8) != 0x8 // WS_EX_TOPMOST
					|| (extStyle & 0x80) != 0x80) // WS_EX_TOOLWINDOW
				{
					HideChain();
					close = true;
				}
			}
		}

		// Setting DialogResult to OK or Yes commits with focus. Any other value except None
		// commits without it.
		if (!close && DialogResult != DialogResult.None)
		{
			CommitChain(null, DialogResult == DialogResult.OK || DialogResult == DialogResult.Yes, true);
		}

		return false;
	}
	#endregion
	//--------------------------------------------------------------------------------
}

//--------------------------------------------------------------------------------
// combobox list popup
internal class InputPopup : PopupForm
{
	/// <summary>
	/// Owner element typed as a combo box. It is assigned after the base constructor has already
	/// run CreateView.
	/// </summary>
	private ComboBoxInputElement m_popupElement;
	private DropDownPanel m_listPanel;
	private ComboOptionElement m_selectedItem;
	
	// auto scroll
	private static System.Windows.Forms.Timer m_HackTimer;
	/// <summary>
	/// Static state shared by all list popups: the popup being drag-scrolled and the scroll
	/// direction (-1 up, 1 down, 0 stopped). MouseCaptureView writes both and the timer reads them.
	/// </summary>
	private static InputPopup m_HackPopup;
	private static int m_HackScroll;

	#region Timer
	static InputPopup()
	{
		// The timer ticks every 80 ms while a drag that began on an option is held.
		m_HackTimer = new System.Windows.Forms.Timer();
		m_HackTimer.Tick += new EventHandler(HackTimer_Tick);
		m_HackTimer.Interval = 80;
	}

	private static void HackTimer_Tick(object sender, EventArgs e)
	{
		// Example: with m_HackScroll at 1, the selection moves one item down on each tick, about
		// 12 times a second.
		InputPopup popup = m_HackPopup;
		if (popup != null && m_HackScroll != 0)
		{
			popup.MoveSelection(m_HackScroll);
		}
	}
	#endregion

	//--------------------------------------------------------------------------------
	public InputPopup(ComboBoxInputElement inputElement) : base(inputElement)
	{
		m_popupElement = inputElement;
		m_listPanel = inputElement.ListPanel;
		
		// IntendsVisible makes closes pass focus true, so the owner is told through SelectElement.
		this.IntendsVisible = true;
		this.HasStyledBorder = false;

		// A popup whose element is not highlighted becomes a native window that handles keys
		// itself, so the base Enter and Escape handling is turned off.
		if (!inputElement.IsHighlighted)
		{
			this.NativeWindow = true;
			this.EnterIgnored = true;
			this.EscapeIgnored = true;
		}
	}
	
	#region Properties
	internal ComboBoxInputElement InputElement
	{
		get{return m_popupElement;}
	}

	internal DropDownPanel ScrollPanel
	{
		get{return m_listPanel;}
	}

	internal ComboOptionElement SelectedItem
	{
		get{return m_selectedItem;}
		set{m_selectedItem = value;}
	}
	#endregion

	internal void MoveSelection(int direction)
	{
		// No selection means nothing happens. MoveItemBy returns the item that becomes selected.
		ComboOptionElement item = m_selectedItem;
		if (item != null)
		{
			m_selectedItem = m_popupElement.MoveItemBy(item, direction);
		}
	}

	#region PopupForm
	protected override Image PanelImage
	{
		get
		{
			C1.Win.BrataRel.BrataRel inputPanel = this.Owner.InputComponent.InputPanel;

			// Without applied styles, the panel's background image is used, which also adds the
			// 4-pixel frame.
			if (!inputPanel.IsStyleApplied)
				return inputPanel.PointerState.Panel.BackgroundImage;
			else
				return base.PanelImage;
		}
	}

	internal override XView CreateView()
	{
		return new MouseCaptureView(this);
	}

	/// <summary>
	/// Resets the list before layout: vertical scroll bar only, scrolled to the top, widths set to
	/// -1. Returning false lets OnVisibleChanged lay out and call PositionRelative.
	/// </summary>
	protected override bool TryPositionCustom(ref int x, ref int y, ref int width, ref int height, Rectangle popupBounds)
	{
		ScrollBarPanel scrollBarPanel = m_listPanel.ScrollBar;
		scrollBarPanel.ScrollBars = ScrollBars.Vertical;
		scrollBarPanel.ScrollablePanel.ScrollPosition = Point.Empty;
		scrollBarPanel.ContentElement.Width = -1;
		scrollBarPanel.Width = -1;

		return false;
	}

	/// <summary>
	/// Replaces the base placement and ignores the laid-out size. Example: screen bottom 1080,
	/// target top 900 and bottom 920, height 300: 1220 overflows, so y = 600, and the popup opens
	/// upward.
	/// </summary>
	protected override void PositionRelative(ref int x, ref int y, ref int width, ref int height, Rectangle popupBounds)
	{
		ScrollBarPanel scrollBarPanel = m_listPanel.ScrollBar;
		int itemsHeight = m_popupElement.ResetOpenState();
		scrollBarPanel.Height = itemsHeight;

		int frameHeight = m_popupElement.IsReadOnly ? m_listPanel.GripPanel.Height : 0;
		int itemCount = m_popupElement.ToggleDropDown();
		m_listPanel.ScrollOffset = frameHeight + Math.Min(itemCount, 40);
		// The extra 4 is the 2-pixel frame on each side.
		height = frameHeight + itemsHeight + 4;

		int popupWidth = m_listPanel.Width;
		scrollBarPanel.ContentElement.Width = popupWidth;
		width = popupWidth + 4;

		// y
		Rectangle rectTarget = popupBounds;
		Rectangle rectScreen = Screen.FromControl(this.GetHostControl()).Bounds;
		bool topToBottom = false;
		
		// bottom
		y = rectTarget.Bottom;
		if (y + height > rectScreen.Bottom)
		{
			// top
			y = rectTarget.Top - height;
			if (y >= rectScreen.Top)
			{
				topToBottom = true;
			}
			else
			{
				// larger side
				if (rectTarget.Top - rectScreen.Top > rectScreen.Bottom - rectTarget.Bottom)
				{
					topToBottom = true;
					y = rectScreen.Top;
					height = (rectTarget.Top - y);
				}
				else
				{
					y = rectTarget.Bottom;
					height = (rectScreen.Bottom - y);
				}

				scrollBarPanel.Height = height - frameHeight - 4;
			}
		}

		// x
		if (height - frameHeight - 4 < itemCount || m_popupElement.IsReadOnly)
		{
			scrollBarPanel.ForceScrollBars = true;
			popupWidth += scrollBarPanel.ScrollBarVertical.Width;
			scrollBarPanel.Width = popupWidth;
			width = popupWidth + 4;
		}
		else
		{
			scrollBarPanel.ForceScrollBars = false;
			scrollBarPanel.ScrollBars = ScrollBars.None;
		}

		// The popup is never narrower than the target. The content loses the scroll bar's width
		// when one is forced.
		if (width < rectTarget.Width)
		{
			width = rectTarget.Width;
			popupWidth = width - 4;
			scrollBarPanel.Width = popupWidth;
			if (scrollBarPanel.ForceScrollBars)
				popupWidth -= scrollBarPanel.ScrollBarVertical.Width;
			scrollBarPanel.ContentElement.Width = popupWidth;
		}

		// Aligned to the target's left edge and then kept on screen, with the left edge winning if
		// both sides overflow.
		x = rectTarget.X;
		if (x + width > rectScreen.Right)
		{
			// right
			x = rectScreen.Right - width;
		}
		if (x < rectScreen.Left)
			x = rectScreen.Left;

		// The grip goes on top when the popup opens above the target.
		m_listPanel.GripOnTop = topToBottom;
	}

	#region Show & Close
	protected override void AfterShow()
	{
		base.AfterShow();

		// Non-native popups never take activation, so typing focus stays in the element's text
		// box.
		if (!this.NativeWindow)
		{
			TextBox textBox = m_popupElement.TextBox;
			if (!textBox.Focused)
				textBox.Focus();
		}

		m_listPanel.NeedsRelayout = true;
	}
	
	protected override void ReleaseHost()
	{
		// The highlight is cleared before tooltips resume.
		m_popupElement.HighlightedItem = null;
		base.ReleaseHost();
	}
	#endregion

	#region Key Processing
	protected override void OnKeyDown(KeyEventArgs e)
	{
		base.OnKeyDown(e);

		// Only native popups receive keys themselves. Each key goes to the component's public
		// event first and reaches the element's own handling only if still unhandled.
		if (this.NativeWindow && !e.Handled)
		{
			m_popupElement.InputComponent.RaiseKeyDown(e);

			if (!e.Handled)
				m_popupElement.HandleNavigationKey(e);
		}
	}

	protected override void OnKeyUp(KeyEventArgs e)
	{
		base.OnKeyUp(e);

		if (this.NativeWindow && !e.Handled)
		{
			m_popupElement.InputComponent.RaiseKeyUp(e);
		}
	}

	protected override void OnKeyPress(KeyPressEventArgs e)
	{
		base.OnKeyPress(e);

		if (this.NativeWindow && !e.Handled)
		{
			m_popupElement.InputComponent.RaiseKeyPress(e);

			if (!e.Handled)
				m_popupElement.HandleKeyPressInput(e);
		}
	}
	#endregion

	protected override void OnMouseWheel(MouseEventArgs e)
	{
		base.OnMouseWheel(e);

		// Native popups forward the wheel to the element's text handling.
		if (this.NativeWindow)
		{
			m_popupElement.OnTextMouseWheel(null, e);
		}
	}

	//--------------------------------------------------------------------------------
	#region Mouse capture
	private class MouseCaptureView : XView
	{
		/// <summary>
		/// List view for one popup. It keeps a drag that began on an option alive and drives the
		/// shared auto-scroll state.
		/// </summary>
		private InputPopup m_popup;
		/// <summary>
		/// True from a mouse down on an option until the matching mouse up.
		/// </summary>
		private bool m_HackScrollCapture;

		internal MouseCaptureView(InputPopup popup)
		{
			m_popup = popup;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (!this.IsDisposed)
			{
				base.OnMouseDown(e);

				// When the press landed on an option, capture moves to the scroll panel so the
				// drag can sweep across items, and the auto-scroll timer starts with no direction.
				OptionButton button = this.CapturedElement as OptionButton;
				if (button != null)
				{
					m_HackScrollCapture = true;
					m_popup.SelectedItem = button.OptionElement;
					this.CapturedElement = m_popup.ScrollPanel;

					InputPopup.m_HackScroll = 0;
					InputPopup.m_HackPopup = m_popup;
					InputPopup.m_HackTimer.Start();
				}
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (!this.IsDisposed)
			{
				// Releasing outside any option, while an item is still selected, clears the
				// highlight. State is reset before base processing, so base sees no captured
				// element.
				if (m_HackScrollCapture)
				{
					InputPopup.m_HackPopup = null;
					InputPopup.m_HackTimer.Stop();

					if (m_popup.SelectedItem != null && !(this.HoveredElement is OptionButton))
					{
						m_popup.InputElement.HighlightedItem = null;
					}

					m_popup.SelectedItem = null;
					this.CapturedElement = null;
					m_HackScrollCapture = false;
				}

				base.OnMouseUp(e);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (!this.IsDisposed)
			{
				m_popup.InMouseMove = true;
				base.OnMouseMove(e);
				m_popup.InMouseMove = false;

				// hover over item
				OptionButton button = this.HoveredElement as OptionButton;

				ComboBoxInputElement comboBox = m_popup.InputElement;
				// A tick is 100 ns, so 1,500,000 ticks is 150 ms. Moves that soon after
				// LastInputTime stop auto-scroll and change no highlight.
				if (DateTime.UtcNow.Ticks - comboBox.LastInputTime < 1500000L)
				{
					InputPopup.m_HackScroll = 0;
					return;
				}

				if (button != null)
				{
					if (m_HackScrollCapture)
					{
						InputPopup.m_HackScroll = 0;
						m_popup.SelectedItem = button.OptionElement;
					}
					
					comboBox.HighlightedItem = button.OptionElement;
					return;
				}
				
				// scroll while dragging outside the list
				if (m_HackScrollCapture && m_popup.SelectedItem != null)
				{
					Rectangle rectBounds = GetBounds(m_popup.ScrollPanel.ScrollBar);
					
					if (e.Y <= rectBounds.Top)
					{
						InputPopup.m_HackScroll = -1;
						return;
					}
					if (e.Y >= rectBounds.Bottom)
					{
						InputPopup.m_HackScroll = 1;
						return;
					}

					InputPopup.m_HackScroll = 0;
					if (!rectBounds.Contains(e.X, e.Y))
					{
						m_popup.SelectedItem = null;
						comboBox.HighlightedItem = null;
					}
				}
			}
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			if (!this.IsDisposed)
			{
				// Walks from the element under the mouse up through its parents. The first enabled
				// element that takes the wheel ends the walk and marks the event handled, so base
				// processing runs only when none did.
				for (Element hover = this.HitTest(); hover != null; hover = hover.Parent)
				{
					if (hover.Enabled && hover.OnMouseWheel(e))
					{
						HandledMouseEventArgs mouse = e as HandledMouseEventArgs;
						if (mouse != null)
							mouse.Handled = true; // stop processing

						return;
					}
				}

				base.OnMouseWheel(e);
			}
		}
	}
	#endregion
	#endregion
}
