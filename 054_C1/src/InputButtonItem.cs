using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.BrataRel;

#region ButtonItemElement class
/// <summary>
/// Represents the element of an input button, shown either as a push button
/// or as an item of a drop-down menu.
/// </summary>
internal class ButtonItemElement : XInputElement, IImageOptions
{
	// groups the image cell and the text cell of the button
	private ButtonInnerElement rpInner;
	RowPanel rpImage;
	InputImageElement img;
	TextElement tx;
	RowPanel rpText;
	DockPanel rpCentral;
	RowPanel rpSpace;

	Image image = null;
	Size imageSize = InputUtil.NotSetSize;
	InputImageAlignment imageAlign = InputImageAlignment.MiddleCenter;
	InputImageScaling imageScaling = InputImageScaling.Scale;

	int themed = -1;
	string imageLayout = string.Empty;

	#region Initialization

	internal ButtonItemElement( InputButton owner ) : base( owner )
	{

	}

	protected override void Initialize()
	{
		base.Initialize();

		IsMouseCaptured = true;

		rpInner = new ButtonInnerElement( this );
		rpImage = new RowPanel();
		img = new InputImageElement( this, false );
		rpText = new RowPanel();
		tx = new TruncatingTextElement( this );
		tx.Text = string.Empty;
		rpInner.Children.Add( rpImage );
		rpInner.Children.Add( rpText );
		rpImage.Children.Add( img );
		rpText.Children.Add( tx );
		this.Children.Add( rpInner );
	}

	// rearranges the inner parts as a menu item
	private void InitializeAsItem()
	{
		rpCentral = new DockPanel();
		rpSpace = new RowPanel();
		rpInner.Children.Clear();
		rpInner.Children.Add( rpCentral );
		rpCentral.AddChild( rpImage, DockStyle.Left );
		rpCentral.AddChild( rpSpace, DockStyle.Right );
		rpCentral.AddChild( rpText, DockStyle.Fill );

		// When rearranging as a menu item, the check moves from the whole button to the image
		// cell, so the inner element must not stay pressed, and the item takes no focus.
		if ( rpInner.ToggleMode && rpInner.Checked )
			rpImage.IsPressed = true;

		rpInner.IsPressed = false;
		Focusable = false;
	}

	#endregion

	#region IImageOptions Members

	Size IImageOptions.ImageSize2
	{
		// Menu items ignore the per-button image settings and use the defaults, NotSetSize,
		// MiddleCenter and Scale.
		get	{ return !IsPointerDriven ? IsEmbedded : InputUtil.NotSetSize; }
	}

	InputImageAlignment IImageOptions.ImageAlignment2
	{
		get { return !IsPointerDriven ? IsFocusSuppressed : InputImageAlignment.MiddleCenter; }
	}

	InputImageScaling IImageOptions.ImageScaling2
	{
		get { return !IsPointerDriven ? IsTabStop : InputImageScaling.Scale; }
	}

	#endregion

	#region My properties

	// gets the input button this item belongs to
	internal InputButton OwnerButton
	{
		get { return ( (InputButton)InputComponent ); }
	}

	// gets the inner button element
	internal ButtonInnerElement IsChecked
	{
		get { return rpInner; }
	}

	// gets the inner row panel that contains the image
	internal RowPanel ImageRow
	{
		get { return rpImage; }
	}

	// gets or sets the text label of this item
	internal string Caption
	{
		get { return tx.Text; }
		set { tx.Text = value; }
	}

	// allows access to the image element's image
	internal Image IsSkipped
	{
		get { return img.Image; }
		set { img.Image = value; }
	}

	// gets or sets the image to display according to the item's image layouts
	internal Image IsRequired
	{
		set
		{
			if ( image != value )
			{
				image = value;
				ReapplyTheme();
			}
		}
		get { return image; }
	}

	// gets or sets the index of the image to display
	internal int IsHighlighted
	{
		get { return themed; }
		set
		{
			// Index and layout string are exclusive: an index of 0 or more clears the layout, and
			// a non-empty layout resets the index to -1. A negative index or an empty layout
			// leaves the other alone.
			if ( value != themed )
			{
				// reset the image layout string if necessary
				if ( value >= 0 )
					imageLayout = string.Empty;

				themed = value;
				ReapplyTheme();
			}
		}
	}

