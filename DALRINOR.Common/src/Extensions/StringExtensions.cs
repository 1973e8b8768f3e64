using System;

namespace DALRINOR.Common.Extensions.PCL
{
	/// <summary>
	/// Comparisons of strings that the programs make in many places.
	/// </summary>
	public static class StringExtensions
	{
		public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);

		/// <summary>Replaces each occurrence of <paramref name="oldValue"/>, case ignored, with <paramref name="newValue"/> taken literally.</summary>
		public static string ReplaceCaseInsensitive(this string value, string oldValue, string newValue) =>
			System.Text.RegularExpressions.Regex.Replace(value, System.Text.RegularExpressions.Regex.Escape(oldValue), (newValue ?? string.Empty).Replace("$", "$$"), System.Text.RegularExpressions.RegexOptions.IgnoreCase);

		/// <summary>
		/// Whether two strings are equal, case ignored (ordinal); two nulls are equal, a null and a string are not.
		/// </summary>
		public static bool EqualsIgnoreCase(this string value, string other)
		{
			return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
		}
	}
}
