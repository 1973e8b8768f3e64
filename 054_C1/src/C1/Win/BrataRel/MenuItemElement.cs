/*
 * Represents a menu item as an element tree (mouse handler, then dock panel, then image, label and
 * arrow cells) that restyles itself from either of two style sources. Image and state settings
 * call ReapplyTheme when they change. Each ApplyStyles overload resolves ElementImage from
 * ThemeImage, StateIndex and StateName, then picks a layout: a popup-row layout when
 * IsTransientPopupActive, otherwise a standalone button layout. Key events go to InputComponent
 * first. Only unhandled activation keys reach the mouse handler, a MenuItemLayout created by
 * CreateMouseHandler.
 */
using System.Drawing;
using C1.Framework;
namespace C1.Win.BrataRel
{
	internal class MenuItemElement : DropDownElement2, IImageOptions
	{
		/// <summary>
		/// Root of the visible layout. It sits inside base.MouseHandler, so hit testing and hot
		/// tracking happen on the handler around it.
		/// </summary>
		protected DockPanel MenuDockPanel;

		protected RowPanel ImageCell, LabelCell, DropDownCell, ArrowElement;

		protected InputImageElement ImageElement;

		protected TextElement LabelText;

		private int index;

		private Image themeImage;

		private Size imageSize = InputUtil.NotSetSize;

		private InputImageAlignment imageAlignment = InputImageAlignment.MiddleCenter;

		private InputImageScaling imageScaling = InputImageScaling.Scale;

		/// <summary>
		/// At most one of stateIndex and stateName is active. A non-negative index clears the name,
		/// and a non-empty name resets the index to -1.
		/// </summary>
		private int stateIndex = -1;

		private string stateName = string.Empty;

		internal MenuItemElement(InputMenu a)
			: base(a)
		{
		}

		protected override void Initialize()
		{
			base.Initialize();
			base.IsMouseCaptured = true;
			BuildControls();
		}

		protected virtual void BuildControls()
		{
			MenuDockPanel = new DockPanel();
			ImageCell = new RowPanel();
			ImageElement = new InputImageElement(this, false);
			LabelCell = new RowPanel();
			LabelText = new TruncatingTextElement(this);
			LabelText.Text = string.Empty;
			DropDownCell = new RowPanel();
			ArrowElement = new RowPanel();
			// Builds the tree element, then MouseHandler, then MenuDockPanel. The image and arrow
			// cells are docked before LabelCell, which fills the width left between them.
			base.Children.Add(base.MouseHandler);
			base.MouseHandler.Children.Add(MenuDockPanel);
			MenuDockPanel.AddChild(ImageCell, System.Windows.Forms.DockStyle.Left);
			MenuDockPanel.AddChild(DropDownCell, System.Windows.Forms.DockStyle.Right);
			MenuDockPanel.AddChild(LabelCell, System.Windows.Forms.DockStyle.Fill);
			ImageCell.Children.Add(ImageElement);
			LabelCell.Children.Add(LabelText);
			DropDownCell.Children.Add(ArrowElement);
			// Both cells start hidden. While IsPointerDriven is false, the Caption and
			// ElementImage setters show each cell only when it has content. ResetOpenState shows
			// both.
			ImageCell.Visible = false;
			LabelCell.Visible = false;
		}

		/// <summary>
		/// Does work only on the first call while IsPointerDriven is false. Afterwards both cells
		/// stay visible whatever their content, and the content-based visibility in the setters is
		/// skipped.
		/// </summary>
		protected override void ResetOpenState()
		{
			if (!IsPointerDriven)
			{
				LabelCell.Visible = true;
				ImageCell.Visible = true;
				base.IsPointerDriven = true;
			}
		}

		/// <summary>
		/// The user's ImageSize, ImageAlignment and ImageScaling are exposed only while
		/// IsPointerDriven is false. Otherwise the defaults NotSetSize, MiddleCenter and Scale are
		/// reported.
		/// </summary>
		Size IImageOptions.ImageSize2
		{
			get
			{
				if (!IsPointerDriven)
				{
					return ImageSize;
				}
				return InputUtil.NotSetSize;
			}
		}