	// gets or sets the current image layout in themed styles
	internal string IsSelected
	{
		get { return imageLayout; }
		set
		{
			if ( value != imageLayout )
			{
				// reset the themed index if necessary
				if ( value.Length > 0 )
					themed = -1;

				imageLayout = value;
				ReapplyTheme();
			}
		}
	}

	// gets or sets the size of the specified image for use by non-themed styles
	internal Size IsEmbedded
	{
		get { return imageSize; }
		set
		{
			// Compared field by field so that only a real size change triggers ReapplyTheme.
			if ( imageSize.Width != value.Width || imageSize.Height != value.Height )
			{
				imageSize = value;
				ReapplyTheme();
			}
		}
	}

	// gets or sets the image alignment for use by non-themed styles
	internal InputImageAlignment IsFocusSuppressed
	{
		get { return imageAlign; }
		set
		{
			if ( imageAlign != value )
			{
				imageAlign = value;
				ReapplyTheme();
			}
		}
	}

	// gets or sets the image scaling for use by non-themed styles
	internal InputImageScaling IsTabStop
	{
		get { return imageScaling; }
		set
		{
			if ( imageScaling != value )
			{
				imageScaling = value;
				ReapplyTheme();
			}
		}
	}

	// gets or sets the element as a toggle element
	internal bool IsToggleMode
	{
		get { return rpInner.ToggleMode; }
		set { rpInner.ToggleMode = value; }
	}

	// gets or sets the checked state of a toggle element
	internal bool IsSettingFocus
	{
		get { return rpInner.Checked; }
		set { rpInner.Checked = value; }
	}

	// gets or sets the element's height
	internal override int ElementHeight
	{
		// Returns -1 when the inner element sizes itself automatically.
		get { return rpInner.AutoHeight ? -1 : rpInner.Height; }
		set { rpInner.Height = value; }
	}

	// gets or sets the element's width
	internal override int ElementWidth
	{
		get { return rpInner.AutoWidth ? -1 : rpInner.Width; }
		set { rpInner.Width = value; }
	}

	// gets the inner button element
	internal override Element LayoutElement
	{
		get { return rpInner; }
	}

	#endregion

	#region Overrides

	protected override bool UpdateStyle( DynamicStyle style, Element element )
	{
		ButtonInnerElement rpInner = this.rpInner;

		InputStyle inputStyle = ( (InputPanelStyles)style.Owner ).InputStyle;
		StyleColorSet cs = inputStyle.ColorSet;

		switch ( style.Name )
		{
			#region Button overrides

			case "ButtonInner":
				style.Border = new Thickness( 1, 1, 1, 1 );
				if ( rpInner.IsPressed )
				{
					style.BorderBrush = cs.GetBrush( StyleColor.ButtonPressedBorder );
					style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider( StyleBrush.ButtonPressed );
				}
				else if ( rpInner.ToggleMode && rpInner.Checked )
				{
					if ( rpInner.IsHot )
					{
						style.BorderBrush = cs.GetBrush( StyleColor.ButtonPressedBorder );
						style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider( StyleBrush.ButtonPressed );
					}
					else
					{
						style.BorderBrush = cs.GetBrush( this.IsEnabled ? StyleColor.ButtonPressedBorder : StyleColor.ButtonDisabledBorder );
						style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider( StyleBrush.ButtonToggled );
					}
				}
				else if ( rpInner.IsHot )
				{
					style.BorderBrush = cs.GetBrush( StyleColor.ButtonHotBorder );
					style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider( StyleBrush.ButtonHot );
				}
				else if ( this.IsEnabled )
				{
					style.BorderBrush = cs.GetBrush( StyleColor.ButtonBorder );
					style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider( StyleBrush.Button );
				}
				else
				{
					style.BorderBrush = cs.GetBrush( StyleColor.ButtonDisabledBorder );
					style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider( StyleBrush.ButtonDisabled );
				}
				break;

			#endregion

			#region Menu overrides

			case "MenuItem":
				if ( rpInner.IsHot )
					style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider( StyleBrush.MenuHot );
				break;

			case "NormalText":
				if ( rpInner.IsPressed )
					style.ForeColor = InputComponent.Style.ResolveForeColor( cs[StyleColor.ButtonPressedText] );
				else if ( rpInner.ToggleMode && rpInner.Checked )
				{
					if ( rpInner.IsHot )
						style.ForeColor = InputComponent.Style.ResolveForeColor( cs[StyleColor.ButtonPressedText] );
					else if ( this.IsEnabled )
						style.ForeColor = InputComponent.Style.ResolveForeColor( cs[StyleColor.ButtonToggledText] );
					else
						style.ForeColor = cs[StyleColor.ButtonDisabledText];
				}
				else if ( rpInner.IsHot )
					style.ForeColor = InputComponent.Style.ResolveForeColor( cs[StyleColor.ButtonHotText] );
				else if ( this.IsEnabled )
					style.ForeColor = InputComponent.Style.ResolveForeColor( cs[StyleColor.ButtonText] );
				else
					style.ForeColor = cs[StyleColor.ButtonDisabledText];
				break;

			case "MenuText":
				if ( this.IsEnabled )
				{
					if ( rpInner.IsHot )
						style.ForeColor = InputComponent.Style.ResolveForeColor( cs[StyleColor.MenuHotText] );
					else
						style.ForeColor = InputComponent.Style.ResolveForeColor( cs[StyleColor.MenuText] );
				}
				else
				{
					style.ForeColor = cs[StyleColor.MenuDisabledText];
				}
				break;

				// checkbox background colors
			case "MenuToggleImageCell":
				if ( rpInner.ToggleMode )
				{
					if ( rpInner.Checked || rpInner.IsPressed )
					{
						// The check mark glyph is drawn only when there is no item image; with an
						// image, the border and back brush alone show the checked state.
						if ( this.IsSkipped == null )
							style.BackImage = inputStyle.GlyphSet.GetColored( StyleGlyph.MenuCheckMark, cs[StyleColor.MenuCheckMark], false );
						style.Border = new Thickness( 1 );
						style.BorderBrush = cs.GetBrush( StyleColor.MenuCheckBoxBorder );
						style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider( StyleBrush.MenuCheckBox );
					}
				}
				break;

				#endregion

			default:
				return false;
		}

		return true;
	}

