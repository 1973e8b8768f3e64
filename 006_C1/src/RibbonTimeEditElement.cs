/*
 * Implements a ribbon time-entry item: an optional image and label beside a text box with up and
 * down spin buttons, where the hour, minute, second and AM/PM parts are edited as separate fields.
 * FormatChanged turns the time format into a list of TimeSegment objects that all share one
 * TimeEditState. RefreshEditBox joins their text and selects the current segment. Typing, arrow
 * keys, spin buttons and clicks change or move the current segment and mark the state as having a
 * pending edit. CommitIfChanged copies the state into timeValue and isNull and notifies the
 * RibbonTimePicker on Enter or focus loss, while Escape reloads the state from the committed
 * value. ApplyStyle2 and UpdateStyle choose layout and colors by where the item is hosted.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;

using C1.Framework;
using C1.Win.Ribbon;

#pragma warning disable 1591	// not documented

///////////////////////////////////////////////////////////////////////////
// time input element

internal class RibbonTimeEditElement : XRibbonElement, IMnemonicElement, IKeyTipItem, IFocusableRibbonItem
{
	private LabelElement label;
	private TextBoxElement2 textBoxElement;
	private ComboPanelElement comboPanel;
	private ComboTextPanel2 textPanel;
	private DockPanel spinPanel;
	private RepeatButton spinUpButton;
	private RepeatButton spinDownButton;
	private RowPanel spinUpArrow;
	private RowPanel spinDownArrow;
	private XView tooltipView;
	private HorizontalAlignment textAlignment = HorizontalAlignment.Left;
	private int labelIndent;
	/// <summary>
	/// The committed value shown when the item is idle. timeState below holds the working copy that
	/// keystrokes and spins change until a commit copies it back here.
	/// </summary>
	private DateTime timeValue;
	/// <summary>
	/// The one state object handed to every segment in FormatChanged, so a change made through one
	/// segment is seen by the others on the next render.
	/// </summary>
	private TimeEditState timeState;
	/// <summary>
	/// The segment being edited, or null when no field is selected; segmentIndex holds its position
	/// in segments, or -1.
	/// </summary>
	private TimeSegment currentSegment;
	private bool isNull;
	private bool mouseDown;
	/// <summary>
	/// Set by a multi-click in TextBox_MouseDown so that TextBox_MouseUp selects the whole text
	/// again instead of reapplying a field selection.
	/// </summary>
	private bool doubleClicked;
	private RowPanel buttonHost;
	private List<TimeSegment> segments = new List<TimeSegment>();
	private int segmentIndex = -1;
	private String itemKey = String.Empty;
	private String timeFormat = String.Empty;
	/// <summary>
	/// The label width in logical units, kept so RescaleConstantsForDpi can recompute label.Width
	/// in device units; -1 until a width is set.
	/// </summary>
	private int labelWidth = -1;

	internal RibbonTimeEditElement(RibbonTimePicker item)
		: base(item)
	{
		// The edit state starts null and holds UiHelpers.MinSupportedDateTime, as set by the
		// TimeEditState constructor.
		timeState = new TimeEditState();
	}

	protected override void Initialize()
	{
		// Builds the tree image, label, then combo panel; the combo panel holds a text panel with
		// the text box and a spin panel whose two repeat buttons each contain an arrow row.
		base.Initialize();

		label = new LabelElement(null);
		textBoxElement = new TextBoxElement2(this);
		spinPanel = new SpinPanelElement(this);
		spinUpButton = new RepeatButton(this, "More");
		spinDownButton = new RepeatButton(this, "Less");
		spinUpArrow = new RowPanel();
		spinDownArrow = new RowPanel();
		spinPanel.AddChild(spinUpButton, DockStyle.Top);
		spinPanel.AddChild(spinDownButton, DockStyle.Bottom);
		spinUpButton.Children.Add(spinUpArrow);
		spinDownButton.Children.Add(spinDownArrow);
		textPanel = new ComboTextPanel2(this);
		textPanel.Children.Add(textBoxElement);
		textPanel.Children.Add(spinPanel);
		// Initial text box width; TextBoxWidth replaces it later.
		textBoxElement.EditWidth = 70;
		comboPanel = new ComboPanelElement(this);
		comboPanel.Children.Add(textPanel);

		this.Children.Add(ImageElement);
		this.Children.Add(label);
		this.Children.Add(comboPanel);

		// The label stays hidden until the Label setter receives non-empty text.
		label.Visible = false;

		TextBox tb = textBoxElement.TextBox;

		// Every edit path goes through these text box events, so the segment logic below only runs
		// once Initialize has hooked them.
		tb.TextChanged += new EventHandler(TextBox_TextChanged);
		tb.GotFocus += new EventHandler(TextBox_GotFocus);
		tb.LostFocus += new EventHandler(TextBox_LostFocus);
		tb.KeyDown += new KeyEventHandler(TextBox_KeyDown);
		tb.KeyUp += new KeyEventHandler(TextBox_KeyUp);
		tb.KeyPress += new KeyPressEventHandler(TextBox_KeyPress);
		tb.MouseDown += new MouseEventHandler(TextBox_MouseDown);
		tb.MouseUp += new MouseEventHandler(TextBox_MouseUp);
		tb.ParentChanged += new EventHandler(TextBox_ParentChanged);
		// Repeat timing for a held spin button; SpinDelay and SpinInterval change both buttons
		// together.
		spinUpButton.Delay = 500;
		spinUpButton.Interval = 150;
		spinUpButton.Click += new EventHandler(popupSpinButton_Spin_Click);
		spinDownButton.Delay = 500;
		spinDownButton.Interval = 150;
		spinDownButton.Click += new EventHandler(popupSpinButton_Less_Click);
	}

	public override bool CanBeAddedToQat
	{
		get { return true; }
	}

	bool IMnemonicElement.HandleMnemonic()
	{
		// A mnemonic only moves focus into the text box and reports that it was handled.
		textBoxElement.FocusTextBox();
		return true;
	}
	string IKeyTipItem.GetKeyTipText()
	{
		return this.GetAccessibleHelp();
	}
	Point IKeyTipItem.ComputeKeyTipLocation(Size cs, Rectangle rcSb)
	{
		return this.ComputeDropDownLocation(cs, rcSb);
	}
	IKeyTipContainer IKeyTipItem.GetKeyTipContainer()
	{
		// Choosing the key tip focuses the text box; returning null means there is no nested
		// key-tip container to show.
		textBoxElement.FocusTextBox();
		return null;
	}

	internal String ItemKey
	{
		get { return this.itemKey; }
		set { this.itemKey = value; }
	}
	internal override String GetTooltipCaption()
	{
		return this.itemKey;
	}
	internal override String GetFallbackText()
	{
		return Label;
	}

	bool IFocusableRibbonItem.Focused
	{
		get { return this.Focused; }
	}
	RibbonItem IFocusableRibbonItem.RibbonItem
	{
		get { return (RibbonItem)this.RibbonItem; }
	}

	// For internal use only...
	internal TextBox TextBox
	{
		get { return textBoxElement.TextBox; }
	}
	internal bool IsTextMode
	{
		get { return textBoxElement.ReadOnly; }
		set { textBoxElement.ReadOnly = value; }
	}
	internal String Text
	{
		get { return textBoxElement.TextBox.Text; }
	}
	internal override String ToolTip
	{
		get { return base.ToolTip; }
		set
		{
			// The tooltip is attached to the inner TextBox on the hosting XView. tooltipView
			// remembers which view holds it, so a change of host first clears it there, and it is
			// kept only when the text is non-empty.
			if (this.ToolTip != value)
			{
				base.ToolTip = value;

				XView view = this.HostControl as XView;

				if (view != this.tooltipView && this.tooltipView != null)
				{
					if (this.tooltipView.ShowToolTips)
					{
						this.tooltipView.EffectiveTooltip.SetToolTip(this.TextBox, null);
					}
					this.tooltipView = null;
				}

				if (view != null && view.ShowToolTips)
				{
					view.EffectiveTooltip.SetToolTip(this.TextBox, value);

					if (!String.IsNullOrEmpty(value))
					{
						this.tooltipView = view;
					}
					else
					{
						this.tooltipView = null;
					}
				}
			}
		}
	}
	internal String Label
	{
		get { return label.Text; }
		set
		{
			if (label.Text != value)
			{
				label.Text = value;
				// The label is shown only when it has text, and restyled because its presence
				// changes the layout.
				label.Visible = value.Length > 0;
				RefreshStyles();
			}
		}
	}
	internal int LabelWidth
	{
		// -1 means the label sizes itself.
		get { return !label.AutoWidth ? label.Width : -1; }
		set
		{
			if (LabelWidth != value)
			{
				this.labelWidth = value;
				// The stored value stays logical, and the label gets device units.
				label.Width = RibbonItem.LogicalToDeviceUnits(value);
				RefreshIfVisible();
			}
		}
	}
	internal int LabelIndent
	{
		get { return this.labelIndent; }
		set
		{
			if (this.labelIndent != value)
			{
				this.labelIndent = value;
				RefreshIfVisible();
			}
		}
	}
	internal HorizontalAlignment TextAlignment
	{
		get { return this.textAlignment; }
		set
		{
			if (this.textAlignment != value)
			{
				this.textAlignment = value;
				RefreshStyles();
			}
		}
	}
	internal int TextBoxWidth
	{
		get { return textBoxElement.EditWidth; }
		set
		{
			if (textBoxElement.EditWidth != value)
			{
				textBoxElement.EditWidth = value;
				RefreshIfVisible();
			}
		}
	}
	internal String TextBoxFormat
	{
		get { return textBoxElement.Mask; }
		set { textBoxElement.Mask = value; }
	}
	internal DateTime Value
	{
		get { return this.timeValue; }
		set
		{
			// CommitInternal(false) ends the current segment edit without writing its typed
			// digits, so any unfinished typing is discarded in favour of the new value.
			CommitInternal(false);
			this.isNull = false;
			this.timeValue = value;
			this.RefreshText();
		}
	}
	internal bool IsValueNull
	{
		get
		{
			// IsSizeRefreshing is set in TextBox_GotFocus and cleared in TextBox_LostFocus, so
			// while the text box has focus this reports the edit state's flag, including an
			// uncommitted Delete or cleared text.
			if (!this.IsSizeRefreshing)
			{
				return this.isNull;
			}
			return this.timeState.isNull;
		}
		set { CommitInternal(false); this.isNull = value; this.RefreshText(); }
	}
	internal void SetValue(DateTime dt, bool valueIsNull)
	{
		// Sets the value and its null flag with a single redraw, instead of the two the separate
		// setters would cause.
		CommitInternal(false);
		this.isNull = valueIsNull;
		this.timeValue = dt;
		this.RefreshText();
	}
	internal String TimeFormat
	{
		get { return timeFormat; }
		set
		{
			timeFormat = value;
			// During initialization the segments are not rebuilt; OnBeforeLayout is expected to
			// do it afterwards.
			if (!RibbonItem.Initializing)
			{
				// Rebuilds the segment list and redraws the text at once.
				FormatChanged();
			}
		}
	}
	internal int SpinDelay
	{
		get { return spinUpButton.Delay; }
		set
		{
			spinUpButton.Delay = value;
			spinDownButton.Delay = value;
		}
	}
	internal int SpinInterval
	{
		get { return spinUpButton.Interval; }
		set
		{
			spinUpButton.Interval = value;
			spinDownButton.Interval = value;
		}
	}
	internal DateTimeFormatInfo DateFormatInfo
	{
		get { return timeState.DateFormatInfo; }
	}

	///////////////////////////////////////////////////////////////////////////

	internal void SpinUp()
	{
		// +1 marks the up direction. A handler may set Handled to take over the spin. Otherwise
		// the field changes only when the text box can be given focus, so the spin acts on the
		// field under edit.
		SpinButtonClickEventArgs e = new SpinButtonClickEventArgs(1);
		TimePicker.OnSpinButtonClick(e);
		if (!e.Handled && TryFocusTextBox(this.TextBox))
		{
			IncrementField();
		}
	}

	internal void SpinDown()
	{
		// Same as SpinUp, with -1 and a decrement.
		SpinButtonClickEventArgs e = new SpinButtonClickEventArgs(-1);
		TimePicker.OnSpinButtonClick(e);
		if (!e.Handled && TryFocusTextBox(this.TextBox))
		{
			DecrementField();
		}
	}

	internal bool CommitPendingEdit()
	{
		bool result = false;

		// Writes the current segment's typed value into the shared state first, so the check below
		// sees it.
		CommitInternal(true);

		if (timeState.hasPendingEdit)
		{
			// Returns true whenever an edit was pending, even if it ended equal to the committed
			// value and no change was raised.
			CommitIfChanged();

			result = true;
		}

		return result;
	}

	///////////////////////////////////////////////////////////////////////////

	internal override Element SelfElement
	{
		get { return comboPanel; }
	}

	internal override void OnEnabledChanged(bool invalidate)
	{
		// The text box is null until Initialize has run, so nothing is invalidated before then.
		if (textBoxElement != null)
		{
			if (invalidate)
			{
				base.Invalidate();
			}
		}
	}

	internal override bool CanFitInSize(GroupSizing sizing, XStyleSet style)
	{
		// The item is full-size unless the sizing includes SmallToCG and the item has no
		// SupportedSizing. In the reduced form the label is hidden and its text, without
		// accelerators, becomes the tooltip. IsVerticalOverflow records that the tooltip came from
		// the label, so it is cleared again when the item is full-size.
		bool isFull = ((sizing & GroupSizing.SmallToCG) == 0 || this.SupportedSizing != 0);

		label.Visible = isFull && Label.Length > 0;

		if (isFull)
		{
			if (IsVerticalOverflow)
			{
				this.ToolTip = String.Empty;
				IsVerticalOverflow = false;
			}
		}
		else if(IsVerticalOverflow || this.ToolTip.Length == 0)
		{
			this.ToolTip = UiHelpers.RemoveAccelerators(Label);
			IsVerticalOverflow = true;
		}

		Style psBox = comboPanel.Style;
		// The label indent is applied as the combo panel's left margin only in full-size mode.
		Thickness tpLabel = isFull ? new Thickness(RibbonItem.LogicalToDeviceUnits(labelIndent), 0, 0, 0) : Thickness.Empty;

		if (psBox != null && psBox.Margins.Left != tpLabel.Left)
		{
			psBox.Margins = tpLabel;
			// The panel is marked dirty only when the margin really changes.
			comboPanel.SetDirty();
		}

		// Reports that it fits in every case; only the appearance changes.
		return true;
	}

	protected override bool UpdateStyle(DynamicStyle ds, Element element)
	{
		// The event args carry a default color that RaiseUpdatingItemStyle lets the application
		// replace before it is copied into the style.
		UpdatingItemStyleEventArgs e = new UpdatingItemStyleEventArgs(this.RibbonItem as RibbonItem)
		{
			IsEnabled = this.IsEnabled
		};
		RibbonStyle rsMain = ((XStyleSet)ds.Owner).RibbonStyle;
		StyleColorSet rcsMain = rsMain.ColorSet;

		// Each case fills the named dynamic style and returns true. Unknown names return false.
		switch (ds.Name)
		{
			case "ButtonImage":
			case "ButtonImageFlip":
			case "InnerButtonImage":
			case "InnerButtonImageFlip":

				ds.ForeColor = rcsMain[StyleColor.Text];

				return true;

			case "QatButtonImage":
			case "QatButtonImageFlip":

				if (this.IsInTopOrBelowQat)
				{
					ds.ForeColor = rcsMain[StyleColor.FormActiveTitleText];
				}
				else
				{
					ds.ForeColor = rcsMain[(this.IsInQatPopup) ? StyleColor.FormControlText : StyleColor.FormItemText];
				}

				return true;

			case "OuterButtonImage":
			case "OuterButtonImageFlip":

				ds.ForeColor = rcsMain[StyleColor.StatusBarText];

				return true;

			case "OuterText":
			case "OuterTextWithHotKey":
				{
					if (!this.IsEnabled)
					{
						e.ForeColor = rcsMain[StyleColor.StatusBarDisabledText];
					}
					else
					{
						e.ForeColor = rcsMain[StyleColor.StatusBarText];
					}
					RibbonItem.RibbonControl.RaiseUpdatingItemStyle(e);
					ds.ForeColor = e.ForeColor;

					return true;
				}

			case "NormalText":
				{
					if (!this.IsEnabled)
					{
						e.ForeColor = rcsMain[StyleColor.DisabledText];
					}
					else
					{
						e.ForeColor = rcsMain[StyleColor.Text];
					}
					RibbonItem.RibbonControl.RaiseUpdatingItemStyle(e);
					ds.ForeColor = e.ForeColor;

					return true;
				}

			case "ConfigText":
				{
					if (!this.IsEnabled)
					{
						e.ForeColor = rcsMain[StyleColor.ToolBarDisabledText];
					}
					else
					{
						e.ForeColor = rcsMain[StyleColor.ToolBarText];
					}
					RibbonItem.RibbonControl.RaiseUpdatingItemStyle(e);
					ds.ForeColor = e.ForeColor;

					return true;
				}

			case "QatText":
				{
					if (this.IsInTopOrBelowQat)
					{
						e.ForeColor = rcsMain[this.IsEnabled ? StyleColor.FormActiveTitleText : StyleColor.FormActiveTitleDisabledText];
					}
					else if (!this.IsEnabled)
					{
						e.ForeColor = rcsMain[StyleColor.FormItemDisabledText];
					}
					else
					{
						e.ForeColor = rcsMain[StyleColor.FormItemText];
					}
					RibbonItem.RibbonControl.RaiseUpdatingItemStyle(e);
					ds.ForeColor = e.ForeColor;

					return true;
				}

			case "UpDownOuterPanel":
				{
					// The box border is one device unit unless focused. It is focused while
					// IsSizeRefreshing is set; in gallery layout it only counts as focused while
					// hot. The border becomes two units when the theme's BoxBoldBorder flag is on.
					ds.Border = RibbonItem.LogicalToDeviceUnits(1);

					if (!this.IsEnabled)
					{
						ds.BorderBrush = rcsMain.GetBrush(StyleColor.BoxDisabledBorder);
						ds.BackBrushProvider = rcsMain.CreateProvider(StyleColor.BoxDisabledBackground);
					}
					else if (this.IsSizeRefreshing &&
							 (!this.IsInGalleryLayout || this.IsHot))
					{
						ds.Border = RibbonItem.LogicalToDeviceUnits(rsMain.FlagSet[StyleFlag.BoxBoldBorder] ? 2 : 1);
						ds.BorderBrush = rcsMain.GetBrush(StyleColor.BoxFocusedBorder);
						ds.BackBrushProvider = rcsMain.CreateProvider(StyleColor.BoxBackground);
					}
					else if (this.comboPanel.IsHot && !this.IsSizeRefreshing)
					{
						ds.BorderBrush = rcsMain.GetBrush(StyleColor.BoxHotBorder);
						ds.BackBrushProvider = rcsMain.CreateProvider(StyleColor.BoxBackground);
					}
					else
					{
						ds.BorderBrush = rcsMain.GetBrush(StyleColor.BoxBorder);
						ds.BackBrushProvider = rcsMain.CreateProvider(StyleColor.BoxBackground);
					}

					return true;
				}

			case "BoxText":
				{
					if (!this.IsEnabled)
					{
						e.ForeColorEditor = rcsMain[StyleColor.BoxDisabledText];
						ds.BackBrushProvider = rcsMain.CreateProvider(StyleColor.BoxDisabledBackground);
					}
					else
					{
						e.ForeColorEditor = rcsMain[StyleColor.BoxText];
						ds.BackBrushProvider = rcsMain.CreateProvider(StyleColor.BoxBackground);
					}
					RibbonItem.RibbonControl.RaiseUpdatingItemStyle(e);
					ds.ForeColor = e.ForeColorEditor;

					return true;
				}

			case "SpinPanel":

				// The spin panel is only painted while enabled and hot. With a bold focused border
				// it draws edges on its top, right and bottom, so the outline continues around the
				// spin area.
				if (this.spinPanel.IsEnabled && this.spinPanel.IsHot)
				{
					if (this.IsSizeRefreshing &&
						!this.IsInGalleryLayout &&
						rsMain.FlagSet[StyleFlag.BoxBoldBorder])
					{
						ds.Border = RibbonItem.LogicalToDeviceUnits(0, 1, 1, 1);
						ds.BorderTop = rcsMain.GetBrush(StyleColor.BoxFocusedBorder);
						ds.BorderRight = rcsMain.GetBrush(StyleColor.BoxFocusedBorder);
						ds.BorderBottom = rcsMain.GetBrush(StyleColor.BoxFocusedBorder);
					}

					ds.BackBrushProvider = rcsMain.CreateProvider(StyleColor.BoxHotBorder);
				}

				return true;

			case "SpinUpButton":

				// The button background goes disabled, pressed, hot, then normal, in that order of
				// priority.
				if (!this.spinUpButton.IsEnabled)
				{
					ds.BackBrushProvider = rcsMain.CreateProvider(StyleColor.BoxDisabledBackground);
				}
				else if (this.spinUpButton.IsPressed)
				{
					ds.BackBrushProvider = rsMain.BrushSet.CreateProvider(StyleBrush.Pressed);
				}
				else if (this.spinUpButton.IsHot)
				{
					ds.BackBrushProvider = rsMain.BrushSet.CreateProvider(StyleBrush.Hot);
				}
				else
				{
					ds.BackBrushProvider = rcsMain.CreateProvider(StyleColor.BoxBackground);
				}

				// With a bold focused border the up button adds top and right edges and the down
				// button right and bottom edges, completing the outline around the two buttons.
				if (this.IsSizeRefreshing &&
					!this.IsInGalleryLayout &&
					rsMain.FlagSet[StyleFlag.BoxBoldBorder])
				{
					ds.Border = RibbonItem.LogicalToDeviceUnits(0, 1, 1, 0);
					ds.BorderRight = rcsMain.GetBrush(StyleColor.BoxFocusedBorder);
					ds.BorderTop = rcsMain.GetBrush(StyleColor.BoxFocusedBorder);
				}

				return true;

			case "SpinDownButton":

				if (!this.spinDownButton.IsEnabled)
				{
					ds.BackBrushProvider = rcsMain.CreateProvider(StyleColor.BoxDisabledBackground);
				}
				else if (this.spinDownButton.IsPressed)
				{
					ds.BackBrushProvider = rsMain.BrushSet.CreateProvider(StyleBrush.Pressed);
				}
				else if (this.spinDownButton.IsHot)
				{
					ds.BackBrushProvider = rsMain.BrushSet.CreateProvider(StyleBrush.Hot);
				}
				else
				{
					ds.BackBrushProvider = rcsMain.CreateProvider(StyleColor.BoxBackground);
				}

				if (this.IsSizeRefreshing &&
					!this.IsInGalleryLayout &&
					rsMain.FlagSet[StyleFlag.BoxBoldBorder])
				{
					ds.Border = RibbonItem.LogicalToDeviceUnits(0, 0, 1, 1);
					ds.BorderRight = rcsMain.GetBrush(StyleColor.BoxFocusedBorder);
					ds.BorderBottom = rcsMain.GetBrush(StyleColor.BoxFocusedBorder);
				}

				return true;

			case "SpinUpArrow":

				// The arrow glyph is recolored with the same disabled, pressed, hot, normal
				// priority as the button background.
				ds.BackImage = rsMain.GlyphSet.GetColored(StyleGlyph.SmallArrowUp,
					rcsMain[!this.spinUpButton.IsEnabled ? StyleColor.DisabledText :
							this.spinUpButton.IsPressed ? StyleColor.PressedText :
							this.spinUpButton.IsHot ? StyleColor.HotText : StyleColor.Text], false);

				return true;

			case "SpinDownArrow":

				ds.BackImage = rsMain.GlyphSet.GetColored(StyleGlyph.SmallArrowDown,
					rcsMain[!this.spinDownButton.IsEnabled ? StyleColor.DisabledText :
							this.spinDownButton.IsPressed ? StyleColor.PressedText :
							this.spinDownButton.IsHot ? StyleColor.HotText : StyleColor.Text], false);

				return true;

			default:

				return false;
		}
	}

	internal override void ApplyStyle2(XStyleSet styleSet)
	{
		RibbonStyle ss = styleSet.RibbonStyle;

		// -1 lets the combo panel size itself.
		this.comboPanel.Height = -1;

		Style ps = styleSet[XComboEditStyles.BoxText];

		// The style is cloned before its alignment changes, so the shared style in the style set
		// stays untouched.
		if (this.TextAlignment == HorizontalAlignment.Center)
		{
			ps = ps.Clone();
			ps.HorizontalAlignment = Alignment.Center;
		}
		else if (this.TextAlignment == HorizontalAlignment.Right)
		{
			ps = ps.Clone();
			ps.HorizontalAlignment = Alignment.Far;
		}

		this.textBoxElement.Style = ps;
		this.spinUpArrow.Style = styleSet[XComboEditStyles.SpinUpArrow];
		this.spinUpArrow.Size = this.spinUpArrow.Style.Inflate(ss.GlyphSet.GetSize(StyleGlyph.SmallArrowUp));
		this.spinDownArrow.Style = styleSet[XComboEditStyles.SpinDownArrow];
		this.spinDownArrow.Size = this.spinDownArrow.Style.Inflate(ss.GlyphSet.GetSize(StyleGlyph.SmallArrowDown));

		// Default height in device units, replaced below by the height of the host the item sits
		// in.
		int iHeight = RibbonItem.LogicalToDeviceUnits(20);
		bool isInGroup = this.IsInGroup;

		// image button stuff

		this.AutoWidth = true;

		// A collapsed item takes no width and returns early, skipping the height and inner-panel
		// styles set below.
		if (this.IsCollapsedToPopup && !this.IsRefreshSuppressed)
		{
			if (this.IsInGalleryLayout)
			{
				UnhostFromButton();
			}

			this.Width = 0;
			return;
		}
		else
		{
			// Each host branch picks an image palette, a label style and an item height. Every
			// branch except the application panel first calls UnhostFromButton, which puts the
			// image back as a direct child.
			if (this.IsInTopOrBottomToolBar)
			{
				if (this.IsInGalleryLayout)
				{
					UnhostFromButton();
				}

				UpdateImages(ss, StyleImagePalette.FormItem);

				iHeight = RibbonItem.LogicalToDeviceUnits(ss.ConstSet[StyleConst.QatItemHeight]);

				this.label.Style = styleSet[XQatStyles.QatText];
				this.label.Height = this.label.Style.InflateHeight(styleSet.TextHeight);

				this.ImageElement.Style = styleSet[this.IsHotGroup ? XQatStyles.QatButtonForQatRoot : XQatStyles.QatButtonForInnerItem];

				this.OnLayoutInvalidated();
			}
			else if (this.IsInsideApplicationPanel)
			{
				if (!this.IsInGalleryLayout)
				{
					// Only the application panel hosts the image inside a menu-style button cell,
					// and IsInGalleryLayout tells whether that tree is already in place.
					HostIntoButton();
				}

				UpdateImages(ss, StyleImagePalette.RibbonItem);

				this.label.Style = styleSet[XCommonStyles.NormalText];

				int az = RibbonItem.LogicalToDeviceUnits(16);

				iHeight = RibbonItem.LogicalToDeviceUnits(ss.ConstSet[StyleConst.SmallItemHeight]);
				this.label.Height = this.label.Style.InflateHeight(styleSet.TextHeight);
				this.ButtonHost.Visible = true;
				this.ButtonHost.Style = styleSet[XMenuStyles.MenuImageCell];
				this.ButtonHost.Size = this.ButtonHost.Style.Inflate(az, az);
				this.ImageElement.Style = styleSet[this.IsHotGroup ? XCommonStyles.ButtonForMenuItem : XCommonStyles.ButtonForMenuInnerItem];

				this.OnLayoutInvalidated();
			}
			else if (isInGroup || IsInToolBarOrConfig)
			{
				if (!IsInConfigToolBar && this.IsCollapsedToPopup)
				{
					if (this.IsInGalleryLayout)
					{
						this.UnhostFromButton();
					}

					UpdateImages(ss, StyleImagePalette.RibbonItem);

					this.label.Style = styleSet[XCommonStyles.NormalText];

					iHeight = RibbonItem.LogicalToDeviceUnits(ss.ConstSet[StyleConst.MediumItemHeight]);

					if (this.IsCollapsedToPopup)
					{
						// The simplified edit padding is removed twice, once for the top and once
						// for the bottom.
						iHeight -= 2 * this.RibbonItem.LogicalToDeviceUnits(ss.ConstSet[StyleConst.SimplifiedEditPadding]);

					}
					this.label.Height = this.label.Style.InflateHeight(styleSet.TextHeight);
					this.ImageElement.Style = styleSet[this.IsHotGroup ? XCommonStyles.ButtonForMenuItem : XCommonStyles.ButtonForMenuInnerItem];

					this.ApplySimplifiedLayout();
				}
				else
				{
					if (this.IsInGalleryLayout)
					{
						this.UnhostFromButton();
					}

					if (IsInConfigToolBar)
					{
						UpdateImages(ss, StyleImagePalette.FormItem);
						this.label.Style = styleSet[XCommonStyles.ConfigText];
					}
					else
					{
						UpdateImages(ss, StyleImagePalette.RibbonItem);
						this.label.Style = styleSet[XCommonStyles.NormalText];
					}

					iHeight = RibbonItem.LogicalToDeviceUnits(ss.ConstSet[StyleConst.SmallItemHeight]);

					this.label.Height = this.label.Style.InflateHeight(styleSet.TextHeight);
					this.ImageElement.Style = styleSet[this.IsHotGroup ? XCommonStyles.ButtonForMenuItem : XCommonStyles.ButtonForMenuInnerItem];

					this.OnLayoutInvalidated();
				}
			}
			else if (this.IsFollowedByStatusBar)
			{
				if (this.IsInGalleryLayout)
				{
					this.UnhostFromButton();
				}

				UpdateImages(ss, StyleImagePalette.StatusBar);

				iHeight = RibbonItem.LogicalToDeviceUnits(ss.ConstSet[StyleConst.StatusBarHeight]);

				C1StatusBar sb = this.RibbonItem.RibbonControl as C1StatusBar;

				if(sb != null && sb.ShowHotKeys)
				{
					this.label.Style = styleSet[XCommonStyles.OuterTextWithHotKey];
				}
				else
				{
					this.label.Style = styleSet[XCommonStyles.OuterText];
				}

				this.label.Height = this.label.Style.InflateHeight(styleSet.TextHeight);
				this.ImageElement.Style = styleSet[this.IsHotGroup ? XCommonStyles.ButtonForStatusBar : XCommonStyles.ButtonForStatusBarInner];

				this.OnLayoutInvalidated();
			}
			else if (this.IsHostedInQAT)
			{
				if (IsInGalleryLayout)
				{
					this.UnhostFromButton();
				}

				UpdateImages(ss, StyleImagePalette.FormItem);

				iHeight = RibbonItem.LogicalToDeviceUnits(ss.ConstSet[StyleConst.QatItemHeight]);

				// On the QAT the image and label are hidden and the label text is offered as the
				// tooltip, the same as the reduced form in CanFitInSize.
				this.ImageElement.Visible = false;
				this.label.Visible = false;

				if (this.IsVerticalOverflow || this.ToolTip.Length == 0)
				{
					this.ToolTip = UiHelpers.RemoveAccelerators(Label);
					IsVerticalOverflow = true;
				}
			}
		}

		this.Height = iHeight;

		if (this.IsInsideApplicationPanel)
		{
			this.Style = styleSet[XComboEditStyles.MorePaneComboBox];
			// The application panel style adds its own padding and margins to the item height.
			this.Height += (this.Style.Padding.Height + this.Style.Margins.Height);
		}
		else
		{
			this.Style = styleSet[XComboEditStyles.ComboEdit];
		}

		ps = styleSet[XComboEditStyles.UpDownOuterPanel];

		// An item in a group gets its own copy because CanFitInSize below changes the panel margins.
		if (isInGroup)
		{
			// An item in a group gets its own copy because CanFitInSize below changes the panel
			// margins.
			ps = ps.Clone();
		}

		this.comboPanel.Style = ps;
		// Each nested panel's border and padding is taken from the remaining height, so the spin
		// buttons are sized to what is left inside the text panel.
		iHeight = this.comboPanel.Style.DeflateHeight(iHeight);

		this.textPanel.Style = styleSet[XComboEditStyles.UpDownTextPanel];
		iHeight = this.textPanel.Style.DeflateHeight(iHeight);

		this.spinPanel.Height = iHeight;
		this.spinPanel.Style = styleSet[XComboEditStyles.SpinPanel];
		iHeight = this.spinPanel.Style.DeflateHeight(iHeight) - RibbonItem.LogicalToDeviceUnits(1); // we add 1 pix spacing between the two buttons

		this.spinUpButton.Width = -1;
		// The up button gets the larger half. For example, 17 units gives the up button 9 and the
		// down button 8.
		this.spinUpButton.Height = iHeight - (iHeight >> 1);
		this.spinUpButton.Style = styleSet[XComboEditStyles.SpinUpButton];

		this.spinDownButton.Width = -1;
		this.spinDownButton.Height = iHeight >> 1;
		this.spinDownButton.Style = styleSet[XComboEditStyles.SpinDownButton];

		if (isInGroup)
		{
			// The combo panel's style was just replaced, so the group sizing is applied again to
			// restore the label-indent margin and the label visibility.
			CanFitInSize(this.GroupSizingMode, styleSet);
		}
	}

	public override Rectangle GetLabelRect(XView xv)
	{
		// A hidden label reports an empty rectangle.
		if (!this.label.Visible)
		{
			return Rectangle.Empty;
		}

		return xv.GetBounds(this.label);
	}

	public override Rectangle GetTextRect(XView xv)
	{
		return xv.GetBounds(this.textBoxElement);
	}

	internal override void OnDragDropEnded()
	{
		// After a drag ends, the text box is refocused with all of its text selected. Clearing
		// IsHorizontalOverflow keeps the next mouse-up from treating this as a focusing click.
		if (this.IsEnabled)
		{
			if (!this.TextBox.Focused)
			{
				this.TextBox.Focus();
			}

			IsHorizontalOverflow = false;

			this.TextBox.SelectAll();
		}
	}

	protected override void OnStateChanged(ElementFlags flags)
	{
		base.OnStateChanged(flags);

		// == binds tighter than ^, so this is IsHot XOR "Hot is among the changed flags".
		if (this.IsHot ^ (flags & ElementFlags.Hot) == ElementFlags.Hot)
		{
			UpdateHotState();
		}
	}

	public override bool IsInputKey(Keys k)
	{
		// In field mode the arrows, Delete, Home and End go to the text box's key handlers below
		// instead of being taken by the host.
		if (!IsTextMode && (k == Keys.Up || k == Keys.Down || k == Keys.Left || k == Keys.Right
			|| k == Keys.Delete || k == Keys.Home || k == Keys.End))
		{
			return true;
		}

		// Enter and Escape are taken only while the text box has focus and an edit is pending;
		// otherwise the base decides.
		if (this.IsSizeRefreshing && this.timeState.hasPendingEdit && (k == Keys.Enter || k == Keys.Escape))
		{
			return true;
		}

		return base.IsInputKey(k);
	}

	internal override void OnBeforeLayout()
	{
		// IsImageScaled stops the rebuild from raising the text-changed notice.
		bool saveEditUpdating = this.IsImageScaled;
			this.IsImageScaled = true;
		// Rebuilds the segments on every layout pass, which also covers a format set while the
		// item was initializing.
		this.FormatChanged();
		this.IsImageScaled = saveEditUpdating;
	}

	protected override void RescaleConstantsForDpi(int x, int y)
	{
		base.RescaleConstantsForDpi(x, y);
		// Only a fixed label width is rescaled; an auto width reports -1.
		if(LabelWidth > -1)
		{
			label.Width = this.RibbonItem.LogicalToDeviceUnits(this.labelWidth);
		}
	}

	private RowPanel ButtonHost
	{
		get { return this.buttonHost; }
		set { this.buttonHost = value; }
	}

	private void HostIntoButton()
	{
		// The image moves into a new row panel that goes first, followed by the label and combo
		// panel. IsInGalleryLayout then records that this tree is in place.
		this.ButtonHost = new RowPanel();

		this.Children.Clear();
		this.Children.Add(this.ButtonHost);
		this.Children.Add(this.label);
		this.Children.Add(this.comboPanel);
		this.ButtonHost.Children.Add(this.ImageElement);
		this.IsInGalleryLayout = true;
	}

	private void UnhostFromButton()
	{
		// Reverses HostIntoButton, putting the image back as a direct first child.
		this.ButtonHost?.Children.Clear();
		this.ButtonHost = null;
		this.Children.Clear();
		this.Children.Add(this.ImageElement);
		this.Children.Add(this.label);
		this.Children.Add(this.comboPanel);
		this.IsInGalleryLayout = false;
	}

	private RibbonTimePicker TimePicker
	{
		get { return (RibbonTimePicker)this.RibbonItem; }
	}

	private bool IncrementField()
	{
		bool result = false;

		if (!this.IsTextMode)
		{
			// When the value is null, SelectMinimumField fills the state with the current time and
			// returns true. That first press then only shows a time with its first field selected.
			// For example, with an empty box, Up shows the current time, and a second Up raises
			// the first field by one.
			bool minFieldSelected = this.SelectMinimumField();

			if (this.currentSegment == null)
			{
				FindIncrementableFieldFromStart();
			}

			if (!minFieldSelected && this.currentSegment != null)
			{
				this.currentSegment.Increment();
				result = true;
			}

			// The text is redrawn even when no field changed, so the newly selected field is
			// highlighted.
			RefreshEditBox();
		}

		// Returns false in text mode, on the null-fill press, and when the format has no editable
		// field.
		return result;
	}

	private bool DecrementField()
	{
		bool result = false;

		if (!this.IsTextMode)
		{
			// Same flow as IncrementField, with the current field lowered instead.
			bool minFieldSelected = this.SelectMinimumField();

			if (this.currentSegment == null)
			{
				FindIncrementableFieldFromStart();
			}

			if (!minFieldSelected && this.currentSegment != null)
			{
				this.currentSegment.Decrement();
				result = true;
			}

			RefreshEditBox();
		}

		return result;
	}

	private void CommitIfChanged()
	{
		bool stateIsNull = this.timeState.isNull;
		// GetTime puts the time on 0001-01-01, or returns the minimum supported date when the
		// state is null.
		DateTime timeOnly = this.timeState.GetTime();

		bool changed = false;

		// The times are compared only when the edit is non-null, so two null values count as equal
		// whatever time they hold.
		if (this.isNull != stateIsNull ||
			(!stateIsNull && this.timeValue != timeOnly))
		{
			this.isNull = stateIsNull;
			this.timeValue = timeOnly;
			changed = true;
		}

		// The pending flag is cleared and the text redrawn before the picker is notified, so
		// handlers see a settled edit box.
		this.timeState.hasPendingEdit = false;

		this.RefreshEditBox();

		if (changed)
		{
			// The picker is updated and the change raised only when the value really differs.
			TimePicker.UpdateValue(this.isNull, this.timeValue);
			TimePicker.OnChanged();
		}
	}

	private bool SelectMinimumField()
	{
		bool result = false;

		// Only a null value in field mode is filled. The fill counts as a pending edit, so leaving
		// the box commits the current time even when no digit was typed.
		if (this.timeState.isNull && !this.IsTextMode)
		{
			this.timeState.SetTime(DateTime.Now);

			this.timeState.isNull = false;
			this.timeState.hasPendingEdit = true;

			result = true;
		}

		return result;
	}

	private void RefreshText()
	{
		// Load also clears hasPendingEdit, so this discards any uncommitted edit.
		this.timeState.Load(this.timeValue, this.isNull);
		this.RefreshEditBox();
	}

	private void RefreshEditBox()
	{
		string eb;

		// A null state shows an empty box and ends the current field edit without writing it.
		if (this.timeState.isNull)
		{
			this.CommitInternal(false);
			eb = String.Empty;
		}
		else
		{
			StringBuilder sb = new StringBuilder();
			for (int j = 0; j < this.segments.Count; j++)
			{
				// Each segment records its startIndex and length while appending; the field
				// selection and SetSelectedField rely on those offsets.
				this.segments[j].AppendTo(sb);
			}

			eb = sb.ToString();
		}

		if (this.Text != eb)
		{
			bool saveIgnore = this.IsStyleRefreshing;

				// IsStyleRefreshing makes TextBox_TextChanged ignore this write, so its parsing
				// does not run on text the control produced itself.
				this.IsStyleRefreshing = true;
			this.TextBox.Text = eb;
			this.IsStyleRefreshing = saveIgnore;

			// IsImageScaled is set during OnBeforeLayout, so a format rebuild does not raise the
			// text-changed notice.
			if (!this.IsImageScaled)
			{
				this.TimePicker.OnTextChanged(this);
			}
		}

		if (this.currentSegment != null)
		{
			// The current field stays highlighted; with no field the caret goes to the start.
			this.TextBox.Select(this.currentSegment.startIndex, this.currentSegment.length);
		}
		else
		{
			this.TextBox.Select(0, 0);
		}
	}

	private void FormatChanged()
	{
		this.TimePicker.InvalidateFormat();

		String format = timeFormat;

		// An empty format or "t" uses the culture's short time pattern, and "T" the long one;
		// anything else is taken as a custom pattern.
		if (format.Length == 0 || format == "t")
		{
			format = this.timeState.DateFormatInfo.ShortTimePattern;
		}
		else if (format == "T")
		{
			format = this.timeState.DateFormatInfo.LongTimePattern;
		}

		this.segments.Clear();

		// The pattern is consumed from the front. Each pass removes one token and adds one
		// segment. For example, "hh:mm tt" gives a padded 12-hour field, a separator, a padded
		// minute field, a literal space and a full AM/PM designator.
		StringBuilder chars = new StringBuilder(format);
		StringBuilder litres = new StringBuilder(30);

		while (chars.Length > 0)
		{
			// A '%' before 't' or 'T' is dropped. Any other '%' reaches the literal branch and is
			// kept as text.
			if (chars[0] == '%' && chars.Length > 1)
			{
				if (chars[1] == 't' || chars[1] == 'T')
				{
					chars.Remove(0, 1);
				}
			}

			TimeSegment segm;
			int i = 1;

			switch (chars[0])
			{
				case 'h':

					// A run of the same letter makes one field, and a run longer than one means a
					// leading zero; 'H' gives 24-hour and 'h' 12-hour.
					for (; i < chars.Length && chars[i] == 'h'; i++) { }

					segm = new HourSegment(false, i > 1);
					break;

				case 'H':

					for (; i < chars.Length && chars[i] == 'H'; i++) { }

					segm = new HourSegment(true, i > 1);
					break;

				case 'm':

					for (; i < chars.Length && chars[i] == 'm'; i++) { }

					segm = new MinuteSegment(i > 1);
					break;

				case 's':

					for (; i < chars.Length && chars[i] == 's'; i++) { }

					segm = new SecondSegment(i > 1);
					break;

				case 't':

					for (; i < chars.Length && chars[i] == 't'; i++) { }

					// A single 't' shows only the designator's first character; 'tt' or longer
					// shows the whole designator.
					segm = new AmPmSegment(i == 1);
					break;

				case ':':

					// ':' stands for the culture's time separator, not a literal colon.
					segm = new TimeSeparatorSegment();
					break;

				default:

					// Literal text runs until the next specifier character. A backslash escapes
					// the next character, and text in double or single quotes is copied without
					// its quotes.
					for (litres.Length = 0, i = 0; i < chars.Length; )
					{
						char ch = chars[i];

						// The first character is never treated as a stop, so each pass consumes at
						// least one character and the outer loop always advances.
						if (i > 0 && (ch == 'h' || ch == 'H' || ch == 'm' || ch == 's' || ch == 't' || ch == ':' || ch == '%'))
						{
							break;
						}

						i++;

						if (ch == '\\' && i < chars.Length)
						{
							litres.Append(chars[i]);
							i++;
						}
						else if (ch == '"')
						{
							for (; i < chars.Length && chars[i] != '"'; i++)
							{
								litres.Append(chars[i]);
							}
							if(i < chars.Length) i++;
						}
						else if (ch == '\'')
						{
							for (; i < chars.Length && chars[i] != '\''; i++)
							{
								litres.Append(chars[i]);
							}
							if (i < chars.Length) i++;
						}
						else
						{
							litres.Append(ch);
						}
					}

					segm = new LiteralSegment(litres.ToString());
					break;
			}

			segm.timeState = this.timeState;
			this.segments.Add(segm);
			// i is the number of pattern characters this token used.
			chars.Remove(0, i);
		}

		// The old segment objects are gone, so no field stays selected.
		this.segmentIndex = -1;
		this.currentSegment = null;

		RefreshEditBox();
	}

	private void CommitInternal(bool resetLater)
	{
		// With resetLater true, EndEdit first writes the field's typed value into the shared
		// state; with false that value is dropped. segmentIndex is left as it was.
		if (this.currentSegment != null)
		{
			this.currentSegment.EndEdit(resetLater);
			this.currentSegment = null;
		}
	}

	private void FindIncrementableFieldFromStart()
	{
		for (int i = 0; i < this.segments.Count; i++)
		{
			this.currentSegment = this.segments[i];

			// Only the hour, minute, second and AM/PM segments set IsSelectable, so literals and
			// separators are skipped.
			if (currentSegment.IsSelectable)
			{
				this.segmentIndex = i;

				// BeginEdit loads the field's working value from the shared state.
				currentSegment.BeginEdit();

				return;
			}
		}

		this.segmentIndex = -1;
		this.currentSegment = null;
	}

	private void FindDecrementableFieldFromEnd()
	{
		for (int i = this.segments.Count - 1; i >= 0; i--)
		{
			this.currentSegment = this.segments[i];

			if (this.currentSegment.IsSelectable)
			{
				this.segmentIndex = i;
				currentSegment.BeginEdit();
				return;
			}
		}

		// No editable field exists in the format.
		this.segmentIndex = -1;
		this.currentSegment = null;
	}

	private void shiftFocusRight(bool wrapToFirst)
	{
		// With no field selected, moving right selects the first field.
		if (this.currentSegment == null)
		{
			FindIncrementableFieldFromStart();
			return;
		}

		for (int i = this.segmentIndex + 1; i < this.segments.Count; i++)
		{
			if (this.segments[i].IsSelectable)
			{
				// The current field's typed value is written before focus moves on.
				CommitInternal(true);

				this.currentSegment = this.segments[i];
				this.segmentIndex = i;
				this.currentSegment.BeginEdit();
				return;
			}
		}

		CommitInternal(true);

		// At the end the arrow keys wrap to the first field, while auto-advance after typing
		// passes false and re-selects the last field.
		if (wrapToFirst)
		{
			FindIncrementableFieldFromStart();
		}
		else
		{
			FindDecrementableFieldFromEnd();
		}
	}

	private void shiftFocusLeft(bool wrapToLast)
	{
		// Mirror of shiftFocusRight: no selection goes to the last field, and at the start it
		// wraps to the last field or re-selects the first one.
		if (currentSegment == null)
		{
			FindDecrementableFieldFromEnd();
			return;
		}

		for (int i = segmentIndex - 1; i >= 0; i--)
		{
			if (this.segments[i].IsSelectable)
			{
				CommitInternal(true);

				currentSegment = segments[i];
				segmentIndex = i;
				currentSegment.BeginEdit();
				return;
			}
		}

		CommitInternal(true);

		if (wrapToLast)
		{
			FindDecrementableFieldFromEnd();
		}
		else
		{
			FindIncrementableFieldFromStart();
		}
	}

	private void SetSelectedField(int pos)
	{
		// Picks the first editable segment whose end offset reaches the caret. For example, in
		// "09:30 AM" positions 0 to 2 give the hour, 3 to 5 the minutes and 6 to 8 the designator,
		// because the separator at 3 is not editable.
		int totalLen = 0;

		for (int i = 0; i < this.segments.Count; i++)
		{
			TimeSegment t = this.segments[i];

			totalLen += t.length;

			if (pos <= totalLen && t.IsSelectable)
			{
				// Clicking inside the current field keeps its edit as it is.
				if (t == this.currentSegment)
				{
					break;
				}

				CommitInternal(true);

				this.currentSegment = t;
				this.segmentIndex = i;

				currentSegment.BeginEdit();
				break;
			}
		}

		RefreshEditBox();
	}

	private void popupSpinButton_Spin_Click(Object sender, EventArgs e)
	{
		SpinUp();
	}

	private void popupSpinButton_Less_Click(Object sender, EventArgs e)
	{
		this.SpinDown();
	}

	private void TextBox_TextChanged(Object sender, EventArgs e)
	{
		// Only text the control did not write itself is handled here, such as a paste or typing in
		// text mode.
		if (!this.IsStyleRefreshing)
		{
			String text = this.TextBox.Text;

			if (text.Length == 0)
			{
				// While focused, an emptied box becomes a pending null edit; while unfocused it
				// sets the picker's null value directly.
				if (this.IsSizeRefreshing)
				{
					this.CommitInternal(false);
					this.timeState.isNull = true;
					this.timeState.hasPendingEdit = true;

					if (!this.IsImageScaled)
					{
						this.TimePicker.OnTextChanged(this);
					}
				}
				else
				{
					this.TimePicker.ValueIsNull = true;
				}
			}
			else
			{
				DateTime dt;

				// Parsed with the element's cloned culture format. NoCurrentDateDefault makes a
				// text with no date land on 0001-01-01 instead of today.
				if (DateTime.TryParse(text, this.DateFormatInfo, DateTimeStyles.NoCurrentDateDefault, out dt))
				{
					if (!this.IsSizeRefreshing)
					{
						// Unfocused text goes straight to the picker's value as a time of day.
						this.TimePicker.Value = dt.TimeOfDay;
					}
					else
					{
						this.CommitInternal(false);
						// Focused text becomes a pending edit of the state; the edit box is not
						// rewritten here.
						this.timeState.Load(dt, false);
						this.timeState.hasPendingEdit = true;

						if (!this.IsImageScaled)
						{
							this.TimePicker.OnTextChanged(this);
						}

						this.TextBox.SelectAll();
					}
				}
				else
				{
					// Unparsable text is replaced by the state's current text.
					this.RefreshEditBox();
				}
			}
		}
	}

	private void TextBox_KeyDown(Object sender, KeyEventArgs e)
	{
		// The picker sees the key first and can handle it.
		this.TimePicker.OnKeyDown(e);

		if (!e.Handled)
		{
			Keys k = e.KeyData;

			switch (k)
			{
				case Keys.Return:
				{
					// Enter writes the current field, raises the click, commits any pending edit
					// and then leaves the text box.
					this.CommitInternal(true);
					this.RaiseClicked();

					if (this.timeState.hasPendingEdit)
					{
						this.CommitIfChanged();
					}

					this.MoveFocusFromTextBox(this.TextBox);

					e.Handled = true;
					break;
				}

				case Keys.Escape:
				{
					// Escape drops the typed field value. A pending edit is reverted to the
					// committed value and reported as canceled.
					this.CommitInternal(false);

					if (this.timeState.hasPendingEdit)
					{
						this.RefreshText();

						this.TimePicker.OnCanceled();
					}

					this.MoveFocusFromTextBox(this.TextBox);
					this.RaiseClicked();

					e.Handled = true;
					break;
				}

				case Keys.A | Keys.Control:
				{
					// The current field is committed and released, so the next redraw does not
					// replace the full selection with a field selection.
					this.CommitInternal(true);

					this.TextBox.SelectAll();

					e.Handled = true;
					break;
				}

				case Keys.Up:
				{
					// Up and Down are marked handled even in text mode, where IncrementField and
					// DecrementField change nothing.
					this.IncrementField();

					e.Handled = true;
					break;
				}

				case Keys.Down:
				{
					this.DecrementField();

					e.Handled = true;
					break;
				}

				case Keys.Left:
				{
					if (this.IsTextMode) break;

					this.shiftFocusLeft(true);
					this.RefreshEditBox();

					e.Handled = true;
					break;
				}

				case Keys.Right:
				{
					if (this.IsTextMode) break;

					this.shiftFocusRight(true);
					this.RefreshEditBox();

					e.Handled = true;
					break;
				}

				case Keys.Home:
				{
					if (this.IsTextMode) break;

					// Home and End commit the current field, fill a null value with the current
					// time, and select the first or last field.
					this.CommitInternal(true);

					this.SelectMinimumField();

					this.FindIncrementableFieldFromStart();
					this.RefreshEditBox();

					e.Handled = true;
					break;
				}

				case Keys.End:
				{
					if (IsTextMode) break;

					this.CommitInternal(true);

					this.SelectMinimumField();

					this.FindDecrementableFieldFromEnd();
					this.RefreshEditBox();

					e.Handled = true;
					break;
				}

				case Keys.Delete:
				{
					// Delete clears the value only when the whole non-empty text is selected from
					// the start. The key is marked handled in every case, so the text box never
					// deletes characters itself.
					if (!this.IsTextMode && this.TextBox.SelectionStart == 0)
					{
						int tbLen = this.TextBox.Text.Length;

						if (tbLen > 0 && this.TextBox.SelectionLength == tbLen)
						{
							this.CommitInternal(false);
							this.timeState.isNull = true;
							this.timeState.hasPendingEdit = true;

							this.RefreshEditBox();
						}
					}

					e.Handled = true;
					break;
				}
			}
		}
	}

	private void TextBox_KeyPress(Object sender, KeyPressEventArgs e)
	{
		this.TimePicker.OnKeyPress(e);

		if (!e.Handled)
		{
			int ch = e.KeyChar;

			switch (ch)
			{
				// The characters of Ctrl+A, Enter and Escape are swallowed, because
				// TextBox_KeyDown already acted on those keys.
				case '\x01':
				case '\r':
				case '\x1b':
				{
					e.Handled = true;
					return;
				}
			}

			// Ctrl+C's character passes through so copying still works, and in text mode every
			// character goes to the text box.
			if (ch != '\x03' && !IsTextMode)
			{
				// When the value is null, control characters such as backspace are ignored, while
				// a printable character first fills in the current time.
				if (!this.timeState.isNull || !Char.IsControl(e.KeyChar))
				{
					this.SelectMinimumField();

					if (this.currentSegment == null)
					{
						this.FindIncrementableFieldFromStart();
					}

					if (this.currentSegment != null)
					{
						// The segments use ScrollMode as a result code: Manual means the character
						// was taken and the field stays, Disabled means it was taken and the field
						// is complete, and Auto means it was not taken.
						global::ScrollMode pkc = this.currentSegment.HandleKeyPress(e);

						if (pkc == global::ScrollMode.Manual)
						{
							this.timeState.hasPendingEdit = true;

							e.Handled = true;
						}
						else if (pkc == global::ScrollMode.Disabled)
						{
							this.timeState.hasPendingEdit = true;

							// A completed field moves on, but not past the last field.
							this.shiftFocusRight(false);

							e.Handled = true;
						}
						else if (Char.IsControl(e.KeyChar))
						{
							// Other control characters go to the text box, except a backspace the
							// field did not take, which is swallowed.
							if (ch == 8)
							{
								e.Handled = true;
							}
							return;
						}
						else if (
							this.segmentIndex + 1 < this.segments.Count &&
							this.segments[this.segmentIndex + 1].AcceptsChar(e.KeyChar))
						{
							this.shiftFocusRight(false);

							e.Handled = true;
						}
					}

					this.RefreshEditBox();
				}
			}
		}
	}

	private void TextBox_KeyUp(Object sender, KeyEventArgs e)
	{
		this.TimePicker.OnKeyUp(e);
	}

	private void TextBox_GotFocus(Object sender, EventArgs e)
	{
		// IsDrawingSuppressed guards against re-entry while focus handling runs. A text box with no
		// parent is not yet shown.
		if (this.IsDrawingSuppressed || this.TextBox.Parent == null)
		{
			// IsDrawingSuppressed guards against re-entry while focus handling runs. A text box
			// with no parent is not yet shown.
			return;
		}

		this.IsDrawingSuppressed = true;
		// IsSizeRefreshing marks the focused state read by IsValueNull, IsInputKey,
		// TextBox_TextChanged and the box styles.
		this.IsSizeRefreshing = true;
		this.OnEnabledChanged(true);
		this.TimePicker.OnGotFocus();

		if (this.IsFocusingProgrammatically)
		{
			// Programmatic focus keeps the selection as it is, and keyboard focus selects all. A
			// focusing mouse click sets IsHorizontalOverflow, so TextBox_MouseDown skips field
			// selection and TextBox_MouseUp selects all.
			IsHorizontalOverflow = false;
		}
		else if (!UiHelpers.IsLeftButtonOver(this.TextBox))
		{
			this.TextBox.SelectAll();
		}
		else
		{
			this.IsHorizontalOverflow = true;
		}

		this.IsDrawingSuppressed = false;
	}

	private void TextBox_LostFocus(Object sender, EventArgs e)
	{
		// Losing focus commits the typed field and any pending edit, then clears the selection.
		this.CommitInternal(true);

		if (this.timeState.hasPendingEdit)
		{
			this.CommitIfChanged();
		}

		this.TextBox.Select(0, 0);

		// The picker is told about the lost focus only if TextBox_GotFocus had set the focused
		// flag.
		if (this.IsSizeRefreshing)
		{
			this.IsSizeRefreshing = false;
			this.OnEnabledChanged(true);
			this.TimePicker.OnLostFocus();
		}
	}

	private void TextBox_MouseDown(Object sender, MouseEventArgs e)
	{
		doubleClicked = false;

		if (e.Button == MouseButtons.Left)
		{
			this.mouseDown = true;

			if (!this.IsHorizontalOverflow)
			{
				// A double click fills a null value, selects all and sets doubleClicked so the
				// mouse-up keeps the full selection.
				if (e.Clicks > 1)
				{
					CommitInternal(true);

					if (this.SelectMinimumField())
					{
						RefreshEditBox();
					}

					this.TextBox.SelectAll();

					this.doubleClicked = true;
				}
				else if (!this.timeState.isNull)
				{
					// A single click selects the field under the caret; it is ignored while the
					// box is empty.
					this.SetSelectedField(this.TextBox.SelectionStart);
				}
			}
		}
	}

	private void TextBox_MouseUp(Object sender, MouseEventArgs e)
	{
		if (this.mouseDown && e.Button == MouseButtons.Left)
		{
			this.mouseDown = false;

			// After a focusing click or a double click the whole text is selected; otherwise the
			// field selection is reapplied over whatever the text box selected.
			if (this.IsHorizontalOverflow || this.doubleClicked)
			{
				this.TextBox.SelectAll();
				doubleClicked = false;
			}
			else if (!this.timeState.isNull)
			{
				RefreshEditBox();
			}
		}

		// The focusing-click marker lasts for one mouse-up only.
		IsHorizontalOverflow = false;
	}

	private void TextBox_ParentChanged(Object sender, EventArgs e)
	{
		// When the text box moves to a new parent, a non-empty tooltip is removed from the old
		// view and registered with the current host view.
		if(ToolTip.Length != 0)
		{
			if (tooltipView != null)
			{
				if (tooltipView.ShowToolTips)
				{
					tooltipView.EffectiveTooltip.SetToolTip(this.TextBox, null);
				}
				tooltipView = null;
			}

			XView view = this.HostControl as XView;

			if(view != null && view.ShowToolTips)
			{
				view.EffectiveTooltip.SetToolTip(this.TextBox, this.ToolTip);
				tooltipView = view;
			}
		}
	}

	///////////////////////////////////////////////////////////////////////////
	// nested class TimeEditState

	private class TimeEditState
	{
		private TextInfo textInfo;
		private DateTimeFormatInfo formatInfo;

		internal DateTime currentValue;
		internal int hour;
		internal int minute;
		internal int second;
		internal bool isNull;
		internal bool hasPendingEdit;

		internal TimeEditState()
		{
			// New state uses the current culture and starts as a null value.
			this.SetCulture(CultureInfo.CurrentCulture);
			this.Load(UiHelpers.MinSupportedDateTime(), true);
		}

		internal TextInfo TextInfo
		{
			get { return this.textInfo; }
		}

		internal DateTimeFormatInfo DateFormatInfo
		{
			get { return this.formatInfo; }
		}

		internal void SetCulture(CultureInfo culture)
		{
			this.textInfo = culture.TextInfo;
			// A clone, so the element keeps its own copy of the culture's patterns, separator and
			// designators.
			this.formatInfo = (DateTimeFormatInfo)culture.DateTimeFormat.Clone();
		}

		internal void Load(DateTime dt, bool valueIsNull)
		{
			this.SetTime(dt);

			this.isNull = valueIsNull;
			this.hasPendingEdit = false;
		}

		internal void SetTime(DateTime dt)
		{
			this.hour = dt.Hour;
			this.minute = dt.Minute;
			this.second = dt.Second;
			this.currentValue = dt;
		}

		internal DateTime GetTime()
		{
			// The date part is 0001-01-01. Fields that form no valid time make the DateTime
			// constructor throw ArgumentOutOfRangeException, which TimeSegment.CommitValue
			// catches.
			return !this.isNull ? new DateTime(1, 1, 1, this.hour, this.minute, this.second, 0) : UiHelpers.MinSupportedDateTime();
		}

		internal bool CharsEqualIgnoreCase(char a, char b)
		{
			// Compares through the culture's upper-casing, so typing 'p' matches a designator
			// starting with 'P'.
			return a == b || TextInfo.ToUpper(a) == TextInfo.ToUpper(b);
		}
	}

	///////////////////////////////////////////////////////////////////////////
	// nested class TimeSegment

	private abstract class TimeSegment
	{
		internal TimeEditState timeState;
		internal int startIndex;
		internal int length;

		/// <summary>
		/// Each constant below is one bit mask in this vector, read and written through the
		/// properties that follow.
		/// </summary>
		private BitVector32 flags;
		private const int CanBeFocusedState = 1;
		private const int UseSavedValueState = 2;
		private const int ValueChangedState = 4;
		private const int FirstInputState = 8;
		private const int Is24HourState = 16;
		private const int UseLeadingZeroState = 32;
		private const int Is12AMPMState = 64;
		private const int IsShortFormState = 128;

		internal abstract void AppendTo(StringBuilder sb);

		internal bool IsSelectable
		{
			get { return flags[TimeSegment.CanBeFocusedState]; }
			set { flags[TimeSegment.CanBeFocusedState] = value; }
		}

		internal bool IsInEdit
		{
			get { return flags[TimeSegment.UseSavedValueState]; }
			set { flags[TimeSegment.UseSavedValueState] = value; }
		}

		internal bool IsModified
		{
			get { return flags[TimeSegment.ValueChangedState]; }
			set { flags[TimeSegment.ValueChangedState] = value; }
		}

		internal bool IsTyping
		{
			get { return flags[TimeSegment.FirstInputState]; }
			set { flags[TimeSegment.FirstInputState] = value; }
		}

		internal bool Is24Hour
		{
			get { return flags[TimeSegment.Is24HourState]; }
			set { flags[TimeSegment.Is24HourState] = value; }
		}

		internal bool IsPadded
		{
			get { return flags[TimeSegment.UseLeadingZeroState]; }
			set { flags[TimeSegment.UseLeadingZeroState] = value; }
		}

		internal bool IsPm
		{
			get { return flags[TimeSegment.Is12AMPMState]; }
			set { flags[TimeSegment.Is12AMPMState] = value; }
		}

		internal bool IsShortDesignator
		{
			get { return flags[TimeSegment.IsShortFormState]; }
			set { flags[TimeSegment.IsShortFormState] = value; }
		}

		internal virtual void BeginEdit()
		{
			// IsInEdit keeps AppendTo from reloading the working value from the shared state while
			// the field is being edited.
			this.IsInEdit = true;
			this.IsModified = false;
			this.IsTyping = false;
		}

		internal void EndEdit(bool resetLater)
		{
			if (resetLater)
			{
				// Only with resetLater is the typed value written. With false the flags are just
				// cleared, and because IsInEdit is then false the next AppendTo reloads the field
				// from the state, dropping the typed value.
				this.CommitValue(true);
			}

			this.IsInEdit = false;
			this.IsModified = false;
			this.IsTyping = false;
		}

		internal virtual void CommitValue(bool restore)
		{
			if (restore)
			{
				// restore clears IsModified so the field goes back to padded display after the
				// commit.
				this.IsModified = false;
			}

			DateTime dt;

			try
			{
				// The fields are normalized through a full DateTime. If they form no valid time,
				// the last full value in currentValue is restored.
				dt = timeState.GetTime();
			}
			catch (ArgumentOutOfRangeException)
			{
				dt = timeState.currentValue;
			}

			this.timeState.SetTime(dt);

			this.IsTyping = false;
		}

		/// <summary>
		/// Literals and separators cannot be spun, take no key presses and accept no character; the
		/// field subclasses replace these.
		/// </summary>
		internal virtual void Increment()
		{
		}

		internal virtual void Decrement()
		{
		}

		internal virtual global::ScrollMode HandleKeyPress(KeyPressEventArgs a)
		{
			return global::ScrollMode.Auto;
		}

		internal virtual bool AcceptsChar(char a)
		{
			return false;
		}
	}

	///////////////////////////////////////////////////////////////////////////
	// nested class LiteralSegment

	private class LiteralSegment : TimeSegment
	{
		private String text;

		internal LiteralSegment(String text)
		{
			this.text = text;
		}

		internal override void AppendTo(StringBuilder sb)
		{
			// The offsets are recorded for field selection, even though a literal is never
			// selected itself.
			this.startIndex = sb.Length;
			sb.Append(this.text);
			this.length = sb.Length - this.startIndex;
		}

		internal override bool AcceptsChar(char a)
		{
			// Matches the literal's first character, or its first non-white-space character when
			// it starts with white space. For example, " -" accepts '-', while a literal made only
			// of spaces accepts nothing.
			if (String.IsNullOrEmpty(this.text))
			{
				return false;
			}
			else if (timeState.CharsEqualIgnoreCase(a, this.text[0]))
			{
				return true;
			}
			else if (Char.IsWhiteSpace(this.text, 0))
			{
				int s = 1, l = this.text.Length;

				for (; s < l && Char.IsWhiteSpace(this.text, s); s++) { }

				if (s < l && timeState.CharsEqualIgnoreCase(a, this.text[s]))
				{
					return true;
				}
			}

			return false;
		}
	}

	///////////////////////////////////////////////////////////////////////////
	// nested class TimeSeparatorSegment

	private class TimeSeparatorSegment : TimeSegment
	{
		internal override void AppendTo(StringBuilder sb)
		{
			this.startIndex = sb.Length;
			// Renders the culture's separator, which may differ from the ':' in the pattern.
			sb.Append(this.timeState.DateFormatInfo.TimeSeparator);
			this.length = sb.Length - this.startIndex;
		}

		internal override bool AcceptsChar(char a)
		{
			String separator = this.timeState.DateFormatInfo.TimeSeparator;

			return (!String.IsNullOrEmpty(separator) && this.timeState.CharsEqualIgnoreCase(a, separator[0]));
		}
	}

	///////////////////////////////////////////////////////////////////////////
	// nested class HourSegment

	private class HourSegment : TimeSegment
	{
		/// <summary>
		/// value is the 0 to 23 hour being edited; hour12 is the number shown, 1 to 12 in 12-hour
		/// mode and equal to value in 24-hour mode.
		/// </summary>
		private int value;
		private int hour12;

		internal HourSegment(bool is24Hour, bool leadingZero)
		{
			this.Is24Hour = is24Hour;
			this.IsPadded = leadingZero;
			this.IsSelectable = true;
		}

		private void UpdateAMPM()
		{
			// For example, 0 shows 12 AM, 12 shows 12 PM and 13 shows 1 PM; 24-hour mode shows
			// value unchanged.
			if (this.Is24Hour)
			{
				this.hour12 = this.value;
				return;
			}

			if (this.value < 12)
			{
				this.IsPm = false;
				this.hour12 = this.value;
			}
			else
			{
				this.IsPm = true;
				this.hour12 = this.value - 12;
			}

			if (this.hour12 == 0)
			{
				this.hour12 = 12;
			}
		}

		internal override void AppendTo(StringBuilder sb)
		{
			this.startIndex = sb.Length;

			if (!this.IsInEdit)
			{
				this.value = this.timeState.hour;
				this.UpdateAMPM();
			}

			// The leading zero is left out while a value is being typed, so typing '1' shows "1"
			// rather than "01".
			if (!this.IsModified && this.IsPadded && this.hour12 < 10)
			{
				sb.Append('0');
			}

			sb.Append(this.hour12);
			this.length = sb.Length - this.startIndex;
		}

		internal override void BeginEdit()
		{
			base.BeginEdit();
			this.value = this.timeState.hour;
			this.UpdateAMPM();
		}

		internal override void CommitValue(bool restore)
		{
			if (this.IsModified)
			{
				// Only a modified hour is written to the state, normalized, and read back.
				this.timeState.hour = this.value;

				base.CommitValue(restore);

				this.value = this.timeState.hour;
				this.UpdateAMPM();
			}
		}

		internal override void Increment()
		{
			// Spinning wraps, 23 to 0 and 0 to 23. The change is committed at once and marked
			// pending.
			if (this.value < 23)
			{
				this.value++;
			}
			else
			{
				this.value = 0;
			}

			this.IsModified = true;
			this.timeState.hasPendingEdit = true;

			this.CommitValue(true);
		}

		internal override void Decrement()
		{
			if (this.value > 0)
			{
				this.value--;
			}
			else
			{
				this.value = 23;
			}

			this.IsModified = true;
			this.timeState.hasPendingEdit = true;

			this.CommitValue(true);
		}

		internal override global::ScrollMode HandleKeyPress(KeyPressEventArgs a)
		{
			// A digit is appended to the typed value while the result stays under 24; otherwise it
			// starts a new value. The field completes on a second digit or when the first digit is
			// above 2. For example, in 24-hour mode '1' then '5' gives 15 and advances, '3' alone
			// advances, and '0' then '7' gives 7.
			global::ScrollMode result = global::ScrollMode.Manual;
			bool updateAMPM = false;
			bool updateHour12 = true;

			if (a.KeyChar >= '0' && a.KeyChar <= '9')
			{
				int i = a.KeyChar - 48;

				// In 12-hour mode digits are typed against the 12-hour number, and PM adds 12 back
				// below. For example, at 3 PM typing '1' then '1' gives 11 PM, stored as 23.
				if (!this.Is24Hour && this.value > 12)
				{
					this.value -= 12;
				}

				int v = this.value * 10 + i;
				bool firstinput = this.IsTyping;

				if (this.IsModified && v < 24)
				{
					this.value = v;
				}
				else
				{
					this.value = i;

					if (i == 0)
					{
						firstinput = false;
						this.IsTyping = true;
					}
				}

				this.IsModified = true;

				// 24 hour format begins at: 10, 20

				if (firstinput || this.value > 2)
				{
					this.IsTyping = false;
					result = global::ScrollMode.Disabled;
				}

				updateAMPM = true;
			}
			else if (a.KeyChar == '\b' && this.IsModified)
			{
				// Backspace works on the shown number: a value above 10 drops its last digit, for
				// example 15 to 1, and anything else reverts the field to the state's hour.
				this.IsTyping = false;

				if (!this.Is24Hour)
				{
					this.value = this.hour12;
				}
				 
				if (this.value > 10)
				{
					this.value /= 10;
					updateAMPM = true;
				}
				else
				{
					this.IsModified = false;
					this.value = this.timeState.hour;
				}
			}
			else
			{
				// Any other character is not taken, and the shown hour is left as it was.
				updateHour12 = false;
				result = global::ScrollMode.Auto;
			}

			if (updateAMPM && !this.Is24Hour && this.IsPm && this.value < 12)
			{
				this.value += 12;
			}

			if (updateHour12)
			{
				this.UpdateAMPM();
			}

			return result;
		}
	}

	///////////////////////////////////////////////////////////////////////////
	// nested class MinuteSegment

	private class MinuteSegment : TimeSegment
	{
		/// <summary>
		/// Same typing scheme as the hour, over 0 to 59.
		/// </summary>
		private int value;

		internal MinuteSegment(bool leadingZero)
		{
			this.IsPadded = leadingZero;
			this.IsSelectable = true;
		}

		internal override void AppendTo(StringBuilder sb)
		{
			this.startIndex = sb.Length;

			if (!this.IsInEdit)
			{
				this.value = this.timeState.minute;
			}

			if (!this.IsModified && this.IsPadded && this.value < 10)
			{
				sb.Append('0');
			}

			sb.Append(this.value);
			this.length = sb.Length - this.startIndex;
		}

		internal override void BeginEdit()
		{
			base.BeginEdit();
			this.value = this.timeState.minute;
		}

		internal override void CommitValue(bool restore)
		{
			if (this.IsModified)
			{
				this.timeState.minute = this.value;
				base.CommitValue(restore);
				this.value = this.timeState.minute;
			}
		}

		internal override void Increment()
		{
			// Spinning wraps between 59 and 0.
			if (this.value < 59)
			{
				this.value++;
			}
			else
			{
				this.value = 0;
			}

			this.IsModified = true;
			this.timeState.hasPendingEdit = true;

			this.CommitValue(true);
		}

		internal override void Decrement()
		{
			if (this.value > 0)
			{
				this.value--;
			}
			else
			{
				this.value = 59;
			}

			this.IsModified = true;
			this.timeState.hasPendingEdit = true;

			this.CommitValue(true);
		}

		internal override global::ScrollMode HandleKeyPress(KeyPressEventArgs a)
		{
			global::ScrollMode result = global::ScrollMode.Manual;

			if (a.KeyChar >= '0' && a.KeyChar <= '9')
			{
				int i = a.KeyChar - 48;
				int v = this.value * 10 + i;
				bool firstinput = this.IsTyping;

				if (this.IsModified && v < 60)
				{
					this.value = v;
				}
				else
				{
					this.value = i;

					if (i == 0)
					{
						firstinput = false;
						this.IsTyping = true;
					}
				}

				this.IsModified = true;

				// A digit above 5 cannot start a two-digit minute, so it completes the field. For
				// example, '4' then '5' gives 45, and '7' alone gives 7.
				if (firstinput || this.value > 5)
				{
					this.IsTyping = false;

					result = global::ScrollMode.Disabled;
				}
			}
			else if (a.KeyChar == '\b' && this.IsModified)
			{
				this.IsTyping = false;

				// Backspace drops the last digit of values above 10; other values revert to the
				// state's minute.
				if (this.value > 10)
				{
					this.value /= 10;
				}
				else
				{
					this.IsModified = false;
					this.value = this.timeState.minute;
				}
			}
			else
			{
				result = global::ScrollMode.Auto;
			}

			return result;
		}
	}

	///////////////////////////////////////////////////////////////////////////
	// nested class SecondSegment

	private class SecondSegment : TimeSegment
	{
		/// <summary>
		/// Seconds follow the same typing, spinning and backspace rules as minutes.
		/// </summary>
		private int value;

		internal SecondSegment(bool leadingZero)
		{
			this.IsPadded = leadingZero;
			this.IsSelectable = true;
		}

		internal override void AppendTo(StringBuilder sb)
		{
			this.startIndex = sb.Length;

			if (!this.IsInEdit)
			{
				this.value = this.timeState.second;
			}

			if (!this.IsModified && this.IsPadded && this.value < 10)
			{
				sb.Append('0');
			}

			sb.Append(this.value);
			this.length = sb.Length - this.startIndex;
		}

		internal override void BeginEdit()
		{
			base.BeginEdit();
			this.value = this.timeState.second;
		}

		internal override void CommitValue(bool restore)
		{
			if (this.IsModified)
			{
				this.timeState.second = this.value;

				base.CommitValue(restore);

				this.value = this.timeState.second;
			}
		}

		internal override void Increment()
		{
			if (this.value < 59)
			{
				this.value++;
			}
			else
			{
				this.value = 0;
			}

			this.IsModified = true;
			this.timeState.hasPendingEdit = true;

			this.CommitValue(true);
		}

		internal override void Decrement()
		{
			if (this.value > 0)
			{
				this.value--;
			}
			else
			{
				this.value = 59;
			}

			this.IsModified = true;
			this.timeState.hasPendingEdit = true;

			this.CommitValue(true);
		}

		internal override global::ScrollMode HandleKeyPress(KeyPressEventArgs a)
		{
			global::ScrollMode result = global::ScrollMode.Manual;

			if (a.KeyChar >= '0' && a.KeyChar <= '9')
			{
				int i = a.KeyChar - 48;
				int v = this.value * 10 + i;
				bool firstinput = this.IsTyping;

				if (this.IsModified && v < 60)
				{
					this.value = v;
				}
				else
				{
					this.value = i;

					if (i == 0)
					{
						firstinput = false;
						this.IsTyping = true;
					}
				}

				this.IsModified = true;

				if (firstinput || this.value > 5)
				{
					this.IsTyping = false;

					result = global::ScrollMode.Disabled;
				}
			}
			else if (a.KeyChar == '\b' && this.IsModified)
			{
				this.IsTyping = false;

				if (this.value > 10)
				{
					this.value /= 10;
				}
				else
				{
					this.IsModified = false;
					this.value = this.timeState.second;
				}
			}
			else
			{
				result = global::ScrollMode.Auto;
			}

			return result;
		}
	}

	///////////////////////////////////////////////////////////////////////////
	// nested class AmPmSegment

	private class AmPmSegment : TimeSegment
	{
		/// <summary>
		/// value holds the full 0 to 23 hour; below 12 is shown as AM. Committing writes the hour
		/// back, so the hour field shows the switch on the next render.
		/// </summary>
		private int value;

		internal AmPmSegment(bool isShortForm)
		{
			this.IsShortDesignator = isShortForm;
			this.IsSelectable = true;
		}

		internal override void AppendTo(StringBuilder sb)
		{
			this.startIndex = sb.Length;

			if (!this.IsInEdit)
			{
				this.value = this.timeState.hour;
			}

			DateTimeFormatInfo format = this.timeState.DateFormatInfo;

			// When the culture has no AM designator, nothing is rendered and the segment's length
			// is 0.
			if (!String.IsNullOrEmpty(format.AMDesignator))
			{
				String suffix = (this.value < 12) ? format.AMDesignator : format.PMDesignator;

				if (this.IsShortDesignator)
				{
					sb.Append(suffix[0]); // only the first char is allowed in short mode
				}
				else
				{
					sb.Append(suffix);
				}
			}

			this.length = sb.Length - this.startIndex;
		}

		internal override void BeginEdit()
		{
			base.BeginEdit();
			this.value = this.timeState.hour;
		}

		internal override void CommitValue(bool restore)
		{
			if (this.IsModified)
			{
				this.timeState.hour = this.value;

				base.CommitValue(restore);

				this.value = this.timeState.hour;
			}
		}

		internal override void Increment()
		{
			// Up and down both switch between AM and PM by moving 12 hours, for example 9 to 21
			// and 21 to 9.
			this.value += (this.value < 12) ? 12 : -12;

			this.IsModified = true;
			this.timeState.hasPendingEdit = true;

			this.CommitValue(true);
		}

		internal override void Decrement()
		{
			this.value += (this.value < 12) ? 12 : -12;

			this.IsModified = true;
			this.timeState.hasPendingEdit = true;

			this.CommitValue(true);
		}

		// toggles between am/pm be pressing either the first character of the AMDesignator
		// or the first character of the PMDesignator.

		internal override global::ScrollMode HandleKeyPress(KeyPressEventArgs a)
		{
			// 'A' and 'P' are used when the culture has no AM designator.
			char amSymbol = 'A';
			char pmSymbol = 'P';

			DateTimeFormatInfo format = this.timeState.DateFormatInfo;

			if (!String.IsNullOrEmpty(format.AMDesignator))
			{
				amSymbol = format.AMDesignator[0];
				pmSymbol = format.PMDesignator[0];
			}

			global::ScrollMode result = global::ScrollMode.Auto;

			if (timeState.CharsEqualIgnoreCase(a.KeyChar, amSymbol))
			{
				if (this.value >= 12)
				{
					this.value -= 12;
				}

				this.IsModified = true;

				// Choosing a designator completes the field, so focus moves on.
				result = global::ScrollMode.Disabled;
			}
			else if (timeState.CharsEqualIgnoreCase(a.KeyChar, pmSymbol))
			{
				if (this.value < 12)
				{
					this.value += 12;
				}

				this.IsModified = true;

				result = global::ScrollMode.Disabled;
			}
			else if (a.KeyChar == '\b' && this.IsModified)
			{
				// Backspace undoes the change by reloading the hour from the state.
				this.IsModified = false;
				this.value = this.timeState.hour;

				result = global::ScrollMode.Manual;
			}

			return result;
		}
	}
}
