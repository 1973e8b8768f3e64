/*
 * Converts lengths between inches, feet, yards, miles, millimeters, centimeters, meters and
 * kilometers using decimal arithmetic. The nested Convert class holds private factors, and its
 * per-unit nested classes use them, so a call reads SharedUtilsPCL.Convert.Feet.ToMiles(x). Some
 * methods round with Math.Round: three places for most, one for miles to meters, and whole feet
 * for the int-returning ToFeet. The rest return unrounded decimals. GetScalingMultiplier instead
 * returns one factor for a pair of GlobalLengthUnit values by dispatching to a private table per
 * source unit. No state is kept, so calls need no order.
 */
using System;

namespace VELVATEC.Roadsoft.Shared.Length {
    /// <summary>
    /// Holds no members of its own. The per-unit classes can read Convert's private constants
    /// because nested types may use their enclosing type's private members.
    /// </summary>
    public static class SharedUtilsPCL {
        #region Public Static Class Convert
        public static class Convert {
            /// <summary>
            /// Declared int, so an int divided by it truncates unless cast first; with a decimal
            /// operand it is promoted, so 1.5m * 5280 gives 7920.
            /// </summary>
            private  const int FEET_PER_MILES = 5280;
            /// <summary>
            /// Feet in one meter. Every conversion between feet, inches or yards and a metric unit
            /// goes through it, so one foot is 1 / 3.2808399 = 0.30479999953... m rather than
            /// exactly 0.3048. The hard-coded multipliers below carry the same digits.
            /// </summary>
            private const decimal FEET_PER_METER = 3.2808399m;
            /// <summary>
            /// Miles in one kilometer; the Miles class divides by it and the Kilometers class
            /// multiplies by it, so 1 mile is 1 / 0.621371192 = 1.6093440006... km.
            /// </summary>
            private const decimal MILES_PER_KILOMETER = 0.621371192m;
            /// <summary>
            /// Equals 1000 / MILES_PER_KILOMETER, so Meters.ToMiles agrees with the Miles and
            /// Kilometers classes.
            /// </summary>
            private const decimal METERS_PER_MILE = 1609.3440006146921597227828998m;
            private const decimal INCHES_PER_FOOT = 12m;
            private const decimal FEET_PER_YARD = 3m;
            /// <summary>
            /// Besides millimeters per meter, this 1000 also serves as meters per kilometer in the
            /// Miles, Kilometers, Inches, Yards, Millimeter and Centimeters classes; applied twice
            /// it gives 1,000,000 mm per km.
            /// </summary>
            private const decimal MILLIMETERS_PER_METER = 1000m;
            private const decimal CENTIMETERS_PER_METER = 100m;
            private const decimal METERS_PER_KILOMETER = 1000m;
            private const decimal YARDS_PER_METER = 1.0936133m;
            private const decimal METERS_PER_YARDS = 0.9143999986101120021126297568m;
            private const decimal METERS_PER_MILLIMETER = 0.001m;
            private const decimal INCHES_PER_MILE = 63360m;
            private const decimal CENTIMETERS_PER_YARD = 91.43999986101120021126297568m;
            private const decimal CENTIMETERS_PER_INCH = 2.5399999961392000058684159911m;
            private const decimal CENTIMETERS_PER_FEET = 30.479999953670400070420991893m;
            private const decimal CENTIMETERS_PER_MILE = 160934.40006146921597227828998m;
            private const decimal METERS_PER_INCH = 3.6575999944404480084505190272m;
            private const decimal METERS_PER_FEET = 0.3047999995367040007042099189m;
            #region Public Static Functions
            #region Public Static Class Feet
            /// <summary>
            /// The int overloads round to three places and the decimal overloads do not, and
            /// overload resolution picks by argument type. So Feet.ToMiles(1) returns 0 (1/5280 =
            /// 0.000189... rounded to 0.000), while Feet.ToMiles(1m) returns 0.000189393939....
            /// </summary>
            public static class Feet {
                /// <summary>
                /// The cast is needed because int / int would truncate, turning 2640 feet into 0
                /// miles instead of 0.5.
                /// </summary>
                public static decimal ToMiles( int feet ) { return Math.Round( ( decimal )feet / FEET_PER_MILES, 3 ); }
                /// <summary>
                /// The decimal divisor promotes the int, so 1000 feet gives 304.79999953...,
                /// rounded to 304.800.
                /// </summary>
                public static decimal ToMeters( int feet ) { return Math.Round( feet / FEET_PER_METER, 3 ); }
				/// <summary>
				/// Divides by feet per kilometer (3280.8399), so 5000 feet becomes 1.52399999...
				/// and rounds to 1.524.
				/// </summary>
				public static decimal ToKilometers( int feet ) { return Math.Round( feet / ( FEET_PER_METER * 1000 ), 3 ); }