		InputImageAlignment IImageOptions.ImageAlignment2
		{
			get
			{
				if (!IsPointerDriven)
				{
					return ImageAlignment;
				}
				return InputImageAlignment.MiddleCenter;
			}
		}

		InputImageScaling IImageOptions.ImageScaling2
		{
			get
			{
				if (!IsPointerDriven)
				{
					return ImageScaling;
				}
				return InputImageScaling.Scale;
			}
		}

		internal int Index
		{
			get
			{
				return index;
			}
			set
			{
				index = value;
			}
		}

		internal string Caption
		{
			get
			{
				return LabelText.Text;
			}
			set
			{
				LabelText.Text = value;
				if (!IsPointerDriven)
				{
					LabelCell.Visible = value.Length > 0;
				}
				SetDirty();
			}
		}

		internal Image ElementImage
		{
			get
			{
				return ImageElement.Image;
			}
			set
			{
				// Compares by reference, so assigning the same image does not call SetDirty.
				if (ImageElement.Image != value)
				{
					ImageElement.Image = value;
					if (!IsPointerDriven)
					{
						ImageCell.Visible = value != null;
					}
					SetDirty();
				}
			}
		}

		internal Image ThemeImage
		{
			get
			{
				return themeImage;
			}
			set
			{
				if (themeImage != value)
				{
					themeImage = value;
					ReapplyTheme();
				}
			}
		}

		internal int StateIndex
		{
			get
			{
				return stateIndex;
			}
			set
			{
				// Example: with StateName "a", setting StateIndex to 2 clears the name. Setting
				// StateIndex to -1 leaves the name as it is.
				if (value != stateIndex)
				{
					if (value >= 0)
					{
						stateName = string.Empty;
					}
					stateIndex = value;
					ReapplyTheme();
				}
			}
		}

		internal string StateName
		{
			get
			{
				return stateName;
			}
			set
			{
				if (value != stateName)
				{
					if (value.Length > 0)
					{
						stateIndex = -1;
					}
					stateName = value;
					ReapplyTheme();
				}
			}
		}

		internal Size ImageSize
		{
			get
			{
				return imageSize;
			}
			set
			{
				// Compares width and height, so assigning an equal size skips ReapplyTheme.
				if (imageSize.Width != value.Width || imageSize.Height != value.Height)
				{
					imageSize = value;
					ReapplyTheme();
				}
			}
		}

		internal InputImageAlignment ImageAlignment
		{
			get
			{
				return imageAlignment;
			}
			set
			{
				if (imageAlignment != value)
				{
					imageAlignment = value;
					ReapplyTheme();
				}
			}
		}

		internal InputImageScaling ImageScaling
		{
			get
			{
				return imageScaling;
			}
			set
			{
				if (imageScaling != value)
				{
					imageScaling = value;
					ReapplyTheme();
				}
			}
		}

		internal InputMenu Menu
		{
			get
			{
				return (InputMenu)InputComponent;
			}
		}

		internal override bool IsHoverPending
		{
			get
			{
				return IsPointerDriven;
			}
		}

		internal override DropDownMouseHandler CreateMouseHandler()
		{
			return new MenuItemLayout(this);
		}

		internal override DropDownElementBase CreateContent()
		{
			return new DropDownPanel2(this);
		}

		internal override PopupForm CreatePopup()
		{
			return new ComboPopupController(this);
		}

