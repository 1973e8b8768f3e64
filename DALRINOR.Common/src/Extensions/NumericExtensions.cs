using System;
using System.Globalization;

namespace DALRINOR.Common.Extensions.PCL
{
	/// <summary>
	/// value.IsNumeric&lt;T&gt;(): whether the value is a number of the numeric type T, as the export code asks it
	/// before it writes a value or "0".
	/// </summary>
	public static class NumericExtensions
	{
		/// <summary>
		/// True when the value is a T, or its invariant text converts to T; false for null, DBNull and text that
		/// is no T.
		/// </summary>
		public static bool IsNumeric<T>(this object value)
		{
			if (value == null || value is DBNull)
				return false;
			if (value is T)
				return true;
			try
			{
				Convert.ChangeType(Convert.ToString(value, CultureInfo.InvariantCulture), typeof(T), CultureInfo.InvariantCulture);
				return true;
			}
			catch (FormatException)
			{
				return false;
			}
			catch (OverflowException)
			{
				return false;
			}
			catch (InvalidCastException)
			{
				return false;
			}
		}
	}
}
