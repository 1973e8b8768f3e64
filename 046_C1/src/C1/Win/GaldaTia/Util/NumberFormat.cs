/*
 * Turns named display formats into .NET format strings and formats cell values for display.
 * MapFormat is a plain name-to-pattern switch. FormatValue builds a shared lookup table on its
 * first call, mapping each name in NumberFormatData.FormatNames to a NumberFormatKind. It then
 * formats the value by kind, or else treats the name as a .NET pattern. Conversion failures
 * produce "???" rather than an exception.
 */
namespace C1.Win.GaldaTia.Util
{
	/// <summary>
	/// NumberFormat mappings and exceptions
	/// </summary>
	[
	System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)
	]
	public class NumberFormat
	{

		/// <summary>
		/// Each name maps to the NumberFormatKind whose numeric value is that name's position in
		/// NumberFormatData.FormatNames, so the array and the enum must stay in the same order.
		/// </summary>
		internal static System.Collections.Hashtable FormatLookup;

		/// <summary>
		/// Maps from TrueDBGrid to Framework .NET formats
		/// </summary>
		public static string MapFormat(string colFormat)
		{
			// colFormat must not be null; an empty name gives an empty string.
			if (colFormat.Length < 1)
				return "";

			// A name with no case passes through unchanged, so a custom pattern such as "0.000" is
			// returned as is.
			string mappedFormat = colFormat;

			switch (colFormat)
			{
				case "Currency":
					mappedFormat = "c";
					break;

				case "Fixed":
					mappedFormat = "f";
					break;

				case "Standard":
					mappedFormat = "n";
					break;

				case "Percent":
					mappedFormat = "p";
					break;

				case "Scientific":
					mappedFormat = "e";
					break;

				case "General Date":
					mappedFormat = "f";
					break;

				case "Long Date":
					mappedFormat = "D";
					break;

				case "Medium Date":
					mappedFormat = "dd-MMM-yy";
					break;

				case "Short Date":
					mappedFormat = "d";
					break;

				case "Long Time":
					mappedFormat = "T";
					break;

				case "Medium Time":
					mappedFormat = "hh:mm tt";
					break;

				case "Short Time":
					mappedFormat = "t";
					break;

				case "ZeroPercent":
					mappedFormat = "0%";
					break;

				case "ZeroZeroPercent":
					mappedFormat = "0.00%";
					break;
			}

			// not supported:
			//
			// "True/False"
			// "Yes/No"
			// "On/Off"

			return mappedFormat;
		}

		internal static string FormatValue(object aValue, string formatString, System.ComponentModel.PropertyDescriptor pd)
		{
			object tmpValue = aValue;
			int j;

			// The table is built once and then shared by all later calls.
			if (FormatLookup == null)
			{
				FormatLookup = new System.Collections.Hashtable();
				// Position j becomes the kind, e.g. the third name maps to kind value 2.
				for (j = 0; j < NumberFormatData.FormatNames.GetLength(0); j++)
				{
					FormatLookup.Add(NumberFormatData.FormatNames[j], (NumberFormatData.NumberFormatKind)j);
				}
			}

			// Null, DBNull and empty strings give an empty result before any conversion is tried.
			if (aValue == null || aValue is System.DBNull || aValue is string && string.IsNullOrEmpty(aValue.ToString()))
			{
				return "";
			}
			
			// Only exact keys in the table use the fixed kinds; any other text is applied as a
			// .NET format pattern.
			if (FormatLookup.Contains(formatString)) 
			{
				try 
				{

					NumberFormatData.NumberFormatKind tmpFor = (NumberFormatData.NumberFormatKind)FormatLookup[formatString];

					if (tmpFor == NumberFormatData.NumberFormatKind.GeneralDate || tmpFor == NumberFormatData.NumberFormatKind.LongDate ||
						tmpFor == NumberFormatData.NumberFormatKind.MediumDate || tmpFor == NumberFormatData.NumberFormatKind.ShortDate ||
						tmpFor == NumberFormatData.NumberFormatKind.LongTime || tmpFor == NumberFormatData.NumberFormatKind.MediumTime ||
						tmpFor == NumberFormatData.NumberFormatKind.ShortTime)
					{
						// if value is timeSpan, add date info for correct framework behavior
						if (tmpValue is System.TimeSpan)
						{
							// A TimeSpan is added to today's midnight so Convert.ToDateTime
							// accepts it, e.g. 1:30 becomes today at 01:30 and only the time part
							// matters for the time kinds.
							System.DateTime tmpDate = System.DateTime.Now;
							tmpDate = tmpDate.Date;
							tmpValue = tmpDate.Add((System.TimeSpan)tmpValue);
						}
					}
						
					switch (tmpFor)
					{
						case NumberFormatData.NumberFormatKind.Currency:
							double d = System.Convert.ToDouble(tmpValue);
							return d.ToString("c");

						case NumberFormatData.NumberFormatKind.Fixed:
							d = System.Convert.ToDouble(tmpValue);
							return d.ToString("f");

						case NumberFormatData.NumberFormatKind.Standard:
							d = System.Convert.ToDouble(tmpValue);
							return d.ToString("n");

						case NumberFormatData.NumberFormatKind.Percent:
							d = System.Convert.ToDouble(tmpValue);
							return d.ToString("p");

						case NumberFormatData.NumberFormatKind.Scientific:
							d = System.Convert.ToDouble(tmpValue);
							return d.ToString("e");

						case NumberFormatData.NumberFormatKind.YesNo:
							// Convert.ToBoolean treats zero as false and any other number as true,
							// so 0 gives "No" and 5 gives "Yes".
							if (!(System.Convert.ToBoolean(tmpValue)))
								return "No";
							return "Yes";

						case NumberFormatData.NumberFormatKind.TrueFalse:
							if (!(System.Convert.ToBoolean(tmpValue)))
								return "False";
							return "True";

						case NumberFormatData.NumberFormatKind.OnOff:
							if (!(System.Convert.ToBoolean(tmpValue)))
								return "Off";
							return "On";

						case NumberFormatData.NumberFormatKind.GeneralDate:
							System.DateTime dt = System.Convert.ToDateTime(tmpValue);
							return dt.ToString("f");

						case NumberFormatData.NumberFormatKind.LongDate:
							dt = System.Convert.ToDateTime(tmpValue);
							return dt.ToString("D");

						case NumberFormatData.NumberFormatKind.MediumDate:
							dt = System.Convert.ToDateTime(tmpValue);
							return dt.ToString("dd-MMM-yy");
                     
						case NumberFormatData.NumberFormatKind.ShortDate:
							dt = System.Convert.ToDateTime(tmpValue);
							return dt.ToString("d");

						case NumberFormatData.NumberFormatKind.LongTime:
							dt = System.Convert.ToDateTime(tmpValue);
							return dt.ToString("T");
                     
						case NumberFormatData.NumberFormatKind.MediumTime:
							dt = System.Convert.ToDateTime(tmpValue);
							return dt.ToString("hh:mm tt");
                     
						case NumberFormatData.NumberFormatKind.ShortTime:
							dt = System.Convert.ToDateTime(tmpValue);
							return dt.ToString("t");

						// The "0%" pattern multiplies by 100 and rounds, so 0.256 gives "26%",
						// while "0.00%" below gives "25.60%".
						case NumberFormatData.NumberFormatKind.ZeroPercent:
							d = System.Convert.ToDouble(tmpValue);
							return d.ToString("0%");
                     
						case NumberFormatData.NumberFormatKind.ZeroZeroPercent:
							d = System.Convert.ToDouble(tmpValue);
							return d.ToString("0.00%");
							
						default:
							return tmpValue.ToString();
					}
				} 
				catch (System.Exception /* E */)
				{
					// Any conversion failure, such as "abc" under Currency, shows "???" in place
					// of the value.
					return "???";
				}
			} 
			else 
			{
				try 
				{
					// With a descriptor, a string value is first converted to the property's type
					// so the pattern applies to a typed value, e.g. "3.5" for a double property
					// with "0.00" gives "3.50".
					if(pd != null)
					{
						object val = aValue;
						if(aValue is string)
						{
							val = pd.Converter.ConvertFrom(tmpValue);
						}
						// The pattern is placed inside a composite format item, so a pattern that
						// makes that item invalid ends in "???".
						return string.Format("{0:" + formatString + "}", val);
					}
					else
					{
						// Without a descriptor the value must convert to double, e.g. 1234.5 with
						// "N1" gives "1,234.5" in a culture that uses commas for thousands.
						double d = System.Convert.ToDouble(tmpValue);
						return d.ToString(formatString);
					}
				}
				catch (System.Exception /* E */) 
				{
					return "???";
				}
			}
		}

	}
}
