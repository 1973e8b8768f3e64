/*
 * Implements a date editor with a drop-down calendar: a text box shows the date as a row of
 * segments (day, month, year, day name, literals), and each segment is edited in place by typing
 * digits or letters, by the arrow keys or by the mouse wheel. UpdateEditingSettings turns the
 * format string into the ordered _parseParts list. Every segment reads and writes the shared
 * DateState, and UpdateText rebuilds the text from the segments, which also records each segment's
 * offset and length. Typed values stay in _state, marked dirty, until AcceptPickerValue or
 * OnValidating copies them into _datePart through assignImpl. CancelPickerValue rebuilds _state
 * from _datePart. _textChangeMode tells HandleTextTextChanged whether a text change came from this
 * code or from the user.
 */
using System;
using System.Globalization;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using C1.Framework;
using C1.Win.BrataRel;

#region ** internal class CalendarOwner

/// <summary>
/// A drop-down element that owns the text box, the drop-down button and the parse state for one
/// date picker.
/// </summary>
internal class CalendarOwner : DropDownElement2
{
	#region ** fields

	// core elements
	DockPanel _box;
	/// <summary>
	/// Hosts the TextBox whose text UpdateText rebuilds from _parseParts, and whose selection marks
	/// the active segment.
	/// </summary>
	InputTextBoxElement _text;
	/// <summary>
	/// Glyph panel placed inside MouseHandler; the styling code sets its image and size.
	/// </summary>
	RowPanel _glyph;

	// style
	HorizontalAlignment _adjust = HorizontalAlignment.Left;

	// other
	DateState _state;
	/// <summary>
	/// Last committed date. assignImpl sets it, and UpdateText() uses it to reset _state.
	/// </summary>
	DateTime _datePart = DateTime.Now.Date;
	/// <summary>
	/// Only stored and returned by IsInputAccepted; nothing in this class reads it otherwise.
	/// </summary>
	bool _inputAccepted = true;

	// parse mode
	string _formatSpec = string.Empty;

	/// <summary>
	/// Ordered segments built from the format by UpdateEditingSettings. Their order is the order of
	/// the text.
	/// </summary>
	List<DateSegment> _parseParts = new List<DateSegment>();

	/// <summary>
	/// Index of _currentPart in _parseParts, or -1 when no segment is active.
	/// </summary>
	int _currentPartIndex = -1;
	/// <summary>
	/// The segment being edited. Null means the control is not in parse mode, and ExitParseMode
	/// always sets it back to null.
	/// </summary>
	DateSegment _currentPart;

	// text changing mode
	DateTimeTextChangeMode _textChangeMode;
	#endregion

	#region ** constructor
	/// <summary>
	/// _state starts empty: its constructor sets the value with the null flag on.
	/// </summary>
	internal CalendarOwner(InputDatePicker owner)
		: base(owner)
	{
		_state = new DateState();
	}

	/// <summary>
	/// Builds the element tree: _box docks MouseHandler to the right and lets the text fill the
	/// rest, and _glyph goes inside MouseHandler.
	/// </summary>
	protected override void Initialize()
	{
		base.Initialize();

		// create elements
		this._box = new InputElementDock(this);
		this._text = new InputTextBoxElement(this);
		this._glyph = new RowPanel();
		//
		this.Children.Add(this._box);
		this._box.AddChild(MouseHandler, DockStyle.Right);
		this._box.AddChild(_text, DockStyle.Fill);
		MouseHandler.Children.Add(this._glyph);
		//
		TextBox textBox = _text.TextBox;
		// The text box is single-line and not a tab stop; Return, Tab and most navigation keys are
		// handled by the key handlers below.
		textBox.MaxLength = 250;
		textBox.Multiline = false;
		textBox.AcceptsReturn = false;
		textBox.AcceptsTab = false;
		textBox.TabStop = false;
		//
		textBox.Click += HandleTextClick;
		textBox.DoubleClick += HandleTextDoubleClick;
		textBox.KeyDown += HandleTextKeyDown;
		textBox.KeyPress += HandleTextKeyPress;
		textBox.KeyUp += HandleTextKeyUp;
		textBox.GotFocus += HandleTextGotFocus;
		textBox.LostFocus += HandleTextLostFocus;
		textBox.TextChanged += HandleTextTextChanged;
		textBox.MouseDown += HandleTextMouseDown;
		textBox.MouseMove += HandleTextMouseMove;
		textBox.MouseUp += HandleTextMouseUp;
	}
	#endregion

	#region ** overrides

	/// <summary>
	/// The native control the base class hosts is the inner TextBox.
	/// </summary>
	protected override Control HostedControl
	{
		get { return _text.TextBox; }
	}
	#endregion

	#region ** unwrapped properties

	/// <summary>
	/// Date of the committed value plus a time of day borrowed from a matching InputTimePicker (see
	/// GetTimePart).
	/// </summary>
	internal DateTime DateTimeValue
	{
		get
		{
			// Stores the active segment without resetting its edit flags, so the typed value is
			// included but editing can go on.
			if (_currentPart != null)
				_currentPart.StoreValue(false);

			return _state.ToDateTime().Add(GetTimePart());
		}
		// Setting it drops any unfinished segment input, clears the null flag and shows the new
		// date; the time of day is discarded.
		set
		{
			// leave pending text input
			ExitParseMode(false);

			IsFocusSuppressed = false;

			_datePart = value.Date;
			UpdateText();
		}
	}

	/// <summary>
	/// Date in the working state, including uncommitted edits. The getter commits the active
	/// segment first and returns today when the state is empty.
	/// </summary>
	internal DateTime DateValue
	{
		get
		{
			ExitParseMode(true);
			if (!_state.isEmpty)
				return _state.ToDateTime();

			return DateTime.Now.Date;
		}
		set
		{
			// A read-only control ignores assignments.
			if (ReadOnly)
				return;

			// Changes only when the state is empty or the date differs. The value then counts as
			// dirty, so it is committed later by AcceptPickerValue or OnValidating.
			if (_state.isEmpty || value != _state.ToDateTime())
			{
				_state.SetDateParts(value);
				_state.isEmpty = false;
				_state.isDirty = true;
				// ValueUpdated makes HandleTextTextChanged refresh an open calendar and mark the
				// picker modified.
				UpdateText(DateTimeTextChangeMode.ValueUpdated);
			}
		}
	}

	internal DateTime SelectedDate
	{
		get { return _datePart; }
	}

	/// <summary>
	/// Outside the flags tested here, the committed null flag IsFocusSuppressed is reported. While
	/// any of them is set, the working state's isEmpty is reported instead.
	/// </summary>
	internal bool IsNull
	{
		get
		{
			if (!IsHoverPending && !IsScrollingIntoView && !IsDropDownOpen)
				return IsFocusSuppressed;

			return _state.isEmpty;
		}
		set
		{
			ExitParseMode(false);

			// Leaving the null state starts from today's date rather than a stale _datePart.
			if (IsFocusSuppressed && !value)
			{
				_datePart = DateTime.Now.Date;
			}
			IsFocusSuppressed = value;
			UpdateText();
		}
	}

	/// <summary>
	/// Format spec as given; an empty or one-letter standard spec is expanded by
	/// UpdateEditingSettings.
	/// </summary>
	internal string FormatString
	{
		get { return _formatSpec; }
		set
		{
			// Null is normalized to empty, so the getter never returns null.
			if (value == null)
				value = string.Empty;
			if (value != _formatSpec)
			{
				_formatSpec = value;
				// Segments are rebuilt at once unless notifications are suppressed. The
				// format-change notification is sent in both cases.
				if (!InputComponent.SuppressNotifications)
					UpdateEditingSettings();
				InputDatePicker.NotifyFormatChanged();
			}
		}
	}

	internal HorizontalAlignment TextAlignment
	{
		get { return _adjust; }
		set
		{
			if (value != _adjust)
			{
				_adjust = value;
				// Alignment only affects styling, so the theme is reapplied.
				ReapplyTheme();
			}
		}
	}

	internal bool IsInputAccepted
	{
		get { return _inputAccepted; }
		set { _inputAccepted = value; }
	}

	internal DateTimeFormatInfo DateFormat
	{
		get { return _state.DateFormat; }
	}

	internal TextBox TextBox
	{
		get { return _text.TextBox; }
	}

	/// <summary>
	/// Read-only also disables the drop-down button, so the calendar cannot be opened.
	/// </summary>
	internal bool ReadOnly
	{
		get { return _text.ReadOnly; }
		set
		{
			MouseHandler.Enabled = !value;
			_text.ReadOnly = value;
		}
	}

	/// <summary>
	/// Maps to the text box cue banner, not to the displayed date text.
	/// </summary>
	internal string TextValue
	{
		get { return _text.CueBanner; }
		set { _text.CueBanner = value; }
	}

	internal InitialSelection InitialSelection
	{
		get { return _text.SelectionMode; }
		set { _text.SelectionMode = value; }
	}
	#endregion

	#region ** overrides

	/// <summary>
	/// -1 signals automatic sizing of _box to the layout.
	/// </summary>
	internal override int ElementHeight
	{
		get { return _box.AutoHeight ? -1 : _box.Height; }
		set { _box.Height = value; }
	}

	internal override int ElementWidth
	{
		get { return _box.AutoWidth ? -1 : _box.Width; }
		set { _box.Width = value; }
	}

	internal override Element LayoutElement
	{
		get { return _box; }
	}

	/// <summary>
	/// Always false, so the base highlight is never applied to this element.
	/// </summary>
	internal override bool IsHighlighted
	{
		get { return false; }
	}

	/// <summary>
	/// These factories give the drop-down its content and popup; ContentPanel and PopupPanel cast
	/// back to these types.
	/// </summary>
	internal override DropDownElementBase CreateContent()
	{
		return new DropDownContentPanel(this);
	}

	internal override PopupForm CreatePopup()
	{
		return new DropDownPanelPlacement(this);
	}
	#endregion

	#region ** styling