				public static decimal ToInches( decimal feet ) { return feet * INCHES_PER_FOOT; }
                public static decimal ToYards( decimal feet ) { return feet / FEET_PER_YARD; }
                /// <summary>
                /// Unrounded: 7920m feet gives exactly 1.5 miles, and other inputs keep decimal's
                /// full 28-29 significant digits.
                /// </summary>
                public static decimal ToMiles( decimal feet ) { return feet / FEET_PER_MILES; }
                /// <summary>
                /// Left-to-right evaluation divides into meters before scaling by 1000, so 1 foot
                /// gives 304.79999953... mm.
                /// </summary>
                public static decimal ToMillimeters( decimal feet ) { return feet / FEET_PER_METER*MILLIMETERS_PER_METER; }
                public static decimal ToCentimeters( decimal feet ) { return feet / FEET_PER_METER*CENTIMETERS_PER_METER; }
                public static decimal ToMeters( decimal feet ) { return feet / FEET_PER_METER; }
                public static decimal ToKilometers( decimal feet ) { return feet / FEET_PER_METER/1000; }
            }
            #endregion
            #region Public Static Class Miles
            /// <summary>
            /// Goes to metric through MILES_PER_KILOMETER. ToInches, ToYards, ToMillimeters and
            /// ToCentimeters return unrounded values.
            /// </summary>
            public static class Miles {
                /// <summary>
                /// Rounds to a whole foot before the int cast, and Math.Round with no mode sends
                /// midpoints to even. The decimal-to-int cast throws OverflowException above
                /// int.MaxValue, which is past about 406,720 miles.
                /// </summary>
                public static int ToFeet( decimal miles ) { return ( int )Math.Round( miles * FEET_PER_MILES, 0 ); }
                /// <summary>
                /// Keeps the decimal type and rounds to the caller's places: 0.1234 miles is
                /// 651.552 ft, which becomes 651.6 at precision 1. Math.Round throws
                /// ArgumentOutOfRangeException for a precision outside 0 to 28.
                /// </summary>
                public static decimal ToFeet( decimal miles, int precision ) { return Math.Round( miles * FEET_PER_MILES, precision ); }
                /// <summary>
                /// Divides into kilometers, multiplies by 1000 to reach meters, then rounds to one
                /// place: 1 mile is 1609.3440006... m, which becomes 1609.3.
                /// GetScalingMultiplier(Miles, Meters) keeps all the digits instead.
                /// </summary>
                public static decimal ToMeters( decimal miles ) { return Math.Round( miles / MILES_PER_KILOMETER * MILLIMETERS_PER_METER, 1 ); }
                /// <summary>
                /// 1 mile is 1.6093440006... km, which rounds to 1.609.
                /// </summary>
                public static decimal ToKilometers( decimal miles ) { return Math.Round( miles / MILES_PER_KILOMETER, 3 ); }
                public static decimal ToInches( decimal miles ) { return miles * FEET_PER_MILES * INCHES_PER_FOOT; }
                public static decimal ToYards( decimal miles ) { return miles * FEET_PER_MILES / FEET_PER_YARD; }
                /// <summary>
                /// Kilometers times 1000 twice, unrounded: 1 mile gives 1,609,344.0006... mm.
                /// </summary>
                public static decimal ToMillimeters( decimal miles ) { return miles / MILES_PER_KILOMETER * MILLIMETERS_PER_METER * MILLIMETERS_PER_METER; }
                public static decimal ToCentimeters( decimal miles ) { return miles / MILES_PER_KILOMETER * MILLIMETERS_PER_METER * CENTIMETERS_PER_METER; }
            }
            #endregion
            #region Public Static Class Meters
            /// <summary>
            /// ToFeet, ToMiles and ToKilometers round; the other methods return exact decimal
            /// products.
            /// </summary>
            public static class Meters {
                /// <summary>
                /// 100 m is 328.08399 ft, which rounds to 328 before the cast; the int cast
                /// overflows for inputs past about 654 million meters.
                /// </summary>
                public static int ToFeet( decimal meters ) { return ( int )Math.Round( meters * FEET_PER_METER,0 ); }
                public static decimal ToFeet( decimal meters, int precision ) { return Math.Round( meters * FEET_PER_METER, precision ); }
                /// <summary>
                /// Divides by METERS_PER_MILE so the result matches the Miles class: 1609.344 m
                /// gives 0.9999996..., which rounds to 1.000.
                /// </summary>
                public static decimal ToMiles( decimal meters ) { return Math.Round( meters / METERS_PER_MILE, 3 ); }
                /// <summary>
                /// Three-place rounding drops lengths under a meter: 0.4 m is 0.0004 km, which
                /// rounds to 0.000.
                /// </summary>
                public static decimal ToKilometers( decimal meters ) { return Math.Round( meters / METERS_PER_KILOMETER, 3 ); }
                /// <summary>
                /// Goes through feet: 1 m is 3.2808399 × 12 = 39.3700788 in.
                /// </summary>
                public static decimal ToInches( decimal meters ) { return meters * FEET_PER_METER * INCHES_PER_FOOT; }
                public static decimal ToYards( decimal meters ) { return meters * FEET_PER_METER / FEET_PER_YARD; }
                public static decimal ToMillimeters( decimal meters ) { return meters * MILLIMETERS_PER_METER; }
                public static decimal ToCentimeters( decimal meters ) { return meters * CENTIMETERS_PER_METER; }
            }
            #endregion
            #region Public Static Class Kilometers
            /// <summary>
            /// MILLIMETERS_PER_METER serves as meters per kilometer in every method here.
            /// </summary>
            public static class Kilometers {
                /// <summary>
                /// Multiplies by feet per meter, then by 1000, then rounds and casts: 1 km is
                /// 3280.8399 ft, which becomes 3281. The int cast overflows past about 654,553 km.
                /// </summary>
                public static int ToFeet( decimal kilometers ) { return ( int )Math.Round( kilometers * FEET_PER_METER * MILLIMETERS_PER_METER, 0 ); }
                public static decimal ToFeet( decimal kilometers, int precision ) { return Math.Round( kilometers * MILLIMETERS_PER_METER * FEET_PER_METER, precision ); }
                /// <summary>
                /// 10 km is 6.21371192 miles, which rounds to 6.214.
                /// </summary>
                public static decimal ToMiles( decimal kilometers ) { return Math.Round( kilometers * MILES_PER_KILOMETER, 3 ); }
                /// <summary>
                /// Unrounded, unlike ToMiles: 2.5 km gives 2500 m.
                /// </summary>
                public static decimal ToMeters( decimal kilometers ) { return kilometers * MILLIMETERS_PER_METER; }
                public static decimal ToInches( decimal kilometers ) { return kilometers * MILLIMETERS_PER_METER * FEET_PER_METER * INCHES_PER_FOOT; }
                public static decimal ToYards( decimal kilometers ) { return kilometers * MILLIMETERS_PER_METER * FEET_PER_METER / FEET_PER_YARD; }
                /// <summary>
                /// Multiplying by 1,000,000 throws OverflowException once the result passes
                /// decimal's maximum, at about 7.9e22 km.
                /// </summary>
                public static decimal ToMillimeters( decimal kilometers ) { return kilometers * MILLIMETERS_PER_METER * MILLIMETERS_PER_METER; }
                public static decimal ToCentimeters( decimal kilometers ) { return kilometers * MILLIMETERS_PER_METER * CENTIMETERS_PER_METER; }
            }
            #endregion
            #region Public Static Class Inches
            /// <summary>
            /// Each method divides by 12 to reach feet and then follows the feet path, with no
            /// rounding.
            /// </summary>
            public static class Inches {
                public static decimal ToFeet( decimal inches ) { return inches / INCHES_PER_FOOT; }
                public static decimal ToYards( decimal inches ) { return inches / INCHES_PER_FOOT / FEET_PER_YARD; }
                /// <summary>
                /// 63360 in / 12 / 5280 gives exactly 1 mile.
                /// </summary>
                public static decimal ToMiles( decimal inches ) { return inches / INCHES_PER_FOOT / FEET_PER_MILES; }
                /// <summary>
                /// 1 in is 1 / 12 / 3.2808399 × 1000 = 25.3999999614 mm, the same digits
                /// GetInchesToMultiplier returns for millimeters.
                /// </summary>
                public static decimal ToMillimeters( decimal inches ) { return inches / INCHES_PER_FOOT / FEET_PER_METER * MILLIMETERS_PER_METER; }
                public static decimal ToCentimeters( decimal inches ) { return inches / INCHES_PER_FOOT / FEET_PER_METER * CENTIMETERS_PER_METER; }
                public static decimal ToMeters( decimal inches ) { return inches / INCHES_PER_FOOT / FEET_PER_METER; }
                /// <summary>
                /// The last divide by 1000 is meters to kilometers.
                /// </summary>
                public static decimal ToKilometers( decimal inches ) { return inches / INCHES_PER_FOOT / FEET_PER_METER / MILLIMETERS_PER_METER; }
            }
            #endregion
            #region Public Static Class Yards
            /// <summary>
            /// Each method multiplies by 3 to reach feet first, with no rounding.
            /// </summary>
            public static class Yards {
                public static decimal ToFeet( decimal yards ) { return yards * FEET_PER_YARD; }
                public static decimal ToInches( decimal yards ) { return yards * FEET_PER_YARD * INCHES_PER_FOOT; }
                /// <summary>
                /// 1760 yd × 3 / 5280 gives exactly 1 mile.
                /// </summary>
                public static decimal ToMiles( decimal yards ) { return yards * FEET_PER_YARD / FEET_PER_MILES; }
                public static decimal ToMillimeters( decimal yards ) { return yards * FEET_PER_YARD / FEET_PER_METER * MILLIMETERS_PER_METER; }
                public static decimal ToCentimeters( decimal yards ) { return yards * FEET_PER_YARD / FEET_PER_METER * CENTIMETERS_PER_METER; }
                /// <summary>
                /// 1 yd is 3 / 3.2808399 = 0.91439999861... m, which matches GetYardsToMultiplier's
                /// meters factor.
                /// </summary>
                public static decimal ToMeters( decimal yards ) { return yards * FEET_PER_YARD / FEET_PER_METER; }
                public static decimal ToKilometers( decimal yards ) { return yards * FEET_PER_YARD / FEET_PER_METER / MILLIMETERS_PER_METER; }
            }
            #endregion
            #region Public Static Class Millimeter
            /// <summary>
            /// Each method divides by 1000 to reach meters; the US-unit methods then multiply by
            /// feet per meter.
            /// </summary>
            public static class Millimeter {
                public static decimal ToFeet( decimal millimeter ) { return millimeter / MILLIMETERS_PER_METER * FEET_PER_METER; }
                public static decimal ToInches( decimal millimeter ) { return millimeter / MILLIMETERS_PER_METER * FEET_PER_METER * INCHES_PER_FOOT; }
                public static decimal ToYards( decimal millimeter ) { return millimeter / MILLIMETERS_PER_METER * FEET_PER_METER / FEET_PER_YARD; }
                /// <summary>
                /// 1,609,344 mm is 1609.344 m, about 5279.999998 ft, which gives just under 1 mile.
                /// </summary>
                public static decimal ToMiles( decimal millimeter ) { return millimeter / MILLIMETERS_PER_METER * FEET_PER_METER / FEET_PER_MILES; }
                public static decimal ToCentimeters( decimal millimeters ) { return millimeters / MILLIMETERS_PER_METER * CENTIMETERS_PER_METER; }
                public static decimal ToMeters( decimal millimeters ) { return millimeters / MILLIMETERS_PER_METER; }
                /// <summary>
                /// Two divides by 1000: 2,500,000 mm gives 2.5 km.
                /// </summary>
                public static decimal ToKilometers( decimal millimeters ) { return millimeters / MILLIMETERS_PER_METER / MILLIMETERS_PER_METER; }
            }
            #endregion
            #region Public Static Class Centimeters
            /// <summary>
            /// Each method divides by 100 to reach meters first.
            /// </summary>
            public static class Centimeters {
                /// <summary>
                /// 30.48 cm is 0.3048 m, which gives about 1.0000000015 ft because feet per meter
                /// is the rounded 3.2808399.
                /// </summary>
                public static decimal ToFeet( decimal centimeter ) { return centimeter / CENTIMETERS_PER_METER * FEET_PER_METER; }
                public static decimal ToInches( decimal centimeters ) { return centimeters / CENTIMETERS_PER_METER * FEET_PER_METER * INCHES_PER_FOOT; }
                public static decimal ToYards( decimal centimeters ) { return centimeters / CENTIMETERS_PER_METER * FEET_PER_METER / FEET_PER_YARD; }
                public static decimal ToMiles( decimal centimeters ) { return centimeters / CENTIMETERS_PER_METER * FEET_PER_METER / FEET_PER_MILES; }
                public static decimal ToMillimeters( decimal centimeters ) { return centimeters / CENTIMETERS_PER_METER * MILLIMETERS_PER_METER; }
                /// <summary>
                /// 250 cm gives 2.5 m.
                /// </summary>
                public static decimal ToMeters( decimal centimeters ) { return centimeters / CENTIMETERS_PER_METER; }
                /// <summary>
                /// Divides by 100, then by 1000: 150,000 cm gives 1.5 km.
                /// </summary>
                public static decimal ToKilometers( decimal centimeters ) { return centimeters / CENTIMETERS_PER_METER / MILLIMETERS_PER_METER; }
            }
            #endregion
            /// <summary>
            /// Returns the factor that turns a value in scaleFrom into scaleTo: (Feet, Inches)
            /// returns 12, so 5 ft × 12 = 60 in. This switch picks the source unit's table and that
            /// table picks the target, so a new unit needs a case in both. Undefined, or any value
            /// no case lists, throws ArgumentOutOfRangeException naming the parameter and carrying
            /// the value. The factors are never rounded.
            /// </summary>
            public static decimal GetScalingMultiplier(VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit scaleFrom, VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit scaleTo) {
                switch (scaleFrom) {
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Inches:
                        return GetInchesToMultiplier(scaleTo);
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Feet:
                        return GetFeetToMultiplier(scaleTo);
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Yards:
                        return GetYardsToMultiplier(scaleTo);
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Miles:
                        return GetMilesToMultiplier(scaleTo);
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Millimeters:
                        return GetMillimetersToMultiplier(scaleTo);
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Centimeters:
                        return GetCentimetersToMultiplier(scaleTo);
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Meters:
                        return GetMetersToMultiplier(scaleTo);
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Kilometers:
                        return GetKilometersToMultiplier(scaleTo);
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Undefined:
                    default:
                        throw new ArgumentOutOfRangeException("scaleFrom", scaleFrom, null);
                }
            }

