using System;
using System.Linq;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    public static partial class __Global
    {

        /// <summary>
        /// Calculate distance between the border of a line and point P.
        /// </summary>
        /// <param name="_lineA">
        /// lines beginning
        /// </param>
        /// <param name="_lineB">
        /// lines end
        /// </param>
        /// <param name="_ptg">
        /// a point
        /// </param>
        /// <returns>
        /// distance between the line and a point
        /// </returns>
        public static Double GisLine2Point3D( DRAROVEL_Point3D _lineA, DRAROVEL_Point3D _lineB, DRAROVEL_Point3D _ptg )
        {
            Double dist ;
            Double denominator ;
            Double r ;

            var P  = new global::Internal.Vector3D(_lineA.X, _lineA.Y, _lineA.Z);
            var P2 = new global::Internal.Vector3D(_lineB.X, _lineB.Y, _lineB.Z);
            var P3 = new global::Internal.Vector3D(_ptg.X,   _ptg.Y,   _ptg.Z  );

            var  D21  = P2 - P;
            var  D31  = P3 - P;

            var  cross = D21 * D31;

            var  cross_len      = cross.Length();
            var  line_width     = D21.Length();

          if (GisIsSameValue(line_width, 0))
          {
            dist = GisPoint2Point3D(_lineA, _ptg);
            return dist;
          }

            denominator = (_ptg.X - _lineA.X) * (_lineB.X - _lineA.X) +
                          (_ptg.Y - _lineA.Y) * (_lineB.Y - _lineA.Y) +
                          (_ptg.Z - _lineA.Z) * (_lineB.Z - _lineA.Z);
            r = denominator / (line_width * line_width);

            if(r < 0)
                dist = GisPoint2Point3D(_lineA, _ptg);
            else if(r > 1)
                dist = GisPoint2Point3D(_lineB, _ptg);
            else
                dist = cross_len / line_width;

          return dist ;
        }

        /// <summary>
        /// Calculate fuzzy distancebetween the border of a line and point P.
        /// </summary>
        /// <param name="_lineA">
        /// lines beginning
        /// </param>
        /// <param name="_lineB">
        /// lines end
        /// </param>
        /// <param name="_ptg">
        /// a point
        /// </param>
        /// <returns>
        /// distance between the line and a point
        /// </returns>
        public static Double GisLine2Point3DFuzzy( DRAROVEL_Point3D _lineA, DRAROVEL_Point3D _lineB, DRAROVEL_Point3D _ptg )
        {
            return GisLine2Point3D( _lineA, _lineB, _ptg );
        }

        /// <summary>
        /// Calculate 3D distance between two lines.
        /// </summary>
        /// <param name="_line1A">
        /// first line beginning
        /// </param>
        /// <param name="_line1B">
        /// first line end
        /// </param>
        /// <param name="_line2A">
        /// second line beginning
        /// </param>
        /// <param name="_line2B">
        /// second line end
        /// </param>
        /// <returns>
        /// distance between the lines
        /// </returns>
        public static Double GisLine2Line3D( DRAROVEL_Point3D _line1A, DRAROVEL_Point3D _line1B, DRAROVEL_Point3D _line2A, DRAROVEL_Point3D _line2B )
        {
            Double result;

            result = GIS_MAX_DOUBLE ;
            result = Math.Min( result, GisLine2Point3D( _line1A, _line1B, _line2A ) );
            result = Math.Min( result, GisLine2Point3D( _line1A, _line1B, _line2B ) );
            result = Math.Min( result, GisLine2Point3D( _line2A, _line2B, _line1A ) );
            result = Math.Min( result, GisLine2Point3D( _line2A, _line2B, _line1B ) );

            return result ;
        }
    }
}
