using System;
using System.ComponentModel;

namespace C1.Win.Ribbon.Localization
{
    /// <summary>
    /// A description the designers show for a property, localized through <see cref="DesignStrings"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.All), EditorBrowsable(EditorBrowsableState.Never)]
    internal class C1DescriptionAttribute : C1.Win.Localization.C1DescriptionAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="C1DescriptionAttribute"/> class.
        /// </summary>
        /// <param name="key">The key of the localized description.</param>
        /// <param name="description">The description.</param>
        public C1DescriptionAttribute(string key, string description)
            : base(typeof(DesignStrings), key, description)
        {
        }
    }
}
