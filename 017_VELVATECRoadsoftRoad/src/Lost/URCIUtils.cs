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
    /// Units and ratings of URCI samples. The unit conversions, a sample's area, a distress's density and the
    /// stored one-letter severity codes are computed; the rating tables (deduct values, URCI from the total
    /// deduct value and q) stand in no file: those members raise as lost.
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

        /// <summary>
        /// The density of a distress: its quantity in percent of the sample's area (URCI_SampleData.Density is a
        /// numeric(6,1), beside the quantity's numeric(6,1): a fraction would not keep); 0 for a sample without area.
        /// </summary>
        public static double GetDensity(double area, double quantity)
        {
            return area > 0 ? quantity / area * 100.0 : 0.0;
        }

        /// <summary>Lost: the deduct value curves of the URCI distresses (by severity and density) stand in no file.</summary>
        public static short GetDeductValue(URCI_DistressType distressType, URCI_Severity severity, double density)
        {
            throw new NotSupportedException("URCIUtils.GetDeductValue is lost (the URCI deduct value tables stand in no file).");
        }

        public static short GetDeductValue(URCI_DistressType distressType, URCI_Severity severity, double area, double quantity)
        {
            return GetDeductValue(distressType, severity, GetDensity(area, quantity));
        }

        /// <summary>Lost: the URCI rating curves (URCI from the total deduct value and q) and their rating names stand in no file.</summary>
        public static void GetURCIValues(short totalDeductValue, short qValue, out short urci, out string ratingDescription)
        {
            throw new NotSupportedException("URCIUtils.GetURCIValues is lost (the URCI rating curves stand in no file).");
        }

        /// <summary>
        /// The stored code of a severity: URCI_SampleData.Severity is a varchar(1), read back upper-cased, so the
        /// code is the first letter of the severity's name, upper-cased.
        /// </summary>
        public static string GetDBSeverity(URCI_Severity severity)
        {
            return severity.ToString().Substring(0, 1).ToUpperInvariant();
        }

        /// <summary>
        /// The severity of a stored code (<see cref="GetDBSeverity"/>); none stored is Undefined. A code of a level
        /// that stands in no file (only Undefined does) raises as lost.
        /// </summary>
        public static URCI_Severity GetSeverityFromDB(string dbSeverity)
        {
            if (string.IsNullOrWhiteSpace(dbSeverity))
                return URCI_Severity.Undefined;
            foreach (URCI_Severity severity in Enum.GetValues(typeof(URCI_Severity)))
            {
                if (GetDBSeverity(severity) == dbSeverity.Trim().ToUpperInvariant())
                    return severity;
            }
            throw new NotSupportedException("URCI severity '" + dbSeverity + "' is lost (the severity levels stand in no file).");
        }
    }
}