	/// <summary>
	/// Fills in a dynamic style by name. It returns true for the four names handled here and false
	/// so that other names get their default handling.
	/// </summary>
	protected override bool UpdateStyle(DynamicStyle style, Element targetElement)
	{
		InputStyle inputStyle = ((InputPanelStyles)style.Owner).InputStyle;
		StyleColorSet styles = inputStyle.ColorSet;

		DropDownMouseHandler handler = MouseHandler;

		switch (style.Name)
		{
			case "BoxElement":

				// The box always has a one-pixel border. Only its colours depend on the enabled,
				// hot, focused or open state.
				style.Border = new Thickness(1);

				if (!IsEnabled)
				{
					style.BorderBrush = styles.GetBrush(StyleColor.BoxDisabledBorder);
					style.BackBrushProvider = styles.GetBrushProvider(StyleColor.BoxDisabledBackground);
				}
				else
				{
					// The hot border is kept while IsScrollingIntoView is set (between text focus
					// and loss of focus) or while the drop-down is open, not only under the mouse.
					if (_box.IsHot || IsScrollingIntoView || IsDropDownOpen)
					{
						style.BorderBrush = styles.GetBrush(StyleColor.BoxHotBorder);
						style.BackBrushProvider = styles.GetBrushProvider(StyleColor.BoxBackground);
					}
					else
					{
						style.BorderBrush = styles.GetBrush(StyleColor.BoxBorder);
						style.BackBrushProvider = styles.GetBrushProvider(StyleColor.BoxBackground);
					}
				}
				break;

			case "ComboTextBox":

				if (IsEnabled)
				{
					style.ForeColor = InputComponent.Style.ResolveForeColor(styles[StyleColor.BoxText]);
					style.BackBrushProvider = styles.GetBrushProvider(StyleColor.BoxBackground);
				}
				else
				{
					style.ForeColor = styles[StyleColor.BoxDisabledText];
					style.BackBrushProvider = styles.GetBrushProvider(StyleColor.BoxDisabledBackground);
				}
				break;

			// The button gets a pressed background while open. When merely hot, it gets a
			// one-pixel left border that separates it from the text.
			case "DatePickerDropDown":

				if (IsDropDownOpen)
				{
					style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.ButtonPressed);
				}
				else if (handler.IsHot)
				{
					style.Border = new Thickness(1, 0, 0, 0);
					style.BorderBrush = styles.GetBrush(StyleColor.BoxHotBorder);
					style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.ButtonHot);
				}
				break;

			// The arrow glyph is recoloured per state. Open takes precedence over disabled, and
			// disabled over hot.
			case "DropDownArrow":

				if (IsDropDownOpen)
					style.BackImage = inputStyle.GlyphSet.GetColored(StyleGlyph.CalendarDropDown, styles[StyleColor.DropDownArrowPressed], false);
				else if (!handler.IsEnabled)
					style.BackImage = inputStyle.GlyphSet.GetColored(StyleGlyph.CalendarDropDown, styles[StyleColor.DropDownArrowDisabled], false);
				else if (handler.IsHot)
					style.BackImage = inputStyle.GlyphSet.GetColored(StyleGlyph.CalendarDropDown, styles[StyleColor.DropDownArrowHot], false);
				else
					style.BackImage = inputStyle.GlyphSet.GetColored(StyleGlyph.CalendarDropDown, styles[StyleColor.DropDownArrow], false);
				break;

