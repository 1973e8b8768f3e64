/*
 * Builds and styles a split button: a dock panel holding the face, which fills it with image and
 * label cells, and a drop-down handler docked right with an arrow. Two ApplyStyles overloads take
 * styles from two different sources, and UpdateStyle resolves named dynamic styles from drop-down,
 * hot, pressed and enabled state. Hot state is shared between the face and the arrow part, and
 * popup open, close and hot changes each trigger RefreshStyle and UpdateHotState. Keyboard
 * handling routes opening keys to the arrow handler and click keys to the face.
 */
using System.Drawing;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.BrataRel;

internal class SplitButtonItem : MenuItemElement
{
	/// <summary>
	/// Created in BuildControls; every member that reads it assumes BuildControls has already run.
	/// </summary>
	private SplitButtonFace _Button = null;

	internal SplitButtonItem(InputSplitButton inputComponent)
	  : base(inputComponent)
	{
	}

	/// <summary>
	/// MouseHandler is docked right and carries ArrowElement, the face fills the remaining space,
	/// and the image and label cells start hidden.
	/// </summary>
	protected override void BuildControls()
	{
		this.MenuDockPanel = new DockPanel();

		_Button = new SplitButtonFace(this);

		this.ImageCell = new RowPanel();
		this.ImageElement = new InputImageElement(this, false);

		this.LabelCell = new RowPanel();
		this.LabelText = new TruncatingTextElement(this);
		this.LabelText.Text = string.Empty;

		this.ArrowElement = new RowPanel();

		this.Children.Add(this.MenuDockPanel);
		this.MenuDockPanel.AddChild(this.MouseHandler, DockStyle.Right);
		this.MenuDockPanel.AddChild(_Button, DockStyle.Fill);

		_Button.Children.Add(this.ImageCell);
		_Button.Children.Add(this.LabelCell);
		this.ImageCell.Children.Add(this.ImageElement);
		this.LabelCell.Children.Add(this.LabelText);

		this.MouseHandler.Children.Add(this.ArrowElement);

		ImageCell.Visible = false;
		LabelCell.Visible = false;
	}

	internal SplitButtonFace SplitButtonElement
	{
		get { return _Button; }
	}

	internal override int ElementHeight
	{
		get
		{
			// Returns -1 when the dock panel sizes its own height, otherwise its fixed height;
			// ElementWidth follows the same rule.
			return (this.MenuDockPanel.AutoHeight == false) ? this.MenuDockPanel.Height : -1;
		}
		set
		{
			this.MenuDockPanel.Height = value;
		}
	}

	internal override int ElementWidth
	{
		get
		{
			return (this.MenuDockPanel.AutoWidth == false) ? this.MenuDockPanel.Width : -1;
		}
		set
		{
			this.MenuDockPanel.Width = value;
		}
	}

	internal override Element LayoutElement
	{
		get
		{
			// Layout is measured on the dock panel rather than on this element.
			return this.MenuDockPanel;
		}
	}

