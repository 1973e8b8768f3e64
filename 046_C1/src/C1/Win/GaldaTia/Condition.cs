/*
 * Represents one filter test, an operator plus a parameter, used in two ways. Apply checks a
 * single value in memory, and BuildExpression turns the same test into a text filter expression
 * for a named column. Apply compares through Compare, which converts the parameter to the value's
 * own type, while the text operators match on ToString without regard to case. BuildExpression
 * formats the parameter by its runtime type and widens date tests to whole days. It takes the Like
 * patterns from ParameterText rather than Parameter, so the text operators need both set to work
 * in both paths. A None operator or a null parameter makes IsActive false and makes Apply pass
 * every value.
 */
using System;

namespace C1.Win.GaldaTia
{
	/// <summary>
	/// Defines a condition used during filtering operations.
	/// </summary>
	public class Condition
	{
		private ConditionPair _filter;
		private ConditionOperator _op;
		private object _parameter;
		/// <summary>
		/// The text as the user typed it; BuildExpression uses this, not Parameter, for the
		/// Contains, DoesNotContain, BeginsWith and EndsWith patterns.
		/// </summary>
		private string _parameterText;
		/// <summary>
		/// Ordinal and case-insensitive, so "ABC" matches "abc" with no culture rules, both in the
		/// text operators and in string comparisons.
		/// </summary>
		private const StringComparison _OPERATOR_COMPARISON = StringComparison.OrdinalIgnoreCase;
		internal Condition(ConditionPair filter)
			: this(filter, null)
		{
		}
		/// <summary>
		/// When c is given its operator, parameter and text are copied, so a pair can start from an
		/// existing one; with c null the fields keep their type defaults.
		/// </summary>
		internal Condition(ConditionPair filter, Condition c)
		{
			_filter = filter;
			if (c != null)
			{
				this._parameter = c.Parameter;
				_op = c.Operator;
				this._parameterText = c.ParameterText;
			}
		}

		/// <summary>
		/// Checks whether the condition is active.
		/// </summary>
		public bool IsActive
		{
			get
			{
				// The same test Apply uses to let every value through.
				return (_parameter != null && _op != ConditionOperator.None);
			}
		}

		/// <summary>
		/// Gets or sets the condition operator.
		/// </summary>
		public ConditionOperator Operator
		{
			get
			{
				return _op;
			}
			set
			{
				_op = value;
			}
		}

		/// <summary>
		/// Gets or sets the condition parameter.
		/// </summary>
		public object Parameter
		{
			get
			{
				return _parameter;
			}
			set
			{
				_parameter = value;
			}
		}

		/// <summary>
		/// Gets or sets the condition parameter text.
		/// </summary>
		public string ParameterText
		{
			get
			{
				return this._parameterText;
			}
			set
			{
				this._parameterText = value;
			}
		}

		/// <summary>
		/// Clears this condition.
		/// </summary>
		public void Clear()
		{
			Operator = ConditionOperator.None;
			Parameter = null;
			this.ParameterText = "";
		}

		/// <summary>
		/// Checks if the specified value passes this condition.
		/// </summary>
		/// <param name="value">Value to check.</param>
		/// <returns>True if the value passed the condition, False otherwise.</returns>
		public bool Apply(object value)
		{
			// An inactive condition accepts everything; past this point a null value fails every
			// operator, even NotEquals and DoesNotContain.
			if (_parameter == null || _op == ConditionOperator.None)
				return true;
			if (value == null)
				return false;

			switch (_op)
			{
				case ConditionOperator.None:
					return true;
				case ConditionOperator.Equals:
					// Example: value 5 (int) with parameter "3" converts "3" to 3, CompareTo gives
					// a positive result, so GreaterThan passes and Equals fails.
					return Compare(value, _parameter) == 0;
				case ConditionOperator.NotEquals:
					return Compare(value, _parameter) != 0;
				case ConditionOperator.GreaterThan:
					return Compare(value, _parameter) > 0;
				case ConditionOperator.LessThan:
					return Compare(value, _parameter) < 0;
				case ConditionOperator.GreaterThanOrEqualTo:
					return Compare(value, _parameter) >= 0;
				case ConditionOperator.LessThanOrEqualTo:
					return Compare(value, _parameter) <= 0;
				case ConditionOperator.Contains:
					// Example: value "Hello" with parameter "ELL" is found at index 1 under the
					// case-insensitive comparison, so Contains passes and DoesNotContain fails.
					return (value.ToString().IndexOf(_parameter.ToString(), _OPERATOR_COMPARISON) > -1);
				case ConditionOperator.DoesNotContain:
					return (value.ToString().IndexOf(_parameter.ToString(), _OPERATOR_COMPARISON) < 0);
				case ConditionOperator.BeginsWith:
					return (value.ToString().StartsWith(_parameter.ToString(), _OPERATOR_COMPARISON));
				case ConditionOperator.EndsWith:
					return (value.ToString().EndsWith(_parameter.ToString(), _OPERATOR_COMPARISON));
			}
			// Reached only for an operator value the switch does not list; such a value passes.
			return true;
			
		}

