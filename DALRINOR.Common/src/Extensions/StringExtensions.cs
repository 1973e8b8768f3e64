using System;

namespace DALRINOR.Common.Extensions.PCL
{
	/// <summary>
	/// Comparisons of strings that the programs make in many places.
	/// </summary>
	public static class StringExtensions
	{
		public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);

		/// <summary>
		/// Whether two strings are equal, case ignored (ordinal); two nulls are equal, a null and a string are not.
		/// </summary>
		public static bool EqualsIgnoreCase(this string value, string other)
		{
			return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
		}
	}
}
