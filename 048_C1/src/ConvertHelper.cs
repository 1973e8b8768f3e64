using System;
using System.Windows.Forms;
using System.Globalization;
using System.ComponentModel;
using System.Drawing.Design;
using System.Security;
using System.Resources;
using System.Reflection;
using C1.Win.CybeLor.Localization;

/// <summary>
/// Provides methods for conversion of values.
/// </summary>
/// <remarks>
/// The class provides methods for conversion of objects based on their 
/// type, and methods for conversion from string to type and back:
/// <see cref="ConvertFromString(string,Type)"/>, <see cref="ConvertToString(object)"/>.
/// </remarks>
internal class ConvertHelper 
{
	// double quote
	internal const string Quote = "\"";
	// double-double quote
	internal const string DoubleQuote = "\"\"";

	/// <summary>
	/// Converts like Convert.ChangeType but accepts Nullable&lt;T&gt; targets, which
	/// Convert.ChangeType alone rejects; the value is converted to the underlying T instead.
	/// </summary>
	internal static object ChangeTypeNullable(object value, Type conversionType, IFormatProvider provider)
	{
		if (conversionType == null)
		{
			throw new ArgumentNullException("conversionType");
		}

		// if it's nullable, then get underlying type and convert from empty string to null
		if (conversionType.IsGenericType && conversionType.GetGenericTypeDefinition().Equals(typeof(Nullable <>)))
		{
			// For a nullable target, null and the empty string both become null rather than
			// failing in ChangeType.
			if (value == null || (value is string && ((string) value).Length == 0))
			{
				return null;
			}
			NullableConverter nullableConverter = new NullableConverter(conversionType);
			conversionType = nullableConverter.UnderlyingType;
		}

		return Convert.ChangeType(value, conversionType, provider);
	}

	/// <summary>
	/// Checks if the value can be converted to number.
	/// </summary>
	/// <param name="val">String to check.</param>
	/// <returns>True if the string can be converted to number, false otherwise.</returns>
	internal static bool IsNumericString(string val)
	{
		// Null and empty return false before TryParse; a single trailing '%' is removed, so "50%"
		// counts as numeric.
		if (val == null || val.Length == 0) 
			return false;
		double d;
		if (val.EndsWith("%"))
			val = val.Substring(0, val.Length - 1);
		// NumberStyles.Any with the current culture admits currency symbols, thousands separators
		// and parentheses, so "(1,000)" parses as -1000 under en-US.
		return double.TryParse(val, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out d);
	}

	/// <summary>
	/// Checks if the type is a numeric type.
	/// </summary>
	/// <param name="val">Type to check.</param>
	/// <returns>True if the type is numeric, false otherwise.</returns>
	internal static bool IsNumericType(Type val)
	{
		// Nullable<int> is judged by its argument, so it counts as numeric too.
		if (IsNullableType(val))
			val = val.GetGenericArguments()[0];
		return 
			val == typeof(double) ||
			val == typeof(float) ||
			val == typeof(int) ||
			val == typeof(uint) ||
			val == typeof(long) ||
			val == typeof(ulong) ||
			val == typeof(short) ||
			val == typeof(ushort) ||
			val == typeof(sbyte) ||
			val == typeof(byte) ||
			val == typeof(decimal);
	}

	/// <summary>
	/// Checks if the type is a nullable type.
	/// </summary>
	/// <param name="val">Type to check.</param>
	/// <returns>True if the type is nullable, false otherwise.</returns>
	internal static bool IsNullableType(Type val)
	{
		return val != null && val.IsGenericType && (val.GetGenericTypeDefinition() == typeof(Nullable <>));
	}

	/// <summary>
	/// Converts the string to a double.
	/// Strips '%' sign if necessary.
	/// </summary>
	/// <param name="val">String to convert.</param>
	internal static double ParseNumber(string val)
	{
		// A trailing '%' scales the result: "25%" gives 0.25. Null input throws
		// NullReferenceException; unparsable input throws InvalidCastException.
		bool perc = val.EndsWith("%");
		if (perc)
			val = val.Substring(0, val.Length - 1);
		double d;
		if (!double.TryParse(val, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out d))
			throw new InvalidCastException(Strings.NotANumber);
		if (perc)
			d /= 100.0;
		return d;
	}


