/*
 * Converts, parses, compares and quotes loosely typed cell values. Conversions try the types' own
 * converters first and then fall back to reading the text as a number, where a trailing % divides
 * by 100. Most failures give null, NaN or -2 instead of throwing; ConvertValue and ParseNumber are
 * the exceptions and do throw. QuoteString and ExtractField handle text of the form name:value; in
 * which a quoted value may contain semicolons and doubled quotes.
 */
using System;
using C1.Win.GaldaTia.Localization;

/// <summary>
/// Helper methods for converting, comparing and quoting values.
/// </summary>
internal class ValueHelper
{
	internal const string Quote = "\"";
	internal const string EscapedQuote = "\"\"";

	internal static object ConvertValue(object value, Type conversionType, IFormatProvider culture)
	{
		if (conversionType == null)
		{
			throw new ArgumentNullException("conversionType");
		}

		// respect Nullable type
		if ((conversionType.IsGenericType) && (conversionType.GetGenericTypeDefinition().Equals(typeof(Nullable<>))))
		{
			// For a nullable target, null and the empty string mean no value; anything else
			// converts to the underlying type, so "5" to int? gives a boxed 5.
			if (value == null || 
				(value is string && string.IsNullOrEmpty(value as string)))
			{
				return null;
			}
            
			System.ComponentModel.NullableConverter nullableConverter = 
				new System.ComponentModel.NullableConverter(conversionType);

			conversionType = nullableConverter.UnderlyingType;
		}
            
		// A string with no "." is read as a DateTime and only its time of day is kept, so "10:30"
		// gives 10:30:00; a string containing "." is parsed as a TimeSpan.
		if ((conversionType == typeof(TimeSpan)) && (value is string) && (!((string)value).Contains(".")))
		{
			// convert value to DateTime to obtain the correct TimeSpan
			return ((DateTime)Convert.ChangeType(value, typeof(DateTime), culture)).TimeOfDay;
		}
		if ((conversionType == typeof(TimeSpan)) && (value is string))
		{
			// Strings containing a "." go to TimeSpan.Parse, so "1.02:03:04" is one day, 2 hours,
			// 3 minutes and 4 seconds; unlike the DateTime path, this path does not pass the
			// culture argument.
			return TimeSpan.Parse((string)value);
		}
			
		// All other cases use Convert.ChangeType, which throws on values it cannot convert;
		// nothing here catches that.
		return Convert.ChangeType(value, conversionType, culture);
	}
		
	/// <summary>
	/// Test if a string can be converted to a number 
	/// </summary>
	/// <param name="str">
	/// </param>
	/// <returns>true/false
	/// </returns>
	internal static bool IsNumeric(string str)
	{
		if (str == null || str.Length == 0)
			return false;
		// A trailing % is removed before the test, so "12.5%" counts as numeric; NumberStyles.Any
		// also accepts the current culture's currency symbols, group separators and exponents.
		if (str.EndsWith("%"))
			str = str.Substring(0, str.Length -1);
		double value;
		return double.TryParse(
			str,
			System.Globalization.NumberStyles.Any,
			System.Globalization.CultureInfo.CurrentCulture,
			out value);
	}

	/// <summary>
	/// Test if a type is numeric
	/// </summary>
	/// <param name="valueType">value type that is checked whether it is numeric or not
	/// </param>
	/// <returns>true/false
	/// </returns>
	internal static bool IsNumericType(Type valueType) 
	{
		// int? is reduced to int before the check; bool, char and all other types count as
		// non-numeric.
		if (IsNullableType(valueType)) 
			valueType = valueType.GetGenericArguments()[0];
		return (valueType == typeof(double)  || 
			valueType == typeof(System.Single)  || 
			valueType == typeof(int)     || 
			valueType == typeof(uint)    ||
			valueType == typeof(long)    || 
			valueType == typeof(ulong)   || 
			valueType == typeof(short)   || 
			valueType == typeof(ushort)  || 
			valueType == typeof(sbyte)   || 
			valueType == typeof(byte)    || 
			valueType == typeof(decimal));
	}

