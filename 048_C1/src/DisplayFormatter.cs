/*
 * Turns values into display strings for a format name, and gives data columns a type and default
 * value that match it. Both methods share one lookup from predefined format name to
 * PredefinedFormat, which whichever method runs first builds. Names found there go through a fixed
 * switch. Any other mask is treated as a .NET format string when formatting, and as text when
 * typing columns. Failures while formatting show as "???".
 */
using System;
using System.Collections;
using System.Data;

using PredefinedFormat = PredefinedFormats.PredefinedFormat;

internal class DisplayFormatter
{
	/// <summary>
	/// Maps each name in FormatNames to the PredefinedFormat whose numeric value is that name's
	/// index, so the enum order must match the name array.
	/// </summary>
	internal static Hashtable FormatLookup = null;

	/// <summary>
	/// Formats the display text based on the Display Format property.
	/// </summary>
	/// <param name="value">Text to format</param>
	/// <param name="mask">Format to display text in</param>
	/// <returns>Returns the formatted text.</returns>
	internal static string FormatValue( object value, string mask )
	{
		// Null, DBNull and empty strings show as empty text before the mask is examined, whatever
		// the mask is.
		if( value == null )
			return "";

		if (value is System.DBNull)
			return "";
		if (value is string && string.IsNullOrEmpty(value.ToString()))
			return "";			

        if (FormatLookup == null)
        {
            FormatLookup = new Hashtable();
            string[] presets = PredefinedFormats.FormatNames;
            for (int i = 0; i < presets.GetLength(0); i++)
                FormatLookup.Add(presets[i], (PredefinedFormat)i);
        }

		if( FormatLookup.Contains(mask) )
		{
			try
			{
				PredefinedFormat preset = (PredefinedFormat) FormatLookup[mask];

                // The range test relies on the date and time presets lying between GeneralDate and
                // ShortTime in the enum. A TimeSpan becomes today's date plus the span, so 14:30
                // with ShortTime formats as the time 14:30.
                if (preset >= PredefinedFormat.GeneralDate && preset <= PredefinedFormat.ShortTime && value is TimeSpan)
                {
                    DateTime today = DateTime.Now;
                    today = today.Date;
                    value = today.Add((TimeSpan)value);
                }	

                double val;
                DateTime date;
                switch (preset)
				{
					case PredefinedFormat.Standard2:
						return Convert.ToDouble(value).ToString("n");

					case PredefinedFormat.Percent:
						return Convert.ToDouble(value).ToString("p");

					case PredefinedFormat.Scientific:
						return Convert.ToDouble(value).ToString("e");

					case PredefinedFormat.Currency:
						return Convert.ToDouble(value).ToString("c");

                    case PredefinedFormat.Fixed:
                        return Convert.ToDouble(value).ToString("f");

                    //Boolean by Yes/No
                    case PredefinedFormat.YesNo:
						if (!Convert.ToBoolean(value))
							return "No";
						else
							return "Yes";

					// Boolean by True/False
					case PredefinedFormat.TrueFalse:
						if (!Convert.ToBoolean(value))
							return "False";
						else
							return "True";

					//Boolean by On/Off
					case PredefinedFormat.OnOff:
						if (!Convert.ToBoolean(value))
							return "Off";
						else
							return "On";					

					case PredefinedFormat.GeneralDate:
						date = Convert.ToDateTime(value);
						return date.ToString("f");

					case PredefinedFormat.LongDate:
                        date = Convert.ToDateTime(value);
						return date.ToLongDateString();

					case PredefinedFormat.MediumDate:
                        date = Convert.ToDateTime(value);
                        // Custom pattern of day, abbreviated month and two-digit year. MediumTime
                        // below uses 12-hour time with the AM/PM designator.
                        return date.ToString("dd-MMM-yy");

					case PredefinedFormat.ShortDate:
                        date = Convert.ToDateTime(value);
						return date.ToShortDateString();

					case PredefinedFormat.LongTime:
                        date = Convert.ToDateTime(value);
                        return date.ToLongTimeString();

					case PredefinedFormat.MediumTime:
                        date = Convert.ToDateTime(value);
						return date.ToString("hh:mm tt");

					case PredefinedFormat.ShortTime:
                        date = Convert.ToDateTime(value);
                        return date.ToShortTimeString();

                    case PredefinedFormat.PercentInteger:
                        val = Convert.ToDouble(value);
                        // The % pattern multiplies by 100 before rounding: 0.256 gives 26% here
                        // and 25.60% with PercentFraction.
                        return val.ToString("0%");

                    case PredefinedFormat.PercentFraction:
                        val = Convert.ToDouble(value);
                        return val.ToString("0.00%");

                    default:
                        return value.ToString();
				}
			}
			catch (Exception)
			{
				return "???";
			}
		}
		else
		{
			try
			{
				// The mask is spliced into a composite format, so mask "0.00" with 3.14159 gives
				// "3.14". A mask that breaks the format string throws and shows "???".
				return String.Format("{0:" + mask + "}",value);
			}
			catch (Exception)
			{
				return "???";
			}
		}
    }

	internal static void ApplyColumnType(DataColumn column, string mask)
	{
        if (FormatLookup == null)
        {
            FormatLookup = new Hashtable();
            string[] presets = PredefinedFormats.FormatNames;
            for (int i = 0; i < presets.GetLength(0); i++)
                FormatLookup.Add(presets[i], (PredefinedFormat)i);
        }

        if (FormatLookup.Contains(mask))
		{
			try
			{
				// Any exception from setting DataType or DefaultValue is swallowed, so a failure
				// keeps whatever was set before it.
				switch ((PredefinedFormat) FormatLookup[mask])
				{
					case PredefinedFormat.Standard2:
					case PredefinedFormat.Currency:
					case PredefinedFormat.Fixed:
					case PredefinedFormat.Percent:
					case PredefinedFormat.Scientific:
                    case PredefinedFormat.PercentInteger:
                    case PredefinedFormat.PercentFraction:
						// Numeric presets give Decimal columns defaulting to 0. Date and time
						// presets give DateTime with the minimum date, and the boolean presets
						// give Boolean with false.
						column.DataType = System.Type.GetType("System.Decimal");
						column.DefaultValue = 0;
						break;

					case PredefinedFormat.GeneralDate:
					case PredefinedFormat.LongDate:
					case PredefinedFormat.MediumDate:
					case PredefinedFormat.ShortDate:
					case PredefinedFormat.LongTime:
					case PredefinedFormat.MediumTime:
					case PredefinedFormat.ShortTime:
						column.DataType = System.Type.GetType("System.DateTime");
						column.DefaultValue = DateTime.MinValue;
						break;

					case PredefinedFormat.YesNo:
					case PredefinedFormat.TrueFalse:
					case PredefinedFormat.OnOff:
						column.DataType = System.Type.GetType("System.Boolean");
						column.DefaultValue = false;
						break;

					default:
						column.DataType = System.Type.GetType("System.String");
						column.DefaultValue = "";
						break;
				}
			}
			catch (Exception) {}
		}
		else
		{
			// A mask outside the predefined names, including a custom format string, gives a text
			// column with an empty default.
			column.DataType = System.Type.GetType("System.String");
			column.DefaultValue = "";
		}
	}
}
