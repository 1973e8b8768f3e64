/*
 * Editors for report parameters, each a ParameterEditor subclass that pairs a parameter data type
 * with input components, followed by small helpers for page clicks, zoom positions and
 * double-click size. Each editor creates its controls in AddEditorComponents and hooks their
 * change or click events to CommitIfChanged; the other members read those controls, so that method
 * has to run first. RefreshItems copies parameter.Value into the controls, StoreSelection writes
 * the controls back to parameter.Value, and HasValue and Validate report on what the controls
 * hold. ClickHitInfo turns a mouse position into a page hit test, and PiecewiseScale maps a value
 * range around 1 onto integer positions.
 */
using C1.Win.BeldaTor;
using C1.Win.BrataRel;
using System;
using System.Text;
using System.Globalization;
/// <summary>
/// Represents multiple line value editor control.
/// </summary>
internal class MultiLineTextEditor : ParameterEditor
{
	/// <summary>
	/// Created by AddEditorComponents; holds one value per line.
	/// </summary>
	private InputTextBox textBox;
	/// <summary>
	/// Builds a multiline box that takes Enter as a new line, with wrapping off so each visual row
	/// is one entry in TextBox.Lines, plus a vertical scroll bar. Calls OnAttached at the end to
	/// size it.
	/// </summary>
	internal override void AddEditorComponents(InputComponentCollection components)
	{
		this.textBox = new InputTextBox();
		this.textBox.Multiline = true;
		this.textBox.AcceptsReturn = true;
		this.textBox.WordWrap = false;
		this.textBox.TextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		((InputComponent)this.textBox).VerticalAlign = InputContentAlignment.Spread;
		((InputComponent)this.textBox).ChangeCommitted += delegate (object sender, EventArgs e)
		{
			this.CommitIfChanged();
		};
		components.Add(((InputComponent)this.textBox));
		this.OnAttached();
	}

	/// <summary>
	/// Height is four font line heights, measured at 96 DPI times DisplayScale.Factor, plus 9
	/// pixels. Adding 0.99 and truncating rounds most fractions up: a line height of 13.2 becomes
	/// 14, giving 14 * 4 + 9 = 65.
	/// </summary>
	internal override void OnAttached()
	{
		((InputComponent)this.textBox).Height = ((int)(((System.Windows.Forms.Control)this.InputPanel).Font.GetHeight(DisplayScale.Factor * 96) + 0.99f)) * 4 + 9;
	}

	internal override void SetEditorWidth(int width)
	{
		((InputComponent)this.textBox).Width = width;
	}