	internal static bool IsNullableType(Type type) 
	{
		return type != null && type.IsGenericType && 
			type.GetGenericTypeDefinition() == typeof(Nullable<>); 
	}
		
	internal static double ParseNumber(string str)
	{
		bool isPercent = str.EndsWith("%");
		if (isPercent)
			str = str.Substring(0, str.Length -1);
		double value;
		bool b = double.TryParse(
			str, 
			System.Globalization.NumberStyles.Any,
			System.Globalization.CultureInfo.CurrentCulture,
			out value);
		if (!b)
		{
			throw new InvalidCastException(Strings.NotANumber);
		}
		// Percent values are scaled, so "50%" returns 0.5; text that is not a number throws
		// InvalidCastException.
		if (isPercent)
			value /= 100;
		return value;
	}

	internal static int CompareValues(object v1, object v2)
	{
		// DBNull counts as null, so it ties with null and sorts before every non-null value.
		if (v1 == DBNull.Value)
			v1 = null;
		if (v2 == DBNull.Value)
			v2 = null;
		if (v1== null && v2 != null)
			return -1;
		if (v1 != null && v2 == null)
			return 1;
		if (v1 == null && v2 == null)
			return 0;
		if (v1.Equals(v2))
			return 0;

		try
		{
			if (v1 is IComparable)
			{
				// The result is reduced to -1, 0 or 1. The final -2 means the values could not be
				// ordered, either because v1 is not IComparable or because CompareTo threw, as
				// when an int is compared with a string.
				int rslt = ((IComparable) v1).CompareTo(v2);
				return (rslt<0)?-1:(rslt>0)?1:0;
			}
		}
		catch {}
		return -2;
	}

	internal static object ConvertToType(object v, Type outputType)
	{
		// Null input, no target, an object target or an exact type match need no work, and v comes
		// back unchanged.
		if (v == null || outputType == null || outputType == typeof(System.Object)
			|| v.GetType() == outputType)
			return v;
			
		// The source type's converter is tried first and the target type's converter second; an
		// exception from either moves on to the next step.
		System.ComponentModel.TypeConverter conv1 = System.ComponentModel.TypeDescriptor.GetConverter(v.GetType());
		if (conv1.CanConvertTo(outputType))
		{
			try
			{
				return conv1.ConvertTo(v, outputType);
			}
			catch {}
		}
			
		conv1 = System.ComponentModel.TypeDescriptor.GetConverter(outputType);
		if (conv1.CanConvertFrom(v.GetType()))
		{
			try
			{
				return conv1.ConvertFrom(v);
			}
			catch {}
		}
			
		// Numeric fallback: "3.7" to int fails in Int32Converter, then parses to 3.7 and casts to
		// 3, truncating toward zero.
		string s = v.ToString();
		if (!IsNumeric(s)) 
			return null;
			
		double d = ParseNumber(s);
			
		try			
		{
			switch (Type.GetTypeCode(outputType)) 
			{
				// A Boolean is true for any nonzero number; type codes not listed, such as
				// DateTime or String, reach the final null.
				case TypeCode.Boolean: return (d != 0)    ? true : false;
				case TypeCode.Byte:    return (byte)d;
				case TypeCode.Decimal: return (decimal)d;
				case TypeCode.Double:  return (double)d;
				case TypeCode.Int16:   return (short)d;
				case TypeCode.Int32:   return (int)d;
				case TypeCode.Int64:   return (long)d;
				case TypeCode.SByte:   return (sbyte)d;
				case TypeCode.Single:  return (Single)d;
				case TypeCode.UInt16:  return (UInt16)d;
				case TypeCode.UInt32:  return (UInt32)d;
				case TypeCode.UInt64:  return (UInt64)d;
			}
		}
		catch {}
			
		return null;
	}