		/// <summary>
		/// Fills the dynamic style whose name matches a case and returns true; unknown names return
		/// false. Precedence is open drop-down, then hot, then enabled, then disabled. In the
		/// "MenuItem" case, neither open nor hot leaves the back brush untouched.
		/// </summary>
		protected override bool UpdateStyle(DynamicStyle a, Element b)
		{
			InputStyle style = ((InputPanelStyles)a.Owner).InputStyle;
			StyleColorSet colors = style.ColorSet;
			string name = a.Name;
			switch (name)
			{
			case "MenuDockPanel":
				a.Border = new Thickness(1, 1, 1, 1);
				if (IsDropDownOpen)
				{
					a.BorderBrush = colors.GetBrush(StyleColor.ButtonPressedBorder);
					a.BackBrushProvider = style.BrushSet.GetBrushProvider(StyleBrush.ButtonPressed);
					return true;
				}
				if (base.IsHot)
				{
					a.BorderBrush = colors.GetBrush(StyleColor.ButtonHotBorder);
					a.BackBrushProvider = style.BrushSet.GetBrushProvider(StyleBrush.ButtonHot);
				}
				else if (IsEnabled)
				{
					a.BorderBrush = colors.GetBrush(StyleColor.ButtonBorder);
					a.BackBrushProvider = style.BrushSet.GetBrushProvider(StyleBrush.Button);
				}
				else
				{
					a.BorderBrush = colors.GetBrush(StyleColor.ButtonDisabledBorder);
					a.BackBrushProvider = style.BrushSet.GetBrushProvider(StyleBrush.ButtonDisabled);
				}
				return true;
			case "MenuItem":
				if (IsDropDownOpen)
				{
					a.BackBrushProvider = style.BrushSet.GetBrushProvider(StyleBrush.MenuPressed);
					return true;
				}
				if (base.IsHot)
				{
					a.BackBrushProvider = style.BrushSet.GetBrushProvider(StyleBrush.MenuHot);
				}
				return true;
			case "NormalText":
				if (IsDropDownOpen)
				{
					a.ForeColor = InputComponent.Style.ResolveForeColor(colors[StyleColor.ButtonPressedText]);
					return true;
				}
				if (base.IsHot)
				{
					a.ForeColor = InputComponent.Style.ResolveForeColor(colors[StyleColor.ButtonHotText]);
				}
				else if (IsEnabled)
				{
					a.ForeColor = InputComponent.Style.ResolveForeColor(colors[StyleColor.ButtonText]);
				}
				else
				{
					// Disabled colours are taken straight from the colour set, without
					// ResolveForeColor.
					a.ForeColor = colors[StyleColor.ButtonDisabledText];
				}
				return true;
			case "MenuText":
				if (IsDropDownOpen)
				{
					a.ForeColor = InputComponent.Style.ResolveForeColor(colors[StyleColor.MenuPressedText]);
					return true;
				}
				if (base.IsHot)
				{
					a.ForeColor = InputComponent.Style.ResolveForeColor(colors[StyleColor.MenuHotText]);
				}
				else if (IsEnabled)
				{
					a.ForeColor = InputComponent.Style.ResolveForeColor(colors[StyleColor.MenuText]);
				}
				else
				{
					a.ForeColor = colors[StyleColor.MenuDisabledText];
				}
				return true;
			case "DropDownArrow":
			{
				StyleGlyphSet glyphs = style.GlyphSet;
				StyleColorSet colorSet = colors;
				StyleColor arrowColor;
				if (IsDropDownOpen)
				{
					arrowColor = StyleColor.DropDownArrowPressed;
				}
				else
				{
					// Example: enabled and hot gives DropDownArrowHot, and disabled gives
					// DropDownArrowDisabled whatever the hot state.
					arrowColor = (IsEnabled ? (base.IsHot ? StyleColor.DropDownArrowHot : StyleColor.DropDownArrow) : StyleColor.DropDownArrowDisabled);
				}
				a.BackImage = glyphs.GetColored(StyleGlyph.SmallArrowDown, colorSet[arrowColor], false);
				return true;
			}
			case "SubmenuArrowElement":
			{
				StyleColor arrowColor = (IsDropDownOpen ? StyleColor.PressedSubmenuArrow : ((!IsEnabled) ? StyleColor.DisabledSubmenuArrow : (base.IsHot ? StyleColor.HotSubmenuArrow : StyleColor.SubmenuArrow)));
				// Passes a.RightToLeft so the submenu arrow glyph is mirrored in right-to-left
				// layouts.
				a.BackImage = style.GlyphSet.GetColored(StyleGlyph.SubmenuArrow, colors[arrowColor], a.RightToLeft);
				return true;
			}
			}
			return false;
		}