	/// <summary>
	/// Shows the normalized value as text: an array gives one line per element, a single value one
	/// line. Elements that FormatValue turns into null (null or DBNull) are skipped, and lines are
	/// joined with Environment.NewLine. Example: {1, null, 3} shows two lines, 1 and 3. A null
	/// normalized value clears the box.
	/// </summary>
	internal override void RefreshItems()
	{
		bool hasValue = false;
		object value = this.NormalizeValue(parameter.Value);
		if (value != null)
		{
			object[] values = value as object[];
			if (values == null)
			{
				values = new object[]
					{
					value
					};
			}
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < values.Length; i = i + 1)
			{
				string line = this.FormatValue(values[i]);
				if (line != null)
				{
					// The separator goes only between lines, so there is no trailing newline to
					// come back as an empty line.
					if (text.Length > 0)
					{
						text.Append(Environment.NewLine);
					}
					text.Append(line);
				}
			}
			((InputComponent)this.textBox).Text = text.ToString();
			hasValue = true;
		}
		if (!hasValue)
		{
			((InputComponent)this.textBox).Text = string.Empty;
		}
	}

	/// <summary>
	/// Empty text stores null. Otherwise every line goes through ParseValue and only lines that
	/// parsed are kept, so empty or invalid lines are dropped and the stored value is an object
	/// array, possibly empty.
	/// </summary>
	internal override void StoreSelection()
	{
		if (string.IsNullOrEmpty(((InputComponent)this.textBox).Text))
		{
			parameter.Value = null;
			return;
		}
		System.Collections.Generic.List<object> values = new System.Collections.Generic.List<object>();
		foreach (string line in this.textBox.TextBox.Lines)
		{
			object value;
			// The error string is discarded here; a failed parse leaves value null, which the next
			// check skips.
			this.ParseValue(line, out value);
			if (value != null)
			{
				values.Add(value);
			}
		}
		parameter.Value = values.ToArray();
	}

	/// <summary>
	/// True whenever there is any text, even if no line parses.
	/// </summary>
	internal override bool HasValue()
	{
		return !string.IsNullOrEmpty(((InputComponent)this.textBox).Text);
	}

	/// <summary>
	/// A missing value for a non-nullable parameter sets ValueNotSpecified and returns true.
	/// Otherwise the first line that fails ParseValue sets error to its message and returns false;
	/// empty lines parse with no error, and each line that parses resets error to null.
	/// </summary>
	internal override bool Validate(ref string error)
	{
		if (!parameter.Nullable && string.IsNullOrEmpty(((InputComponent)this.textBox).Text))
		{
			error = pane.ParameterStrings.ValueNotSpecified;
			return true;
		}
		object value;
		foreach (string line in this.textBox.TextBox.Lines)
		{
			error = this.ParseValue(line, out value);
			if (error != null)
			{
				return false;
			}
		}
		return true;
	}
    internal override void FocusEditor() { ((InputComponent)textBox).Focus(); }

	/// <summary>
	/// Converts one value to a display line using CurrentUICulture, the culture ParseValue uses for
	/// dates and for its first float attempt. Returns null for null and DBNull so RefreshItems
	/// skips them.
	/// </summary>
	private string FormatValue(object value)
	{
		if (value == null || value is System.DBNull)
		{
			return null;
		}
		if (value is string)
		{
			return ((string)value);
		}
		CultureInfo culture = CultureInfo.CurrentUICulture;
		if (value is int)
		{
			return ((int)value).ToString((IFormatProvider)culture);
		}
		if (value is double)
		{
			return ((double)value).ToString((IFormatProvider)culture);
		}
		if (value is long)
		{
			return ((long)value).ToString((IFormatProvider)culture);
		}
		if (value is decimal)
		{
			return ((decimal)value).ToString((IFormatProvider)culture);
		}
		if (value is float)
		{
			return ((float)value).ToString((IFormatProvider)culture);
		}
		if (value is sbyte)
		{
			return ((sbyte)value).ToString((IFormatProvider)culture);
		}
		if (value is byte)
		{
			return ((byte)value).ToString((IFormatProvider)culture);
		}
		if (value is short)
		{
			return ((short)value).ToString((IFormatProvider)culture);
		}
		if (value is ushort)
		{
			return ((ushort)value).ToString((IFormatProvider)culture);
		}
		if (value is uint)
		{
			return ((uint)value).ToString((IFormatProvider)culture);
		}
		if (value is ulong)
		{
			return ((ulong)value).ToString((IFormatProvider)culture);
		}
		if (value is System.DateTime)
		{
			// The G pattern writes the short date plus the long time, so the time of day is kept
			// in the text.
			return ((System.DateTime)value).ToString("G", (IFormatProvider)culture);
		}
		if (value is bool)
		{
			// Booleans use the pane's labels, the same ones ParseValue matches in any letter case.
			return ((bool)value) ? pane.ParameterStrings.TrueLabel : pane.ParameterStrings.FalseLabel;
		}
		// Any other type falls back to its own ToString.
		return value.ToString();
	}

	/// <summary>
	/// Returns null on success or a formatted error message; value stays null unless parsing
	/// succeeds. Empty text counts as success with no value, which is why StoreSelection drops
	/// empty lines. Parsing follows the parameter's DataType, and a type without a case here always
	/// yields the error.
	/// </summary>
	private string ParseValue(string text, out object value)
	{
		value = null;
		if (string.IsNullOrEmpty(text))
		{
			return null;
		}
		switch (Parameter.DataType)
		{
			case ParameterType.Boolean:
				// The third argument true makes the comparison ignore case, so the label matches
				// however it is capitalized.
				if (string.Compare(text, pane.ParameterStrings.TrueLabel, true) == 0)
				{
					value = true;
					return null;
				}
				if (string.Compare(text, pane.ParameterStrings.FalseLabel, true) == 0)
				{
					value = false;
					return null;
				}
				break;
			// Date, DateTime and Time are parsed alike, and the whole DateTime is kept whichever
			// of the three the type is.
			case ParameterType.Date:
			case ParameterType.DateTime:
			case ParameterType.Time:
				System.DateTime dateTime;
				if (System.DateTime.TryParse(text, (IFormatProvider)(CultureInfo.CurrentUICulture), System.Globalization.DateTimeStyles.None, out dateTime))
				{
					value = dateTime;
					return null;
				}
				break;
			case ParameterType.Float:
				double number;
				if (this.TryParseDouble(text, out number))
				{
					value = number;
					return null;
				}
				break;
			case ParameterType.Integer:
				int integer;
				// This overload uses the current culture and the integer number style, so group
				// separators or a fraction make it fail.
				if (int.TryParse(text, out integer))
				{
					value = integer;
					return null;
				}
				break;
			case ParameterType.String:
				// Strings are taken exactly as typed, one per line.
				value = text;
				return null;
		}
		// Reached when the type-specific parse fails or the type has no case; the message gets the
		// text and the data type.
		return string.Format(pane.ParameterStrings.InvalidValueFmt, text, (Parameter.DataType));
	}

	private bool TryParseDouble(string text, out double value)
	{
		// The UI culture is tried first, then the invariant culture, so "1.5" is still accepted
		// where the comma is the decimal separator; a number grouped in the UI culture is tried
		// last.
		if (double.TryParse(text, System.Globalization.NumberStyles.Any & ~System.Globalization.NumberStyles.AllowThousands, (IFormatProvider)(CultureInfo.CurrentUICulture), out value))
		{
			return true;
		}
		if (double.TryParse(text, System.Globalization.NumberStyles.Any, (IFormatProvider)(CultureInfo.InvariantCulture), out value))
		{
			return true;
		}
		// Example with a UI culture whose decimal separator is a comma and group separator a
		// period: 1.234,5 fails the first call, which bans grouping, and the invariant call, then
		// parses here as 1234.5.
		return double.TryParse(text, System.Globalization.NumberStyles.Any, (IFormatProvider)(CultureInfo.CurrentUICulture), out value);
	}
}
/// <summary>
/// Represents bool value editor control.
/// </summary>
internal class BooleanRadioEditor : ParameterEditor
{
	/// <summary>
	/// Both buttons get the parameter's name as GroupName, so checking one clears the other.
	/// </summary>
	private InputRadioButton trueButton;
	private InputRadioButton falseButton;
	/// <summary>
	/// Returns true unconditionally; StringEditor instead ties this flag to AllowBlank.
	/// </summary>
	internal override bool SupportsNullCheck
	{
		get
		{
			return true;
		}
	}
	/// <summary>
	/// Creates the true and false buttons with the pane's labels, with no break after the true
	/// button; each click commits through CommitIfChanged. Also turns on the base separator.
	/// </summary>
	internal override void AddEditorComponents(InputComponentCollection components)
	{
		this.trueButton = new InputRadioButton();
		((InputComponent)this.trueButton).Text = pane.ParameterStrings.TrueLabel;
		((InputComponent)this.trueButton).Break = BreakType.None;
		this.trueButton.GroupName = ((NamedObject)(parameter)).Name;
		((InputComponent)this.trueButton).Click += new System.EventHandler((object sender, EventArgs e) => {
			this.CommitIfChanged();
		});
		components.Add(((InputComponent)this.trueButton));
		falseButton = new InputRadioButton();
		((InputComponent)falseButton).Text = pane.ParameterStrings.FalseLabel;
		falseButton.GroupName = ((NamedObject)(parameter)).Name;
		((InputComponent)falseButton).Click += new System.EventHandler((object sender, EventArgs e) => {
			this.CommitIfChanged();
		});
		components.Add(((InputComponent)falseButton));
		base.ShowSeparator = true;
	}

