using System.Globalization;
using System.Reflection;
using System.ComponentModel;

namespace C1.Util.Design.Floaties
{
	/// <summary>
	/// String lookup class for floaties (popup blubbles).
	/// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
	public static class FloatiesStrings
	{
		/// <summary>
		/// Gets a localized string similar to Open the main menu.
		/// </summary>
    public static string OpenMainMenu
    {
      // GetCurrentMethod names this getter as the lookup key; the literal is used if no localized
      // text is found.
      get { return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Open the main menu"); }
    }

		/// <summary>
		/// Gets a localized string similar to Close the main menu.
		/// </summary>
    public static string CloseMainMenu
    {
      get { return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Close the main menu"); }
    }

    /// <summary>
    /// Gets the UI culture to be used for floatie strings.
    /// </summary>
    public static CultureInfo UICulture
    {
			get { return CultureInfo.CurrentUICulture; }
    }
  }
}