            /// <summary>
            /// The US-unit factors come from feet per meter times 1000: 3280.8399 ft, 3280.8399 ×
            /// 12 = 39370.0788 in and 3280.8399 / 3 = 1093.6133 yd.
            /// </summary>
            private static decimal GetKilometersToMultiplier(VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit scaleTo) {
                switch (scaleTo) {
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Inches:
                        return 39370.0788m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Feet:
                        return 3280.8399000m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Yards:
                        return 1093.6133000m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Miles:
                        return 0.621371192m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Millimeters:
                        return 1000000m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Centimeters:
                        return 100000m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Meters:
                        return 1000m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Kilometers:
                        return 1m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Undefined:
                    default:
                        throw new ArgumentOutOfRangeException("scaleTo", scaleTo, null);
                }
            }

            /// <summary>
            /// Feet per meter is 3.2808399, times 12 for inches and divided by 3 for yards; the
            /// miles factor is MILES_PER_KILOMETER / 1000.
            /// </summary>
            private static decimal GetMetersToMultiplier(VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit scaleTo) {
                switch (scaleTo) {
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Inches:
                        return 39.3700788m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Feet:
                        return 3.2808399m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Yards:
                        return 1.0936133m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Miles:
                        return 0.000621371192m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Millimeters:
                        return 1000m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Centimeters:
                        return 100m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Meters:
                        return 1m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Kilometers:
                        return 0.001m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Undefined:
                    default:
                        throw new ArgumentOutOfRangeException("scaleTo", scaleTo, null);
                }
            }

