/*
 * A borderless, topmost tool-window form that hosts a combo's drop-down content and closes the
 * drop-down on outside clicks, deactivation or cancel-mode. Setting Content subscribes to the
 * content's handle and size events. It also attaches a MessageHookWindow to the content's window
 * with this form as host. Messages passed to HandleMsg become capture changes, DroppedDown = false
 * or key forwarding on the ComboBoxContainer. The form's size follows the content, and
 * CornerRadius clips both to rounded regions with a one-pixel painted border between them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Permissions;

using C1.Win.CybeLor.Util;

using C1.Framework;
using C1.Util.Win;
using C1.Win.CybeLor;
using C1.Win.CybeLor.Design;
using C1.Win.CybeLor.ListBase;
using System.Runtime.Versioning;

/// <summary>
/// Implements a drop down frame windows for containing, capturing Windows messages and correct drawing.
/// </summary>
internal class DropDownContainer : Form, IComboBoxHost
{
	/// <summary>
	/// Result for WM_MOUSEACTIVATE, so clicking the drop-down does not activate it.
	/// </summary>
	private const int MA_NOACTIVATE = 3;

	/// <summary>
	/// Set to null in Dispose; HandleMsg, OnKeyDown, OnActivated and OnDeactivate check for null
	/// before using it.
	/// </summary>
	private ComboBoxContainer _container;
	private Control _control;
	private MessageHookWindow _clipper;
	private int _roundingRadius;
	/// <summary>
	/// No shown code assigns this after initialisation.
	/// </summary>
	private DropDownFlags _ContainerOptions = DropDownFlags.Sizable;

	public DropDownContainer(ComboBoxContainer container)
		: base()
	{
		_clipper = new MessageHookWindow();
		_container = container;
		this.Visible = false;
		FormBorderStyle = FormBorderStyle.None;
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		ShowInTaskbar = false;
		// KeyPreview routes key presses to OnKeyDown, which hands them to the container.
		KeyPreview = true;
		TopMost = true;
		MinimumSize = new Size(1, 1);
		Text = "DropDownContainer";
	}

	public DropDownContainer(ComboBoxContainer container, Control userControl)
		: this(container)
	{
		Content = userControl;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			_container = null;
		}
		base.Dispose(disposing);
	}

	protected override void OnClosed(EventArgs e)
	{
		// Removing the content before base closing keeps it from being disposed with the form.
		if (Controls.Contains(_control))
			Controls.Remove(_control);
		base.OnClosed(e);
	}

	internal bool HasFlag(DropDownFlags flag)
	{
		// True only when every bit of flag is set.
		return (_ContainerOptions & flag) == flag;
	}
	
	protected override CreateParams CreateParams
	{
		[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		get
		{
			CreateParams cp = base.CreateParams;
			
			if (!DesignMode)
			{
				cp.Style |= unchecked((int)WindowStyle.WS_CLIPSIBLINGS);

				if (!HasFlag(DropDownFlags.ActivatesOwner))
					cp.Style |= unchecked((int)(WindowStyle.WS_CHILD | WindowStyle.WS_CLIPCHILDREN));

				if (!HasFlag(DropDownFlags.Sizable))
					cp.Style |= unchecked((int)WindowStyle.WS_THICKFRAME);

				cp.ExStyle |= unchecked((int)WindowStyle.WS_EX_TOOLWINDOW);

				if (TopMost)
					cp.ExStyle |= unchecked((int)WindowStyle.WS_EX_TOPMOST);

				cp.ClassStyle |= unchecked((int)ClassStyles.CS_SAVEBITS);
			}
			return cp;
		}
	}
	
	public Control Content 
	{
		get
		{
			return _control;
		}
		set
		{
			// The old content's hook is released if its handle exists, its handlers removed and it
			// is taken off the form; null simply clears the content.
			if (_control != null)
			{
				if (_control.IsHandleCreated)
					CtrlHandleDestroyed(_control, System.EventArgs.Empty);
				_control.HandleCreated -= new EventHandler(CtrlHandleCreated);
				_control.HandleDestroyed -= new EventHandler(CtrlHandleDestroyed);
				_control.SizeChanged -= new EventHandler(ControlSizeChanged);
				Controls.Remove(_control);
			}
			
			_control = value;
			
			if (_control != null)
			{
				// Attaches immediately when the handle already exists; the subscriptions then
				// handle later creation and destruction.
				if (_control.IsHandleCreated)
					CtrlHandleCreated(_control, System.EventArgs.Empty);
				_control.HandleCreated += new EventHandler(CtrlHandleCreated);
				_control.HandleDestroyed += new EventHandler(CtrlHandleDestroyed);
				_control.SizeChanged += new EventHandler(ControlSizeChanged);
				Controls.Add(_control);
			}
		}
	}

	public override BindingContext BindingContext
	{
		get
		{
			// The content binds through the container's BindingContext, so it shares currency with
			// the combo.
			return _container != null ? _container.BindingContext : base.BindingContext;
		}
	}

	internal bool IsDesignTime
	{
		get { return _container != null ? _container.InDesignMode : DesignMode; }
	}

	private void CtrlHandleCreated(object sender, EventArgs e)
	{
		_clipper.Attach(((Control)sender).Handle, this);
	}
	
	private void CtrlHandleDestroyed(object sender, EventArgs e)
	{
		_clipper.Detach();
	}
	
	private void ControlSizeChanged(object sender, EventArgs e)
	{
		// The form takes the content's size, then the rounded regions are rebuilt for it.
		Size = _control.Size;
		OnControlSizeChanged();
	}

	public int CornerRadius 
	{
		get
		{
			return _roundingRadius;
		}
		set
		{
			if (_roundingRadius != value)
			{
				_roundingRadius = value;
				OnControlSizeChanged();
			}
		}
	}

	private void OnControlSizeChanged()
	{
		// clip
		if (this.Region != null)
			this.Region.Dispose();
		// Old regions are disposed and cleared first, so a radius of zero or less leaves both
		// windows rectangular.
		this.Region = null;
		if (Content.Region != null)
			Content.Region.Dispose();
		Content.Region = null;

		if (CornerRadius <= 0)
			return;

		Corners corners = new Corners(CornerRadius);

		using (GraphicsPath path = DrawUtil.CreatePath(corners, false, ClientRectangle))
		{
			this.Region = new Region(path);
		}

		Rectangle rect = ClientRectangle;
		// Content region is inset one pixel on every side; for a 200x100 client it is built on
		// (1,1,198,98), leaving a ring for OnPaint's border.
		rect.X += 1;
		rect.Y += 1;
		rect.Height -= 2;
		rect.Width -= 2;

		using (GraphicsPath path = DrawUtil.CreatePath(corners, false, rect))
		{
			Content.Region = new Region(path);
		}
	}

	protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
	{
		base.OnPaint (e);

		// draw border
		if (CornerRadius <= 0)
			return;

		using (SolidBrush brush = new SolidBrush(SystemColors.ActiveBorder))
		using (GraphicsPath path = DrawUtil.CreateBorderPath(CornerRadius, false, ClientRectangle, 1))
			e.Graphics.FillPath(brush, path);
	}

	private void HandleMousePress(ref Message m)
	{
		// keep dropDown opened if clicked within dropDown control
		int x = Win32.GET_X_LPARAM(m.LParam);
		int y = Win32.GET_Y_LPARAM(m.LParam);
		Point p = new Point(x, y);
		
		// ignore clicking inside the control
		if (Content.ClientRectangle.Contains(p))
			return;

		// fixup: pressing mouse on the scrollbar puts the dropDown out of focus
		// give it a time to catch up
		Application.DoEvents();

		// hide dropDown
		_container.DroppedDown = false;
	}

	private void HandleMouseRelease(ref Message m)
	{
		// if sticking capture within container (up button is pressed
		// DropDown is closed.If the code is removed the buttons inside container
		// will just stop working
		int x = Win32.GET_X_LPARAM(m.LParam);
		int y = Win32.GET_Y_LPARAM(m.LParam);

		Point p = new Point(x, y);
		// The release point is mapped to the container; inside it capture is re-established,
		// inside the content nothing happens, anywhere else the drop-down closes.
		p = _container.PointToClient(this.PointToScreen(p));

		if (_container.ClientRectangle.Contains(p))
		{
			this.HandleMouseDown(ref m);
			return;
		}
			
		if (Content.ClientRectangle.Contains(new Point(x,y)))
			return;
		_container.DroppedDown = false;

	}
	private void HandleMouseDown(ref Message m)
	{
		// Content takes capture except in SimpleCombo style.
		if (_container.ComboStyle != ComboStyleEnum.SimpleCombo)
			Content.Capture = true;
	}
	
	private void HandleKeyDown(ref Message m)
	{
		// Virtual-key code from wParam combined with the modifier keys held now.
		Keys key = (Keys)(int)m.WParam | ModifierKeys;
		_container.HandleDropDownKey(new KeyEventArgs(key));
	}
	
	public virtual bool PrefilterMsg(ref Message m)
	{
		// Never filters; every message is left for normal handling.
		return false;
	} 
	
	public void HandleMsg(ref Message m)
	{
		if (_container == null)
			return;

		switch (m.Msg)
		{
			case (int)WindowMessage.WM_LBUTTONDOWN:
				HandleMousePress(ref m);
				break;
			case (int)WindowMessage.WM_LBUTTONUP:
				HandleMouseRelease(ref m);
				break;
			// Mouse moves re-establish content capture in the same way as a press.
			case (int)WindowMessage.WM_MOUSEMOVE:
				HandleMouseDown(ref m);
				break;
			case (int)WindowMessage.WM_KEYDOWN:
				HandleKeyDown(ref m);
				break;
		}
	}

	public void ShowAt(Point location)
	{
		if (_control != null)
		{
			_control.Location = Point.Empty;
			_control.Visible = true;
			// Manual start position makes the form honour Location; the content is placed at 0,0
			// and made visible first.
			StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			Location = location;
			TopMost = true;
			this.Show();				
		}
	}

	public void HideContent()
	{
		if (_control != null)
		{
			// Capture is released before hiding so the content stops receiving mouse input.
			_control.Capture = false;
			Hide();
		}
	}
        
	protected override void OnKeyDown(KeyEventArgs e)
	{
		// Base is not called, so the form's KeyDown event is not raised.
		if (_container != null)
			_container.HandleDropDownKey(e);
	}

	[SecurityPermission(SecurityAction.InheritanceDemand, Unrestricted = true)]
	private void SetOwner()
	{
		Form owner = _container.FindForm();
		if (owner != null)
		{
			// if drop down applies to a form within a C1Combo don't
			// make it owner - it is already grandParent.
			while (owner is DropDownContainer)
			{
				DropDownContainer c1 = owner as DropDownContainer;
				if (c1._container == null)
					break;
				owner = c1._container.FindForm();
			}
			Win32.SendMessage(owner.Handle, (int)WindowMessage.WM_NCACTIVATE, (IntPtr)1, IntPtr.Zero);
		}
	}

	[SecurityPermission(SecurityAction.InheritanceDemand, Unrestricted = true)]
	protected override void CreateHandle()
	{
		base.CreateHandle ();
		// VG#28955 dropDown shows up in taskbar on re-start of app
		// if parented
		if (!DesignMode)
		{
			// Detached from any parent window at run time so the popup is not shown in the
			// taskbar.
			// Where the window API is missing (Mono off Windows) the popup keeps its parent.
			try
			{
				Win32.SetParent(Handle, IntPtr.Zero);
			}
			catch (EntryPointNotFoundException)
			{
			}

			if (HasFlag(DropDownFlags.ActivatesOwner))
			{
				Message msg = Message.Create(Handle, unchecked((int)WindowMessage.WM_SETFOCUS), IntPtr.Zero, IntPtr.Zero);
				// With ActivatesOwner, WM_SETFOCUS goes to default processing; otherwise the
				// form's Parent is cleared.
				DefWndProc(ref msg);
			}
			else
				Parent = null;
		}
	}

	// 2013: workaround: when our dropDown window is activated the WM_NCACTIVATE
	// is sent to its grand parent to lock it from receiving key events
	protected override void OnActivated(EventArgs e)
	{
		base.OnActivated (e);

		if (HasFlag(DropDownFlags.ActivatesOwner) && _container != null)
			SetOwner();
	}
	
	protected override void OnDeactivate(EventArgs e)
	{
		// 2013. Workaraound: prevent DropDown from stealing activation of the parent form.
		if (this._container != null && !_container.isOpening)
		{
			// VG#23328: __dropDown should be closed on window deactivate__
			_container.DroppedDown = false;
		}

		base.OnDeactivate (e);
	}

	protected override void OnVisibleChanged(EventArgs e)
	{
		base.OnVisibleChanged(e);
		// A Frame content is told when the drop-down becomes hidden.
		if (!Visible && _control is C1.Win.CybeLor.ListBase.Frame)
		{
			((_control as C1.Win.CybeLor.ListBase.Frame)).OnContainerChanged(this, EventArgs.Empty);
		}
	}

	[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
	protected override void WndProc(ref System.Windows.Forms.Message m)
	{
		// At design time every message goes straight to base.
		if (DesignMode)
		{
			base.WndProc(ref m);
			return;
		}
		switch (m.Msg)
		{
			case (int)WindowMessage.WM_CANCELMODE:
				HideContent();
				break;
			case (int)WindowMessage.WM_SYSCOMMAND:
				{
					int command = m.WParam.ToInt32();

					// SC_CLOSE is forwarded to the owner form; SC_KEYMENU is swallowed; both
					// return zero without base processing.
					if (command == (int)SysCommand.SC_CLOSE || command == (int)SysCommand.SC_KEYMENU)
					{
						if (command == (int)SysCommand.SC_CLOSE)
						{
							Form owner = _container != null ? _container.FindForm() : null;
							if (owner != null)
							{
								Win32.SendMessage(
									owner.Handle,
									m.Msg,
									m.WParam,
									IntPtr.Zero);
							}
						}

						m.Result = IntPtr.Zero;
						return;
					}
				}
				break;
		}
		
		base.WndProc(ref m);
		
		// a click must not activate the drop-down window
		if (m.Msg == (int)WindowMessage.WM_MOUSEACTIVATE)
			m.Result = (IntPtr)MA_NOACTIVATE;
	}
}
