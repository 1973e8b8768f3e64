using System;
using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    public static partial class Convert
    {
        /// <summary>
        /// Adds the geometry of <paramref name="shape"/> to <paramref name="target"/>, part by part, each point
        /// converted from the coordinate system of the shape's layer to that of the target's layer.
        /// </summary>
        public static void UnprojectShape(this DRAROVEL_Shape shape, DRAROVEL_Shape target)
        {
            if (shape == null) throw new ArgumentNullException("shape");
            if (target == null) throw new ArgumentNullException("target");
            DRAROVEL_CSCoordinateSystem fromCS = shape.Layer == null ? null : shape.Layer.CS;
            DRAROVEL_CSCoordinateSystem toCS = target.Layer == null ? null : target.Layer.CS;
            for (int part = 0; part < shape.GetNumParts(); part++)
            {
                target.AddPart();
                for (int pos = 0; pos < shape.GetPartSize(part); pos++)
                {
                    DRAROVEL_Point point = shape.GetPoint(part, pos);
                    target.AddPoint(fromCS == null || toCS == null ? point : toCS.FromCS(fromCS, point));
                }
            }
        }
    }
}
