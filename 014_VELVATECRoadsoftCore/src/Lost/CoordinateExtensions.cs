using DALRINOR.GPS;
using LorlaRel.RENNORIX;

namespace VELVATEC.Roadsoft.Shared
{
    /// <summary>
    /// Hands GPS coordinates to the GIS kernel.
    /// </summary>
    public static class CoordinateExtensions
    {
        /// <summary>
        /// The kernel point at the coordinate: x is its longitude (or projected x), y its latitude
        /// (or projected y).
        /// </summary>
        public static DRAROVEL_Point ToDRAROVELPoint(this Coordinate coordinate)
        {
            return DRAROVEL_Utils.GisPoint(coordinate.Longitude, coordinate.Latitude);
        }
    }
}
