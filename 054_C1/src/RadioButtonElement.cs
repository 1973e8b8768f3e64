/*
 * Builds a radio button as a nested element tree: an outer host that tracks checked, hot and
 * pressed state holds a dock panel. That panel holds an image cell with the round mark and a text
 * panel with the label. The two ApplyStyles overloads swap the mark between a drawn border-and-dot
 * pair and a theme-image element, with IsClickPending recording which form is in place. Checking
 * one button unchecks its siblings, restyles all of them, and updates the owner's selection.
 * Focus, Up/Down keys and mnemonic characters all move or set the checked item within the owner's
 * child list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.ComponentModel;
using C1.Framework;
using C1.Win.BrataRel;

internal class RadioButtonElement : XInputElement
{
	#region Element & event handlers

	/// <summary>
	/// Outer host holding the checked state and mouse state. All other elements are its
	/// descendants.
	/// </summary>
	private RadioCheck _host;

	/// <summary>
	/// Left-aligned element: container
	/// </summary>
	private DockPanel _ca;

	/// <summary>
	/// Top-aligned element: vertical layout
	/// </summary>
	private RowPanel _pcb;
	
	/// <summary>
	/// Center cell
	/// </summary>
	private RowPanel _imgCell;
	
	/// <summary>
	/// Cell of the outer border of the check-box
	/// </summary>
	private Element _bord;

	/// <summary>
	/// Center cell of the check-box
	/// </summary>
	private Element _inner;

	/// <summary>
	/// Text
	/// </summary>
	private TextElement _text;

	/// <summary>
	/// Decides which side of the text the mark is docked on and which padding the text gets.
	/// </summary>
	HorizontalAlignment _align = HorizontalAlignment.Left;

	/// <summary>
	/// Backing value for Caption; null is stored as an empty string.
	/// </summary>
	private String _image = String.Empty;
	/// <summary>
	/// Mirrors the tab-stop flag last set through IsElementFlagSet.
	/// </summary>
	private bool _isHost = true;

	internal RadioButtonElement(InputRadioButton owner)
		: base(owner)
	{
	}

	protected override void Initialize()
	{
		base.Initialize();

		IsMouseCaptured = true;
		this.SetFlags(ElementFlags.DPTabStop, false);
		
		// Elements
		_host = new RadioCheck(this);
		_ca = new DockPanel();
		_imgCell = new RowPanel();
		_pcb = new RowPanel();
		_bord = new RowPanel();
		_inner = new Element();
		_text = new TruncatingTextElement(this);
		_text.Text = String.Empty;
		_bord.Children.Add(_inner);
		_imgCell.Children.Add(_bord);
		_pcb.Children.Add(_text);
		// The image cell is docked before the text panel fills the rest. The alignment switch in
		// ApplyStyles later moves this dock.
		_ca.AddChild(_imgCell, DockStyle.Left);
		_ca.AddChild(_pcb, DockStyle.Fill);
		_host.Children.Add(_ca);
		Children.Add(_host);
		// Marks the mark cell as the drawn border-and-dot form built just above.
		IsClickPending = true;
	}

	internal bool ReadOnly
	{
		// Returns false when the component has no input panel.
		get 
		{ 
			BrataRel cip = InputComponent.InputPanel;
			return (cip == null) ? false : cip.ReadOnly;
		}
	}

	internal bool IsChecked2
	{
		get { return _host.IsChecked; }
		set
		{
			_host.IsChecked = value;
		}
	}

	internal String Caption
	{
		get { return _image; }
		set
		{
			if (value == null) value = String.Empty;
			_image = value;
		}
	}

	internal String LabelText
	{
		get { return _text.Text; }
		set { _text.Text = value; }
	}

	internal Element ImagePanel
	{
		get { return _bord; }
	}

	internal override bool IsElementFlagSet
	{
		get { return _isHost; }
		set
		{
			// Sets the tab-stop flag and mirrors it in _isHost. ExecuteAction reads that value to
			// decide whether focus must be taken before checking.
			SetFlags(ElementFlags.DPTabStop, value);
			_isHost = value;
		}
	}

	internal new HorizontalAlignment IsLocked
	{
		get { return _align; }
		set
		{
			if (value != _align)
			{
				_align = value;

				// Any change of alignment restyles the element so the dock side and padding are
				// rebuilt.
				ReapplyTheme();
			}
		}
	}

	#region Quick props

	internal override int ElementHeight 
	{
		// A result of -1 means the host sizes itself automatically.
		get { return _host.AutoHeight ? -1 : _host.Height; }
		set { _host.Height = value; } 
	}
	internal override int ElementWidth 
	{
		get { return _host.AutoWidth ? -1 : _host.Width; }
		set { _host.Width = value; } 
	}
	internal override Element LayoutElement { get { return _bord; } }
	internal override Element AnchorElement { get { return _host; } }

	#endregion
	#endregion

	#region Styles and Appearance

	/// <summary>
	/// Returns true for the three style names it fills in and false for any other name.
	/// </summary>
	protected override bool UpdateStyle(DynamicStyle style, Element e)
	{
		InputStyle ist = ((InputPanelStyles)style.Owner).InputStyle;
		StyleColorSet cs = ist.ColorSet;

		switch (style.Name)
		{
			#region innerImage

			case "RadioInnerImage":
				// The mark brush is chosen only when checked. An unchecked button leaves the style
				// as it is. Priority runs disabled, then pressed, then hot.
				if (_host.IsChecked)
				{
					if (_host.IsEnabled)
						if (_host.IsPressed)
							style.BackBrushProvider = cs.GetBrushProvider(StyleColor.CheckMarkPressed);
						else if (_host.IsHot)
							style.BackBrushProvider = cs.GetBrushProvider(StyleColor.CheckMarkHot);
						else
							style.BackBrushProvider = cs.GetBrushProvider(StyleColor.CheckMark);
					else
						style.BackBrushProvider = cs.GetBrushProvider(StyleColor.CheckMarkDisabled);
				}
				return true;

			#endregion

			#region buttonImage

			case "RadioButtonImage":
				style.Border = new Thickness(1);
				if (_host.IsChecked)
				{
					if (_host.IsEnabled)
						if (_host.IsPressed)
						{
							style.BorderBrush = cs.GetBrush(
								StyleColor.CheckBoxCheckedPressedBorder);
							style.BackBrushProvider = ist.BrushSet.
								GetBrushProvider(StyleBrush.CheckBoxCheckedPressed);
						}
						else if (_host.IsHot)
						{
							style.BorderBrush = cs.GetBrush(
								StyleColor.CheckBoxCheckedHotBorder);
							style.BackBrushProvider = ist.BrushSet.
								GetBrushProvider(StyleBrush.CheckBoxCheckedHot);
						}
						else
						{
							style.BorderBrush = cs.GetBrush(
								StyleColor.CheckBoxCheckedBorder);
							style.BackBrushProvider = ist.BrushSet.
								GetBrushProvider(StyleBrush.CheckBoxChecked);
						}
					else
					{
						style.BorderBrush = cs.GetBrush(
								StyleColor.CheckBoxCheckedDisabledBorder);
						style.BackBrushProvider = ist.BrushSet.
								GetBrushProvider(StyleBrush.CheckBoxCheckedDisabled);
					}
				}
				else
				{
					// For an unchecked button the disabled check comes first, so a disabled button
					// never shows pressed or hot colours.
					if (!_host.IsEnabled)
					{
						style.BorderBrush = cs.GetBrush(
							StyleColor.CheckBoxDisabledBorder);
						style.BackBrushProvider = ist.BrushSet.
							GetBrushProvider(StyleBrush.CheckBoxDisabled);
					}
					else if (_host.IsPressed)
					{
						style.BorderBrush = cs.GetBrush(
							StyleColor.CheckBoxPressedBorder);
						style.BackBrushProvider = ist.BrushSet.
							GetBrushProvider(StyleBrush.CheckBoxPressed);
					}
					else if (_host.IsHot)
					{
						style.BorderBrush = cs.GetBrush(
							StyleColor.CheckBoxHotBorder);
						style.BackBrushProvider = ist.BrushSet.
							GetBrushProvider(StyleBrush.CheckBoxHot);
					}
					else
					{
						style.BorderBrush = cs.GetBrush(
							StyleColor.CheckBoxBorder);
						style.BackBrushProvider = ist.BrushSet.
							GetBrushProvider(StyleBrush.CheckBox);
					}
				}
				return true;

			#endregion

			#region normalText

			// When enabled, the component's own fore colour override is applied to the theme text
			// colour.
			case "NormalText":
				if (IsEnabled)
					style.ForeColor = InputComponent.Style
						.ResolveForeColor(cs[StyleColor.Text]);
				else
					style.ForeColor = cs[StyleColor.DisabledText];
				return true;

			#endregion

			default:
				return false;
		}
	}

	internal override void ApplyStyles(InputPanelStyles ass)
	{
		// If the theme-image form is in place, it is rebuilt as a bordered panel with the dot
		// inside before it is styled.
		if (!IsClickPending)
		{
			_bord = new RowPanel();
			_bord.Children.Add(_inner);
			_imgCell.Children.Clear();
			_imgCell.Children.Add(_bord);

			IsClickPending = true;
		}

		ApplyComponentSize();

		InputStyle ist = ass.InputStyle;
		InputStyleAdapter xsm = InputComponent.Style;

		Style = xsm.ApplyElementStyle(this, ass[XElementStyles.CheckRadio]);
		_host.Style = ass[XCoreStyles.SpreadContents];
		_ca.Style = ass[XCoreStyles.SpreadContents];
		_imgCell.Style = ass[XCoreStyles.ImageCell];
		_bord.Style = ass[XElementStyles.RadioButtonImage];
		// Both the ring and the dot are sized from theme constants scaled by the panel zoom.
		_bord.Width = ass.ApplyZoom(ist.ConstSet[StyleConst.RadioBoxSize]);
		_bord.Height = ass.ApplyZoom(ist.ConstSet[StyleConst.RadioBoxSize]);
		_inner.Style = ass[XElementStyles.RadioInnerImage];
		_inner.Width = ass.ApplyZoom(ist.ConstSet[StyleConst.RadioMarkSize]);
		_inner.Height = ass.ApplyZoom(ist.ConstSet[StyleConst.RadioMarkSize]);
		// Keeps the ring-minus-dot gap even so the dot is centred. For example, a ring of 13 and a
		// dot of 6 leave a gap of 7; the dot grows to 7, leaving 3 pixels on each side.
		if (_bord.Width > 0 && _inner.Width > 0 && 
			(_bord.Width - _inner.Width) % 2 == 1)
		{
			// For radio button, number of pixels to either left and
			// right sides must match. (as well as the top & bottom)
			_inner.Width++;
			_inner.Height++;
		}

		// Set positions
		BrataRel cip = ass.Panel;
		// The panel's child spacing, zoomed, becomes the gap between the mark and the text.
		Size size = cip.ZoomSizeValue(cip.ChildSpacing);
		// Left and Right dock the mark beside the text and pad the text on that side by the
		// spacing width. Center docks the mark on top and pads the text by the spacing height.
		// Dock is reset only when it differs.
		switch (_align)
		{
			case HorizontalAlignment.Left:
				_pcb.Style = ass[XElementStyles.CheckRadioLeft].Clone();
				_pcb.Style.Padding = new Thickness(size.Width, 0, 0, 0);
				if (_ca.GetDock(_imgCell) != DockStyle.Left)
				{
					_ca.SetDock(_imgCell, DockStyle.Left);
				}
				break;
			case HorizontalAlignment.Right:
				_pcb.Style = ass[XElementStyles.CheckRadioRight].Clone();
				_pcb.Style.Padding = new Thickness(0, 0, size.Width, 0);
				if (_ca.GetDock(_imgCell) != DockStyle.Right)
				{
					_ca.SetDock(_imgCell, DockStyle.Right);
				}
				break;
			case HorizontalAlignment.Center:
				_pcb.Style = ass[XElementStyles.CheckRadioTop].Clone();
				_pcb.Style.Padding = new Thickness(0, size.Height, 0, 0);
				if (_ca.GetDock(_imgCell) != DockStyle.Top)
				{
					_ca.SetDock(_imgCell, DockStyle.Top);
				}
				break;
		}

		// The style is cloned above before its padding is changed. The text then gets the normal
		// text style with the component's font overrides.
		_text.Style = xsm.ApplyFontOverrides(ass[XCoreStyles.NormalText], false);
	}

	internal override void ApplyStyles(StyleHost.StyleSet iss)
	{
		// Replaces the bordered mark with an element that draws a theme radio image. This clears
		// the flag so the other overload knows to rebuild it.
		if (IsClickPending)
		{
			_bord.Children.Clear();
			_bord = new RadioImageElement();
			_imgCell.Children.Clear();
			_imgCell.Children.Add(_bord);

			IsClickPending = false;
		}

		ApplyComponentSize();

		InputStyleAdapter xsm = InputComponent.Style;

		Style = xsm.ApplyToAllStates(iss[CoreStyles.CheckRadio]);
		GetPaddedStyle();
		_host.Style = iss[CoreStyles.OuterElement];
		_ca.Style = iss[CoreStyles.OuterElement];
		_imgCell.Style = iss[CoreStyles.ImageCell];
		// The theme image is a fixed 13×13 before scaling.
		_bord.Size = iss.ScaleSize(13, 13);
		_bord.Style = iss[CoreStyles.CheckRadioImage];

		// Set positions
		BrataRel cip = iss.Panel;
		Size size = cip.ZoomSizeValue(cip.ChildSpacing);
		switch (_align)
		{
			case HorizontalAlignment.Left:
				_pcb.Style = iss[CoreStyles.CheckRadioLeft].Clone();
				_pcb.Style.Padding = new Thickness(size.Width, 0, 0, 0);
				if (_ca.GetDock(_imgCell) != DockStyle.Left)
				{
					_ca.SetDock(_imgCell, DockStyle.Left);
				}
				break;
			case HorizontalAlignment.Right:
				_pcb.Style = iss[CoreStyles.CheckRadioRight].Clone();
				_pcb.Style.Padding = new Thickness(0, 0, size.Width, 0);
				if (_ca.GetDock(_imgCell) != DockStyle.Right)
				{
					_ca.SetDock(_imgCell, DockStyle.Right);
				}
				break;
			case HorizontalAlignment.Center:
				_pcb.Style = iss[CoreStyles.CheckRadioTop].Clone();
				_pcb.Style.Padding = new Thickness(0, size.Height, 0, 0);
				if (_ca.GetDock(_imgCell) != DockStyle.Top)
				{
					_ca.SetDock(_imgCell, DockStyle.Top);
				}
				break;
		}

		_text.Style = xsm.GetTextStyle(iss, this, true);
	}

	/// <summary>
	/// Draws the focus cue in one of two ways. If the style's focused-border flag is set, a border
	/// goes around the element. Otherwise a focus rectangle goes around the label text, using text
	/// and panel colours.
	/// </summary>
	internal override void PaintFocusOverlay(Graphics g, BrataRel cip)
	{
		Color c1, c2;
		if (cip.IsStyleApplied)
		{
			InputStyle ist = cip.InputStyle;
			c1 = ist.ColorSet[StyleColor.Text];
			c2 = ist.BrushSet.GetBrushProvider(StyleBrush.Panel).GetBrushColor();
		}
		else
		{
			StyleHost.StyleSet iss = cip.PointerState;
			c1 = iss[CoreStyles.OuterText].ForeColor;
			c2 = iss[CoreStyles.InputPanel].BackColor;
		}

		Rectangle rc;
		if (cip.InputStyle.FlagSet[StyleFlag.FocusedBorder])
		{
			Rectangle r = cip.GetBounds(this);
			// With no text, the text panel's width is removed so the border hugs only the mark.
			if (String.IsNullOrEmpty(_text.Text))
			{
				r.Width -= cip.GetBounds(_pcb).Width;
				if (cip.InputStyle.FlagSet[StyleFlag.ElementRoundedCorners])
				{
					// With rounded corners, the mark-only border is drawn as an ellipse with a
					// 2-pixel anti-aliased pen. The previous smoothing mode is restored
					// afterwards.
					r = new Rectangle(r.X - 1, r.Y, r.Width + 1, r.Height - 1);
					using (Pen pen = new Pen(
						cip.InputStyle.ColorSet[StyleColor.FocusedBorderColor], 2.0f))
					{
						SmoothingMode mode = g.SmoothingMode;
						g.SmoothingMode = SmoothingMode.AntiAlias;
						g.DrawEllipse(pen, r);
						g.SmoothingMode = mode;
					}
					return;
				}
			}
			r.Inflate(1, 0);
			DrawFocusBorder(g, cip, r, 2);
			return;
		}
		else
		{
			// The text rectangle is widened by 2 pixels and made 1 pixel taller. OnLostFocus
			// invalidates a slightly larger area to erase it.
			rc = cip.GetBounds(_text);
			rc.Inflate(2, 0);
			rc.Height += 1;
		}

		ControlPaint.DrawFocusRectangle(g, rc, c1, c2);
	}

	#endregion

	#region Event handlers

	public override void OnGotFocus(EventArgs e)
	{
		// Receiving focus also checks the button unless it is read-only, as keyboard navigation
		// among radio buttons selects as it moves.
		if (!IsChecked2 && !ReadOnly)
		{
			IsChecked2 = true;
			IsLayoutPending.Parse(true);
		}
		_host.IsHot = true;

		base.OnGotFocus(e);
		
		BrataRel cip = HostControl as BrataRel;
		// The component-level GotFocus is suppressed while the host panel reports a pending
		// lost-focus.
		if (cip == null || !cip.IsLostFocusPending)
		{
			InputComponent.RaiseGotFocus();
		}
	}

	public override void OnLostFocus(EventArgs e)
	{
		_host.IsHot = false;

		BrataRel cip = InputComponent.InputPanel;
		if (cip != null)
		{
			// The invalidated area covers the text focus rectangle drawn by PaintFocusOverlay,
			// with one extra pixel above and below.
			Rectangle rc = cip.GetBounds(_text);
			rc.Inflate(2, 1);
			rc.Height += 1;
			cip.Invalidate(rc);
		}

		RaiseLostFocus(e);

		InputComponent.RaiseLostFocus();
	}

	public override bool IsInputKey(Keys keyData)
	{
		// Consider UP & DOWN arrow keys as input
		if (keyData == Keys.Up || keyData == Keys.Down)
			return true;
		return base.IsInputKey(keyData);
	}

	public override void OnKeyDown(KeyEventArgs e)
	{
		// Component handlers see the key first. Up and Down move the selection only if they left
		// the key unhandled.
		InputComponent.RaiseKeyDown(e);
		if (!e.Handled)
		{
			if (e.KeyData == Keys.Up)
			{
				SelectPrev();
				e.Handled = true;
			}
			else if (e.KeyData == Keys.Down)
			{
				SelectNext();
				e.Handled = true;
			}
		}
	}

	public override void OnKeyPress(KeyPressEventArgs e)
	{
		// Component-level OnKeyPress
		InputComponent.RaiseKeyPress(e);

		base.OnKeyPress(e);
	}

	internal override bool ProcessCharInput(char charCode)
	{
		// Claims a character only when the button is visible and enabled and the character is the
		// mnemonic in its label.
		return IsVisible && IsEnabled && Control.IsMnemonic(charCode, LabelText);
	}

	internal override bool ProcessCharPreview(char charCode)
	{
		// A claimed mnemonic activates the host, running the same path as a click.
		_host.Activate();
		return true;
	}

	/// <summary>
	/// Owning radio button component
	/// </summary>
	internal new InputRadioButton IsLayoutPending
	{
		get { return (InputRadioButton)InputComponent; }
	}

	#endregion

	#region Operations

	private void SelectPrev()
	{
		if (!ReadOnly)
		{
			InputRadioButton owner = IsLayoutPending;
			owner.InitElements();

			// Scans backwards from the item before the selected one for the first visible and
			// enabled sibling. For example, with SelectedIndex 3 and item 2 disabled, item 1 is
			// activated. If none is found, i ends at -1 and nothing happens.
			int i = owner.SelectedIndex - 1;
			List<InputRadioButton> cols = owner.Children;
			XInputElement el = null;
			for (; i >= 0; --i)
			{
				el = cols[i].XInputElement;
				if (el.IsVisible && el.IsEnabled) break;
			}
			if (i >= 0)
				((RadioButtonElement)el)._host.Activate();
		}
	}

	private void SelectNext()
	{
		if (!ReadOnly)
		{
			InputRadioButton owner = IsLayoutPending;
			owner.InitElements();

			// Scans forward from the item after the selected one. With SelectedIndex -1 the scan
			// starts at item 0. If nothing qualifies, i equals Count and no item is activated.
			int i = owner.SelectedIndex + 1;
			List<InputRadioButton> cols = owner.Children;
			XInputElement el = null;
			for (; i < cols.Count; i++)
			{
				el = cols[i].XInputElement;
				if (el.IsVisible && el.IsEnabled) break;
			}
			if (i < cols.Count)
				((RadioButtonElement)el)._host.Activate();
		}
	}

	#endregion

	#region Capsulized host element

	/// <summary>
	/// Host element that owns the checked flag and turns checking and mouse input into group-wide
	/// selection changes.
	/// </summary>
	private class RadioCheck : InputComponentPanel
	{
		RadioButtonElement _x;
		bool _isChecked;

		internal RadioCheck(RadioButtonElement x)
			: base(x.InputComponent)
		{
			_x = x;
		}

		internal bool IsChecked
		{
			get { return _isChecked; }
			set
			{
				if (value != _isChecked)
				{
					_isChecked = value;
					// Only the checked button stays a tab stop, so tabbing into the group lands on
					// the selection.
					_x.SetFlags(ElementFlags.DPTabStop, value);

					// Focus moved to InputRadioButton, eventually.
					if (value && HostView != null && _x != HostView.FocusedElement)
						HostView.Focus(null);

					// When the component's skip flag is set, only the flag, tab stop and focus are
					// updated and sibling handling is skipped.
					if (!_x.InputComponent._flag_SkipHandlingChecked)
					{
						InputRadioButton owner = _x.IsLayoutPending;
						if (!value)
						{
							owner.UpdateSelection();

							InvalidateSubElement();
						}
						else
						{
							// Get index of the current mark-checked object
							owner.InitElements();
							int index = owner.SelectedIndex;

							List<InputRadioButton> list = owner.Children;

							// Mark-uncheck all other host
							int i;
							// Every child other than the owner's SelectedIndex is unchecked,
							// leaving at most that one checked.
							for (i = 0; i < list.Count; ++i)
							{
								if (i != index)
									list[i].Checked = false;
							}

							// Hot is cleared before restyling all children and restored below only
							// if this button is focused or under the mouse. Otherwise only the
							// mark is repainted.
							IsHot = false;
							owner.UpdateSelection();

							for (i = 0; i < list.Count; ++i)
							{
								list[i].ApplyStyle();
							}

							if (_x.Focused || InputUtil.IsElementHot(this))
							{
								IsHot = true;
							}
							else
							{
								InvalidateSubElement();
							}
						}
					}
				}
			}
		}

		protected override void ExecuteAction()
		{
			if (IsClickable())
			{
				if (!_x.ReadOnly)
				{
					// An editable, unchecked button is checked only when it is not a tab stop or
					// when taking focus succeeds. The owner is then asked to parse.
					if (!_x.IsChecked2 && (!_x.IsElementFlagSet || 
						_x.TryFocus(false)))
					{
						_x.IsChecked2 = true;
						_x.IsLayoutPending.Parse(true);
					}
				}
				else if (_x.IsChecked2)
				{
					// A read-only button that is already checked only takes focus. A read-only
					// unchecked button does nothing.
					_x.TryFocus(true);
				}
			}
		}

		public override void OnMouseUp(MouseEventArgs e)
		{
			// The action runs only on release of the left button after a press on this element,
			// and the pressed state is cleared afterwards.
			if (IsPressed && e.Button == MouseButtons.Left)
			{
				ExecuteAction();
				IsPressed = false;
			}
		}

		public override void OnMouseLeave(EventArgs e)
		{
			// Hot is kept while focused, as OnGotFocus sets it.
			if (!_x.Focused)
				IsHot = false;
		}

		protected override void OnStateChanged(ElementFlags flags)
		{
			if (_x != null)
			{
				// Pressed and hot changes are copied to the outer element and announced there only
				// when they differ from the state bits in flags. The mark is repainted in either
				// case.
				if (IsPressed != ((flags & ElementFlags.Pressed) ==
					ElementFlags.Pressed))
				{
					_x.IsPressed = IsPressed;
					_x.OnPressedChanged();
				}

				if (IsHot != ((flags & ElementFlags.Hot) ==
					ElementFlags.Hot))
				{
					_x.IsHot = IsHot;
					_x.OnHotChanged();
				}

				InvalidateSubElement();
			}
		}

		internal Image GetRadioImage(RadioButtonState state)
		{
			BrataRel cip = _x.InputComponent.InputPanel;
			// Returns null when the component has no input panel.
			if (cip != null)
				return cip.PointerState.Theme.GetRadioButtonImage(state);
			return null;
		}

		private void InvalidateSubElement()
		{
			if (_x.ImagePanel != null)
				_x.ImagePanel.Invalidate();
		}
	}

	#endregion

	#region Inner element

	private class RadioImageElement : ContentElement
	{
		/// <summary>
		/// GetValue: Determine the image for the state of the radio button
		/// </summary>
		/// <returns></returns>
		public override object GetValue()
		{
			RadioCheck xrb = (RadioCheck)GetParentOfType(
				typeof(RadioCheck));
			// Index 1 is normal, 2 hot, 3 pressed and 4 disabled, with disabled taking priority
			// over pressed and pressed over hot. These match the unchecked members of
			// RadioButtonState.
			int index = 1;
			if (!xrb.IsEnabled) index = 4;
			else if (xrb.IsPressed) index = 3;
			else if (xrb.IsHot) index = 2;
			// Adding 4 selects the checked counterpart; for example, checked and hot gives 6,
			// CheckedHot.
			if (xrb.IsChecked) index += 4;

			return xrb.GetRadioImage((RadioButtonState)index);
		}
	}

	#endregion
}