		/// <summary>
		/// Returns an expression in DataColumn expression syntax (bracketed column name, #date#
		/// literals, Like with * wildcards, Convert to System.String), or an empty string for None.
		/// format is the column's display format; a time-only format turns date equality into a
		/// text match on the converted column.
		/// </summary>
		internal string BuildExpression(string fieldName, System.Type fieldType, string format)
		{
			if (_op == ConditionOperator.None)
				return "";

			string fieldRef = "[" + fieldName + "]";
		   
			string op = "";
			string notPrefix = "";
			string s;
			string max = string.Empty;
			bool useCustomFormat = DateTimeEditorPicker.IsTimeOnlyFormat(format);

			// A date is written in the invariant short date pattern, which drops the time, and max
			// is the following day, so [s, max) covers every time of that day; a time-only format
			// replaces s with the custom-formatted value for a Like match.
			if (_parameter is DateTime)
			{
				DateTime dt = (DateTime)_parameter;
				DateTime dtMax = dt.AddDays(1);
				max = dtMax.ToString(System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat.ShortDatePattern, System.Globalization.CultureInfo.InvariantCulture);
				s = dt.ToString(System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat.ShortDatePattern, System.Globalization.CultureInfo.InvariantCulture);
				
				if (useCustomFormat)
					s = DateTimeExtensions.ToCustomFormat(dt, format);
			}
			else if (_parameter is TimeSpan) {
				s = FilterBuilder.FormatDuration((TimeSpan)_parameter);
			}
			else
			{
				// Invariant culture keeps literals stable, e.g. 1.5 is written "1.5" whatever the
				// user's culture.
				s = Convert.ToString(_parameter, System.Globalization.CultureInfo.InvariantCulture);
			}

			var oper = _op;
			// An empty-string parameter with an operator sharing any bit with Contains gets a
			// placeholder valid for numeric, date or duration columns.
			if (ValueHelper.IsNumericType(fieldType) && Object.Equals(_parameter, string.Empty) && (oper & ConditionOperator.Contains) != 0)
			{
				// String.Empty not allowed in num column 
				s = "0";
			}
			if (fieldType == typeof(DateTime) && Object.Equals(_parameter, string.Empty) && (oper & ConditionOperator.Contains) != 0)
			{
				// String.Empty not allowed in date column 
				DateTime minDate = DateTime.MinValue;
				s = minDate.ToString();
			}
			if (fieldType == typeof(TimeSpan) && Object.Equals(_parameter, string.Empty) && (oper & ConditionOperator.Contains) != 0) 
			{
				s = FilterBuilder.FormatDuration(TimeSpan.MinValue);
			}

			switch (oper)
			{
				case ConditionOperator.None:
					return "";
				case ConditionOperator.Equals:
					op = " = ";
					if (Type.GetTypeCode(fieldType) == TypeCode.String)
					{
						op = " Like ";
					}
					if (Type.GetTypeCode(fieldType) == TypeCode.DateTime && useCustomFormat)
					{
						return "Convert(" + fieldRef + ", System.String) Like '%" + s + "%'";
					}
					else if (Type.GetTypeCode(fieldType) == TypeCode.DateTime)
					{
						// Example: a parameter on day D gives ([Col] >= #D# AND [Col] < #D+1#), so
						// rows with any time on D match.
						return "(" + fieldRef + " >= #" + s + "# AND " + fieldRef + " < #" + max + "#)";
					}
					break;
				case ConditionOperator.NotEquals:
					op = " = ";
					if (Type.GetTypeCode(fieldType) == TypeCode.String)
					{
						op = " Like ";
					}
					notPrefix = " Not ";
					if (Type.GetTypeCode(fieldType) == TypeCode.DateTime && useCustomFormat)
					{
						return "Not (Convert(" + fieldRef + ", System.String) Like '%" + s + "%')";
					}
					else if (Type.GetTypeCode(fieldType) == TypeCode.DateTime)
					{
						return "Not (" + fieldRef + " >= #" + s + "# AND " + fieldRef + " < #" + max + "#)";
					}
					break;
				case ConditionOperator.GreaterThan:
					op = " > ";
					if (Type.GetTypeCode(fieldType) == TypeCode.DateTime)
					{
						// Greater than a day means from the next midnight on, so later times on
						// the same day are excluded.
						return fieldRef + " >= #" + max + "#";
					}
					break;
				case ConditionOperator.LessThan:
					// LessThan and GreaterThanOrEqualTo need no range: comparing against midnight
					// of the day already means before the day and from the day on.
					op = " < ";
					break;
				case ConditionOperator.GreaterThanOrEqualTo:
					op = " >= ";
					break;
				case ConditionOperator.LessThanOrEqualTo:
					op = " <= ";
					if (Type.GetTypeCode(fieldType) == TypeCode.DateTime)
					{
						// At most the day includes the whole day, so the bound becomes the next
						// midnight.
						return fieldRef + " < #" + max + "#";
					}
					break;
				case ConditionOperator.Contains:
					if (Type.GetTypeCode(fieldType) != TypeCode.String)
					{
						fieldRef = "Convert(" + fieldRef + ", System.String)";
					}
					// Example: ParameterText 50% on a numeric column gives Convert([Col],
					// System.String) LIKE '*50[%]*'.
					return fieldRef + " LIKE '*" + EscapeLikeLiteral(this._parameterText) + "*'"; 
				case ConditionOperator.DoesNotContain:
					if (Type.GetTypeCode(fieldType) != TypeCode.String)
					{
						fieldRef = "Convert(" + fieldRef + ", System.String)";
					}
					return "Not " + fieldRef + " LIKE '*" + EscapeLikeLiteral(this._parameterText) + "*'";
				case ConditionOperator.BeginsWith:
					if (Type.GetTypeCode(fieldType) != TypeCode.String)
					{
						fieldRef = "Convert(" + fieldRef + ", System.String)";
					}
					return fieldRef + " LIKE '" + EscapeLikeLiteral(this._parameterText) + "*'";
				case ConditionOperator.EndsWith:
					if (Type.GetTypeCode(fieldType) != TypeCode.String)
					{
						fieldRef = "Convert(" + fieldRef + ", System.String)";
					}
					return fieldRef + " LIKE '*" + EscapeLikeLiteral(this._parameterText) + "'";
			}
			// Example: Equals O'Neil on a string column yields [Name]  Like 'O''Neil'; the
			// operator carries its own spaces, so two spaces follow the name.
			if (Type.GetTypeCode(fieldType) == TypeCode.String)
			{
				s = "'" + EscapeLiteral(s) + "'";
			}
			else if (Type.GetTypeCode(fieldType) == TypeCode.DateTime)
			{
				s = "#" + s + "#";
			}
			// Durations are compared as text against the value FilterBuilder formatted, with any
			// Not prefix in front.
			if (fieldType == typeof(TimeSpan))
			{
				return notPrefix + " Convert(" + fieldRef + ", System.String) " + op + s;
			}
			return notPrefix + fieldRef + " " + op + s;
		}

