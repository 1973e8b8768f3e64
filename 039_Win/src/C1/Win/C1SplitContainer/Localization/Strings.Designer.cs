namespace C1.Win.C1SplitContainer.Localization
{
    using System.Globalization;
    using System.Reflection;
    using System.Resources;

    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public static class Strings
    {
        private static ResourceManager s_ResourceManager;

        /// <summary>
        /// Gets or sets the ResourceManager.
        /// </summary>
        public static ResourceManager ResourceManager
        {
            get
            {
                return s_ResourceManager;
            }
            set
            {
                s_ResourceManager = value;
            }
        }

        /// <summary>
        /// Gets the UICulture.
        /// </summary>
        public static CultureInfo UICulture
        {
            get
            {
                return CultureInfo.CurrentUICulture;
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Close.
        /// </summary>
        public static string CloseButtonToolTip
        {
            get
            {
                return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Close");
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Expand {0}.
        /// </summary>
        public static string Expand
        {
            get
            {
                return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Expand {0}");
            }
        }

        /// <summary>
        /// Looks up a localized string similar to Minimize {0}.
        /// </summary>
        public static string Minimize
        {
            get
            {
                return global::C1.Win.Localization.StringsManager.GetString(MethodBase.GetCurrentMethod(), "Minimize {0}");
            }
        }
    }
}
