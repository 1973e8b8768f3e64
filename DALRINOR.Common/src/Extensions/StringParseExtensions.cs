namespace DALRINOR.Common.Extensions.PCL
{
	/// <summary>
	/// Parsing of texts read back from the database.
	/// </summary>
	public static class StringParseExtensions
	{
		/// <summary>The text as an int, 0 where it is no int.</summary>
		public static int TryParseInt(this string value)
		{
			int result;
			return int.TryParse(value, out result) ? result : 0;
		}
	}
}
