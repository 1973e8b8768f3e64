using System;
using System.ComponentModel;
using System.Globalization;
using C1.Win.BeldaTor.Serialization;

namespace C1.Win.BeldaTor
{
	/// <summary>
	/// Converts a <see cref="CornerRadius"/> to and from the string that <see cref="CornerRadius.ToString"/> gives.
	/// </summary>
	public class CornerRadiusConverter : ExpandableObjectConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// Every string goes to ParseCornerRadius, without the culture; other source types fall
			// to the base converter.
			string s = value as string;
			if (s != null)
				return C1Serializer.ParseCornerRadius(s);
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// The output is CornerRadius.ToString, which ParseCornerRadius must read back.
			if (destinationType == typeof(string) && value is CornerRadius)
				return value.ToString();
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

}
