/*
 * Holds one position as longitude and latitude in degrees, together with the matching WGS point.
 * It can be built from a projected point and its coordinate system, from decimal degrees, or from
 * degrees, minutes and seconds. Each constructor calls the matching UpdatePosition overload, which
 * sets all three values together.
 */
using LorlaRel.RENNORIX;


namespace VELVATEC.Roadsoft.Core
{
    public class GeoPosition
    {
        /// <summary>
        /// Degrees per radian (180/π). Multiplying turns the WGS point's radians into degrees, and
        /// dividing turns them back.
        /// </summary>
        public const double DEGREES = 57.29577951308232;

        internal void UpdatePosition(DRAROVEL_Point point, DRAROVEL_CSCoordinateSystem cs)
        {
            var wgsPoint = cs.ToWGS(point);

            // X becomes longitude and Y becomes latitude.
            Longitude = wgsPoint.X * DEGREES;
            Latitude = wgsPoint.Y * DEGREES;
            WGSTGISPoint = wgsPoint;
        }

        public GeoPosition(DRAROVEL_Point point, DRAROVEL_CSCoordinateSystem cs)
        {
            UpdatePosition(point, cs);
        }

        internal void UpdatePosition(double longitude, double latitude)
        {
            Longitude = longitude;
            Latitude = latitude;
            WGSTGISPoint = new DRAROVEL_Point(Longitude / DEGREES, Latitude / DEGREES);
        }

        internal GeoPosition(double longitude, double latitude)
        {
            UpdatePosition(longitude, latitude);
        }

        /// <summary>
        /// Minutes and seconds take the sign of the degrees, so -83° 30' 36" gives -83 - 0.5 - 0.01
        /// = -83.51. A degree value of 0 takes the positive branch.
        /// </summary>
        public void UpdatePosition(double degreesLon, double minutesLon, double secondsLon, double degreesLat, double minutesLat, double secondsLat)
        {
            if(degreesLon >= 0.0)
            {
                Longitude = ((secondsLon / 3600.0) + (minutesLon / 60.0)) + degreesLon;
            }
            else//west of prime meridian
            {
                Longitude = (-(secondsLon / 3600.0) - (minutesLon / 60.0)) + degreesLon;
            }
            if(degreesLat >= 0.0)
            {
                Latitude = ((secondsLat / 3600.0) + (minutesLat / 60.0)) + degreesLat;
            }
            else
            {
                Latitude = (-(secondsLat / 3600.0) - (minutesLat / 60.0)) + degreesLat;
            }

            WGSTGISPoint = new DRAROVEL_Point(Longitude / DEGREES, Latitude / DEGREES);
        }

        public GeoPosition(double degreesLon, double minutesLon, double secondsLon, double degreesLat, double minutesLat, double secondsLat)
        {
            UpdatePosition(degreesLon, minutesLon, secondsLon, degreesLat, minutesLat, secondsLat);
        }

        public DRAROVEL_Point WGSTGISPoint { get; private set; }
        /// <summary>
        /// Setting Latitude or Longitude directly leaves WGSTGISPoint unchanged. Only the
        /// UpdatePosition overloads keep all three values in step.
        /// </summary>
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