		/// <summary>
		/// The first call sets IsClickPending. This makes OnHotChanged and OnStateChanged do
		/// nothing until the StyleSet overload clears it.
		/// </summary>
		internal override void ApplyStyles(InputPanelStyles a)
		{
			if (!IsClickPending)
			{
				IsClickPending = true;
				DropDownCell.SetFlags((Element.ElementFlags)4, true);
			}
			ApplyComponentSize();
			InputStyle style = a.InputStyle;
			// Re-resolves the image on every styling pass. In popup mode it is then shrunk by
			// ScaleImageToSmall, after ResetOpenState has made the cells visible.
			ElementImage = ResolveImage(ThemeImage, StateIndex, StateName);
			InputStyleAdapter adapter = InputComponent.Style;
			if (IsTransientPopupActive)
			{
				ResetOpenState();
				ElementImage = InputUtil.ScaleImageToSmall(ElementImage);
				base.Style = a[XCoreStyles.DropDownItem];
				base.MouseHandler.Style = a[XMenuStyles.MenuItem];
				MenuDockPanel.Style = a[XCoreStyles.SpreadContents];
				ImageCell.Style = a[XMenuStyles.MenuImageCell];
				// The image cell is a scaled 16×16 box plus whatever its style adds through
				// Inflate.
				ImageCell.Size = ImageCell.Style.Inflate(a.MakeSize(16, 16));
				LabelCell.Style = a[XMenuStyles.MenuLabelCell];
				DropDownCell.Style = a[XMenuStyles.SubmenuArrowCell];
				ArrowElement.Style = a[XMenuStyles.SubmenuArrowElement];
				ArrowElement.Size = a.ScaleSize(style.GlyphSet.GetSize(StyleGlyph.SubmenuArrow));
				LabelText.Style = adapter.ApplyFontOverrides(a[XCoreStyles.MenuText], false);
			}
			else
			{
				base.Style = adapter.ApplyElementStyle(this, a[XCoreStyles.SpreadContents]);
				base.MouseHandler.Style = a[XCoreStyles.SpreadContents];
				MenuDockPanel.Style = a[XElementStyles.MenuDockPanel];
				ImageCell.Style = a[XElementStyles.MenuImageCell];
				LabelCell.Style = a[XElementStyles.MenuTextCell];
				DropDownCell.Style = a[XElementStyles.MenuDropDownCell];
				ArrowElement.Style = a[XCoreStyles.DropDownArrow];
				ArrowElement.Size = ArrowElement.Style.Inflate(a.ScaleSize(style.GlyphSet.GetSize(StyleGlyph.SmallArrowDown)));
				LabelText.Style = adapter.ApplyFontOverrides(a[XCoreStyles.NormalText], false);
			}
			ImageElement.ApplyCoreStyle(a);
		}

