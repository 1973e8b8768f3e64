using System;
using System.Runtime.Serialization;
using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    public static partial class Convert
    {
        /// <summary>
        /// The kernel shape type that a layer of the vector type holds: lines are arcs, areas are
        /// polygons, a layer of all kinds holds complex shapes. A type that holds no shapes (none, a
        /// group, a grid) raises <see cref="ConvertException"/>.
        /// </summary>
        public static DRAROVEL_ShapeType ToDRAROVELShapeType(this VectorType vectorType)
        {
            switch (vectorType)
            {
                case VectorType.Unknown: return DRAROVEL_ShapeType.Unknown;
                case VectorType.Point: return DRAROVEL_ShapeType.Point;
                case VectorType.Line:
                case VectorType.Arc: return DRAROVEL_ShapeType.Arc;
                case VectorType.Polygon:
                case VectorType.Area: return DRAROVEL_ShapeType.Polygon;
                case VectorType.All: return DRAROVEL_ShapeType.Complex;
                default: throw new ConvertException("The vector type " + vectorType + " has no shape type.");
            }
        }
    }

    /// <summary>
    /// Raised when a value has no counterpart in the type it is converted to.
    /// </summary>
    [Serializable]
    public class ConvertException : Exception
    {
        public ConvertException() { }
        public ConvertException(string message) : base(message) { }
        public ConvertException(string message, Exception innerException) : base(message, innerException) { }
        protected ConvertException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
