namespace DALRINOR.Common.Extensions.PCL
{
	/// <summary>
	/// Building text from a format string.
	/// </summary>
	public static class StringBuildExtensions
	{
		/// <summary>
		/// The format with its {0}, {1}... items filled in from args, as string.Format does.
		/// </summary>
		public static string BuildWith(this string format, params object[] args)
		{
			return string.Format(format, args);
		}
	}
}