		internal override void ApplyStyles(StyleHost.StyleSet a)
		{
			// Clearing IsClickPending re-enables hot tracking in OnHotChanged and OnStateChanged.
			IsClickPending = false;
			ApplyComponentSize();
			ElementImage = ResolveImage(ThemeImage, StateIndex, StateName);
			InputStyleAdapter adapter = InputComponent.Style;
			base.Style = adapter.ApplyToAllStates(a[CoreStyles.OuterElement]);
			Style elementStyle;
			if (IsTransientPopupActive)
			{
				ResetOpenState();
				base.MouseHandler.Style = a[MenuStyles.ItemInner];
				MenuDockPanel.Style = a[CoreStyles.OuterElement];
				ImageCell.Style = a[MenuStyles.ItemImageCell];
				// Fixed 25×24 image column, scaled to the current DPI.
				ImageCell.Size = a.ScaleSize(new System.Drawing.Size(25, 24));
				LabelCell.Style = a[MenuStyles.ItemTextCell];
				LabelText.Style = adapter.ApplyToAllStates(a[CoreStyles.InnerText]);
				DropDownCell.Style = a[MenuStyles.ItemArrowCell];
				elementStyle = a[MenuStyles.ArrowElement];
				ArrowElement.Style = elementStyle;
				// Arrow size comes from the size of the style's BackImage, so the style needs a
				// back image.
				ArrowElement.Size = a.ScaleSize(elementStyle.BackImage.Size);
				ElementImage = InputUtil.ScaleImageToSmall(ElementImage);
			}
			else
			{
				GetPaddedStyle();
				elementStyle = a[MenuStyles.DropDownElement];
				base.MouseHandler.Style = elementStyle;
				MenuDockPanel.Style = a[MenuStyles.DockPanel];
				ImageCell.Style = a[MenuStyles.ImageCell];
				LabelCell.Style = a[MenuStyles.TextCell];
				LabelText.Style = adapter.GetTextStyle(a, this, false);
				DropDownCell.Style = a[ComboBoxStyles.DropDownCell];
				// The arrow cell width is 16 scaled units. PaintFocusOverlay subtracts this width.
				DropDownCell.Width = a.ScaleValue(16);
				elementStyle = a[MenuStyles.DropDownArrow];
				ArrowElement.Style = elementStyle;
				ArrowElement.Size = a.ScaleSize(elementStyle.BackImage.Size);
			}
			ImageElement.ApplyOuterStyle(a);
		}

		/// <summary>
		/// Copies the mouse handler's hot state onto the element only when no
		/// ApplyStyles(InputPanelStyles) pass is pending and IsPointerDriven is true.
		/// </summary>
		internal override void OnHotChanged()
		{
			if (!IsClickPending && IsPointerDriven)
			{
				base.IsHot = base.MouseHandler.IsHot;
			}
		}

		protected override void OnStateChanged(Element.ElementFlags a)
		{
			// Pushes IsHot onto ImageCell only when it disagrees with flag 512 in the changed
			// flags. The check is skipped during component initialization.
			if (!IsClickPending && IsPointerDriven && !InputComponent.IsInitializing && (base.IsHot ^ ((a & (Element.ElementFlags)512) == (Element.ElementFlags)512)))
			{
				ImageCell.SetFlags((Element.ElementFlags)512, base.IsHot, false);
			}
		}

		/// <summary>
		/// Draws nothing when IsPointerDriven is true. With the FocusedBorder style flag, it draws
		/// a border of 2 around the whole element. Otherwise it draws a dotted rectangle over the
		/// dock panel minus the arrow cell. Example: a panel at (0,0) of size 100×24 with a 16-wide
		/// arrow cell becomes width 84. When expanded it moves to x=16, and deflating 2 per side
		/// gives (18,2,80,20).
		/// </summary>
		internal override void PaintFocusOverlay(System.Drawing.Graphics a, BrataRel b)
		{
			if (!IsPointerDriven)
			{
				if (b.InputStyle.FlagSet[StyleFlag.FocusedBorder])
				{
					DrawFocusBorder(a, b, b.GetBounds(this), 2);
					return;
				}
				System.Drawing.Rectangle bounds = b.GetBounds(MenuDockPanel);
				bounds.Width -= DropDownCell.Width;
				if (IsPanelExpanded)
				{
					bounds.Offset(DropDownCell.Width, 0);
				}
				bounds.Inflate(-2, -2);
				System.Windows.Forms.ControlPaint.DrawFocusRectangle(a, bounds, System.Drawing.Color.Black, System.Drawing.Color.White);
			}
		}

