using System;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// A distress of an unsurfaced road condition (URCI) sample; stored as its number in
    /// URCI_SampleData.DistressType. The codes stand in no file: chosen.
    /// </summary>
    public enum URCI_DistressType : short
    {
        Undefined = 0,                      // chosen
        MeanProfileDepth = 1,               // chosen
        Dry = 2,                            // chosen
        MiscellaneousRoadwayDefects = 3     // chosen
    }

    /// <summary>
    /// The severity of a URCI distress. Only Undefined stands in the files; the severity levels and
    /// their stored codes (URCI_SampleData.Severity) are lost.
    /// </summary>
    public enum URCI_Severity : short
    {
        Undefined = 0                       // chosen
    }

    /// <summary>
    /// Units and ratings of URCI samples. The unit conversions and a sample's area are computed; the
    /// rating tables (density scale, deduct values, URCI from the total deduct value and q) and the
    /// stored severity codes stand in no file: those members raise as lost.
    /// </summary>
    public static class URCIUtils
    {
        private const double FEET_PER_METER = 1 / 0.3048;
        private const double FEET_PER_MILE = 5280;

        /// <summary>Metres to feet.</summary>
        public static double GetLinearFeetFromMetric(double meters)
        {
            return meters * FEET_PER_METER;
        }

        /// <summary>Square metres to whole square feet (a sample's area is stored as a smallint).</summary>
        public static short GetSquareFeetFromMetric(double squareMeters)
        {
            return (short)Math.Round(squareMeters * FEET_PER_METER * FEET_PER_METER);
        }

        /// <summary>The area in square feet of a sample of the given width (feet) between two mile points.</summary>
        public static double GetAreaInSquareFeet(double width, decimal bmp, decimal emp)
        {
            return width * (double)Math.Abs(emp - bmp) * FEET_PER_MILE;
        }

        public static double GetDensity(double area, double quantity)
        {
            throw new NotSupportedException("URCIUtils.GetDensity is lost (the density scale of a URCI distress stands in no file).");
        }

        public static short GetDeductValue(URCI_DistressType distressType, URCI_Severity severity, double density)
        {
            throw new NotSupportedException("URCIUtils.GetDeductValue is lost (the URCI deduct value tables stand in no file).");
        }

        public static short GetDeductValue(URCI_DistressType distressType, URCI_Severity severity, double area, double quantity)
        {
            return GetDeductValue(distressType, severity, GetDensity(area, quantity));
        }

        public static void GetURCIValues(short totalDeductValue, short qValue, out short urci, out string ratingDescription)
        {
            throw new NotSupportedException("URCIUtils.GetURCIValues is lost (the URCI rating curves stand in no file).");
        }

        public static string GetDBSeverity(URCI_Severity severity)
        {
            throw new NotSupportedException("URCIUtils.GetDBSeverity is lost (the stored severity codes stand in no file).");
        }

        public static URCI_Severity GetSeverityFromDB(string dbSeverity)
        {
            throw new NotSupportedException("URCIUtils.GetSeverityFromDB is lost (the stored severity codes stand in no file).");
        }
    }
}
