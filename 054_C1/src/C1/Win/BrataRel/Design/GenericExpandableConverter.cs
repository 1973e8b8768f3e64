using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.ComponentModel.Design.Serialization;

namespace C1.Win.BrataRel.Design
{
	/// <summary>
	/// Expandable converter that shows the short type name of the value.
	/// </summary>
	internal class GenericExpandableConverter : ExpandableObjectConverter
	{
		// Summary:
		//     Determines if this converter can convert an object in the given source type
		//     to the native type of the converter.
		//
		// Parameters:
		//   context:
		//     An ITypeDescriptorContext that provides a format context.
		//
		//   sourceType:
		//     A Type that represents the type you want to convert from.
		//
		// Returns:
		//     true if this converter can perform the conversion; otherwise, false.
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			// Strings are refused because the displayed text is only a type name and cannot be
			// parsed back into a value.
			if (sourceType == typeof(string))
			{
				return false;
			}
			return base.CanConvertFrom(context, sourceType);
		}

		// Summary:
		//     Converts the given value object to the specified type, using the specified context
		//     and culture information.
		//
		// Parameters:
		//   context:
		//     An System.ComponentModel.ITypeDescriptorContext that provides a format context.
		//
		//   culture:
		//     A System.Globalization.CultureInfo. If null is passed, the current culture
		//     is assumed.
		//
		//   value:
		//     The System.Object to convert.
		//
		//   destinationType:
		//     The System.Type to convert the value parameter to.
		//
		// Returns:
		//     An System.Object that represents the converted value.
		//
		// Exceptions:
		//   System.ArgumentNullException:
		//     The destinationType parameter is null.
		//
		//   System.NotSupportedException:
		//     The conversion cannot be performed.

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
			Type destinationType)
		{
			if (destinationType == null)
			{
				throw new ArgumentNullException("destinationType");
			}
			if (destinationType.Equals(typeof(string)) && value != null)
			{
				// Only the part after the last dot is shown; for example, "A.B.Cell" becomes
				// "Cell". A nested type name like "A.Outer+Inner" gives "Outer+Inner".
				string val = value.GetType().ToString();
				int idx = val.LastIndexOf('.');
				if (idx != -1)
				{
					return val.Substring(idx + 1);
				}
				return val;
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