		/// <summary>
		/// Sets the hot state before the base handler. The component's GotFocus is suppressed while
		/// the popup has FocusMarked or the host panel has a lost-focus pending.
		/// </summary>
		public override void OnGotFocus(System.EventArgs a)
		{
			SetHot(true);
			base.OnGotFocus(a);
			BrataRel panel = base.HostControl as BrataRel;
			if (Popup == null || !Popup.FocusMarked)
			{
				if (panel == null || !panel.IsLostFocusPending)
				{
					InputComponent.RaiseGotFocus();
				}
			}
		}

		/// <summary>
		/// The component's LostFocus is suppressed while the popup has FocusMarked, but
		/// base.RaiseLostFocus always runs.
		/// </summary>
		public override void OnLostFocus(System.EventArgs a)
		{
			SetHot(false);
			if (Popup == null || !Popup.FocusMarked)
			{
				InputComponent.RaiseLostFocus();
			}
			base.RaiseLostFocus(a);
		}

		public override bool IsInputKey(System.Windows.Forms.Keys a)
		{
			// Claiming Return lets it reach OnKeyDown and so HandleActivationKey.
			if (a == System.Windows.Forms.Keys.Return)
			{
				return true;
			}
			return base.IsInputKey(a);
		}

		/// <summary>
		/// Component handlers run first. Setting Handled there prevents activation.
		/// </summary>
		public override void OnKeyDown(System.Windows.Forms.KeyEventArgs a)
		{
			InputComponent.RaiseKeyDown(a);
			if (!a.Handled)
			{
				HandleActivationKey(a);
			}
		}

		public override void OnKeyUp(System.Windows.Forms.KeyEventArgs a)
		{
			InputComponent.RaiseKeyUp(a);
			if (!a.Handled)
			{
				OnKeyUp2(a);
			}
		}

		public override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs a)
		{
			InputComponent.RaiseKeyPress(a);
		}

		/// <summary>
		/// Both tooltip overrides repaint after changing the tooltip state.
		/// </summary>
		internal override void SuspendTooltips()
		{
			base.SuspendTooltips();
			Invalidate();
		}

		internal override void ResumeTooltips()
		{
			base.ResumeTooltips();
			Invalidate();
		}

		/// <summary>
		/// The cast holds because CreateContent returns a DropDownPanel2. ProxyNode relies on
		/// CreatePopup in the same way.
		/// </summary>
		internal DropDownPanel2 ProxyItem
		{
			get
			{
				return (DropDownPanel2)Content;
			}
		}

		internal ComboPopupController ProxyNode
		{
			get
			{
				return (ComboPopupController)Popup;
			}
		}

		/// <summary>
		/// Takes effect only while IsPointerDriven is false; otherwise hot state follows the mouse.
		/// </summary>
		protected virtual void SetHot(bool a)
		{
			if (!IsPointerDriven)
			{
				base.MouseHandler.IsHot = a;
			}
		}

		protected virtual void HandleActivationKey(System.Windows.Forms.KeyEventArgs a)
		{
			// KeyData equality means Return, Space and F4 count only with no modifiers. Down
			// counts only with exactly Alt held.
			if (a.KeyData == System.Windows.Forms.Keys.Return || a.KeyData == System.Windows.Forms.Keys.Space || a.KeyData == System.Windows.Forms.Keys.F4 || (a.KeyCode == System.Windows.Forms.Keys.Down && a.Modifiers == System.Windows.Forms.Keys.Alt))
			{
				base.MouseHandler.Activate();
				a.Handled = true;
			}
		}

		protected virtual void OnKeyUp2(System.Windows.Forms.KeyEventArgs a)
		{
		}

		internal override bool ProcessCharInput(char a)
		{
			// Control.IsMnemonic matches the character that follows '&' in Caption, ignoring case.
			return base.IsVisible && IsEnabled && System.Windows.Forms.Control.IsMnemonic(a, Caption);
		}

		/// <summary>
		/// Activates and reports the character as handled, with no further checks.
		/// </summary>
		internal override bool ProcessCharPreview(char a)
		{
			base.MouseHandler.Activate();
			return true;
		}
	}
}
