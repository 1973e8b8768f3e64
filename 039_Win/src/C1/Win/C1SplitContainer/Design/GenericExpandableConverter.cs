using System;
using System.ComponentModel;
using System.Globalization;

namespace C1.Win.C1SplitContainer.Design
{
    /// <summary>
    /// Generic expandable converter.
    /// </summary>
    /// <remarks>Creates expandable objects that behave better in the property grid.
    /// Does not convert to/from string because the conversion misbehaves the PG. If we need string
    /// conversion, we can create a subclass that only handles string conversion.</remarks>
    internal class GenericExpandableConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Returns whether this converter can convert an object of the given source type to the type of this converter,
        /// using the specified context.
        /// </summary>
        /// <param name="context">An instance of ITypeDescriptorContext that provides a format context. </param>
        /// <param name="sourceType">A Type that represents the type you want to convert from.</param>
        /// <returns>true if this converter can perform the conversion; otherwise, false.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Just return false for string.
            return (sourceType != typeof(string)) && base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Converts the given value object to the specified destination type using the specified context and arguments.
        /// </summary>
        /// <param name="context">An instance of ITypeDescriptorContext that provides a format context. </param>
        /// <param name="culture">A CultureInfo object. If a null reference (Nothing in Visual Basic) is passed, the current culture is assumed. </param>
        /// <param name="value">The Object to convert.</param>
        /// <param name="destinationType">The Type to convert the value parameter to.</param>
        /// <returns>An Object that represents the converted value.</returns>
        public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destinationType)
        {
            // The null check comes first because the string comparison below would otherwise
            // dereference a null destinationType.
            if (destinationType == null)
            {
                throw new ArgumentNullException("destinationType");
            }

            // A null value is passed to the base converter instead of being shown as a type name.
            if (destinationType.Equals(typeof(string)) && (value != null))
            {
                // Format display string as the short type name, shown in the PG value column.
                string valueStr = value.GetType().ToString();
                // Strips the namespace so the value column shows only the short type name, e.g.
                // "A.B.Settings" gives "Settings"; a nested type keeps its "Outer+Inner" form
                // because '+' is not split on.
                int dot = valueStr.LastIndexOf('.');
                if (dot != -1)
                {
                    return valueStr.Substring(dot + 1);
                }
                return valueStr;
            }
            // for other than string
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
