using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    public static partial class Convert
    {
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
    }
}