            /// <summary>
            /// Each factor is the matching meters factor divided by 100, for example 3.2808399 /
            /// 100 = 0.032808399 ft.
            /// </summary>
            private static decimal GetCentimetersToMultiplier(VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit scaleTo) {
                switch (scaleTo) {
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Inches:
                        return 0.393700788m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Feet:
                        return 0.032808399m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Yards:
                        return 0.010936133m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Miles:
                        return 0.00000621371192m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Millimeters:
                        return 10m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Centimeters:
                        return 1.0m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Meters:
                        return 0.01m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Kilometers:
                        return 0.00001m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Undefined:
                    default:
                        throw new ArgumentOutOfRangeException("scaleTo", scaleTo, null);
                }
            }

            /// <summary>
            /// The US factors are exact (5280 ft, 1760 yd, 63360 in). The metric factors equal 1000
            /// / MILES_PER_KILOMETER = 1609.3440006... m, scaled by powers of ten.
            /// </summary>
            private static decimal GetMilesToMultiplier(VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit scaleTo) {
                switch (scaleTo) {
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Inches:
                        return 63360m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Feet:
                        // The int constant converts implicitly to 5280m on return.
                        return FEET_PER_MILES;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Yards:
                        return 1760m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Miles:
                        return 1.0m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Millimeters:
                        return 1609344.0006146921597227828998m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Centimeters:
                        return 160934.40006146921597227828998m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Meters:
                        return 1609.3440006146921597227828998m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Kilometers:
                        return 1.6093440006146921597227828998m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Undefined:
                    default:
                        throw new ArgumentOutOfRangeException("scaleTo", scaleTo, null);
                }
            }