	internal override void ApplyStyles( InputPanelStyles styles )
	{
		// Sets IsClickPending and clears the pressed look once, so a toggle button that is checked
		// is not drawn as held down under this style path.
		if ( !this.IsClickPending )
		{
			this.IsClickPending = true;
			rpInner.IsPressed = false;
		}
		ApplyComponentSize();

		InputStyle inputStyle = styles.InputStyle;
		this.IsSkipped = ResolveImage( IsRequired, IsHighlighted, IsSelected );
		InputStyleAdapter adapter = InputComponent.Style;

		if ( this.IsTransientPopupActive )
		{
			if ( !IsPointerDriven )
			{
				InitializeAsItem();
				IsPointerDriven = true;
			}

			this.IsSkipped = InputUtil.ScaleImageToSmall( this.IsSkipped );
			base.Style = styles[XCoreStyles.DropDownItem];
			rpInner.Style = styles[XMenuStyles.MenuItem];
			rpCentral.Style = styles[XCoreStyles.SpreadContents];
			rpImage.Style = styles[XMenuStyles.MenuToggleImageCell];
			// The image cell is a 16 by 16 area, scaled and inflated by the cell style.
			rpImage.Size = rpImage.Style.Inflate( styles.MakeSize( 16, 16 ) );
			rpText.Style = styles[XMenuStyles.MenuLabelCell];
			rpSpace.Style = styles[XMenuStyles.SubmenuArrowCell];
			rpSpace.Size = rpSpace.Style.Inflate( styles.ScaleSize( inputStyle.GlyphSet.GetSize( StyleGlyph.SubmenuArrow ) ) );
			tx.Style = adapter.ApplyFontOverrides( styles[XCoreStyles.MenuText], false );
		}
		else
		{
			base.Style = adapter.ApplyElementStyle( this, styles[XCoreStyles.SpreadContents] );
			rpInner.Style = styles[XElementStyles.ButtonInner];
			rpImage.Style = styles[XCoreStyles.ImageCell];
			rpText.Style = styles[XCoreStyles.TextCell];
			tx.Style = adapter.ApplyFontOverrides( styles[XCoreStyles.NormalText], false );
		}

		img.ApplyCoreStyle( styles );
	}

