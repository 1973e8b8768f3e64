/*
 * Builds the visual pieces of an input component, each holding a reference to its owning input
 * element or component and reporting hot, focus and enabled changes back to it. While the owner
 * has mouse capture and no transient popup is active, label text that no longer fits is cut down
 * and ends in an ellipsis, and the full text goes to the owner's fallback tooltip. The embedded
 * text box sends context menu and clipboard messages to the owner when it can, and skips the
 * default handling when it does. A hosted-control element installs an application-wide Tab key
 * filter only while it has focus.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.BrataRel;
using TBWTH = C1.Framework.TextBoxElement.TextBoxWithTabHandling;

internal abstract class InputComponentPanel : StackPanel
{
	private InputComponent _owner;

	/// <summary>
	/// The action a subclass runs when the panel is activated; Activate calls it and can be
	/// overridden to add conditions.
	/// </summary>
	protected abstract void ExecuteAction();

	internal InputComponentPanel(InputComponent owner)
	{
		_owner = owner;

		this.HitTestable = true;
		this.Orientation = System.Windows.Forms.Orientation.Horizontal;
	}

	internal virtual void Activate()
	{
		ExecuteAction();
	}

	public override void OnMouseEnter(EventArgs e)
	{
		this.IsHot = true;
	}

	internal bool IsClickable()
	{
		return InputUtil.CanClick(_owner);
	}
}

internal class HotRepeatButton : RepeatButtonElement
{
	/// <summary>
	/// True only while base.OnMouseDown runs, so that a click raised during the press passes the
	/// check in OnClick before IsPressed is set.
	/// </summary>
	private bool _firstClick;

	internal HotRepeatButton()
	{
	}

	public override void OnMouseEnter(EventArgs e)
	{
		base.OnMouseEnter (e);
		this.IsHot = true;
	}

	public override void OnMouseDown(MouseEventArgs e)
	{
		_firstClick = true;
		base.OnMouseDown (e);
		_firstClick = false;
	}

	protected override void OnClick()
	{
		// Later repeats fire only while the left button is still down and the pointer is over the
		// element; otherwise clearing IsPressed ends the repeat.
		if (_firstClick || this.IsPressed)
		{
			if ((System.Windows.Forms.Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left && InputUtil.IsElementHot(this))
			{
				base.OnClick ();
			}
			else
			{
				this.IsPressed = false;
			}
		}
	}
}

internal class InputElementDock : DockPanel
{
	private XInputElement _owner;

	internal InputElementDock(XInputElement owner)
	{
		this._owner = owner;
		this.HitTestable = true;
	}

	public override void OnMouseDown(MouseEventArgs e)
	{
		if (e.Button == MouseButtons.Left)
		{
			// A left press anywhere on the dock moves focus to the owning input element.
			_owner.TryFocus(false);
		}
	}

	protected override void OnStateChanged(ElementFlags flagsChanged)
	{
		base.OnStateChanged (flagsChanged);
		// The XOR is true when the current hot state and the Hot bit of flagsChanged disagree, for
		// example hot with the bit clear or not hot with the bit set.
		if (this.IsHot ^ ((flagsChanged & ElementFlags.Hot) == ElementFlags.Hot))
		{
			_owner.OnHotChanged();
		}
	}
}

internal class TruncatingTextElement : TextElement
{
	private XInputElement _owner;

	internal TruncatingTextElement(XInputElement owner)
	{
		_owner = owner;
	}

	public override void RenderContent(Graphics g, Rectangle clip)
	{
		string text = this.Text;
		Style style = this.RenderStyle;

		bool toolTip = false;

		// Truncation runs only while the owner has mouse capture and no transient popup is active;
		// otherwise the full text is drawn and the fallback tooltip is cleared.
		if (_owner.IsMouseCaptured && !_owner.IsTransientPopupActive)
		{
			StringBuilder sb = new StringBuilder(text);
			int index = text.Length;
			bool fits = false;
			// Each pass measures the current text and walks up from this element to the owner,
			// checking the measured size against every ancestor. On the first level that is too
			// small, one more character is cut, and the walk starts again.
			while (index > 1 && !fits)
			{
				Rectangle rTest = Rectangle.Empty;
				rTest.Size = this.Measure(style, g, text, -1);
				rTest = style.Inflate(rTest);
				Element elem = this;
				fits = true;
				while (!object.ReferenceEquals(elem, _owner))
				{
					if (rTest.Width > elem.Width || rTest.Height > elem.Height)
					{
						if (!toolTip)
						{
							// Set only on the first overflow, so the tooltip keeps the full,
							// untruncated text.
							_owner.FallbackToolTipText = InputUtil.StringToToolTip(text);
							toolTip = true;
						}
						index--;
						// An '&' before a character marks it as a mnemonic, and "&&" is a literal
						// ampersand. If the '&' run just before the ellipsis position has odd
						// length, one more character is dropped. For "Save &As": index goes 8 to
						// 7, one '&' at position 5 gives an odd run, index becomes 6, and the
						// result is "Save …" rather than "Save &…".
						bool odd = true;
						int i = index - 2;
						while (i >= 0 && sb[i] == '&')
						{
							odd = !odd;
							i--;
						}
						if (!odd)
						{
							index--;
						}
						sb.Length = index;
						// The last kept character is replaced by the ellipsis, so the text length
						// equals index.
						sb[index - 1] = '…';
						text = sb.ToString();
						fits = false;
						break;
					}
					// The test rectangle grows to cover the siblings that share this element's row
					// or column, then takes on the parent's style insets, so it is compared
					// against the space each ancestor needs.
					ConsiderSiblings(elem, ref rTest);
					elem = elem.Parent;
					rTest = elem.RenderStyle.Inflate(rTest);
				}
			}
		}
		if (!toolTip)
		{
			_owner.FallbackToolTipText = string.Empty;
		}
		base.RenderContent(style, g, text, clip);
	}

	private static void ConsiderSiblings(Element e, ref Rectangle r)
	{
		Element p = e.Parent;
		if (p.Children.Count > 1)
		{
			Rectangle rElem = e.Bounds;
			Size spacing = p.RenderStyle.ChildSpacing;
			foreach (Element sibling in p.Children)
			{
				if (!object.ReferenceEquals(sibling, e) && sibling.Visible)
				{
					Rectangle rSibling = sibling.Bounds;
					if (rSibling.Width > 0 && rSibling.Bottom > rElem.Top && rSibling.Top < rElem.Bottom)
					{
						// A sibling that overlaps vertically sits in the same row, so its width
						// plus the parent's child spacing is added.
						r.Width += rSibling.Width + spacing.Width;
					}
					if (rSibling.Height > 0 && rSibling.Right > rElem.Left && rSibling.Left < rElem.Right)
					{
						// A sibling that overlaps horizontally sits in the same column, so its
						// height plus spacing is added.
						r.Height += rSibling.Height + spacing.Height;
					}
				}
			}
		}
	}
}

internal class InputTextBoxElement : TextBoxElement
{
	/// <summary>
	/// With AutoSize, Layout measures this eight-character string in the render style, so the width
	/// fits eight '0' digits plus style insets.
	/// </summary>
	private static readonly string _defaultAutoPadding = "00000000";
	private string _placeholderText = string.Empty;
	private XInputElement _owner;
	private bool _readOnly;
	private InitialSelection _initialSelection;

	internal InputTextBoxElement(XInputElement owner)
	{
		_owner = owner;
		this.HitTestable = true;
	}

	protected override System.Windows.Forms.TextBox CreateTextBoxControl()
	{
		return new TabHandlingTextBox();
	}

	internal string CueBanner
	{
		get { return _placeholderText; }
		set
		{
			// Null is stored as an empty string, and the new text is pushed to the live control
			// only when the control is the tab-handling text box type.
			if (value == null) value = string.Empty;
			if (_placeholderText != value)
			{
				_placeholderText = value;
				TBWTH ctrl = this.Control as TBWTH;
				if (ctrl != null)
				{
					ctrl.CueBanner = CueBanner;
				}
			}
		}
	}

	internal bool ReadOnly
	{
		get { return _readOnly; }
		set
		{
			if (_readOnly != value)
			{
				_readOnly = value;
				// While the owner is disabled, the control is left alone, because ApplyStyle
				// already forces ReadOnly on; the stored flag is applied once the owner is enabled
				// again.
				if (_owner == null || _owner.IsEnabled)
				{
					this.TextBox.ReadOnly = value;
				}
			}
		}
	}

	internal InitialSelection SelectionMode
	{
		get	{return _initialSelection;}
		set	{_initialSelection = value;}
	}

	internal void SelectAllText()
	{
		if (this.Visible)
		{
			this.TextBox.SelectAll();
		}
	}

	public void ApplyInitialSelection()
	{
		// Does nothing until the text box is live, visible, has a handle and holds text, so
		// selection is never applied to an empty or unborn control.
		if (this.TextBox != null
			&& !this.TextBox.IsDisposed
			&& this.TextBox.Visible
			&& this.TextBox.IsHandleCreated
			&& !string.IsNullOrEmpty(this.TextBox.Text))
		{
			switch (this.SelectionMode)
			{
			case InitialSelection.SelectAll:
				this.TextBox.SelectAll();
				break;
			case InitialSelection.SelectionStart:
				// Collapses any selection to its start position, clamped at zero.
				this.TextBox.Select(this.TextBox.SelectionStart > 0 ? this.TextBox.SelectionStart : 0, 0);
				break;
			case InitialSelection.CaretAtStart:
				// With right-to-left layout, the logical start and end are swapped, so "start"
				// puts the caret after the last character.
				if(this.TextBox.RightToLeft != System.Windows.Forms.RightToLeft.Yes) {
					this.TextBox.Select(0, 0);
				} else {
					this.TextBox.Select(this.Text.Length, 0);
				}
				break;
			case InitialSelection.CaretAtEnd:
				if (this.TextBox.RightToLeft != System.Windows.Forms.RightToLeft.Yes)
				{
					this.TextBox.Select(this.Text.Length, 0);
				}
				else
				{
					this.TextBox.Select(0, 0);
				}
				break;
			}
			// Only scroll for multi-line textboxes
			if (this.TextBox.Multiline && this.SelectionMode != InitialSelection.SelectAll)
			{
				this.TextBox.ScrollToCaret();
			}
		}
	}

	public override void Layout(Graphics g)
	{
		if (IsDirty)
		{
			if (AutoSize)
			{
				Style style = this.RenderStyle;
				Rectangle r = Rectangle.Empty;
				r.Size = Measure(style, g, _defaultAutoPadding, -1);
				r = style.Inflate(r);

				SetSize(r.Size);
			}
			SetDirty(false);
		}
	}

	public override void UpdateControlBounds()
	{
		// Parent is null until the control is first placed in its host; seeing it change across
		// the base call shows the control was just attached.
		bool controlHandleCreated = this.Control.Parent != null;

		base.UpdateControlBounds();

		// If the owner already had focus before the control existed, focus is handed to it now
		// that it is attached.
		if (_owner.Focused && !controlHandleCreated && this.Control.Parent != null)
		{
			this.Control.Focus();
		}
	}

	public override void ApplyStyle()
	{
		System.Windows.Forms.TextBox textbox = this.TextBox;
		if (_owner != null && textbox != null)
		{
			bool enabled = _owner.IsEnabled;
			// A disabled text box must not keep focus. The panel's element focus is cleared first,
			// then the panel itself is focused with HandleElementFocus off, and the flag is
			// restored.
			if (!enabled && textbox.Focused)
			{
				BrataRel inputPanel = _owner.InputComponent.InputPanel;
				if (inputPanel != null)
				{
					inputPanel.Focus((Element)null);
					bool oldHandleElementFocus = inputPanel.HandleElementFocus;
					inputPanel.HandleElementFocus = false;
					inputPanel.Focus();
					inputPanel.HandleElementFocus = oldHandleElementFocus;
				}
			}

			// Disabled forces read-only whatever the ReadOnly property says.
			textbox.ReadOnly = (!enabled || _readOnly);
			// Alpha is forced to 255 because a TextBox does not accept a transparent back color.
			textbox.ForeColor = Color.FromArgb(255, GetForeColor(this, false));
			textbox.BackColor = Color.FromArgb(255, GetBackColor(this));
			textbox.RightToLeft = this.RightToLeft ? System.Windows.Forms.RightToLeft.Yes : System.Windows.Forms.RightToLeft.No;
			// SettingFont stops a nested call from assigning the font again while an assignment is
			// in progress.
			if (!this.SettingFont)
			{
				this.SettingFont = true;
				textbox.Font = GetFont(this);
				this.SettingFont = false;
			}
			base.UpdateAlignment();
		}
	}

	public override void OnGotFocus(EventArgs e)
	{
		// Marks the element hot on focus, and repaints only when the hot flag actually changed and
		// a hot style exists to show it.
		if (!this.IsHot && SetFlags(ElementFlags.Hot, true) && this.Style != null && this.Style.Hot != null)
		{
			this.Invalidate();
		}
		base.OnGotFocus (e);
	}

	public override void OnLostFocus(EventArgs e)
	{
		RaiseLostFocus (e);
		this.IsHot = this.IsPressed = false;
	}

	public override void OnMouseEnter(EventArgs e)
	{
		this.IsHot = true;
	}

	public override void OnMouseLeave(EventArgs e)
	{
		this.IsHot = false;
	}

	protected override void OnStateChanged(ElementFlags flagsChanged)
	{
		base.OnStateChanged (flagsChanged);
		// The XOR is true when Enabled and the Disabled bit of flagsChanged disagree.
		if (this.Enabled ^ ((flagsChanged & ElementFlags.Disabled) == ElementFlags.Disabled))
		{
			this.Invalidate();
		}
		if (this.IsHot ^ ((flagsChanged & ElementFlags.Hot) == ElementFlags.Hot))
		{
			TextBoxInputElement textBoxInputElement = _owner as TextBoxInputElement;
			if (textBoxInputElement != null)
			{
				textBoxInputElement.OnHotChanged();
			}
		}
	}

	private class TabHandlingTextBox : TBWTH
	{
		private const int WM_CONTEXTMENU = 0x007B;
		private const int WM_CUT = 0x0300;
		private const int WM_COPY = 0x0301;
		private const int WM_PASTE = 0x0302;
		private const int WM_CLEAR = 0x0303;

		// Get the input element that owns this text box
		private XInputElement ControlHost
		{
			// Relies on the control's Tag holding its InputTextBoxElement; any other Tag gives
			// null, and every Process method then reports the message as unhandled.
			get 
			{
				InputTextBoxElement element = this.Tag as InputTextBoxElement;
				if (element == null)
				{
					return null;
				}
				return element._owner;
			}
		}

		/// <summary>
		/// Process context menu messages
		/// </summary>
		/// <param name="message">Context menu message parameter</param>
		/// <returns>true if handled; otherwise false</returns>
		private bool ProcessContextMenu(uint message)
		{
			XInputElement owner = this.ControlHost;
			if (owner != null)
			{
				InputComponent inputComponent = owner.InputComponent;
				BrataRel ip = inputComponent.InputPanel;
				if (ip != null)
				{
					// Low and high words of lParam are cast to short so negative screen
					// coordinates keep their sign, for example 0x00C80064 gives x=100, y=200; a
					// keyboard-invoked menu sends -1, -1.
					int x = (short)(message & 0xffff), y = (short)(message >> 16);
					if (ip.ShowContextMenuFor(inputComponent, x, y))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Process paste
		/// </summary>
		/// <returns>true if handled; otherwise false</returns>
		private bool ProcessPaste()
		{
			EditableInputElement owner = this.ControlHost as EditableInputElement;
			if (owner != null && !owner.ReadOnly)
			{
				owner.EditPaste();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Process delete
		/// </summary>
		/// <returns>true if handled; otherwise false</returns>
		private bool ProcessDelete()
		{
			EditableInputElement owner = this.ControlHost as EditableInputElement;
			if (owner != null && !owner.ReadOnly)
			{
				owner.EditDelete();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Process cut
		/// </summary>
		/// <returns>true if handled; otherwise false</returns>
		private bool ProcessCut()
		{
			EditableInputElement owner = this.ControlHost as EditableInputElement;
			if (owner != null && !owner.ReadOnly)
			{
				// Cut is done as a copy followed by a delete, and only when the owner is editable;
				// copy alone is allowed even when it is read-only.
				owner.EditCopy();
				owner.EditDelete();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Process copy
		/// </summary>
		/// <returns>true if handled; otherwise false</returns>
		private bool ProcessCopy()
		{
			EditableInputElement owner = this.ControlHost as EditableInputElement;
			if (owner != null)
			{
				owner.EditCopy();
				return true;
			}
			return false;
		}

		[SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		protected override void WndProc(ref Message m)
		{
			// A handled message returns without calling base.WndProc, so the text box's own
			// handling is skipped; unhandled ones fall through to it.
			switch (m.Msg)
			{
			case WM_CONTEXTMENU:
				if (ProcessContextMenu((uint)m.LParam.ToInt32()))
				{
					return;
				}
				break;
			case WM_PASTE:
				if (ProcessPaste())
				{
					return;
				}
				break;
			case WM_CLEAR:
				if (ProcessDelete())
				{
					return;
				}
				break;
			case WM_CUT:
				if (ProcessCut())
				{
					return;
				}
				break;
			case WM_COPY:
				if (ProcessCopy())
				{
					return;
				}
				break;
			}
			base.WndProc (ref m);
		}
	}
}

internal class InputImageElement : ImageElement
{
	private IImageOptions _imageOptions;
	/// <summary>Set for images that mirror in right-to-left layout (the navigator's direction arrows).</summary>
	private bool _normal;

	internal InputImageElement(IImageOptions options, bool normal)
	{
		_imageOptions = options;
		_normal = normal;
	}

	internal void ApplyCoreStyle(InputPanelStyles styles)
	{
		this.Style = styles[_normal ? XCoreStyles.ImageElementFlip : XCoreStyles.ImageElement].Clone();
		// The enum values are cast through int, so both enum types must share numeric values.
		this.Style.ImageAlignment = (C1.Framework.ImageAlignment)(int)_imageOptions.ImageAlignment2;
		this.Style.ImageScaling = (C1.Framework.ImageScaling)(int)_imageOptions.ImageScaling2;
		this.Size = styles.ScaleSize(GetImageSize());
	}

	internal void ApplyOuterStyle(StyleHost.StyleSet styles)
	{
		this.Style = styles[_normal ? CoreStyles.ImageElementFlip : CoreStyles.ImageElement].Clone();
		this.Style.ImageAlignment = (C1.Framework.ImageAlignment)(int)_imageOptions.ImageAlignment2;
		this.Style.ImageScaling = (C1.Framework.ImageScaling)(int)_imageOptions.ImageScaling2;
		this.Size = styles.ScaleSize(GetImageSize());
	}

	private Size GetImageSize()
	{
		// A negative width or height in the options means "use the image's own size". For example,
		// (-1, 16) with a 32x32 image gives (32, 16); with no image the negative values are
		// returned unchanged.
		Size size = _imageOptions.ImageSize2;
		Image image = this.Image;
		if (image != null)
		{
			if (size.Width < 0)
			{
				size.Width = image.Width;
			}
			if (size.Height < 0)
			{
				size.Height = image.Height;
			}
		}
		return size;
	}
}

internal class ControlInputElement : XInputElement
{
	private HostedControlElement _inputControl;
	private TabKeyMessageFilter _messageFilter;
	/// <summary>
	/// Keeps Application.AddMessageFilter and RemoveMessageFilter paired, so the filter is
	/// registered at most once.
	/// </summary>
	private bool _messageFilterAdded;
	/// <summary>
	/// One-shot flag set when the Visible state disagrees with the Hidden bit of flagsChanged, and
	/// read and cleared by ConsumeVisibilityChange.
	/// </summary>
	private bool _visibilityChanged;
	private bool _forwardsFocus;

	internal ControlInputElement(InputControlHost inputControlHost) : base(inputControlHost)
	{
		_messageFilter = new TabKeyMessageFilter(this);
	}

	protected override void Initialize()
	{
		base.Initialize ();
		_inputControl = new HostedControlElement(this);
		this.Children.Add(_inputControl);
		this.ForwardsFocus = true;
	}

	internal override void ReleasePopup()
	{
		// Teardown order: the filter is removed and the control unsubscribed before it is detached
		// and disposed, then the host element is disposed. After this, HostedControl and the size
		// properties cannot be used because _inputControl is null.
		System.Windows.Forms.Control control = this.HostedControl;
		if (control != null)
		{
			RemoveMessageFilter();
			this.InputControlHost.UnsubscribeControl(control);
			this.HostedControl = null;
			control.Parent = null;
			control.Dispose();
		}
		if (_inputControl != null)
		{
			_inputControl.Dispose();
			_inputControl = null;
		}
	}

	internal System.Windows.Forms.Control HostedControl
	{
		// Valid only between Initialize and ReleasePopup, while _inputControl exists.
		get { return _inputControl.Control; }
		set { _inputControl.Control = value; }
	}

	internal bool ForwardsFocus
	{
		get { return _forwardsFocus; }
		set { _forwardsFocus = value; }
	}

	internal override int ElementHeight
	{
		get { return _inputControl.Height; }
		set	{_inputControl.Height = value;}
	}

	internal override int ElementWidth
	{
		get { return _inputControl.Width; }
		set	{_inputControl.Width = value;}
	}

	internal override Element LayoutElement
	{
		get { return _inputControl; }
	}

	internal override void ApplyStyles(InputPanelStyles styles)
	{
		this.ApplyComponentSize();
		this.Style = InputComponent.Style.ApplyElementStyle(this, styles[XCoreStyles.SpreadContents]);
	}

	internal override void ApplyStyles(StyleHost.StyleSet styles)
	{
		this.ApplyComponentSize();
		this.Style = InputComponent.Style.ApplyToAllStates(styles[CoreStyles.OuterElement]);
		this.GetPaddedStyle();
	}

	protected override void OnStateChanged(ElementFlags flagsChanged)
	{
		base.OnStateChanged (flagsChanged);

		if (_inputControl != null)
		{
			if (this.Enabled ^ ((flagsChanged & ElementFlags.Disabled) == ElementFlags.Disabled))
			{
				SetControlEnabled(_inputControl.Control, this.Enabled);
			}
			if (this.Visible ^ ((flagsChanged & ElementFlags.Hidden) == ElementFlags.Hidden))
			{
				_visibilityChanged = true;
			}
		}
	}

	public override void OnGotFocus(EventArgs e)
	{
		// The hosted control always takes keyboard focus. Without ForwardsFocus, the element only
		// turns hot instead of running the base focus handling.
		this.HostedControl.Focus();
		if (this.ForwardsFocus)
		{
			base.OnGotFocus(e);
		}
		else
		{
			this.IsHot = true;
		}
		AddMessageFilter();
	}

	public override void OnLostFocus(EventArgs e)
	{
		base.OnLostFocus(e);
		RemoveMessageFilter();
	}

	/// <summary>
	/// Left empty so the base validation handling does not run for this element.
	/// </summary>
	public override void OnValidating(System.ComponentModel.CancelEventArgs e)
	{
	}

	public override void OnValidated(EventArgs e)
	{
	}

	internal bool ConsumeVisibilityChange()
	{
		if (_visibilityChanged)
		{
			_visibilityChanged = false;
			return true;
		}
		return false;
	}

	private void AddMessageFilter()
	{
		if (!_messageFilterAdded)
		{
			Application.AddMessageFilter(_messageFilter);
			_messageFilterAdded = true;
		}
	}

	private void RemoveMessageFilter()
	{
		if (_messageFilterAdded)
		{
			Application.RemoveMessageFilter(_messageFilter);
			_messageFilterAdded = false;
		}
	}

	private InputControlHost InputControlHost
	{
		get { return (InputControlHost)InputComponent; }
	}

	internal class HostedControlElement : ControlHostElement, IDisposable
	{
		private ControlInputElement _owner;
		private System.Windows.Forms.Control _panel;
		/// <summary>
		/// -1 means the default size has not been captured yet; UpdateControlBounds fills both on
		/// the control's first attachment.
		/// </summary>
		private int _inputControlWidth = -1;
		private int _inputControlHeight = -1;

		internal HostedControlElement(ControlInputElement owner)
		{
			_owner = owner;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing && _panel != null)
			{
				_panel.Dispose();
				_panel = null;
			}
		}

		public int DefaultWidth
		{
			get { return _inputControlWidth; }
		}

		public int DefaultHeight
		{
			get { return _inputControlHeight; }
		}

		public override void ApplyStyle()
		{
			if (this.Control != null)
			{
				this.Control.Enabled = this.IsEnabled;
			}
		}

		public override void OnMouseEnter(EventArgs e)
		{
			this.IsHot = true;
		}

		public override void UpdateControlBounds()
		{
			BrataRel ip = _owner.InputComponent.InputPanel;
			bool controlHandleCreated = this.Control.Parent != null;

			base.UpdateControlBounds();

			if (!controlHandleCreated && this.Control.Parent != null)
			{
				// The protected DefaultSize is read by reflection and scaled by the panel zoom; if
				// no such property is found, the control's current Size is used. Captured once,
				// unless it came out as zero or less.
				if (_inputControlWidth <= 0)
				{
					Size size = Size.Empty;
					System.Reflection.PropertyInfo info = this.Control.GetType().GetProperty("DefaultSize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
					if (info != null)
					{
						size = (Size)info.GetValue(this.Control, new object[0]);
						if (ip != null)
						{
							size = ip.ZoomSizeValue(size);
						}
					}
					else
					{
						size = this.Control.Size;
					}
					_inputControlWidth = size.Width;
					_inputControlHeight = size.Height;
				}
				if (this.AutoSize)
				{
					// The content rectangle is set to the captured size and inflated by the render
					// style. The zoomed size goes to the element, while the unzoomed value is
					// written back to the component's ElementWidth and ElementHeight.
					Rectangle r = this.ContentBounds;
					r.Width = _inputControlWidth;
					r.Height = _inputControlHeight;
					r = this.RenderStyle.Inflate(r);
					if (this.AutoWidth)
					{
						this.Width = r.Width;
						if (ip != null)
						{
							_owner.InputComponent.ElementWidth = ip.Unzoom(r.Width);
						}
					}
					if (this.AutoHeight)
					{
						this.Height = r.Height;
						if (ip != null)
						{
							_owner.InputComponent.ElementHeight = ip.Unzoom(r.Height);
						}
					}
				}
				if (_owner.Focused)
				{
					this.Control.Focus();
				}
			}
		}

		protected override System.Windows.Forms.Control HostPanel
		{
			get 
			{
				// Created lazily and owned here; Dispose releases it. Tag points back to this
				// element.
				if (_panel == null)
				{
					_panel = new System.Windows.Forms.Panel();
					_panel.Tag = this;
					_panel.Margin = System.Windows.Forms.Padding.Empty;
				}
				return _panel;
			}
		}
	}

	private class TabKeyMessageFilter : System.Windows.Forms.IMessageFilter
	{
		private const int WM_KEYDOWN = 0x0100;

		private ControlInputElement _elem;

		public TabKeyMessageFilter(ControlInputElement elem)
		{
			_elem = elem;
		}

		public bool PreFilterMessage(ref Message msg)
		{
			if (msg.Msg == WM_KEYDOWN)
			{
				// wParam 9 is the Tab virtual key. Only key-downs in the hosted control or any
				// window nested inside it are considered.
				if (msg.WParam.ToInt32() == 9 && this.IsChildOf(_elem.HostedControl, msg.HWnd))
				{
					XView view = _elem.HostedControl.Parent as XView;
					if (view != null)
					{
						// Only plain Tab and Shift+Tab are passed to the view. Returning true from
						// PreFilterMessage swallows the message, so the view decides whether Tab
						// stays with the control; other modifier combinations pass through.
						if (view.HandleElementFocus)
						{
							Keys modifierKeys = System.Windows.Forms.Control.ModifierKeys;
							if (modifierKeys == Keys.None)
							{
								return view.IsInputKey(_elem.HostedControl, Keys.Tab);
							}
							if (modifierKeys == Keys.Shift)
							{
								return view.IsInputKey(_elem.HostedControl, Keys.Shift | Keys.Tab);
							}
						}
					}
				}
			}
			return false;
		}

		private bool IsChildOf(System.Windows.Forms.Control control, IntPtr hWnd)
		{
			// Skipped when no handle exists, because reading Handle would create one. The walk
			// follows GetParent until it reaches the control's handle or zero; hWnd equal to the
			// control counts as a match.
			if (control.IsHandleCreated)
			{
				IntPtr hWndControl = control.Handle;
				IntPtr parent = hWnd;
				while (parent != hWndControl && parent != IntPtr.Zero)
				{
					parent = C1.Util.Win.Win32.GetParent(parent);
				}
				if (parent == hWndControl)
				{
					return true;
				}
			}
			return false;
		}
	}
}
