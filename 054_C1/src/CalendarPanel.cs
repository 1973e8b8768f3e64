/*
 * Shows a month calendar as a 9-row, 7-column grid. Row 0 is a header with previous/next year and
 * month buttons around a caption, row 1 holds weekday names, rows 2–7 hold six weeks of day cells,
 * and row 8 holds a today button. Two dates drive it: the owner's DateValue is the selected date,
 * and _paneDate is the month on display. Keys and day clicks write DateValue back to the owner,
 * while the mouse wheel and header buttons move only _paneDate, then call BuildGrid(false) and
 * re-lay out the popup. ApplyStyle and ApplyCoreStyle are parallel styling paths that style each
 * cell from the dates BuildGrid last stored.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.BrataRel;
using C1.Win.BrataRel.Localization;

internal class CalendarPanel : GridPanel
{
    /// <summary>
    /// Owner that supplies the selected date, the date format, the popup and the picker options;
    /// navigation writes new selections back to it.
    /// </summary>
    private CalendarOwner _cal;

    private CalendarHeader2 _monthBar;
    private RowPanel _bottomPane;
    private TodayButton _todayDemo;
    /// <summary>
    /// Month on display; it can differ from the selected date after wheel or header-button paging.
    /// BuildGrid and UpdateMaxMString read only its year and month.
    /// </summary>
    private DateTime _paneDate;

    /// <summary>
    /// Nine rows: header, weekday names, six week rows and the bottom row. Six weeks are needed
    /// because a 31-day month starting in the last column spans 1 + 7 + 7 + 7 + 7 + 2 days over six
    /// rows.
    /// </summary>
    internal CalendarPanel(CalendarOwner cal)
        : base(7 + 2, 7)
    {
        _cal = cal;
        UniformColumnWidths = true;

        ShowFocusRectangle = false;
        HitTestable = true;
        Focusable = true;

        // The header receives this grid so its buttons and caption can read and move _paneDate.
        _monthBar = new CalendarHeader2(this);

        _bottomPane = new RowPanel();
        _todayDemo = new TodayButton(this);
        _bottomPane.Children.Add(_todayDemo);

        this[0, 0].Element = _monthBar;
        this[0, 0].ColSpan = 7;

        for (int c = 0; c < 7; c++)
        {
            // BuildGrid fills these with weekday names in the culture's column order.
            this[1, c].Element = new TextElement();
        }

        for (int r = 2; r < 2 + 6; r++)
        {
            for (int c = 0; c < 7; c++)
            {
                // Each day cell is a RowPanel wrapping exactly one DayElement. BuildGrid, both
                // style methods and UpdateStyle read it as Children[0]. The panel gets the cell
                // style (DayCell or DayCellFocused), and the inner element gets the text style.
                RowPanel panel = new RowPanel();
                panel.Children.Add(new DayElement(this));
                this[r, c].Element = panel;
            }
        }

        this[8, 0].Element = _bottomPane;
        this[8, 0].ColSpan = 7;
    }

    /// <summary>
    /// If there is no value or the value is another date, only DateValue is set. If today is
    /// already selected, setting it again would change nothing, so the grid is rebuilt with the
    /// pane reset to the selected date instead. This brings the view back to today's month after
    /// paging away, then lays out the popup again.
    /// </summary>
    internal void SelectToday()
    {
        var today = DateTime.Now.Date;

        if (_cal.IsNull || _cal.DateValue != today)
        {
            _cal.DateValue = today;
            return;
        }

        BuildGrid(true);
        _cal.Popup.ContentView.PerformElementLayout();
    }

    /// <summary>
    /// When panedate is true, the pane month is reset from the selected date. When false, the pane
    /// keeps the month that paging set. The grid then starts at the first of the pane month, steps
    /// back to the culture's first weekday and fills 42 consecutive dates.
    /// </summary>
    internal void BuildGrid(bool panedate)
    {
        // update data
        if (panedate)
        {
            _paneDate = _cal.DateValue;

            // Years 1 and 9999 fall back to today. Stepping back from the first of a month, or
            // forward 42 days, could otherwise pass DateTime.MinValue or MaxValue, and AddDays
            // throws ArgumentOutOfRangeException there.
            if (_paneDate.Year < 2 || _paneDate.Year > 9998)
            {
                _paneDate = DateTime.Now.Date;
            }
        }

        // The caption reads _paneDate, so it must be updated after the reset above.
        _monthBar.Caption.UpdateText();

        var selectedDate = _paneDate;
        var info = _cal.DateFormat;

        // draw day-of-week headers
        var dt = new DateTime(selectedDate.Year, selectedDate.Month, 1);

        // Example: if the 1st is a Wednesday and the first day of week is Sunday, the loop steps
        // back three days. Row 2, column 0 then shows the last Sunday of the previous month. At
        // most six steps are taken.
        DayOfWeek first_day_of_week = info.FirstDayOfWeek;
        while (dt.DayOfWeek != first_day_of_week)
        {
            dt = dt.AddDays(-1);
        }

        var weekday = dt;
        // Headers start from the same date as the day rows, so each column's name matches its
        // days.
        for (int c = 0; c < 7; c++)
        {
            ((TextElement)this[1, c].Element).Text = info.GetShortestDayName(weekday.DayOfWeek);
            weekday = weekday.AddDays(1);
        }

        // draw day numbers
        weekday = dt;
        for (int r = 2; r < 2 + 6; r++)
        {
            for (int c = 0; c < 7; c++)
            {
                var cell = (RowPanel)this[r, c].Element;
                var day = (DayElement)cell.Children[0];
                // The Date setter also stores the day number as the displayed Value.
                day.Date = weekday;
                weekday = weekday.AddDays(1);
            }
        }
    }

    /// <summary>
    /// Resolves the named dynamic styles from the owner's color and brush sets. It returns false
    /// for any other name so the base handling applies. In the cell cases, pressed takes precedence
    /// over hot.
    /// </summary>
    protected override bool UpdateStyle(C1.Framework.DynamicStyle style, Element element)
    {
        InputStyle inputStyle = ((InputPanelStyles)style.Owner).InputStyle;
        StyleColorSet set = inputStyle.ColorSet;

        switch (style.Name)
        {
            case "Day":
                style.ForeColor = set[StyleColor.CalendarText];
                break;
            case "DayToday":
                style.Border = new Thickness(1, 1, 1, 1);
                style.BorderBrush = set.GetBrush(StyleColor.DayTodayBorder);
                style.ForeColor = set[StyleColor.CalendarText];
                break;
            case "DayTrail":
                style.ForeColor = set[StyleColor.CalendarTextInactive];
                break;
            // Pressed state is read from the inner DayElement, which handles the mouse, and hover
            // from the cell panel. When neither applies, no back brush is set.
            case "DayCell":
                if (element.Children[0].IsPressed)
                {
                    style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.CalendarPressedDay);
                }
                else if (element.IsHot)
                {
                    style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.CalendarHotDay);
                }
                break;
            // The cell of the selected date: hot adds a border and the hot brush, otherwise the
            // toggled brush is used. A pressed cell skips the inner block and gets the pressed
            // brush below.
            case "DayCellFocused":
                if (!element.Children[0].IsPressed)
                {
                    if (element.IsHot)
                    {
                        style.Border = new Thickness(1, 1, 1, 1);
                        style.BorderBrush = set.GetBrush(StyleColor.CalendarHotToggledBorder);
                        style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.CalendarHotDay);
                    }
                    else
                    {
                        style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.CalendarToggledDay);
                    }
                    break;
                }
                style.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.CalendarPressedDay);
                break;
            default:
                return false;
        }
        return true;
    }

    /// <summary>
    /// Styling path for InputPanelStyles and XCalendarStyles; ApplyCoreStyle repeats the same cell
    /// rules with CalendarStyles. A change to the per-day rules has to be made in both.
    /// </summary>
    internal void ApplyStyle(InputPanelStyles set)
    {
        Style = set[XCalendarStyles.PaneGrid];
        _monthBar.Style = set[XCalendarStyles.Header];
        _monthBar.ApplyStyle(set);

        for (int c = 0; c < 7; c++)
        {
            this[1, c].Element.Style = set[XCalendarStyles.DayHeader];
            Columns[c].AutoWidth = true;
        }

        // Focus follows the selected date, not the pane month, so browsing other months keeps the
        // selection marked when it is among the 42 shown days. If it is not, no cell gets the
        // focused style.
        DateTime curday = _cal.DateValue;
        DateTime today = DateTime.Now.Date;

        for (int r = 2; r < 2 + 6; r++)
        {
            for (int c = 0; c < 7; c++)
            {
                var cell = (RowPanel)this[r, c].Element;
                var day = (DayElement)cell.Children[0];

                var weekday = day.Date;
                // Order of precedence: a day outside the pane month is trailing even when it is
                // today, and today styling applies only when ShowTodayCircle is on. Comparing
                // months alone is enough because 42 days never span more than three consecutive
                // months.
                if (weekday.Month != _paneDate.Month)
                {
                    day.Style = set[XCalendarStyles.DayTrail];
                }
                else if (weekday == today && _cal.InputDatePicker.ShowTodayCircle)
                {
                    day.Style = set[XCalendarStyles.DayToday];
                }
                else
                {
                    day.Style = set[XCalendarStyles.Day];
                }

                // The cell style is chosen apart from the text style, so a trailing day that is
                // the selection still gets the focused cell.
                if (weekday == curday)
                {
                    cell.Style = set[XCalendarStyles.DayCellFocused];
                }
                else
                {
                    cell.Style = set[XCalendarStyles.DayCell];
                }
            }
        }

        // The same flag controls both the today marker on the day cells and the bottom row.
        if (_cal.InputDatePicker.ShowTodayCircle)
        {
            _bottomPane.Visible = true;
            _bottomPane.Style = set[XCalendarStyles.BottomCell];
            _todayDemo.ApplyStyle(set);
        }
        else
        {
            _bottomPane.Visible = false;
        }
    }

    /// <summary>
    /// The pane style is cloned before its font is replaced, so the font change goes to this grid's
    /// copy. With no panel, the style keeps its own font.
    /// </summary>
    internal void ApplyCoreStyle(StyleHost.StyleSet input)
    {
        Style = input[CalendarStyles.PaneGrid].Clone();
        var c1input = input.Panel;
        if (c1input != null) { Style.Font = c1input.Font; }

        _monthBar.Style = input[CalendarStyles.Header];
        _monthBar.ApplyCoreStyle(input);

        for (int c = 0; c < 7; c++)
        {
            this[1, c].Element.Style = input[CalendarStyles.DayHeader];
            Columns[c].AutoWidth = true;
        }

        // Same per-day rules as in ApplyStyle, applied with the core style names.
        DateTime curday = _cal.DateValue;
        DateTime today = DateTime.Now.Date;

        for (int r = 2; r < 2 + 6; r++)
        {
            for (int c = 0; c < 7; c++)
            {
                var cell = (RowPanel)this[r, c].Element;
                var day = (DayElement)cell.Children[0];

                var weekday = day.Date;
                if (weekday.Month != _paneDate.Month)
                {
                    day.Style = input[CalendarStyles.DayTrail];
                }
                else if (weekday == today && _cal.InputDatePicker.ShowTodayCircle)
                {
                    day.Style = input[CalendarStyles.DayToday];
                }
                else
                {
                    day.Style = input[CalendarStyles.Day];
                }

                if (weekday == curday)
                {
                    cell.Style = input[CalendarStyles.DayCellFocused];
                }
                else
                {
                    cell.Style = input[CalendarStyles.DayCell];
                }
            }
        }

        if (_cal.InputDatePicker.ShowTodayCircle)
        {
            _bottomPane.Visible = true;
            _bottomPane.Style = input[CalendarStyles.BottomCell];
            _todayDemo.ApplyCoreStyle(input);
        }
        else
        {
            _bottomPane.Visible = false;
        }
    }

    /// <summary>
    /// Arrows, page keys and Home change the selected date on the owner rather than the pane month.
    /// Left and Right swap in RightToLeft so they move in the visual direction, and Up and Down
    /// move one week. Keys not listed return before Handled is set.
    /// </summary>
    public override void OnKeyDown(KeyEventArgs e)
    {
        Keys keyData = e.KeyData;
        switch (keyData)
        {
            case Keys.Left:
                AddDays(RightToLeft ? +1 : -1);
                break;
            case Keys.Up:
                AddDays(-7);
                break;
            case Keys.Right:
                AddDays(RightToLeft ? -1 : +1);
                break;
            case Keys.Down:
                AddDays(+7);
                break;
            case Keys.PageUp:
                AddMonths(-1);
                break;
            case Keys.PageDown:
                AddMonths(1);
                break;
            case Keys.Home:
                SelectToday();
                break;
            // KeyData includes modifiers, so only Ctrl alone matches here. Shift+PageUp, for
            // example, falls to default and is left unhandled.
            case Keys.Control | Keys.PageUp:
                AddYearsToSelectedDate(-1);
                break;
            case Keys.Control | Keys.PageDown:
                AddYearsToSelectedDate(1);
                break;
            case Keys.Enter:
                _cal.ClosePopup();
                break;
            case Keys.Escape:
                _cal.InvokeExitEvent();
                break;
            default:
                return;
        }
        e.Handled = true;
    }

    /// <summary>
    /// Moves only the pane, never the selection. Wheel down (negative Delta) goes forward, and Ctrl
    /// makes each notch a year. Other modifier combinations move nothing, but the wheel event is
    /// still reported as handled.
    /// </summary>
    public override bool OnMouseWheel(MouseEventArgs e)
    {
        var modifiers = Control.ModifierKeys;
        if (modifiers == Keys.None)
        {
            AddMonthsToPaneDate(e.Delta < 0 ? +1 : -1, false);
        }
        else if (modifiers == Keys.Control)
        {
            AddMonthsToPaneDate(e.Delta < 0 ? +1 : -1, true);
        }
        return true;
    }

    private DateTime PaneDate
    {            
        get { return _paneDate; }
        set { _paneDate = value; }
    }

    /// <summary>
    /// When ignorespin is true the value is added as years, not months. Example: pane March 2024
    /// with months −1 and ignorespin true becomes March 2023. BuildGrid(false) keeps this pane
    /// month instead of resetting it from the selection.
    /// </summary>
    private void AddMonthsToPaneDate(int months, bool ignorespin)
    {
        if (CanAdd(_paneDate, months))
        {
            _paneDate = ignorespin ? _paneDate.AddYears(months) : _paneDate.AddMonths(months);
            BuildGrid(false);
            _cal.Popup.ContentView.PerformElementLayout();
        }
    }

    /// <summary>
    /// The check looks only at the year, not at the size of the step. A date in January of year 3
    /// can still go back seven days into year 2.
    /// </summary>
    private void AddDays(int days)
    {
        var date = _cal.DateValue;
        if (CanAdd(date, days))
        {
            _cal.DateValue = date.AddDays(days);
        }
    }

    private void AddMonths(int months)
    {
        var date = _cal.DateValue;
        if (CanAdd(date, months))
        {
            _cal.DateValue = date.AddMonths(months);
        }
    }

    private void AddYearsToSelectedDate(int years)
    {
        var date = _cal.DateValue;
        if (CanAdd(date, years))
        {
            _cal.DateValue = date.AddYears(years);
        }
    }

    /// <summary>
    /// Checks only the year against the sign of delta, and a zero delta passes. Example: year 2
    /// with −1 gives false, year 9997 with +1 gives true. Starting inside years 2–9998, a step of
    /// at most one year lands in that range, which BuildGrid accepts without clamping.
    /// </summary>
    private static bool CanAdd(DateTime date, int delta)
    {
        int year = date.Year;
        bool can = true;
        if (delta < 0) { can = year > 2; }
        else if (delta > 0) { can = year < 9998; }
        return can;
    }

    /// <summary>
    /// DayElement uses this to reach the owner when a day is clicked.
    /// </summary>
    private CalendarOwner Calendar
    {
        get { return _cal; }
    }

    /// <summary>
    /// Header row with five children in order: previous year, previous month, caption, next month,
    /// next year. Layout is sized with the widest month caption of the pane year, so the bar does
    /// not change width as months change. The actual caption is put in afterwards.
    /// </summary>
    private class CalendarHeader2 : BasePanel
    {
        private readonly CalendarPanel _grid;

        private MonthButton _prevMonthButton, _nextMonthButton;
        private YearButton _prevYearButton, _nextYearButton;
        private readonly CaptionElement _barText;
        /// <summary>
        /// Widest "Y"-formatted month string of the pane year, as found by UpdateMaxMString.
        /// </summary>
        private string _maxMString = "";
        
        public CalendarHeader2(CalendarPanel cal)
        {
            _grid = cal;
            _prevMonthButton = new MonthButton(cal, -1);
            _nextMonthButton = new MonthButton(cal, +1);
            _prevYearButton = new YearButton(cal, -1);
            _nextYearButton = new YearButton(cal, +1);
            _barText = new CaptionElement(cal);

            _prevMonthButton.ToolTip = DesignStrings.Misc.PreviousMonth;
            _nextMonthButton.ToolTip = DesignStrings.Misc.NextMonth;
            _prevYearButton.ToolTip = DesignStrings.Misc.PreviousYear;
            _nextYearButton.ToolTip = DesignStrings.Misc.NextYear;

            Children.Add(_prevYearButton);
            Children.Add(_prevMonthButton);
            Children.Add(_barText);
            Children.Add(_nextMonthButton);
            Children.Add(_nextYearButton);
        }

        public CaptionElement Caption
        {
            get { return _barText; }
        }

        /// <summary>
        /// Formats the 10th of each month of the pane year with the "Y" (year-month) pattern and
        /// keeps the widest by measured pixel width. On a tie the earlier month stays. It runs only
        /// from the two style methods, so it measures the pane year at styling time.
        /// </summary>
        private void UpdateMaxMString()
        {
            _maxMString = "";
            Style style = RenderStyle;
            Size maxsize = Size.Empty;
            var info = _grid._cal.DateFormat;
            for (int m = 1; m <= 12; m++)
            {
                var s = new DateTime(_grid._paneDate.Year, m, 10).ToString("Y", info);
                var size = TextRenderer.MeasureText(s, style.Font);
                if (size.Width > maxsize.Width)
                {
                    maxsize = size;
                    _maxMString = s;
                }
            }
        }

        internal void ApplyStyle(InputPanelStyles styleSet)
        {
            UpdateMaxMString();
            _barText.Style = styleSet[XCalendarStyles.HeaderText];
            _prevMonthButton.ApplyStyle(styleSet);
            _nextMonthButton.ApplyStyle(styleSet);
            _prevYearButton.ApplyStyle(styleSet);
            _nextYearButton.ApplyStyle(styleSet);
        }

        internal void ApplyCoreStyle(StyleHost.StyleSet input)
        {
            UpdateMaxMString();
            _barText.Style = input[CalendarStyles.MonthCaption];
            _prevMonthButton.ApplyCoreStyle(input);
            _nextMonthButton.ApplyCoreStyle(input);
            _prevYearButton.ApplyCoreStyle(input);
            _nextYearButton.ApplyCoreStyle(input);
        }

        /// <summary>
        /// Lays out and aligns with the widest caption, swaps in the real caption, then clears the
        /// dirty flags. The widths computed for the widest string therefore remain with the real
        /// text in place.
        /// </summary>
        public override void Layout(Graphics g)
        {
            if (!IsDirty) return;

            // größter Wert für Monat setzen
            _barText.Text = _maxMString;
            LayoutChildren(g);
            // und Layout wieder korrigieren
            AlignChildren(g);

            _barText.UpdateText();

            foreach (Element ele in Children)
            {
                ele.SetDirty(false);
            }
            SetDirty(false);
        }

        /// <summary>
        /// Marks every child dirty, then places the visible ones in a row separated by
        /// ChildSpacing.Width. If the panel is not AutoHeight, an AutoHeight child gets the content
        /// height before its own layout.
        /// </summary>
        protected override void LayoutChildren(Graphics g)
        {
            var bounds = this.ContentBounds;
            var point = bounds.Location;
            var size = Size.Empty;

            var style = RenderStyle;
            int sp;
            {
                var sp2 = style.ChildSpacing;
                sp = sp2.Width;
            }

            foreach (Element ele in this.Children)
            {
                ele.SetDirty();
            }

            // Stays true while no child with positive width has been placed, so trailing spacing
            // is removed only when a gap was actually added.
            bool hasnext = true;
            if (!this.RightToLeft)
            {
                foreach (Element child in this.Children)
                {
                    if (!child.Visible) continue;

                    if (child.IsDirty)
                    {
                        bool autoheight = false;
                        if (!this.AutoHeight && child.AutoHeight)
                        {
                            autoheight = true;
                            child.Height = bounds.Height;
                        }
                        child.Layout(g);
                        if (autoheight) { child.SetFlags(ElementFlags.Size, true, false); }
                    }
                    child.Location = point;
                    if (child.Width > 0)
                    {
                        hasnext = false;
                        point.X += child.Width + sp;
                    }
                    if (child.Height > size.Height)
                    {
                        size.Height = child.Height;
                    }
                }
                if (!hasnext) { point.X -= sp; }
                // Example: left edge 0, widths 20, 20, 100, 20, 20 and spacing 2 leave point.X at
                // 190. Removing the last gap gives 188, the row width.
                size.Width = point.X - bounds.X;
            }
            else // RightToLeft
            {
                // RightToLeft places children from the right edge leftwards. With the example
                // above and a width of 200, the x positions are 180, 158, 56, 34 and 12.
                point.X += bounds.Width;
                var px = point.X;
                foreach (Element child in this.Children)
                {
                    if (!child.Visible) continue;

                    if (child.IsDirty)
                    {
                        bool autoheight = false;
                        if (!this.AutoHeight && child.AutoHeight)
                        {
                            autoheight = true;
                            child.Height = bounds.Height;
                        }
                        child.Layout(g);
                        if (autoheight) { child.SetFlags(ElementFlags.Size, true, false); }
                    }
                    var x = point.X - child.Width;
                    child.Location = new Point(x, point.Y);
                    if (x < px) { px = x; }
                    if (child.Width > 0)
                    {
                        hasnext = false;
                        point.X -= child.Width + sp;
                    }
                    if (child.Height > size.Height)
                    {
                        size.Height = child.Height;
                    }
                }
                if (!hasnext) { point.X += sp; }
                size.Width = bounds.Right - point.X;

                // px is the leftmost x, 12 in the example, so dx = −12 shifts every child left
                // until the row starts at the content's left edge.
                if (this.AutoWidth)
                {
                    var dx = bounds.X - px;
                    if (dx != 0)
                    {
                        foreach (Element child in this.Children)
                        {
                            if (child.Visible)
                            {
                                child.Location = new Point(child.Left + dx, child.Top);
                            }
                        }
                    }
                }
            }

            SizeToContent(g, false, size);
        }

        /// <summary>
        /// Vertical alignment is applied to each child alone, while horizontal alignment is applied
        /// once to the whole child range, so the row moves as a block. Default and Stretch leave
        /// positions as laid out.
        /// </summary>
        protected override void AlignChildren(Graphics g)
        {
            if (!HasChildren) { return; }

            Style style = RenderStyle;
            Rectangle bounds = ContentBounds;
            Alignment valign = style.VerticalAlignment;
            if (valign != Alignment.Default &&
                valign != Alignment.Stretch)
            {
                for (int i = 0; i < Children.Count; i++)
                {
                    AlignVertically(bounds, valign, i, 1);
                }
            }
            Alignment halign = style.HorizontalAlignment;
            if (halign != Alignment.Default &&
                halign != Alignment.Stretch)
            {
                AlignHorizontally(bounds, halign, 0, Children.Count);
            }
        }
    }

    /// <summary>
    /// Repeat button that moves the pane by _delta months (−1 or +1). Its arrow glyph is recolored
    /// for the pressed, hot and normal states, in that order of precedence, with the style's
    /// RightToLeft passed along.
    /// </summary>
    private class MonthButton : RepeatButtonElement
    {
        private int _delta;
        private CalendarPanel _grid;
        private Element _glyph;

        internal MonthButton(CalendarPanel cal, int delta)
        {
            _grid = cal;
            _delta = delta;

            _glyph = new Element();
            Children.Add(_glyph);
        }

        protected override bool UpdateStyle(C1.Framework.DynamicStyle style, Element element)
        {
            InputStyle inputStyle = ((InputPanelStyles)style.Owner).InputStyle;
            if (style.Name == "PrevNextArrow")
            {
                StyleColor color;
                if (IsPressed)
                {
                    color = StyleColor.CalendarArrowGlyphPressed;
                }
                else if (IsHot)
                {
                    color = StyleColor.CalendarArrowGlyphHot;
                }
                else
                {
                    color = StyleColor.CalendarArrowGlyph;
                }
                style.BackImage = inputStyle.GlyphSet.GetColored(
                    _delta < 0 ? StyleGlyph.PrevMonthArrow : StyleGlyph.NextMonthArrow,
                    inputStyle.ColorSet[color],
                    style.RightToLeft);
                return true;
            }
            else
            {
                return false;
            }
        }

        internal void ApplyStyle(InputPanelStyles set)
        {
            Size size;
            if (_delta < 0)
            {
                Style = set[XCalendarStyles.PrevButton];
                size = set.InputStyle.GlyphSet.GetSize(StyleGlyph.PrevMonthArrow);
            }
            else
            {
                Style = set[XCalendarStyles.NextButton];
                size = set.InputStyle.GlyphSet.GetSize(StyleGlyph.NextMonthArrow);
            }
            // The glyph size is scaled, and the button is the style grown around it.
            size = set.ScaleSize(size);
            Size = Style.Inflate(size);

            _glyph.Style = set[XCalendarStyles.PrevNextArrow];
            _glyph.Size = size;
        }

        internal void ApplyCoreStyle(StyleHost.StyleSet input)
        {
            Style = input[CoreStyles.ImageCell];
            // Fixed 16×13 size, scaled for the style set.
            Size = input.ScaleSize(16, 13);
            if (_delta < 0)
            {
                _glyph.Style = input[CalendarStyles.PrevMonth];
            }
            else
            {
                _glyph.Style = input[CalendarStyles.NextMonth];
            }
            _glyph.Size = input.ScaleSize(_glyph.Style.BackImage.Size);
        }

        protected override void OnClick()
        {
            _grid.AddMonthsToPaneDate(_delta, false);
        }

        /// <summary>
        /// The XOR is true only when the hot state differs from the old flags, so the glyph's hot
        /// state changes only on an actual enter or leave.
        /// </summary>
        protected override void OnStateChanged(Element.ElementFlags oldFlags)
        {
            base.OnStateChanged(oldFlags);
            if (IsHot ^ ((oldFlags & Element.ElementFlags.Hot) == Element.ElementFlags.Hot))
            {
                _glyph.IsHot = IsHot;
            }
        }
    }

    /// <summary>
    /// Same as MonthButton, but clicks move the pane by a year. It uses its own year arrow glyphs
    /// and a core size of 19×13.
    /// </summary>
    private class YearButton : RepeatButtonElement
    {
        private int _delta;
        private CalendarPanel _grid;
        private Element _glyph;

        internal YearButton(CalendarPanel cal, int delta)
        {
            _grid = cal;
            _delta = delta;

            _glyph = new Element();
            Children.Add(_glyph);
        }

        protected override bool UpdateStyle(C1.Framework.DynamicStyle style, Element element)
        {
            InputStyle inputStyle = ((InputPanelStyles)style.Owner).InputStyle;
            if (style.Name == "PrevNextArrow")
            {
                StyleColor color;
                if (IsPressed)
                {
                    color = StyleColor.CalendarArrowGlyphPressed;
                }
                else if (IsHot)
                {
                    color = StyleColor.CalendarArrowGlyphHot;
                }
                else
                {
                    color = StyleColor.CalendarArrowGlyph;
                }
                style.BackImage = inputStyle.GlyphSet.GetColored(
                    _delta < 0 ? StyleGlyph.PrevYearArrow : StyleGlyph.NextYearArrow,
                    inputStyle.ColorSet[color],
                    style.RightToLeft);
                return true;
            }
            else
            {
                return false;
            }
        }

        internal void ApplyStyle(InputPanelStyles set)
        {
            Size size;
            if (_delta < 0)
            {
                Style = set[XCalendarStyles.PrevButton];
                size = set.InputStyle.GlyphSet.GetSize(StyleGlyph.PrevYearArrow);
            }
            else
            {
                Style = set[XCalendarStyles.NextButton];
                size = set.InputStyle.GlyphSet.GetSize(StyleGlyph.NextYearArrow);
            }
            size = set.ScaleSize(size);
            Size = Style.Inflate(size);

            _glyph.Style = set[XCalendarStyles.PrevNextArrow];
            _glyph.Size = size;
        }

        internal void ApplyCoreStyle(StyleHost.StyleSet input)
        {
            Style = input[CoreStyles.ImageCell];
            Size = input.ScaleSize(19, 13);
            if (_delta < 0)
            {
                _glyph.Style = input[CalendarStyles.PrevYear];
            }
            else
            {
                _glyph.Style = input[CalendarStyles.NextYear];
            }
            _glyph.Size = input.ScaleSize(_glyph.Style.BackImage.Size);
        }

        protected override void OnClick()
        {
            // Passing true makes AddMonthsToPaneDate add _delta as years.
            _grid.AddMonthsToPaneDate(_delta, true);
        }

        protected override void OnStateChanged(Element.ElementFlags oldFlags)
        {
            base.OnStateChanged(oldFlags);
            if (IsHot ^ ((oldFlags & Element.ElementFlags.Hot) == Element.ElementFlags.Hot))
            {
                _glyph.IsHot = IsHot;
            }
        }
    }

    private class CaptionElement : TextElement
    {
        private CalendarPanel _grid;

        internal CaptionElement(CalendarPanel cal)
        {
            _grid = cal;
        }

        /// <summary>
        /// Shows the pane month and year with the same "Y" pattern that UpdateMaxMString measures.
        /// </summary>
        internal void UpdateText()
        {
            Text = _grid._paneDate.ToString("Y", _grid._cal.DateFormat);
        }
    }

    /// <summary>
    /// One day number in the grid. It is hit-testable for clicks but not focusable, so keys go to
    /// the grid.
    /// </summary>
    internal class DayElement : ValueElement
    {
        private CalendarPanel _grid;
        private DateTime _day1;

        public DayElement(CalendarPanel calendar)
        {
            _grid = calendar;
            HitTestable = true;
            Focusable = false;
        }

        /// <summary>
        /// Keeps the full date for click handling and styling, and shows only its day number.
        /// </summary>
        public DateTime Date
        {
            get { return _day1; }
            set
            {
                Value = value.Day;
                _day1 = value;
            }
        }

        /// <summary>
        /// Left button only. A date is accepted if its year lies strictly between 2 and 9998, or if
        /// it falls in the pane month. Example: with the pane at January of year 2, its days are
        /// accepted but the December year-1 days before them are not. An accepted date becomes the
        /// owner's value and the popup closes.
        /// </summary>
        public override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) { return; }

            IsPressed = false;

            var date = Date;
            if ((date.Year > 2 && date.Year < 9998) || date.Month == _grid._paneDate.Month)
            {
                var cal = _grid.Calendar;
                cal.DateValue = date;
                cal.ClosePopup();
            }
        }
    }

    /// <summary>
    /// Bottom-row sample: a box drawn in the today style next to a "today" text. Clicking it calls
    /// SelectToday.
    /// </summary>
    private class TodayButton : ButtonElement
    {
        private CalendarPanel _grid;
        private RowPanel _demoBox;
        private TextElement _textDemo;

        internal TodayButton(CalendarPanel cal)
        {
            _grid = cal;
            _demoBox = new RowPanel();
            _textDemo = new TextElement();
            Children.Add(_demoBox);
            Children.Add(_textDemo);
        }

        /// <summary>
        /// Gives the sample box the same border as the today cell in the grid.
        /// </summary>
        protected override bool UpdateStyle(C1.Framework.DynamicStyle style, Element element)
        {
            StyleColorSet set = ((InputPanelStyles)style.Owner).InputStyle.ColorSet;
            if (style.Name == "DayToday")
            {
                style.Border = new Thickness(1, 1, 1, 1);
                style.BorderBrush = set.GetBrush(StyleColor.DayTodayBorder);
                return true;
            }
            else
            {
                return false;
            }
        }

        internal void ApplyStyle(InputPanelStyles set)
        {
            Style = set[XCalendarStyles.TodayDemo];
            _demoBox.Style = set[XCalendarStyles.DayToday];
            _demoBox.Size = set.MakeSize(24, 15);
            _textDemo.Style = set[XCalendarStyles.TodayDemoText];

            // An empty TodayFormat uses the culture's short date, otherwise the custom format. The
            // text is built when styles are applied, so it shows the date at that moment.
            var format = _grid._cal.InputDatePicker.TodayFormat;
            var now = DateTime.Now.Date;
            format = format.Length == 0 
                ? now.ToShortDateString() 
                : now.ToString(format);
            _textDemo.Text = string.Format(DesignStrings.Misc.TodayX, format);
        }

        internal void ApplyCoreStyle(StyleHost.StyleSet input)
        {
            Style = input[CalendarStyles.TodayDemo];
            _demoBox.Style = input[CalendarStyles.DayToday];
            _demoBox.Size = input.ScaleSize(24, 15);
            // The native looks (System, Windows7) use the inner text style, the others the outer text
            // style.
            if (!input.Theme.HasNewLook)
            {
                _textDemo.Style = input[CoreStyles.InnerText];
            }
            else
            {
                _textDemo.Style = input[CoreStyles.OuterText];
            }

            // Same text as in ApplyStyle.
            var format = _grid._cal.InputDatePicker.TodayFormat;
            var now = DateTime.Now.Date;
            format = format.Length == 0
                ? now.ToShortDateString()
                : now.ToString(format);
            _textDemo.Text = string.Format(DesignStrings.Misc.TodayX, format);
        }

        protected override void OnClick()
        {
            _grid.SelectToday();
        }
    }
}
