namespace C1.Win.C1Themes
{
    /// <summary>
    /// Each value holds two parts separated by a space: a theme version and a C1.Win.dll
    /// major.minor with build number.
    /// </summary>
    internal class ControlThemeVersion
    {
        /// <summary>
        /// Minimal required version of themes. Value is the C1.Win.dll major.minor and build number.
        /// </summary>
        public static readonly string Min = "1.0 4.5.20133.12";
        
        /// <summary>
        /// Current version of themes. Value is the C1.Win.dll major.minor and build number.
        /// </summary>
        public static readonly string Current = "1.1 4.5.20141.20";
    }
}
