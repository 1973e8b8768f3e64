using System;
using System.ComponentModel;
using C1.Win.Localization;

namespace C1.Win.FlexViewer.Localization
{
	/// <summary>
	/// Passes the key and the English text to the base attribute, together with DesignStrings as
	/// the resource type.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	internal class C1DescriptionAttribute : C1.Win.Localization.C1DescriptionAttribute
	{
		public C1DescriptionAttribute(string key, string description) : base(typeof(DesignStrings), key, description) { }
	}

	[AttributeUsage(AttributeTargets.All)]
	internal class C1CategoryAttribute : C1.Win.Localization.C1CategoryAttribute
	{
		public C1CategoryAttribute(string categoryName) : base(typeof(DesignStrings), categoryName) { }
		/// <summary>
		/// Two forms: a category name alone, or a key together with a category name.
		/// </summary>
		public C1CategoryAttribute(string key, string categoryName) : base(typeof(DesignStrings), key, categoryName) { }
	}

    // The class just wraps StringsManager.
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal static class DesignStrings
    {
        private static System.Resources.ResourceManager _rm;

        private static System.Globalization.CultureInfo _ci;

        /// <summary>
        /// Gets/sets the string resources.
        /// </summary>
        public static System.Resources.ResourceManager ResourceManager
        {
            get { return _rm; }
            set { _rm = value; }
        }

        public static System.Globalization.CultureInfo UICulture
        {
            // Caches the UI culture on first read. Later changes to CultureInfo.CurrentUICulture
            // are not seen here.
            get { if (_ci == null) { _ci = System.Globalization.CultureInfo.CurrentUICulture; } return _ci; }
        }

        /// <summary>
        /// Returns string similar to "About C1FlexViewer"
        /// from the string resources.
        /// </summary>
        public static string AboutC1FlexViewer
        {
            // GetCurrentMethod passes this getter (get_AboutC1FlexViewer), so renaming the
            // property changes what StringsManager receives.
            get { return StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "About C1FlexViewer"); }
        }
        /// <summary>
        /// Returns string similar to "Localize..."
        /// from the string resources.
        /// </summary>
        public static string Localize
        {
            get { return StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Localize..."); }
        }
        /// <summary>
        /// Returns string similar to "(none)"
        /// from the string resources.
        /// </summary>
        public static string None
        {
            get { return StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "(none)"); }
        }
        /// <summary>
        /// Returns string similar to "(unknown)"
        /// from the string resources.
        /// </summary>
        public static string Unknown
        {
            get { return StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "(unknown)"); }
        }
    }
}
