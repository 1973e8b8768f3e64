/*
 * A drop-down month calendar for a date picker, laid out as a 9-row, 7-column grid. The grid holds
 * a header with year and month arrows around a month title, a row of weekday names, six week rows
 * of 42 day cells, and a bottom row with a today button. The panel keeps its own displayed month,
 * separate from the owner's CurrentDate. UpdateCalendar fills the title, weekday names and day
 * dates from that month, and ApplyStyles then picks per-cell styles by comparing the stored dates
 * with the displayed month, today and CurrentDate. Navigation keys and day clicks change the
 * owner's CurrentDate, while the arrow buttons and mouse wheel only shift the displayed month or
 * year and ask the drop-down host to refresh. Nested element classes supply the buttons and cells
 * and expose them through IAccessibleItem.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using C1.Framework;
using C1.Win.Ribbon;

using DC = C1.Win.Ribbon.Localization.Strings.Calendar;

internal class CalendarPanel : GridPanel, IAccessibleItem
{
	#region Object Model

	/// <summary>
	/// The picker this panel serves; CurrentDate, FormatInfo, DateFormat and IsEditable are all
	/// read from it, and the selection is written back only through it.
	/// </summary>
	private DatePickerElement _owner;
	private DockPanel _header;
	private MonthTitleElement _headerText;
	private MonthNavButton _prevMonth;
	private MonthNavButton _nextMonth;
	private YearNavButton _prevYear;
	private YearNavButton _nextYear;
	private RowPanel _todayCell;
	private TodayButton _todayDemo;
	/// <summary>
	/// Month being shown, which can differ from the owner's CurrentDate; only its year and month
	/// shape the grid, and ApplyStyles uses its month to tell trailing days.
	/// </summary>
	private DateTime _displayedMonth;
	/// <summary>
	/// Created on the first accessibility request and reused afterwards.
	/// </summary>
	private FloatieAccessibleObject _paneAccObj;

	#endregion

	#region Object Model Implementation

	/// <summary>
	/// Rows 0 and 8 each hold one element spanning all seven columns, row 1 holds weekday names and
	/// rows 2 to 7 hold six weeks of day cells. No dates are set here, so UpdateCalendar has to run
	/// before the cells show anything.
	/// </summary>
	internal CalendarPanel(DatePickerElement owner)
		: base(9, 7)
	{
		_owner = owner;
		UniformColumnWidths = true;
		ShowFocusRectangle = false;
		HitTestable = true;
		Focusable = true;

		_header = new DockPanel();
		_prevMonth = new MonthNavButton(this, -1);
		_nextMonth = new MonthNavButton(this, +1);
		_prevYear = new YearNavButton(this, -1);
		_nextYear = new YearNavButton(this, +1);
		_headerText = new MonthTitleElement(this);

		_todayCell = new RowPanel();
		_todayDemo = new TodayButton(this);

		_header.AddChild(_prevYear, DockStyle.Left);
		_header.AddChild(_nextYear, DockStyle.Right);
		_header.AddChild(_prevMonth, DockStyle.Left);
		_header.AddChild(_nextMonth, DockStyle.Right);
		_header.AddChild(_headerText, DockStyle.Fill);

		_todayCell.Children.Add(_todayDemo);

		_prevMonth.ToolTipText = DC.PreviousMonth;
		_nextMonth.ToolTipText = DC.NextMonth;
		_prevYear.ToolTipText = DC.PreviousYear;
		_nextYear.ToolTipText = DC.NextYear;

		this[0, 0].Element = _header;
		this[0, 0].ColSpan = 7;

		for (int col = 0; col < 7; col++)
		{
			this[1, col].Element = new TextElement();
		}

		for (int row = 2; row < 8; row++)
		{
			for (int col = 0; col < 7; col++)
			{
				// Each day button sits in its own RowPanel, so ApplyStyles can give the wrapper
				// the DayCell or DayCellFocused background while the button carries the text
				// style.
				RowPanel cell = new RowPanel();
				cell.Children.Add(new DayCell2(this));
				this[row, col].Element = cell;
			}
		}

		this[8, 0].Element = _todayCell;
		this[8, 0].ColSpan = 7;
	}

	/// <summary>
	/// Reached from the today button. When no date is set or the selection isn't today, it only
	/// assigns today to CurrentDate and returns. When today is already selected, it resets the
	/// displayed month to today's month and asks the drop-down host to redraw, bringing it back
	/// into view after scrolling away.
	/// </summary>
	internal void OnDayChanged()
	{
		DateTime todayDate = DateTime.Now.Date;
		if (Owner.IsNullDate || Owner.CurrentDate != todayDate)
		{
			Owner.CurrentDate = todayDate;
			return;
		}
		UpdateCalendar(true);
		((XRibbonDropDownBase)Owner).DropDownHost.UpdateContent();
	}

	/// <summary>
	/// With resetDisplayedMonth true the displayed month jumps to CurrentDate; with false the month
	/// chosen by navigation is kept. The grid starts on the FirstDayOfWeek on or before the 1st and
	/// fills 42 consecutive days, so days of the neighbouring months appear before and after.
	/// </summary>
	internal void UpdateCalendar(bool resetDisplayedMonth)
	{
		if (resetDisplayedMonth)
		{
			_displayedMonth = Owner.CurrentDate;
			// Years 1 and 9999, which include DateTime.MinValue, are replaced by today, because
			// the back-fill before the 1st or the 42 days that follow could step outside
			// DateTime's range of years 1 to 9999.
			if (_displayedMonth.Year < 2 || _displayedMonth.Year > 9998)
			{
				_displayedMonth = DateTime.Now.Date;
			}
		}

		_headerText.UpdateTitle();

		DateTimeFormatInfo formatInfo = Owner.FormatInfo;
		DateTime firstDate = new DateTime(_displayedMonth.Year, _displayedMonth.Month, 1);
		DayOfWeek firstDayOfWeek = formatInfo.FirstDayOfWeek;
		// Example: for March 2024 with Sunday as FirstDayOfWeek, March 1 is a Friday, so the loop
		// steps back five days to February 25.
		while (firstDate.DayOfWeek != firstDayOfWeek)
		{
			firstDate = firstDate.AddDays(-1);
		}

		DateTime date = firstDate;
		// Since firstDate falls on FirstDayOfWeek, seven steps from it give the weekday names in
		// the culture's order.
		for (int col = 0; col < 7; col++)
		{
			((TextElement)this[1, col].Element).Text = formatInfo.GetShortestDayName(date.DayOfWeek);
			date = date.AddDays(1);
		}

		date = firstDate;
		for (int row = 2; row < 8; row++)
		{
			for (int col = 0; col < 7; col++)
			{
				RowPanel cell = (RowPanel)this[row, col].Element;
				((DayCell2)cell.Children[0]).Date = date;
				date = date.AddDays(1);
			}
		}
	}

	/// <summary>
	/// Fills in the state-dependent parts of styles by style name; false leaves a name unhandled
	/// here. Today's day gets a one-logical-pixel border converted to device units, and trailing
	/// days get the inactive text colour.
	/// </summary>
	protected override bool UpdateStyle(DynamicStyle dynStyle, Element owner)
	{
		RibbonStyle ribbonStyle = ((XStyleSet)dynStyle.Owner).RibbonStyle;
		StyleColorSet colorSet = ribbonStyle.ColorSet;
		switch (dynStyle.Name)
		{
			case "Day":
				dynStyle.ForeColor = colorSet[StyleColor.CalendarText];
				return true;
			case "DayToday":
				dynStyle.Border = (Thickness)((ISupportDpi)Owner.RibbonItem).LogicalToDeviceUnits(1);
				dynStyle.BorderBrush = colorSet.GetBrush(StyleColor.DayTodayBorder);
				dynStyle.ForeColor = colorSet[StyleColor.CalendarText];
				return true;
			case "DayTrail":
				dynStyle.ForeColor = colorSet[StyleColor.CalendarTextInactive];
				return true;
			// DayCell styles go on the RowPanel wrapper, so the pressed state is read from its day
			// button child while hot comes from the wrapper itself. Pressed wins over hot, and an
			// idle unselected cell keeps its static background.
			case "DayCell":
				if (owner.Children[0].IsPressed)
				{
					dynStyle.BackBrushProvider = ribbonStyle.BrushSet.CreateProvider(StyleBrush.CalendarPressedDay);
				}
				else if (owner.IsHot)
				{
					dynStyle.BackBrushProvider = ribbonStyle.BrushSet.CreateProvider(StyleBrush.CalendarHotDay);
				}
				return true;
			// The selected cell always gets a background: pressed, hot with an added border, or
			// the toggled brush when idle.
			case "DayCellFocused":
				if (owner.Children[0].IsPressed)
				{
					dynStyle.BackBrushProvider = ribbonStyle.BrushSet.CreateProvider(StyleBrush.CalendarPressedDay);
				}
				else if (owner.IsHot)
				{
					dynStyle.Border = (Thickness)((ISupportDpi)Owner.RibbonItem).LogicalToDeviceUnits(1);
					dynStyle.BorderBrush = colorSet.GetBrush(StyleColor.CalendarHotToggledBorder);
					dynStyle.BackBrushProvider = ribbonStyle.BrushSet.CreateProvider(StyleBrush.CalendarHotDay);
				}
				else
				{
					dynStyle.BackBrushProvider = ribbonStyle.BrushSet.CreateProvider(StyleBrush.CalendarToggledDay);
				}
				return true;
			default:
				return false;
		}
	}

	/// <summary>
	/// Assigns styles to every part and picks each day's style from the date UpdateCalendar stored
	/// in it. A font or padding change on any weekday name, day button or day cell turns on
	/// AutoWidth for all columns and the panel, so the grid re-measures.
	/// </summary>
	internal void ApplyStyles(XStyleSet styles)
	{
		Style = styles[XCalendarStyles.PaneGrid];
		_header.Style = styles[XCalendarStyles.Header];
		_headerText.Style = styles[XCalendarStyles.HeaderText];

		_prevMonth.ApplyStyles(styles);
		_nextMonth.ApplyStyles(styles);

		_prevYear.ApplyStyles(styles);
		_nextYear.ApplyStyles(styles);

		bool isMarginUpdated = false;

		for (int col = 0; col < 7; col++)
		{
			if (UpdateElementStyles(this[1, col].Element, styles[XCalendarStyles.DayHeader]))
			{
				isMarginUpdated = true;
			}
		}

		DateTime selectedDate, today;
		selectedDate = Owner.CurrentDate;
		today = DateTime.Now.Date;

		for (int row = 2; row < 8; row++)
		{
			for (int col = 0; col < 7; col++)
			{
				RowPanel cell = (RowPanel)this[row, col].Element;
				DayCell2 dayButton = (DayCell2)cell.Children[0];
				DateTime date = dayButton.Date;
				// Per day button, the other-month check comes first, then today (only while
				// editable), then the plain day style; today's date in a trailing position looks
				// like any trailing day. Only month numbers are compared here.
				if (date.Month != _displayedMonth.Month)
				{
					if (UpdateElementStyles(dayButton, styles[XCalendarStyles.DayTrail]))
					{
						isMarginUpdated = true;
					}
				}
				else if (date == today && Owner.IsEditable)
				{
					if (UpdateElementStyles(dayButton, styles[XCalendarStyles.DayToday]))
					{
						isMarginUpdated = true;
					}
				}
				else if (UpdateElementStyles(dayButton, styles[XCalendarStyles.Day]))
				{
					isMarginUpdated = true;
				}

				// The wrapper gets the focused style whenever its date equals CurrentDate, whether
				// that date is in the displayed month or a trailing position.
				if (date == selectedDate)
				{
					if (UpdateElementStyles(cell, styles[XCalendarStyles.DayCellFocused]))
					{
						isMarginUpdated = true;
					}
				}
				else
				{
					if (UpdateElementStyles(cell, styles[XCalendarStyles.DayCell]))
					{
						isMarginUpdated = true;
					}
				}
			}
		}

		// The today row is shown and styled only while the picker is editable.
		if (Owner.IsEditable)
		{
			_todayCell.Visible = true;
			_todayCell.Style = styles[XCalendarStyles.BottomCell];
			_todayDemo.ApplyStyles(styles);
		}
		else
		{
			_todayCell.Visible = false;
		}

		if (isMarginUpdated == true)
		{
			foreach (GridColumn column in Columns)
			{
				column.AutoWidth = true;
			}
			AutoWidth = true;
		}
	}

	#region Key/Mouse action processing
	/// <summary>
	/// KeyData includes modifiers, so a combination such as Shift+Left matches no case and returns
	/// without setting Handled. Left and Right move a day and swap in right-to-left layout, Up and
	/// Down move a week, and PageUp and PageDown move a month. Control with PageUp or PageDown
	/// moves a year, and Home and End go to the first or last day of the current month.
	/// </summary>
	public override void OnKeyDown(KeyEventArgs args)
	{
		Keys keyCodeOnly = args.KeyData;
		switch (keyCodeOnly)
		{
			case Keys.Return:
				Owner.CommitAndClose();
				break;
			case Keys.Escape:
				Owner.RevertAndClose();
				break;
			case Keys.Left:
				MoveSelectedDateBy(Owner.IsRightToLeft ? 1 : -1);
				break;
			case Keys.Right:
				MoveSelectedDateBy(Owner.IsRightToLeft ? -1 : 1);
				break;
			case Keys.Up:
				MoveSelectedDateBy(-7);
				break;
			case Keys.Down:
				MoveSelectedDateBy(7);
				break;
			case Keys.PageUp:
				MoveSelectedMonthBy(-1);
				break;
			case Keys.PageDown:
				MoveSelectedMonthBy(1);
				break;
			case Keys.Home:
				SelectPreviousMonthDayByRangeEndings();
				break;
			case Keys.End:
				SelectLastMonthDateByRangeEndings();
				break;
			case Keys.Control | Keys.PageUp:
				MoveSelectedMonthDayBy(-1);
				break;
			case Keys.Control | Keys.PageDown:
				MoveSelectedMonthDayBy(1);
				break;
			default:
				return;
		}
		args.Handled = true;
	}

	/// <summary>
	/// A negative Delta shows the next month and a positive one the previous month. With Control
	/// alone held it steps a year instead. Other modifier combinations change nothing, yet true is
	/// still returned.
	/// </summary>
	public override bool OnMouseWheel(MouseEventArgs args)
	{
		Keys keys = Control.ModifierKeys;
		if (keys == Keys.None)
		{
			ChangeDisplayedCalendarMonth(args.Delta < 0 ? 1 : -1, false);
		}
		else if (keys == Keys.Control)
		{
			ChangeDisplayedCalendarMonth(args.Delta < 0 ? 1 : -1, true);
		}
		return true;
	}

	/// <summary>
	/// Always assigns the new style, then reports whether layout may change. It returns true when
	/// there was no old style and the new one isn't null, or when Font or Padding differ.
	/// Colour-only changes return false and cause no re-measure.
	/// </summary>
	private bool UpdateElementStyles(Element element, Style styleFromOutsideUpdater)
	{
		Style oldStyle = element.Style;
		element.Style = styleFromOutsideUpdater;
		if (oldStyle == null)
		{
			return styleFromOutsideUpdater != null;
		}
		else
		{
			return !(Object.Equals(oldStyle.Font, styleFromOutsideUpdater.Font)) || !(Object.Equals(oldStyle.Padding, styleFromOutsideUpdater.Padding));
		}
	}
	#endregion

	#region Main calendar processing routine
	private DateTime DisplayedMonth
	{
		get
		{
			return _displayedMonth;
		}
		set
		{
			_displayedMonth = value;
		}
	}

	/// <summary>
	/// Shifts only the displayed month and leaves CurrentDate alone; UpdateCalendar(false) keeps
	/// the new month instead of snapping back. Example: from January 2024, direction -1 gives
	/// December 2023, or January 2023 with shiftYears true.
	/// </summary>
	private void ChangeDisplayedCalendarMonth(int direction, bool shiftYears)
	{
		if (DateHasRange(_displayedMonth, direction))
		{
			_displayedMonth = shiftYears ? _displayedMonth.AddYears(direction) : _displayedMonth.AddMonths(direction);
			UpdateCalendar(false);
			((XRibbonDropDownBase)Owner).DropDownHost.UpdateContent();
		}
	}

	/// <summary>
	/// Adds the days left in the month. Example: with a Gregorian calendar, February 10, 2024 has
	/// 29 days in its month, so 19 days are added, giving February 29. Nothing happens when
	/// FormatInfo or its Calendar is null.
	/// </summary>
	private void SelectLastMonthDateByRangeEndings()
	{
		DateTime date = Owner.CurrentDate;
		if (Owner.FormatInfo != null && Owner.FormatInfo.Calendar != null)
		{
			int daysInMonth = Owner.FormatInfo.Calendar.GetDaysInMonth(date.Year, date.Month);
			Owner.CurrentDate = date.AddDays(daysInMonth - date.Day);
		}
	}

	/// <summary>
	/// Moves back to day 1 of the current month; from the 17th it adds 1 - 17 = -16 days.
	/// </summary>
	private void SelectPreviousMonthDayByRangeEndings()
	{
		DateTime date = Owner.CurrentDate;
		Owner.CurrentDate = date.AddDays(1 - date.Day);
	}

	/// <summary>
	/// Moves CurrentDate by whole years; AddYears turns February 29 into February 28 in a non-leap
	/// target year.
	/// </summary>
	private void MoveSelectedMonthDayBy(int direction)
	{
		DateTime date = Owner.CurrentDate;
		if (DateHasRange(date, direction) == true)
		{
			Owner.CurrentDate = date.AddYears(direction);
		}
	}

	/// <summary>
	/// AddMonths clamps the day to the target month's length, so January 31 plus one month gives
	/// February 28 or 29.
	/// </summary>
	private void MoveSelectedMonthBy(int direction)
	{
		DateTime date = Owner.CurrentDate;
		if (DateHasRange(date, direction) == true)
		{
			Owner.CurrentDate = date.AddMonths(direction);
		}
	}

	private void MoveSelectedDateBy(int direction)
	{
		DateTime date = Owner.CurrentDate;
		if (DateHasRange(date, direction) == true)
		{
			Owner.CurrentDate = date.AddDays(direction);
		}
	}

	/// <summary>
	/// Only the year and the sign of shiftDays matter. A backward move is allowed from year 3 on, a
	/// forward move up to year 9997, and zero always passes. This margin keeps day, month and year
	/// steps, and the grid days around them, inside DateTime's range.
	/// </summary>
	private static bool DateHasRange(DateTime date, int shiftDays)
	{
		int year = date.Year;
		bool result = true;
		if (shiftDays < 0)
		{
			result = year > 2;
		}
		else if (shiftDays > 0)
		{
			result = year < 9998;
		}
		return result;
	}
	#endregion

	#endregion

	private DatePickerElement Owner
	{
		get
		{
			return _owner;
		}
	}

	#region Object Model - Accessibility

	Element IAccessibleItem.Element
	{
		get
		{
			return this;
		}
	}

	/// <summary>
	/// Created on first use and cached, so repeated requests return the same object.
	/// </summary>
	AccessibleObject IAccessibleItem.AccessibilityObject
	{
		get
		{
			if (_paneAccObj == null)
			{
				_paneAccObj = new FloatieAccessibleObject(this);
			}
			return _paneAccObj;
		}
	}

	AccessibleRole IAccessibleItem.AccessibilityRole
	{
		get
		{
			return AccessibleRole.Pane;
		}
	}

	string IAccessibleItem.Name
	{
		get
		{
			return "Calendar";
		}
	}

	string IAccessibleItem.Value
	{
		get
		{
			return string.Empty;
		}
		set
		{
		}
	}

	AccessibleStates IAccessibleItem.AccessibilityStates
	{
		get
		{
			return AccessibleStates.None;
		}
	}

	/// <summary>
	/// Built anew on every request.
	/// </summary>
	ArrayList IAccessibleItem.ChildAccessibles
	{
		get
		{
			ArrayList result = new ArrayList();
			FillChild(result, this.Children);
			return result;
		}
	}

	/// <summary>
	/// Flattens the element tree: accessible elements are added without descending into them, and
	/// BasePanels that aren't accessible are searched recursively. Accessible elements nested
	/// inside plain panels are therefore listed directly. Other elements are left out.
	/// </summary>
	private void FillChild(ArrayList list, ElementList children)
	{
		if (children != null)
		{
			foreach (Element element in children)
			{
				if (element is IAccessibleItem)
				{
					list.Add(element);
				}
				else if (element is BasePanel)
				{
					FillChild(list, element.Children);
				}
			}
		}
	}

	string IAccessibleItem.HelpText
	{
		get
		{
			return string.Empty;
		}
	}

	void IAccessibleItem.Invoke2()
	{
	}

	void IAccessibleItem.Select()
	{
		Focus();
	}

	#endregion

	#region Object Model - Month Navigation Button

	/// <summary>
	/// Header arrow whose click shifts the displayed month by _arrowDirection, -1 or +1. The glyph
	/// is drawn on a child element whose colour follows the button's pressed and hot states.
	/// </summary>
	private class MonthNavButton : RepeatButtonElement, IAccessibleItem
	{
		private CalendarPanel _owner;
		private Element _arrow;
		private int _arrowDirection;
		private FloatieAccessibleObject _accObj;

		internal MonthNavButton(CalendarPanel owner, int arrowDirection)
		{
			_owner = owner;
			_arrowDirection = arrowDirection;
			_arrow = new Element();
			Children.Add(_arrow);
		}

		/// <summary>
		/// Picks the glyph colour with pressed over hot over normal, and passes
		/// dynStyle.RightToLeft to GetColored along with it.
		/// </summary>
		protected override bool UpdateStyle(DynamicStyle dynStyle, Element owner)
		{
			RibbonStyle ribbonStyle = ((XStyleSet)dynStyle.Owner).RibbonStyle;
			switch (dynStyle.Name)
			{
				case "PrevNextArrow":
					StyleColor colorIndex;
					if (IsPressed)
					{
						colorIndex = StyleColor.CalendarArrowGlyphPressed;
					}
					else if (IsHot)
					{
						colorIndex = StyleColor.CalendarArrowGlyphHot;
					}
					else
					{
						colorIndex = StyleColor.CalendarArrowGlyph;
					}
					dynStyle.BackImage = ribbonStyle.GlyphSet.GetColored(_arrowDirection < 0 ? StyleGlyph.PrevMonthArrow : StyleGlyph.NextMonthArrow, ribbonStyle.ColorSet[colorIndex], dynStyle.RightToLeft);
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// The button's size is the glyph size inflated by its style, so Style is assigned before
		/// Size is computed.
		/// </summary>
		internal void ApplyStyles(XStyleSet styles)
		{
			RibbonStyle ribbonStyle = styles.RibbonStyle;
			Size arrowSize;
			if (_arrowDirection < 0)
			{
				Style = styles[XCalendarStyles.PrevButton];
				arrowSize = ribbonStyle.GlyphSet.GetSize(StyleGlyph.PrevMonthArrow);
			}
			else
			{
				Style = styles[XCalendarStyles.NextButton];
				arrowSize = ribbonStyle.GlyphSet.GetSize(StyleGlyph.NextMonthArrow);
			}
			Size = Style.Inflate(arrowSize);
			_arrow.Style = styles[XCalendarStyles.PrevNextArrow];
			_arrow.Size = arrowSize;
		}

		protected override void OnClick()
		{
			_owner.ChangeDisplayedCalendarMonth(_arrowDirection, false);
		}

		/// <summary>
		/// The XOR is true when IsHot disagrees with the Hot bit of stateFlags, and only then is
		/// the button's hot state copied to the arrow.
		/// </summary>
		protected override void OnStateChanged(ElementFlags stateFlags)
		{
			base.OnStateChanged(stateFlags);
			// Arrow within the button element should follow exactly its parent's hot state.
			if (IsHot ^ ((stateFlags & ElementFlags.Hot) == ElementFlags.Hot))
			{
				_arrow.IsHot = IsHot;
			}
		}

		Element IAccessibleItem.Element
		{
			get
			{
				return this;
			}
		}

		AccessibleObject IAccessibleItem.AccessibilityObject
		{
			get
			{
				if (_accObj == null)
				{
					_accObj = new FloatieAccessibleObject(this);
				}
				return _accObj;
			}
		}

		AccessibleRole IAccessibleItem.AccessibilityRole
		{
			get
			{
				return AccessibleRole.PushButton;
			}
		}

		string IAccessibleItem.Name
		{
			get
			{
				// Zero counts as the previous direction.
				if (_arrowDirection <= 0)
				{
					return "PrevMontArrow";
				}
				return "NextMontArrow";
			}
		}

		string IAccessibleItem.Value
		{
			get
			{
				return string.Empty;
			}

			set
			{
			}
		}

		/// <summary>
		/// HotTracked comes from the arrow child, which OnStateChanged keeps matched to the button.
		/// </summary>
		AccessibleStates IAccessibleItem.AccessibilityStates
		{
			get
			{
				AccessibleStates states = AccessibleStates.None;
				if (_arrow.IsHot)
				{
					states |= AccessibleStates.HotTracked;
				}
				return states;
			}
		}

		ArrayList IAccessibleItem.ChildAccessibles
		{
			get
			{
				return null;
			}
		}

		string IAccessibleItem.HelpText
		{
			get
			{
				return "Press";
			}
		}

		void IAccessibleItem.Invoke2()
		{
			OnClick();
		}

		void IAccessibleItem.Select()
		{
			Focus();
		}
	}
	#endregion

	#region Object Model - Year Navigation Button

	/// <summary>
	/// Works like the month button, but a click shifts the displayed month by a whole year and the
	/// glyphs are the year arrows.
	/// </summary>
	private class YearNavButton : RepeatButtonElement, IAccessibleItem
	{
		private CalendarPanel _owner;
		private Element _arrow;
		private int _arrowDirection;
		private FloatieAccessibleObject _accObj;

		internal YearNavButton(CalendarPanel owner, int arrowDirection)
		{
			_owner = owner;
			_arrowDirection = arrowDirection;
			_arrow = new Element();
			Children.Add(_arrow);
		}

		protected override bool UpdateStyle(DynamicStyle dynStyle, Element owner)
		{
			RibbonStyle ribbonStyle = ((XStyleSet)dynStyle.Owner).RibbonStyle;
			switch (dynStyle.Name)
			{
				case "PrevNextArrow":
					StyleColor colorIndex;
					if (IsPressed)
					{
						colorIndex = StyleColor.CalendarArrowGlyphPressed;
					}
					else if (IsHot)
					{
						colorIndex = StyleColor.CalendarArrowGlyphHot;
					}
					else
					{
						colorIndex = StyleColor.CalendarArrowGlyph;
					}
					dynStyle.BackImage = ribbonStyle.GlyphSet.GetColored(_arrowDirection < 0 ? StyleGlyph.PrevYearArrow : StyleGlyph.NextYearArrow, ribbonStyle.ColorSet[colorIndex], dynStyle.RightToLeft);
					return true;
				default:
					return false;
			}
		}

		internal void ApplyStyles(XStyleSet styles)
		{
			RibbonStyle ribbonStyle = styles.RibbonStyle;
			Size arrowSize;
			if (_arrowDirection < 0)
			{
				Style = styles[XCalendarStyles.PrevButton];
				arrowSize = ribbonStyle.GlyphSet.GetSize(StyleGlyph.PrevYearArrow);
			}
			else
			{
				Style = styles[XCalendarStyles.NextButton];
				arrowSize = ribbonStyle.GlyphSet.GetSize(StyleGlyph.NextYearArrow);
			}
			Size = Style.Inflate(arrowSize);
			_arrow.Style = styles[XCalendarStyles.PrevNextArrow];
			_arrow.Size = arrowSize;
		}

		protected override void OnClick()
		{
			_owner.ChangeDisplayedCalendarMonth(_arrowDirection, true);
		}

		protected override void OnStateChanged(ElementFlags stateFlags)
		{
			base.OnStateChanged(stateFlags);
			// Arrow within the button element should follow exactly its parent's hot state.
			if (IsHot ^ ((stateFlags & ElementFlags.Hot) == ElementFlags.Hot))
			{
				_arrow.IsHot = IsHot;
			}
		}

		Element IAccessibleItem.Element
		{
			get
			{
				return this;
			}
		}

		AccessibleObject IAccessibleItem.AccessibilityObject
		{
			get
			{
				if (_accObj == null)
				{
					_accObj = new FloatieAccessibleObject(this);
				}
				return _accObj;
			}
		}

		AccessibleRole IAccessibleItem.AccessibilityRole
		{
			get
			{
				return AccessibleRole.PushButton;
			}
		}

		string IAccessibleItem.Name
		{
			get
			{
				if (_arrowDirection <= 0)
				{
					return "PrevYearArrow";
				}
				return "NextYearArrow";
			}
		}

		string IAccessibleItem.Value
		{
			get
			{
				return string.Empty;
			}

			set
			{
			}
		}

		AccessibleStates IAccessibleItem.AccessibilityStates
		{
			get
			{
				AccessibleStates states = AccessibleStates.None;
				if (_arrow.IsHot)
				{
					states |= AccessibleStates.HotTracked;
				}
				return states;
			}
		}

		ArrayList IAccessibleItem.ChildAccessibles
		{
			get
			{
				return null;
			}
		}

		string IAccessibleItem.HelpText
		{
			get
			{
				return "Press";
			}
		}

		void IAccessibleItem.Invoke2()
		{
			OnClick();
		}

		void IAccessibleItem.Select()
		{
			Focus();
		}
	}
	#endregion

	#region Object Model - Header Text

	/// <summary>
	/// The "Y" standard format gives the year-month pattern of the owner's FormatInfo, for example
	/// "March 2024" under an English culture. UpdateCalendar calls UpdateTitle on every refresh.
	/// </summary>
	private class MonthTitleElement : TextElement
	{
		internal MonthTitleElement(CalendarPanel owner)
		{
			_owner = owner;
		}

		internal void UpdateTitle()
		{
			Text = _owner.DisplayedMonth.ToString("Y", _owner.Owner.FormatInfo);
		}

		private CalendarPanel _owner;
	}

	#endregion

	#region Object Model - Day Button

	/// <summary>
	/// Day button that shows the day number as its Value while keeping the full date. It isn't
	/// focusable itself, and keys are handled by the panel's OnKeyDown.
	/// </summary>
	internal class DayCell2 : ValueElement, IAccessibleItem
	{
		private CalendarPanel _owner;
		private DateTime _date;
		private FloatieAccessibleObject _accObj;

		public DayCell2(CalendarPanel owner)
		{
			_owner = owner;
			HitTestable = true;
			Focusable = false;
		}

		public DateTime Date
		{
			get
			{
				return _date;
			}
			// Value receives only the day of month, e.g. 25 for February 25, so leading days of
			// the previous month show their own numbers.
			set
			{
				Value = value.Day;
				_date = value;
			}
		}

		/// <summary>
		/// Only a left-button release selects.
		/// </summary>
		public override void OnMouseUp(MouseEventArgs args)
		{
			if (args.Button == MouseButtons.Left)
			{
				DoSelect();
			}
		}

		/// <summary>
		/// Clears the pressed state first. When the date passes the year-and-month check, it sets
		/// CurrentDate, then commits and closes the drop-down, so a click on a trailing day also
		/// selects that date.
		/// </summary>
		private void DoSelect()
		{
			IsPressed = false;

			DateTime newDate = Date;
			if (newDate.Year > 2 && newDate.Year < 9998 || newDate.Month == _owner._displayedMonth.Month)
			{
				DatePickerElement picker = _owner.Owner;
				picker.CurrentDate = newDate;
				picker.CommitAndClose();
			}
		}

		Element IAccessibleItem.Element
		{
			get
			{
				return this;
			}
		}

		AccessibleObject IAccessibleItem.AccessibilityObject
		{
			get
			{
				if (_accObj == null)
				{
					_accObj = new FloatieAccessibleObject(this);
				}
				return _accObj;
			}
		}

		AccessibleRole IAccessibleItem.AccessibilityRole
		{
			get
			{
				return AccessibleRole.PushButton;
			}
		}

		/// <summary>
		/// Name and Value both use DateTime.ToString() under the current culture, which includes a
		/// time part.
		/// </summary>
		string IAccessibleItem.Name
		{
			get
			{
				return Date.ToString();
			}
		}

		string IAccessibleItem.Value
		{
			get
			{
				return Date.ToString();
			}

			set
			{
			}
		}

		/// <summary>
		/// Always Selectable; Selected follows the pressed state, not whether the date equals
		/// CurrentDate.
		/// </summary>
		AccessibleStates IAccessibleItem.AccessibilityStates
		{
			get
			{
				AccessibleStates states = AccessibleStates.Selectable;

				if (IsPressed == true)
				{
					states |= AccessibleStates.Selected;
				}
				if (IsHot == true)
				{
					states |= AccessibleStates.HotTracked;
				}

				return states;
			}
		}

		ArrayList IAccessibleItem.ChildAccessibles
		{
			get
			{
				return null;
			}
		}

		string IAccessibleItem.HelpText
		{
			get
			{
				return "Press";
			}
		}

		void IAccessibleItem.Invoke2()
		{
			DoSelect();
		}

		void IAccessibleItem.Select()
		{
			Focus();
		}
	}

	#endregion

	#region Object Model - Bottom Pane

	/// <summary>
	/// Bottom-row button pairing a small sample box styled like today's cell with text showing
	/// today's date; a click calls OnDayChanged.
	/// </summary>
	private class TodayButton : ButtonElement, IAccessibleItem
	{
		private CalendarPanel _owner;
		private RowPanel _demoPane;
		private TextElement _text;
		private FloatieAccessibleObject _accObj;

		internal TodayButton(CalendarPanel owner)
		{
			_owner = owner;
			_demoPane = new RowPanel();
			_text = new TextElement();

			Children.Add(_demoPane);
			Children.Add(_text);
		}

		/// <summary>
		/// For "DayToday" it supplies only the border, while the panel's handler for that name also
		/// sets the text colour.
		/// </summary>
		protected override bool UpdateStyle(DynamicStyle dynStyle, Element owner)
		{
			StyleColorSet colorSet = ((XStyleSet)dynStyle.Owner).RibbonStyle.ColorSet;
			switch (dynStyle.Name)
			{
				case "DayToday":
					dynStyle.Border = (Thickness)((ISupportDpi)_owner.Owner.RibbonItem).LogicalToDeviceUnits(1);
					dynStyle.BorderBrush = colorSet.GetBrush(StyleColor.DayTodayBorder);
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// An empty DateFormat falls back to ToShortDateString under the current culture, and any
		/// other value is used as a custom format. The result is inserted into the localized
		/// DC.Today template. The sample box has a fixed 24 by 15 size.
		/// </summary>
		internal void ApplyStyles(XStyleSet styles)
		{
			Style = styles[XCalendarStyles.TodayDemo];
			_demoPane.Style = styles[XCalendarStyles.DayToday];
			_demoPane.Size = new Size(24, 15);
			_text.Style = styles[XCalendarStyles.TodayDemoText];

			string formatString = _owner.Owner.DateFormat;
			DateTime today = DateTime.Now.Date;
			formatString = formatString.Length == 0 ? today.ToShortDateString() : today.ToString(formatString);
			_text.Text = string.Format(DC.Today, formatString);
		}

		protected override void OnClick()
		{
			_owner.OnDayChanged();
		}

		Element IAccessibleItem.Element
		{
			get
			{
				return this;
			}
		}

		AccessibleObject IAccessibleItem.AccessibilityObject
		{
			get
			{
				if (_accObj == null)
				{
					_accObj = new FloatieAccessibleObject(this);
				}
				return _accObj;
			}
		}

		AccessibleRole IAccessibleItem.AccessibilityRole
		{
			get
			{
				return AccessibleRole.StaticText;
			}
		}

		string IAccessibleItem.Name
		{
			get
			{
				return "Today";
			}
		}

		string IAccessibleItem.Value
		{
			get
			{
				return _text.Text;
			}

			set
			{
			}
		}

		AccessibleStates IAccessibleItem.AccessibilityStates
		{
			get
			{
				return AccessibleStates.None;
			}
		}

		ArrayList IAccessibleItem.ChildAccessibles
		{
			get
			{
				return null;
			}
		}

		string IAccessibleItem.HelpText
		{
			get
			{
				return "Click";
			}
		}

		void IAccessibleItem.Invoke2()
		{
			OnClick();
		}

		void IAccessibleItem.Select()
		{
			Focus();
		}
	}

	#endregion
}
