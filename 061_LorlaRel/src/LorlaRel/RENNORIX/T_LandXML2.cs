/*
 * Adds the maths for Bezier sampling and the static writers that turn points, vertices and faces
 * into SAX character data, in Y X [Z] order, through the owning object's saxWriter. T_PointContext
 * and T_GroupContext carry that owner plus per-call state into the static methods. startGroup and
 * endGroup open and close the collection element that wraps one shape type, and they must be kept
 * in step with each other and with writeGeometry.
 */
using System;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    internal partial class T_LandXML : DRAROVEL_Object
    {
        #region v.2.0 structure

        /// <summary>
        /// Returns _value! as a double, computed by multiplying down from _value. For example, 3
        /// gives 3*2*1=6 and 0 gives 1. A negative input skips the loop and is returned unchanged.
        /// </summary>
        internal static double factorial(int _value)
        {
            int i;
            double result;

            if (_value == 0)
            {
                result = 1;
                return result;
            }

            result = _value;

            for (i = _value - 1; i >= 1; i -= 1)
                result *= i;

            return result;
        }

        /// <summary>
        /// Evaluates a Bezier curve of any degree at _pos as a sum of binomial(n,i)·(1-t)^(n-i)·t^i
        /// times each control point, with n one less than the point count. For three points at
        /// t=0.5 the weights are 0.25, 0.5 and 0.25.
        /// </summary>
        internal DRAROVEL_Point3D bezierPoint(
                                           double _pos,
                                           DRAROVEL_Point3D[] _points
                                         )
        {

            double X = 0;
            double Y = 0;
            double Z = 0;

            double midresult;
            double angularpart;
            double degreepart;

            int i;

            // n! is computed once and divided by i!(n-i)! per term to give the binomial
            // coefficient.
            midresult = factorial(_points.Length - 1);

            for (i = 0; i <= _points.Length - 1; i += 1)
            {
                // For n=2 and i=1 this gives 2/(1·1)=2, the middle coefficient of a quadratic
                // curve.
                angularpart = (midresult / (factorial(i) * factorial((_points.Length - 1) - i)));
                degreepart = LorlaRel.RTL.__Global.Power((1 - _pos), ((_points.Length - 1) - i))
                                           * LorlaRel.RTL.__Global.Power(_pos, i);

                X = X + (angularpart*degreepart*_points[i].X);
                Y = Y + (angularpart*degreepart*_points[i].Y);
                Z = Z + (angularpart*degreepart*_points[i].Z);
            }

            DRAROVEL_Point3D res = __Global.GisPoint3D(X,Y,Z);
            return res;
        }


        #endregion

        #region private functions
        /// <summary>
        /// Per-shape writing state: is3D chooses two or three coordinates, and owner gives the
        /// static writers access to saxWriter.
        /// </summary>
        internal struct T_PointContext
        {
            public bool is3D;
            public T_LandXML owner;
        }

        /// <summary>
        /// Lets any class-typed reference go through FreeObject, which takes an object by ref.
        /// Whatever FreeObject leaves in the slot is cast back to T, and a value that is not a T
        /// becomes null.
        /// </summary>
        internal static void freeObject<T>(
                   ref T _obj
                   ) where T : class
        {
            object obj = _obj ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            _obj = obj as T ;
        }

        /// <summary>
        /// Formats a 2D point as "Y X", matching the order in which parsePoint and addPoints read
        /// coordinates back.
        /// </summary>
        public static String pointToStr(
               ref T_PointContext a,
               DRAROVEL_Point _ptg
               )
        {
            String s ;

            s = LorlaRel.RTL.__Global.Format("%s %s", new []
                                         {
                                             LorlaRel.RTL.__Global.DotFloatToStr( _ptg.Y ),
                                             LorlaRel.RTL.__Global.DotFloatToStr(  _ptg.X ),
                                         }
                                 );
            return s;
        }

        /// <summary>
        /// Formats a 3D point as "Y X Z".
        /// </summary>
        public static String point3DToStr(
               ref T_PointContext a,
               DRAROVEL_Point3D _ptg
               )
        {
            String s ;

            s = LorlaRel.RTL.__Global.Format("%s %s %s", new []
                                         {
                                             LorlaRel.RTL.__Global.DotFloatToStr( _ptg.Y ),
                                             LorlaRel.RTL.__Global.DotFloatToStr( _ptg.X ),
                                             LorlaRel.RTL.__Global.DotFloatToStr( _ptg.Z )
                                         }
                                 );
            return s;
        }

                /// <summary>
                /// Writes the first _partsize points of a part as one space-separated list, with a
                /// separator after every point but the last, so "1 2 3 4" rather than "1 2 3 4 ".
                /// Each point is sent as its own Characters call.
                /// </summary>
                public static void writePoints(
               ref T_PointContext a,
                DRAROVEL_Shape _shp,
                int _partno,
                int _partsize
                )
        {
            int iI;
            String s;
            for (iI = 0; iI <= _partsize-1; iI++)
            {
                 if (a.is3D)
                     s = point3DToStr(ref a, _shp.GetPoint3D(_partno, iI));
                 else
                     s = pointToStr(ref a, _shp.GetPoint(_partno, iI));

                 // No separator follows the last point, so the list text has no trailing space.
                 if (iI < (_partsize-1))
                     s = s + " ";
                a.owner.saxWriter.Characters(  s ) ;
        }
        }

         /// <summary>
         /// Writes one point of a part as character data; callers wrap it in Start, End or CgPoint
         /// elements.
         /// </summary>
         public static void writePoint(
                   ref T_PointContext a,
                   DRAROVEL_Shape _shp,
                   int _partno,
                   int _pointno
                   )
        {
             String s ;
             if (a.is3D)
                s = point3DToStr(ref a, _shp.GetPoint3D(_partno, _pointno));
             else
                 s = pointToStr(ref a, _shp.GetPoint(_partno, _pointno));
             a.owner.saxWriter.Characters(  s ) ;
        }

        /// <summary>
        /// Writes a mesh vertex in the same Y X [Z] order as shape points, so loadSurfaceFaces can
        /// parse it with parsePoint.
        /// </summary>
        public static void writeVertex(
                   ref T_PointContext a,
                   DRAROVEL_SingleVector _v
                   )
        {

            String s ;

            if (a.is3D)
                s = LorlaRel.RTL.__Global.Format("%s %s %s",
                        new []
                       {LorlaRel.RTL.__Global.DotFloatToStr(_v.Y),
                        LorlaRel.RTL.__Global.DotFloatToStr(_v.X),
                        LorlaRel.RTL.__Global.DotFloatToStr(_v.Z)
                        }
                        );
            else
                s = LorlaRel.RTL.__Global.Format("%s %s",
                        new []
                       {LorlaRel.RTL.__Global.DotFloatToStr(_v.Y),
                        LorlaRel.RTL.__Global.DotFloatToStr(_v.X),
                        }
                        );

            a.owner.saxWriter.Characters(  s ) ;
        }


        /// <summary>
        /// Writes three vertex indices separated by spaces, which parseFace reads back as three
        /// integers.
        /// </summary>
        public static void writeFace(
                ref T_PointContext a,
                int _v1,
                int _v2,
                int _v3
                )
        {
            String s ;
            s = LorlaRel.RTL.__Global.Format("%d %d %d",
                new object[]
               {_v1,
                _v2,
                _v3
                }
                );
            a.owner.saxWriter.Characters(  s ) ;

        }
        /// <summary>
        /// Carries what startGroup and endGroup need to choose tags: the shape type, the owner and
        /// the exported layer.
        /// </summary>
        internal struct T_GroupContext
        {
            public DRAROVEL_ShapeType _type;
            public T_LandXML owner;
            public DRAROVEL_LayerVector _self;
        }

        /// <summary>
        /// Opens the collection element for one shape type. Points open a single shared CgPoints
        /// only when there are no fields, because otherwise writeGeometry wraps each point itself.
        /// Contours open a four-level nest, while other lines, polygons and multipatches open one
        /// element chosen by FExportType.
        /// </summary>
        public static void startGroup(
               ref T_GroupContext a
               )
        {
            switch (a._type )
            {
                case DRAROVEL_ShapeType.Point:
                    if (!a.owner.hasFields)
                        a.owner.startTag("CgPoints", null);
                    break;
                case DRAROVEL_ShapeType.MultiPoint:
                    if (!a.owner.hasFields)
                        a.owner.startTag("CgPoints", null);
                    break;
                case DRAROVEL_ShapeType.Arc:
                     // Contour output nests Surfaces, then a Surface named after the layer, then
                     // SourceData, then Contours; endGroup closes all four in reverse.
                     if (a.owner.FExportType == "Contours")
                     {

                        a.owner.startTag("Surfaces", null);
                        LorlaRel.XML.IMXAttributes attr = new LorlaRel.XML.CoSAXAttributes();
                        try
                        {
                            a.owner.addAttribute(attr, "name", a._self.Name);
                            // The counter is bumped here, so the numbering of the following
                            // contour features is shifted by one.
                            a.owner.iPtn = a.owner.iPtn + 1;
                            a.owner.startTag("Surface", attr);
                        }
                        finally
                        {
                            freeObject( ref attr );
                        }
                        a.owner.startTag("SourceData", null);
                        a.owner.startTag("Contours", null);
                     }
                     else if (a.owner.FExportType == "PlanFeatures" )
                       { a.owner.startTag("PlanFeatures", null);   }
                    else
                       { a.owner.startTag("Alignments", null);   };
                    break;
                case DRAROVEL_ShapeType.Polygon:
                    a.owner.startTag("Parcels", null);
                    break;
                case DRAROVEL_ShapeType.MultiPatch:
                    if (a.owner.FExportType == "Parcels")
                        a.owner.startTag("Parcels", null);
                    else
                        a.owner.startTag("Surfaces", null);
                    break;
            }
        }

        /// <summary>
        /// Closes exactly what startGroup opened for the same type and export setting, in reverse
        /// order. Both methods must change together or the XML nesting breaks.
        /// </summary>
        public static void endGroup(
               ref T_GroupContext a
               )
        {
             switch (a._type )
             {
                case DRAROVEL_ShapeType.Point:
                    if (!a.owner.hasFields)
                        a.owner.endTag("CgPoints");
                    break;
                case DRAROVEL_ShapeType.MultiPoint:
                    if (!a.owner.hasFields)
                        a.owner.endTag("CgPoints");
                    break;
                case DRAROVEL_ShapeType.Arc:
                     // Closes the four contour levels from the inside out, matching the order
                     // opened in startGroup.
                     if (a.owner.FExportType == "Contours")
                     {
                        a.owner.endTag("Contours");
                        a.owner.endTag("SourceData");
                        a.owner.endTag("Surface");
                        a.owner.endTag("Surfaces");

                     }else if (a.owner.FExportType == "PlanFeatures" )
                     {
                         a.owner.endTag("PlanFeatures");

                     }
                    else
                     {
                        a.owner.endTag("Alignments");
                    };
                    break;
                case DRAROVEL_ShapeType.Polygon:
                    a.owner.endTag("Parcels");
                    break;
                case DRAROVEL_ShapeType.MultiPatch:
                    if (a.owner.FExportType == "Parcels")
                        a.owner.endTag("Parcels");
                    else
                        a.owner.endTag("Surfaces");
                    break;
             }
       }
        #endregion
    }
}