	/// <summary>
	/// Returns true for each style name handled here and false for any other. The checks run in
	/// priority order: an open drop-down wins over hot, hot over enabled, and disabled comes last.
	/// For example, with the drop-down open and the face hot, SplitOuter still gets the pressed
	/// border and brush.
	/// </summary>
	protected override bool UpdateStyle(DynamicStyle style, Element e)
	{
		InputStyle inputStyle = ((InputPanelStyles)style.Owner).InputStyle;
		StyleColorSet styleColor = inputStyle.ColorSet;
		string name = style.Name;
		switch (name)
		{
			case "SplitOuter":
				style.Border = new Thickness(1, 1, 1, 1);
				if (this.IsDropDownOpen)
				{
					style.BorderBrush = styleColor.GetBrush(StyleColor.ButtonPressedBorder);
					style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.ButtonPressed);
				}
				else if (this._Button.IsHot || this.MouseHandler.IsHot)
				{
					style.BorderBrush = styleColor.GetBrush(StyleColor.ButtonHotBorder);
					style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.ButtonHot);
				}
				else if (this.IsEnabled)
				{
					style.BorderBrush = styleColor.GetBrush(StyleColor.ButtonBorder);
					style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.Button);
				}
				else
				{
					style.BorderBrush = styleColor.GetBrush(StyleColor.ButtonDisabledBorder);
					style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.ButtonDisabled);
				}
				return true;

			case "SplitButton":
				// Only a closed, enabled item is restyled here. Pressed is checked before hot, and
				// when only the arrow is hot the face gets the plain button brush; otherwise the
				// brush is left as it is.
				if (!this.IsDropDownOpen && this.IsEnabled)
				{
					if (this._Button.IsPressed)
					{
						style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.ButtonPressed);
					}
					else if (this._Button.IsHot)
					{
						style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.ButtonHot);
					}
					else if (this.MouseHandler.IsHot)
					{
						style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.Button);
					}
				}
				return true;

			case "SplitDropDown":
				if (!this.IsDropDownOpen && this.IsEnabled)
				{
					// A one-pixel left border appears when either part is hot. The arrow uses the
					// hot brush only when it is hot itself, so the two parts look distinct.
					if (this.MouseHandler.IsHot)
					{
						style.Border = new Thickness(1, 0, 0, 0);
						style.BorderBrush = styleColor.GetBrush(StyleColor.ButtonHotBorder);
						style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.ButtonHot);
					}
					else if (this._Button.IsHot)
					{
						style.Border = new Thickness(1, 0, 0, 0);
						style.BorderBrush = styleColor.GetBrush(StyleColor.ButtonHotBorder);
						style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.Button);
					}
				}
				return true;

			case "NormalText":
				if (this.IsDropDownOpen)
				{
					style.ForeColor = InputComponent.Style.ResolveForeColor(styleColor[StyleColor.ButtonPressedText]);
				}
				else if (this._Button.IsHot)
				{
					style.ForeColor = InputComponent.Style.ResolveForeColor(styleColor[StyleColor.ButtonHotText]);
				}
				else if (this.IsEnabled)
				{
					style.ForeColor = InputComponent.Style.ResolveForeColor(styleColor[StyleColor.ButtonText]);
				}
				else
				{
					style.ForeColor = styleColor[StyleColor.ButtonDisabledText];
				}
				return true;

			case "MenuText":
				if (this.IsDropDownOpen)
				{
					style.ForeColor = InputComponent.Style.ResolveForeColor(styleColor[StyleColor.MenuPressedText]);
				}
				else if (base.IsHot)
				{
					style.ForeColor = InputComponent.Style.ResolveForeColor(styleColor[StyleColor.MenuHotText]);
				}
				else if (this.IsEnabled)
				{
					style.ForeColor = InputComponent.Style.ResolveForeColor(styleColor[StyleColor.MenuText]);
				}
				else
				{
					style.ForeColor = styleColor[StyleColor.MenuDisabledText];
				}
				return true;

			case "DropDownArrow":
				// The glyph colour is chosen in order: open, then disabled, then arrow hot, then
				// normal.
				StyleColor foreColorMode = (this.IsDropDownOpen) ? StyleColor.DropDownArrowPressed
					: (!this.IsEnabled) ? StyleColor.DropDownArrowDisabled
					: (this.MouseHandler.IsHot) ? StyleColor.DropDownArrowHot : StyleColor.DropDownArrow;
				style.BackImage = inputStyle.GlyphSet.GetColored(StyleGlyph.SmallArrowDown, styleColor[foreColorMode], false);
				return true;

			case "MenuSplit":
				if (this.IsDropDownOpen)
				{
					style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.MenuPressed);
				}
				else if (base.IsHot)
				{
					style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.MenuHot);
				}
				return true;

			case "MenuSplitDropDown":
				if (!this.IsDropDownOpen && this.IsEnabled)
				{
					// Border on the top, right and bottom only, while the item is closed and
					// enabled.
					style.Border = new Thickness(0, 1, 1, 1);
					if (this.MouseHandler.IsHot)
					{
						style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.MenuHot);
					}
					else
					{
						style.BackBrushProvider = styleColor.GetBrushProvider(StyleColor.DropDownBackground);
					}
				}
				return true;

			case "SubmenuArrowElement":
				StyleColor formMode;
				if (this.IsDropDownOpen)
				{
					formMode = StyleColor.PressedSubmenuArrow;
				}
				else if (!this.IsEnabled)
				{
					formMode = StyleColor.DisabledSubmenuArrow;
				}
				else if (this.MouseHandler.IsHot)
				{
					formMode = StyleColor.HotSubmenuArrow;
				}
				else
				{
					formMode = StyleColor.SubmenuArrow;
				}
				// The submenu arrow is mirrored when the style is right-to-left.
				style.BackImage = inputStyle.GlyphSet.GetColored(StyleGlyph.SubmenuArrow, styleColor[formMode], style.RightToLeft);
				return true;
		}
		return false;
	}

	internal override void ApplyStyles(InputPanelStyles pd)
	{
		// IsClickPending is true on this path and false on the ApplyStyleSheet path. RefreshStyle
		// and PaintFocusOverlay use it to tell which path styled the element last.
		this.IsClickPending = true;
		this.ApplyComponentSize();
		InputStyle inputStyle = pd.InputStyle;
		this.ElementImage = this.ResolveImage(this.ThemeImage, this.StateIndex, this.StateName);

		InputStyleAdapter im = InputComponent.Style;
		// Inside a transient popup the open state is reset, the image is shrunk and menu styles
		// are used; the image cell is 16x16 scaled, inflated by its style's margins.
		if (this.IsTransientPopupActive)
		{
			this.ResetOpenState();
			this.ElementImage = InputUtil.ScaleImageToSmall(this.ElementImage);

			this.Style = pd[XCoreStyles.DropDownItem];
			this.MenuDockPanel.Style = pd[XMenuStyles.MenuSplit];
			this._Button.Style = pd[XMenuStyles.MenuSplitButton];
			this.MouseHandler.Style = pd[XMenuStyles.MenuSplitDropDown];
			this.ImageCell.Style = pd[XMenuStyles.MenuImageCell];
			this.ImageCell.Size = this.ImageCell.Style.Inflate(pd.MakeSize(16, 16));
			this.LabelCell.Style = pd[XMenuStyles.MenuLabelCell];
			this.ArrowElement.Style = pd[XMenuStyles.SubmenuArrowElement];
			this.ArrowElement.Size = pd.ScaleSize(inputStyle.GlyphSet.GetSize(StyleGlyph.SubmenuArrow));
			this.LabelText.Style = im.ApplyFontOverrides(pd[XCoreStyles.MenuText], false);
		}
		else
		{
			this.Style = im.ApplyElementStyle(this, pd[XCoreStyles.SpreadContents]);
			this.MenuDockPanel.Style = pd[XElementStyles.SplitOuter];
			this._Button.Style = pd[XElementStyles.SplitButton];
			this.MouseHandler.Style = pd[XElementStyles.SplitDropDown];
			this.ImageCell.Style = pd[XElementStyles.MenuImageCell];
			this.LabelCell.Style = pd[XElementStyles.MenuTextCell];
			this.ArrowElement.Style = pd[XCoreStyles.DropDownArrow];
			this.ArrowElement.Size = this.ArrowElement.Style.Inflate(pd.ScaleSize(inputStyle.GlyphSet.GetSize(StyleGlyph.SmallArrowDown)));
			this.LabelText.Style = im.ApplyFontOverrides(pd[XCoreStyles.NormalText], false);
		}
		this.ImageElement.ApplyCoreStyle(pd);
	}
	internal override void ApplyStyles(StyleHost.StyleSet mp)
	{
		// On this path BuildElementHelper assigns the face and arrow styles, so the branches below
		// leave them alone.
		this.IsClickPending = false;
		this.ApplyComponentSize();
		this.ElementImage = this.ResolveImage(this.ThemeImage, this.StateIndex, this.StateName);
		this.BuildElementHelper(mp);
		InputStyleAdapter im = InputComponent.Style;
		// Pointer-driven items use the item styles, a 25x24 image cell and a small image; others
		// use the split styles and a padded outer style.
		if (this.IsPointerDriven)
		{
			this.Style = im.ApplyToAllStates(mp[MenuStyles.ItemSplitOuter]);
			this.MenuDockPanel.Style = mp[CoreStyles.OuterElement];
			this.ImageCell.Style = mp[MenuStyles.ItemImageCell];
			this.ImageCell.Size = mp.ScaleSize(25, 24);
			this.LabelCell.Style = mp[MenuStyles.ItemTextCell];
			this.LabelText.Style = im.ApplyToAllStates(mp[CoreStyles.InnerText]);
			Style style = mp[MenuStyles.ArrowElement];
			this.ArrowElement.Style = style;
			this.ArrowElement.Size = mp.ScaleSize(style.BackImage.Size);
			this.ElementImage = InputUtil.ScaleImageToSmall(this.ElementImage);
		}
		else
		{
			this.Style = im.ApplyToAllStates(mp[MenuStyles.SplitOuter]);
			this.GetPaddedStyle();
			this.MenuDockPanel.Style = mp[MenuStyles.SplitDockPanel];
			this.ImageCell.Style = mp[MenuStyles.ImageCell];
			this.LabelCell.Style = mp[MenuStyles.TextCell];
			this.LabelText.Style = im.GetTextStyle(mp, this, false);
			Style style = mp[MenuStyles.DropDownArrow];
			this.ArrowElement.Style = style;
			this.ArrowElement.Size = mp.ScaleSize(style.BackImage.Size);
		}
		this.ImageElement.ApplyOuterStyle(mp);
	}

	internal void RefreshStyle()
	{
		// Runs only after the StyleSet path styled the item last and a panel exists; it
		// re-resolves the face and arrow styles from the panel's PointerState.
		if (!this.IsClickPending && InputComponent.InputPanel != null)
		{
			this.BuildElementHelper(InputComponent.InputPanel.PointerState);
		}
	}
	private void BuildElementHelper(StyleHost.StyleSet mp)
	{
		if (this.IsTransientPopupActive)
		{
			this.ResetOpenState();
		}
		Style buttonStyle = null;
		Style arrowStyle = null;
		if (!this.IsPointerDriven)
		{
			buttonStyle = mp[MenuStyles.SplitButton];
			arrowStyle = mp[MenuStyles.SplitDropDown];
		}
		else
		{
			buttonStyle = mp[MenuStyles.ItemSplitButton];
			arrowStyle = mp[MenuStyles.ItemSplitDropDown];
		}
		// While the arrow part is hot or pressed, the face gets the theme's light hot image on a
		// clone, leaving the style taken from mp unchanged.
		if (MouseHandler.IsHot || this.MouseHandler.IsPressed)
		{
			buttonStyle = buttonStyle.Clone();
			buttonStyle.BackImage = mp.Theme.SplitButtonLightHotImage;
		}
		_Button.Style = buttonStyle;
		MouseHandler.Style = arrowStyle;
	}

	internal override void PaintFocusOverlay(Graphics graphics, BrataRel inputPanel)
	{
		// Focus is drawn only without pointer input. If the FocusedBorder flag is set, a 2-pixel
		// border goes around the whole element; otherwise a dotted rectangle goes inside the face.
		// For example, face bounds (0,0,100,24) give (2,2,96,20) after the StyleSet path and
		// (1,1,98,22) after the other path.
		if (this.IsPointerDriven == false)
		{
			if (inputPanel.InputStyle.FlagSet[StyleFlag.FocusedBorder] == true)
			{
				DrawFocusBorder(graphics, inputPanel, inputPanel.GetBounds(this), 2);
				return;
			}
			Rectangle rectangle = inputPanel.GetBounds(_Button);
			if (this.IsClickPending == false)
			{
				rectangle.Inflate(-2, -2);
			}
			else
			{
				rectangle.Inflate(-1, -1);
			}
			ControlPaint.DrawFocusRectangle(graphics, rectangle, Color.Black, Color.White);
		}
	}
	internal override void OnClick()
	{
		base.OnClick();
		// After the base click, the owning InputSplitButton is asked to open its popup.
		this.SplitButton.EnsurePopupOpen(true);
	}

	internal override void OnPopupOpening()
	{
		// The face's hot state is taken from the pointer before the base runs, and
		// UpdateHotState(true) keeps a pointer-driven item hot while the popup is open.
		this._Button.IsHot = InputUtil.IsElementHot(_Button);
		base.OnPopupOpening();
		this.RefreshStyle();
		this.UpdateHotState(true);
	}

	internal override void OnPopupClosed()
	{
		base.OnPopupClosed();
		// When held open, hot moves back to the face, the arrow is cleared and the active element
		// is reset to null.
		if (this.IsHoldingOpen == true)
		{
			this.MouseHandler.IsHot = false;
			this._Button.IsHot = true;
			XInputElement.SetActiveElement(null);
		}
		this.RefreshStyle();
		this.UpdateHotState(false);
	}

	internal override void OnHotChanged()
	{
		base.OnHotChanged();
		this.RefreshStyle();
		this.UpdateHotState(this.IsDropDownOpen);
	}

	/// <summary>
	/// Only pointer-driven items derive their own hot state. For example, with h false, the face
	/// not hot and the arrow hot, the result is true.
	/// </summary>
	internal void UpdateHotState(bool h)
	{
		if (this.IsPointerDriven)
		{
			this.IsHot = h || this._Button.IsHot || this.MouseHandler.IsHot;
		}
	}

	/// <summary>
	/// At most one part ends up hot, and the face wins if both qualify. If neither does, the face's
	/// hot state takes inFind.
	/// </summary>
	protected override void SetHot(bool inFind)
	{
		if (InputUtil.IsElementHot(this._Button))
		{
			this.MouseHandler.IsHot = false;
			this._Button.IsHot = true;
		}
		else if (InputUtil.IsElementHot(this.MouseHandler))
		{
			this._Button.IsHot = false;
			this.MouseHandler.IsHot = true;
		}
		else
		{
			this.MouseHandler.IsHot = false;
			this._Button.IsHot = inFind;
		}
	}

	public override bool IsInputKey(Keys keyData)
	{
		// This key value counts as an input key only while a keyboard-driven press is pending on
		// the face; otherwise the base decides.
		if (keyData == (Keys.LButton | Keys.RButton | Keys.Back | Keys.ShiftKey | Keys.Shift) && this.IsPointerDriven == false &&
			this._Button.IsPressed == true)
		{
			return true;
		}
		return base.IsInputKey(keyData);
	}

	protected override void HandleActivationKey(KeyEventArgs e)
	{
		// Space, F4 and Alt+Down open the drop-down through the arrow handler. Because KeyData
		// must match exactly, plain Space lands here and Shift+Space falls through to the next
		// branch.
		if (e.KeyData == Keys.Space || e.KeyData == Keys.F4 ||
		  (e.KeyCode == Keys.Down && e.Modifiers == Keys.Alt))
		{
			this.MouseHandler.Activate();
			e.Handled = true;
		}
		else if (e.KeyCode == Keys.Space && e.Modifiers == Keys.Shift)
		{
			// Pointer-driven items run Shift+Space at once; others only press the face, and
			// OnKeyUp2 completes or cancels the press.
			if (this.IsPointerDriven)
			{
				this._Button.Activate();
			}
			else
			{
				this._Button.IsPressed = true;
			}
			e.Handled = true;
		}
		else if (e.KeyData == Keys.Return)
		{
			this._Button.Activate();
			e.Handled = true;
		}
	}

	protected override void OnKeyUp2(KeyEventArgs e)
	{
		// Completes the pending keyboard press: Shift+Space activates the face and Shift+Escape
		// releases it without acting.
		if (this.IsPointerDriven == false && this._Button.IsPressed == true &&
          e.Modifiers == Keys.Shift)
		{
			if (e.KeyCode == Keys.Space)
			{
				this._Button.Activate();
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Escape)
			{
				this._Button.IsPressed = false;
				e.Handled = true;
			}
		}
	}

	internal override bool ProcessCharInput(char charCode)
	{
		// True only for a visible, enabled item whose Caption has charCode as its mnemonic.
		if (this.IsVisible && this.IsEnabled && Control.IsMnemonic(charCode, this.Caption))
			return true;
		else
			return false;
	}

	internal override bool ProcessCharPreview(char charCode)
	{
		// Every preview character activates the arrow handler and is reported as handled.
		this.MouseHandler.Activate();
		return true;
	}

	internal InputSplitButton SplitButton
	{
		// The constructor receives an InputSplitButton, so this cast matches what was passed to
		// the base.
		get { return (InputSplitButton)InputComponent; }
	}
}