	/// <summary>
	/// Compares two values and returns zero if they are equal, 
	/// &lt;0 if val1 &lt; val2, and &gt;0 if val1 &gt; val2.
	/// -2 is returned if values cannot be compared.
	/// </summary>
	internal static int CompareValues(object val1, object val2)
	{
		// DBNull is treated like null, so null and DBNull compare equal and sort before any other
		// value.
		if (val1 == DBNull.Value) val1 = null;
		if (val2 == DBNull.Value) val2 = null;

		if (val1 == null && val2 != null) 
			return -1;
		else if (val1 != null && val2 == null)
			return 1;
		else if (val1 == null && val2 == null) 
			return 0;

		// Both values are non-null from here on; equal values give 0 without needing IComparable.
		if (val1.Equals(val2))
			return 0;

		if (val1 == null) val1 = "";
		if (val2 == null) val2 = "";
		try 
		{
			// The result is clamped to -1, 0 or 1 so that -2 stays free for "not comparable". A
			// CompareTo that throws, such as on mismatched types, also gives -2.
			if (val1 is IComparable)
			{
				int n = ((IComparable)val1).CompareTo(val2);
				return (n < 0) ? -1 : ((n > 0) ? 1 : 0);
			}
		} 
		catch {}
		return -2;
	}

	/// <summary>
	/// Tries the source type's converter, then the target type's converter, then a numeric parse of
	/// ToString(). Null is returned when every path fails, and the input comes back unchanged when
	/// the type already matches or the target is null or object.
	/// </summary>
	internal static object ConvertValue(object val, Type t)
	{
		if(val == null || t == null || t == typeof(object) || val.GetType() == t)
			return val;

		TypeConverter tc;
		// Try converting to destination type
		tc = TypeDescriptor.GetConverter(val.GetType());
		if(tc.CanConvertTo(t)) 
		{
			try 
			{
				return tc.ConvertTo(val, t);
			}
			catch { }
		}
		// Try converting from source type
		tc = TypeDescriptor.GetConverter(t);
		if(tc.CanConvertFrom(val.GetType())) 
		{
			try 
			{
				return tc.ConvertFrom(val);
			}
			catch 
			{
			}
		}

		string s = val.ToString();
		// Only numeric text reaches the cast switch; "75%" is parsed as 0.75 first.
		if (!IsNumericString(s)) return null;

		double d = ParseNumber(s);

		try 
		{
			// The casts run in an unchecked context, so out-of-range values wrap or truncate
			// instead of throwing, and fractions are cut toward zero: 3.9 gives 3 for Int32. A
			// target with no case here, such as String, yields null.
			switch (Type.GetTypeCode(t))
			{
				case TypeCode.Boolean:
					// Any non-zero number converts to true.
					return d != 0.0;
				case TypeCode.Byte:
					return (byte)d;
				case TypeCode.Decimal:
					return (decimal)d;
				case TypeCode.Double:
					return (double)d;
				case TypeCode.Int16:
					return (Int16)d;
				case TypeCode.Int32:
					return (Int32)d;
				case TypeCode.Int64:
					return (Int64)d;
				case TypeCode.SByte:
					return (sbyte)d;
				case TypeCode.Single:
					return (Single)d;
				case TypeCode.UInt16:
					return (UInt16)d;
				case TypeCode.UInt32:
					return (UInt32)d;
				case TypeCode.UInt64:
					return (UInt64)d;
			}
		}
		catch { }

		return null;
	}


