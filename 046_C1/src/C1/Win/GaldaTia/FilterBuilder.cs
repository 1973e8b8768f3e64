/*
 * Builds one row filter expression for a grid in System.Data expression syntax ([Field], #date#,
 * LIKE, IN, CONVERT, IS NULL), appending each column's part to a shared builder joined by " AND ".
 * AppendColumnFilter is the entry point for each column: it runs ProcessColumnFilter when the
 * column has filter text or an editable default filter, then appends the default filter's own text
 * if that filter is visible. ProcessColumnFilter collects values with AddFilterValues, strips null
 * and blank markers into flags, maps display values back to keys where needed, and sends each
 * value to AppendCondition, which formats it by column type. Values of number, bool or date
 * columns that fail to parse are skipped. ToString returns everything appended so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Globalization;

namespace C1.Win.GaldaTia
{
	#region ** class FilterBuilder
	internal class FilterBuilder
	{
		// fields
		private GaldaTia grid;
		/// <summary>
		/// Collects the conditions of all processed columns; each new non-empty part is preceded by
		/// " AND " once the builder already has text.
		/// </summary>
		private StringBuilder sb = new StringBuilder();

		// ctor
		internal FilterBuilder(GaldaTia grid)
		{
			this.grid = grid;
		}

		/// <summary>
		/// Maps the filter text into the list of values.
		/// </summary>
		internal static void AddFilterValues(C1DataColumn dc, List<object> list)
		{
			string filter = dc.FilterText;

			// In multi-select mode MultiSelectKey takes priority over FilterText, and either is
			// split on FilterSeparator, e.g. "a,b" with ',' gives two values "a" and "b".
			if (dc.FilterMultiSelect)
			{
				if (!String.IsNullOrEmpty(dc.MultiSelectKey))
				{
					list.AddRange(dc.MultiSelectKey.Split(new char[] { dc.FilterSeparator }).ToList<string>());
				}
				else if (!String.IsNullOrEmpty(filter))
				{
					list.AddRange(filter.Split(new char[] { dc.FilterSeparator }).ToList<string>());
				}
			}
			else if (!String.IsNullOrEmpty(filter))
			{
				// Single-select text is kept whole as one value, even if it contains the
				// separator.
				list.Add(filter);
			}
			else if (dc.IsEditLocked && dc.IsSelectionLocked)
			{
				// An empty string stands for a blank entry, which RemoveEmptyValues later turns
				// into the blank flag.
				list.Add(String.Empty);
			}
			// An active filter replaces whatever was collected above: the list is cleared and that
			// filter fills it.
			if (dc.ActiveFilter != null)
			{
				list.Clear();
				dc.ActiveFilter.SetFilterItems(list);
			}
		}

		internal static string EscapeFilterValue(string s, string escChar, bool ignoreWildcards)
		{
			StringBuilder sb = new StringBuilder(s);

			//Correct brackets - must be handled manually because bracket need two symbols to be filtered.
			if (ignoreWildcards)
			{
				// Brackets are rewritten one character at a time; after a replacement i jumps past
				// the two added characters, so "a[b" becomes "a[[]b" and the new brackets are not
				// processed again.
				for (int i = 0; i < sb.Length; i++)
				{
					string replacement = String.Empty;
					switch (sb[i])
					{
						case '[':
							replacement = "[[]";
							break;

						case ']':
							replacement = "[]]";
							break;
					}

					if (replacement.Length > 0)
					{
						sb.Remove(i, 1);
						sb.Insert(i, replacement);
						i += 2;
					}
				}
			}

			// Escape each of the escape characters
			string temp = escChar;
			// Each character of escChar is wrapped in brackets, e.g. '*' becomes "[*]".
			for (int i = 0; i < temp.Length; i++)
			{
				char c = temp[i];
				sb.Replace(c.ToString(), "[" + c.ToString() + "]");
			}

			// Quotes are doubled last, e.g. O'Neil becomes O''Neil, so the value can sit inside a
			// quoted literal.
			sb.Replace("'", "''");
			return sb.ToString();
		}

		internal static bool RemoveNullAndMatching(List<object> values, string nullString)
		{
			if (values == null)
			{
				return false;
			}

			int oldCount = values.Count;
			// Removes nulls, DBNull and entries whose text equals the null label; the bool result
			// tells the caller that a "none" entry was present. A null list returns false.
			values.RemoveAll(x => x == null || x.ToString() == null || x.ToString() == nullString || x == DBNull.Value);

			return oldCount != values.Count;
		}

		internal static bool RemoveEmptyValues(List<object> values)
		{
			if (values == null)
			{
				return false;
			}

			int oldCount = values.Count;
			// Removes entries whose text is empty but keeps DBNull, whose text is also empty; a
			// true result becomes the caller's blank flag.
			values.RemoveAll(x => x?.ToString() == String.Empty && x != DBNull.Value);

			return oldCount != values.Count;
		}

		internal static bool IsDateOnlyFormat(string format)
		{
			string dotNetFormat = Util.NumberFormat.MapFormat(format);
			// A format counts as date-only when it maps to "d", or when it has a y, d or M and no
			// h, H, m or s; e.g. "yyyy-MM-dd" is date-only, while "MM/dd HH:mm" is not.
			return dotNetFormat == "d" ||
				((dotNetFormat.Contains("y") || dotNetFormat.Contains("d") || dotNetFormat.Contains("M")) && (!dotNetFormat.Contains("h") && !dotNetFormat.Contains("H") && !dotNetFormat.Contains("m") && !dotNetFormat.Contains("s")));
		}

		internal static bool IsTimeOnlyFormat(string format)
		{
			string dotNetFormat = Util.NumberFormat.MapFormat(format);
			// A format counts as time-only when it has no y, d or M but has at least one of h, H,
			// m, s, t or T; e.g. "HH:mm" qualifies.
			return !dotNetFormat.Contains("y") && !dotNetFormat.Contains("d") && !dotNetFormat.Contains("M") &&
				(dotNetFormat.Contains("h") || dotNetFormat.Contains("H") || dotNetFormat.Contains("m") || dotNetFormat.Contains("s") || dotNetFormat.Contains("t") || dotNetFormat.Contains("T"));
		}

		internal static string FormatDuration(TimeSpan timeSpan)
		{
			// TimeSpan parts all share the sign of the whole value, so the sign is written once in
			// front and each part uses its absolute value.
			string res = timeSpan.Ticks < 0 ? "-" : String.Empty;

			string timeDelta = String.Empty;
			if (timeSpan.Days != 0)
			{
				timeDelta += string.Format("{0}D", Math.Abs(timeSpan.Days));
			}

			if (timeSpan.Hours != 0 ||
			    timeSpan.Minutes != 0 ||
			    timeSpan.Seconds != 0 ||
			    timeSpan.Milliseconds != 0)
			{
				timeDelta += "T";
				if (timeSpan.Hours != 0)
				{
					timeDelta += string.Format("{0}H", Math.Abs(timeSpan.Hours));
				}

				if (timeSpan.Minutes != 0)
				{
					timeDelta += string.Format("{0}M", Math.Abs(timeSpan.Minutes));
				}

				double seconds = timeSpan.Seconds;
				// Milliseconds become fractional seconds written with the invariant culture, so 1
				// second 500 ms gives "1.5S".
				seconds += timeSpan.Milliseconds / 1000d;
				if (seconds != 0)
				{
					timeDelta += string.Format(CultureInfo.InvariantCulture, "{0}S", Math.Abs(seconds));
				}
			}

			// Produces a quoted ISO 8601 duration; e.g. minus 1 day 2 h 30 min gives
			// "'-P1DT2H30M'", and a zero span gives "'P'".
			return "'" + res + "P" + timeDelta + "'";
		}

		internal void AppendColumnFilter(C1DisplayColumn display_col)
		{
			IColumnInfo filter = display_col;

			// The value-based filter and the default filter's own text are independent, so both
			// can be added and are joined with AND.
			if (!string.IsNullOrEmpty(display_col.DataColumn?.FilterText) ||
				(filter.IsFilterable && filter.DefaultFilter.CanEdit))
			{
				ProcessColumnFilter(display_col);
			}

			if (filter.IsFilterable && filter.DefaultFilter.IsVisible)
			{
				string filterString = filter.DefaultFilter.FormatFilterText(display_col.DataColumn.DataField, display_col.DataColumn.ColumnType, display_col.DataColumn.NumberFormat);
				if (!String.IsNullOrEmpty(filterString))
				{
					if (sb.Length > 0)
					{
						sb.Append(" AND ");
					}
					sb.Append(filterString);
				}
			}
		}

		private bool IsOperatorLike(string op)
		{
			// Compares case-insensitively; the position of % in the operator later decides where
			// BuildWildcardSql adds wildcards.
			return String.Compare(op, "like", true, CultureInfo.InvariantCulture) == 0 ||
				   String.Compare(op, "%like", true, CultureInfo.InvariantCulture) == 0 ||
				   String.Compare(op, "like%", true, CultureInfo.InvariantCulture) == 0 ||
				   String.Compare(op, "%like%", true, CultureInfo.InvariantCulture) == 0;
		}

		// looks up the key of a value in the column's value map
		private string GetValueFromKeyList(HashSet<string> filteringOperatorsSet, C1DisplayColumn dCol, string value, object originalValue)
		{
			SortedList<object, string> keyList = dCol.m_dataCol.filterValueMap;
			// The null check on keyList comes first, so the set passed as null when there is no
			// value map is never used. A lookup happens only when the text is one of the map's
			// display values.
			if (keyList != null && filteringOperatorsSet.Contains(value))
			{
				int idx = -1;
				if (originalValue is string)
				{
					// String originals are searched among the map's values and other originals
					// among its keys; a hit returns the key as text, a miss falls through to the
					// unchanged text.
					idx = keyList.IndexOfValue((string)originalValue);
				}
				else
				{
					idx = keyList.IndexOfKey(originalValue);
				}
				if (idx >= 0)
				{
					return Convert.ToString(keyList.Keys[idx]);
				}
			}
			return value;
		}

		private void ProcessColumnFilter(C1DisplayColumn display_col)
		{
			string filterNoneLabel = display_col.GridView.GetNullText();
			string filterBlanksLabel = display_col.GridView.GetEmptyText();

			C1DataColumn dc = display_col.DataColumn;
			bool columnIsString = dc.ColumnType == typeof(string);
			List<object> values = new List<object>();
			AddFilterValues(dc, values);
			StringBuilder filterString = new StringBuilder();
			// Nulls and null-label entries are removed before empty ones, so the two flags are
			// computed separately.
			bool containsNone = RemoveNullAndMatching(values, filterNoneLabel);
			bool containsBlank = RemoveEmptyValues(values);
			// IN is used when values remain and either multi-select has no operator or the
			// operator is "in" in any case; e.g. values 1 and 2 on an integer column give "[Field]
			// IN (1,2)".
			bool isIn = values.Count > 0 && ((dc.FilterMultiSelect && dc.FilterOperator.Length == 0) || (String.Compare(dc.FilterOperator, "in", true, CultureInfo.InvariantCulture) == 0));

			bool isLike = IsOperatorLike(dc.FilterOperator);
			string op = "=";
			if (dc.FilterOperator.Length > 0)
			{                // apply user specified filter operator
				op = dc.FilterOperator;
			}

			if (!dc.ValueItems.Translate)
			{
				// Without translation either flag sets both, so a string column then matches both
				// NULL and empty text.
				containsBlank = containsNone = containsNone || containsBlank;
			}
			else
			{
				TranslateValueOptions(dc, ref values, ref containsBlank, ref containsNone, filterBlanksLabel);
			}

			if (values.Count == 0)
			{
				// "FALSE" can still be combined later by AppendEmptyCondition, giving "((FALSE) OR
				// ([Field] IS NULL))".
				filterString.Append("FALSE"); // no values, will not return any rows
			}
			else
			{
				SortedList<object, string> keyList = display_col.m_dataCol.filterValueMap;
				// The map's display values as a set, for the membership test in
				// GetValueFromKeyList.
				HashSet<string> filteringOperatorsSet = keyList == null ? null : SortedListExtensions.ToHashSetOfValues(keyList);

				foreach (object origVal in values)
				{
					string v = origVal?.ToString();
					if (v == null)
					{
						v = string.Empty;
					}
					// Occurrences of SeparatorReplacement are turned back into the separator
					// character, so a value can carry the separator itself.
					v = v.Replace(dc.SeparatorReplacement, dc.FilterSeparator.ToString());
					// The text before translation is kept so AppendCondition can also look for a
					// decimal separator in it.
					string origValFromValueColumn = v;

					//If the column's value map is a key list,
					//it is necessary to look up the actual key value in it.
					String translatedValue = GetValueFromKeyList(filteringOperatorsSet, display_col, v, origVal);

					bool valueFromTranslatedValueColumnIsNumeric = false;
					if (dc.ValueItems.Translate)
					{
						// With translation, v becomes the underlying value found for the display
						// text.
						dc.ValueItems.TryGetValueFromDisplay(v, out v);

						//If the value of translated (Display) column is not the key value and it is not empty,
						//then the filter duplicate shall be applied to the value of translated (Display) column.
						if ((translatedValue != v && !String.IsNullOrEmpty(v)) && columnIsString)
							valueFromTranslatedValueColumnIsNumeric = true;

						if (String.IsNullOrEmpty(v) && !(containsBlank || containsNone))
						{
							// A value that translates to empty sets both null and blank flags,
							// unless one of them is already set.
							containsNone = containsBlank = true;
						}
					}
					else
					{
						v = translatedValue;
					}

					// While the dropdown is active, the value equal to its text is left out.
					if (!dc.IsFilterDropdownActive || v != dc.FilterDropdownText)
					{
						AppendCondition(ref filterString, dc, v, origVal, origValFromValueColumn, op, isLike, isIn);
						if (valueFromTranslatedValueColumnIsNumeric)
						{
							AppendCondition(ref filterString, dc, translatedValue, origVal, origValFromValueColumn, op, isLike, isIn);
						}
					}
				}
			}

			if (!isIn)
			{
				// Several values or an OR inside one value's condition need brackets so the
				// following " AND " applies to the whole group.
				if (values.Count > 1 || filterString.ToString().Contains(" OR "))
				{
					filterString.Insert(0, "(");
					filterString.Append(")");
				}
			}
			else if (filterString.Length > 0)
			{
				if (dc.ColumnType != typeof(TimeSpan))
				{
					filterString.Insert(0, String.Format("[{0}] IN (", dc.DataField));
				}
				else
				{
					// TimeSpan columns are compared as strings, matching the quoted duration
					// literals that AppendCondition writes.
					filterString.Insert(0, String.Format("CONVERT([{0}], System.String) IN (", dc.DataField));
				}

				filterString.Append(")");
			}


			if (containsNone || containsBlank)
			{
				// Null and blank matches are added with OR around whatever conditions were built.
				AppendEmptyCondition(filterString, dc, containsNone, containsBlank);
			}
			string finalfilterstring = filterString.ToString();
			if (!String.IsNullOrEmpty(finalfilterstring)) // avoid filter like "'Status' <> ''"
			{
				if (sb.Length > 0)
				{
					sb.Append(" AND ");
				}
				sb.Append(finalfilterstring);
			}
		}

		/// <summary>
		/// Maps the translated string back to the actual value.
		/// </summary>
		private void TranslateValueOptions(C1DataColumn dc, ref List<object> values, ref bool containsBlank, ref bool containsNone, string filterNoneLabel)
		{
			// The label received here is the blanks label passed by ProcessColumnFilter.
			bool isBlank = containsBlank;
			bool isNone = containsNone;

			// A blank entry sets both flags; a none entry does the same at the check below,
			// overriding the clearing in between.
			if (containsBlank)
			{
				isBlank = isNone = true;
			}
			else if (values.Contains(filterNoneLabel))
			{
				string s = string.Empty;
				if (dc.ValueItems.TryGetValueFromDisplay(s, out s))
				{
					// If an empty display maps to a non-empty value not yet listed, that value is
					// filtered as an ordinary value instead of as blank.
					if ((s != string.Empty) && (!values.Contains(s)))
					{
						values.Add(s);
						isBlank = isNone = false;
					}
				}
			}
			if (containsNone)
			{
				isBlank = isNone = true;
			}
			else if (dc.NeedsMeasure)
			{
				// Finds the display text for an empty value: no text clears both flags, and text
				// that is among the chosen values sets both.
				string v = dc.ValueItems.TranslateValue(string.Empty)?.DisplayValue.ToString();
				if (v == null)
				{
					isBlank = isNone = false;
				}
				else if (values.Contains(v))
				{
					isBlank = isNone = true;
				}
			}
			containsBlank = isBlank;
			containsNone = isNone;
		}

		/// <summary>
		/// Appends the condition. Needs the original value because of table columns.
		/// </summary>
		private void AppendCondition(ref StringBuilder filterString, C1DataColumn dc, string v, object origVal, string origValFromValueColumn, string op, bool isLike, bool isIn)
		{
			decimal valueDecimal;
			bool valueContainDP;
			double valueDouble;
			int valueInt32;
			float valueSingle;
			long valueInt64;

			// String and DateTime values outside IN lists are handled entirely by their helpers;
			// other types are normalized to invariant-culture text here and then emitted below.
			TypeCode val_type = Type.GetTypeCode(dc.ColumnType);
			switch (val_type)
			{
				case TypeCode.String:
					if (!isIn)
					{
						AppendStringCondition(filterString, dc, v, isLike);
						return;
					}
					// Inside an IN list a string is quoted and escaped, with brackets escaped only
					// for like operators.
					v = "'" + EscapeFilterValue(v, dc.FilterEscape, isLike) + "'";

					break;

				case TypeCode.DateTime:
					if (!isIn)
					{
						AppendDateTimeCondition(filterString, dc, v, isLike);
						return;
					}
					DateTime dt;
					try
					{
						dt = Convert.ToDateTime(v, CultureInfo.CurrentCulture);
					}
					catch
					{
						return; // invalid date format, ignore this match when in condition
					}

					string dtstr = dt.ToString(CultureInfo.InvariantCulture);

					// A date-only format or a midnight value is written with the short date
					// pattern alone, inside # delimiters.
					if (IsDateOnlyFormat(dc.NumberFormat) || (dt.Hour == 0 && dt.Minute == 0 && dt.Second == 0 && dt.Millisecond == 0))
					{
						dtstr = dt.ToString(CultureInfo.InvariantCulture.DateTimeFormat.ShortDatePattern, CultureInfo.InvariantCulture);
					}

					v = "#" + dtstr + "#";

					break;

				case TypeCode.Boolean:
					try
					{
						// The text is only checked as a bool; the value itself is kept as typed.
						Convert.ToBoolean(v, CultureInfo.CurrentCulture);
					}
					catch
					{
						return; // invalid boolean format, ignore this match
					}
					break;

				case TypeCode.Decimal:
					try
					{
						valueDecimal = Convert.ToDecimal(v, CultureInfo.CurrentCulture);
					}
					catch
					{
						return; // invalid format, ignore this match
					}
					// A decimal separator in either the typed text or the pre-translation text
					// turns off the range extension below.
					valueContainDP = v.Contains(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator) || (origValFromValueColumn != null && origValFromValueColumn.Contains(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
					// An integer-looking value with "=" becomes a half-open range, e.g. "5" gives
					// "([Field] >= 5  AND [Field] < 6)", so 5.25 also matches.
					if (!isIn && op == "=" && !valueContainDP)
					{ // Extend the "=" operator for floating point values.
						v = Convert.ToString(valueDecimal, CultureInfo.InvariantCulture);
						if (filterString.Length != 0)
						{
							filterString.Append(" OR ");
						}

						filterString.AppendFormat("([{0}] >= {1}  AND [{0}] < {2})", dc.DataField,
							Convert.ToString(Decimal.Ceiling(valueDecimal), CultureInfo.InvariantCulture),
							Convert.ToString(Decimal.Add(Decimal.Ceiling(valueDecimal), Decimal.One), CultureInfo.InvariantCulture));
						return;
					}
					else
					{
						v = Convert.ToString(valueDecimal, CultureInfo.InvariantCulture);
					}
					break;

				case TypeCode.Double:
					try
					{
						valueDouble = Convert.ToDouble(v, CultureInfo.CurrentCulture);
					}
					catch
					{
						return; // invalid format, ignore this match
					}
					valueContainDP = v.Contains(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator) || (origValFromValueColumn != null && origValFromValueColumn.Contains(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
					if (!isIn && op == "=" && !valueContainDP)
					{ // Extend the "=" operator for floating point values.
						v = Convert.ToString(valueDouble, CultureInfo.InvariantCulture);
						if (filterString.Length != 0)
						{
							filterString.Append(" OR ");
						}

						filterString.AppendFormat("([{0}] >= {1} AND [{0}] < {2})", dc.DataField,
							Convert.ToString(Math.Ceiling(valueDouble), CultureInfo.InvariantCulture),
							Convert.ToString(Math.Ceiling(valueDouble) + 1, CultureInfo.InvariantCulture));
						return;
					}
					else
					{
						v = Convert.ToString(valueDouble, CultureInfo.InvariantCulture);
					}
					break;

				case TypeCode.Int16:
				case TypeCode.Int32:  // fall through
					// Int16 and Int32 values are both parsed as Int32.
					try
					{
						valueInt32 = Convert.ToInt32(v, CultureInfo.CurrentCulture);
					}
					catch
					{
						return; // invalid format, ignore this match
					}
					v = Convert.ToString(valueInt32, CultureInfo.InvariantCulture);
					break;

				case TypeCode.Single:
					try
					{
						// Text containing the current culture's decimal separator is parsed in
						// that culture, otherwise with the invariant culture; only the typed text
						// is checked before the range extension.
						if (v.Contains(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator))
						{
							valueSingle = Convert.ToSingle(v, CultureInfo.CurrentCulture);
						}
						else
						{
							valueSingle = Convert.ToSingle(v, CultureInfo.InvariantCulture);
						}
					}
					catch
					{
						return; // invalid format, ignore this match
					}

					if (!isIn && op == "=" && !(v.Contains(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)))
					{
						v = Convert.ToString(valueSingle, CultureInfo.InvariantCulture);
						if (filterString.Length != 0)
						{
							filterString.Append(" OR ");
						}

						filterString.AppendFormat("([{0}] >= {1} AND [{0}] < {2})", dc.DataField,
							Convert.ToString(Math.Ceiling(valueSingle), CultureInfo.InvariantCulture),
							Convert.ToString(Math.Ceiling(valueSingle) + 1, CultureInfo.InvariantCulture));
						return;
					}
					else
					{
						v = Convert.ToString(valueSingle, CultureInfo.InvariantCulture);
					}
					break;

				case TypeCode.Int64:
					try
					{
						valueInt64 = Convert.ToInt64(v, CultureInfo.CurrentCulture);
					}
					catch
					{
						return; // invalid format, ignore this match
					}
					v = Convert.ToString(valueInt64, CultureInfo.InvariantCulture);
					break;

				default:
					// A TimeSpan value is read as a duration, else as a date's time of day, else
					// kept as a quoted literal with doubled quotes; other unlisted types keep v
					// unchanged.
					if (dc.ColumnType == typeof(TimeSpan))
					{
						TimeSpan time;
						if (TimeSpan.TryParse(v, out time))
						{
							v = FormatDuration(time);
						}
						else
						{
							DateTime date;
							if (DateTime.TryParse(v, out date))
							{
								v = FormatDuration(date.TimeOfDay);
							}
							else
							{
								v = string.Format("'{0}'", v.Replace("'", "''"));
							}
						}
					}
					break;
			}
			if (!isIn)
			{
				if (filterString.Length != 0)
				{
					filterString.Append(" OR ");
				}

				// convert back to string
				if (isLike && dc.ColumnType != typeof(string))
				{
					filterString.AppendFormat("CONVERT([{0}], System.String) {1}", dc.DataField, BuildWildcardSql(dc, v));
				}
				else if (dc.ColumnType != typeof(TimeSpan))
				{
					filterString.AppendFormat("[{0}] {1} {2}", dc.DataField, op, v);
				}
				else
				{
					filterString.AppendFormat("CONVERT([{0}], System.String) {1} {2}", dc.DataField, op, v);
				}
			}
			else
			{
				if (filterString.Length != 0)
				{
					filterString.Append(",");
				}

				// IN items are joined with commas; ProcessColumnFilter adds the "IN (" prefix and
				// the closing bracket.
				filterString.Append(v);
			}
		}

		/// <summary>
		/// Appends the string condition.
		/// </summary>
		private void AppendStringCondition(StringBuilder filterString, C1DataColumn dc, string v, bool isLike)
		{
			// Treat strings specially
			if (filterString.Length > 0)
			{
				filterString.Append(" OR ");
			}

			filterString.AppendFormat("[{0}]", dc.DataField);

			// honor user specified filter operator
			if (dc.FilterOperator.Length > 0 && !isLike)
			{
				// An explicit non-like operator is used as given, with quotes doubled but without
				// bracket escaping.
				filterString.AppendFormat(" {0} '{1}'", dc.FilterOperator, v.Replace("'", "''"));
			}
			else if (isLike)
			{
				filterString.Append(BuildWildcardSql(dc, v));
			}
			else
			{
				// With the filter bar on, non-blank text becomes a prefix match, e.g. "ab " gives
				// "LIKE 'ab*'", as trailing spaces are cut after escaping.
				if (grid != null && grid.FilterBar && !string.IsNullOrWhiteSpace(v))
				{
					v = EscapeFilterValue(v, dc.FilterEscape, true);
					v = v.TrimEnd();
					filterString.AppendFormat(" LIKE '{0}*'", v);
				}
				else
				{
					v = EscapeFilterValue(v, dc.FilterEscape, false);
					filterString.AppendFormat(" = '{0}'", v);
				}
			}
		}

		/// <summary>
		/// Appends the date time condition.
		/// </summary>
		private void AppendDateTimeCondition(StringBuilder filterString, C1DataColumn dc, string v, bool isLike)
		{
			// Make search per day if the date format hides the time
			string op = dc.FilterOperator == "" ? "=" : dc.FilterOperator;
			DateTime dtMatch;

			try
			{
				// An exact parse with the column format is tried first, then a general parse; text
				// that parses neither way is skipped.
				if (!DateTime.TryParseExact(v, dc.NumberFormat, CultureInfo.CurrentCulture, DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite | DateTimeStyles.AllowInnerWhite | DateTimeStyles.AssumeLocal, out dtMatch))
				{
					dtMatch = Convert.ToDateTime(v, CultureInfo.CurrentCulture);
				}
			}
			catch
			{
				return; // invalid date format, ignore this match
			}

			string dt_first = dtMatch.ToString(CultureInfo.InvariantCulture);
			string dt_second;

			if (IsDateOnlyFormat(dc.NumberFormat) || !MatchContainsTime(v, dtMatch))
			{
				dt_first = dtMatch.ToString(CultureInfo.InvariantCulture.DateTimeFormat.ShortDatePattern, CultureInfo.InvariantCulture);
			}

			// The range covers a whole day when the format is date-only with "=" or when the text
			// has no time; otherwise it covers one second from the matched time.
			if ((IsDateOnlyFormat(dc.NumberFormat) && op == "=") || !MatchContainsTime(v, dtMatch))
			{
				dt_second = dtMatch.AddDays(1).ToString(CultureInfo.InvariantCulture.DateTimeFormat.ShortDatePattern, CultureInfo.InvariantCulture);
			}
			else
			{
				dt_second = dtMatch.AddSeconds(1).ToString(CultureInfo.InvariantCulture);
			}

			if (filterString.Length > 0)
			{
				filterString.Append(" OR ");
			}

			// Format string specifically for time-only formats
			if (IsTimeOnlyFormat(dc.NumberFormat))
			{
				// For time-only formats the matched time is formatted the column's way and
				// searched for inside the column's text.
				string tempv = DateTimeExtensions.ToCustomFormat(dtMatch, dc.NumberFormat);
				filterString.AppendFormat("CONVERT([{0}], System.String) LIKE '%{1}%'", dc.DataField, tempv);
			}
			else
			{
				filterString.AppendFormat("([{0}] >= #{1}# AND [{0}] < #{2}#)", dc.DataField, dt_first, dt_second);
			}
		}

		/// <summary>
		/// Appends the empty condition.
		/// </summary>
		private void AppendEmptyCondition(StringBuilder filterString, C1DataColumn dc, bool containsNone, bool containsBlank)
		{
			bool bracket = false;
			// For the merging process of a existing filter condition and the
			// condition of "containsBlank, containsNone", need bracketting of
			// existing filter condition
			if (filterString.Length != 0)
			{
				// Existing text is bracketed and joined with OR, so "x" ends as "((x) OR ([Field]
				// IS NULL))" after the outer brackets below.
				filterString.Insert(0, "(");

				filterString.Append(") OR ");
				bracket = true;
			}

			// String columns pick NULL, empty or both; other types can only be NULL.
			if (Type.GetTypeCode(dc.ColumnType) == TypeCode.String)
			{
				if (containsNone && containsBlank)
				{
					filterString.AppendFormat("([{0}] IS NULL OR [{0}] = '')", dc.DataField, filterString);
				}
				else if (containsNone)
				{
					filterString.AppendFormat("([{0}] IS NULL)", dc.DataField, filterString);
				}
				else if (containsBlank)
				{
					filterString.AppendFormat("([{0}] = '')", dc.DataField, filterString);
				}
			}
			else
			{
				filterString.AppendFormat("([{0}] IS NULL)", dc.DataField, filterString);
			}

			// Bracket any filter since we may be ITO a date range
			if (bracket)
			{
				filterString.Insert(0, "(");
				filterString.Append(")");
			}
		}

		private string BuildWildcardSql(C1DataColumn dc, string val)
		{
			string v = val;
			string prefix = "";
			string suffix = "";

			if (v.Length > 0)
			{
				// Use operator to determine pre/post fix
				prefix = dc.FilterOperator.StartsWith("%") ? "%" : "";
				// The operator's % positions set the wildcards; otherwise a leading or trailing %
				// in the value itself does, e.g. "%ab%" gives "LIKE '%ab%'".
				suffix = dc.FilterOperator.EndsWith("%") ? "%" : "";

				// Allow a specifier to generate the wildcards
				if ((v.StartsWith("%")) && (prefix == ""))
				{
					prefix = "%";
					v = v.Substring(1);
				}
				// A trailing % is taken only when more than one character is left, so a lone "%"
				// gives "LIKE '%'".
				if ((v.Length > 1) && (v.EndsWith("%")) && (suffix == ""))
				{
					suffix = "%";
					v = v.Substring(0, v.Length - 1);
				}
			}

			// Escaping runs after the wildcard % signs are removed, so only the inner text is
			// escaped.
			return String.Format(" LIKE '{0}{1}{2}'", prefix, EscapeFilterValue(v, dc.FilterEscape, true), suffix);
		}

		private bool MatchContainsTime(string filterValue, DateTime dtMatched)
		{
			// A non-midnight time counts as having a time; otherwise the text is searched for an
			// explicit time.
			if ((dtMatched.Hour != 0 || dtMatched.Minute != 0 || dtMatched.Second != 0 || dtMatched.Millisecond != 0))
			{
				return true;
			}
			// Pieces split on spaces and then on 'T' are tested, so a typed "00:00" after the date
			// still counts as a time.
			string[] filterValues = filterValue.Split(' ');
			foreach (var item in filterValues)
			{
				if (TimeSpan.TryParse(item, CultureInfo.InvariantCulture, out TimeSpan time))
				{
					return true;
				}
			}
			filterValues = filterValue.Split('T');
			foreach (var item in filterValues)
			{
				if (TimeSpan.TryParse(item, CultureInfo.InvariantCulture, out TimeSpan time))
				{
					return true;
				}
			}
			return false;
		}

		public override string ToString()
		{
			return sb.ToString();
		}
	}
	#endregion
}
