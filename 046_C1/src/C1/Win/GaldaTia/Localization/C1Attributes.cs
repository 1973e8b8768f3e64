using System;

namespace C1.Win.GaldaTia.Localization
{
    /// <summary>
    /// Overrides standard DescriptionAttribute to provide localization support.
    /// </summary>
    /// <remarks>
    /// <see cref="C1.Win.Localization.C1DescriptionAttribute"/> 
    /// is a replacement for <see cref="DescriptionAttribute"/>. It uses localized
    /// strings from external resource files rather than hardcoded strings.
    /// </remarks>
    [AttributeUsage(AttributeTargets.All)]
    internal class C1DescriptionAttribute : C1.Win.Localization.C1DescriptionAttribute
    {
        /// <summary>
        /// Creates a new <see cref="C1DescriptionAttribute"/> instance.
        /// </summary>
        /// <param name="key">Resource key.</param>
        /// <param name="description">Default value (if resource with the specified key doesn't exist).</param>
        public C1DescriptionAttribute(string key, string description) : base(typeof(DesignStrings), key, description) { }
    }

    /// <summary>
    /// Overrides standard CategoryAttribute to provide localization support.
    /// </summary>
    /// <remarks>
    /// <see cref="C1.Win.Localization.C1CategoryAttribute"/> 
    /// is a replacement for <see cref="CategoryAttribute"/>. It uses localized
    /// strings from external resource files rather than hardcoded strings.
    /// </remarks>
    [AttributeUsage(AttributeTargets.All)]
    internal class C1CategoryAttribute : C1.Win.Localization.C1CategoryAttribute
    {
        /// <summary>
        /// Creates a new <see cref="C1CategoryAttribute"/> instance.
        /// </summary>
        /// <param name="categoryName">Specifies name to be used for category if resource lookups fail.</param>
        public C1CategoryAttribute(string categoryName) : base(typeof(DesignStrings), categoryName) { }

        /// <summary>
        /// Creates a new <see cref="C1CategoryAttribute"/> instance.
        /// </summary>
        /// <param name="key">Resource key.</param>
        /// <param name="categoryName">Specifies name to be used for category if resource lookups fail.</param>
        public C1CategoryAttribute(string key, string categoryName) : base(typeof(DesignStrings), key, categoryName) { }
    }
}
