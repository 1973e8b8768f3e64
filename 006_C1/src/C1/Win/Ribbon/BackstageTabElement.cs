/*
 * A backstage-view tab: a checkable tab button whose check state is the selection, hosting a
 * control through a TabControlHost. Initialize puts a dock panel inside the button, with a border
 * strip and the icon row docked left, an arrow cell right and the caption filling the rest.
 * Selection from clicks or ISelectableItem goes through BackstageViewTab.Selected when the ribbon
 * item is such a tab. Otherwise it toggles IsSelected2 directly, which raises ItemSelected only
 * when the tab becomes selected. A caption change while centered sets IsSizeChanging, and the next
 * Layout or Render splits the caption across the two text elements.
 */
using System;
using C1.Framework;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace C1.Win.Ribbon
{
	internal class BackstageTabElement : XRibbonElement, IMnemonicElement, IKeyTipItem, ISelectableItem
	{
		internal BackstageTabElement(IRibbonItem ribbonElement)
			: base(ribbonElement)
		{
		}

		/// <summary>
		/// The tab button is the only direct child, and everything else nests inside its dock
		/// panel. Fill is added last so it takes the space left by the left and right docks.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();

			_controlHost = new TabControlHost();
			TabButton = CreateTabButton();
			_image = new IconElementWithStates(RibbonItem);
			_image.Visible = true;
			_text = new LabelElement(null);
			_label = new TextElement();
			_label.Visible = false;
			_borderElement = new Element();
			Children.Add(TabButton);

			_dockPanel = new DockPanel();
			TabRow = new RowPanel();
			_labelPanel = new RowPanel();
			_arrowPanel = new RowPanel();
			_borderPanel = new RowPanel();
			_borderPanel.Children.Add(_borderElement);
			TabButton.Children.Add(_dockPanel);
			_dockPanel.AddChild(_borderPanel, DockStyle.Left);
			_dockPanel.AddChild(TabRow, DockStyle.Left);
			_dockPanel.AddChild(_arrowPanel, DockStyle.Right);
			_dockPanel.AddChild(_labelPanel, DockStyle.Fill);
			TabRow.Children.Add(_image);
			_labelPanel.Children.Add(_text);
			IsAlignedToGroup = true;
			TabRow.IsPressed = IsPressed;
		}

		/// <summary>
		/// The control host is disposed before the base and nulled, so a second Dispose skips it.
		/// </summary>
		internal override void Dispose()
		{
			if (_controlHost != null)
			{
				_controlHost.Dispose();
				_controlHost = null;
			}
			base.Dispose();
		}

		public override bool SupportsImageProperty()
		{
			return true;
		}

		internal override bool IsGalleryElement()
		{
			return true;
		}

		#region IMnemonicElement Members

		/// <summary>
		/// A mnemonic acts like a click on the tab button and always reports the key as handled.
		/// </summary>
		bool IMnemonicElement.HandleMnemonic()
		{
			TabButton.PerformClick();
			return true;
		}
		#endregion

		#region IKeyTipItem Members

		string IKeyTipItem.GetKeyTipText()
		{
			return GetAccessibleHelp();
		}

		Point IKeyTipItem.ComputeKeyTipLocation(Size size, Rectangle bounds)
		{
			return ComputeDropDownLocation(size, bounds);
		}

		/// <summary>
		/// Activating the key tip clicks the tab and returns null, so no nested key tips follow.
		/// </summary>
		IKeyTipContainer IKeyTipItem.GetKeyTipContainer()
		{
			TabButton.PerformClick();
			return null;
		}

		#endregion

		internal string Subtitle
		{
			get { return _subtitle; }
			set { _subtitle = value; }
		}

		internal override string GetTooltipCaption()
		{
			return Subtitle;
		}

		#region Properties

		internal override string GetFallbackText()
		{
			return Text;
		}
		#region IElementForAccessibility Members

		protected override AccessibleRole AccRole
		{
			get
			{
				return AccessibleRole.PageTab;
			}
		}

		/// <summary>
		/// Uses the caption without accelerator markers, or the base name when the caption is
		/// empty.
		/// </summary>
		protected override string AccName
		{
			get
			{
				string acc = Text;

				acc = (acc.Length > 0) ? UiHelpers.RemoveAccelerators(acc) : base.AccName;

				return acc;
			}
		}

		protected override AccessibleStates AccState
		{
			get
			{
				AccessibleStates s = base.AccState;

				if (IsSelected2)
					s |= AccessibleStates.Selected;

				return s;
			}
		}

		protected override string AccDefaultAction
		{
			get
			{
				return "Press";
			}
		}

		/// <summary>
		/// Runs the click only when the element is enabled and either visible or temporarily
		/// hidden.
		/// </summary>
		protected override void DoAccDefaultAction()
		{
			if (IsEnabled)
			{
				if (IsVisible || IsTemporarilyHidden)
				{
					RaiseClick();
				}
			}
		}

		#endregion
		/// <summary>
		/// Setting selection through this interface has effect only when the ribbon item is a
		/// BackstageViewTab. For other items it is ignored.
		/// </summary>
		bool ISelectableItem.IsSelected
		{
			get { return IsSelected2; }
			set
			{
				BackstageViewTab tab = RibbonItem as BackstageViewTab;
				if (tab != null)
					tab.Selected = value;
			}
		}

		/// <summary>
		/// A tab can be selected only while it hosts a control. It counts as focusable only while
		/// that control holds focus.
		/// </summary>
		bool ISelectableItem.IsSelectable
		{
			get { return HostedControl != null; }
		}

		bool ISelectableItem.IsFocusable
		{
			get { return HostedControl != null && HostedControl.ContainsFocus; }
		}

		void ISelectableItem.ClearSelection()
		{
			HostedControl?.Focus();
		}

		public event EventHandler ItemSelected;
		private void OnItemSelected()
		{
			if (ItemSelected != null)
				ItemSelected(this, EventArgs.Empty);
		}

		internal bool IsTabDisposed
		{
			get
			{
				var tab = RibbonItem as BackstageViewTab;
				return tab != null && tab.IsDisposed;
			}
		}

		internal ControlHostElement ControlHost
		{
			get
			{
				return _controlHost;
			}
		}

		internal Control HostedControl
		{
			get
			{
				return _controlHost.Control;
			}
			set
			{
				_controlHost.Control = value;
			}
		}
		/// <summary>
		/// This cast requires the tab button to be a CheckButtonElement. IsSelected2 depends on it.
		/// </summary>
		internal CheckButtonElement CheckButton
		{
			get
			{
				return (CheckButtonElement)TabButton;
			}
		}

		/// <summary>
		/// Selection is the button's Checked state. Setting the same value does nothing, and
		/// ItemSelected fires only on the change to true.
		/// </summary>
		internal bool IsSelected2
		{
			get
			{
				return CheckButton.CheckState == System.Windows.Forms.CheckState.Checked;
			}
			set
			{
				if (CheckButton.Checked != value)
				{
					CheckButton.Checked = value;
					if (value)
						OnItemSelected();
				}
			}
		}
		internal ButtonElement TabButton
		{
			get
			{
				return _menuButton;
			}
			private set
			{
				_menuButton = value;
			}
		}

		internal RowPanel TabRow
		{
			get
			{
				return _imageTextPanel;
			}
			private set
			{
				_imageTextPanel = value;
			}
		}

		internal string Text
		{
			get
			{
				return _caption;
			}
			// On a change, the full caption goes into the first text element and the second is
			// cleared. MarkTextChanged may then schedule a balanced split for the next Layout or
			// Render.
			set
			{
				if (_caption != value)
				{
					_caption = value;
					_text.Text = value;
					_label.Text = string.Empty;
					MarkTextChanged();
					RefreshIfVisible();
				}
			}
		}
		internal bool HasCustomIcon
		{
			get
			{
				return !_image.IsDefaultImage;
			}
		}
		internal override TextImageRelation TextImageRelation
		{
			get
			{
				return _textImageRelation;
			}
			set
			{
				if (_textImageRelation != value)
				{
					_textImageRelation = value;
				}
			}
		}

		internal override bool IsCentered
		{
			get
			{
				return _isCentered;
			}
			// Only switching off is handled. It restores single-line text and makes the button
			// horizontal, which requires TabButton to be a StackPanel. Setting true changes
			// nothing.
			set
			{
				if (IsCentered != value)
				{
					if (!value)
					{
						RestoreText();
						((StackPanel)TabButton).Orientation = Orientation.Horizontal;
						_isCentered = false;
					}
				}
			}
		}

		#endregion

		#region Methods
		/// <summary>
		/// Pressing only sets the hot look without raising events. Releasing also clears IsPressed.
		/// </summary>
		internal void SetPressedState(bool pressed)
		{
			if (pressed)
				XRibbonElement.SetHotWithoutEvents(TabButton, true);
			else
			{
				TabButton.IsPressed = false;
				XRibbonElement.SetHotWithoutEvents(TabButton, false);
			}
		}
		internal void MarkTextChanged()
		{
			if (IsCentered)
			{
				IsSizeChanging = true;
			}
		}
		/// <summary>
		/// A pending split is dropped by clearing the flag and returning. When the Text setter
		/// raised it, the unsplit caption is already in place.
		/// </summary>
		internal void RestoreText()
		{
			if (IsSizeChanging)
			{
				IsSizeChanging = false;
				return;
			}

			_text.Text = _caption;
			_label.Text = string.Empty;
		}

		protected void SyncHotState()
		{
			TabRow.IsHot = IsHot;
		}

		internal void RefreshPressedState()
		{
			SyncPressedState();
		}

		protected void SyncPressedState()
		{
			TabRow.IsPressed = IsPressed;
		}

		internal override Image GetDefaultImage()
		{
			return _image.GetImage();
		}

		/// <summary>
		/// The icon shows for a custom icon, or inside a combo box or application menu. In a menu
		/// context, however, it stays hidden unless the icon is custom.
		/// </summary>
		private void UpdateIconVisibility()
		{
			_image.Visible = HasCustomIcon || IsInComboBox || IsInApplicationMenu;

			if (IsInMenuContext && !HasCustomIcon)
			{
				_image.Visible = false;
			}
		}

		internal override void OnLayoutInvalidated()
		{
			int d = ((ISupportDpi)RibbonItem).LogicalToDeviceUnits(16);
			_image.SetIconSize(new Size(d, d));
			UpdateIconVisibility();
		}

		internal virtual void UseLargeIcon()
		{
			int d = ((ISupportDpi)RibbonItem).LogicalToDeviceUnits(32);
			_image.SetIconSize(new Size(d, d));
			UpdateIconVisibility();
		}

		/// <summary>
		/// In MenuItem the hot state wins over selected, and for TabBorder selected wins over hot.
		/// When neither applies, the brush is left unchanged. MenuToggleImageCell is claimed
		/// without any change. Unlisted names return false.
		/// </summary>
		protected override bool UpdateStyle(DynamicStyle style, Element element)
		{
			RibbonStyle ribbonStyle = ((XStyleSet)style.Owner).RibbonStyle;
			StyleColorSet clrs = ribbonStyle.ColorSet;

			switch (style.Name)
			{
				case "MenuButtonImage":
				case "MenuButtonImageFlip":
					if (IsInBackstageView)
					{
						style.ForeColor = clrs[StyleColor.AppMenuItemText];
					}
					else
					{
						style.ForeColor = clrs[StyleColor.DropDownText];
					}
					return true;

				case "MenuItem":
					if (IsHot)
						style.BackBrushProvider = ribbonStyle.BrushSet.CreateProvider(StyleBrush.AppMenuHotItem);
					else if (IsSelected2)
						style.BackBrushProvider = ribbonStyle.BrushSet.CreateProvider(StyleBrush.AppMenuPressedItem);
					return true;

				case "MenuToggleImageCell":
					return true;

				case "TabBorder":
					if (IsSelected2)
						style.BackBrushProvider = clrs.CreateProvider(StyleColor.TabCaptionBorder);
					else if (IsHot)
						style.BackBrushProvider = clrs.CreateProvider(StyleColor.TabCaptionHotBorder);

					return true;

				case "LabelText":
					if (this.IsEnabled)
					{
						style.ForeColor = clrs[StyleColor.DropDownText];
					}
					else
					{
						style.ForeColor = clrs[StyleColor.DropDownTextDisabled];
					}
					return true;
			}
			return false;
		}
		/// <summary>
		/// Same color rule as the application button: Transparent unless the palette color has
		/// nonzero alpha. Icons are set only when GetIconSet returns a set.
		/// </summary>
		internal virtual void UpdateImages(RibbonStyle ribbonStyle,
			StyleImagePalette imageColorPalettePart = StyleImagePalette.RibbonItem)
		{
			Color clr = Color.Transparent;
			_image.Style.ForeColor = clr;

			if (ribbonStyle != null)
				clr = ribbonStyle.GetColor(imageColorPalettePart);

			if (clr.A != 0)
			{
				_image.Style.ForeColor = clr;
			}
			_image.ShowAsMonochrome = C1.Framework.ShowAsMonochrome.Always;
			IconSet icons = GetIconSet();
			if (icons != null)
			{
				_image.SetIconSet(IconVisualState.Normal, icons);
				UpdateIconVisibility();
			}
			_image.AllowImageScaling = IsNotFocusable;
		}

		/// <summary>
		/// The icon row and the icon are each sized as their style inflated around 32 logical units
		/// square. The border strip uses the tab line width and matches the icon height, or is
		/// hidden when the style has no backstage border flag. UseLargeIcon runs last so the icon
		/// ends at 32 units.
		/// </summary>
		internal override void ApplyStyle2(XStyleSet styleSet)
		{
			RibbonStyle ribbonStyle = styleSet.RibbonStyle;
			TabButton.IsPressed = false;
			Style = styleSet[C1.Win.Ribbon.XCommonStyles.SpreadContents];

			UpdateImages(ribbonStyle, StyleImagePalette.DropDown);
			_image.SetFlags(C1.Framework.Element.ElementFlags.DisableConversion, true, false);
			_image.SetFlags(C1.Framework.Element.ElementFlags.LeaveContentAlone, true, false);

			TabButton.Style = styleSet[C1.Win.Ribbon.XMenuStyles.MenuItem];
			_dockPanel.Style = styleSet[C1.Win.Ribbon.XCommonStyles.SpreadContents];

			TabRow.Style = styleSet[C1.Win.Ribbon.XMenuStyles.MenuToggleImageCell];
			int d = ((ISupportDpi)RibbonItem).LogicalToDeviceUnits(32);
			TabRow.Size = TabRow.Style.Inflate(d, d);
			_image.Style = styleSet[IsHotGroup ? XMenuStyles.MenuToggleImageCell : XMenuStyles.MenuImageCell];
			_image.Size = _image.Style.Inflate(d, d);

			_labelPanel.Style = styleSet[XMenuStyles.MenuLabelCell];

			_text.Style = styleSet[XMenuStyles.LabelText];

			_text.Height = _text.Style.InflateHeight(styleSet.TextHeight);

			_arrowPanel.Style = styleSet[XMenuStyles.SubmenuArrowCell];
			_arrowPanel.Size = _arrowPanel.Style.Inflate(ribbonStyle.GlyphSet.GetSize(StyleGlyph.SubmenuArrow));

			if (ribbonStyle.FlagSet[StyleFlag.BackstageElementBorder])
			{
				_borderPanel.Style = styleSet[XBackStageViewStyles.TabBorderPanel];

				_borderElement.Style = styleSet[XBackStageViewStyles.TabBorder];
				_borderElement.Width = ribbonStyle.ConstSet[StyleConst.TabLineHeight];
				_borderElement.Height = _image.Size.Height;
			}
			else
				_borderPanel.Visible = false;
			UseLargeIcon();
		}

		/// <summary>
		/// Whichever of Layout and Render runs first with the flag set does the balanced split and
		/// clears the flag, so the other does not split again.
		/// </summary>
		public override void Layout(Graphics g)
		{
			if (IsSizeChanging)
			{
				IsSizeChanging = false;
				UiHelpers.SplitTextBalanced(g, _caption, _text, _label);
			}
			base.Layout(g);
		}

		public override void Render(Graphics g, System.Drawing.Rectangle clipRectangle)
		{
			if (IsSizeChanging)
			{
				IsSizeChanging = false;
				UiHelpers.SplitTextBalanced(g, _caption, _text, _label);
			}
			base.Render(g, clipRectangle);
		}

		public override Rectangle GetTextRect(C1.Framework.XView view)
		{
			if (!_text.Visible)
				return Rectangle.Empty;
			return view.GetBounds(_text);
		}

		/// <summary>
		/// For a BackstageViewTab, clicking an already selected tab does nothing. Otherwise
		/// selection simply toggles.
		/// </summary>
		internal override void RaiseClick()
		{
			BackstageViewTab tab = RibbonItem as BackstageViewTab;
			if (tab == null)
				IsSelected2 = !IsSelected2;
			else if (!tab.Selected)
				tab.Selected = true;
		}
		#endregion
		internal override void UpdateHotState()
		{
			SyncHotState();
			base.UpdateHotState();
		}
		internal void Redraw()
		{
			base.Invalidate();
		}
		/// <summary>
		/// This cast requires the ribbon item to be a BackstageViewTab.
		/// </summary>
		internal BackstageViewTab BackstageTab
		{
			get { return (BackstageViewTab)RibbonItem; }
		}

		private ButtonElement CreateTabButton()
		{
			return new TabButtonElement();
		}
		#region Fields
		private TabControlHost _controlHost;
		private RowPanel _labelPanel;
		private RowPanel _arrowPanel;
		private DockPanel _dockPanel;
		private Element _borderElement;
		private RowPanel _borderPanel;
		private IconElementWithStates _image;
		private LabelElement _text;
		private TextElement _label;
		private TextImageRelation _textImageRelation;
		private bool _isCentered;
		private ButtonElement _menuButton;
		private RowPanel _imageTextPanel;
		private string _caption = string.Empty;
		private string _subtitle = string.Empty;
		#endregion
	}
}