	internal override void SetEditorWidth(int width)
	{
	}

	/// <summary>
	/// A bool value checks its matching button when the null check is off. In every other case the
	/// false button is checked, and when the null check is off CommitValue is called after that
	/// default to false.
	/// </summary>
	internal override void RefreshItems()
	{
		bool hasValue = false;
		if (!nullChecked)
		{
			if (parameter.Value is bool)
			{
				if ((bool)parameter.Value)
				{
					this.trueButton.Checked = true;
				}
				else
				{
					falseButton.Checked = true;
				}
				hasValue = true;
			}
		}
		if (!hasValue)
		{
			falseButton.Checked = true;
			if (!nullChecked)
			{
				this.CommitValue();
			}
		}
	}

	/// <summary>
	/// With neither button checked the parameter keeps its previous value.
	/// </summary>
	internal override void StoreSelection()
	{
		if (this.trueButton.Checked)
		{
			parameter.Value = true;
			return;
		}
		if (falseButton.Checked)
		{
			parameter.Value = false;
		}
	}

	/// <summary>
	/// Returns true unconditionally, as Validate does below.
	/// </summary>
	internal override bool HasValue()
	{
		return true;
	}

	internal override bool Validate(ref string error)
	{
		return true;
	}

	internal override void UpdateEditorEnabled(bool enabled)
	{
		((InputComponent)this.trueButton).Enabled = enabled;
		((InputComponent)falseButton).Enabled = enabled;
	}

