using System;
using LorlaRel.RENNORIX;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Geometry of the driveway lines drawn from a road's centre line: the side offset they get, and the
    /// line to a GPS position that lies beyond the beginning or end of the road (PR).
    /// </summary>
    public static class DrivewayShapeUtils
    {
        /// <summary>
        /// Length (map units) of a driveway line drawn off the road's centre line. The value is chosen:
        /// no file shows it.
        /// </summary>
        public const double MINIMUM_DRIVEWAY_LENGTH = 20;

        /// <summary>
        /// Whether <paramref name="test"/> lies beyond the end of the road rather than beside it.
        /// <paramref name="line"/> is the point of the road closest to <paramref name="test"/> and
        /// <paramref name="pointInLine"/> a point offset square to the road from it: a position beside the
        /// road lies on the line through the two, one beyond the road's end does not.
        /// </summary>
        public static bool IsOutsidePR(DRAROVEL_Point line, DRAROVEL_Point pointInLine, DRAROVEL_Point test)
        {
            double ox = pointInLine.X - line.X;
            double oy = pointInLine.Y - line.Y;
            double tx = test.X - line.X;
            double ty = test.Y - line.Y;
            double offsetLength = Math.Sqrt(ox * ox + oy * oy);
            double testLength = Math.Sqrt(tx * tx + ty * ty);
            if (offsetLength == 0 || testLength == 0)
                return false;

            // the sine of the angle between the offset and the way to the test position
            double sine = Math.Abs(ox * ty - oy * tx) / (offsetLength * testLength);
            return sine > 1e-3;
        }

        /// <summary>
        /// The end of a driveway line from <paramref name="start"/> toward <paramref name="gpsPoint"/>,
        /// <see cref="MINIMUM_DRIVEWAY_LENGTH"/> long.
        /// </summary>
        public static DRAROVEL_Point CreateEndPoint(DRAROVEL_Point start, DRAROVEL_Point gpsPoint)
        {
            double dx = gpsPoint.X - start.X;
            double dy = gpsPoint.Y - start.Y;
            double length = Math.Sqrt(dx * dx + dy * dy);
            if (length == 0)
                return gpsPoint;

            return new DRAROVEL_Point(start.X + dx / length * MINIMUM_DRIVEWAY_LENGTH, start.Y + dy / length * MINIMUM_DRIVEWAY_LENGTH);
        }
    }
}
