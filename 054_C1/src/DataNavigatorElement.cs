/*
 * Builds and runs a horizontal record-navigator strip inside an input panel, bound to the WinForms
 * CurrencyManager of the owning InputDataNavigator. Initialize creates a fixed tree of buttons,
 * separators, a position text box and a count label. It also records the same items, in visual
 * order, in the flat elements list, which separators and buttons scan to choose their width or
 * edge style. Button clicks are passed to Navigator.PerformButtonClick, while keyboard, wheel and
 * text-box commits call the MoveTo, record and position methods directly, and those methods report
 * exceptions through OnNavigatorError. Each ApplyStyles pass ends with GetPaddedStyle, which
 * recomputes enabled states from the manager's position, count and list rights, and with
 * TakeFocus, which refreshes the count label text.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using C1.Framework;
using C1.Win.BrataRel;

/// <summary>
/// Navigator element owned by an InputDataNavigator. It passes itself to every InputImageElement it
/// creates and exposes the shared image size, alignment and scaling through IImageOptions.
/// </summary>
internal class DataNavigatorElement : XInputElement, IImageOptions
{
	/// <summary>
	/// Implemented by the separators and both button kinds, so each ApplyStyles overload can
	/// restyle them all in one loop over elements. ApplyStyle serves the InputPanelStyles pass and
	/// ApplyLayout serves the StyleSet pass.
	/// </summary>
	private
		interface INavigatorItem
	{
		void ApplyStyle(InputPanelStyles styles);
		void ApplyLayout(StyleHost.StyleSet styleSet);
	}

	/// <summary>
	/// Spacer that takes width only when visible items lie on both sides of it and the nearest
	/// visible item before it is not another separator. This way hidden neighbours do not leave
	/// doubled or dangling gaps.
	/// </summary>
	internal class SeparatorElement : RowPanel, INavigatorItem
	{
		private DataNavigatorElement navigator;

		internal SeparatorElement(DataNavigatorElement navigator)
		{
			this.navigator = navigator;
		}

		void DataNavigatorElement.INavigatorItem.ApplyStyle(InputPanelStyles styles)
		{
			InputStyle inputStyle = styles.InputStyle;
			StyleHost.GetTheme(VisualStyle.System);

			ArrayList elements = this.navigator.Elements;
			// The index is taken in the navigator's flat elements list, not in the panel tree, so
			// nesting inside centerPanel does not affect the neighbour scan.
			int index = elements.IndexOf(this);
			int previous;

			// Walks outward past hidden items to the nearest visible neighbour on each side.
			// previous ends at -1, or next at Count, when no visible item exists on that side.
			for (previous = index - 1; previous >= 0 && !((Element)elements[previous]).Visible; previous--)
				;
			int next;
			for (next = index + 1; next < elements.Count && !((Element)elements[next]).Visible; next++)
				;
			int width = 0;
			// Only the left neighbour is tested for being a separator. Example: with the count
			// label hidden and separatorBeforeCount (index 4) visible, separatorAfterCount (index
			// 6) finds it as its previous visible item and gets width 0. separatorBeforeCount
			// still sees the position box before it and keeps its width, so one gap remains.
			if (previous >= 0 && next < elements.Count && !(elements[previous] is SeparatorElement))
				width = inputStyle.ConstSet[StyleConst.NavigatorSeparatorWidth];
			Size = styles.MakeSize(width, 4);

			Style = null;
		}

		/// <summary>
		/// Uses the same neighbour rule as ApplyStyle, but with a fixed width of 4 scaled through
		/// the style set instead of the theme's separator constant.
		/// </summary>
		void DataNavigatorElement.INavigatorItem.ApplyLayout(StyleHost.StyleSet styleSet)
		{
			ArrayList elements = this.navigator.Elements;
			int index = elements.IndexOf(this);
			int previous;

			for (previous = index - 1; previous >= 0 && !((Element)elements[previous]).Visible; previous--)
				;
			int next;
			for (next = index + 1; next < elements.Count && !((Element)elements[next]).Visible; next++)
				;
			int width = 0;
			if (previous >= 0 && next < elements.Count && !(elements[previous] is SeparatorElement))
				width = 4;
			Size = styleSet.ScaleSize(width, 4);

			Style = null;
		}
	}

	/// <summary>
	/// Plain button for one InputNavigatorButton value. Within this class, that value is used only
	/// to look up its tool tip on the navigator.
	/// </summary>
	internal class NavigatorButtonElement : ButtonElement, IToolTipElement, INavigatorItem
	{
		private DataNavigatorElement navigator;
		private InputNavigatorButton button;

		internal NavigatorButtonElement(DataNavigatorElement navigator, InputNavigatorButton button)
		{
			this.navigator = navigator;
			this.button = button;
		}

		string IToolTipElement.ToolTipText
		{
			// Reads through to the navigator on every request, so a later SetToolTip takes effect
			// without touching the button.
			get { return navigator.GetToolTip(button); }
		}

		void DataNavigatorElement.INavigatorItem.ApplyStyle(InputPanelStyles styles)
		{
			Style = styles[XElementStyles.NavigatorButton];
		}

		/// <summary>
		/// Picks an edge style from whether non-separator items are visible directly on each side,
		/// so adjacent buttons render as one group with a left end, centre pieces and a right end.
		/// Example, with the separators visible and edit hidden: addNew has separatorBeforeAddNew
		/// on its left and delete on its right, so it gets ButtonLeft. delete has addNew on its
		/// left and, after skipping edit, separatorBeforeApply on its right, so it gets
		/// ButtonRight.
		/// </summary>
		void DataNavigatorElement.INavigatorItem.ApplyLayout(StyleHost.StyleSet styleSet)
		{
			bool hasPrevious, hasNext;
			this.navigator.GetAdjacentVisibility(this.navigator.Elements.IndexOf(this), out hasPrevious, out hasNext);
			if (hasPrevious)
				if (hasNext)
					Style = styleSet[NavigatorStyles.ButtonCenter];
				else
					Style = styleSet[NavigatorStyles.ButtonRight];
			else if (hasNext)
				Style = styleSet[NavigatorStyles.ButtonLeft];
			else
				Style = styleSet[NavigatorStyles.Button];
		}

		/// <summary>
		/// Only sets IsHot. That flag feeds the NavigatorButton case in UpdateStyle, which picks
		/// the hot background brush.
		/// </summary>
		public override void OnMouseEnter(EventArgs e)
		{
			IsHot = true;
		}
	}

	/// <summary>
	/// Used for MovePrevious and MoveNext. The navigator's Delay and Interval setters write to both
	/// instances, so the two stay equal.
	/// </summary>
	internal class NavigatorRepeatButton : HotRepeatButton, IToolTipElement, INavigatorItem
	{
		private DataNavigatorElement navigator;
		private InputNavigatorButton button;

		internal NavigatorRepeatButton(DataNavigatorElement navigator, InputNavigatorButton button)
		{
			this.navigator = navigator;
			this.button = button;
		}

		string IToolTipElement.ToolTipText
		{
			get { return navigator.GetToolTip(button); }
		}

		void DataNavigatorElement.INavigatorItem.ApplyStyle(InputPanelStyles styles)
		{
			Style = styles[XElementStyles.NavigatorButton];
		}

		/// <summary>
		/// Applies the same grouping rule as NavigatorButtonElement.ApplyLayout, so repeat buttons
		/// and plain buttons blend into one visual group.
		/// </summary>
		void DataNavigatorElement.INavigatorItem.ApplyLayout(StyleHost.StyleSet styleSet)
		{
			bool hasPrevious, hasNext;
			this.navigator.GetAdjacentVisibility(this.navigator.Elements.IndexOf(this), out hasPrevious, out hasNext);
			if (hasPrevious)
				if (hasNext)
					Style = styleSet[NavigatorStyles.ButtonCenter];
				else
					Style = styleSet[NavigatorStyles.ButtonRight];
			else if (hasNext)
				Style = styleSet[NavigatorStyles.ButtonLeft];
			else
				Style = styleSet[NavigatorStyles.Button];
		}
	}

	// Element tree
	private C1.Framework.DockPanel dockPanel;
	/// <summary>
	/// Left-docked row that holds every button and separator plus centerPanel. fillPanel takes the
	/// rest of dockPanel.
	/// </summary>
	private C1.Framework.RowPanel buttonPanel;
	/// <summary>
	/// Nested row for the position box, the count label and their separators. The InputPanelStyles
	/// pass gives it middle-aligned contents.
	/// </summary>
	private C1.Framework.RowPanel centerPanel;
	private C1.Framework.RowPanel fillPanel;
	private NavigatorButtonElement moveFirstButton;
	private NavigatorRepeatButton movePreviousButton;
	private SeparatorElement separatorBeforePosition;
	private InputTextBoxElement positionBox;
	private SeparatorElement separatorBeforeCount;
	private C1.Framework.TextElement countLabel;
	private SeparatorElement separatorAfterCount;
	private NavigatorRepeatButton moveNextButton;
	private NavigatorButtonElement moveLastButton;
	private SeparatorElement separatorBeforeAddNew;
	private NavigatorButtonElement addNewButton;
	private NavigatorButtonElement deleteButton;
	private NavigatorButtonElement editButton;
	private SeparatorElement separatorBeforeApply;
	private NavigatorButtonElement applyButton;
	private NavigatorButtonElement cancelButton;
	private SeparatorElement separatorBeforeSave;
	private NavigatorButtonElement saveButton;
	private NavigatorButtonElement reloadButton;

	private InputImageElement moveFirstImage, movePreviousImage, moveNextImage, moveLastImage, addNewImage, deleteImage,
		editImage, applyImage, cancelImage, saveImage, reloadImage;

	/// <summary>
	/// Bit mask of the items to show. It starts at All. Edit, save and reload are not driven by
	/// this mask; they follow their own Show flags.
	/// </summary>
	private InputNavigatorItems visibleItems = InputNavigatorItems.All;
	/// <summary>
	/// Flat left-to-right list of the row's items in the order Initialize adds them. Separators and
	/// buttons find their neighbours by index here, so the list must keep the visual order.
	/// </summary>
	private ArrayList elements = new ArrayList();

	/// <summary>
	/// Each entry is addressed by (int)button. Lookups stay in range only while the
	/// InputNavigatorButton values run from 0 up to one less than their count.
	/// </summary>
	private string[] toolTips;

	private Size imageSize = InputUtil.NotSetSize;
	private InputImageAlignment imageAlignment = InputImageAlignment.MiddleCenter;
	private InputImageScaling imageScaling = InputImageScaling.Scale;
	/// <summary>
	/// Mapped to Near, Center or Far on the position box in both style passes.
	/// </summary>
	private HorizontalAlignment textAlignment;

	/// <summary>
	/// Composite format string. ValidatePosition passes the rejected text to it as argument {0}.
	/// </summary>
	private string validationFormat;
	/// <summary>
	/// These mirror the Visible state of the edit, save and reload buttons. Initialize hides those
	/// buttons, matching the false defaults here.
	/// </summary>
	private bool showEditButton;
	private bool showSaveButton;
	private bool showReloadButton;
	/// <summary>
	/// Unscaled width of the position box. Each style pass zooms or scales it before assigning it,
	/// so this field keeps the raw value.
	/// </summary>
	private int textBoxWidth = 50;

	internal DataNavigatorElement(InputDataNavigator navigator)
		: base(navigator)
	{
	}

	/// <summary>
	/// Builds the element tree once. The panel tree decides layout, while the elements list holds
	/// the same items flattened and decides neighbour-based styling. Adding an item therefore means
	/// updating both structures in matching order.
	/// </summary>
	protected override void Initialize()
	{
		base.Initialize();
		base.Orientation = Orientation.Horizontal;

		// The element stays unfocusable until GetPaddedStyle finds a current record and a visible
		// position box.
		base.Focusable = false;

		// Create element tree
		dockPanel = new C1.Framework.DockPanel();
		buttonPanel = new C1.Framework.RowPanel();
		centerPanel = new C1.Framework.RowPanel();
		fillPanel = new C1.Framework.RowPanel();
		moveFirstButton = new NavigatorButtonElement(this, InputNavigatorButton.MoveFirst);
		movePreviousButton = new NavigatorRepeatButton(this, InputNavigatorButton.MovePrevious);
		separatorBeforePosition = new SeparatorElement(this);
		this.positionBox = new InputTextBoxElement(this);
		separatorBeforeCount = new SeparatorElement(this);
		countLabel = new C1.Framework.TextElement();
		separatorAfterCount = new SeparatorElement(this);
		moveNextButton = new NavigatorRepeatButton(this, InputNavigatorButton.MoveNext);
		moveLastButton = new NavigatorButtonElement(this, InputNavigatorButton.MoveLast);
		separatorBeforeAddNew = new SeparatorElement(this);
		addNewButton = new NavigatorButtonElement(this, InputNavigatorButton.AddNew);
		deleteButton = new NavigatorButtonElement(this, InputNavigatorButton.Delete);
		editButton = new NavigatorButtonElement(this, InputNavigatorButton.Edit);
		separatorBeforeApply = new SeparatorElement(this);
		applyButton = new NavigatorButtonElement(this, InputNavigatorButton.Apply);
		cancelButton = new NavigatorButtonElement(this, InputNavigatorButton.Cancel);
		separatorBeforeSave = new SeparatorElement(this);
		saveButton = new NavigatorButtonElement(this, InputNavigatorButton.Save);
		reloadButton = new NavigatorButtonElement(this, InputNavigatorButton.Reload);

		// Hidden to match the false Show flags; the ShowEditButton, ShowSaveButton and
		// ShowReloadButton setters change them.
		editButton.Visible = false;
		saveButton.Visible = false;
		reloadButton.Visible = false;

		// Create child elements
		moveFirstImage = new InputImageElement(this, true);
		movePreviousImage = new InputImageElement(this, true);
		moveNextImage = new InputImageElement(this, true);
		moveLastImage = new InputImageElement(this, true);
		addNewImage = new InputImageElement(this, false);
		deleteImage = new InputImageElement(this, false);
		editImage = new InputImageElement(this, false);
		applyImage = new InputImageElement(this, false);
		cancelImage = new InputImageElement(this, false);
		saveImage = new InputImageElement(this, false);
		reloadImage = new InputImageElement(this, false);

		// Setup element tree
		moveFirstButton.Children.Add(moveFirstImage);
		movePreviousButton.Children.Add(movePreviousImage);
		moveNextButton.Children.Add(moveNextImage);
		moveLastButton.Children.Add(moveLastImage);

		addNewButton.Children.Add(addNewImage);
		deleteButton.Children.Add(deleteImage);
		editButton.Children.Add(editImage);
		applyButton.Children.Add(applyImage);
		cancelButton.Children.Add(cancelImage);
		saveButton.Children.Add(saveImage);

		reloadButton.Children.Add(reloadImage);

		buttonPanel.Children.Add(moveFirstButton);
		buttonPanel.Children.Add(movePreviousButton);

		centerPanel.Children.Add(separatorBeforePosition);
		centerPanel.Children.Add(this.positionBox);
		centerPanel.Children.Add(separatorBeforeCount);
		centerPanel.Children.Add(countLabel);
		centerPanel.Children.Add(separatorAfterCount);

		// centerPanel is added between the previous and next buttons, so the position box and
		// count label sit between the move buttons.
		buttonPanel.Children.Add(centerPanel);
		buttonPanel.Children.Add(moveNextButton);
		buttonPanel.Children.Add(moveLastButton);
		buttonPanel.Children.Add(separatorBeforeAddNew);

		buttonPanel.Children.Add(addNewButton);
		buttonPanel.Children.Add(deleteButton);
		buttonPanel.Children.Add(editButton);
		buttonPanel.Children.Add(separatorBeforeApply);
		buttonPanel.Children.Add(applyButton);
		buttonPanel.Children.Add(cancelButton);
		buttonPanel.Children.Add(separatorBeforeSave);
		buttonPanel.Children.Add(saveButton);

		buttonPanel.Children.Add(reloadButton);

		dockPanel.AddChild(buttonPanel, DockStyle.Left);

		dockPanel.AddChild(fillPanel, DockStyle.Fill);

		Children.Add(dockPanel);

		// Same order as the visual row, with centerPanel's children placed where centerPanel sits.
		// The panels themselves are left out, so neighbour scans see only items.
		elements.Add(moveFirstButton);
		elements.Add(movePreviousButton);
		elements.Add(separatorBeforePosition);
		elements.Add(this.positionBox);
		elements.Add(separatorBeforeCount);
		elements.Add(countLabel);
		elements.Add(separatorAfterCount);
		elements.Add(moveNextButton);
		elements.Add(moveLastButton);
		elements.Add(separatorBeforeAddNew);

		elements.Add(addNewButton);
		elements.Add(deleteButton);
		elements.Add(editButton);
		elements.Add(separatorBeforeApply);
		elements.Add(applyButton);
		elements.Add(cancelButton);
		elements.Add(separatorBeforeSave);
		elements.Add(saveButton);

		elements.Add(reloadButton);

		// Clicks go through the component's PerformButtonClick with the matching button value;
		// these handlers do not call the MoveTo or record methods themselves.
		moveFirstButton.Click += new EventHandler(OnMoveFirstClick);
		movePreviousButton.Click += new EventHandler(OnMovePreviousClick);
		moveNextButton.Click += new EventHandler(OnMoveNextClick);
		moveLastButton.Click += new EventHandler(OnMoveLastClick);

		addNewButton.Click += new EventHandler(OnAddNewClick);
		deleteButton.Click += new EventHandler(OnDeleteClick);
		editButton.Click += new EventHandler(OnEditClick);
		applyButton.Click += new EventHandler(OnApplyClick);
		cancelButton.Click += new EventHandler(OnCancelClick);
		saveButton.Click += new EventHandler(OnSaveClick);

		reloadButton.Click += new EventHandler(OnReloadClick);

		// Fills one empty string per enum value, and SetToolTip maps null to empty, so GetToolTip
		// never returns null.
		toolTips = new string[Enum.GetValues(typeof(InputNavigatorButton)).Length];
		for (int index = 0; index < toolTips.Length; index++)
			toolTips[index] = string.Empty;

		validationFormat = InputPanelDefaults.IncorrectPositionNumberMessage;

		// Single-line box with no tab stop. Return and Escape are consumed by the key handlers
		// wired below instead of being inserted as text.
		TextBox textBox = this.positionBox.TextBox;
		textBox.AcceptsTab = false;
		textBox.TabStop = false;
		textBox.AcceptsReturn = false;
		textBox.Multiline = false;
		// Text edits set IsEditing. Focus and mouse events keep the hot state and the selection in
		// step. Key events go to the component's handlers before local handling.
		textBox.TextChanged += new EventHandler(OnTextBoxTextChanged);
		textBox.GotFocus += new EventHandler(OnTextBoxGotFocus);
		textBox.LostFocus += new EventHandler(OnTextBoxLostFocus);
		textBox.KeyDown += new KeyEventHandler(OnTextBoxKeyDown);
		textBox.KeyUp += new KeyEventHandler(OnTextBoxKeyUp);
		textBox.KeyPress += new KeyPressEventHandler(OnTextBoxKeyPress);
		textBox.MouseDown += new MouseEventHandler(OnTextBoxMouseDown);
		textBox.MouseMove += new MouseEventHandler(OnTextBoxMouseMove);
		textBox.MouseUp += new MouseEventHandler(OnTextBoxMouseUp);

		// GetPaddedStyle copies IsLocked into Enabled, so setting it here leaves the element
		// enabled after its first style pass.
		base.IsLocked = true;
	}

	/// <summary>
	/// The IImageOptions members forward to the internal properties declared below.
	/// </summary>
	Size IImageOptions.ImageSize2
	{
		get { return ImageSize; }
	}

	InputImageAlignment IImageOptions.ImageAlignment2
	{
		get { return ImageAlignment; }
	}

	InputImageScaling IImageOptions.ImageScaling2
	{
		get { return ImageScaling; }
	}

	// Internal properties
	internal ArrayList Elements
	{
		get { return elements; }
	}

	/// <summary>
	/// Copies each flag onto its element's Visible and then calls ReapplyTheme. Separator widths
	/// and button edge styles are computed only in the ApplyStyles passes, so a visibility change
	/// alone does not update them. Example: clearing MoveFirstButton and MovePreviousButton leaves
	/// separatorBeforePosition with no visible item before it, and its next style pass gives it
	/// width 0.
	/// </summary>
	internal InputNavigatorItems VisibleItems
	{
		get { return visibleItems; }
		set
		{
			if (visibleItems != value)
			{
				visibleItems = value;
				moveFirstButton.Visible = HasItem(InputNavigatorItems.MoveFirstButton);
				movePreviousButton.Visible = HasItem(InputNavigatorItems.MovePreviousButton);
				positionBox.Visible = HasItem(InputNavigatorItems.PositionInputBox);
				countLabel.Visible = HasItem(InputNavigatorItems.CountLabel);
				moveNextButton.Visible = HasItem(InputNavigatorItems.MoveNextButton);
				moveLastButton.Visible = HasItem(InputNavigatorItems.MoveLastButton);
				addNewButton.Visible = HasItem(InputNavigatorItems.AddNewButton);
				deleteButton.Visible = HasItem(InputNavigatorItems.DeleteButton);
				applyButton.Visible = HasItem(InputNavigatorItems.ApplyButton);
				cancelButton.Visible = HasItem(InputNavigatorItems.CancelButton);

				ReapplyTheme();
			}
		}
	}

	/// <summary>
	/// Like the save and reload setters below, it toggles one button's visibility and restyles only
	/// when the value actually changes.
	/// </summary>
	internal bool ShowEditButton
	{
		get { return showEditButton; }
		set
		{
			if (showEditButton != value)
			{
				showEditButton = value;
				editButton.Visible = value;
				ReapplyTheme();
			}
		}
	}

	internal bool ShowSaveButton
	{
		get { return showSaveButton; }
		set
		{
			if (showSaveButton != value)
			{
				showSaveButton = value;
				saveButton.Visible = value;
				ReapplyTheme();
			}
		}
	}

	internal bool ShowReloadButton
	{
		get { return showReloadButton; }
		set
		{
			if (showReloadButton != value)
			{
				showReloadButton = value;
				reloadButton.Visible = value;
				ReapplyTheme();
			}
		}
	}

	/// <summary>
	/// Compares width and height separately and restyles only when one of them differs.
	/// </summary>
	internal Size ImageSize
	{
		get { return imageSize; }
		set
		{
			if (imageSize.Width != value.Width || imageSize.Height != value.Height)
			{
				imageSize = value;
				ReapplyTheme();
			}
		}
	}

	internal InputImageAlignment ImageAlignment
	{
		get { return imageAlignment; }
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
		get { return imageScaling; }
		set
		{
			if (imageScaling != value)
			{
				imageScaling = value;
				ReapplyTheme();
			}
		}
	}

	/// <summary>
	/// Zero and negative values are ignored, and the previous width stays in effect.
	/// </summary>
	internal int TextBoxWidth
	{
		get { return textBoxWidth; }
		set
		{
			if (textBoxWidth != value && value > 0)
			{
				textBoxWidth = value;
				ReapplyTheme();
			}
		}
	}

	/// <summary>
	/// The image setters pass straight through to the image elements and do not call ReapplyTheme.
	/// </summary>
	internal Image FirstImage
	{
		get { return moveFirstImage.Image; }
		set { moveFirstImage.Image = value; }
	}

	internal Image PreviousImage
	{
		get { return movePreviousImage.Image; }
		set { movePreviousImage.Image = value; }
	}

	internal Image NextImage
	{
		get { return moveNextImage.Image; }
		set { moveNextImage.Image = value; }
	}

	internal Image LastImage
	{
		get { return moveLastImage.Image; }
		set { moveLastImage.Image = value; }
	}

	internal Image AddNewImage
	{
		get { return addNewImage.Image; }
		set { addNewImage.Image = value; }
	}

	internal Image DeleteImage
	{
		get { return deleteImage.Image; }
		set { deleteImage.Image = value; }
	}

	internal Image EditImage
	{
		get { return editImage.Image; }
		set { editImage.Image = value; }
	}

	internal Image ApplyImage
	{
		get { return applyImage.Image; }
		set { applyImage.Image = value; }
	}

	internal Image CancelImage
	{
		get { return cancelImage.Image; }
		set { cancelImage.Image = value; }
	}

	internal Image SaveImage
	{
		get { return saveImage.Image; }
		set { saveImage.Image = value; }
	}

	internal Image ReloadImage
	{
		get { return reloadImage.Image; }
		set { reloadImage.Image = value; }
	}

	/// <summary>
	/// The getter reads moveNextButton only. The setter writes both repeat buttons so that reading
	/// one is enough.
	/// </summary>
	internal int Delay
	{
		get { return moveNextButton.Delay; }
		set
		{
			movePreviousButton.Delay = value;
			moveNextButton.Delay = value;
		}
	}

	internal int Interval
	{
		get { return moveNextButton.Interval; }
		set
		{
			movePreviousButton.Interval = value;
			moveNextButton.Interval = value;
		}
	}

	internal HorizontalAlignment TextAlignment
	{
		get { return textAlignment; }
		set
		{
			if (textAlignment != value)
			{
				textAlignment = value;
				ReapplyTheme();
			}
		}
	}

	/// <summary>
	/// Used as the format in ValidatePosition, with the typed text as argument {0}.
	/// </summary>
	internal string ValidationFormat
	{
		get { return validationFormat; }
		set { validationFormat = value; }
	}

	internal TextBox PositionTextBox
	{
		get { return positionBox.TextBox; }
	}

	/// <summary>
	/// Returns -1 while dockPanel sizes itself; a set value goes straight to dockPanel.
	/// </summary>
	internal override int ElementWidth
	{
		get { return !dockPanel.AutoWidth ? dockPanel.Width : -1; }
		set { dockPanel.Width = value; }
	}

	internal override int ElementHeight
	{
		get { return !dockPanel.AutoHeight ? dockPanel.Height : -1; }
		set { dockPanel.Height = value; }
	}

	/// <summary>
	/// The position box is the element reported for layout.
	/// </summary>
	internal override Element LayoutElement
	{
		get { return positionBox; }
	}

	/// <summary>
	/// Refreshes the state-dependent parts of three named styles and returns false for any other
	/// name. For NavigatorButton, pressed takes priority over hot; when neither is set, the
	/// background brush is left unchanged.
	/// </summary>
	protected override bool UpdateStyle(DynamicStyle style, Element element)
	{
		InputStyle inputStyle = ((InputPanelStyles)style.Owner).InputStyle;
		StyleColorSet colorSet = inputStyle.ColorSet;
		switch (style.Name)
		{
			case "NavigatorButton":
				ButtonElement button = (ButtonElement)element;
				if (button.IsPressed)
					style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.ButtonPressed);
				else if (button.IsHot)
					style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.ButtonHot);
				break;

			case "TextBoxElement":
				style.Border = new Thickness(1, 1, 1, 1);
				if (IsEnabled)
				{
					style.ForeColor = InputComponent.Style.ResolveForeColor(colorSet[StyleColor.BoxText]);
					// The hot border shows while the navigator is hot or while the text box has
					// focus; OnTextBoxGotFocus sets IsScrollingIntoView.
					style.BorderBrush = colorSet.GetBrush((IsScrollingIntoView || this.IsHot) ? StyleColor.BoxHotBorder : StyleColor.BoxBorder);
					style.BackBrushProvider = colorSet.GetBrushProvider(StyleColor.BoxBackground);
				}
				else
				{
					style.ForeColor = colorSet[StyleColor.BoxDisabledText];
					style.BorderBrush = colorSet.GetBrush(StyleColor.BoxDisabledBorder);
					style.BackBrushProvider = colorSet.GetBrushProvider(StyleColor.BoxDisabledBackground);
				}
				break;

			case "NormalText":
				if (!element.IsEnabled)
					style.ForeColor = colorSet[StyleColor.DisabledText];
				else
					style.ForeColor = InputComponent.Style.ResolveForeColor(colorSet[StyleColor.Text]);
				break;

			default: return false;
		}
		return true;
	}

	/// <summary>
	/// Style pass for InputPanelStyles. It assigns the panel styles, lets each INavigatorItem size
	/// or style itself, styles the images, then the text box and the label. It finishes with
	/// GetPaddedStyle and TakeFocus, so enabled states and the count text match the current data
	/// after every restyle.
	/// </summary>
	internal override void ApplyStyles(InputPanelStyles styles)
	{
		ApplyComponentSize();

		InputStyleAdapter adapter = InputComponent.Style;
		Style = adapter.ApplyElementStyle(this, styles[XCoreStyles.TopAlignedContents]);

		dockPanel.Style = styles[XCoreStyles.SpreadContents];
		buttonPanel.Style = styles[XCoreStyles.SpreadContents];
		centerPanel.Style = styles[XCoreStyles.MiddleAlignedContents];

		// Separator widths read their neighbours' Visible at this moment, so this loop reflects
		// whatever visibility was set before the pass.
		for (int index = 0; index < elements.Count; index++)
		{
			INavigatorItem item = elements[index] as INavigatorItem;
			if (item != null)
				item.ApplyStyle(styles);
		}

		moveFirstImage.ApplyCoreStyle(styles);
		movePreviousImage.ApplyCoreStyle(styles);
		moveNextImage.ApplyCoreStyle(styles);
		moveLastImage.ApplyCoreStyle(styles);
		addNewImage.ApplyCoreStyle(styles);
		deleteImage.ApplyCoreStyle(styles);
		editImage.ApplyCoreStyle(styles);
		applyImage.ApplyCoreStyle(styles);
		cancelImage.ApplyCoreStyle(styles);
		saveImage.ApplyCoreStyle(styles);
		reloadImage.ApplyCoreStyle(styles);

		// Left maps to Near, Center to Center and Right to Far on the position box style.
		Style textBoxStyle = adapter.ApplyFontOverrides(styles[XElementStyles.TextBoxElement], true);
		switch (textAlignment)
		{
			case HorizontalAlignment.Left:
				textBoxStyle.HorizontalAlignment = Alignment.Near;
				break;

			case HorizontalAlignment.Center:
				textBoxStyle.HorizontalAlignment = Alignment.Center;
				break;

			case HorizontalAlignment.Right:
				textBoxStyle.HorizontalAlignment = Alignment.Far;
				break;
		}
		positionBox.Style = textBoxStyle;

		// The stored width, default 50, goes through ApplyZoom on every pass, so repeated passes
		// do not compound the zoom.
		positionBox.Width = styles.ApplyZoom(textBoxWidth);

		countLabel.Style = adapter.ApplyFontOverrides(styles[XCoreStyles.NormalText], false);

		GetPaddedStyle();
		TakeFocus();
	}

	/// <summary>
	/// Style pass for StyleSet. It follows the same sequence, but items use ApplyLayout and images
	/// use ApplyOuterStyle. The text box is styled through the adapter returned by CreateClone,
	/// with vertical alignment Near and horizontal alignment from textAlignment.
	/// </summary>
	internal override void ApplyStyles(StyleHost.StyleSet styleSet)
	{
		ApplyComponentSize();

		InputStyleAdapter adapter = InputComponent.Style;
		Style = adapter.ApplyToAllStates(styleSet[NavigatorStyles.Navigator]);
		base.GetPaddedStyle();

		dockPanel.Style = styleSet[CoreStyles.OuterElement];
		buttonPanel.Style = styleSet[CoreStyles.OuterElement];
		centerPanel.Style = styleSet[NavigatorStyles.CenterPanel];

		for (int index = 0; index < elements.Count; index++)
		{
			INavigatorItem item = elements[index] as INavigatorItem;
			if (item != null)
				item.ApplyLayout(styleSet);
		}

		moveFirstImage.ApplyOuterStyle(styleSet);
		movePreviousImage.ApplyOuterStyle(styleSet);
		moveNextImage.ApplyOuterStyle(styleSet);
		moveLastImage.ApplyOuterStyle(styleSet);
		addNewImage.ApplyOuterStyle(styleSet);
		deleteImage.ApplyOuterStyle(styleSet);
		editImage.ApplyOuterStyle(styleSet);
		applyImage.ApplyOuterStyle(styleSet);
		cancelImage.ApplyOuterStyle(styleSet);
		saveImage.ApplyOuterStyle(styleSet);
		reloadImage.ApplyOuterStyle(styleSet);

		InputStyleAdapter textBoxAdapter = adapter.CreateClone();
		textBoxAdapter.VerticalAlignment = InputContentAlignment.Near;
		switch (textAlignment)
		{
			case HorizontalAlignment.Left:
				textBoxAdapter.HorizontalAlignment = InputContentAlignment.Near;
				break;

			case HorizontalAlignment.Center:
				textBoxAdapter.HorizontalAlignment = InputContentAlignment.Center;
				break;

			case HorizontalAlignment.Right:
				textBoxAdapter.HorizontalAlignment = InputContentAlignment.Far;
				break;
		}
		positionBox.Style = textBoxAdapter.ApplyToAllStates(styleSet[CoreStyles.TextBoxElement]);
		positionBox.Width = styleSet.ScaleValue(textBoxWidth);

		countLabel.Style = adapter.GetTextStyle(styleSet, this, true);

		GetPaddedStyle();
		TakeFocus();
	}

	protected override void OnStateChanged(ElementFlags flags)
	{
		base.OnStateChanged(flags);
		// Calls OnHotChanged whenever IsHot disagrees with the Focused flag in the new state. The
		// null check skips calls that arrive before Initialize creates positionBox.
		if (positionBox != null && IsHot != ((flags & ElementFlags.Focused) == ElementFlags.Focused))
			OnHotChanged();
	}

	/// <summary>
	/// When the panel draws its own focus border, only a repaint is needed. Otherwise the text box
	/// background image and brush are copied from the panel's TextBoxElement style, using the hot
	/// variant while the navigator is hot or focused.
	/// </summary>
	internal override void OnHotChanged()
	{
		if (IsPanelFocusBorderEnabled)
		{
			Invalidate();
			return;
		}

		Style style = positionBox.Style;
		BrataRel panel = InputComponent.InputPanel;
		if (panel != null && style != null)
		{
			Style panelStyle = panel.PointerState[CoreStyles.TextBoxElement];
			if (IsHot || this.IsScrollingIntoView)
			{
				style.BackImage = panelStyle.Hot.BackImage;
				style.BackBrush = panelStyle.Hot.BackBrush;
			}
			else
			{
				style.BackImage = panelStyle.BackImage;
				style.BackBrush = panelStyle.BackBrush;
			}
			Invalidate();
		}
	}

	/// <summary>
	/// Only a pending edit is checked. Text that fails ValidatePosition cancels validation and
	/// leaves the error tool tip that ValidatePosition set.
	/// </summary>
	public override void OnValidating(CancelEventArgs e)
	{
		if (IsEditing)
			if (!ValidatePosition())
				e.Cancel = true;
	}

	/// <summary>
	/// After validation succeeds, a pending edit is committed as the new position.
	/// </summary>
	public override void OnValidated(EventArgs e)
	{
		if (IsEditing)
			CommitPosition();
	}

	/// <summary>
	/// While editing, Return and Escape are reported as input keys so they reach OnTextBoxKeyDown
	/// rather than being treated as command keys.
	/// </summary>
	public override bool IsInputKey(Keys keyData)
	{
		if (IsEditing)
			if (keyData == Keys.Return || keyData == Keys.Escape)
				return true;
		return base.IsInputKey(keyData);
	}

	public override void OnGotFocus(EventArgs e)
	{
		base.OnGotFocus(e);
		// Focus on the element is handed to the inner TextBox, which is where typing and key
		// navigation happen.
		positionBox.TextBox.Focus();
	}

	public override void OnMouseEnter(EventArgs e)
	{
		IsHot = true;
	}

	/// <summary>
	/// Uses the wheel delta: a negative delta moves forward and a positive one moves back. Holding
	/// Ctrl alone (an exact ModifierKeys match) steps 10 records. Any nonzero delta is reported as
	/// handled, even when the matching button is disabled and nothing moves.
	/// </summary>
	internal override bool TryHandleMouseDown(MouseEventArgs e)
	{
		if (e.Delta < 0)
		{
			if (moveNextButton.Enabled)
				MoveToNext(Control.ModifierKeys == Keys.Control);
			return true;
		}
		else if (e.Delta > 0)
		{
			if (movePreviousButton.Enabled)
				MoveToPrevious(Control.ModifierKeys == Keys.Control);
			return true;
		}
		return false;
	}

	private InputDataNavigator Navigator
	{
		get { return (InputDataNavigator)InputComponent; }
	}

	private bool HasItem(InputNavigatorItems item)
	{
		// True only if every bit of item is set in visibleItems.
		return (visibleItems & item) == item;
	}

	/// <summary>
	/// Finds the nearest visible item on each side of index. Unlike the separator's own check, both
	/// sides here count as present only if the item exists and is not a separator.
	/// </summary>
	internal void GetAdjacentVisibility(int index, out bool hasPrevious, out bool hasNext)
	{
		int previous = index - 1;
		while (previous >= 0 && !((Element)elements[previous]).Visible)
			previous--;
		int next = index + 1;
		while (next < elements.Count && !((Element)elements[next]).Visible)
			next++;
		hasPrevious = previous >= 0 && !(elements[previous] is SeparatorElement);
		hasNext = next < elements.Count && !(elements[next] is SeparatorElement);
	}

	internal string GetToolTip(InputNavigatorButton button)
	{
		return toolTips[(int)button];
	}

	internal void SetToolTip(InputNavigatorButton button, string text)
	{
		// null is stored as an empty string, so tool-tip lookups stay non-null.
		toolTips[(int)button] = (text != null) ? text : string.Empty;
	}

	internal bool IsButtonEnabled(InputNavigatorButton button)
	{
		// Buttons not listed here, such as Save and Reload, fall through to the final return and
		// report true.
		switch (button)
		{
			case InputNavigatorButton.MoveFirst: return moveFirstButton.Enabled;
			case InputNavigatorButton.MovePrevious: return movePreviousButton.Enabled;
			case InputNavigatorButton.MoveNext: return moveNextButton.Enabled;
			case InputNavigatorButton.MoveLast: return moveLastButton.Enabled;
			case InputNavigatorButton.AddNew: return addNewButton.Enabled;
			case InputNavigatorButton.Delete: return deleteButton.Enabled;
			case InputNavigatorButton.Edit: return editButton.Enabled;
			case InputNavigatorButton.Apply: return applyButton.Enabled;
			case InputNavigatorButton.Cancel: return cancelButton.Enabled;
		}
		return true;
	}

	/// <summary>
	/// Recomputes the enabled state of every part from the bound CurrencyManager. Example: with
	/// Count 5 and Position 4, hasCurrent is true, isFirst is false and isLast is true, so first
	/// and previous are enabled while next and last are disabled. With Count 0, every move button
	/// and the position box are disabled.
	/// </summary>
	internal void GetPaddedStyle()
	{
		// Layout hit-test mode skips all data checks and only mirrors IsLocked.
		if (IsPanelLayoutHitTest)
		{
			Enabled = IsLocked;
			return;
		}

		CurrencyManager manager = Navigator.CurrencyManager;
		// With no manager the whole element is disabled, and the child flags keep their previous
		// values.
		if (manager == null)
		{
			//no currency manager
			Enabled = false;
			Invalidate();
			return;
		}

		// Position -1 means there is no current record, even when Count is positive.
		bool hasCurrent = manager.Count > 0 && manager.Position >= 0;
		bool isFirst = hasCurrent && manager.Position == 0;
		bool isLast = hasCurrent && manager.Position == manager.Count - 1;
		bool isReadOnly = InputComponent.IsReadOnly;

		Enabled = IsLocked;
		Focusable = hasCurrent && positionBox.Visible == true;
		positionBox.Enabled = IsLocked && hasCurrent;
		positionBox.Invalidate();
		moveFirstButton.Enabled = !isFirst & hasCurrent;
		movePreviousButton.Enabled = !isFirst & hasCurrent;
		moveNextButton.Enabled = !isLast & hasCurrent;
		moveLastButton.Enabled = !isLast & hasCurrent;
		// Add, delete and edit rights come from IBindingList. Any other list type disables all
		// five editing buttons.
		System.ComponentModel.IBindingList list = manager.List as System.ComponentModel.IBindingList;
		if (list != null)
		{
			addNewButton.Enabled = list.AllowNew && !isReadOnly;
			deleteButton.Enabled = hasCurrent && list.AllowRemove && !isReadOnly;
			// Edit, apply and cancel share this one condition.
			bool canEdit = hasCurrent && list.AllowEdit && !isReadOnly;
			editButton.Enabled = canEdit;
			applyButton.Enabled = canEdit;
			cancelButton.Enabled = canEdit;
		}
		else
		{
			addNewButton.Enabled = false;
			deleteButton.Enabled = false;
			editButton.Enabled = false;
			applyButton.Enabled = false;
			cancelButton.Enabled = false;
		}
		// Save and reload ignore the data and follow IsLocked only.
		saveButton.Enabled = IsLocked;
		reloadButton.Enabled = IsLocked;
	}

	/// <summary>
	/// Shows the 1-based position, for example Position 0 shows "1". Position -1 and a missing
	/// manager both show "0". IsEditing is cleared last, so a TextChanged raised by this update
	/// does not leave the box flagged as edited.
	/// </summary>
	internal void UpdatePositionText()
	{
		ClearValidationError();
		if (IsPanelLayoutHitTest)
			positionBox.Text = string.Empty;
		else
		{
			CurrencyManager manager = Navigator.CurrencyManager;
			if (manager == null)
				positionBox.Text = "0";
			else
			{
				int position = manager.Position + 1;
				positionBox.Text = position.ToString();
			}
		}
		IsEditing = false;
	}

	/// <summary>
	/// Formats the count label from Navigator.CountLabelFormat with the record count as {0}; with
	/// no manager the count is 0. In layout hit-test mode the raw format string is shown instead.
	/// </summary>
	internal void TakeFocus()
	{
		if (IsPanelLayoutHitTest)
			countLabel.Text = Navigator.CountLabelFormat;
		else
		{
			CurrencyManager manager = Navigator.CurrencyManager;

			countLabel.Text = string.Format(Navigator.CountLabelFormat, (manager != null) ? manager.Count : 0);
		}
	}

	/// <summary>
	/// Gives the component's error event a chance to handle the exception. If no handler sets
	/// Handled, the exception is thrown again from here.
	/// </summary>
	private void OnNavigatorError(InputNavigatorButton button, Exception exception)
	{
		InputNavigatorErrorEventArgs args = new InputNavigatorErrorEventArgs(button, exception);
		Navigator.RaiseError(args);
		if (!args.Handled)
			throw exception;
	}

	internal void MoveToFirst()
	{
		CurrencyManager manager = Navigator.CurrencyManager;
		// A missing or empty manager makes this a no-op, as in the other move methods.
		if (manager != null && manager.Count > 0)

			try
			{
				manager.Position = 0;
			}
			catch (Exception exception)
			{
				OnNavigatorError(InputNavigatorButton.MoveFirst, exception);
			}
	}

	internal void MoveToPrevious(bool largeStep)
	{
		CurrencyManager manager = Navigator.CurrencyManager;
		if (manager != null && manager.Count > 0)
		{
			// largeStep moves 10 records and the result is clamped at 0. Example: Position 3 with
			// a large step gives -7, which becomes 0.
			int position = manager.Position - ((largeStep) ? 10 : 1);
			if (position < 0)
				position = 0;

			try
			{
				manager.Position = position;
			}
			catch (Exception exception)
			{
				OnNavigatorError(InputNavigatorButton.MovePrevious, exception);
			}
		}
	}

	internal void MoveToNext(bool largeStep)
	{
		CurrencyManager manager = Navigator.CurrencyManager;
		if (manager != null && manager.Count > 0)
		{
			// The result is clamped to Count - 1. Example: Count 12, Position 5 and a large step
			// gives 15, which becomes 11.
			int position = manager.Position + ((largeStep) ? 10 : 1);
			if (position >= manager.Count)
				position = manager.Count - 1;

			try
			{
				manager.Position = position;
			}
			catch (Exception exception)
			{
				OnNavigatorError(InputNavigatorButton.MoveNext, exception);
			}
		}
	}

	internal void MoveToLast()
	{
		CurrencyManager manager = Navigator.CurrencyManager;
		if (manager != null && manager.Count > 0)
			try
			{
				manager.Position = manager.Count - 1;
			}
			catch (Exception exception)
			{
				OnNavigatorError(InputNavigatorButton.MoveLast, exception);
			}
	}

	internal void AddRecord()
	{
		CurrencyManager manager = Navigator.CurrencyManager;
		if (manager != null)
		{
			System.ComponentModel.IBindingList list = manager.List as System.ComponentModel.IBindingList;

			// Requires an IBindingList that allows new items. Unlike the move methods, this runs
			// even when Count is 0.
			if (list != null && list.AllowNew)
				try
				{
					manager.AddNew();
				}
				catch (Exception exception)
				{
					OnNavigatorError(InputNavigatorButton.AddNew, exception);
				}
		}
	}

	internal void DeleteRecord()
	{
		CurrencyManager manager = Navigator.CurrencyManager;
		if (manager != null && manager.Count > 0)
		{
			System.ComponentModel.IBindingList list = manager.List as System.ComponentModel.IBindingList;

			// The ConfirmDelete event runs before removal, and a handler that sets Cancel stops
			// it. The position range check skips the case where there is no current row (Position
			// -1).
			if (list != null && list.AllowRemove)
			{
				int position = manager.Position;
				if (position >= 0 && position < manager.Count)
				{
					System.ComponentModel.CancelEventArgs args = new System.ComponentModel.CancelEventArgs();
					Navigator.RaiseConfirmDelete(args);
					if (!args.Cancel)
						try
						{
							manager.RemoveAt(position);
						}
						catch (Exception exception)
						{
							OnNavigatorError(InputNavigatorButton.Delete, exception);
						}
				}
			}
		}
	}

	internal void ReleasePopup()
	{
		CurrencyManager manager = Navigator.CurrencyManager;
		if (manager != null && manager.Count > 0)
		{
			System.ComponentModel.IBindingList list = manager.List as System.ComponentModel.IBindingList;

			// For the current row, this method itself only raises the component's editing event,
			// and only when the list allows edits.
			if (list != null && list.AllowEdit)
			{
				int position = manager.Position;
				if (position >= 0 && position < manager.Count)
					try
					{
						Navigator.RaiseEditing(position);
					}
					catch (Exception exception)
					{
						OnNavigatorError(InputNavigatorButton.Edit, exception);
					}
			}
		}
	}

	internal void ApplyRecord()
	{
		CurrencyManager manager = Navigator.CurrencyManager;
		if (manager != null)
		{
			System.ComponentModel.IBindingList list = manager.List as System.ComponentModel.IBindingList;

			// Commits the pending edit through EndCurrentEdit when edits are allowed. This also
			// runs when Count is 0.
			if (list != null && list.AllowEdit)
				try
				{
					manager.EndCurrentEdit();
				}
				catch (Exception exception)
				{
					OnNavigatorError(InputNavigatorButton.Apply, exception);
				}
		}
	}

	internal void CancelRecord()
	{
		CurrencyManager manager = Navigator.CurrencyManager;
		if (manager != null)
		{
			System.ComponentModel.IBindingList list = manager.List as System.ComponentModel.IBindingList;

			// Discards the pending edit through CancelCurrentEdit when edits are allowed.
			if (list != null && list.AllowEdit)
				try
				{
					manager.CancelCurrentEdit();
				}
				catch (Exception exception)
				{
					OnNavigatorError(InputNavigatorButton.Cancel, exception);
				}
		}
	}

	internal void SaveRecords()
	{
		// Apply -> Save
		ApplyRecord();

		try
		{
			Navigator.RaiseSaveData();
		}
		catch (Exception exception)
		{
			OnNavigatorError(InputNavigatorButton.Save, exception);
		}

		if (positionBox.IsEnabled)
			TryFocus(false);
	}

	internal void ReloadRecords()
	{
		// Cancel -> Reload
		CancelRecord();

		try
		{
			Navigator.RaiseReloadData();
		}
		catch (Exception exception)
		{
			OnNavigatorError(InputNavigatorButton.Reload, exception);
		}

		if (positionBox.IsEnabled)
			TryFocus(false);
	}

	private void ClearValidationError()
	{
		// The tool tip is cleared only when ValidatePosition has set IsDisplayDirty.
		if (IsDisplayDirty)
			CustomToolTipText = string.Empty;
	}

	/// <summary>
	/// Accepts a whole number from 1 to Count. Example: with Count 8, "0", "9" and "abc" are each
	/// rejected and set the error tool tip from validationFormat. With no manager, or an empty one,
	/// any text passes.
	/// </summary>
	private bool ValidatePosition()
	{
		ClearValidationError();
		bool isValid = true;
		CurrencyManager manager = Navigator.CurrencyManager;
		if (manager != null && manager.Count > 0)
		{
			int position;
			if (!int.TryParse(positionBox.Text, out position) || position <= 0 || position > manager.Count)
			{
				CustomToolTipText = string.Format(CultureInfo.CurrentCulture, validationFormat, positionBox.Text);
				IsDisplayDirty = true;
				isValid = false;
			}
		}
		return isValid;
	}

	/// <summary>
	/// Converts the 1-based text to a 0-based index. Unparsable or out-of-range text is dropped
	/// without a message. A failure is reported as MovePrevious or MoveNext, depending on
	/// direction. Example: text "3" with Position 5 gives index 2; since 2 &lt; 5 the move goes
	/// back, so an error is reported as MovePrevious.
	/// </summary>
	private void CommitPosition()
	{
		CurrencyManager manager = Navigator.CurrencyManager;
		int position;
		if (manager != null && int.TryParse(positionBox.Text, out position))
		{
			position--;
			if (position >= 0 && position < manager.Count)
			{
				bool movesBack = position < manager.Position;
				try
				{
					Navigator.Position = position;
					InputComponent.RaiseChangeCommitted();
				}
				catch (Exception exception)
				{
					OnNavigatorError((movesBack) ? InputNavigatorButton.MovePrevious : InputNavigatorButton.MoveNext, exception);
				}
				PositionTextBox.SelectAll();
			}
		}
	}

	/// <summary>
	/// Restores the text from the manager, which also clears IsEditing, before raising the cancel
	/// event.
	/// </summary>
	private void CancelPositionEdit()
	{
		UpdatePositionText();
		InputComponent.RaiseChangeCanceled();
		PositionTextBox.SelectAll();
	}

	// Private methods
	private void OnMoveFirstClick(object sender, EventArgs e)
	{
		// Each click handler passes only its button value to the component, which decides what the
		// button does.
		Navigator.PerformButtonClick(InputNavigatorButton.MoveFirst);
	}

	private void OnMovePreviousClick(object sender, EventArgs e)
	{
		Navigator.PerformButtonClick(InputNavigatorButton.MovePrevious);
	}

	private void OnMoveNextClick(object sender, EventArgs e)
	{
		Navigator.PerformButtonClick(InputNavigatorButton.MoveNext);
	}

	private void OnMoveLastClick(object sender, EventArgs e)
	{
		Navigator.PerformButtonClick(InputNavigatorButton.MoveLast);
	}

	private void OnAddNewClick(object sender, EventArgs e)
	{
		Navigator.PerformButtonClick(InputNavigatorButton.AddNew);
	}

	private void OnDeleteClick(object sender, EventArgs e)
	{
		Navigator.PerformButtonClick(InputNavigatorButton.Delete);
	}

	private void OnEditClick(object sender, EventArgs e)
	{
		Navigator.PerformButtonClick(InputNavigatorButton.Edit);
	}

	private void OnApplyClick(object sender, EventArgs e)
	{
		Navigator.PerformButtonClick(InputNavigatorButton.Apply);
	}

	private void OnCancelClick(object sender, EventArgs e)
	{
		Navigator.PerformButtonClick(InputNavigatorButton.Cancel);
	}

	private void OnSaveClick(object sender, EventArgs e)
	{
		Navigator.PerformButtonClick(InputNavigatorButton.Save);
	}

	private void OnReloadClick(object sender, EventArgs e)
	{
		Navigator.PerformButtonClick(InputNavigatorButton.Reload);
	}

	private void OnTextBoxTextChanged(object sender, EventArgs e)
	{
		// Any text change marks the box as edited, including changes made by setting Text from
		// code.
		IsEditing = true;
		InputComponent.RaiseTextChanged();
	}

	private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
	{
		// The component's KeyDown handlers run first and can suppress everything by setting
		// Handled.
		InputComponent.RaiseKeyDown(e);

		if (!e.Handled)
		{
			// Return validates and commits, and Escape reverts; both are consumed even when
			// nothing is being edited. KeyData includes modifiers, so for example Shift+Up matches
			// no branch and falls through to the TextBox.
			if (e.KeyData == Keys.Return)
			{
				if (IsEditing && ValidatePosition())
					CommitPosition();
				e.Handled = true;
				return;
			}
			else if (e.KeyData == Keys.Escape)
			{
				if (IsEditing)
					CancelPositionEdit();
				e.Handled = true;
				return;
			}
			else if (e.KeyData == Keys.Up)
			{
				if (movePreviousButton.Enabled)
					MoveToPrevious(false);
			}
			else if (e.KeyData == Keys.Prior)
			{
				if (movePreviousButton.Enabled)
					MoveToPrevious(true);
			}
			else if (e.KeyData == Keys.Down)
			{
				if (moveNextButton.Enabled)
					MoveToNext(false);
			}
			else if (e.KeyData == Keys.Next)
			{
				if (moveNextButton.Enabled)
					MoveToNext(true);
			}
			else if (e.KeyData == Keys.Home)
			{
				if (moveFirstButton.Enabled)
					MoveToFirst();
			}
			else if (e.KeyData == Keys.End)
			{
				if (moveLastButton.Enabled)
					MoveToLast();
			}
			else
				return;

			positionBox.SelectAllText();
			e.Handled = true;
		}
	}

	private void OnTextBoxKeyPress(object sender, KeyPressEventArgs e)
	{
		InputComponent.RaiseKeyPress(e);

		if (!e.Handled)
		{
			char keyChar = e.KeyChar;
			// Character codes 13 and 27 are Return and Escape; KeyDown already acted on them, so
			// they are not passed on as typed characters.
			if (keyChar == 13 || keyChar == 27)
				e.Handled = true;
		}
	}

	private void OnTextBoxKeyUp(object sender, KeyEventArgs e)
	{
		InputComponent.RaiseKeyUp(e);
	}

	/// <summary>
	/// Returns early when a focus request is pending or base.TakeFocus() returns true. On the first
	/// focus it sets IsScrollingIntoView, which drives the hot border and background, and raises
	/// GotFocus. Focus from the keyboard selects all text, while focus by mouse sets IsValidating
	/// so that OnTextBoxMouseUp selects all after the click.
	/// </summary>
	private void OnTextBoxGotFocus(object sender, EventArgs e)
	{
		if (IsFocusRequested || base.TakeFocus())
			return;

		if (!IsScrollingIntoView)
		{
			IsScrollingIntoView = true;
			OnHotChanged();
			InputComponent.RaiseGotFocus();
		}

		if (!InputUtil.IsMouseDownInControl(positionBox.TextBox))
			positionBox.TextBox.SelectAll();
		else
			IsValidating = true;
	}

	/// <summary>
	/// Collapses the selection. The hot state is undone and LostFocus raised only if GotFocus set
	/// IsScrollingIntoView, so the focus events stay paired.
	/// </summary>
	private void OnTextBoxLostFocus(object sender, EventArgs e)
	{
		PositionTextBox.Select(0, 0);
		if (IsScrollingIntoView)
		{
			IsScrollingIntoView = false;
			OnHotChanged();
			InputComponent.RaiseLostFocus();
		}
	}

	private void OnTextBoxMouseDown(object sender, MouseEventArgs e)
	{
		// The text box's mouse events are forwarded to the panel with the TextBox as their source.
		RaisePanelMouseDown(e, PositionTextBox);
	}

	private void OnTextBoxMouseMove(object sender, MouseEventArgs e)
	{
		RaisePanelMouseMove(e, PositionTextBox);
	}

	private void OnTextBoxMouseUp(object sender, MouseEventArgs e)
	{
		RaisePanelMouseUp(e, PositionTextBox);
		// Completes the select-all deferred by OnTextBoxGotFocus for a left click. IsValidating is
		// reset after a release of any button.
		if (e.Button == MouseButtons.Left && IsValidating)
			positionBox.TextBox.SelectAll();
		IsValidating = false;
	}
}
