using DALRINOR.GPS;
using LorlaRel.RENNORIX;

namespace VELVATEC.Roadsoft.Shared
{
    /// <summary>
    /// Hands kernel points back to the GPS code.
    /// </summary>
    public static class DRAROVELPointExtensions
    {
        /// <summary>
        /// The coordinate at the kernel point: its longitude (or projected x) is the point's x, its latitude
        /// (or projected y) the point's y.
        /// </summary>
        public static Coordinate ToCoordinate(this DRAROVEL_Point point)
        {
            return new Coordinate(point.X, point.Y);
        }
    }
}