			default:
				return false;
		}

		return true;
	}

	/// <summary>
	/// Styling path for InputPanelStyles. It sets IsClickPending so that OnHotChanged only
	/// repaints, because the dynamic styles from UpdateStyle handle hot states on this path.
	/// </summary>
	internal override void ApplyStyles(InputPanelStyles styles)
	{
		if (!IsClickPending)
		{
			IsClickPending = true;
			// Turns off the DynamicStyle flag on MouseHandler, once, when this path is first
			// taken.
			MouseHandler.SetFlags(Element.ElementFlags.DynamicStyle, false);
		}

		ApplyComponentSize();

		InputStyle inputStyle = styles.InputStyle;
		InputStyleAdapter adapter = InputComponent.Style;

		base.Style = adapter.ApplyElementStyle(this, styles[XCoreStyles.TopAlignedContents]);

		_box.Style = styles[XCoreStyles.BoxElement];

		Style textStyle = adapter.ApplyFontOverrides(styles[XElementStyles.ComboTextBox], true);
		// Maps TextAlignment to style alignment. Left becomes Near, Right becomes Far, and any
		// other value becomes Center.
		switch (_adjust)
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
		_text.Style = textStyle;

		MouseHandler.Style = styles[XElementStyles.DatePickerDropDown];

		_glyph.Style = styles[XCoreStyles.DropDownArrow];
		// The glyph size comes from the scaled calendar glyph, enlarged by the glyph style's own
		// insets.
		_glyph.Size = _glyph.Style.Inflate(styles.ScaleSize(inputStyle.GlyphSet.GetSize(StyleGlyph.CalendarDropDown)));
	}

	/// <summary>
	/// Themed styling path. It clears IsClickPending so OnHotChanged swaps the theme images by
	/// hand.
	/// </summary>
	internal override void ApplyStyles(StyleHost.StyleSet styles)
	{
		IsClickPending = false;

		ApplyComponentSize();

		InputStyleAdapter adapter = InputComponent.Style;

		base.Style = adapter.ApplyToAllStates(styles[CoreStyles.TopAlignedElement]);
		GetPaddedStyle();

		_box.Style = styles[CoreStyles.OuterElement];

		// A clone is used so the vertical and horizontal alignment change only the text style, not
		// the shared adapter.
		InputStyleAdapter textAdapter = adapter.CreateClone();
		textAdapter.VerticalAlignment = InputContentAlignment.Near;
		switch (TextAlignment)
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

		// Normal, disabled and hot text-area images come from the theme. OnHotChanged later swaps
		// BackImage between the normal and active images.
		Style textStyle = textAdapter.ApplyToAllStates(styles[ComboBoxStyles.TextArea]);
		textStyle.BackImage = styles.Theme.TextAreaNormalImage;
		textStyle.Disabled.BackImage = styles.Theme.TextAreaDisabledImage;
		textStyle.Hot.BackImage = styles.Theme.TextAreaActiveImage;
		_text.Style = textStyle;

		Style dropDownPartStyle = styles[CoreStyles.DropDownDateElement].Clone();
		dropDownPartStyle.BackImage = styles.Theme.ComboDropDownNormalImage;
		dropDownPartStyle.Hot.BackImage = styles.Theme.ComboDropDownHotImage;
		dropDownPartStyle.Pressed.BackImage = styles.Theme.ComboDropDownPressedImage;
		dropDownPartStyle.Disabled.BackImage = styles.Theme.ComboDropDownDisabledImage;
		MouseHandler.Style = dropDownPartStyle;
		// The drop-down part width is a fixed value scaled for the current DPI.
		MouseHandler.Width = styles.ScaleValue(30);

		_glyph.Style = styles[CoreStyles.DropDownDateArrow];
		_glyph.Size = styles.ScaleSize(_glyph.Style.BackImage.Size);
	}

	/// <summary>
	/// Refreshes hot visuals. On the dynamic-style path it only repaints; on the themed path it
	/// swaps the images and the text background between hot and normal.
	/// </summary>
	internal override void OnHotChanged()
	{
		if (IsClickPending)
		{
			Invalidate();
			return;
		}

		Style dropDownStyle = MouseHandler.Style;
		Style textStyle = _text.Style;
		C1.Win.BrataRel.BrataRel panel = InputComponent.InputPanel;
		// Skipped until the input panel and both styles exist, that is, until
		// ApplyStyles(StyleSet) has run.
		if (panel != null && dropDownStyle != null && textStyle != null)
		{
			StyleHost.StyleSet styles = panel.PointerState;
			Style textAreaStyle = styles[ComboBoxStyles.TextArea];
			if (_box.IsHot || IsScrollingIntoView || IsDropDownOpen)
			{
				dropDownStyle.BackImage = styles.Theme.ComboDropDownEditorHotImage;
				textStyle.BackImage = styles.Theme.TextAreaActiveImage;
				textStyle.BackBrush = textAreaStyle.Hot.BackBrush;
			}
			else
			{
				dropDownStyle.BackImage = styles.Theme.ComboDropDownNormalImage;
				textStyle.BackImage = styles.Theme.TextAreaNormalImage;
				textStyle.BackBrush = textAreaStyle.BackBrush;
			}
			Invalidate();
		}
	}

	protected override void OnStateChanged(Element.ElementFlags flags)
	{
		base.OnStateChanged(flags);
		// Skipped until Initialize has created _text. It repaints when Enabled XOR the Disabled
		// bit in flags is true.
		if (_text != null && Enabled ^ ((flags & Element.ElementFlags.Disabled) == Element.ElementFlags.Disabled))
			Invalidate();
	}
	#endregion

	#region ** other stuff

	/// <summary>
	/// Commits the active segment and then validates only if something is dirty or IsTooltipShown
	/// is set. On cancel the flags are restored, so validation runs again next time.
	/// </summary>
	public override void OnValidating(CancelEventArgs e)
	{
		ExitParseMode(true);
		Validated = true;
		if (_state.isDirty || IsTooltipShown)
		{
			IsTooltipShown = false;
			base.OnValidating(e);
			if (e.Cancel)
			{
				IsTooltipShown = true;
				Validated = false;
				return;
			}
			// A dirty value is committed to _datePart only after validation passes.
			if (_state.isDirty)
				assignImpl();
		}
	}

	/// <summary>
	/// Arrow, Delete, Home and End are claimed while editable, so they reach HandleTextKeyDown
	/// instead of moving focus.
	/// </summary>
	public override bool IsInputKey(Keys keyData)
	{
		if (!ReadOnly)
		{
			switch (keyData)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.Delete:
				case Keys.Home:
				case Keys.End:
					return true;
			}
		}

		// Return and Escape are claimed only while the text is focused with a dirty value, so
		// HandleTextKeyDown can commit or cancel it.
		if (IsScrollingIntoView && _state.isDirty &&
			(keyData == Keys.Return || keyData == Keys.Escape))
		{
			return true;
		}
		return base.IsInputKey(keyData);
	}

	/// <summary>
	/// Commits the active segment and rebuilds the calendar grid so the popup opens on the current
	/// working date.
	/// </summary>
	internal override void OnPopupOpening()
	{
		ExitParseMode(true);
		ContentPanel.Content.BuildGrid(true);
		base.OnPopupOpening();
	}

	/// <summary>
	/// Moves focus into the calendar content and refreshes the hot look; ResumeTooltips returns
	/// focus to the text with its initial selection.
	/// </summary>
	internal override void SuspendTooltips()
	{
		base.SuspendTooltips();
		ContentPanel.Content.Focus();
		OnHotChanged();
	}

	internal override void ResumeTooltips()
	{
		base.ResumeTooltips();
		_text.ApplyInitialSelection();
		OnHotChanged();
	}

	/// <summary>
	/// The component GotFocus event is raised only when focus did not come back from the popup and
	/// the panel has no pending lost-focus. The text box always receives focus.
	/// </summary>
	public override void OnGotFocus(EventArgs e)
	{
		base.OnGotFocus(e);
		if (Popup == null || !Popup.FocusMarked)
		{
			C1.Win.BrataRel.BrataRel panel = HostControl as C1.Win.BrataRel.BrataRel;
			if (panel == null || !panel.IsLostFocusPending)
				InputComponent.RaiseGotFocus();
		}
		_text.TextBox.Focus();
	}

	/// <summary>
	/// LostFocus is raised on the component unless the popup holds focus. The element-level event
	/// is always raised.
	/// </summary>
	public override void OnLostFocus(EventArgs e)
	{
		if (Popup == null || !Popup.FocusMarked)
			InputComponent.RaiseLostFocus();
		RaiseLostFocus(e);
	}

	// mouse wheel
	internal override bool TryHandleMouseDown(MouseEventArgs e)
	{
		// Wheel down steps the active segment down and wheel up steps it up. A zero delta returns
		// false without changes.
		if (e.Delta < 0)
		{
			// mouse wheel down -> date down
			return DoDateDown();
		}
		// mouse wheel up -> date up
		return e.Delta > 0 && DoDateUp();
	}

	/// <summary>
	/// A layout change rebuilds the segments, since culture settings may have changed.
	/// </summary>
	internal override void OnLayoutChanged()
	{
		UpdateEditingSettings();
	}

	/// <summary>
	/// Closing the calendar commits the segment and, if the value is dirty, validates and assigns
	/// it. DoPicker runs only if validation was not cancelled.
	/// </summary>
	internal void ClosePopup()
	{
		IsDropDownOpen = false;

		// update the parts from the text
		ExitParseMode(true);

		bool accepted = true;
		if (_state.isDirty)
		{
			accepted = AcceptPickerValue(true);
		}

		if (accepted)
		{
			InputDatePicker.DoPicker();
		}
	}

	/// <summary>
	/// Closes the drop-down without keeping edits: the segment is dropped and a dirty value is
	/// replaced by the committed one. This follows the same path as Escape in HandleTextKeyDown.
	/// </summary>
	internal void CopyToolTipSettings()
	{
		IsDropDownOpen = false;

		// drop the parts typed so far
		ExitParseMode(false);
		if (_state.isDirty)
		{
			CancelPickerValue();

			// With IsTooltipShown set, validation is raised again without assigning a value.
			if (IsTooltipShown)
			{
				AcceptPickerValue(false);
			}
		}
	}
	#endregion

	#region ** picker interface

	DropDownContentPanel ContentPanel
	{
		get { return (DropDownContentPanel)Content; }
	}

	DropDownPanelPlacement PopupPanel
	{
		get { return (DropDownPanelPlacement)Popup; }
	}

	internal InputDatePicker InputDatePicker
	{
		get { return (InputDatePicker)InputComponent; }
	}
	#endregion

	#region ** helper methods

	/// <summary>
	/// Finds the first binding of Value or BoundValue that has a data source and member. It then
	/// looks on the same panel for an InputTimePicker bound through BoundValue to the same source
	/// and member, and returns its time of day if it is not null; otherwise it returns zero.
	/// </summary>
	TimeSpan GetTimePart()
	{
		object dataSource = null;
		string bindingMember = null;

		foreach (Binding binding in InputComponent.DataBindings)
		{
			if (binding.IsBinding &&
				(binding.PropertyName == "BoundValue" || binding.PropertyName == "Value"))
			{
				dataSource = binding.DataSource;
				bindingMember = binding.BindingMemberInfo.BindingMember;
				// The loop stops at the first binding that has both a source and a member; a later
				// match does not override it.
				if (dataSource != null && bindingMember != null)
					break;
			}
		}

		if (dataSource != null &&
			 bindingMember != null)
		{
			C1.Win.BrataRel.BrataRel panel = InputComponent.InputPanel;
			if (panel != null)
			{
				for (int n = 0; n < panel.Items.Count; ++n)
				{
					InputTimePicker inputTimePicker = panel.Items[n] as InputTimePicker;
					if (inputTimePicker == null)
						continue;

					// Check that two pickers are bound to the same data source and
					// the same data member.
					bool bindingsMatch = false;
					foreach (Binding binding in inputTimePicker.DataBindings)
					{
						if (binding.PropertyName == "BoundValue" &&
							 binding.IsBinding)
						{
							object possibleDataSource = binding.DataSource;
							string possibleBindingMember = binding.BindingMemberInfo.BindingMember;

							if (possibleDataSource == dataSource &&
								 possibleBindingMember == bindingMember)
							{
								bindingsMatch = true;
								break;
							}
						}
					}

					if (bindingsMatch &&
						 !inputTimePicker.ValueIsNull)
					{
						return inputTimePicker.TimeElement.CurrentTimeOfDay;
					}
				}
			}
		}
		return TimeSpan.Zero;
	}

	/// <summary>
	/// Despite its name, this never leaves parse mode. It gives an empty, editable control today's
	/// date, marked dirty, and returns true when it did, so callers know the text needs a refresh.
	/// </summary>
	bool DiscardParseMode()
	{
		bool updateText = false;

		// a nulled widget gets today's date before editing
		if (_state.isEmpty &&
			!ReadOnly)
		{
			_state.SetDateParts(DateTime.Now);
			_state.isEmpty = false;
			_state.isDirty = true;
			updateText = true;
		}
		return updateText;
	}

	/// <summary>
	/// Resets the working state from the committed _datePart and null flag (isDirty becomes false)
	/// and redraws.
	/// </summary>
	void UpdateText()
	{
		_state.SetValue(_datePart, IsFocusSuppressed);
		UpdateText(DateTimeTextChangeMode.ValueUpdated);
	}

	/// <summary>
	/// Sets _textChangeMode only for the duration of the Text assignment, so HandleTextTextChanged
	/// can tell this change from user typing.
	/// </summary>
	void UpdateText(DateTimeTextChangeMode changeMode)
	{
		if (_state.isEmpty)
		{
			_textChangeMode = changeMode;
			_text.Text = string.Empty;
			_textChangeMode = DateTimeTextChangeMode.Unknown;
			return;
		}

		StringBuilder builder = new StringBuilder();

		// Each AppendTo records its segment's start and length in the new text. The selection
		// below and EnterPartAt depend on those offsets.
		for (int n = 0; n < _parseParts.Count; ++n)
		{
			_parseParts[n].AppendTo(builder);
		}

		_textChangeMode = changeMode;
		_text.Text = builder.ToString();
		_textChangeMode = DateTimeTextChangeMode.Unknown;

		// Selecting the active segment's range is what highlights it. Without a segment the caret
		// goes to the start.
		if (_currentPart != null)
			TextBox.Select(_currentPart.start, _currentPart.length);
		else
			TextBox.Select(0, 0);
	}

	// update widget values
	bool DoDateDown()
	{
		// Steps the active segment down, entering the first segment if none is active. When the
		// control was empty, the first step only fills in today's date and does not decrement.
		bool updated = false;
		if (!ReadOnly)
		{
			bool updateText = DiscardParseMode();
			if (_currentPart == null)
				EnterFirstPart();
			if (!updateText)
			{
				if (_currentPart != null)
				{
					_currentPart.Decrement();
				}
			}

			// update text
			UpdateText(DateTimeTextChangeMode.ValueUpdated);

			updated = true;
		}
		return updated;
	}

	/// <summary>
	/// Mirror of DoDateDown. On an empty control the first step shows today instead of today plus
	/// one.
	/// </summary>
	bool DoDateUp()
	{
		bool updated = false;
		if (!ReadOnly)
		{
			bool updateText = DiscardParseMode();
			if (_currentPart == null)
				EnterFirstPart();
			if (!updateText)
			{
				if (_currentPart != null)
				{
					_currentPart.Increment();
				}
			}

			// update text
			UpdateText(DateTimeTextChangeMode.ValueUpdated);

			updated = true;
		}
		return updated;
	}

	/// <summary>
	/// commit true writes the segment's typed value into _state; false drops it. Either way parse
	/// mode ends.
	/// </summary>
	void ExitParseMode(bool commit)
	{
		if (_currentPart != null)
		{
			_currentPart.Deactivate(commit);
			_currentPart = null;
		}
	}

	/// <summary>
	/// Activates the first selectable segment; day-name and literal segments are skipped.
	/// </summary>
	void EnterFirstPart()
	{
		for (int n = 0; n < _parseParts.Count; ++n)
		{
			_currentPart = _parseParts[n];
			if (_currentPart.IsSelectable)
			{
				// got one
				_currentPartIndex = n;
				_currentPart.Activate();
				return;
			}
		}

		// got none - should not occur
		_currentPartIndex = -1;
		_currentPart = null;
	}

	void EnterLastPart()
	{
		for (int n = _parseParts.Count - 1; n >= 0; --n)
		{
			_currentPart = _parseParts[n];
			if (_currentPart.IsSelectable)
			{
				// got one
				_currentPartIndex = n;
				_currentPart.Activate();
				return;
			}
		}

		// got none - should not occur
		_currentPartIndex = -1;
		_currentPart = null;
	}

	/// <summary>
	/// Moves to the next selectable segment, committing the current one. Past the end, wrap true
	/// returns to the first segment and false reactivates the last one, so auto-advance after the
	/// final segment keeps it selected.
	/// </summary>
	void EnterNextPart(bool wrap)
	{
		if (_currentPart == null)
		{
			EnterFirstPart();
			return;
		}

		for (int n = _currentPartIndex + 1; n < _parseParts.Count; ++n)
		{
			if (_parseParts[n].IsSelectable)
			{
				// got one
				ExitParseMode(true);
				_currentPart = _parseParts[n];
				_currentPartIndex = n;
				_currentPart.Activate();
				return;
			}
		}

		// got none
		ExitParseMode(true);
		if (wrap)
			EnterFirstPart();
		else
			EnterLastPart();
	}

	/// <summary>
	/// Mirror of EnterNextPart going backwards. Past the start, wrap false reactivates the first
	/// segment.
	/// </summary>
	void EnterPreviousPart(bool wrap)
	{
		if (_currentPart == null)
		{
			EnterLastPart();
			return;
		}

		for (int n = _currentPartIndex - 1; n >= 0; --n)
		{
			if (_parseParts[n].IsSelectable)
			{
				// got one
				ExitParseMode(true);
				_currentPart = _parseParts[n];
				_currentPartIndex = n;
				_currentPart.Activate();
				return;
			}
		}

		// got none
		ExitParseMode(true);
		if (wrap)
			EnterLastPart();
		else
			EnterFirstPart();
	}

	/// <summary>
	/// Picks the first selectable segment whose end offset is at or after position. For example, in
	/// "05.03.2024" the ends are 2, 3, 5, 6 and 10, so offset 4 selects the month and offset 2 the
	/// day.
	/// </summary>
	void EnterPartAt(int position)
	{
		int currentPosition = 0;
		for (int n = 0; n < _parseParts.Count; ++n)
		{
			DateSegment part = _parseParts[n];
			currentPosition += part.length;
			if (position <= currentPosition &&
				 part.IsSelectable)
			{
				// Clicking inside the segment already active keeps its unfinished input.
				if (part == _currentPart)
					break;

				// got it
				ExitParseMode(true);
				_currentPart = part;
				_currentPartIndex = n;
				_currentPart.Activate();
				break;
			}
		}
		// Redraws with TextUpdated so the new segment gets selected without the value counting as
		// modified.
		UpdateText(DateTimeTextChangeMode.TextUpdated);
	}

	/// <summary>
	/// Keeps an open calendar in step with the value edited in the text.
	/// </summary>
	void OnValueUpdated()
	{
		if (IsDropDownOpen)
		{
			ContentPanel.Content.BuildGrid(true);
			Popup.SyncWithInputPanel();
		}
	}
	#endregion

	#region ** event listeners on _text

	void HandleTextClick(object sender, EventArgs e)
	{
		InputComponent.RaiseClick(true);
	}

	void HandleTextDoubleClick(object sender, EventArgs e)
	{
		InputComponent.RaiseDoubleClick(true);
	}

	/// <summary>
	/// Branches on _textChangeMode. Unknown means the user changed the text directly, and the text
	/// is re-parsed as a whole. ValueUpdated means segment editing changed the value. TextUpdated
	/// only updates the data source.
	/// </summary>
	void HandleTextTextChanged(object sender, EventArgs e)
	{
		InputComponent.UpdateDataSource();

		if (_textChangeMode == DateTimeTextChangeMode.Unknown)
		{
			DateTime pickerDateTime;

			string text = TextBox.Text;
			// Cleared text makes the control null. While the text is focused the change is kept in
			// _state as dirty and left uncommitted.
			if (text.Length == 0)
			{
				if (!IsScrollingIntoView)
				{
					IsNull = true;
				}
				else
				{
					ExitParseMode(false);
					_state.isEmpty = true;
					_state.isDirty = true;
					InputDatePicker.MarkPickerModified();
				}
			}
			else if (DateTime.TryParse(text, DateFormat, DateTimeStyles.NoCurrentDateDefault, out pickerDateTime))
			{
				if (!IsScrollingIntoView)
				{
					DateTimeValue = pickerDateTime;
				}
				else
				{
					ExitParseMode(false);
					_state.SetValue(pickerDateTime, false);
					_state.isDirty = true;
					InputDatePicker.MarkPickerModified();
					_text.ApplyInitialSelection();
				}
			}
			else
			{
				// restore the original text
				UpdateText(DateTimeTextChangeMode.TextUpdated);
			}
		}
		else if (_textChangeMode == DateTimeTextChangeMode.ValueUpdated)
		{
			OnValueUpdated();
			InputDatePicker.MarkPickerModified();
		}
	}

	void HandleTextKeyDown(object sender, KeyEventArgs e)
	{
		// The component sees the key first and can cancel the built-in handling by setting
		// Handled.
		InputComponent.RaiseKeyDown(e);
		if (e.Handled)
			return;

		Keys key = e.KeyData;
		switch (key)
		{
			case Keys.Return:

				// Return commits the segment and, if dirty, validates and assigns the value.
				ExitParseMode(true);
				if (_state.isDirty)
					AcceptPickerValue(true);
				e.Handled = true;
				break;

			case Keys.Escape:

				// Escape drops the segment and restores the committed value. With IsTooltipShown
				// set, validation is raised again without assigning.
				ExitParseMode(false);
				if (_state.isDirty)
				{
					CancelPickerValue();

					if (IsTooltipShown)
					{
						AcceptPickerValue(false);
					}
				}
				e.Handled = true;
				break;

			case Keys.Up:

				DoDateUp();
				e.Handled = true;
				break;

			case Keys.Down:

				DoDateDown();
				e.Handled = true;
				break;

			// Left and Right wrap around the selectable segments and redraw to select the new one.
			case Keys.Right:
				if (!ReadOnly)
				{
					EnterNextPart(true);
					UpdateText(DateTimeTextChangeMode.ValueUpdated);
					e.Handled = true;
				}
				break;

			case Keys.Left:
				if (!ReadOnly)
				{
					EnterPreviousPart(true);
					UpdateText(DateTimeTextChangeMode.ValueUpdated);
					e.Handled = true;
				}
				break;

			// Home and End commit the segment and fill an empty control with today before jumping
			// to the first or last segment.
			case Keys.Home:
				if (!ReadOnly)
				{
					ExitParseMode(true);
					DiscardParseMode();
					EnterFirstPart();
					UpdateText(DateTimeTextChangeMode.ValueUpdated);
					e.Handled = true;
				}
				break;

			case Keys.End:
				if (!ReadOnly)
				{
					ExitParseMode(true);
					DiscardParseMode();
					EnterLastPart();
					UpdateText(DateTimeTextChangeMode.ValueUpdated);
					e.Handled = true;
				}
				break;

			case Keys.Delete:
				// Delete nulls the control only when the whole text is selected from offset 0.
				if (!ReadOnly &&
					TextBox.SelectionStart == 0)
				{
					int textLength = TextBox.Text.Length;
					if (textLength > 0 &&
						TextBox.SelectionLength == textLength)
					{
						// the entire text is selected - the widget is nulled
						ExitParseMode(false);
						_state.isEmpty = true;
						_state.isDirty = true;
						UpdateText(DateTimeTextChangeMode.ValueUpdated);
					}
				}
				e.Handled = true;		// consume delete here always
				break;

			// F4 and Alt+Down open the drop-down through the button unless read-only.
			case Keys.F4:
			case Keys.Alt | Keys.Down:
				if (ReadOnly)
					break;
				MouseHandler.Activate();
				e.Handled = true;
				break;

			// Ctrl+A leaves parse mode and applies the configured initial selection rather than
			// the native select-all.
			case Keys.A | Keys.Control:

				// select all
				ExitParseMode(true);
				_text.ApplyInitialSelection();
				e.Handled = true;
				break;
		}
	}

	void HandleTextKeyPress(object sender, KeyPressEventArgs e)
	{
		InputComponent.RaiseKeyPress(e);
		if (e.Handled)
			return;

		// handle stuffs defined as KeyPress events
		int keyChar = e.KeyChar;
		// These characters are already handled in HandleTextKeyDown, so the text box must not
		// insert them.
		switch (keyChar)
		{
			case 1:		// Ctrl+A
			case 13:	// Enter
			case 27:	// Escape

				e.Handled = true;
				return;
		}

		// Ctrl+C
		if (keyChar == 3 || ReadOnly)
			return;

		// handle typed text if the widget is not nulled
		if (_state.isEmpty && char.IsControl(e.KeyChar))
			return;

		// make sure the text is in sync with what is to be expected from the parse mode data after the change
		DiscardParseMode();

		// enter the parse mode if not yet in it
		if (_currentPart == null)
			EnterFirstPart();

		// let the part handle the key press
		if (_currentPart != null)
		{
			// Compact means the segment took the key and waits for more. Expanded means it is
			// complete, and the next segment is entered. Default means it did not take the key.
			PanelMode result = _currentPart.HandleKeyPress(e);
			if (result == PanelMode.Compact)
			{
				// the part took the key and waits for more
				_state.isDirty = true;
				e.Handled = true;
			}
			else if (result == PanelMode.Expanded)
			{
				// the part is complete, move to next part automatically
				_state.isDirty = true;
				EnterNextPart(false);
				e.Handled = true;
			}
			else
			{
				// not handled
				if (char.IsControl(e.KeyChar))
				{
					// An unhandled Backspace is swallowed so the text box cannot delete segment
					// text.
					if (keyChar == (int)Keys.Back)
						e.Handled = true;
					return;
				}

				// A character the active segment rejects can start the next segment. For example,
				// in "dd.MM.yyyy" typing "1" then "." commits day 1 and moves past the literal to
				// the month.
				if (_currentPartIndex + 1 < _parseParts.Count)
				{
					// see if it wants to be entered by this key
					DateSegment nextPart = _parseParts[_currentPartIndex + 1];
					if (nextPart.AcceptsChar(e.KeyChar))
					{
						EnterNextPart(false);
						e.Handled = true;
					}
				}
			}
		}

		// update the text appearance
		UpdateText(DateTimeTextChangeMode.ValueUpdated);
	}

	/// <summary>
	/// Key-up has no editing role; it is only forwarded to the component.
	/// </summary>
	void HandleTextKeyUp(object sender, KeyEventArgs e)
	{
		InputComponent.RaiseKeyUp(e);
	}

	void HandleTextGotFocus(object sender, EventArgs e)
	{
		// Focus that was requested here, or that comes back from the popup, needs no selection
		// handling.
		if (IsFocusRequested || (Popup != null && Popup.FocusMarked))
			return;

		if (!IsPopupSuppressed && TakeFocus())
			return;

		// IsScrollingIntoView marks that the text has focus and drives the hot styling;
		// HandleTextLostFocus clears it.
		if (!IsScrollingIntoView)
		{
			IsScrollingIntoView = true;
			OnHotChanged();
		}

		if (IsSettingFocus || IsDropDownOpen)
		{
			IsValidating = false;
		}
		else
		{
			// Focus from the keyboard applies the initial selection at once. Focus from a click
			// sets IsValidating, so the mouse handlers apply it on mouse-up instead of entering a
			// segment.
			if (!InputUtil.IsMouseDownInControl(TextBox))
			{
				_text.ApplyInitialSelection();
			}
			else
			{
				IsValidating = true;
			}
		}
	}

	void HandleTextLostFocus(object sender, EventArgs e)
	{
		if (IsPopupSuppressed || (Popup != null && Popup.FocusMarked))
			return;

		// The active segment is committed on focus loss unless IsOpening is set.
		if (!IsOpening)
		{
			ExitParseMode(true);
		}

		TextBox.Select(0, 0);

		if (IsScrollingIntoView)
		{
			IsScrollingIntoView = false;
			OnHotChanged();
		}
	}

	void HandleTextMouseDown(object sender, MouseEventArgs e)
	{
		// The mouse event is forwarded to the panel first.
		RaisePanelMouseDown(e, TextBox);

		IsSelectionChanged = false;

		if (e.Button == MouseButtons.Left)
		{
			IsLayoutPending = true;

			if (!IsValidating)
			{
				// A double click leaves parse mode, fills an empty control with today and applies
				// the initial selection. IsSelectionChanged makes mouse-up apply it again over the
				// native word selection.
				if (e.Clicks > 1)
				{
					ExitParseMode(true);
					if (DiscardParseMode())
						UpdateText(DateTimeTextChangeMode.ValueUpdated);

					_text.ApplyInitialSelection();
					IsSelectionChanged = true;
					return;
				}
				else if (!_state.isEmpty)
				{
					// A single click enters the segment under the caret offset the text box
					// reports.
					int offset = TextBox.SelectionStart;
					EnterPartAt(offset);
				}
			}
		}
	}

	void HandleTextMouseMove(object sender, MouseEventArgs e)
	{
		RaisePanelMouseMove(e, TextBox);
	}

	void HandleTextMouseUp(object sender, MouseEventArgs e)
	{
		RaisePanelMouseUp(e, TextBox);

		// IsLayoutPending pairs this left-button release with the mouse-down handled above.
		if (IsLayoutPending && e.Button == MouseButtons.Left)
		{
			IsLayoutPending = false;

			if (IsValidating || IsSelectionChanged)
			{
				_text.ApplyInitialSelection();
				IsSelectionChanged = false;
			}
			else if (!_state.isEmpty)
			{
				// Redrawing reselects the whole active segment and replaces the range selected by
				// the mouse.
				UpdateText(DateTimeTextChangeMode.TextUpdated);
			}
		}
		// Cleared after every mouse-up, so only the click that gave focus skips segment selection.
		IsValidating = false;
	}
	#endregion

	#region ** private stuffs

	#region - date state

	// holds all parse-time values important to the whole parse process
	private class DateState
	{
		/// <summary>
		/// Kept from the culture to compare typed characters and month names without regard to
		/// case.
		/// </summary>
		private TextInfo _textInfo;
		private DateTimeFormatInfo _dateTimeFormat;

		/// <summary>
		/// Last date accepted by SetDateParts. StoreValue falls back to it when the parts form no
		/// valid date.
		/// </summary>
		internal DateTime dateValue;
		internal int year;
		internal int month;
		internal int day;
		internal DayOfWeek dayOfWeek;
		/// <summary>
		/// Set by UpdateEditingSettings when a day-of-month segment precedes the month, so a day
		/// can be typed before its month is known.
		/// </summary>
		internal bool hasDayOfMonth;
		/// <summary>
		/// Set when a year segment precedes the month; day and month searches then stay within the
		/// current year.
		/// </summary>
		internal bool hasYear;
		internal bool isEmpty;
		internal bool isDirty;

		/// <summary>
		/// Starts from the current culture with an empty value.
		/// </summary>
		internal DateState()
		{
			SetCulture(CultureInfo.CurrentCulture);
			SetValue(DateTime.MinValue, true);
		}

		internal TextInfo TextInfo
		{
			get { return _textInfo; }
		}

		internal DateTimeFormatInfo DateFormat
		{
			get { return _dateTimeFormat; }
		}

		internal Calendar Calendar
		{
			get { return _dateTimeFormat.Calendar; }
		}

		internal void SetCulture(CultureInfo ci)
		{
			this._textInfo = ci.TextInfo;
			// A clone, so the segments use a private copy of the culture's formats.
			this._dateTimeFormat = (DateTimeFormatInfo)ci.DateTimeFormat.Clone();
		}

		/// <summary>
		/// Replaces every part and clears isDirty; nullWidget decides whether the state counts as
		/// empty.
		/// </summary>
		internal void SetValue(DateTime dateTime, bool nullWidget)
		{
			SetDateParts(dateTime);
			isEmpty = nullWidget;
			isDirty = false;
		}

		/// <summary>
		/// Clamps the date to the calendar's supported range and splits it into calendar-specific
		/// year, month, day and weekday.
		/// </summary>
		internal void SetDateParts(DateTime dateTime)
		{
			Calendar cal = Calendar;
			// validate just once - forbid DateTime'd which are not valid in the current calendar
			if (dateTime < cal.MinSupportedDateTime)
				dateTime = cal.MinSupportedDateTime;
			else if (dateTime > cal.MaxSupportedDateTime)
				dateTime = cal.MaxSupportedDateTime;

			dateValue = dateTime;
			year = cal.GetYear(dateTime);
			month = cal.GetMonth(dateTime);
			day = cal.GetDayOfMonth(dateTime);
			dayOfWeek = cal.GetDayOfWeek(dateTime);
		}

		/// <summary>
		/// An empty state yields DateTime.MinValue. An invalid year/month/day combination makes
		/// Calendar.ToDateTime throw ArgumentOutOfRangeException, which DateSegment.StoreValue
		/// catches.
		/// </summary>
		internal DateTime ToDateTime()
		{
			if (!isEmpty)
				return Calendar.ToDateTime(year, month, day, 0, 0, 0, 0, 0);

			return DateTime.MinValue;
		}

		internal bool CharsEqualIgnoreCase(char s1, char s2)
		{
			// Compares characters after upper-casing them with the culture's TextInfo, so case
			// does not matter.
			return s1 == s2 || _textInfo.ToUpper(s1) == _textInfo.ToUpper(s2);
		}
	}
	#endregion

	#region - mini part classes

	/// <summary>
	/// Base of the display segments. Each renders itself into the text, records its offset and
	/// length, and may accept keys while active.
	/// </summary>
	private abstract class DateSegment
	{
		protected DateSegment()
		{}

		internal DateState dateState;
		/// <summary>
		/// Set by AppendTo on each redraw; used for selection and by EnterPartAt.
		/// </summary>
		internal int start;
		internal int length;

		/// <summary>
		/// All boolean segment flags are packed here. Each FlagBits value is a separate bit mask
		/// for BitVector32.
		/// </summary>
		BitVector32 _flags;
		enum FlagBits
		{
			IsSelectable = 1,
			IsActive = 2,
			IsEdited = 4,
			IsPendingDigit = 8,
			IsAbbreviated = 0x10,
			IsZeroPadded = 0x20,
			IsNumeric = 0x40,
			IsTyping = 0x80,
			FourDigitYear = 0x100
		}

		internal abstract void AppendTo(StringBuilder builder);

		internal bool IsSelectable
		{
			get { return _flags[(int)FlagBits.IsSelectable]; }
			set { _flags[(int)FlagBits.IsSelectable] = value; }
		}

		internal bool IsActive
		{
			get { return _flags[(int)FlagBits.IsActive]; }
			set { _flags[(int)FlagBits.IsActive] = value; }
		}

		internal bool IsEdited
		{
			get { return _flags[(int)FlagBits.IsEdited]; }
			set { _flags[(int)FlagBits.IsEdited] = value; }
		}

		internal bool IsPendingDigit
		{
			get { return _flags[(int)FlagBits.IsPendingDigit]; }
			set { _flags[(int)FlagBits.IsPendingDigit] = value; }
		}

		internal bool IsAbbreviated
		{
			get { return _flags[(int)FlagBits.IsAbbreviated]; }
			set { _flags[(int)FlagBits.IsAbbreviated] = value; }
		}

		internal bool IsZeroPadded
		{
			get { return _flags[(int)FlagBits.IsZeroPadded]; }
			set { _flags[(int)FlagBits.IsZeroPadded] = value; }
		}

		internal bool IsNumeric
		{
			get { return _flags[(int)FlagBits.IsNumeric]; }
			set { _flags[(int)FlagBits.IsNumeric] = value; }
		}

		internal bool IsTyping
		{
			get { return _flags[(int)FlagBits.IsTyping]; }
			set { _flags[(int)FlagBits.IsTyping] = value; }
		}

		internal bool FourDigitYear
		{
			get { return _flags[(int)FlagBits.FourDigitYear]; }
			set { _flags[(int)FlagBits.FourDigitYear] = value; }
		}

		/// <summary>
		/// Entering a segment starts a fresh edit with no pending leading zero.
		/// </summary>
		internal virtual void Activate()
		{
			IsActive = true;
			IsEdited = false;
			IsPendingDigit = false;
		}

		internal virtual void Deactivate(bool commit)
		{
			if (commit)
				StoreValue(true);

			IsActive = false;
			IsEdited = false;
			IsPendingDigit = false;
		}

		internal void ResetFlags()
		{
			IsActive = false;
			IsEdited = false;
			IsPendingDigit = false;
		}

		/// <summary>
		/// Rebuilds a date from the state parts and splits it again, so overflowing parts are
		/// normalized. If the parts form no valid date, the last valid date is kept.
		/// </summary>
		internal virtual void StoreValue(bool reset)
		{
			if (reset)
			{
				IsEdited = false;
			}

			DateTime changedDateTime;
			try
			{
				changedDateTime = dateState.ToDateTime();
			}
			catch (ArgumentOutOfRangeException)
			{
				// restore the original value (so that the textbox contents don't run away)
				changedDateTime = dateState.dateValue;
			}

			dateState.SetDateParts(changedDateTime);

			IsPendingDigit = false;
		}

		internal virtual void Increment()
		{
		}

		internal virtual void Decrement()
		{
		}

		internal virtual PanelMode HandleKeyPress(KeyPressEventArgs e)
		{
			return PanelMode.Default;
		}

		internal virtual bool AcceptsChar(char keyChar)
		{
			return false;
		}
	}

	/// <summary>
	/// Fixed text from the format, such as quoted or escaped characters and punctuation. It is
	/// never selectable.
	/// </summary>
	private class LiteralSegment : DateSegment
	{
		internal LiteralSegment(string separator)
		{
			_separator = separator;
		}

		string _separator;

		internal override void AppendTo(StringBuilder builder)
		{
			start = builder.Length;
			builder.Append(_separator);
			length = builder.Length - start;
		}

		/// <summary>
		/// Matches the separator's first character or, after leading white space, its first
		/// non-space character. With " - ", typing '-' is accepted.
		/// </summary>
		internal override bool AcceptsChar(char keyChar)
		{
			if (String.IsNullOrEmpty(_separator))
				return false;

			if (dateState.CharsEqualIgnoreCase(keyChar, _separator[0]))
				return true;

			// skip leading white space
			if (Char.IsWhiteSpace(_separator, 0))
			{
				int found = 1;
				int limit = _separator.Length;
				for (; found < limit && Char.IsWhiteSpace(_separator, found); ++found);

				if (found < limit && dateState.CharsEqualIgnoreCase(keyChar, _separator[found]))
					return true;
			}

			return false;
		}
	}

	/// <summary>
	/// Writes the culture's date separator for each '/' in the format.
	/// </summary>
	private class DateSeparatorSegment : DateSegment
	{
		internal override void AppendTo(StringBuilder builder)
		{
			start = builder.Length;
			builder.Append(dateState.DateFormat.DateSeparator);
			length = builder.Length - start;
		}

		internal override bool AcceptsChar(char keyChar)
		{
			string separator = dateState.DateFormat.DateSeparator;
			return !String.IsNullOrEmpty(separator) && dateState.CharsEqualIgnoreCase(keyChar, separator[0]);
		}
	}

	// day of week - not selectable, the class just generates text
	private class DaySegment : DateSegment
	{
		/// <summary>
		/// Only displays the weekday name; the weekday follows from the other parts.
		/// </summary>
		internal DaySegment(bool abbreviated)
		{
			IsAbbreviated = abbreviated;
		}

		internal override void AppendTo(StringBuilder builder)
		{
			start = builder.Length;
			builder.Append(GetText());
			length = builder.Length - start;
		}

		/// <summary>
		/// Typing the first letter of the weekday name lets the user skip past it.
		/// </summary>
		internal override bool AcceptsChar(char keyChar)
		{
			string dayName = GetText();
			return !String.IsNullOrEmpty(dayName) && dateState.CharsEqualIgnoreCase(keyChar, dayName[0]);
		}

		string GetText()
		{
			return IsAbbreviated ?
				dateState.DateFormat.GetAbbreviatedDayName(dateState.dayOfWeek) : dateState.DateFormat.GetDayName(dateState.dayOfWeek);
		}
	}

	private class DayOfMonthSegment : DateSegment
	{
		internal DayOfMonthSegment(bool zeroPadded)
		{
			IsZeroPadded = zeroPadded;
			IsSelectable = true;
		}

		/// <summary>
		/// _day holds the day typed so far while the segment is active; _dayMax bounds how many
		/// digits it can take.
		/// </summary>
		int _day;
		int _dayMax;

		internal override void AppendTo(StringBuilder builder)
		{
			start = builder.Length;
			// An inactive segment always shows the state's day; an active one shows its own typed
			// value.
			if (!IsActive)
				_day = dateState.day;

			// The zero padding is omitted while editing, so a typed "1" shows as "1" rather than
			// "01".
			if (!IsEdited && IsZeroPadded && _day < 10)
				builder.Append('0');

			builder.Append(_day);
			length = builder.Length - start;
		}

		internal override void Activate()
		{
			base.Activate();

			// this fetches the current day number for current month
			_day = dateState.day;
			// this is the maximum number of days in a month
			Calendar calendar = dateState.Calendar;
			// Without a day segment before the month, _dayMax is the length of the current month.
			// Otherwise it is the longest month in the year. Up to four years are scanned unless a
			// year segment precedes the month, in which case only the current year is scanned.
			_dayMax = 1;
			for (int year = dateState.year; year - dateState.year < 4; ++year)
			{
				int daysInMonth;
				if (!dateState.hasDayOfMonth)
				{
					// current month number, see how many days it has
					daysInMonth = calendar.GetDaysInMonth(year, dateState.month, 0);
					if (_dayMax < daysInMonth)
						_dayMax = daysInMonth;
				}
				else
				{
					// examine all months
					for (int month = 1, monthCount = calendar.GetMonthsInYear(year, 0); month <= monthCount; ++month)
					{
						daysInMonth = calendar.GetDaysInMonth(year, month, 0);
						if (_dayMax < daysInMonth)
							_dayMax = daysInMonth;
					}
				}
				if (dateState.hasYear)
					break;
			}
		}

		internal override void StoreValue(bool reset)
		{
			if (IsEdited)
			{
				// Only edited values are written back, so simply passing through a segment does
				// not touch the date.
				dateState.day = _day;

				// now do the basic handling
				base.StoreValue(reset);

				// modify the values that are displayed, representing the actual values
				_day = dateState.day;
			}
		}

		/// <summary>
		/// For example, 30 April plus one becomes 1 April, not 1 May.
		/// </summary>
		internal override void Increment()
		{
			// wrap within the month to avoid unexpected transition to another month
			++_day;
			if (_day > dateState.Calendar.GetDaysInMonth(dateState.year, dateState.month, 0))
				_day = 1;

			IsEdited = true;
			dateState.isDirty = true;

			StoreValue(true);
		}

		/// <summary>
		/// Going below 1 wraps to the month's last day; a day above that length is also clamped to
		/// it.
		/// </summary>
		internal override void Decrement()
		{
			// wrap within the month to avoid unexpected transition to another month
			--_day;
			int max = dateState.Calendar.GetDaysInMonth(dateState.year, dateState.month, 0);
			if (_day == 0 ||
				 _day > max)
				_day = max;

			IsEdited = true;
			dateState.isDirty = true;

			StoreValue(true);
		}

		internal override PanelMode HandleKeyPress(KeyPressEventArgs e)
		{
			// Digits build the day. For example, '1' gives 1, which keeps waiting because 10 is
			// not above 31; then '5' gives 15, and since 150 is above 31 the segment is complete.
			// A first '4' completes at once.
			if (e.KeyChar >= '0' && e.KeyChar <= '9')
			{
				// batch the value
				int newDigit = e.KeyChar - '0';
				int newDay = _day * 10 + newDigit;

				// find the point where the new value can be entered
				Calendar calendar = dateState.Calendar;
				int daysInMonth = calendar.GetDaysInMonth(dateState.year, dateState.month, 0);
				bool accepted = false;
				if (IsEdited)
				{
					// A two-digit day that doesn't fit the current month can move the date. For
					// example, with February 2023 and neither day nor year before the month,
					// typing "29" moves the year to 2024.
					if (newDay <= daysInMonth)
					{
						// it fits into the current month
						_day = newDay;
						accepted = true;
					}
					else
					{
						// doesn't fit into current month, try to look through others
						int year = dateState.year;

						if (dateState.hasDayOfMonth)
						{
							// scan all months
							int monthMax = calendar.GetMonthsInYear(year, 0);
							for (int attemptedMonth = 1; attemptedMonth <= monthMax; ++attemptedMonth)
							{
								if (newDay <= calendar.GetDaysInMonth(year, attemptedMonth, 0))
								{
									dateState.month = attemptedMonth;
									_day = newDay;
									accepted = true;
									break;
								}
							}
						}

						// see if we should consider only this year
						if (!dateState.hasYear)
						{
							// scan the following years
							while (!accepted && year - dateState.year < 3)
							{
								++year;
								if (!dateState.hasDayOfMonth)
								{
									// see if it fits into the current month
									if (newDay <= calendar.GetDaysInMonth(year, dateState.month, 0))
									{
										dateState.year = year;
										_day = newDay;
										accepted = true;
									}
								}
								else
								{
									// count through all months
									int monthMax = calendar.GetMonthsInYear(year, 0);
									for (int attemptedMonth = 1; attemptedMonth <= monthMax; ++attemptedMonth)
									{
										if (newDay <= calendar.GetDaysInMonth(year, attemptedMonth, 0))
										{
											dateState.month = attemptedMonth;
											dateState.year = year;
											_day = newDay;
											accepted = true;
											break;
										}
									}
								}
							}
						}
					}
				}

				// A rejected pair is treated as a fresh single digit. A leading '0' is held as a
				// pending digit, so "07" completes after the second key.
				if (!accepted)
				{
					// doesn't match, reparse first digit as single
					if (newDigit > 0 &&
						 newDigit <= daysInMonth)
					{
						_day = newDigit;
					}
					else
					{
						if (newDigit == 0)
						{
							// failed, but be smooth and allow leading zero
							IsPendingDigit = true;
							return PanelMode.Compact;
						}

						return PanelMode.Default;
					}
				}

				IsEdited = true;

				// A pending leading zero, or a value that cannot take another digit, ends the
				// segment.
				if (IsPendingDigit || _day * 10 > _dayMax)
				{
					IsPendingDigit = false;
					return PanelMode.Expanded;
				}
			}
			else if (e.KeyChar == (char)Keys.Back &&
				IsEdited)
			{
				// Backspace undoes the pending zero or drops the last digit (15 becomes 1);
				// otherwise it restores the stored day.
				if (IsPendingDigit)
				{
					IsPendingDigit = false;
					IsEdited = false;
					return PanelMode.Compact;
				}
				if (_day > 10)
					_day /= 10;
				else
				{
					_day = dateState.day;
					IsEdited = false;
				}
			}
			else
			{
				return PanelMode.Default;
			}

			return PanelMode.Compact;
		}
	}

	private class MonthSegment : DateSegment
	{
		/// <summary>
		/// Numeric months may be zero-padded. Named months use either the full or the abbreviated
		/// name.
		/// </summary>
		internal MonthSegment(bool monthNumber, bool zeroFill, bool abbreviatedName)
		{
			IsNumeric = monthNumber;
			IsZeroPadded = zeroFill;
			IsAbbreviated = abbreviatedName;
			IsSelectable = true;
		}

		/// <summary>
		/// _keys collects the letters typed for a month name. _day and _year are captured at
		/// activation so StoreValue can restore them.
		/// </summary>
		string _keys;
		string[] _monthNames;
		int _month;
		int _day;
		int _year;

		internal override void AppendTo(StringBuilder builder)
		{
			start = builder.Length;
			if (!IsActive)
				_month = dateState.month;

			// The zero padding is left out while a value is being typed, as in DayOfMonthSegment.
			if (!IsEdited && IsNumeric && IsZeroPadded && _month < 10)
				builder.Append('0');

			if (IsNumeric)
			{
				builder.Append(_month);
			}
			else
			{
				builder.Append(
					IsAbbreviated ?
						dateState.DateFormat.GetAbbreviatedMonthName(_month) : dateState.DateFormat.GetMonthName(_month));
			}

			length = builder.Length - start;
		}

		internal override void Activate()
		{
			base.Activate();

			_month = dateState.month;
			_day = dateState.day;
			_year = dateState.year;
			IsTyping = false;

			// load month names if not numeric
			if (!IsNumeric)
			{
				// Upper-cased copies of the month names are prepared so typed letters can be
				// matched by prefix.
				_monthNames = IsAbbreviated ?
					dateState.DateFormat.AbbreviatedMonthNames : dateState.DateFormat.MonthNames;
				// get them into a comparable format
				TextInfo text = dateState.TextInfo;
				for (int n = 0; n < _monthNames.Length; ++n)
					_monthNames[n] = text.ToUpper(_monthNames[n]);
			}
		}

		internal override void StoreValue(bool reset)
		{
			if (IsEdited)
			{
				// set the value
				dateState.month = _month;
				dateState.year = _year;

				// check if the day part is past the end of the month
				int daysInMonth = dateState.Calendar.GetDaysInMonth(dateState.year, _month, 0);
				// A day past the month's end is moved to a later year only when the day comes
				// before the month and no year is fixed. Otherwise it is clamped: 31 January moved
				// up gives 28 February in a non-leap year.
				if (dateState.day > daysInMonth)
				{
					bool ok = false;

					// try to push the year forward, as long as the day part fits in
					if (dateState.hasDayOfMonth &&
						 !dateState.hasYear)
					{
						for (int year = dateState.year + 1; year - dateState.year < 4; ++year)
						{
							daysInMonth = dateState.Calendar.GetDaysInMonth(year, _month, 0);
							if (dateState.day <= daysInMonth)
							{
								dateState.year = year;
								ok = true;
							}
						}
					}
					if (!ok)	// goes to ordinary day part trimming...
					{
						dateState.day = daysInMonth;
					}
				}
				else if (_day <= daysInMonth)
					dateState.day = _day;

				// then do standard handling
				base.StoreValue(reset);

				// update values with real world truth
				_month = dateState.month;
				IsTyping = false;
			}
		}

		/// <summary>
		/// Wraps within the year: after the last month comes month 1.
		/// </summary>
		internal override void Increment()
		{
			++_month;
			if (_month > dateState.Calendar.GetMonthsInYear(dateState.year, 0))
				_month = 1;

			IsEdited = true;
			dateState.isDirty = true;

			StoreValue(true);
		}

		internal override void Decrement()
		{
			--_month;
			if (_month == 0)
			{
				_month = dateState.Calendar.GetMonthsInYear(dateState.year, 0);
			}

			IsEdited = true;
			dateState.isDirty = true;

			StoreValue(true);
		}

		/// <summary>
		/// Digits work like DayOfMonthSegment against the number of months. For example, '1' waits
		/// because 10 is not above 12, '2' then gives 12 and completes, and '3' completes at once.
		/// </summary>
		internal override PanelMode HandleKeyPress(KeyPressEventArgs e)
		{
			if (e.KeyChar >= '0' && e.KeyChar <= '9')
			{
				IsTyping = false;

				// batch the value
				int newDigit = e.KeyChar - '0';
				int newMonth = _month * 10 + newDigit;

				int monthCount = dateState.Calendar.GetMonthsInYear(dateState.year, 0);

				if (IsEdited && newMonth <= monthCount)
				{
					_month = newMonth;
				}
				else if (newDigit >= 1 && newDigit <= monthCount)
				{
					_month = newDigit;
				}
				else
				{
					if (newDigit == 0)
					{
						// failed, but be smooth and allow leading zero
						IsPendingDigit = true;
						return PanelMode.Compact;
					}
					else
						return PanelMode.Default;
				}

				IsEdited = true;

				if (IsPendingDigit || _month * 10 > monthCount)
				{
					IsPendingDigit = false;
					return PanelMode.Expanded;
				}
			}
			else if (!IsNumeric && Char.IsLetter(e.KeyChar))
			{
				// Letters build a prefix of the month name. In an English culture "J" matches
				// three months and keeps waiting, while "JA" is unique and selects January. A
				// prefix with no match resets the typing.
				if (!IsTyping)
				{
					IsTyping = true;
					_keys = "";
				}
				_keys += dateState.TextInfo.ToUpper(e.KeyChar).ToString();

				int monthCount = dateState.Calendar.GetMonthsInYear(dateState.year, 0);
				int found = 0;
				for (int n = 0; n < monthCount; ++n)
				{
					if (_monthNames[n].StartsWith(_keys))
					{
						if (found == 0)
							found = n + 1;
						else
						{
							found = -1;
							break;
						}
					}
				}
				if (found > 0)
				{
					_month = found;
					IsTyping = false;
					IsEdited = true;
					return PanelMode.Expanded;
				}
				else if (found == 0)
				{
					IsTyping = false;
				}
				return PanelMode.Compact;
			}
			else if (e.KeyChar == (char)Keys.Back)
			{
				// Backspace first cancels letter typing; after that it works like the day segment,
				// undoing the pending zero or dropping a digit.
				if (IsTyping)
				{
					IsTyping = false;
				}
				else if (IsEdited)
				{
					if (IsPendingDigit)
					{
						IsPendingDigit = false;
						IsEdited = false;
						return PanelMode.Compact;
					}
					if (_month > 10)
						_month /= 10;
					else
					{
						_month = dateState.month;
						IsEdited = false;
					}
				}
				else
					return PanelMode.Default;
			}
			else
			{
				return PanelMode.Default;
			}

			return PanelMode.Compact;
		}
	}

	private class YearSegment : DateSegment
	{
		internal YearSegment(bool fourDigit, bool zeroFill)
		{
			FourDigitYear = fourDigit;
			IsZeroPadded = zeroFill;
			IsSelectable = true;
		}

		/// <summary>
		/// Month and day captured at activation, restored by CorrectRest when the new year allows.
		/// </summary>
		int _day;
		int _month;

		/// <summary>
		/// The year digits as displayed or typed; they are parsed only by Fit.
		/// </summary>
		string _fraction;

		/// <summary>
		/// Renders the state year as four digits, or as its last two digits (padded to two when
		/// zero-fill is on).
		/// </summary>
		void SetFraction()
		{
			if (FourDigitYear)
			{
				_fraction = dateState.year.ToString("d4", CultureInfo.InvariantCulture);
			}
			else
			{
				if (IsZeroPadded)
					_fraction = (dateState.year % 100).ToString("d2", CultureInfo.InvariantCulture);
				else
					_fraction = (dateState.year % 100).ToString(CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// Turns the typed digits into a full year. Short entries, and four-digit-format values
		/// below 300, pass through Calendar.ToFourDigitYear unless they have three digits above 99,
		/// which are ignored. "0045" is kept as year 45, and "45" usually becomes 2045 or 1945,
		/// depending on the calendar's two-digit year maximum.
		/// </summary>
		void Fit()
		{
			if (IsEdited)
			{
				int year = Int32.Parse(_fraction, CultureInfo.InvariantCulture);
				int digits = _fraction.Length;

				if (!FourDigitYear || year < 300)
				{
					// handle 2-digit year
					if (year < 0 || year > 99 && digits < 4)
						return;		// ignore, it's the year field that is invalid
					if (digits < 4)
					{
						try
						{
							year = dateState.Calendar.ToFourDigitYear(year);
						}
						catch
						{
							// If the conversion throws, year 2000 is used.
							year = 2000;
						}
					}
				}
				if (year > 0)
					dateState.year = year;
			}
		}

		/// <summary>
		/// After a year change, month and day are clamped to the new year. The values captured at
		/// activation come back when they fit, so 29 February 2024 becomes 28 February 2025 and
		/// then 29 February 2028 again.
		/// </summary>
		void CorrectRest()
		{
			try
			{
				// correct potential month overflow
				int months = dateState.Calendar.GetMonthsInYear(dateState.year, 0);
				if (dateState.month > months)
				{
					dateState.month = months;
				}
				else if (_month <= months)
				{
					dateState.month = _month;
				}

				// reposition current day, correct potential day overflow
				int days = dateState.Calendar.GetDaysInMonth(dateState.year, dateState.month, 0);
				if (dateState.day > days)
				{
					dateState.day = days;
				}
				else if (_day <= days)
				{
					dateState.day = _day;
				}
			}
			catch (ArgumentException)
			{
				// sometimes fails at the edge of time
			}
		}

		internal override void AppendTo(StringBuilder builder)
		{
			start = builder.Length;
			if (!IsActive)
				SetFraction();
			builder.Append(_fraction);
			length = builder.Length - start;
		}

		internal override void Activate()
		{
			base.Activate();

			_day = dateState.day;
			_month = dateState.month;
			SetFraction();
		}

		/// <summary>
		/// Commits only an edited year. With reset, the display is rebuilt from the normalized
		/// state year.
		/// </summary>
		internal override void StoreValue(bool reset)
		{
			if (IsEdited)
			{
				Fit();
				CorrectRest();
				base.StoreValue(reset);
				if (reset)
					SetFraction();
			}
		}

		/// <summary>
		/// Commits any typed digits first, then steps the year within the bounds checked here, and
		/// corrects month and day.
		/// </summary>
		internal override void Increment()
		{
			Fit();
			if (dateState.year < 9998)
			{
				++dateState.year;
				dateState.isDirty = true;
			}
			CorrectRest();
			base.StoreValue(true);
			SetFraction();
		}

		internal override void Decrement()
		{
			Fit();
			if (dateState.year > 2)
			{
				--dateState.year;
				dateState.isDirty = true;
			}
			CorrectRest();
			base.StoreValue(true);
			SetFraction();
		}

		internal override PanelMode HandleKeyPress(KeyPressEventArgs e)
		{
			// Digits are appended until the segment is full; a full or not-yet-edited segment
			// restarts with the new digit. Two digits, or four in the four-digit format, complete
			// the segment.
			if (e.KeyChar >= '0' && e.KeyChar <= '9')
			{
				// append digit
				if (IsEdited &&
					(FourDigitYear && _fraction.Length < 4
					 || !FourDigitYear && _fraction.Length < 2))
				{
					_fraction += e.KeyChar.ToString();
				}
				else
				{
					_fraction = e.KeyChar.ToString(CultureInfo.InvariantCulture);
				}

				// a full year is a terminal token
				IsEdited = true;
				if (FourDigitYear && _fraction.Length == 4
					 || !FourDigitYear && _fraction.Length == 2)
				{
					return PanelMode.Expanded;
				}
			}
			else if (e.KeyChar == (char)Keys.Back && IsEdited)
			{
				// trim end
				if (_fraction.Length > 1)
					_fraction = _fraction.Substring(0, _fraction.Length - 1);
				else
				{
					IsEdited = false;
					SetFraction();
				}
			}
			else
			{
				return PanelMode.Default;
			}

			return PanelMode.Compact;
		}
	}
	#endregion

	/// <summary>Ends modification of the host object and supposedly updates the host data value.</summary>
	/// <returns><strong>true</strong> if the host is willing to accept the value.</returns>
	private bool AcceptPickerValue(bool assignValue)
	{
		// Marks the value validated before raising Validating; a cancel clears the mark and leaves
		// the value dirty.
		Validated = true;

		CancelEventArgs cancel = new CancelEventArgs(false);
		InputComponent.RaiseValidating(cancel);
		if (cancel.Cancel)
		{
			// input component doesn't allow to close the picker
			Validated = false;
			return false;
		}

		// With assignValue false only the Validating and Validated events are raised, and
		// _datePart is left as it is.
		if (assignValue)
		{
			assignImpl();
			_text.ApplyInitialSelection();
		}
		InputComponent.RaiseValidated(EventArgs.Empty);
		return true;
	}

	/// <summary>
	/// Commits _state as the control's value: the null flag, the date and a clean state. It redraws
	/// with TextUpdated, so no modification is marked, and then raises BoundValueChanged.
	/// </summary>
	private void assignImpl()
	{
		IsFocusSuppressed = _state.isEmpty;
		_datePart = _state.ToDateTime();
		_state.isDirty = false;
		UpdateText(DateTimeTextChangeMode.TextUpdated);
		InputComponent.RaiseBoundValueChanged(EventArgs.Empty);
	}

	/// <summary>Closes the drop-down and drops the date picked in it (Escape in the calendar).</summary>
	internal void InvokeExitEvent()
	{
		IsDropDownOpen = false;
		ExitParseMode(false);
		CancelPickerValue();
	}

	/// <summary>Restores the last assigned value.</summary>
	private void CancelPickerValue()
	{
		// Rebuilds the state from _datePart, which also clears isDirty, and raises TextChanged for
		// the restored text.
		UpdateText();
		InputComponent.RaiseTextChanged();
		_text.ApplyInitialSelection();
	}

	/// <summary>
	/// Rebuilds the segments from the format and the current culture. Standard one-letter specs map
	/// to the culture patterns: "d" or empty to short date, "D" to long date, "m"/"M" to month-day
	/// and "y"/"Y" to year-month.
	/// </summary>
	private void UpdateEditingSettings()
	{
		_state.SetCulture(CultureInfo.CurrentCulture);
		InputDatePicker.UpdateCalendarSettings();

		string format = _formatSpec;
		// Both flags are reset here and set again only while a month segment is being parsed.
		_state.hasDayOfMonth = false;
		_state.hasYear = false;

		if (format.Length == 0 || format == "d")
			format = _state.DateFormat.ShortDatePattern;
		else if (format == "D")
			format = _state.DateFormat.LongDatePattern;
		else if (format == "m" || format == "M")
			format = _state.DateFormat.MonthDayPattern;
		else if (format == "y" || format == "Y")
			format = _state.DateFormat.YearMonthPattern;

		StringBuilder formatChars = new StringBuilder(format);
		StringBuilder builder = new StringBuilder(30);
		_parseParts.Clear();

		int remainingLength = formatChars.Length;
		// Each pass turns the front of the remaining format into one segment and removes the
		// characters it used. For example, "dd.MM.yyyy" gives a padded day, ".", a padded numeric
		// month, "." and a four-digit year.
		while (remainingLength > 0)
		{
			// see if it should be skipped
			if (formatChars[0] == '%' &&
				 remainingLength > 1)
			{
				if (formatChars[1] == 'd' ||
					formatChars[1] == 'D' ||
					formatChars[1] == 'm' ||
					formatChars[1] == 'M' ||
					formatChars[1] == 'y' ||
					formatChars[1] == 'Y')
				{
					// A '%' before d, D, m, M, y or Y is dropped so a single pattern letter is
					// read as a field.
					formatChars.Remove(0, 1);
					--remainingLength;
				}
			}

			// find how many times the same one is repeated
			int repeatDepth = 1;
			DateSegment currentPart;
			switch (formatChars[0])
			{
				case 'd':
					// day of week, day of month
					for (; repeatDepth < remainingLength && formatChars[repeatDepth] == 'd'; ++repeatDepth);
					// One or two 'd' give the day of month (two means zero-padded). Three give the
					// abbreviated weekday name and four or more the full name.
					if (repeatDepth < 3)
						currentPart = new DayOfMonthSegment(repeatDepth == 2);
					else
						currentPart = new DaySegment(repeatDepth == 3);
					break;

				case 'M':
					// month, number or name
					for (; repeatDepth < remainingLength && repeatDepth < 4 && formatChars[repeatDepth] == 'M'; ++repeatDepth);
					// At most four 'M' are consumed. One or two give a number, three the
					// abbreviated name and four the full name.
					if (repeatDepth < 3)
						currentPart = new MonthSegment(true, repeatDepth > 1, false);
					else
						currentPart = new MonthSegment(false, false, repeatDepth == 3);

					// examine the preceding parts to find out how the month is to be searched
					for (int n = 0; n < _parseParts.Count; ++n)
					{
						if (_parseParts[n] is DayOfMonthSegment)
							_state.hasDayOfMonth = true;
						if (_parseParts[n] is YearSegment)
							_state.hasYear = true;
					}

					break;

				case 'y':
					// year
					for (; repeatDepth < remainingLength && repeatDepth < 4 && formatChars[repeatDepth] == 'y'; ++repeatDepth);
					// A run of three 'y' is cut to two, so this segment consumes only two
					// characters.
					if (repeatDepth == 3)
						repeatDepth = 2;
					if (repeatDepth < 4)
						currentPart = new YearSegment(false, repeatDepth > 1);
					else
						currentPart = new YearSegment(true, false);
					break;

				case '/':
					// date separator
					currentPart = new DateSeparatorSegment();
					break;

				default:
					// copied text
					builder.Length = 0;
					// Collects literal text until the next d, M, y, '/' or '%'. A backslash
					// escapes one character, and single or double quotes enclose text that is
					// copied without its quotes.
					for (repeatDepth = 0; repeatDepth < remainingLength; )
					{
						char currentChar = formatChars[repeatDepth];
						if (repeatDepth > 0 &&
							(currentChar == 'd' || currentChar == 'M' || currentChar == 'y' || currentChar == '/' || currentChar == '%'))
						{
							break;
						}
						else
						{
							++repeatDepth;

							if (currentChar == '\\' &&
								 repeatDepth < remainingLength)
							{
								builder.Append(formatChars[repeatDepth]);
								++repeatDepth;
							}
							else if (currentChar == '"')
							{
								while (repeatDepth < remainingLength &&
									 formatChars[repeatDepth] != '"')
								{
									builder.Append(formatChars[repeatDepth]);
									++repeatDepth;
								}

								if (repeatDepth < remainingLength)
									++repeatDepth;
							}
							else if (currentChar == '\'')
							{
								while (repeatDepth < remainingLength &&
									 formatChars[repeatDepth] != '\'')
								{
									builder.Append(formatChars[repeatDepth]);
									++repeatDepth;
								}

								if (repeatDepth < remainingLength)
									++repeatDepth;
							}
							else
							{
								builder.Append(currentChar);
							}
						}
					}
					currentPart = new LiteralSegment(builder.ToString());
					break;
			}

			// link the part to the model
			currentPart.dateState = _state;
			_parseParts.Add(currentPart);

			// remove the chars corresponding to the part from format spec
			formatChars.Remove(0, repeatDepth);
			remainingLength -= repeatDepth;
		}

		// force update
		_currentPartIndex = -1;
		_currentPart = null;
		UpdateText(DateTimeTextChangeMode.TextUpdated);
	}
	#endregion
}

#endregion
