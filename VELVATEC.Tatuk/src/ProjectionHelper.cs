using System;
using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// Projects WGS 84 longitudes and latitudes (degrees) into a map coordinate system.
    /// </summary>
    public class ProjectionHelper
    {
        private readonly DRAROVEL_CSCoordinateSystem _CS;

        public ProjectionHelper(DRAROVEL_CSCoordinateSystem cs)
        {
            if (cs == null)
                throw new ArgumentNullException("cs");
            _CS = cs;
        }

        /// <summary>The coordinate system given as a framework stores it: an EPSG code, else its WKT.</summary>
        public ProjectionHelper(string projection)
            : this(int.TryParse(projection, out int epsg) ? DRAROVEL_CSFactory.ByEPSG(epsg) : DRAROVEL_CSFactory.ByWKT(projection))
        {
        }

        /// <summary>The map coordinate system projected into.</summary>
        public DRAROVEL_CSCoordinateSystem CS
        {
            get { return _CS; }
        }

        /// <summary>Replaces a longitude (x) and latitude (y) in degrees by the map coordinates of that place.</summary>
        public void Project(ref double x, ref double y)
        {
            DRAROVEL_Point pt = _CS.FromWGS(new DRAROVEL_Point(x * (Math.PI / 180.0), y * (Math.PI / 180.0)));
            x = pt.X;
            y = pt.Y;
        }
    }
}