	/// <summary>
	/// Focuses whichever button is checked; with neither checked nothing gets focus.
	/// </summary>
	internal override void FocusEditor()
	{
		if (this.trueButton.Checked)
		{
			((InputComponent)this.trueButton).Focus();
			return;
		}
		if (falseButton.Checked)
		{
			((InputComponent)falseButton).Focus();
		}
	}
}
/// <summary>
/// Represents Date value editor control.
/// </summary>
internal class DateEditor : ParameterEditor
{
	private InputDatePicker datePicker;
	/// <summary>
	/// Time part of the last value shown. The picker edits only the date, so StoreSelection adds
	/// this back: a value at 14:30 keeps 14:30 after the user picks another day.
	/// </summary>
	private System.TimeSpan timeOfDay;
	internal override void AddEditorComponents(InputComponentCollection components)
	{
		this.datePicker = new InputDatePicker();
		this.datePicker.StandardFormat = InputDateFormat.ShortDate;
		((InputComponent)this.datePicker).ChangeCommitted += delegate (object sender, EventArgs e)
		{
			this.CommitIfChanged();
		};
		components.Add(((InputComponent)this.datePicker));
	}

	internal override void SetEditorWidth(int width)
	{
		((InputComponent)this.datePicker).Width = width;
	}

	internal override void RefreshItems()
	{
		bool hasValue = false;
		if (parameter.Value is System.DateTime)
		{
			System.DateTime value = (System.DateTime)parameter.Value;
			this.datePicker.Value = value.Date;
			this.timeOfDay = value.TimeOfDay;
			hasValue = true;
		}
		if (!hasValue)
		{
			// No value resets the kept time to zero, so a newly picked date is stored at midnight.
			this.datePicker.ValueIsNull = true;
			this.timeOfDay = new System.TimeSpan(0);
		}
	}

	internal override void StoreSelection()
	{
		if (!this.datePicker.ValueIsNull)
		{
			parameter.Value = this.datePicker.Value.Date.Add(this.timeOfDay);
			return;
		}
		parameter.Value = null;
	}

	internal override bool HasValue()
	{
		return !this.datePicker.ValueIsNull;
	}

	/// <summary>
	/// Sets ValueNotSpecified when a non-nullable parameter has no date, but returns true in both
	/// cases.
	/// </summary>
	internal override bool Validate(ref string error)
	{
		if (!parameter.Nullable && this.datePicker.ValueIsNull)
		{
			error = pane.ParameterStrings.ValueNotSpecified;
		}
		return true;
	}

	internal override void FocusEditor()
	{
		((InputComponent)this.datePicker).Focus();
	}
}
/// <summary>
/// Represents DateTime value editor control.
/// </summary>
internal class DateTimeEditor : ParameterEditor
{
	/// <summary>
	/// Lower bound on the date picker width in SetEditorWidth.
	/// </summary>
	private const int MinDateWidth = 100;
	/// <summary>
	/// Fixed width of the time picker.
	/// </summary>
	private const int TimeWidth = 96;
	private InputDatePicker datePicker;
	private InputTimePicker timePicker;
	internal override void AddEditorComponents(InputComponentCollection components)
	{
		this.datePicker = new InputDatePicker();
		this.datePicker.StandardFormat = InputDateFormat.ShortDate;
		((InputComponent)this.datePicker).ChangeCommitted += delegate (object sender, EventArgs e)
		{
			this.CommitIfChanged();
		};
		((InputComponent)this.datePicker).Break = BreakType.None;
		components.Add(((InputComponent)this.datePicker));
		this.timePicker = new InputTimePicker();
		this.timePicker.StandardFormat = InputTimeFormat.LongTime;
		((InputComponent)this.timePicker).ChangeCommitted += delegate (object sender, EventArgs e)
		{
			this.CommitIfChanged();
		};
		components.Add(((InputComponent)this.timePicker));
	}

	/// <summary>
	/// The date picker gets what is left after the time picker and the panel's child spacing, never
	/// under 100. Example: width 300 with spacing 4 gives 300 - 4 - 96 = 200; width 150 gives 50,
	/// raised to 100.
	/// </summary>
	internal override void SetEditorWidth(int width)
	{
		((InputComponent)this.datePicker).Width = System.Math.Max(MinDateWidth, width - this.InputPanel.ChildSpacing.Width - TimeWidth);
		((InputComponent)this.timePicker).Width = TimeWidth;
	}