            /// <summary>
            /// Each factor is the matching meters factor divided by 1000.
            /// </summary>
            private static decimal GetMillimetersToMultiplier(VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit scaleTo) {
                switch (scaleTo) {
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Inches:
                        return 0.0393700788m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Feet:
                        return 0.0032808399m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Yards:
                        return 0.0010936133m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Miles:
                        return 0.000000621371192m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Millimeters:
                        return 1.0m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Centimeters:
                        return 0.1m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Meters:
                        return 0.001m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Kilometers:
                        return 0.000001m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Undefined:
                    default:
                        throw new ArgumentOutOfRangeException("scaleTo", scaleTo, null);
                }
            }

            /// <summary>
            /// The US factors are exact except miles, which is 3 / 5280 = 0.000568181.... The
            /// metric factors are 3 / 3.2808399 = 0.91439999861... m, scaled by powers of ten.
            /// </summary>
            private static decimal GetYardsToMultiplier(VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit scaleTo) {
                switch (scaleTo) {
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Inches:
                        return 36m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Feet:
                        return 3m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Yards:
                        return 1.0m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Miles:
                        return 0.0005681818181818181818181818m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Millimeters:
                        return 914.3999986101120021126297568m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Centimeters:
                        return 91.43999986101120021126297568m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Meters:
                        return 0.9143999986101120021126297568m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Kilometers:
                        return 0.0009143999986101120021126298m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Undefined:
                    default:
                        throw new ArgumentOutOfRangeException("scaleTo", scaleTo, null);
                }
            }

