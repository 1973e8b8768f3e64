using System;
using System.Globalization;

namespace DALRINOR.Common.PCL
{
	/// <summary>
	/// Converts a bound value to the form a view shows and back.
	/// </summary>
	public interface IValueConverter
	{
		object Convert(object value, Type targetType, object parameter, CultureInfo culture);

		object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
	}
}
