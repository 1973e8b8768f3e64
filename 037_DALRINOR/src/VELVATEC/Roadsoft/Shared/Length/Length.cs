using System;
using System.Linq;
using VELVATEC.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.Length
{
    /// <summary>
    /// Provides values used for Precision in calculating conversions
    /// </summary>
    public static class Precision
    {
        /// <summary>
        /// Provides a significant figure value to use in conversion rounding
        /// </summary>
        public static int SignificantFigures = 10;
    }

    /// <summary>
    /// An Abstract class defining anything that is a Length, having a value and a length type
    /// </summary>
    public abstract class Length : ILength<Length>, IEquatable<Length>
    {
        #region Non Static Members

        /// <summary>
        /// _Length is always expressed in the units of _Unit. The Unit setter rewrites both
        /// together.
        /// </summary>
        private decimal _Length;
        private GlobalLengthUnit _Unit;
        #endregion

        #region Constructors and Destructor

        /// <summary>
        /// A constructor giving a specified value and unit of measure
        /// </summary>
        /// <param name="length">The length value</param>
        /// <param name="unit">The lengths unit of measure</param>
        protected Length(decimal length, GlobalLengthUnit unit)
        {
            // Only subclasses call this, each passing its own fixed unit, so a newly built
            // instance's runtime type matches _Unit.
            _Length = length;
            _Unit = unit;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the value of the length
        /// </summary>
        public decimal Magnitude
        {
            get { return _Length; }
        }

        /// <summary>
        /// Gets/Sets the unit of measure defining the length value
        /// </summary>
        /// <remarks>When set, the length value will be convered to be based on the new unit of measure</remarks>
        public GlobalLengthUnit Unit
        {
            get { return _Unit;}
            set
            {
                // Setting the same unit does nothing. Otherwise the magnitude is converted first
                // and the unit is assigned last. An Undefined or unknown value therefore throws
                // from ToNewUnits before either field changes.
                if (_Unit != value)
                {
                    var newLength = ToNewUnits(value);
                    _Length = newLength.Magnitude;
                    _Unit = value;
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Clears the value of the length
        /// </summary>
        public void Clear()
        {
            // Only the magnitude is reset and the unit is kept, so a cleared Foot is 0 feet. This
            // also changes GetHashCode.
            _Length = 0;
        }

        /// <summary>
        /// Tests whether this instance is equal another given instance.  The other instance is converted to be of the same unit of mesure as this instance.
        /// </summary>
        /// <param name="other">The instance to test equality</param>
        /// <returns>True if they have equal values.  False if they do not</returns>
        public bool EqualLengths(Length other)
        {
            // other is converted to this instance's unit before the exact comparison. A Foot and
            // an Inch can match here even though Equals(object) rejects differing types. No
            // tolerance is applied: the converted decimal must match exactly.
            return Equals(ToMyUnits(other));
        }

        /// <summary>
        /// Determines whether this instance equals a given object
        /// </summary>
        /// <param name="obj">The object to test with this instance</param>
        /// <returns>True if the given object is equal to this instance, false if not</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires an exact runtime type match. A Foot never equals a Meter through this
            // overload, even for the same distance; use EqualLengths to compare across units.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((Length)obj);
        }

        /// <summary>
        /// Determines whether this instance equals a given object
        /// </summary>
        /// <param name="other">The object to test with this instance</param>
        /// <returns>True if the given object is equal to this instance, false if not</returns>
        public bool Equals(Length other)
        {
            // ReferenceEquals is used instead of == because == is overloaded on Length and would
            // go through unit conversion.
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Compares the same value in the same unit, with no conversion. Decimal equality
            // ignores trailing zeros, so 1.0 and 1.00 match.
            return _Length == other._Length && _Unit == other._Unit;
        }

        /// <summary>
        /// Determines whether the left instance equals the right instance
        /// </summary>
        /// <param name="left">The left instance</param>
        /// <param name="right">The right instance</param>
        /// <returns>True if the given object is equal to this instance, false if not</returns>
        public static bool Equals(Length left, Length right)
        {
            // Unlike the instance Equals(Length), this converts right into left's unit first. A
            // null left gives false unless right is also null.
            return (EqualLengths(left, right));
        }

        /// <summary>
        /// Makes and returns a length of the specified type, using the given length value.
        /// </summary>
        /// <param name="length">The value to use in creating the new Length instance</param>
        /// <param name="unit">The unit of measure to use for creating the new Length instance</param>
        /// <returns>A new instance of a Length of the specified type</returns>
        public static Length FromDecimal(decimal length, GlobalLengthUnit unit)
        {
            return FromLength(length, unit);
        }

        /// <summary>
        /// Makes and returns a length of the specified type, using the given length value.
        /// </summary>
        /// <param name="length">The value to use in creating the new Length instance</param>
        /// <param name="unit">The unit of measure to use for creating the new Length instance</param>
        /// <returns>A new instance of a Length of the specified type</returns>
        public static Length FromDouble(double length, GlobalLengthUnit unit)
        {
            // The double-to-decimal cast throws OverflowException for NaN, infinities, or values
            // outside the decimal range.
            return FromLength((decimal)length, unit);
        }

        /// <summary>
        /// Makes and returns a length of the specified type, using the given length value.
        /// </summary>
        /// <param name="length">The value to use in creating the new Length instance</param>
        /// <param name="unit">The unit of measure to use for creating the new Length instance</param>
        /// <returns>A new instance of a Length of the specified type</returns>
        public static Length FromInt(int length, GlobalLengthUnit unit)
        {
            return FromLength(length, unit);
        }

        /// <summary>
        /// Makes a length from a string in the form of "#####:###"
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">When the given string is out of range or cannot be parsed into a Length</exception>
        public static Length FromString(string lengthStr)
        {
            // Expects the form ToString produces: the magnitude, a colon, then the unit's integer
            // value. A null string throws NullReferenceException here.
            if (!lengthStr.Contains(":"))
            {
                throw new ArgumentOutOfRangeException("lengthStr : Argument could not be parsed into a Length value.");
            }

            var vals = lengthStr.Split(Convert.ToChar(":"));

            // Exactly one colon is allowed. "1:2:3" splits into three parts and is rejected.
            if (vals.Count() != 2)
            {
                throw new ArgumentOutOfRangeException("lengthStr : Argument could not be parsed into a Length value.");
            }

            // decimal.Parse and int.Parse use the current culture. On bad text they throw
            // FormatException or OverflowException, not ArgumentOutOfRangeException.
            // Round-tripping with ToString holds only under the same culture.
            var val = decimal.Parse(vals[0]);

            // Any integer casts to the enum. Undefined, and values with no matching case, are then
            // rejected by FromLength.
            var unit = (GlobalLengthUnit)int.Parse(vals[1]);

            return FromLength(val, unit);
        }

        /// <summary>
        /// Gets a hash code representing this instance
        /// </summary>
        /// <returns>An integer representing the hash code of this instance</returns>
        public override int GetHashCode()
        {
            // Hashes the raw magnitude and unit, matching Equals(Length). Clear and the Unit
            // setter change both, so do not mutate an instance while it is a dictionary key or in
            // a set. unchecked lets the multiply wrap on overflow.
            unchecked
            {
                return (_Length.GetHashCode() * 397) ^ (int)_Unit;
            }
        }

        /// <summary>
        /// Converts this instances length value to a centimeter type length instance
        /// </summary>
        /// <returns>A new instance of a centimeter type</returns>
        public Centimeter ToCentimeters()
        {
            return ToCentimeters(this);
        }

        /// <summary>
        /// Converts the left instance to a centimeter type length instance
        /// </summary>
        /// <param name="length">The left instance to convert</param>
        /// <returns>A new instance of a Centimeter type</returns>
        public static Centimeter ToCentimeters(Length length)
        {
            // Every To* converter follows this pattern. Undefined and unknown units throw
            // ArgumentOutOfRangeException, and a null length throws NullReferenceException at the
            // switch.
            switch (length._Unit)
            {
                case GlobalLengthUnit.Undefined:
                    throw new ArgumentOutOfRangeException();
                case GlobalLengthUnit.Inches:
                    return new Centimeter(SharedUtilsPCL.Convert.Inches.ToCentimeters(length._Length));
                case GlobalLengthUnit.Feet:
                    return new Centimeter(SharedUtilsPCL.Convert.Feet.ToCentimeters(length._Length));
                case GlobalLengthUnit.Yards:
                    return new Centimeter(SharedUtilsPCL.Convert.Yards.ToCentimeters(length._Length));
                case GlobalLengthUnit.Miles:
                    return new Centimeter(SharedUtilsPCL.Convert.Miles.ToCentimeters(length._Length));
                case GlobalLengthUnit.Millimeters:
                    return new Centimeter(SharedUtilsPCL.Convert.Millimeter.ToCentimeters(length._Length));
                case GlobalLengthUnit.Centimeters:
                    // For the same unit and runtime type, this returns this very instance, not a
                    // copy. Clear or a Unit change on the result also changes the source.
                    return length as Centimeter ?? new Centimeter(length._Length);
                case GlobalLengthUnit.Meters:
                    return new Centimeter(SharedUtilsPCL.Convert.Meters.ToCentimeters(length._Length));
                case GlobalLengthUnit.Kilometers:
                    return new Centimeter(SharedUtilsPCL.Convert.Kilometers.ToCentimeters(length._Length));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Gets the instance's value as a decimal integer
        /// </summary>
        /// <returns>A decimal representing the instance's length value</returns>
        public decimal ToDecimal()
        {
            return _Length;
        }

        /// <summary>
        /// Converts this instances length value to a foot type length instance
        /// </summary>
        /// <returns>A new instance of a foot type</returns>
        public Foot ToFeet()
        {
            return ToFeet(this);
        }

        /// <summary>
        /// Converts the left instance to a foot type length instance
        /// </summary>
        /// <param name="length">The left instance to convert</param>
        /// <returns>A new instance of a Foot type</returns>
        public static Foot ToFeet(Length length)
        {
            switch (length._Unit)
            {
                case GlobalLengthUnit.Undefined:
                    throw new ArgumentOutOfRangeException();
                case GlobalLengthUnit.Inches:
                    return new Foot(SharedUtilsPCL.Convert.Inches.ToFeet(length._Length));
                case GlobalLengthUnit.Feet:
                    return length as Foot ?? new Foot(length._Length);
                case GlobalLengthUnit.Yards:
                    return new Foot(SharedUtilsPCL.Convert.Yards.ToFeet(length._Length));
                case GlobalLengthUnit.Miles:
                    // Only the Miles, Meters and Kilometers conversions to feet pass
                    // Precision.SignificantFigures. That field is a shared static, so changing it
                    // alters every later call of these three.
                    return new Foot(SharedUtilsPCL.Convert.Miles.ToFeet(length._Length, Precision.SignificantFigures));
                case GlobalLengthUnit.Millimeters:
                    return new Foot(SharedUtilsPCL.Convert.Millimeter.ToFeet(length._Length));
                case GlobalLengthUnit.Centimeters:
                    return new Foot(SharedUtilsPCL.Convert.Centimeters.ToFeet(length._Length));
                case GlobalLengthUnit.Meters:
                    return new Foot(SharedUtilsPCL.Convert.Meters.ToFeet(length._Length, Precision.SignificantFigures));
                case GlobalLengthUnit.Kilometers:
                    return new Foot(SharedUtilsPCL.Convert.Kilometers.ToFeet(length._Length, Precision.SignificantFigures));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Converts this instances length value to a inch type length instance
        /// </summary>
        /// <returns>A new instance of a inch type</returns>
        public Inch ToInches()
        {
            return ToInches(this);
        }

        /// <summary>
        /// Converts the left instance to a inch type length instance
        /// </summary>
        /// <param name="length">The left instance to convert</param>
        /// <returns>A new instance of a Inch type</returns>
        public static Inch ToInches(Length length)
        {
            switch (length._Unit)
            {
                case GlobalLengthUnit.Undefined:
                    throw new ArgumentOutOfRangeException();
                case GlobalLengthUnit.Inches:
                    return length as Inch ?? new Inch(length._Length);
                case GlobalLengthUnit.Feet:
                    return new Inch(SharedUtilsPCL.Convert.Feet.ToInches(length._Length));
                case GlobalLengthUnit.Yards:
                    return new Inch(SharedUtilsPCL.Convert.Yards.ToInches(length._Length));
                case GlobalLengthUnit.Miles:
                    return new Inch(SharedUtilsPCL.Convert.Miles.ToInches(length._Length));
                case GlobalLengthUnit.Millimeters:
                    return new Inch(SharedUtilsPCL.Convert.Millimeter.ToInches(length._Length));
                case GlobalLengthUnit.Centimeters:
                    return new Inch(SharedUtilsPCL.Convert.Centimeters.ToInches(length._Length));
                case GlobalLengthUnit.Meters:
                    return new Inch(SharedUtilsPCL.Convert.Meters.ToInches(length._Length));
                case GlobalLengthUnit.Kilometers:
                    return new Inch(SharedUtilsPCL.Convert.Kilometers.ToInches(length._Length));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Converts this instances length value to a kilometer type length instance
        /// </summary>
        /// <returns>A new instance of a kilometer type</returns>
        public Kilometer ToKilometers()
        {
            return ToKilometers(this);
        }

        /// <summary>
        /// Converts the left instance to a kilometer type length instance
        /// </summary>
        /// <param name="length">The left instance to convert</param>
        /// <returns>A new instance of a Kilometer type</returns>
        public static Kilometer ToKilometers(Length length)
        {
            switch (length._Unit)
            {
                case GlobalLengthUnit.Undefined:
                    throw new ArgumentOutOfRangeException();
                case GlobalLengthUnit.Inches:
                    return new Kilometer(SharedUtilsPCL.Convert.Inches.ToKilometers(length._Length));
                case GlobalLengthUnit.Feet:
                    return new Kilometer(SharedUtilsPCL.Convert.Feet.ToKilometers(length._Length));
                case GlobalLengthUnit.Yards:
                    return new Kilometer(SharedUtilsPCL.Convert.Yards.ToKilometers(length._Length));
                case GlobalLengthUnit.Miles:
                    return new Kilometer(SharedUtilsPCL.Convert.Miles.ToKilometers(length._Length));
                case GlobalLengthUnit.Millimeters:
                    return new Kilometer(SharedUtilsPCL.Convert.Millimeter.ToKilometers(length._Length));
                case GlobalLengthUnit.Centimeters:
                    return new Kilometer(SharedUtilsPCL.Convert.Centimeters.ToKilometers(length._Length));
                case GlobalLengthUnit.Meters:
                    return new Kilometer(SharedUtilsPCL.Convert.Meters.ToKilometers(length._Length));
                case GlobalLengthUnit.Kilometers:
                    return length as Kilometer ?? new Kilometer(length._Length);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Converts this instances length value to a meter type length instance
        /// </summary>
        /// <returns>A new instance of a meter type</returns>
        public Meter ToMeters()
        {
            return ToMeters(this);
        }

        /// <summary>
        /// Converts the left instance to a meter type length instance
        /// </summary>
        /// <param name="length">The left instance to convert</param>
        /// <returns>A new instance of a Meter type</returns>
        public static Meter ToMeters(Length length)
        {
            switch (length._Unit)
            {
                case GlobalLengthUnit.Undefined:
                    throw new ArgumentOutOfRangeException();
                case GlobalLengthUnit.Inches:
                    return new Meter(SharedUtilsPCL.Convert.Inches.ToMeters(length._Length));
                case GlobalLengthUnit.Feet:
                    return new Meter(SharedUtilsPCL.Convert.Feet.ToMeters(length._Length));
                case GlobalLengthUnit.Yards:
                    return new Meter(SharedUtilsPCL.Convert.Yards.ToMeters(length._Length));
                case GlobalLengthUnit.Miles:
                    return new Meter(SharedUtilsPCL.Convert.Miles.ToMeters(length._Length));
                case GlobalLengthUnit.Millimeters:
                    return new Meter(SharedUtilsPCL.Convert.Millimeter.ToMeters(length._Length));
                case GlobalLengthUnit.Centimeters:
                    return new Meter(SharedUtilsPCL.Convert.Centimeters.ToMeters(length._Length));
                case GlobalLengthUnit.Meters:
                    return length as Meter ?? new Meter(length._Length);
                case GlobalLengthUnit.Kilometers:
                    return new Meter(SharedUtilsPCL.Convert.Kilometers.ToMeters(length._Length));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Converts this instances length value to a mile type length instance
        /// </summary>
        /// <returns>A new instance of a mile type</returns>
        public Mile ToMiles()
        {
            return ToMiles(this);
        }

        /// <summary>
        /// Converts the left instance to a mile type length instance
        /// </summary>
        /// <param name="length">The left instance to convert</param>
        /// <returns>A new instance of a Mile type</returns>
        public static Mile ToMiles(Length length)
        {
            switch (length._Unit)
            {
                case GlobalLengthUnit.Undefined:
                    throw new ArgumentOutOfRangeException();
                case GlobalLengthUnit.Inches:
                    return new Mile(SharedUtilsPCL.Convert.Inches.ToMiles(length._Length));
                case GlobalLengthUnit.Feet:
                    return new Mile(SharedUtilsPCL.Convert.Feet.ToMiles(length._Length));
                case GlobalLengthUnit.Yards:
                    return new Mile(SharedUtilsPCL.Convert.Yards.ToMiles(length._Length));
                case GlobalLengthUnit.Miles:
                    return length as Mile ?? new Mile(length._Length);
                case GlobalLengthUnit.Millimeters:
                    return new Mile(SharedUtilsPCL.Convert.Millimeter.ToMiles(length._Length));
                case GlobalLengthUnit.Centimeters:
                    return new Mile(SharedUtilsPCL.Convert.Centimeters.ToMiles(length._Length));
                case GlobalLengthUnit.Meters:
                    return new Mile(SharedUtilsPCL.Convert.Meters.ToMiles(length._Length));
                case GlobalLengthUnit.Kilometers:
                    return new Mile(SharedUtilsPCL.Convert.Kilometers.ToMiles(length._Length));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Converts this instances length value to a millimeter type length instance
        /// </summary>
        /// <returns>A new instance of a millimeter type</returns>
        public Millimeter ToMillimeters()
        {
            return ToMillimeters(this);
        }

        /// <summary>
        /// Converts the left instance to a millimeter type length instance
        /// </summary>
        /// <param name="length">The left instance to convert</param>
        /// <returns>A new instance of a Millimeter type</returns>
        public static Millimeter ToMillimeters(Length length)
        {
            switch (length._Unit)
            {
                case GlobalLengthUnit.Undefined:
                    throw new ArgumentOutOfRangeException();
                case GlobalLengthUnit.Inches:
                    return new Millimeter(SharedUtilsPCL.Convert.Inches.ToMillimeters(length._Length));
                case GlobalLengthUnit.Feet:
                    return new Millimeter(SharedUtilsPCL.Convert.Feet.ToMillimeters(length._Length));
                case GlobalLengthUnit.Yards:
                    return new Millimeter(SharedUtilsPCL.Convert.Yards.ToMillimeters(length._Length));
                case GlobalLengthUnit.Miles:
                    return new Millimeter(SharedUtilsPCL.Convert.Miles.ToMillimeters(length._Length));
                case GlobalLengthUnit.Millimeters:
                    return length as Millimeter ?? new Millimeter(length._Length);
                case GlobalLengthUnit.Centimeters:
                    return new Millimeter(SharedUtilsPCL.Convert.Centimeters.ToMillimeters(length._Length));
                case GlobalLengthUnit.Meters:
                    return new Millimeter(SharedUtilsPCL.Convert.Meters.ToMillimeters(length._Length));
                case GlobalLengthUnit.Kilometers:
                    return new Millimeter(SharedUtilsPCL.Convert.Kilometers.ToMillimeters(length._Length));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Takes the given Length and converts it to an instance of this Length type
        /// </summary>
        /// <returns>Returns the length in the same unit of measure as this instance</returns>
        public Length ToMyUnits(Length length)
        {
            // The target unit comes from this instance and the argument is converted into it; this
            // instance is not changed. A null argument throws in the chosen converter.
            switch (_Unit)
            {
                case GlobalLengthUnit.Undefined:
                    throw new ArgumentOutOfRangeException();
                case GlobalLengthUnit.Inches:
                    return ToInches(length);
                case GlobalLengthUnit.Feet:
                    return ToFeet(length);
                case GlobalLengthUnit.Yards:
                    return ToYards(length);
                case GlobalLengthUnit.Miles:
                    return ToMiles(length);
                case GlobalLengthUnit.Millimeters:
                    return ToMillimeters(length);
                case GlobalLengthUnit.Centimeters:
                    return ToCentimeters(length);
                case GlobalLengthUnit.Meters:
                    return ToMeters(length);
                case GlobalLengthUnit.Kilometers:
                    return ToKilometers(length);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Takes the given instance and converts it to an instance of the specified Length type
        /// </summary>
        /// <returns>Returns the instance in the specified unit of measure</returns>
        /// <exception cref="ArgumentOutOfRangeException">Given length unit is Undefined</exception>
        public Length ToNewUnits(GlobalLengthUnit unit)
        {
            // Converts this instance. If unit already matches, the result is this same instance
            // rather than a copy.
            switch (unit)
            {
                case GlobalLengthUnit.Undefined:
                    throw new ArgumentOutOfRangeException();
                case GlobalLengthUnit.Inches:
                    return ToInches(this);
                case GlobalLengthUnit.Feet:
                    return ToFeet(this);
                case GlobalLengthUnit.Yards:
                    return ToYards(this);
                case GlobalLengthUnit.Miles:
                    return ToMiles(this);
                case GlobalLengthUnit.Millimeters:
                    return ToMillimeters(this);
                case GlobalLengthUnit.Centimeters:
                    return ToCentimeters(this);
                case GlobalLengthUnit.Meters:
                    return ToMeters(this);
                case GlobalLengthUnit.Kilometers:
                    return ToKilometers(this);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Converts the instances to a string type
        /// </summary>
        /// <returns>A string representation of the instance</returns>
        public override string ToString()
        {
            // For example, a Foot of 12.5 gives "12.5:" followed by the integer value of
            // GlobalLengthUnit.Feet. The decimal is formatted with the current culture.
            return _Length + ":" + (int)_Unit;
        }

        /// <summary>
        /// Converts this instances length value to a yard type length instance
        /// </summary>
        /// <returns>A new instance of a yard type</returns>
        public Yard ToYards()
        {
            return ToYards(this);
        }

        /// <summary>
        /// Converts the left instance to a yard type length instance
        /// </summary>
        /// <param name="length">The left instance to convert</param>
        /// <returns>A new instance of a Yard type</returns>
        public static Yard ToYards(Length length)
        {
            switch (length._Unit)
            {
                case GlobalLengthUnit.Undefined:
                    throw new ArgumentOutOfRangeException();
                case GlobalLengthUnit.Inches:
                    return new Yard(SharedUtilsPCL.Convert.Inches.ToYards(length._Length));
                case GlobalLengthUnit.Feet:
                    return new Yard(SharedUtilsPCL.Convert.Feet.ToYards(length._Length));
                case GlobalLengthUnit.Yards:
                    return length as Yard ?? new Yard(length._Length);
                case GlobalLengthUnit.Miles:
                    return new Yard(SharedUtilsPCL.Convert.Miles.ToYards(length._Length));
                case GlobalLengthUnit.Millimeters:
                    return new Yard(SharedUtilsPCL.Convert.Millimeter.ToYards(length._Length));
                case GlobalLengthUnit.Centimeters:
                    return new Yard(SharedUtilsPCL.Convert.Centimeters.ToYards(length._Length));
                case GlobalLengthUnit.Meters:
                    return new Yard(SharedUtilsPCL.Convert.Meters.ToYards(length._Length));
                case GlobalLengthUnit.Kilometers:
                    return new Yard(SharedUtilsPCL.Convert.Kilometers.ToYards(length._Length));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private static bool EqualLengths(ILength<Length> left, Length right)
        {
            // left is typed as ILength<Length>, so != null is a plain reference check and does not
            // recurse into Length's overloaded operators. Two nulls are equal, and one null is
            // unequal to a non-null value.
            return ReferenceEquals(left, right) || (left != null && !ReferenceEquals(right, null) && left.Equals(left.ToMyUnits(right)));
        }

        /// <summary>
        /// These explicit interface members forward to the public static factories, so interface
        /// callers get the same unit-to-subclass mapping.
        /// </summary>
        Length ILength<Length>.FromDecimal(decimal length, GlobalLengthUnit unit)
        {
            return FromDecimal(length, unit);
        }

        Length ILength<Length>.FromDouble(double length, GlobalLengthUnit unit)
        {
            return FromDouble(length, unit);
        }

        Length ILength<Length>.FromInt(int length, GlobalLengthUnit unit)
        {
            return FromInt(length, unit);
        }

        /// <summary>
        /// This is the one place that maps a unit to its subclass. Every factory and both
        /// arithmetic operators go through it, and Undefined or unknown units throw.
        /// </summary>
        private static Length FromLength(decimal length, GlobalLengthUnit unit)
        {
            switch (unit)
            {
                case GlobalLengthUnit.Undefined:
                    throw new ArgumentOutOfRangeException();
                case GlobalLengthUnit.Inches:
                    return new Inch(length);
                case GlobalLengthUnit.Feet:
                    return new Foot(length);
                case GlobalLengthUnit.Yards:
                    return new Yard(length);
                case GlobalLengthUnit.Miles:
                    return new Mile(length);
                case GlobalLengthUnit.Millimeters:
                    return new Millimeter(length);
                case GlobalLengthUnit.Centimeters:
                    return new Centimeter(length);
                case GlobalLengthUnit.Meters:
                    return new Meter(length);
                case GlobalLengthUnit.Kilometers:
                    return new Kilometer(length);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        Length ILength<Length>.FromString(string str)
        {
            return FromString(str);
        }
        #endregion

        #region Operators

        /// <summary>
        /// Adds the given two instances, with the unit of measure typed after the type of the left instance
        /// </summary>
        public static Length operator +(Length left, Length right)
        {
            // The result takes left's unit and subclass, and right is converted to it first: a
            // Meter plus a Foot yields a Meter, and Foot(1) + Foot(2) yields Foot(3). A null
            // operand throws NullReferenceException.
            var newRight = left.ToMyUnits(right);
            return Length.FromDecimal(left._Length + newRight._Length, left._Unit);
        }

        /// <summary>
        /// Tests whether the left instance is equal to the right instance
        /// </summary>
        public static bool operator ==(Length left, Length right)
        {
            // == is defined as the negation of !=, so both use EqualLengths' cross-unit
            // conversion. Foot(3) == Yard(1) is true only if the converted value matches exactly.
            return !(left != right);
        }

        /// <summary>
        /// Tests whether the left instance is not equal to the right instance
        /// </summary>
        public static bool operator !=(Length left, Length right)
        {
            return !(EqualLengths(left, right));
        }

        /// <summary>
        /// Subtracts the given left and right instances
        /// </summary>
        /// <remarks>Unit of measure will be typed after the left instance</remarks>
        public static Length operator -(Length left, Length right)
        {
            // As with +, the result is in left's unit: a Mile minus a Foot yields a Mile.
            var newRight = left.ToMyUnits(right);
            return Length.FromDecimal(left._Length - newRight._Length, left._Unit);
        }
        #endregion
    }
}
