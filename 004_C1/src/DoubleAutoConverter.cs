/*
 * Lets a designer show NaN as the text "(Auto)" and turn that text back into NaN, so an unset
 * double property can be picked from a list or cleared by typing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

internal class DoubleAutoConverter : DoubleConverter
{
    private const string AutoValueConst = "(Auto)";

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
	{
		// Null, "(Auto)", empty text and any string the base converter rejects all become NaN;
		// other value types go to the base converter unchanged.
		if (value == null) return Double.NaN;

		if (value is string)
		{
			string str = value as string;
            if (str == AutoValueConst)
				return Double.NaN;
			try
			{
				return String.IsNullOrEmpty(str) ? Double.NaN : base.ConvertFrom(context, culture, value);
			}
			catch
			{
				return Double.NaN;
			}
		}
		return base.ConvertFrom(context, culture, value);
	}

	public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
        if (value is double && destinationType == typeof(String) &&
            Double.IsNaN((double)value))
        {
            return AutoValueConst;
        }

        return base.ConvertTo(context, culture, value, destinationType);
    }
    
    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
	{
		return true;
	}
	public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
	{
		// The only standard value is NaN, which ConvertTo shows as "(Auto)"; the list is not
		// exclusive, so other numbers can still be typed.
		return new TypeConverter.StandardValuesCollection((System.Collections.ICollection)new double[] { Double.NaN });
	}
}