	internal override void ApplyStyles( StyleHost.StyleSet set )
	{
		// This flips IsClickPending back to false, the reverse of ApplyStyle, and restores the
		// pressed look from the checked state. Menu items never show as pressed here.
		if ( this.IsClickPending )
		{
			this.IsClickPending = false;
			rpInner.IsPressed = rpInner.Checked && !this.IsTransientPopupActive;
		}
		ApplyComponentSize();

		// The image is resolved again on every style pass, so changes to the image, index or
		// layout take effect here.
		this.IsSkipped = ResolveImage( IsRequired, IsHighlighted, IsSelected );
		InputStyleAdapter adapter = InputComponent.Style;

		base.Style = adapter.ApplyToAllStates( set[CoreStyles.OuterElement] );

		if ( this.IsTransientPopupActive )
		{
			if ( !IsPointerDriven )
			{
				InitializeAsItem();
				IsPointerDriven = true;
			}

			rpInner.Style = set[MenuStyles.ItemInner];
			rpCentral.Style = set[CoreStyles.OuterElement];

			C1.Framework.Style style = set[MenuStyles.ItemImageCell];
			if ( this.IsToggleMode )
			{
				if ( this.IsSkipped != null )
					// use style for an image
					style = set[MenuStyles.ToggleButtonImageCell];
				else if ( !this.RightToLeft )
					// use a style for no image, left aligned content
					style = set[MenuStyles.ToggleButtonNoImageCell];
				else
					// use a style for no image, right aligned content
					style = set[MenuStyles.ToggleButtonRtlNoImageCell];
			}

			// The image cell is sized from the back image of the chosen style, so the toggle check
			// glyph and item images get the same room.
			rpImage.Size = set.ScaleSize( style.BackImage.Size );
			rpImage.Style = style;
			rpText.Style = set[MenuStyles.ItemTextCell];
			tx.Style = adapter.ApplyToAllStates( set[CoreStyles.InnerText] );
			// The arrow column holds no arrow for a button item; it only reserves the width of the
			// submenu arrow cell padding, so items line up with submenu items.
			rpSpace.Size = new Size( set[MenuStyles.ItemArrowCell].Padding.Width, set.ScaleValue( 24 ) );

			this.IsSkipped = InputUtil.ScaleImageToSmall( this.IsSkipped );
		}
		else
		{
			GetPaddedStyle();
			rpInner.Style = set[CoreStyles.ButtonInner];
			rpImage.Style = set[CoreStyles.ButtonImageCell];
			rpText.Style = set[CoreStyles.ButtonTextCell];
			tx.Style = adapter.GetTextStyle( set, this, false );
		}

		img.ApplyOuterStyle( set );
	}

	internal override void PaintFocusOverlay( Graphics g, BrataRel panel )
	{
		if ( !this.IsPointerDriven )
		{
			if ( panel.InputStyle.FlagSet[StyleFlag.FocusedBorder] )
				DrawFocusBorder( g, panel, panel.GetBounds( this ), 2 );
			else
			{
				Rectangle inner = panel.GetBounds( rpInner );
				inner.Inflate( -2, -2 );
				ControlPaint.DrawFocusRectangle( g, inner, Color.Black, Color.White );
			}
		}
	}

	internal override void OnHotChanged()
	{
		if ( this.IsPointerDriven )
			base.IsHot = rpInner.IsHot;
	}

	protected override void OnStateChanged( ElementFlags stateFlags )
	{
		base.OnStateChanged( stateFlags );

		// pass the hot state on to the image cell
		if ( IsPointerDriven && !InputComponent.IsInitializing &&
			IsHot ^ ( ( stateFlags & ElementFlags.MouseHot ) == ElementFlags.MouseHot ) )
			rpImage.SetFlags( ElementFlags.MouseHot, IsHot, false );
	}

	internal override void OnClick()
	{
		InputButton button = this.OwnerButton;

		// InputPanel is under a Form and DialogResult was set
		if ( !IsPointerDriven &&
			button.DialogResult != DialogResult.None && button.InputPanel != null )
		{
			Form form = button.InputPanel.FindForm();
			if ( form != null )
			{
				form.DialogResult = button.DialogResult;
			}
		}

		base.OnClick();

		button.RaiseClick( true );
	}

	public override void OnGotFocus( EventArgs e )
	{
		if ( !IsPointerDriven )
			rpInner.IsHot = true;
		base.OnGotFocus( e );

		BrataRel panel = HostControl as BrataRel;
		// GotFocus is not raised while the panel has a lost-focus event pending.
		if ( panel == null || !panel.IsLostFocusPending )
			InputComponent.RaiseGotFocus();
	}

