using System;
using System.Globalization;

namespace DALRINOR.Common.Extensions.PCL
{
	/// <summary>
	/// value.IsNumeric&lt;T&gt;(ref result): whether the value is a number of the numeric type T, and that number.
	/// </summary>
	public static class NumericParseExtensions
	{
		/// <summary>
		/// True when the value is a number of T (as IsNumeric&lt;T&gt;() tells); <paramref name="result"/> is then that
		/// number, else it keeps its value.
		/// </summary>
		public static bool IsNumeric<T>(this object value, ref T result)
		{
			if (!value.IsNumeric<T>())
				return false;
			result = value is T ? (T)value : (T)Convert.ChangeType(Convert.ToString(value, CultureInfo.InvariantCulture), typeof(T), CultureInfo.InvariantCulture);
			return true;
		}
	}
}
