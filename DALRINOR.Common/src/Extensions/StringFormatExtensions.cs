namespace DALRINOR.Common.Extensions.PCL
{
	/// <summary>
	/// Composite formatting called on the format text.
	/// </summary>
	public static class StringFormatExtensions
	{
		/// <summary>
		/// The format text with its placeholders filled in (string.Format).
		/// </summary>
		public static string F(this string format, params object[] args)
		{
			return string.Format(format, args);
		}
	}
}