	internal static double ToDouble(object v)
	{
		// Strings use the same percent-aware parsing as ParseNumber, but give NaN instead of
		// throwing.
		if (v is string)
		{
			string s = v.ToString();
			if (!IsNumeric(s)) 
				return double.NaN;
			return ParseNumber(s);
		}

		// determine what kind of object has been passed in
		try 
		{
			// Each case unboxes to the exact boxed type before widening. Null, bool and other
			// types give NaN; for null, GetType throws inside the try and the catch leads to NaN.
			switch (Type.GetTypeCode(v.GetType())) 
			{
				case TypeCode.Byte:    return (byte)v;
				case TypeCode.Decimal: return (double)(decimal)v;
				case TypeCode.Double:  return (double)v;
				case TypeCode.Int16:   return (short)v;
				case TypeCode.Int32:   return (int)v;
				case TypeCode.Int64:   return (long)v;
				case TypeCode.SByte:   return (sbyte)v;
				case TypeCode.Single:  return (float)v;
				case TypeCode.UInt16:  return (ushort)v;
				case TypeCode.UInt32:  return (uint)v;
				case TypeCode.UInt64:  return (ulong)v;
			}
		}
		catch {}
		return double.NaN;
	}

	internal static object ConvertFromString(string v, Type outputType)
	{
		try
		{				
			// Type names are resolved with Type.GetType, other types use their invariant-culture
			// converter, and any failure gives null.
			if (outputType == typeof(System.Type))
				return Type.GetType(v);
			else
				return System.ComponentModel.TypeDescriptor.GetConverter(outputType).ConvertFromInvariantString(v);
		}
		catch {}
		return null;
	}
		
	internal static string ToInvariantString(object v)
	{
		// v must not be null, since GetType is called outside the try; only a converter failure
		// returns null.
		System.ComponentModel.TypeConverter conv = System.ComponentModel.TypeDescriptor.GetConverter(v.GetType());
		try
		{
			return conv.ConvertToInvariantString(v);
		}
		catch {}
		return null;
	}

	internal static string QuoteString(string v)
	{
		v = v.Replace('\t', ' '); // this is delimiter
		// One pair of surrounding quotes is removed so an already quoted value is not wrapped
		// twice, then inner quotes are doubled: a"b becomes "a""b".
		if (v.Length > 1 && v.StartsWith(Quote) && v.EndsWith(Quote))
		{
			v = v.Substring(1, v.Length-2);
		}
		return Quote + v.Replace(Quote, EscapedQuote) + Quote;
	}

	internal static string ExtractField(string s, string attributeName)
	{
		// Finds the name followed by a colon outside quotes, then the next semicolon outside
		// quotes; if either is missing the result is null. For Width:10;Name:"a;b"; the name Name
		// gives a;b, because the semicolon inside the quotes is skipped.
		int firstpos = IndexOfSep(s, attributeName + ":");
		if (firstpos <0)
			return null;
		// firstpos now points at the colon, so the value starts at firstpos+1 and ends just before
		// the semicolon.
		firstpos += attributeName.Length;
		int nextpos = IndexOfSep(s, ";", firstpos);
		if (nextpos <0)
			return null;
		s = s.Substring(firstpos+1, nextpos - firstpos - 1);
		// A fully quoted value loses its outer quotes and has its doubled quotes collapsed, which
		// reverses QuoteString.
		if (s.Length > 1 && s.StartsWith(Quote) && s.EndsWith(Quote))
		{
			s = s.Substring(1, s.Length-2);
			s = s.Replace(EscapedQuote, Quote);
		}
		return s;
	}

	private static int IndexOfSep(string v, string sep)
	{
		return IndexOfSep(v, sep, 0);
	}
		
	private static int IndexOfSep(string v, string sep, int startpos)
	{
		int index = v.IndexOf(sep, startpos);
		while (index > -1)
		{
			bool isquote = false;
			// Quote characters are counted from the start of the string, not from startpos; an odd
			// count before the match means the match sits inside a quoted value, so the search
			// continues after it.
			for (int i=0; i<index; ++i)
			{
				if (v[i] == Quote[0])
					isquote = !isquote;
			}
			if (!isquote)
				break;
			index = v.IndexOf(sep, index + 1);
		}
		return index;
	}
}
