/*
 * Maps a Length value through the conversion method that matches the unit it already carries: both
 * Convert and ConvertBack cast the input to Length.Length and switch on its Unit, so a Feet length
 * goes through ToFeet. The targetType, parameter and culture arguments are never read.
 */
using System;

using VELVATEC.Roadsoft.Shared.Length;

using DALRINOR.Common.PCL;
using DALRINOR.Common.Extensions.PCL;

namespace VELVATEC.Roadsoft.Shared.PCL
{
    public class GlobalLengthUnits : EnumDescriptionTypeConverter<GlobalLengthUnit>, IValueConverter
    {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // A value that is not a Length throws InvalidCastException, and null throws
            // NullReferenceException.
            Length.Length lv = (Length.Length)value;
            switch (lv.Unit) {
                case GlobalLengthUnit.Undefined: {
                    // An Undefined unit returns lv with no conversion.
                    return lv;
                }
                case GlobalLengthUnit.Inches: {
                    // Inches maps to ToInches, and each case below likewise pairs a unit with the
                    // method of the same name.
                    return lv.ToInches();
                }
                case GlobalLengthUnit.Feet: {
                    return lv.ToFeet();
                }
                case GlobalLengthUnit.Yards: {
                    return lv.ToYards();
                }
                case GlobalLengthUnit.Miles: {
                    return lv.ToMiles();
                }
                case GlobalLengthUnit.Millimeters: {
                    return lv.ToMillimeters();
                }
                case GlobalLengthUnit.Centimeters: {
                    return lv.ToCentimeters();
                }
                case GlobalLengthUnit.Meters: {
                    return lv.ToMeters();
                }
                case GlobalLengthUnit.Kilometers: {
                    return lv.ToKilometers();
                }
                default: {
                    // Any unit value not listed, such as an integer outside the enum cast to
                    // GlobalLengthUnit, throws NotImplementedException.
                    throw new NotImplementedException();
                }
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Uses the same cast and the same unit-to-method mapping as Convert, so a Meters
            // length again goes through ToMeters; the direction of the call makes no difference.
            Length.Length lv = (Length.Length)value;
            switch (lv.Unit) {
                case GlobalLengthUnit.Undefined: {
                    return lv;
                }
                case GlobalLengthUnit.Inches: {
                    return lv.ToInches();
                }
                case GlobalLengthUnit.Feet: {
                    return lv.ToFeet();
                }
                case GlobalLengthUnit.Yards: {
                    return lv.ToYards();
                }
                case GlobalLengthUnit.Miles: {
                    return lv.ToMiles();
                }
                case GlobalLengthUnit.Millimeters: {
                    return lv.ToMillimeters();
                }
                case GlobalLengthUnit.Centimeters: {
                    return lv.ToCentimeters();
                }
                case GlobalLengthUnit.Meters: {
                    return lv.ToMeters();
                }
                case GlobalLengthUnit.Kilometers: {
                    return lv.ToKilometers();
                }
                default: {
                    // Unlisted units throw here as well.
                    throw new NotImplementedException();
                }
            }
        }
	}
}
