/*
 * Runs a combo box that works in one of two layouts: an editable text box with a drop-down button,
 * or a button-like box that shows the selected text. Items are loaded lazily from the drop-down
 * list panel into _items, and typed text is matched against them. Text changes flow from the
 * hosted TextBox through OnTextBoxTextChanged into ReleasePopup, which rematches the selected and
 * highlighted items; SelectItemAndCommit goes the other way and writes the item's text back
 * silently. EndEdit, OnPopupClosed and RaiseValidation commit or cancel against the text and value
 * saved on focus. Index lookups must follow EnsureItemsLoaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Globalization;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.BrataRel;

internal class ComboBoxInputElement : DropDownElement2
{
	/// <summary>
	/// SetFlags turns this flag on for _dropDownCell the first time ApplyStyles(InputPanelStyles)
	/// runs after IsClickPending was cleared.
	/// </summary>
	private const Element.ElementFlags StyleDirtyFlag = (Element.ElementFlags)4;
	/// <summary>
	/// OnStateChanged tests this bit of the incoming state against Enabled and repaints when the
	/// two disagree.
	/// </summary>
	private const Element.ElementFlags EnabledStateFlag = (Element.ElementFlags)16;

	private DockPanel _boxPanel;
	private DockPanel _buttonPanel;
	private InputTextBoxElement _textBoxElement;
	private RowPanel _textRow;
	private TextElement _textElement;
	private RowPanel _dropDownCell;
	private RowPanel _arrowElement;
	private HorizontalAlignment _textAlign;
	/// <summary>
	/// The baseline for cancelling an edit. It is captured on focus and after each commit, and
	/// OnPopupClosed restores it when the owner has no bindable items.
	/// </summary>
	private string _savedText;
	/// <summary>
	/// Drives the text, SelectedIndex and the owner's selection notifications; it can differ from
	/// _highlightedItem while the list is open.
	/// </summary>
	private ComboOptionElement _selectedItem;
	/// <summary>
	/// The item drawn hot in the list. Keyboard navigation moves from this item instead of the
	/// selection while the drop-down is open.
	/// </summary>
	private ComboOptionElement _highlightedItem;
	/// <summary>
	/// The first and last visible list elements of any kind, headers and disabled items included,
	/// as recorded by LoadItems for the list height calculations.
	/// </summary>
	private Element _firstElement;
	private Element _lastElement;
	private string _invalidEntryMessage;
	/// <summary>
	/// UtcNow ticks of the last keyboard-driven selection change or of SuspendTooltips.
	/// </summary>
	private long _lastInputTime;
	/// <summary>
	/// Characters typed in button layout for incremental search. It only grows when a match is
	/// found, and ResetTypedPrefix clears it on most selection and edit boundaries.
	/// </summary>
	private string _typedPrefix = string.Empty;
	/// <summary>
	/// The step for PageUp and PageDown, the element count for the page height in ResetOpenState,
	/// and the multiplier for Ctrl plus wheel scrolling.
	/// </summary>
	private int _pageSize = 8;
	private InputAutoCompleteMode _autoCompleteMode = InputAutoCompleteMode.Append;
	/// <summary>
	/// Holds only the visible, enabled ComboOptionElements in list order; every index-based
	/// navigation step counts positions here, not in the owner's Items.
	/// </summary>
	private List<ComboOptionElement> _items = new List<ComboOptionElement>();
	/// <summary>
	/// Mirrors the OptionText of each entry in _items and becomes the TextBox's custom autocomplete
	/// source while suggest autocomplete is applied.
	/// </summary>
	private AutoCompleteStringCollection _autoCompleteSource = new AutoCompleteStringCollection();

	#region Constructor

	internal ComboBoxInputElement(InputComboBox inputComponent)
		: base(inputComponent)
	{
	}

	#endregion

	/// <summary>
	/// Here the element's highlight flag tells whether the combo box edits its text in a text box;
	/// the drop-down's flag of the same name (no items) is not meant.
	/// </summary>
	private new bool IsHighlighted
	{
		get { return ((XInputElement)this).IsHighlighted; }
		set { ((XInputElement)this).IsHighlighted = value; }
	}

	#region Initialization

	/// <summary>
	/// Builds the text-box layout, which matches what SetEditMode builds for hasTextBox true.
	/// _textRow and _buttonPanel are created here but are attached only in button layout. The
	/// TextBox event handlers are wired once and remain attached for the element's lifetime.
	/// </summary>
	protected override void Initialize()
	{
		base.Initialize();

		// Set properties from base class.
		this.IsMouseCaptured = true;
		this.IsTabStop = true;
		// Setting this before the tree is composed makes a later SetEditMode(true) a no-op, since
		// the tree below already has that layout.
		this.IsHighlighted = true;

		// Create elements.
		_boxPanel = new InputElementDock(this);
		_buttonPanel = new InputElementDock(this);
		_textBoxElement = new InputTextBoxElement(this);
		_textRow = new RowPanel();
		_textElement = new TruncatingTextElement(this);
		_textElement.Text = string.Empty;
		_dropDownCell = new RowPanel();
		_arrowElement = new RowPanel();

		// Compose element tree.
		this.Children.Add(_boxPanel);
		_boxPanel.AddChild(MouseHandler, DockStyle.Right);
		_boxPanel.AddChild(_textBoxElement, DockStyle.Fill);
		MouseHandler.Children.Add(_dropDownCell);
		_textRow.Children.Add(_textElement);
		_dropDownCell.Children.Add(_arrowElement);

		// Initialize
		_invalidEntryMessage = InputPanelDefaults.ValueOutOfScopeMessage;
		TextBox textBox = _textBoxElement.TextBox;
		textBox.MaxLength = 250;
		// Single-line with Return and Tab not accepted: Return and Escape reach
		// HandleNavigationKey through the KeyDown handler instead of being inserted as text.
		textBox.Multiline = false;
		textBox.AcceptsReturn = false;
		textBox.AcceptsTab = false;
		textBox.TabStop = false;
		textBox.Click += new EventHandler(OnTextBoxClick);
		textBox.DoubleClick += new EventHandler(OnTextBoxDoubleClick);
		textBox.KeyDown += new KeyEventHandler(OnTextBoxKeyDown);
		textBox.KeyPress += new KeyPressEventHandler(OnTextBoxKeyPress);
		textBox.KeyUp += new KeyEventHandler(OnTextBoxKeyUp);
		textBox.GotFocus += new EventHandler(OnTextBoxGotFocus);
		textBox.LostFocus += new EventHandler(OnTextBoxLostFocus);
		textBox.TextChanged += new EventHandler(OnTextBoxTextChanged);
		textBox.MouseWheel += new MouseEventHandler(OnTextMouseWheel);
		textBox.MouseDown += new MouseEventHandler(OnTextBoxMouseDown);
		textBox.MouseMove += new MouseEventHandler(OnTextBoxMouseMove);
		textBox.MouseUp += new MouseEventHandler(OnTextBoxMouseUp);
		textBox.ParentChanged += new EventHandler(OnTextBoxParentChanged);
	}

	#endregion

	#region Misc

	/// <summary>
	/// Only the text-box layout exposes a real control; the button layout has none to host.
	/// </summary>
	protected override Control HostedControl
	{
		get
		{
			if (IsHighlighted)
				return _textBoxElement.TextBox;

			// Don't export popup as Control.
			return null;
		}
	}

	#endregion

	#region Input element common

	/// <summary>
	/// Does nothing when the layout already matches. Otherwise all four containers are emptied
	/// first so every inner element is detached before it is placed again. ReapplyTheme runs last
	/// because both ApplyStyles overloads branch on the layout.
	/// </summary>
	internal void SetEditMode(bool hasTextBox)
	{
		if (this.IsHighlighted != hasTextBox)
		{
			// Set property.
			this.IsHighlighted = hasTextBox;

			// Unparent inner elements.
			_boxPanel.Children.Clear();
			_buttonPanel.Children.Clear();
			MouseHandler.Children.Clear();
			this.Children.Clear();

			// Reparent inner elements.
			if (IsHighlighted)
			{
				// Main content: text box
				this.Children.Add(_boxPanel);
				_boxPanel.AddChild(MouseHandler, DockStyle.Right);
				_boxPanel.AddChild(_textBoxElement, DockStyle.Fill);

				// Dropdown button
				MouseHandler.Children.Add(_dropDownCell);

				_boxPanel.HitTestable = true;
			}
			else
			{
				// Main content: dropdown button
				this.Children.Add(_buttonPanel);
				// In button layout MouseHandler fills the whole element and contains the text row
				// and arrow cell, so _boxPanel is made non-hit-testable below.
				_buttonPanel.AddChild(MouseHandler, DockStyle.Fill);

				// Text button
				MouseHandler.Children.Add(_boxPanel);
				_boxPanel.AddChild(_dropDownCell, DockStyle.Right);
				_boxPanel.AddChild(_textRow, DockStyle.Fill);

				// Update element attributes.
				_boxPanel.HitTestable = false;
				// Incremental search runs only in this layout, so it starts with an empty prefix,
				// and the text element is marked dirty to redraw the current text.
				this.ResetTypedPrefix();
				_textElement.SetDirty();
			}

			// Dirty style.
			ReapplyTheme();
		}
	}

	/// <summary>
	/// Gets or sets the number of elements in the popup to scroll each time the page up or page down key is pressed.
	/// </summary>
	internal int PageSize
	{
		get { return _pageSize; }
		set { _pageSize = value; }
	}

	/// <summary>
	/// Gets or sets the auto-complete mode.
	/// </summary>
	internal InputAutoCompleteMode AutoCompleteMode
	{
		get { return _autoCompleteMode; }
		// Disabling before the change and re-enabling after it routes the new mode through
		// EnableAutoComplete, which turns autocomplete on only for Suggest.
		set
		{
			if (_autoCompleteMode != value)
			{
				this.DisableAutoComplete();
				_autoCompleteMode = value;
				this.EnableAutoComplete();
			}
		}
	}

	/// <summary>
	/// Gets or sets the editable part of input element.
	/// </summary>
	internal string Text
	{
		get { return this.TextBox.Text; }
		// While the panel is missing or initializing, only the text is stored. Otherwise
		// ReleasePopup rematches the selection, and in button layout the text is replaced by the
		// selected item's text or cleared. Example with items "Red" and "Green" in button layout:
		// setting "gr" prefix-matches "Green", and the shown text becomes "Green". EndEdit(false)
		// then ends the edit without raising ChangeCommitted.
		set
		{
			BrataRel inputPanel = this.InputComponent.InputPanel;
			if (inputPanel == null || inputPanel.IsInitializing)
			{
				this.SetTextSilently(value);
			}
			else
			{
				this.EnsureItemsLoaded(false);

				if (Text != value)
				{
					SetTextSilently(value);
					IsEditing = true;
					IsExpanded = false;
					InputComponent.RaiseTextChanged();
				}

				ReleasePopup();
				if (!IsHighlighted)
				{
					ApplySelectedItemText(false, true);
				}
				EndEdit(false);
			}
		}
	}

	/// <summary>
	/// Gets or sets the way of aligning text within the box of text element.
	/// </summary>
	internal HorizontalAlignment TextAlignment
	{
		get { return _textAlign; }
		set
		{
			if (_textAlign != value)
			{
				_textAlign = value;
				ReapplyTheme();
			}
		}
	}

	/// <summary>
	/// Gets list of item elements.
	/// </summary>
	internal List<ComboOptionElement> Items
	{
		get { return _items; }
	}

	/// <summary>
	/// Gets the index of the currently selected item.
	/// </summary>
	internal int SelectedIndex
	{
		get
		{
			EnsureItemsLoaded(true);
			// The index is looked up in the owner's Items by the item's component, so it is not a
			// position in _items; it is -1 with no selection.
			return _selectedItem != null ? OwnerComboBox.Items.IndexOf(_selectedItem.InputComponent) : -1;
		}
	}

	/// <summary>
	/// Gets or sets currently selected item.
	/// </summary>
	internal ComboOptionElement SelectedItem
	{
		get
		{
			EnsureItemsLoaded(true);
			return _selectedItem;
		}
		// Assigns the field only; no text update or notification happens, unlike SelectItem.
		set { _selectedItem = value; }
	}

	/// <summary>
	/// Gets the index of the item currently highlighted in the list.
	/// </summary>
	internal int HighlightedIndex
	{
		get
		{
			EnsureItemsLoaded(false);
			return _highlightedItem != null ? OwnerComboBox.Items.IndexOf(_highlightedItem.InputComponent) : -1;
		}
	}

	/// <summary>
	/// Gets or sets the item currently highlighted in the list.
	/// </summary>
	internal ComboOptionElement HighlightedItem
	{
		get
		{
			EnsureItemsLoaded(false);
			return _highlightedItem;
		}
		set
		{
			// Highlights with scrolling and notifies only on an actual change.
			if (_highlightedItem != value)
			{
				HighlightItem(value, true);
				OwnerComboBox.NotifyHighlightedIndexChanged();
			}
		}
	}

	/// <summary>
	/// Gets or sets the message shown when the entered text matches no item.
	/// </summary>
	internal string InvalidEntryMessage
	{
		get { return _invalidEntryMessage; }
		set { _invalidEntryMessage = value; }
	}

	/// <summary>
	/// Gets the text box used to edit input.
	/// </summary>
	internal TextBox TextBox
	{
		get { return _textBoxElement.TextBox; }
	}

	/// <summary>
	/// Gets or sets a value indicating whether the field is read-only.
	/// </summary>
	internal bool ReadOnly
	{
		get { return _textBoxElement.ReadOnly; }
		set
		{
			// Disabling the mouse handler as well keeps the drop-down button from opening the list
			// while the text is read-only.
			MouseHandler.Enabled = !value;
			MouseHandler.HitTestable = !value;
			_textBoxElement.ReadOnly = value;
		}
	}

	/// <summary>
	/// Gets or sets the watermark text.
	/// </summary>
	internal string Watermark
	{ 
		get { return _textBoxElement.CueBanner; }
		set { _textBoxElement.CueBanner = value; }
	}

	/// <summary>
	/// Gets or sets initial selection mode.
	/// </summary>
	internal InitialSelection InitialTextSelection 
	{
		get { return _textBoxElement.SelectionMode; }
		set { _textBoxElement.SelectionMode = value; }
	}
	
	internal override int ElementHeight
	{
		// -1 reports an auto-sized box; sizes are measured on _boxPanel, which is also the layout
		// element.
		get { return _boxPanel.AutoHeight ? -1 : _boxPanel.Height; }
		set { _boxPanel.Height = value; }
	}

	internal override int ElementWidth
	{
		get { return _boxPanel.AutoWidth ? -1 : _boxPanel.Width; }
		set { _boxPanel.Width = value; }
	}

	internal override Element LayoutElement
	{
		get { return _boxPanel; }
	}

	#endregion

	#region Style and appearance

	internal override DropDownElementBase CreateContent()
	{
		return new DropDownPanel(this);
	}

	internal override PopupForm CreatePopup()
	{
		return new InputPopup(this);
	}

	/// <summary>
	/// Fills dynamic style parts by their name and returns true for each name it handles, so other
	/// names fall through to false. The box border turns hot while the box is hot, while
	/// IsScrollingIntoView is set (the text box has focus), or while the list is open.
	/// ComboDropDown is left untouched when the list is neither open nor hot.
	/// </summary>
	protected override bool UpdateStyle(DynamicStyle ds, Element de)
	{
		InputStyle style = ((InputPanelStyles)ds.Owner).InputStyle;
		StyleColorSet colors = style.ColorSet;
		DropDownMouseHandler dropButton = this.MouseHandler;

		switch (ds.Name)
		{
			case "BoxElement":
				ds.Border = new Thickness(1, 1, 1, 1);
				if (this.IsEnabled == false)
				{
					ds.BorderBrush = colors.GetBrush(StyleColor.BoxDisabledBorder);
					ds.BackBrushProvider = colors.GetBrushProvider(StyleColor.BoxDisabledBackground);
				}
				else
				{
					if (_boxPanel.IsHot || this.IsScrollingIntoView || this.IsDropDownOpen)
					{
						ds.BorderBrush = colors.GetBrush(StyleColor.BoxHotBorder);
					}
					else
					{
						ds.BorderBrush = colors.GetBrush(StyleColor.BoxBorder);
					}
					ds.BackBrushProvider = colors.GetBrushProvider(StyleColor.BoxBackground);
				}
				return true;

			case "ComboTextBox":
				if (!IsEnabled)
				{
					ds.ForeColor = colors[StyleColor.BoxDisabledText];
					ds.BackBrushProvider = colors.GetBrushProvider(StyleColor.BoxDisabledBackground);
				}
				else
				{
					ds.ForeColor = this.InputComponent.Style.ResolveForeColor(colors[StyleColor.BoxText]);
					ds.BackBrushProvider = colors.GetBrushProvider(StyleColor.BoxBackground);
				}
				return true;

			case "ComboDropDown":
				if (this.IsDropDownOpen)
				{
					ds.BackBrushProvider = style.BrushSet.GetBrushProvider(StyleBrush.ButtonPressed);
				}
				else if (dropButton.IsHot)
				{
					ds.Border = new Thickness(1, 0, 0, 0);
					ds.BorderBrush = colors.GetBrush(StyleColor.BoxHotBorder);
					ds.BackBrushProvider = style.BrushSet.GetBrushProvider(StyleBrush.ButtonHot);
				}
				return true;

			case "MenuDockPanel":
				ds.Border = new Thickness(1, 1, 1, 1);
				if (this.IsDropDownOpen)
				{
					ds.BorderBrush = colors.GetBrush(StyleColor.ButtonPressedBorder);
					ds.BackBrushProvider = style.BrushSet.GetBrushProvider(StyleBrush.ButtonPressed);
				}
				else if (this.IsHot)
				{
					ds.BorderBrush = colors.GetBrush(StyleColor.ButtonHotBorder);
					ds.BackBrushProvider = style.BrushSet.GetBrushProvider(StyleBrush.ButtonHot);
				}
				else if (this.IsEnabled)
				{
					ds.BorderBrush = colors.GetBrush(StyleColor.ButtonBorder);
					ds.BackBrushProvider = style.BrushSet.GetBrushProvider(StyleBrush.Button);
				}
				else
				{
					ds.BorderBrush = colors.GetBrush(StyleColor.ButtonDisabledBorder);
					ds.BackBrushProvider = style.BrushSet.GetBrushProvider(StyleBrush.ButtonDisabled);
				}
				return true;

			case "NormalText":
				if (this.IsDropDownOpen)
				{
					ds.ForeColor = this.InputComponent.Style.ResolveForeColor(colors[StyleColor.ButtonPressedText]);
				}
				else if (this.IsHot)
				{
					ds.ForeColor = this.InputComponent.Style.ResolveForeColor(colors[StyleColor.ButtonHotText]);
				}
				else if (this.IsEnabled)
				{
					ds.ForeColor = this.InputComponent.Style.ResolveForeColor(colors[StyleColor.ButtonText]);
				}
				else
				{
					ds.ForeColor = colors[StyleColor.ButtonDisabledText];
				}
				return true;

			case "DropDownArrow":
				StyleColor arrowColor;
				if (this.IsDropDownOpen)
				{
					arrowColor = StyleColor.ButtonPressedText;
				}
				else if (!dropButton.IsEnabled)
				{
					arrowColor = StyleColor.ButtonDisabledText;
				}
				else if (dropButton.IsHot)
				{
					arrowColor = StyleColor.ButtonHotText;
				}
				else
				{
					arrowColor = StyleColor.ButtonText;
				}
				ds.BackImage = style.GlyphSet.GetColored(StyleGlyph.SmallArrowDown, colors[arrowColor], false);
				return true;
		}
		return false;
	}

	internal override void ApplyStyles(InputPanelStyles theme)
	{
		// IsClickPending records that this overload ran last; the StyleSet overload clears it, and
		// OnHotChanged uses it to decide between a plain repaint and swapping images.
		if (!IsClickPending)
		{
			IsClickPending = true;
			_dropDownCell.SetFlags(StyleDirtyFlag, true);
		}

		ApplyComponentSize();

		InputStyle srcStyle = theme.InputStyle;
		InputStyleAdapter rtStyle = this.InputComponent.Style;

		// Element
		this.Style = rtStyle.ApplyElementStyle(this, theme[XCoreStyles.TopAlignedContents]);

		Style textStyle;
		if (this.IsHighlighted)
		{
			_boxPanel.Style = theme[XCoreStyles.BoxElement];

			textStyle = rtStyle.ApplyFontOverrides(theme[XElementStyles.ComboTextBox], true);
			// Left maps to Near, Right to Far, and Center or any other value to Center; the same
			// mapping is used in both layouts.
			switch (_textAlign)
			{
				case HorizontalAlignment.Left:
					textStyle.HorizontalAlignment = Alignment.Near;
					break;

				case HorizontalAlignment.Right:
					textStyle.HorizontalAlignment = Alignment.Far;
					break;

				default:
					textStyle.HorizontalAlignment = Alignment.Center;
					break;
			}
			_textBoxElement.Style = textStyle;

			this.MouseHandler.Style = theme[XCoreStyles.SpreadContents];
			this._dropDownCell.Style = theme[XElementStyles.ComboDropDown];
		}
		else
		{
			this.MouseHandler.Style = theme[XCoreStyles.SpreadContents];
			_boxPanel.Style = theme[XElementStyles.MenuDockPanel];
			_textRow.Style = theme[XElementStyles.MenuTextCell];

			textStyle = rtStyle.ApplyFontOverrides(theme[XCoreStyles.NormalText], true);
			textStyle.HotkeyPrefix = HotkeyPrefix.None;
			switch (_textAlign)
			{
				case HorizontalAlignment.Left:
					textStyle.HorizontalAlignment = Alignment.Near;
					break;

				case HorizontalAlignment.Right:
					textStyle.HorizontalAlignment = Alignment.Far;
					break;

				default:
					textStyle.HorizontalAlignment = Alignment.Center;
					break;
			}
			_textElement.Style = textStyle;

			this._dropDownCell.Style = theme[XElementStyles.MenuDropDownCell];
		}
		_arrowElement.Style = theme[XCoreStyles.DropDownArrow];
		// The arrow is sized from the scaled glyph size passed through the style's Inflate.
		_arrowElement.Size = _arrowElement.Style.Inflate(theme.ScaleSize(srcStyle.GlyphSet.GetSize(StyleGlyph.SmallArrowDown)));
	}

	/// <summary>
	/// The StyleSet theme path. Hover images for the text-box layout are swapped later by
	/// OnHotChanged on the style objects assigned here.
	/// </summary>
	internal override void ApplyStyles(StyleHost.StyleSet theme)
	{
		this.IsClickPending = false;
		ApplyComponentSize();

		InputStyleAdapter adapter = this.InputComponent.Style;
		this.Style = adapter.ApplyToAllStates(theme[CoreStyles.TopAlignedElement]);
		GetPaddedStyle();

		Style style;
		if (this.IsHighlighted)
		{
			_boxPanel.Style = theme[CoreStyles.OuterElement];

			// The clone keeps the alignment overrides below off the component's own adapter; this
			// switch has no default, so any other alignment keeps the clone's value.
			InputStyleAdapter textAdapter = adapter.CreateClone();
			textAdapter.VerticalAlignment = InputContentAlignment.Near;
			switch (_textAlign)
			{
				case HorizontalAlignment.Left:
					textAdapter.HorizontalAlignment = InputContentAlignment.Near;
					break;

				case HorizontalAlignment.Center:
					textAdapter.HorizontalAlignment = InputContentAlignment.Center;
					break;

				case HorizontalAlignment.Right:
					textAdapter.HorizontalAlignment = InputContentAlignment.Far;
					break;
			}
			style = textAdapter.ApplyToAllStates(theme[ComboBoxStyles.TextArea]);
			style.BackImage = theme.Theme.TextAreaNormalImage;
			style.Disabled.BackImage = theme.Theme.TextAreaDisabledImage;
			style.Hot.BackImage = theme.Theme.TextAreaActiveImage;
			_textBoxElement.Style = style;

			style = theme[ComboBoxStyles.DropDownEditable].Clone();
			style.BackImage = theme.Theme.ComboDropDownNormalImage;
			style.Hot.BackImage = theme.Theme.ComboDropDownHotImage;
			style.Pressed.BackImage = theme.Theme.ComboDropDownPressedImage;
			style.Disabled.BackImage = theme.Theme.ComboDropDownDisabledImage;
			this.MouseHandler.Style = style;
		}
		else
		{
			style = theme[ComboBoxStyles.DropDownNotEditable];
			this.MouseHandler.Style = style;

			_boxPanel.Style = theme[ComboBoxStyles.DockPanel];
			_textRow.Style = theme[ComboBoxStyles.TextCell];

			Alignment alignment;
			switch (_textAlign)
			{
				case HorizontalAlignment.Left:
					alignment = Alignment.Near;
					break;

				case HorizontalAlignment.Right:
					alignment = Alignment.Far;
					break;

				default:
					alignment = Alignment.Center;
					break;
			}

			_textElement.Style = adapter.GetTextStyle(theme, this, false);
			_textElement.Style.HotkeyPrefix = HotkeyPrefix.None;
			_textElement.Style.HorizontalAlignment = alignment;
			// The disabled sub-style receives the same hotkey and alignment settings only when it
			// exists.
			if (_textElement.Style.Disabled != null)
			{
				_textElement.Style.Disabled.HotkeyPrefix = HotkeyPrefix.None;
				_textElement.Style.Disabled.HorizontalAlignment = alignment;
			}
		}

		// DropDownButton
		_dropDownCell.Style = theme[ComboBoxStyles.DropDownCell];
		_dropDownCell.Width = theme.ScaleValue(16);

		_arrowElement.Style = theme[ComboBoxStyles.DropDownArrow];
		_arrowElement.Size = theme.ScaleSize(_arrowElement.Style.BackImage.Size);
	}

	/// <summary>
	/// Paints focus only in button layout. Without the focused-border flag, a dotted rectangle is
	/// drawn inside _boxPanel minus the drop-down cell, shifted past the cell when IsPanelExpanded.
	/// Example: a 100x22 box with a 16-pixel cell gives 84x22, and inflating by -2 gives 80x18,
	/// inset by 2.
	/// </summary>
	internal override void PaintFocusOverlay(Graphics g, BrataRel panel)
	{
		if (this.IsHighlighted == false)
		{
			if (panel.InputStyle.FlagSet[StyleFlag.FocusedBorder])
			{
				DrawFocusBorder(g, panel, panel.GetBounds(this), 1);
			}
			else
			{
				Rectangle rc = panel.GetBounds(_boxPanel);
				rc.Width -= _dropDownCell.Width;
				if (this.IsPanelExpanded)
					rc.Offset(_dropDownCell.Width, 0);
				rc.Inflate(-2, -2);
				ControlPaint.DrawFocusRectangle(g, rc, Color.Black, Color.White);
			}
		}
	}

	#endregion

	#region Events

	protected override void OnStateChanged(Element.ElementFlags state)
	{
		base.OnStateChanged(state);
		// The null check skips the repaint for state changes that arrive before Initialize has
		// built the text box element.
		if (this._textBoxElement != null && Enabled ^ ((state & EnabledStateFlag) == EnabledStateFlag))
		{
			Invalidate();
		}
	}

	internal override void OnHotChanged()
	{
		// Under InputPanelStyles, UpdateStyle recomputes the hot look during painting, so a
		// repaint is enough.
		if (this.IsClickPending)
		{
			Invalidate();
			return;
		}

		// Under StyleSet themes in text-box layout, the back images of the button and text area
		// styles are swapped in place, hot while the box is hot or the text box has focus.
		if (this.IsHighlighted)
		{
			Style sOut = MouseHandler.Style;
			Style sIn = this._textBoxElement.Style;
			BrataRel panel = InputComponent.InputPanel;
			if (panel != null && sOut != null && sIn != null)
			{
				StyleHost.StyleSet theme = panel.PointerState;
				Style editText = theme[ComboBoxStyles.TextArea];

				// Update style for hovering
				if (_boxPanel.IsHot || this.IsScrollingIntoView)
				{
					sOut.BackImage = theme.Theme.ComboDropDownEditorHotImage;
					sIn.BackImage = theme.Theme.TextAreaActiveImage;
					sIn.BackBrush = editText.Hot.BackBrush;
				}
				else
				{
					sOut.BackImage = theme.Theme.ComboDropDownNormalImage;
					sIn.BackImage = theme.Theme.TextAreaNormalImage;
					sIn.BackBrush = editText.BackBrush;
				}
				Invalidate();
			}
		}
	}

	internal override void OnPopupOpening()
	{
		base.OnPopupOpening();
		// Loads the items before the list opens, without rematching the selection.
		EnsureItemsLoaded(false);
	}

	/// <summary>
	/// Stamps the input time, suspends autocomplete and rematches the selection from the text; the
	/// initial text selection is reapplied unless IsRequired or ReadOnly is set.
	/// </summary>
	internal override void SuspendTooltips()
	{
		base.SuspendTooltips();
		_lastInputTime = DateTime.UtcNow.Ticks;
		SuspendAutoComplete();
		ReleasePopup();
		if (!IsRequired && !ReadOnly)
		{
			_textBoxElement.ApplyInitialSelection();
		}
	}

	internal override void ResumeTooltips()
	{
		base.ResumeTooltips();
		ResumeAutoComplete();
	}

	internal override void OnElementActivated(Element element)
	{
		// Only entries of _items, which are visible and enabled, can be activated; activation
		// commits with validation.
		ComboOptionElement item = element as ComboOptionElement;
		if (item != null && _items.IndexOf(item) >= 0)
		{
			SelectItemAndCommit(item, false, true);
		}
	}

	/// <summary>
	/// Validating starts with Cancel set to the given value, and handlers may change it. A
	/// cancelled result clears Validated and raises no Validated event. A final pass commits
	/// through EndEdit(true), which raises ChangeCommitted, and resets the text selection before
	/// Validated is raised.
	/// </summary>
	private void RaiseValidation(bool final, bool cancel)
	{
		Validated = true;

		CancelEventArgs e = new CancelEventArgs(cancel);
		InputComponent.RaiseValidating(e);
		if (e.Cancel)
		{
			// Cancel validating.
			Validated = false;
			return;
		}

		if (final)
		{
			// Apply current value first.
			EndEdit(true);
			_textBoxElement.ApplyInitialSelection();
		}
		InputComponent.RaiseValidated(EventArgs.Empty);
	}

	private void ClearError()
	{
		// Only an error set by ValidateText (which sets IsDisplayDirty) clears the tooltip; the
		// flag itself stays set here.
		if (IsDisplayDirty)
		{
			CustomToolTipText = string.Empty;
		}
	}

	/// <summary>
	/// Applies only in text-box layout with bindable items. Empty text is valid; otherwise the text
	/// must equal some OptionText ignoring case. Example: a message "'{0}' is not valid" and the
	/// text "Bleu" give "'Bleu' is not valid"; a message without {0} is shown unchanged.
	/// </summary>
	private bool ValidateText()
	{
		ClearError();
		bool valid = true;
		if (IsHighlighted && OwnerComboBox.HasBindableItems)
		{
			string text = TextBox.Text;
			if (!string.IsNullOrEmpty(text))
			{
				valid = false;
				for (int i = 0; i < _items.Count; i++)
				{
					if (string.Compare(_items[i].OptionText, text, true) == 0)
					{
						valid = true;
						break;
					}
				}
			}

			if (!valid)
			{
				if (_invalidEntryMessage.IndexOf("{0}") >= 0)
				{
					CustomToolTipText = string.Format(CultureInfo.CurrentCulture, _invalidEntryMessage, text);
				}
				else
				{
					CustomToolTipText = _invalidEntryMessage;
				}
				IsDisplayDirty = true;
			}
		}
		return valid;
	}

	/// <summary>
	/// Always closes the list and clears the typed prefix. Only an active edit saves the bound
	/// value, makes the current text the new cancel baseline, and raises ChangeCommitted when
	/// notify is true.
	/// </summary>
	internal void EndEdit(bool notify)
	{
		IsDropDownOpen = false;
		if (IsEditing)
		{
			IsEditing = false;
			if (OwnerComboBox.HasBindableItems)
			{
				OwnerComboBox.SaveSelectedValue();
			}
			_savedText = TextBox.Text;
			if (notify)
			{
				InputComponent.RaiseChangeCommitted();
			}
		}
		ResetTypedPrefix();
	}

	/// <summary>
	/// Acts as a cancel for an active edit: the saved bound value, or the saved text with a
	/// TextChanged event, is restored. Setting IsExpanded stops a later ApplySelectedItemText from
	/// overwriting the restored text. An error tooltip still showing triggers a non-final
	/// revalidation.
	/// </summary>
	internal override void OnPopupClosed()
	{
		ClearError();
		if (IsEditing)
		{
			if (OwnerComboBox.HasBindableItems)
			{
				OwnerComboBox.RestoreSelectedValue();
			}
			else
			{
				if (TextBox.Text != _savedText)
				{
					SetTextSilently(_savedText);
					InputComponent.RaiseTextChanged();
				}
				ReleasePopup();
			}
			IsEditing = false;
			IsExpanded = true;
			InputComponent.RaiseChangeCanceled();
			_textBoxElement.ApplyInitialSelection();
			if (IsTooltipShown)
			{
				RaiseValidation(false, false);
			}
		}
		ResetTypedPrefix();
	}

	public override void OnValidating(CancelEventArgs ce)
	{
		this.Validated = true;

		// Runs only while editing or while an error tooltip is shown. A cancelled result shows the
		// tooltip again and leaves Validated false; otherwise the edit is committed with
		// ChangeCommitted.
		if (this.IsEditing || this.IsTooltipShown)
		{
			if (this.IsHighlighted && !ValidateText())
			{
				ce.Cancel = true;
			}
			this.IsTooltipShown = false;

			base.OnValidating(ce);

			if (ce.Cancel)
			{
				this.IsTooltipShown = true;
				this.Validated = false;
				return;
			}

			if (this.IsEditing)
			{
				EndEdit(true);
			}
		}
	}

	/// <summary>
	/// Claiming Return and Escape while the list is open or an edit is active keeps them away from
	/// the form's dialog key processing so HandleNavigationKey receives them. Up and Down are
	/// claimed in editable button layout.
	/// </summary>
	public override bool IsInputKey(Keys keyData)
	{
		if (IsDropDownOpen || IsEditing)
		{
			if (keyData == Keys.Return || keyData == Keys.Escape)
			{
				return true;
			}
		}
		if (!ReadOnly && !IsHighlighted)
		{
			if (keyData == Keys.Up || keyData == Keys.Down)
			{
				return true;
			}
		}
		return base.IsInputKey(keyData);
	}

	/// <summary>
	/// Focus coming back from the popup (FocusMarked) or while the popup is suppressed skips the
	/// bookkeeping. Otherwise the cancel baseline is captured, the items are loaded with a rematch,
	/// and GotFocus is raised unless the host panel has a lost-focus pending. Focus is then passed
	/// to the inner TextBox when it is visible.
	/// </summary>
	public override void OnGotFocus(EventArgs e)
	{
		if (!IsHighlighted)
			MouseHandler.IsHot = true;

		base.OnGotFocus(e);
		if (!IsPopupSuppressed)
		{
			if (Popup == null || !Popup.FocusMarked)
			{
				ResetTypedPrefix();
				if (OwnerComboBox.HasBindableItems)
				{
					OwnerComboBox.SaveSelectedValue();
				}
				_savedText = TextBox.Text;
				EnsureItemsLoaded(true);
				BrataRel panel = HostControl as BrataRel;
				if (panel == null || !panel.IsLostFocusPending)
				{
					InputComponent.RaiseGotFocus();
				}
			}
		}

		if (_textBoxElement.Visible)
		{
			// Set focus to text box to activate caret.
			_textBoxElement.TextBox.Focus();
		}
	}

	public override void OnLostFocus(EventArgs e)
	{
		if (!IsHighlighted)
			MouseHandler.IsHot = false;

		if (Popup == null || !Popup.FocusMarked)
		{
			InputComponent.RaiseLostFocus();
		}
		RaiseLostFocus(e);
	}

	public override void OnKeyDown(KeyEventArgs e)
	{
		// In text-box layout the TextBox's own key handlers do this work, so returning here avoids
		// raising and handling the same key twice.
		if (this.IsHighlighted)
			return;

		// Promote keystrokes to the parent
		InputComponent.RaiseKeyDown(e);

		// React to key press.
		if (!e.Handled)
		{
			HandleNavigationKey(e);
		}
	}

	public override void OnKeyUp(KeyEventArgs e)
	{
		if (this.IsHighlighted)
			return;

		// Promote keystrokes to the parent
		InputComponent.RaiseKeyUp(e);
	}

	public override void OnKeyPress(KeyPressEventArgs e)
	{
		if (this.IsHighlighted)
			return;

		// Promote keystrokes to the parent
		InputComponent.RaiseKeyPress(e);

		// React to key press.
		if (!e.Handled)
		{
			HandleKeyPressInput(e);
		}
	}

	/// <summary>
	/// Reads the wheel delta: negative selects the next item, positive the previous one, and zero
	/// returns false.
	/// </summary>
	internal override bool TryHandleMouseDown(MouseEventArgs e)
	{
		if (e.Delta < 0)
		{
			return SelectNextItem();
		}
		return e.Delta > 0 && SelectPreviousItem();
	}

	internal override Control GetPopupOwnerControl()
	{
		if (this.IsHighlighted)
			return TextBox;
		else
			return null;
	}

	#endregion

	#region Inner logic

	internal DropDownPanel ListPanel
	{
		get { return (DropDownPanel) this.Content; }
	}

	private InputPopup DropDownPopup
	{
		get { return (InputPopup) this.Popup; }
	}

	private InputComboBox OwnerComboBox
	{
		get { return (InputComboBox) this.InputComponent; }
	}

	/// <summary>
	/// Gets or sets timestamp of last keyboard usage.
	/// </summary>
	internal long LastInputTime
	{
		get { return _lastInputTime; }
		set { _lastInputTime = value; }
	}

	/// <summary>
	/// The wanted state is suggest enabled (IsIconVisible), not suspended (IsCompactMode) and the
	/// TextBox parented. IsBorderVisible records the applied state, so the TextBox properties
	/// change only on a transition. The source is assigned before the mode is switched on and
	/// removed after the mode is switched off.
	/// </summary>
	private void UpdateAutoComplete()
	{
		TextBox textBox = _textBoxElement.TextBox;
		bool searchEnabled = IsIconVisible && !IsCompactMode && textBox.Parent != null;
		if (searchEnabled != IsBorderVisible)
		{
			if (searchEnabled)
			{
				// Enable incremental search.
				IsBorderVisible = true;
				textBox.AutoCompleteCustomSource = _autoCompleteSource;
				textBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
				textBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			}
			else
			{
				// Disable incremental search.
				IsBorderVisible = false;
				textBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
				textBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
				textBox.AutoCompleteCustomSource = null;
			}
		}
	}

	/// <summary>
	/// Paired with ResumeAutoComplete through SuspendTooltips and ResumeTooltips.
	/// </summary>
	private void SuspendAutoComplete()
	{
		if (!this.IsCompactMode)
		{
			this.IsCompactMode = true;
			UpdateAutoComplete();
		}
	}

	private void ResumeAutoComplete()
	{
		if (this.IsCompactMode)
		{
			this.IsCompactMode = false;
			UpdateAutoComplete();
		}
	}

	private void EnableAutoComplete()
	{
		// Turns autocomplete on only in Suggest mode; DisableAutoComplete turns it off for any
		// mode.
		if (!this.IsIconVisible && _autoCompleteMode == InputAutoCompleteMode.Suggest)
		{
			this.IsIconVisible = true;
			UpdateAutoComplete();
		}
	}

	private void DisableAutoComplete()
	{
		if (this.IsIconVisible)
		{
			this.IsIconVisible = false;
			UpdateAutoComplete();
		}
	}

	/// <summary>
	/// IsSkipped makes OnTextBoxTextChanged ignore this change, so no TextChanged event, rematch or
	/// editing flag follows. Callers raise TextChanged themselves when needed. The text element
	/// gets the same text for button layout.
	/// </summary>
	internal void SetTextSilently(string text)
	{
		ClearError();
		IsSkipped = true;
		TextBox.Text = text;
		_textElement.Text = text;
		IsSkipped = false;
	}

	/// <summary>
	/// Builds the list of selectable items if it is not built yet.
	/// </summary>
	internal void EnsureItemsLoaded(bool updateSelection)
	{
		// IsTextChanged marks the items as loaded (LoadItems sets it), and IsDefaultButton is held
		// during the load so a reentrant call returns at once. With no panel, during
		// initialization or in design mode nothing loads and the flag stays clear, so a later call
		// tries again.
		if (!IsDefaultButton && !this.IsTextChanged)
		{
			IsDefaultButton = true;
			BrataRel panel = this.InputComponent.InputPanel;
			if (panel != null && !panel.IsInitializing && !panel.IsDesignMode)
			{
				OwnerComboBox.RebuildItems();

				// RebuildItems may already have loaded the items, and the recheck avoids loading
				// them twice.
				if (!IsTextChanged)
				{
					LoadItems();
				}

				if (updateSelection)
				{
					ReleasePopup();
				}
				panel.Invalidate();
			}
			IsDefaultButton = false;
			ResetTypedPrefix();
		}
	}

	/// <summary>
	/// _firstElement and _lastElement cover every visible element, headers and disabled entries
	/// included, while _items and the autocomplete source keep only visible, enabled options.
	/// Autocomplete is off while its source is rebuilt.
	/// </summary>
	internal void LoadItems()
	{
		_firstElement = null;
		_lastElement = null;
		_items.Clear();
		DisableAutoComplete();
		_autoCompleteSource.Clear();

		foreach (XInputElement element in ListPanel.GetElements())
		{
			if (element.Visible)
			{
				if (_firstElement == null)
				{
					_firstElement = element;
				}
				_lastElement = element;

				if (element.Enabled)
				{
					ComboOptionElement item = element as ComboOptionElement;
					if (item != null)
					{
						_items.Add(item);
						_autoCompleteSource.Add(item.OptionText);
					}
				}
			}
		}

		EnableAutoComplete();
		IsTextChanged = true;
	}

	internal void SelectItem(ComboOptionElement item, bool endEdit)
	{
		SelectItemAndCommit(item, endEdit, false);
	}

	/// <summary>
	/// IncrementalSearch sets IsDraggable so its prefix survives this call. Clearing IsExpanded
	/// makes ApplySelectedItemText write the item's text, or clear it for null. With commit,
	/// RaiseValidation performs the end of the edit; with endEdit alone, ApplySelectedItemText ends
	/// it with ChangeCommitted.
	/// </summary>
	internal void SelectItemAndCommit(ComboOptionElement item, bool endEdit, bool commit)
	{
		EnsureItemsLoaded(false);

		if (!this.IsDraggable)
		{
			ResetTypedPrefix();
		}

		if (_selectedItem != item)
		{
			InputComboBox comboBox = OwnerComboBox;

			// While the list is open, the highlight follows the new selection and is scrolled into
			// view.
			if (IsDropDownOpen && _highlightedItem != item)
			{
				if (_highlightedItem != null)
				{
					_highlightedItem.SetHot(false);
				}
				HighlightItem(item, true);
				comboBox.NotifyHighlightedIndexChanged();
			}

			_selectedItem = item;
			IsExpanded = false;
			ApplySelectedItemText(endEdit && !commit, true);
			comboBox.NotifySelectedIndexChanged();
			comboBox.SyncSelectedValue();
			comboBox.SyncListPosition();

			if (commit)
			{
				RaiseValidation(true, false);
				return;
			}
		}
		else
		{
			// Reselecting the current item only rewrites text that has drifted from the item's
			// text, and validates only while an edit is active.
			string text = item != null ? item.OptionText : string.Empty;
			if (TextBox.Text != text)
			{
				IsExpanded = false;
				ApplySelectedItemText(endEdit && !commit, true);
			}

			if (commit && IsEditing)
			{
				RaiseValidation(true, false);
			}
		}
	}

	/// <summary>
	/// Updates the selected and highlighted items from the current text.
	/// </summary>
	internal void ReleasePopup()
	{
		ComboOptionElement oldSelection = _selectedItem;
		ComboOptionElement oldHighlight = _highlightedItem;
		if (oldHighlight != null)
		{
			oldHighlight.SetHot(false);
			_highlightedItem = null;
		}

		string itemString = TextBox.Text;
		InputComboBox comboBox = OwnerComboBox;
		if (comboBox.HasBindableItems)
		{
			if (string.IsNullOrEmpty(itemString))
			{
				_selectedItem = null;
			}
			else
			{
				bool found = false;
				foreach (ComboOptionElement item in _items)
				{
					if (item.OptionText == itemString)
					{
						found = true;
						HighlightItem(item, true);
						_selectedItem = item;
						break;
					}
				}

				if (!found && _selectedItem != null)
				{
					HighlightItem(_selectedItem, true);
				}
			}
		}
		else
		{
			_selectedItem = null;
			if (!string.IsNullOrEmpty(itemString))
			{
				foreach (ComboOptionElement item in _items)
				{
					if (item.OptionText == itemString)
					{
						HighlightItem(item, true);
						_selectedItem = item;
						break;
					}
				}

				if (_selectedItem == null)
				{
					int matchLength = itemString.Length;

					foreach (ComboOptionElement item in _items)
					{
						if (item.OptionText.Length == matchLength && string.Compare(item.OptionText, 0, itemString, 0, matchLength, true) == 0)
						{
							HighlightItem(item, true);
							_selectedItem = item;
							break;
						}
					}

					if (_selectedItem == null)
					{
						foreach (ComboOptionElement item in _items)
						{
							if (string.Compare(item.OptionText, 0, itemString, 0, matchLength, true) == 0)
							{
								HighlightItem(item, true);
								_selectedItem = item;
								break;
							}
						}
					}
				}
			}
		}

		if (oldHighlight != _highlightedItem)
		{
			comboBox.NotifyHighlightedIndexChanged();
		}

		if (oldSelection != _selectedItem)
		{
			comboBox.NotifySelectedIndexChanged();
			comboBox.SyncSelectedValue();
			comboBox.SyncListPosition();
		}
	}

	/// <summary>
	/// A null item just clears the highlight. Scrolling happens only while the list is open. Only
	/// the nearest visible preceding element is checked: when it is a group header, its bounds join
	/// the item's so the header scrolls into view too.
	/// </summary>
	internal void HighlightItem(ComboOptionElement item, bool scrollIntoView)
	{
		if (_highlightedItem != null)
		{
			_highlightedItem.SetHot(false);
		}
		_highlightedItem = item;

		if (item != null)
		{
			if (IsDropDownOpen && scrollIntoView)
			{
				ScrollablePanel panel = ListPanel.ScrollablePanel;
				Rectangle bounds = item.GetBounds(panel);
				ElementList elements = ListPanel.GetElements();
				int index = elements.IndexOf(item);
				while (index > 0)
				{
					index--;
					Element previous = elements[index];
					if (previous.Visible)
					{
						if (!(previous is GroupHeaderElement))
						{
							break;
						}
						bounds = Rectangle.Union(bounds, previous.GetBounds(panel));
						break;
					}
				}
				panel.ScrollIntoView(bounds);
			}
			item.SetHot(true);
		}
	}

	/// <summary>
	/// IsExpanded marks that the selected item's text was already applied, so the text is written
	/// at most once until another path clears the flag. With no selection, the text is cleared only
	/// when clearIfNone is true. endEdit ends the edit whether or not the text changed.
	/// </summary>
	private void ApplySelectedItemText(bool endEdit, bool clearIfNone)
	{
		if (!IsExpanded)
		{
			IsExpanded = true;
			if (_selectedItem != null)
			{
				string text = _selectedItem.OptionText;
				if (TextBox.Text != text)
				{
					SetTextSilently(text);
					IsEditing = true;
					InputComponent.RaiseTextChanged();
				}
			}
			else if (clearIfNone && TextBox.Text != string.Empty)
			{
				SetTextSilently(string.Empty);
				IsEditing = true;
				InputComponent.RaiseTextChanged();
			}
		}

		if (endEdit)
		{
			EndEdit(true);
		}
	}

	internal void ResetTypedPrefix()
	{
		_typedPrefix = string.Empty;
	}

	/// <summary>
	/// Matches ignoring case. With fromSelected, the search starts at the selected item itself, so
	/// the current item is kept while it still matches. Null or empty prefixes return null without
	/// loading.
	/// </summary>
	private ComboOptionElement FindItemByPrefix(string prefix, bool fromSelected)
	{
		if (!string.IsNullOrEmpty(prefix))
		{
			EnsureItemsLoaded(true);
			int start = 0;
			if (fromSelected && _selectedItem != null)
			{
				start = Math.Max(0, _items.IndexOf(_selectedItem));
			}

			for (int i = start; i < _items.Count; i++)
			{
				ComboOptionElement item = _items[i];
				if (string.Compare(item.OptionText, 0, prefix, 0, prefix.Length, true) == 0)
				{
					return item;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Selecting the match writes its full text silently, and the untyped tail is then selected so
	/// further typing replaces it. Example: typing "gr" finds "Green", and Select(2, 3) leaves
	/// "een" selected.
	/// </summary>
	private bool TryAppendCompletion()
	{
		string text = TextBox.Text;
		ComboOptionElement item = FindItemByPrefix(text, true);
		if (item == null)
		{
			item = FindItemByPrefix(text, false);
		}

		if (item != null)
		{
			int length = text.Length;
			SelectItem(item, false);
			TextBox.Select(length, TextBox.Text.Length - length);
			return true;
		}
		return false;
	}

	/// <summary>
	/// The prefix is stored only when it matches, so a keystroke without a match leaves the prefix
	/// and selection unchanged.
	/// </summary>
	private void IncrementalSearch(string text)
	{
		ComboOptionElement item = FindItemByPrefix(text, false);
		if (item != null)
		{
			_typedPrefix = text;
			IsDraggable = true;
			SelectItem(item, false);
			IsDraggable = false;
			if (_autoCompleteMode == InputAutoCompleteMode.Suggest)
			{
				IsDropDownOpen = true;
			}
			_lastInputTime = DateTime.UtcNow.Ticks;
		}
	}

	/// <summary>
	/// Gets the height of one page of the popup list.
	/// </summary>
	internal int ResetOpenState()
	{
		XView view = Popup.ContentView;
		if (_firstElement != null && _lastElement != null)
		{
			int startPosY = view.GetBounds(_firstElement).Top;
			int endPosY;
			ElementList elements = ListPanel.GetElements();
			if (_pageSize > 0 && _pageSize < elements.Count)
			{
				endPosY = view.GetBounds(elements[_pageSize - 1]).Bottom;
			}
			else
			{
				endPosY = view.GetBounds(_lastElement).Bottom;
			}

			return endPosY - startPosY;
		}

		return 0;
	}

	/// <summary>
	/// Gets the height of the whole popup list.
	/// </summary>
	internal int ToggleDropDown()
	{
		XView view = Popup.ContentView;
		if (_firstElement != null && _lastElement != null)
		{
			int startPosY = view.GetBounds(_firstElement).Top;
			return view.GetBounds(_lastElement).Bottom - startPosY;
		}

		return 0;
	}

	/// <summary>
	/// Moves by offset within _items. An element not in _items counts as index -1, so an offset of
	/// 1 reaches the first item. Out of range, the same element is only made hot again. It returns
	/// the resulting element.
	/// </summary>
	internal ComboOptionElement MoveItemBy(ComboOptionElement itemElement, int offset)
	{
		bool selected = false;
		if (_items.Count > 0)
		{
			int index = _items.IndexOf(itemElement) + offset;
			if (index >= 0 && index < _items.Count)
			{
				itemElement = _items[index];
				HighlightedItem = itemElement;
				selected = true;
			}
		}
		if (!selected)
		{
			itemElement.SetHot(true);
		}

		return itemElement;
	}

	internal void SelectFirstItem()
	{
		EnsureItemsLoaded(false);
		if (!ReadOnly && _items.Count > 0)
		{
			SelectItem(_items[0], false);
			_textBoxElement.ApplyInitialSelection();
			_lastInputTime = DateTime.UtcNow.Ticks;
		}
	}

	internal void SelectLastItem()
	{
		EnsureItemsLoaded(false);
		if (!ReadOnly && _items.Count > 0)
		{
			SelectItem(_items[_items.Count - 1], false);
			_textBoxElement.ApplyInitialSelection();
			_lastInputTime = DateTime.UtcNow.Ticks;
		}
	}

	/// <summary>
	/// Steps from the highlighted item while the list is open, otherwise from the selection. With
	/// no current item, or one not in _items, it goes to index 0, and at the last item it stays
	/// there. Example: with 5 items at index 4, it stays at 4. It returns true whenever an editable
	/// list has items.
	/// </summary>
	internal bool SelectNextItem()
	{
		bool result = false;
		EnsureItemsLoaded(true);
		if (!ReadOnly && _items.Count > 0)
		{
			// Get new index.
			int index = 0;
			ComboOptionElement selectedItem = this.IsDropDownOpen ? this._highlightedItem : this._selectedItem;
			if (selectedItem != null)
			{
				int count = _items.IndexOf(selectedItem) + 1;
				if (count < _items.Count)
				{
					index = count;
				}
				else if (count == _items.Count)
				{
					index = _items.Count - 1;
				}
			}

			// Change value.
			SelectItem(_items[index], false);
			_textBoxElement.ApplyInitialSelection();
			_lastInputTime = DateTime.UtcNow.Ticks;
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Stops at index 0; with no current item it also selects index 0.
	/// </summary>
	internal bool SelectPreviousItem()
	{
		bool result = false;
		EnsureItemsLoaded(true);
		if (!ReadOnly && _items.Count > 0)
		{
			// Get new index.
			int index = 0;
			ComboOptionElement selectedItem = this.IsDropDownOpen ? this._highlightedItem : this._selectedItem;
			if (selectedItem != null)
			{
				int count = _items.IndexOf(selectedItem) - 1;
				if (count >= 0)
				{
					index = count;
				}
			}

			// Change value.
			SelectItem(_items[index], false);
			_textBoxElement.ApplyInitialSelection();
			_lastInputTime = DateTime.UtcNow.Ticks;
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Clamps to the last item. Example: with 20 items, a page size of 8 and index 15, the target
	/// 23 becomes 19. With no current item it selects index 0.
	/// </summary>
	internal void PageDown()
	{
		EnsureItemsLoaded(true);
		if (!ReadOnly && _items.Count > 0)
		{
			// Get new index.
			int index = 0;
			ComboOptionElement selectedItem = this.IsDropDownOpen ? this._highlightedItem : this._selectedItem;
			if (selectedItem != null)
			{
				int count = _items.IndexOf(selectedItem) + _pageSize;
				if (count < _items.Count)
				{
					index = count;
				}
				else if (count >= _items.Count)
				{
					index = _items.Count - 1;
				}
			}

			// Change value.
			SelectItem(_items[index], false);
			_textBoxElement.ApplyInitialSelection();
			_lastInputTime = DateTime.UtcNow.Ticks;
		}
	}

	/// <summary>
	/// Clamps to index 0. Example: index 5 with a page size of 8 gives -3, so 0 is selected.
	/// </summary>
	internal void PageUp()
	{
		EnsureItemsLoaded(true);
		if (!ReadOnly && _items.Count > 0)
		{
			// Get new index.
			int index = 0;
			ComboOptionElement selectedItem = this.IsDropDownOpen ? this._highlightedItem : this._selectedItem;
			if (selectedItem != null)
			{
				int count = _items.IndexOf(selectedItem) - _pageSize;
				if (count >= 0)
				{
					index = count;
				}
			}

			// Change value.
			SelectItem(_items[index], false);
			_textBoxElement.ApplyInitialSelection();
			_lastInputTime = DateTime.UtcNow.Ticks;
		}
	}

	internal void HandleNavigationKey(KeyEventArgs e)
	{
		// Plain keys
		if (e.Modifiers == Keys.None)
		{
			switch (e.KeyCode)
			{
				case Keys.Return:
					// Applies the selected item's text without clearing unmatched text. With no
					// edit active it only closes the list; otherwise the inverse of ValidateText
					// becomes the initial Cancel of a final validation.
					ApplySelectedItemText(false, false);
					if (!IsEditing)
					{
						IsDropDownOpen = false;
						ResetTypedPrefix();
					}
					else
					{
						RaiseValidation(true, !ValidateText());
					}
					e.Handled = true;
					break;

				case Keys.Escape:
					IsDropDownOpen = false;
					OnPopupClosed();
					e.Handled = true;
					break;

				case Keys.F4:
					if (ReadOnly == false)
					{
						IsDropDownOpen = !IsDropDownOpen;
						e.Handled = true;
					}
					break;

				case Keys.Up:
					SelectPreviousItem();
					e.Handled = true;
					break;

				case Keys.Down:
					SelectNextItem();
					e.Handled = true;
					break;

				case Keys.Prior:
					PageUp();
					e.Handled = true;
					break;

				case Keys.Next:
					PageDown();
					e.Handled = true;
					break;

				case Keys.Home:
					// Home and End are left to the text box's caret movement in text-box layout.
					if (!this.IsHighlighted)
					{
						SelectFirstItem();
						e.Handled = true;
					}
					break;

				case Keys.End:
					if (!this.IsHighlighted)
					{
						SelectLastItem();
						e.Handled = true;
					}
					break;
			}
		}
		else
		{
			if (e.Modifiers == Keys.Alt)
			{
				if (this.IsDropDownOpen)
				{
					if (e.KeyCode == Keys.Up)
					{
						IsDropDownOpen = false;
						e.Handled = true;
					}
				}
				else
				{
					if (e.KeyCode == Keys.Down && ReadOnly == false)
					{
						// IsRequired is held only while the list opens.
						this.IsRequired = true;
						this.IsDropDownOpen = true;
						this.IsRequired = false;
						e.Handled = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Backspace in button layout trims the typed prefix and searches again, or selects the first
	/// item once the prefix is empty; otherwise it falls through to the text box. A space opens the
	/// list only when no prefix is being typed; after a prefix it extends the search.
	/// </summary>
	internal void HandleKeyPressInput(KeyPressEventArgs e)
	{
		if (e.KeyChar == '\b')
		{
			if ((ReadOnly == false) && (!this.IsHighlighted) && _typedPrefix.Length > 0)
			{
				// Remove last letter
				_typedPrefix = _typedPrefix.Substring(0, _typedPrefix.Length - 1);
				if (_typedPrefix.Length == 0)
				{
					SelectFirstItem();
				}
				else
				{
					// Do incremental search
					IncrementalSearch(_typedPrefix);
				}
				e.Handled = true;
			}
			return;
		}

		// This character is marked handled and ignored.
		if (e.KeyChar == '\u263B')
		{
			e.Handled = true;
			return;
		}

		if (ReadOnly == false)
		{
			if (e.KeyChar == ' ' && this.IsHighlighted == false && _typedPrefix.Length == 0)
			{
				if (!this.IsDropDownOpen)
				{
					IsDropDownOpen = true;
				}
				e.Handled = true;
				return;
			}

			if (e.KeyChar >= ' ')
			{
				if (this.IsHighlighted)
				{
					// Edit mode
					IsSkipped = true;
					// The selected completion tail is removed silently before the TextBox inserts
					// the character. In Append mode, IsDraggable makes the resulting TextChanged
					// run TryAppendCompletion. Example: "Gr" with "een" selected, then typing "e",
					// gives "Gre", which completes to "Green" with "en" selected.
					TextBox.SelectedText = string.Empty;
					IsSkipped = false;

					IsDraggable = _autoCompleteMode == InputAutoCompleteMode.Append;
					return;
				}

				// Incremental searching
				IncrementalSearch(_typedPrefix + e.KeyChar.ToString());
				e.Handled = true;
			}
		}
	}

	private void OnTextBoxClick(object sender, EventArgs e)
	{
		InputComponent.RaiseClick(true);
	}

	private void OnTextBoxDoubleClick(object sender, EventArgs e)
	{
		InputComponent.RaiseDoubleClick(true);
	}

	private void OnTextBoxParentChanged(object sender, EventArgs e)
	{
		this.UpdateAutoComplete();
	}

	/// <summary>
	/// A successful completion has already raised TextChanged inside SelectItem. Otherwise the
	/// change is reported, the selection is rematched, and IsExpanded is cleared so a later Return
	/// writes the matched item's text.
	/// </summary>
	private void OnTextBoxTextChanged(object sender, EventArgs e)
	{
		if (!this.IsSkipped)
		{
			bool processed = false;
			if (IsDraggable)
			{
				IsDraggable = false;
				processed = TryAppendCompletion();
			}

			if (!processed)
			{
				InputComponent.RaiseTextChanged();
				ReleasePopup();
				IsExpanded = false;
			}
			_textElement.Text = TextBox.Text;
			IsEditing = true;
		}
	}

	private void OnTextBoxGotFocus(object sender, EventArgs e)
	{
		// Focus requests, suppressed popups and focus returning from the popup skip the handling,
		// and TakeFocus may redirect focus elsewhere.
		if (IsFocusRequested || IsPopupSuppressed || (Popup != null && Popup.FocusMarked))
		{
			return;
		}

		if (TakeFocus())
		{
			return;
		}

		// IsScrollingIntoView marks the text box as focused, which the hot styling reads.
		IsScrollingIntoView = true;
		OnHotChanged();

		if (IsSettingFocus || IsDropDownOpen)
		{
			IsValidating = false;
			return;
		}

		// When the mouse button is down inside the box, the initial selection is deferred to the
		// left-button MouseUp through IsValidating.
		if (!InputUtil.IsMouseDownInControl(_textBoxElement.TextBox))
		{
			_textBoxElement.ApplyInitialSelection();
			return;
		}

		IsValidating = true;
	}

	private void OnTextBoxLostFocus(object sender, EventArgs e)
	{
		if (IsPopupSuppressed || (Popup != null && Popup.FocusMarked))
		{
			return;
		}

		bool deactivated = false;
		// With no active form the application has lost activation, so an open popup is hidden and
		// LostFocus is raised after the repaint.
		if (System.Windows.Forms.Form.ActiveForm == null)
		{
			if (IsDropDownOpen)
			{
				Popup.HideSelf();
			}
			deactivated = true;
		}

		this._textBoxElement.TextBox.Select(0, 0);

		// Repaint
		if (this.IsScrollingIntoView)
		{
			IsScrollingIntoView = false;
			OnHotChanged();

			// Restore state
			if (deactivated)
			{
				InputComponent.RaiseLostFocus();
			}
		}
	}

	private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
	{
		InputComponent.RaiseKeyDown(e);

		if (!e.Handled)
		{
			// A plain Delete with no selection before the end of the text selects the one
			// character at the caret.
			if (this.IsHighlighted && e.KeyData == Keys.Delete)
			{
				TextBox textBox = this.TextBox;
				if (textBox.SelectionLength == 0 &&
						textBox.SelectionStart < textBox.Text.Length)
				{
					textBox.Select(textBox.SelectionStart, 1);
				}
			}
			HandleNavigationKey(e);
		}
	}

	private void OnTextBoxKeyPress(object sender, KeyPressEventArgs e)
	{
		InputComponent.RaiseKeyPress(e);
		if (!e.Handled)
		{
			HandleKeyPressInput(e);

			int chr = e.KeyChar;
			// Return and Escape characters are marked handled after processing, so the TextBox
			// does not receive them.
			if (chr == '\r' || chr == '\x1b')
			{
				e.Handled = true;
			}
		}
	}

	private void OnTextBoxKeyUp(object sender, KeyEventArgs e)
	{
		InputComponent.RaiseKeyUp(e);
	}

	/// <summary>
	/// Scrolls the open list by 20 pixels per notch, multiplied by the page size while Ctrl is
	/// held. Example: Ctrl with a downward wheel and a page size of 8 moves the position by -160.
	/// </summary>
	internal void OnTextMouseWheel(object sender, MouseEventArgs e)
	{
		InputPopup popup = DropDownPopup;
		if (popup != null && popup.Visible && _items.Count > 0)
		{
			int delta = e.Delta < 0 ? -20 : 20;
			if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
			{
				delta *= _pageSize;
			}
			ScrollablePanel panel = ListPanel.ScrollablePanel;
			panel.ScrollPosition = new Point(0, panel.ScrollPosition.Y + delta);
		}
	}

	private void OnTextBoxMouseDown(object sender, MouseEventArgs e)
	{
		RaisePanelMouseDown(e, TextBox);
	}

	private void OnTextBoxMouseMove(object sender, MouseEventArgs e)
	{
		RaisePanelMouseMove(e, TextBox);
	}

	private void OnTextBoxMouseUp(object sender, MouseEventArgs e)
	{
		RaisePanelMouseUp(e, TextBox);
		// Applies the selection deferred by OnTextBoxGotFocus and then always clears the flag.
		if (e.Button == MouseButtons.Left && IsValidating)
		{
			_textBoxElement.ApplyInitialSelection();
		}
		IsValidating = false;
	}

	#endregion
}