	internal static double ToDouble(object val)
	{
		// Strings go through ParseNumber, so percent text works here too; non-numeric text gives
		// NaN.
		if(val is string) 
		{
			string s = val.ToString();
			if (!IsNumericString(s))	return double.NaN;
			return ParseNumber(s);
		}
		try 
		{
			// Unboxing needs the exact boxed type, so each case casts to its own type before
			// widening to double. Other types such as Boolean give NaN, and a null val throws
			// before the catch is reached.
			switch (Type.GetTypeCode(val.GetType()))
			{
				case TypeCode.Byte:
					return (byte)val;
				case TypeCode.Decimal:
					return (double)(decimal)val;
				case TypeCode.Double:
					return (double)val;
				case TypeCode.Int16:
					return (Int16)val;
				case TypeCode.Int32:
					return (Int32)val;
				case TypeCode.Int64:
					return (Int64)val;
				case TypeCode.SByte:
					return (sbyte)val;
				case TypeCode.Single:
					return (Single)val;
				case TypeCode.UInt16:
					return (UInt16)val;
				case TypeCode.UInt32:
					return (UInt32)val;
				case TypeCode.UInt64:
					return (UInt64)val;
			}
		}
		catch { }
		return double.NaN;
	}

	internal static object ConvertFromString(string val, Type t)
	{
		try 
		{
			if (t == typeof(System.Type)) 
			{
				// Type.GetType returns null for a name it cannot resolve.
				return Type.GetType(val);
			}
			else
			{
				// The invariant culture keeps saved text independent of the user's locale. Any
				// conversion failure yields null.
				return TypeDescriptor.GetConverter(t).ConvertFromInvariantString(val);
			}
		}
		catch { }
		return null;
	}

	internal static string ConvertToString(object val)
	{
		// val must be non-null; the GetType call sits outside the try.
		TypeConverter tc = TypeDescriptor.GetConverter(val.GetType());
		try 
		{
			return tc.ConvertToInvariantString(val);
		}
		catch { }
		return null;
	}

	/// <summary>
	/// Converts the specified string to a quoted value,
	/// doubling the quotes inside it.
	/// </summary>
	/// <param name="str">String to convert.</param>
	/// <returns>Converted value.</returns>
	internal static string QuoteCsvField(string str)
	{
		// replace tabs with spaces
		str = str.Replace('\t', ' ');
		// Strips one pair of enclosing quotes first so an already-quoted field is not wrapped
		// twice; tabs become spaces before quoting.
		if (str.Length > 1 && str.StartsWith(Quote) && str.EndsWith(Quote))
			str = str.Substring(1, str.Length - 2);
		// Inner quotes are doubled, so a"b becomes "a""b".
		str = Quote + str.Replace(Quote, DoubleQuote) + Quote;
		return str;
	}

	/// <summary>
	/// Searches the specified text for the given tag name and returns its value (if found).
	/// </summary>
	/// <param name="text">Text to search in.</param>
	/// <param name="tag">Tag name to search for.</param>
	/// <returns>Tag value extracted from the text.</returns>
	internal static string GetKeyValue(string text, string tag)
	{
		// Text has the form tag:value; with values optionally quoted. Matches inside quotes are
		// skipped, so a tag name inside a quoted value is not found.
		int start = IndexOf(text, tag + ":");
		if (start < 0) return null;
		// start now points at the ':', which is why the value is taken from start+1.
		start += tag.Length;

		int end = IndexOf(text, ";", start);
		if (end < 0) return null;
		// Example: for text "A:\"x;y\";B:1;" and tag "A", the ';' inside the quotes is skipped and
		// the value is "x;y".
		text = text.Substring(start+1, end-start-1);
		if (text.Length > 1 && text.StartsWith(Quote) && text.EndsWith(Quote))
		{
			text = text.Substring(1, text.Length - 2);
			text = text.Replace(DoubleQuote, Quote);
		}
		return text;
	}

	private static int IndexOf(string s, string what)
	{
		return IndexOf(s, what, 0);
	}

	private static int IndexOf(string s, string what, int startIdx)
	{
		// A match counts only if the quotes before it are balanced, which means it lies outside
		// any quoted region. Each candidate rescans from the start, so the cost is quadratic in
		// the worst case.
		int idx = s.IndexOf(what, startIdx);

		while (idx > -1)
		{
			bool inDQ = false;
			for (int i = 0; i < idx; ++i)
			{
				if (s[i] == Quote[0])
					inDQ = !inDQ;
			}
			if (!inDQ) break;
			idx = s.IndexOf(what, idx + 1);
		}
		return idx;
	}

}