	internal override void RefreshItems()
	{
		bool hasValue = false;
		if (parameter.Value is System.DateTime)
		{
			System.DateTime value = (System.DateTime)parameter.Value;
			this.datePicker.Value = value.Date;
			// The time picker holds a full DateTime, so the time of day is put on today's date;
			// only TimeOfDay is read back.
			this.timePicker.Value = System.DateTime.Today.Add(value.TimeOfDay);
			hasValue = true;
		}
		if (!hasValue)
		{
			this.datePicker.ValueIsNull = true;
			this.timePicker.ValueIsNull = true;
		}
	}

	/// <summary>
	/// No date stores null even if a time is set; a date without a time is stored at midnight.
	/// </summary>
	internal override void StoreSelection()
	{
		if (this.datePicker.ValueIsNull)
		{
			parameter.Value = null;
			return;
		}
		System.DateTime value = this.datePicker.Value.Date;
		if (!this.timePicker.ValueIsNull)
		{
			value = value.Add(this.timePicker.Value.TimeOfDay);
		}
		parameter.Value = value;
	}

	internal override bool HasValue()
	{
		return !this.datePicker.ValueIsNull;
	}

	internal override bool Validate(ref string error)
	{
		if (!parameter.Nullable && this.datePicker.ValueIsNull)
		{
			error = pane.ParameterStrings.ValueNotSpecified;
		}
		return true;
	}

	internal override void FocusEditor()
	{
		((InputComponent)this.datePicker).Focus();
	}
}
/// <summary>
/// Represents Number value editor control.
/// </summary>
internal class DoubleEditor : ParameterEditor
{
	private InputNumericBox numericBox;
	internal override void AddEditorComponents(InputComponentCollection components)
	{
		this.numericBox = new InputNumericBox();
		this.numericBox.StandardFormat = InputNumberFormat.General;
		// With all three 32-bit parts set and scale 0, these are decimal.MinValue and
		// decimal.MaxValue, the widest range a decimal holds.
		this.numericBox.Minimum = new decimal(-1, -1, -1, true, (byte)0);
		this.numericBox.Maximum = new decimal(-1, -1, -1, false, (byte)0);
		((InputComponent)this.numericBox).ChangeCommitted += delegate (object sender, EventArgs e)
		{
			this.CommitIfChanged();
		};
		components.Add(((InputComponent)this.numericBox));
	}

	internal override void SetEditorWidth(int width)
	{
		((InputComponent)this.numericBox).Width = width;
	}

	/// <summary>
	/// Accepts double, float, decimal, int and long; anything else, null included, empties the box.
	/// Convert.ToDecimal throws OverflowException for a double or float outside the decimal range,
	/// or for NaN and infinities.
	/// </summary>
	internal override void RefreshItems()
	{
		bool hasValue = true;
		if (parameter.Value is double)
		{
			this.numericBox.Value = System.Convert.ToDecimal((double)parameter.Value);
		}
		else
		{
			if (parameter.Value is float)
			{
				this.numericBox.Value = System.Convert.ToDecimal((float)parameter.Value);
			}
			else
			{
				if (parameter.Value is decimal)
				{
					this.numericBox.Value = (decimal)parameter.Value;
				}
				else
				{
					if (parameter.Value is int)
					{
						this.numericBox.Value = (int)parameter.Value;
					}
					else
					{
						if (parameter.Value is long)
						{
							this.numericBox.Value = (long)parameter.Value;
						}
						else
						{
							hasValue = false;
						}
					}
				}
			}
		}
		if (!hasValue)
		{
			this.numericBox.ValueIsNull = true;
		}
	}

	internal override void StoreSelection()
	{
		if (!this.numericBox.ValueIsNull)
		{
			// Always stored as a double, whatever numeric type was loaded.
			parameter.Value = System.Convert.ToDouble(this.numericBox.Value);
			return;
		}
		parameter.Value = null;
	}

	internal override bool HasValue()
	{
		return !this.numericBox.ValueIsNull;
	}

	internal override bool Validate(ref string error)
	{
		if (!parameter.Nullable && this.numericBox.ValueIsNull)
		{
			error = pane.ParameterStrings.ValueNotSpecified;
		}
		return true;
	}

