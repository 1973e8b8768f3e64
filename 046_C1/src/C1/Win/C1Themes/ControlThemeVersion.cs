namespace C1.Win.C1Themes
{
	/// <summary>
	/// Provides version strings for the theme format/control support.
	/// </summary>
	internal class ControlThemeVersion
	{
		/// <summary>
		/// Gets the minimum format and supported control versions.
		/// </summary>
		public static readonly string Min = "1.0 4.5.20133.12";

		/// <summary>
		/// Gets the current format and supported control versions.
		/// </summary>
		public static readonly string Current = "1.1 4.5.20141.20";
	}
}
