using System.ComponentModel;

namespace VELVATEC.Roadsoft.Shared.PCL
{
    /// <summary>
    /// Unit of a stored volume. The numbers are the IDs of the volume unit rows
    /// (VolumeUnitLookupValue seeds 0 to 5) and are cast to and from those IDs.
    /// </summary>
    public enum GlobalVolumeUnit
    {
        [Description("Undefined")]
        Undefined = 0,
        [Description("Gallons")]
        Gallons = 1,
        [Description("Liters")]
        Liters = 2,
        [Description("Cubic Feet")]
        CubicFeet = 3,
        [Description("Cubic Yard")]
        CubicYard = 4,
        [Description("Cubic Meter")]
        CubicMeter = 5
    }
}