	internal override void FocusEditor()
	{
		((InputComponent)this.numericBox).Focus();
	}
}
/// <summary>
/// Represents Integer value editor control.
/// </summary>
internal class IntegerEditor : ParameterEditor
{
	private InputNumericBox numericBox;
	internal override void AddEditorComponents(InputComponentCollection components)
	{
		this.numericBox = new InputNumericBox();
		this.numericBox.StandardFormat = InputNumberFormat.Integer;
		// Limits entry to the int range, the type StoreSelection converts to.
		this.numericBox.Minimum = new decimal(int.MinValue);
		this.numericBox.Maximum = new decimal(int.MaxValue);
		((InputComponent)this.numericBox).ChangeCommitted += delegate (object sender, EventArgs e)
		{
			this.CommitIfChanged();
		};
		components.Add(((InputComponent)this.numericBox));
	}

	internal override void SetEditorWidth(int width)
	{
		((InputComponent)this.numericBox).Width = width;
	}

	/// <summary>
	/// Accepts every built-in integer type; anything else, null included, empties the box. Values
	/// from long, uint or ulong can lie outside the box's int range.
	/// </summary>
	internal override void RefreshItems()
	{
		bool hasValue = true;
		if (parameter.Value is int)
		{
			this.numericBox.Value = (int)parameter.Value;
		}
		else
		{
			if (parameter.Value is long)
			{
				this.numericBox.Value = (long)parameter.Value;
			}
			else
			{
				if (parameter.Value is uint)
				{
					this.numericBox.Value = (uint)parameter.Value;
				}
				else
				{
					if (parameter.Value is ulong)
					{
						this.numericBox.Value = (ulong)parameter.Value;
					}
					else
					{
						if (parameter.Value is short)
						{
							this.numericBox.Value = (short)parameter.Value;
						}
						else
						{
							if (parameter.Value is ushort)
							{
								this.numericBox.Value = (ushort)parameter.Value;
							}
							else
							{
								if (parameter.Value is byte)
								{
									this.numericBox.Value = (byte)parameter.Value;
								}
								else
								{
									if (parameter.Value is sbyte)
									{
										this.numericBox.Value = (sbyte)parameter.Value;
									}
									else
									{
										hasValue = false;
									}
								}
							}
						}
					}
				}
			}
		}
		if (!hasValue)
		{
			this.numericBox.ValueIsNull = true;
		}
	}

	internal override void StoreSelection()
	{
		if (!this.numericBox.ValueIsNull)
		{
			// Convert.ToInt32 rounds a decimal with a fraction to the nearest integer, ties to
			// even, so 2.5 becomes 2.
			parameter.Value = System.Convert.ToInt32(this.numericBox.Value);
			return;
		}
		parameter.Value = null;
	}

	internal override bool HasValue()
	{
		return !this.numericBox.ValueIsNull;
	}

	internal override bool Validate(ref string error)
	{
		if (!parameter.Nullable && this.numericBox.ValueIsNull)
		{
			error = pane.ParameterStrings.ValueNotSpecified;
		}
		return true;
	}

	internal override void FocusEditor()
	{
		((InputComponent)this.numericBox).Focus();
	}
}
/// <summary>
/// Represents Text value editor control.
/// </summary>
internal class StringEditor : ParameterEditor
{
	private InputTextBox textBox;
	/// <summary>
	/// The null check is offered only when blank strings are allowed.
	/// </summary>
	internal override bool SupportsNullCheck
	{
		get
		{
			return parameter.AllowBlank;
		}
	}
	internal override void AddEditorComponents(InputComponentCollection components)
	{
		this.textBox = new InputTextBox();
		// A MaxLength of zero or less is replaced by 32767.
		int maxLength = Parameter.MaxLength;
		if (maxLength <= 0)
		{
			maxLength = 32767;
		}
		this.textBox.MaxLength = maxLength;
		((InputComponent)this.textBox).ChangeCommitted += delegate (object sender, EventArgs e)
		{
			this.CommitIfChanged();
		};
		components.Add(((InputComponent)this.textBox));
	}

	internal override void SetEditorWidth(int width)
	{
		((InputComponent)this.textBox).Width = width;
	}

	/// <summary>
	/// The string is shown unless blanks are allowed and the null check is on. When nothing is
	/// shown the box is cleared, and if blanks are allowed with the null check off, CommitValue is
	/// called for the empty text.
	/// </summary>
	internal override void RefreshItems()
	{
		bool hasValue = false;
		if (!parameter.AllowBlank || !nullChecked)
		{
			if (parameter.Value is string)
			{
				((InputComponent)this.textBox).Text = (string)parameter.Value;
				hasValue = true;
			}
		}
		if (!hasValue)
		{
			((InputComponent)this.textBox).Text = string.Empty;
			if (parameter.AllowBlank && !nullChecked)
			{
				this.CommitValue();
			}
		}
	}

