using System.ComponentModel;

namespace VELVATEC.Roadsoft.Shared.PCL
{
    /// <summary>
    /// Unit of a stored length. The numbers are the IDs of the zShared.LengthUnit rows
    /// (LengthUnitLookupValue seeds 0 to 8) and are cast to and from those IDs.
    /// </summary>
    public enum GlobalLengthUnit
    {
        [Description("Undefined")]
        Undefined = 0,
        [Description("Inches")]
        Inches = 1,
        [Description("Feet")]
        Feet = 2,
        [Description("Yards")]
        Yards = 3,
        [Description("Miles")]
        Miles = 4,
        [Description("Millimeters")]
        Millimeters = 5,
        [Description("Centimeters")]
        Centimeters = 6,
        [Description("Meters")]
        Meters = 7,
        [Description("Kilometers")]
        Kilometers = 8
    }
}
