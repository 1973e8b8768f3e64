using VELVATEC.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.Length
{
    /// <summary>
    /// A Length type for inches
    /// </summary>
    public class Inch : Length
    {
        /// <summary>
        /// A Constructor taking a given inches length
        /// </summary>
        /// <param name="length">The length</param>
        public Inch(decimal length) : base(length, GlobalLengthUnit.Inches) { }
    }

    /// <summary>
    /// A Length type for centimeters
    /// </summary>
    public class Centimeter : Length
    {
        /// <summary>
        /// A Constructor taking a given centimeters length
        /// </summary>
        /// <param name="length">The length</param>
        public Centimeter(decimal length) : base(length, GlobalLengthUnit.Centimeters) { }
    }

    /// <summary>
    /// A Length type for kilometers
    /// </summary>
    public class Kilometer : Length
    {
        /// <summary>
        /// A Constructor taking a given kilometer length
        /// </summary>
        /// <param name="length">The length</param>
        public Kilometer(decimal length) : base(length, GlobalLengthUnit.Kilometers) { }
    }

    /// <summary>
    /// A Length type for millimeters
    /// </summary>
    public class Millimeter : Length
    {
        /// <summary>
        /// A Constructor taking a given millimeter length
        /// </summary>
        /// <param name="length">The length</param>
        public Millimeter(decimal length) : base(length, GlobalLengthUnit.Millimeters) { }
    }

    /// <summary>
    /// A Length type for miles
    /// </summary>
    public class Mile : Length
    {
        /// <summary>
        /// A Constructor taking a given mile length
        /// </summary>
        /// <param name="length">The length</param>
        public Mile(decimal length) : base(length, GlobalLengthUnit.Miles) { }
    }

    /// <summary>
    /// A Length type for yards
    /// </summary>
    public class Yard : Length
    {
        /// <summary>
        /// A Constructor taking a given yards length
        /// </summary>
        /// <param name="length">The length</param>
        public Yard(decimal length) : base(length, GlobalLengthUnit.Yards) { }
    }

    /// <summary>
    /// A Length type for feet
    /// </summary>
    public class Foot : Length
    {
        /// <summary>
        /// A Constructor taking a given feet length
        /// </summary>
        /// <param name="length">The length</param>
        public Foot(decimal length) : base(length, GlobalLengthUnit.Feet) { }
    }

    /// <summary>
    /// A Length type for meters
    /// </summary>
    public class Meter : Length
    {
        /// <summary>
        /// A Constructor taking a given meter length
        /// </summary>
        /// <param name="length">The length</param>
        public Meter(decimal length) : base(length, GlobalLengthUnit.Meters) { }
    }
}
