namespace C1.Win.C1Themes.Shared
{
	/// <summary>
	/// A control that re-applies its look when the theme set on it changes (this assembly's own copy).
	/// </summary>
	internal interface IC1ThemeControl
	{
		void ThemeChanged(object theme);
	}
}
