using System;
using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// Unit conversions used with map coordinates.
    /// </summary>
    public static class Convert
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

        /// <summary>
        /// The kind of vector drawing settings a kernel shape type takes: arcs draw as lines, multipoints
        /// as points; complex shapes take all kinds; deleted and null shapes none.
        /// </summary>
        public static VectorType ToVectorType(DRAROVEL_ShapeType shapeType)
        {
            switch (shapeType)
            {
                case DRAROVEL_ShapeType.Point:
                case DRAROVEL_ShapeType.MultiPoint: return VectorType.Point;
                case DRAROVEL_ShapeType.Arc: return VectorType.Line;
                case DRAROVEL_ShapeType.Polygon:
                case DRAROVEL_ShapeType.MultiPatch: return VectorType.Polygon;
                case DRAROVEL_ShapeType.Complex: return VectorType.All;
                case DRAROVEL_ShapeType.Unknown: return VectorType.Unknown;
                default: return VectorType.None;
            }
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
