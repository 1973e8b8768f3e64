/*
 * Adapts a DateTimePicker to serve as an embedded grid cell editor through the C1Editor* methods.
 * C1EditorInitialize reads display attributes and the cell value, C1EditorUpdateBounds places the
 * control over the cell, and C1EditorGetValue hands the result back. The first constructed
 * instance builds a static table of format aliases from the current culture, and every later
 * instance shares it. OnDropDown and OnCloseUp work together so that a null cell still reports a
 * change when the date already shown is picked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

[EditorBrowsable(EditorBrowsableState.Never)]
internal class DateTimeEditorPicker : System.Windows.Forms.DateTimePicker
{
	internal int previousAltIndex = -1;
	internal int previousCursorIndex = -1;
	internal DateTime initialValue;
	/// <summary>
	/// True for a new row or a DBNull cell. In that case the date shown is only a placeholder.
	/// </summary>
	internal bool isNullValue = false;
	/// <summary>
	/// Stays null until the first constructor runs. After that it keeps the patterns of the culture
	/// in effect at that moment.
	/// </summary>
	static internal Dictionary<string, string> formatAliases;
	
	/// <summary>
	/// Creates a new DateTimeEditorPicker.
	/// </summary>
	internal DateTimeEditorPicker()
	{
	    if (formatAliases == null)
	    {
	        var dtfi = CultureInfo.CurrentCulture.DateTimeFormat;
	        // Composite aliases join patterns with a space. For example, "g" becomes the short
	        // date pattern, a space, then the short time pattern.
	        formatAliases = new Dictionary<string, string>()
	        {
	        	{"Short Date", dtfi.ShortDatePattern},
	        	{"d", dtfi.ShortDatePattern},
	        	{"Long Date", dtfi.LongDatePattern},
	        	{"D", dtfi.LongDatePattern},
	        	{"Short Time", dtfi.ShortTimePattern},
	        	{"t", dtfi.ShortTimePattern},
	        	{"Long Time", dtfi.LongTimePattern},
	        	{"T", dtfi.LongTimePattern},
	        	{"General Date", dtfi.LongDatePattern + " " + dtfi.ShortTimePattern},
	        	{"f", dtfi.LongDatePattern + " " + dtfi.ShortTimePattern},
	        	{"F", dtfi.FullDateTimePattern},
	        	{"g", dtfi.ShortDatePattern + " " + dtfi.ShortTimePattern},
	        	{"G", dtfi.ShortDatePattern + " " + dtfi.LongTimePattern},
	        	{"M", dtfi.MonthDayPattern},
	        	{"R", dtfi.RFC1123Pattern},
	        	{"s", dtfi.SortableDateTimePattern},
	        	{"u", dtfi.UniversalSortableDateTimePattern},
	        	{"U", dtfi.FullDateTimePattern}
	        };
	    }
	}

	public void C1EditorInitialize(object value, IDictionary atts)
	{
		ShowUpDown = false;
		ShowCheckBox = false;
		CalendarTitleBackColor = (Color)EmbeddedEditorHost.GetAttributeOrDefault(atts, "HighLightBackColor", CalendarTitleBackColor);
		CalendarTitleForeColor = (Color)EmbeddedEditorHost.GetAttributeOrDefault(atts, "HighLightForeColor", CalendarTitleForeColor);
		// Parent is read before the lookup, even when the attribute is present, so the control
		// must already have a parent when this is called.
		Font = (Font)EmbeddedEditorHost.GetAttributeOrDefault(atts, "Font", Parent.Font);
		CalendarMonthBackground = (Color)EmbeddedEditorHost.GetAttributeOrDefault(atts, "BackColor", Parent.BackColor);
		CalendarForeColor = (Color)EmbeddedEditorHost.GetAttributeOrDefault(atts, "ForeColor", Parent.ForeColor);
		CalendarFont = Font;
		CalendarTrailingForeColor = CalendarForeColor;
		isNullValue = (bool)EmbeddedEditorHost.GetAttributeOrDefault(atts, "OnAddNewRow", false) || value == DBNull.Value;
		Format = DateTimePickerFormat.Short;
		var format = (string)EmbeddedEditorHost.GetAttributeOrDefault(atts, "Format", null);
		if(format != null)
		{
			// Uses the default case-sensitive comparer, so "d" and "D" resolve to different
			// patterns.
			if (formatAliases.ContainsKey(format))
			    format = formatAliases[format];
			
			Format = DateTimePickerFormat.Custom;
			CustomFormat = format;

			// A format with no date parts shows a spinner instead of the calendar.
			if(DateTimeEditorPicker.IsTimeOnlyFormat(format))
				ShowUpDown = true;
		}
		initialValue = DateTime.MinValue;

		if(value is DateTime)
		{
			var val = (DateTime)value;
			// Clamped first because DateTimePicker.Value throws when set outside MinDate..MaxDate.
			if(val < MinDate) val = MinDate;
			if(val > MaxDate) val = MaxDate;
			Value = val;
			initialValue = Value;
		}
		else
		{
			// A non-DateTime value shows today's date, and initialValue stays DateTime.MinValue.
			Value = DateTime.Today;
		}
	}

	public object C1EditorGetValue()
	{
		// Returns null only when a check box is shown and unchecked.
		if( ShowCheckBox && Checked == false )
			return null;
		
		return Value;
	}

	public bool C1EditorValueIsValid()
	{
		return true;
	}

	public void C1EditorUpdateBounds(System.Drawing.Rectangle rc)
	{
		if(rc.Width > 0 && rc.Height > 0)
		{
			// Grows the rectangle by 2 on each side. For example, (10,10,100,20) becomes
			// (8,8,104,24).
			rc.Inflate(2, 2);
			if(Bounds == rc)
				return;
			if(rc.Width > 0 && rc.Height > 0)
			{
			    try
			    {
			        Bounds = rc;
			        return;
			    }
			    catch
                {
                }
			}
		}
		
		// If the rectangle is empty or setting Bounds threw, the control is parked far off screen
		// instead.
		Bounds = new System.Drawing.Rectangle(-32000, -32000, 10, 10);     
		
	}

	public bool C1EditorKeyDownFinishEdit(KeyEventArgs e)
	{
		return ProcessEditKey(this, e);
	}

	public string C1EditorFormat(object value, string mask)
	{
		// The mask is ignored, and a null value throws here.
		return value.ToString();
	}

	#region CustomFormat helper routines

	/// <summary>
	/// If the user gave a .NET custom name, replace it with the corresponding .NET pattern
	/// </summary>
	internal static string ExpandFormatAlias(string format)
	{
		// Returns the input unchanged when no alias matches or when the table is not built yet.
		if (formatAliases != null && formatAliases.ContainsKey(format))
			return formatAliases[format].ToString();
		return format;
	}

	/// <summary>
	/// Determine if we should use the up-down picker instead of the calendar picker
	/// </summary>
	internal static bool IsTimeOnlyFormat(string str)
	{
		// Any date letter wins. For example, "HH:mm" returns true, "MM/yyyy" returns false, and
		// "tt" returns false because it has no time digits.
		if (str.IndexOf('d') != -1 || str.IndexOf('M') != -1 || str.IndexOf('y') != -1)
			return false;
		else if (str.IndexOf('s') != -1 || str.IndexOf('m') != -1 ||
                  str.IndexOf('H') != -1 || str.IndexOf('h') != -1 ||
                  str.IndexOf('f') != -1 || str.IndexOf('F') != -1)
			return true;
		else return false;
	}

	#endregion

	#region Event handling workaround routines

	/// <summary>
	/// Help process a KeyDown event with a DateTimePicker control.
	/// </summary>
	internal static bool ProcessEditKey(DateTimePicker sender, KeyEventArgs keyargs)
	{
		switch(keyargs.KeyCode)
		{
			case Keys.Return:
			case Keys.Tab:
				// Simulate what the internal Keyup method of DateTimePicker control does
				bool tmp = sender.ShowUpDown;
				sender.ShowUpDown = !tmp;
				sender.ShowUpDown = tmp;
				// Returning true tells the caller the key ends the edit.
				return true;
			case Keys.Escape:
				keyargs.Handled = true;
				return true;
			default:
				return false;
		}
	}

	protected override bool IsInputKey(Keys keyData)
	{
		// Treats every key as input so that arrows, Tab and Enter reach the control instead of
		// dialog navigation.
		return true;
	}

	DateTime tmp;

	protected override void OnDropDown(System.EventArgs e)
	{
		// Remembers the value when the calendar opens, for comparison in OnCloseUp.
		tmp = Value;
		base.OnDropDown (e);
	}

	protected override void OnCloseUp(System.EventArgs e)
	{
		// When a null cell closes the calendar with Value unchanged, this raises TextChanged so
		// listeners still learn a date was chosen.
		if(isNullValue && tmp == Value)
			this.OnTextChanged(System.EventArgs.Empty);
		
		base.OnCloseUp (e);
	}
	
	#endregion
}