            /// <summary>
            /// Yards (1/3) and miles (1/5280) are carried to decimal's precision. The metric
            /// factors start from 1 / 3.2808399 = 0.30479999953... m and are scaled by powers of
            /// ten.
            /// </summary>
            private static decimal GetFeetToMultiplier(VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit scaleTo) {
                switch (scaleTo) {
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Inches:
                        return 12m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Feet:
                        return 1.0m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Yards:
                        return 0.3333333333333333333333333333m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Miles:
                        return 0.0001893939393939393939393939394m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Millimeters:
                        return 304.79999953670400070420991890m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Centimeters:
                        return 30.479999953670400070420991893m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Meters:
                        return 0.3047999995367040007042099189m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Kilometers:
                        return 0.0003047999995367040007042099m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Undefined:
                    default:
                        throw new ArgumentOutOfRangeException("scaleTo", scaleTo, null);
                }
            }

            /// <summary>
            /// Each factor is the foot factor divided by 12: 1/12 ft, 1/36 yd, 1/63360 mi, and
            /// 0.30479999953... / 12 = 0.0253999999614 m.
            /// </summary>
            private static decimal GetInchesToMultiplier(VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit scaleTo) {
                switch (scaleTo) {
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Inches:
                        return 1m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Feet:
                        return 0.08333333333333333333333333333m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Yards:
                        return 0.02777777777777777777777777778m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Miles:
                        return 0.00001578282828282828282828282828m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Millimeters:
                        return 25.399999961392000058684159911m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Centimeters:
                        return 2.5399999961392000058684159911m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Meters:
                        return 0.0253999999613920000586841599m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Kilometers:
                        return 0.0000253999999613920000586842m;
                    case VELVATEC.Roadsoft.Shared.PCL.GlobalLengthUnit.Undefined:
                    default:
                        throw new ArgumentOutOfRangeException("scaleTo", scaleTo, null);
                }
            }
            #endregion
        }
        #endregion
    }
}
