/*
 * Localized description and category attributes for this namespace, each passing the
 * `DesignStrings` resource type to the shared base attributes so lookups by key use this
 * component's strings.
 */
using System;

namespace C1.Win.C1SplitContainer.Localization
{
    using Localization = C1.Win.C1SplitContainer.Localization.DesignStrings;

    [AttributeUsage(AttributeTargets.All)]
    internal class C1DescriptionAttribute : C1.Win.Localization.C1DescriptionAttribute
    {
        /// <summary>
        /// The key selects the localized text; the description is passed along with it to the base
        /// class.
        /// </summary>
        public C1DescriptionAttribute(string key, string description)
            : base(typeof(Localization), key, description)
        { }
    }

    [AttributeUsage(AttributeTargets.All)]
    internal class C1CategoryAttribute : C1.Win.Localization.C1CategoryAttribute
    {
        public C1CategoryAttribute(string categoryName)
            : base(typeof(Localization), categoryName)
        { }

        public C1CategoryAttribute(string key, string categoryName)
            : base(typeof(Localization), key, categoryName)
        { }
    }
}
