using System;
using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// Unit conversions used with map coordinates.
    /// </summary>
    public static partial class Convert
    {
        /// <summary>Converts a distance from one coordinate-system unit to another.</summary>
        public static double Measurement(double value, DRAROVEL_CSUnits fromUnits, DRAROVEL_CSUnits toUnits)
        {
            if (fromUnits == null)
                throw new ArgumentNullException("fromUnits");
            if (toUnits == null)
                throw new ArgumentNullException("toUnits");
            return fromUnits.ToUnits(toUnits, value);
        }

        /// <summary>Angles in degrees.</summary>
        public static class Degrees
        {
            public static double ToRadians(double degrees)
            {
                return degrees * (Math.PI / 180.0);
            }
        }
    }
}