	public override void OnLostFocus( EventArgs e )
	{
		if ( !IsPointerDriven )
		{
			rpInner.IsHot = false;
			// A pressed toggle keeps its pressed look on losing focus unless IsClickPending is
			// set.
			if ( !IsToggleMode || this.IsClickPending )
				rpInner.IsPressed = false;
		}

		RaiseLostFocus( e );

		InputComponent.RaiseLostFocus();
	}

	public override bool IsInputKey( Keys keyData )
	{
		switch ( keyData )
		{
			case Keys.Return:
				// Return is always taken by this element, so the panel or form does not treat it
				// as dialog navigation.
				return true;

			case Keys.Escape:
			case Keys.Shift | Keys.Escape:
				// a pressed button takes Escape to cancel the press
				if ( !IsPointerDriven && rpInner.IsPressed )
					return true;
				break;
		}

		return base.IsInputKey( keyData );
	}

	public override void OnKeyDown( KeyEventArgs e )
	{
		InputComponent.RaiseKeyDown( e );

		if ( e.Handled )
			return;

		if ( e.KeyData == Keys.Return )
		{
			rpInner.Activate();
			e.Handled = true;
		}
		else if ( e.KeyCode == Keys.Space &&
			( e.Modifiers == Keys.None || e.Modifiers == Keys.Shift ) )
		{
			if ( IsPointerDriven )
				rpInner.Activate();
			else
				rpInner.IsPressed = true;
			e.Handled = true;
		}
	}

	public override void OnKeyUp( KeyEventArgs e )
	{
		InputComponent.RaiseKeyUp( e );

		if ( e.Handled || IsPointerDriven || !rpInner.IsPressed )
			return;

		if ( e.Modifiers == Keys.None || e.Modifiers == Keys.Shift )
		{
			if ( e.KeyCode == Keys.Space )
			{
				rpInner.Activate();
				// When IsClickPending is set, the pressed look is cleared after activation;
				// otherwise a toggle keeps it as its checked display.
				if ( this.IsClickPending )
					rpInner.IsPressed = false;
				e.Handled = true;
			}
			else if ( e.KeyCode == Keys.Escape )
			{
				rpInner.IsPressed = false;
				e.Handled = true;
			}
		}
	}

	public override void OnKeyPress( KeyPressEventArgs e )
	{
		InputComponent.RaiseKeyPress( e );
	}

	internal override bool ProcessCharInput( char charCode )
	{
		// Returns true when the character is the mnemonic of the caption; ProcessCharPreview then
		// focuses and activates the item.
		return IsVisible && IsEnabled && Control.IsMnemonic( charCode, Caption );
	}

	internal override bool ProcessCharPreview( char charCode )
	{
		TryFocus( true );
		rpInner.Activate();
		return true;
	}

	#endregion
}
#endregion

#region ButtonInnerElement class
internal class ButtonInnerElement : InputComponentPanel
{
	ButtonItemElement inner;
	bool toggle;
	bool mouseDown;
	bool toggled;
	bool hoverdown;

	internal ButtonInnerElement( ButtonItemElement inner )
		: base( inner.InputComponent )
	{
		this.inner = inner;
	}

	private bool Dynamic
	{
		get { return !this.inner.IsClickPending && !this.inner.IsPointerDriven; }
	}

	// gets the button element
	internal ButtonItemElement Owner
	{
		get { return this.inner; }
	}

	// gets or sets a value indicating that this is a toggle item
	internal bool ToggleMode
	{
		get { return this.toggle; }
		set
		{
			if ( this.toggle != value )
			{
				this.toggle = value;
				// The pressed look mirrors the checked state only in the dynamic case; otherwise
				// styles draw it.
				if ( this.Dynamic )
				{
					if ( value )
						// restore the checked state
						this.IsPressed = this.toggled;
					else if ( this.toggled )
						// toggling off clears the checked state
						this.IsPressed = false;
				}
			}
		}
	}