	internal override void StoreSelection()
	{
		string text = ((InputComponent)this.textBox).Text;
		// With AllowBlank an empty box stores an empty string; without it, an empty box stores
		// null.
		parameter.Value = (parameter.AllowBlank || !string.IsNullOrEmpty(text)) ? text : null;
	}

	internal override bool HasValue()
	{
		// With AllowBlank an empty box still counts as a value.
		return parameter.AllowBlank || !string.IsNullOrEmpty(((InputComponent)this.textBox).Text);
	}

	internal override bool Validate(ref string error)
	{
		// Reports ValueNotSpecified only when blanks are not allowed, the parameter is not
		// nullable and the box is empty; returns true either way.
		if (!parameter.AllowBlank && !parameter.Nullable && string.IsNullOrEmpty(((InputComponent)this.textBox).Text))
		{
			error = pane.ParameterStrings.ValueNotSpecified;
		}
		return true;
	}

	internal override void UpdateEditorEnabled(bool enabled)
	{
		((InputComponent)this.textBox).Enabled = enabled;
	}

	internal override void FocusEditor()
	{
		((InputComponent)this.textBox).Focus();
	}
}
/// <summary>
/// Represents Time value editor control.
/// </summary>
internal class TimeEditor : ParameterEditor
{
	private InputTimePicker timePicker;
	/// <summary>
	/// Date part kept from the loaded value, or today when there was none; StoreSelection puts the
	/// picked time on this date.
	/// </summary>
	private System.DateTime dateValue;
	internal override void AddEditorComponents(InputComponentCollection components)
	{
		this.timePicker = new InputTimePicker();
		this.timePicker.StandardFormat = InputTimeFormat.LongTime;
		((InputComponent)this.timePicker).ChangeCommitted += delegate (object sender, EventArgs e)
		{
			this.CommitIfChanged();
		};
		components.Add(((InputComponent)this.timePicker));
	}

	internal override void SetEditorWidth(int width)
	{
		((InputComponent)this.timePicker).Width = width;
	}

	internal override void RefreshItems()
	{
		bool hasValue = false;
		if (parameter.Value is System.DateTime)
		{
			this.dateValue = (System.DateTime)parameter.Value;
			// The picker needs a full DateTime, so the time goes on today's date; only its
			// TimeOfDay is read back.
			this.timePicker.Value = System.DateTime.Today.Add(this.dateValue.TimeOfDay);
			hasValue = true;
		}
		if (!hasValue)
		{
			this.timePicker.ValueIsNull = true;
			this.dateValue = System.DateTime.Today;
		}
	}

	internal override void StoreSelection()
	{
		if (!this.timePicker.ValueIsNull)
		{
			// Example: a loaded value at 09:00 changed to 17:15 in the picker is stored on the
			// loaded date at 17:15.
			parameter.Value = this.dateValue.Date.Add(this.timePicker.Value.TimeOfDay);
			return;
		}
		parameter.Value = null;
	}

	internal override bool HasValue()
	{
		return !this.timePicker.ValueIsNull;
	}

	internal override bool Validate(ref string error)
	{
		if (!parameter.Nullable && this.timePicker.ValueIsNull)
		{
			error = pane.ParameterStrings.ValueNotSpecified;
		}
		return true;
	}

