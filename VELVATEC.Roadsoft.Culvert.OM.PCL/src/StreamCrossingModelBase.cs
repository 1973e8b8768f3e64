using System;
using System.Globalization;

namespace VELVATEC.Roadsoft.Culvert.OM.PCL
{
    /// <summary>
    /// Base of the stream crossing survey models. A measurement not taken is stored as -1 (as the
    /// rows the survey forms insert hold it) and is edited as an empty text.
    /// </summary>
    public abstract class StreamCrossingModelBase : CulvertModelBase
    {
        protected static string MeasureToString(decimal value)
        {
            return value < 0 ? string.Empty : value.ToString(CultureInfo.CurrentCulture);
        }

        protected static decimal MeasureFromString(string value)
        {
            return string.IsNullOrWhiteSpace(value) ? -1m : decimal.Parse(value, CultureInfo.CurrentCulture);
        }
    }

    /// <summary>Where in the structure the plugged or crushed part is.</summary>
    public enum LocationPluggedCrushed : short
    {
        Inlet = 1
    }

    /// <summary>How a water velocity was measured.</summary>
    public enum MeasureWith : short
    {
        FloatObject = 1,
        MechanicalFlowMeter = 2
    }

    /// <summary>Material of a span (codes of CULV_StreamCrossingSpan.Material).</summary>
    public enum CulvertMaterial : short
    {
        Unknown = 0
    }

    /// <summary>Location of an eroding area (codes of CULV_StreamCrossingErosion.Location).</summary>
    public enum ErosionLocation : short
    {
    }

    /// <summary>Soil type of an eroding area (codes of CULV_StreamCrossingErosion.MaterialEroded).</summary>
    public enum ErosionMaterial : short
    {
    }
}