		private static string EscapeLiteral(string text)
		{
			// Doubling a quote keeps it inside the quoted literal; null passes through.
			return text == null ? text : text.Replace("'", "''");
		}

		private static string EscapeLikeLiteral(string text)
		{
			// Wildcard and bracket characters are wrapped in brackets so Like matches them
			// literally; quotes are then doubled as for any literal.
			if (text == null)
				return text;
			var sb = new System.Text.StringBuilder(text.Length);
			foreach (char c in text)
			{
				if (c == '*' || c == '%' || c == '[' || c == ']')
					sb.Append('[').Append(c).Append(']');
				else
					sb.Append(c);
			}
			// Example: a*b' becomes a[*]b''.
			return EscapeLiteral(sb.ToString());
		}

		/// <summary>
		/// Returns below zero, zero or above zero as value1 sorts before, equal to or after value2.
		/// Strings compare as text; other values convert value2 to value1's type first.
		/// </summary>
		private static int Compare(object value1, object value2)
		{
			// Null and DBNull become an empty string, so they compare as text and sort before any
			// non-empty parameter.
			if (value1 == null || value1 == DBNull.Value)
				value1 = string.Empty;

			string sv = value1 as string;
			if (sv != null)
				return string.Compare(sv, value2.ToString(), _OPERATOR_COMPARISON);
			try
			{
				value2 = Convert.ChangeType(value2, value1.GetType());
                return (value1 as IComparable).CompareTo(value2);
            }
			catch (Exception) { }
            // When conversion or CompareTo throws, including a value1 that is not IComparable, the
            // pair counts as equal, so Equals passes and NotEquals fails.
            return 0;
		}

	}
}