	internal override void FocusEditor()
	{
		((InputComponent)this.timePicker).Focus();
	}
}
/// <summary>
/// Holds the hit test result of a click on a page.
/// </summary>
internal class ClickHitInfo
{
	/// <summary>
	/// Page element under the click, as returned by Page.HitTest.
	/// </summary>
	internal C1.Win.BeldaTor.HitTestInfo hitInfo;
	internal PageRenderer pane;
	/// <summary>
	/// Raw e.X and e.Y, not the page coordinates used for the hit test.
	/// </summary>
	internal int offsetX;
	internal int offsetY;
	/// <summary>
	/// Divides the position, already relative to the page bounds, by the renderer's Scale before
	/// hit testing, so x 100 at Scale 2 hit-tests page x 50.
	/// </summary>
	private ClickHitInfo(PageRenderer renderer, MouseInputEventArgs e, float x, float y)
	{
		this.pane = renderer;
		float scale = renderer.Scale;
		hitInfo = renderer.Page.HitTest(x / scale, y / scale);
		this.offsetX = e.X;
		this.offsetY = e.Y;
	}
	/// <summary>
	/// Returns null when there is no renderer or GetBoundsIn gives no bounds. Otherwise subtracts
	/// the bounds origin from e.HorizontalScale and e.VerticalScale: HorizontalScale 250 with
	/// bounds.X 50 passes 200 to the constructor.
	/// </summary>
	internal static ClickHitInfo Create(SelectionController controller, PageRenderer renderer, MouseInputEventArgs e)
	{
		C1.Util.DX.RectF bounds;
		if (renderer != null && controller.GetBoundsIn(renderer, false, out bounds))
		{
			return new ClickHitInfo(renderer, e, e.HorizontalScale - bounds.X, e.VerticalScale - bounds.Y);
		}
		return null;
	}
}
/// <summary>
/// Helper, simplifies conversion from zoom factor to mouse wheel rotation value.
/// </summary>
internal class PiecewiseScale
{
	private double minValue;
	private double maxValue;
	private int minPosition;
	private int maxPosition;
	/// <summary>
	/// Position that maps to exactly 1; it can be fractional, as 50.5 between positions 0 and 101.
	/// </summary>
	private double neutralPosition;
	/// <summary>
	/// Value change per position below the neutral position; stays 0 when minValue is 1.
	/// </summary>
	private double lowerStep;
	/// <summary>
	/// Value change per position above the neutral position; stays 0 when maxValue is 1.
	/// </summary>
	private double upperStep;
	/// <summary>
	/// Places 1 at minPosition when minValue is 1, at maxPosition when maxValue is 1, and halfway
	/// otherwise, with each side linear. Example: values 0.1 to 10 over positions 0 to 100 give
	/// neutral 50, lowerStep 0.9 / 50 = 0.018 and upperStep 9 / 50 = 0.18.
	/// </summary>
	internal PiecewiseScale(double minValue, double maxValue, int minPosition, int maxPosition)
	{
		this.minValue = minValue;
		this.maxValue = maxValue;
		this.minPosition = minPosition;
		this.maxPosition = maxPosition;
		if (minValue == 1)
		{
			this.neutralPosition = minPosition;
			this.upperStep = (maxValue - 1) / (maxPosition - minPosition);
		}
		else
		{
			if (maxValue == 1)
			{
				this.neutralPosition = maxPosition;
				this.lowerStep = (1 - minValue) / (maxPosition - minPosition);
			}
			else
			{
				this.neutralPosition = minPosition + (maxPosition - minPosition) / 2d;
				this.lowerStep = (1 - minValue) / (this.neutralPosition - minPosition);
				this.upperStep = (maxValue - 1) / (maxPosition - this.neutralPosition);
			}
		}
	}

	public int ToPixel(double value)
	{
		// The extra test sends 1 to the lower branch when upperStep is 0, so there is no division
		// by zero; with maxValue 1 it then lands on maxPosition.
		if (value < 1 || value == 1 && this.upperStep == 0)
		{
			// With the values above, 0.55 gives 0 + round(0.45 / 0.018) = 25.
			return this.minPosition + (int)System.Math.Round((value - minValue) / this.lowerStep);
		}
		// Counts back from maxPosition: 5.5 gives 100 + round(-4.5 / 0.18) = 75.
		return this.maxPosition + (int)System.Math.Round((value - maxValue) / this.upperStep);
	}

	/// <summary>
	/// Inverse of ToPixel: 25 gives 0.1 + 0.018 * 25 = 0.55, 75 gives 10 + 0.18 * -25 = 5.5, and
	/// the neutral position gives exactly 1.
	/// </summary>
	public double ToValue(int position)
	{
		if (position < this.neutralPosition)
		{
			return minValue + this.lowerStep * (position - this.minPosition);
		}
		if (position > this.neutralPosition)
		{
			return maxValue + this.upperStep * (position - this.maxPosition);
		}
		return 1;
	}
}
/// <summary>
/// Constants used in mouse handling.
/// </summary>
internal static class DoubleClickTolerance
{
	internal const long MaxLongValue = long.MaxValue;
	internal const float DefaultScrollStep = 10;
	internal static int DoubleClickHalfWidth;
	internal static int DoubleClickHalfHeight;
	/// <summary>
	/// Reads the system double-click rectangle once, before the static fields are first used, and
	/// keeps half of each side by integer division, so a width of 5 gives 2.
	/// </summary>
	static DoubleClickTolerance()
	{
		System.Drawing.Size size = System.Windows.Forms.SystemInformation.DoubleClickSize;
		DoubleClickHalfWidth = size.Width / 2;
		DoubleClickHalfHeight = size.Height / 2;
	}
}
