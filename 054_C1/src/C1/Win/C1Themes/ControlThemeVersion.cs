namespace C1.Win.C1Themes
{
	internal class ControlThemeVersion
	{
		// Themes minimum required task version
		public static readonly string Min = "1.1.1 4.5.20141.30";
		// Themes required task version
		public static readonly string Current = "1.1 4.5.20141.30";
	}
}