	// gets or sets a toggle item as checked
	internal bool Checked
	{
		// Toggle items, and elements where IsPanelLayoutHitTest is set, keep their own stored
		// flag. A plain button reports its pressed state as checked.
		get { return this.toggle || this.inner.IsPanelLayoutHitTest ? this.toggled : IsPressed; }
		set
		{
			// A non-toggle item only stores the value when IsPanelLayoutHitTest is set, and then
			// raises no PressedChanged; otherwise setting Checked is ignored.
			if ( this.toggle )
			{
				if ( this.toggled != value )
				{
					this.toggled = value;
					// A menu item shows the check on the image cell, not by pressing the whole
					// item. When IsClickPending is set, only a repaint is needed because the
					// pressed look comes from the style.
					if ( this.inner.IsPointerDriven )
						this.inner.ImageRow.IsPressed = value;
					else if ( !this.inner.IsClickPending )
						IsPressed = value;
					else
						Invalidate();

					// Raised only on a real change of a toggle item, so setting the same value
					// twice raises nothing.
					this.inner.OwnerButton.RaisePressedChanged();
				}
			}
			else if ( this.inner.IsPanelLayoutHitTest )
				this.toggled = value;
		}
	}

	#region InputComponentPanel overrides

	public override void OnMouseLeave( EventArgs e )
	{
		// stays hot while the button has the focus
		if ( !this.inner.Focused )
			IsHot = false;
	}

	public override void OnMouseLeaveHover( EventArgs e )
	{
		if ( this.Dynamic )
			IsPressed = this.toggle ? this.toggled : false;
	}

	#endregion

	#region Element overrides

	// allows the mouse to be captured and hovered
	public override void OnMouseDown( MouseEventArgs e )
	{
		// allow hit testing
		if ( e.Button == MouseButtons.Left && IsClickable() )
		{
			mouseDown = true;
			// Remembers the pressed state before the press, so a release outside the button
			// restores a checked toggle instead of clearing it.
			hoverdown = IsPressed;
			IsPressed = true;
		}
	}

	// does mouse tracking on input elements
	public override void OnMouseMove( MouseEventArgs e )
	{
		if ( mouseDown )
			IsPressed = InputUtil.IsElementHot( this );
	}

	// allows hit testing to be done
	public override void OnMouseUp( MouseEventArgs e )
	{
		// allow hit testing
		if ( e.Button == MouseButtons.Left && mouseDown )
		{
			// reset it now so it's ready for the next OnMouseDown
			mouseDown = false;
			if ( InputUtil.IsElementHot( this ) )
			{
				// do the same thing as key handling
				this.inner.TryFocus( true );
				ExecuteAction();

				// only a toggle element in its dynamic state stays pressed
				if ( !this.toggle || !this.Dynamic )
					IsPressed = false;
			}
			else
			{
				// restore to pre-down state
				IsPressed = hoverdown;
			}
		}
	}

	/// <summary>
	/// Order matters. The state is updated before OnClick, so handlers see the new checked value;
	/// the hot state is restored afterwards only if the component survived the click, since a click
	/// can dispose it, for example by closing the form.
	/// </summary>
	protected override void ExecuteAction()
	{
		if ( !IsClickable() )
			return;

		// Activation runs for menu items, when IsElementFlagSet is false, or when this element has
		// focus.
		if ( this.inner.IsPointerDriven || !this.inner.IsElementFlagSet || this.inner.Focused )
		{
			if ( this.toggle )
			{
				// toggles the checked state
				this.Checked = !this.Checked;
			}
			else if ( !this.inner.IsPointerDriven )
				IsPressed = false;

			if ( !this.inner.IsPointerDriven )
				IsHot = false;

			this.inner.OnClick();

			if ( !this.inner.IsPointerDriven && !this.inner.InputComponent.IsDisposed )
				// restores the hot state only when focused
				IsHot = this.inner.Focused || InputUtil.IsElementHot( this );
		}
	}

	protected override void OnStateChanged( ElementFlags stateFlags )
	{
		base.OnStateChanged( stateFlags );

		// pass the state changes on to the button element
		if ( this.inner != null )
		{
			// The XOR is true only when the current pressed state differs from the MouseDown bit
			// in stateFlags, so the owner is told once per pressed change. Toggle items raise
			// PressedChanged from Checked instead, so it is not raised twice.
			if ( IsPressed ^ ( ( stateFlags & ElementFlags.MouseDown ) == ElementFlags.MouseDown ) )
			{
				this.inner.IsPressed = IsPressed;
				this.inner.OnPressedChanged();
				if ( !this.toggle )
					this.inner.OwnerButton.RaisePressedChanged();
			}
			// The same XOR test on MouseHot forwards only a real hot change.
			if ( IsHot ^ ( ( stateFlags & ElementFlags.MouseHot ) == ElementFlags.MouseHot ) )
				this.inner.OnHotChanged();
		}
	}

	#endregion
}
#endregion
