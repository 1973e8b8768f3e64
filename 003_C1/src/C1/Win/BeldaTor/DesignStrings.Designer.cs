namespace C1.Win.BeldaTor {
    using System;
    
    
    [System.AttributeUsage(System.AttributeTargets.All)]
    internal class C1DescriptionAttribute : C1.Win.Localization.C1DescriptionAttribute
    {
		public C1DescriptionAttribute(string key, string description) : base(typeof(DesignStrings), key, description) { }
    }

    [System.AttributeUsage(System.AttributeTargets.All)]
    internal class C1CategoryAttribute : C1.Win.Localization.C1CategoryAttribute {
        public C1CategoryAttribute(string categoryName) : base(typeof(DesignStrings), categoryName) { }
    }

    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    internal static class DesignStrings
    {
        private static System.Resources.ResourceManager _rm;
        private static System.Globalization.CultureInfo _ci;

        /// <summary>
        /// Gets or sets the ResourceManager instance used by this class.
        /// </summary>
        public static System.Resources.ResourceManager ResourceManager
        {
            get { return DesignStrings._rm; }
            set { DesignStrings._rm = value; }
        }

        /// <summary>
        /// Gets the CultureInfo instance used by this class.
        /// </summary>
        public static global::System.Globalization.CultureInfo UICulture
        {
            get
            {
                if (DesignStrings._ci == null)
                {
                    DesignStrings._ci = System.Globalization.CultureInfo.CurrentUICulture;
                }
                return _ci;
            }
        }

        public static string AboutFmt
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "About {0}"); }
        }

        public static string MoreViewersExist
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Note: more viewers are available..."); }
        }

        public static string ViewersForDocumentCaption
        {
            get { return C1.Win.Localization.StringsManager.GetString(System.Reflection.MethodBase.GetCurrentMethod(), "Viewers for this document"); }
        }
    }
}
