/*
 * Defines a transform whose forward and inverse mappings are delegated to a callback the caller
 * supplies, along with the value types the transforms share: 2D points, 3D points with an extra M
 * ordinate, 2D and four-axis extents, and a control-point record. Transform and Untransform widen
 * the 2D point to a 3D point with Z and M set to zero, run the 3D routine, and keep only X and Y,
 * so every mapping passes through the callback. When no callback is set, points come back
 * unchanged. Each ToString override formats its values through the runtime Format helper with %s
 * placeholders.
 */
namespace LorlaRel.RENNORIX
{
    using LorlaRel.RTL;

    public class DRAROVEL_TransformCustom : DRAROVEL_Transform
    {
        /// <summary>
        /// Backing field for CustomTransformEvent; while it is null, both directions leave points
        /// as given.
        /// </summary>
        internal DRAROVEL_TransformCustomProc FCustomTransformEvent;

        public override DRAROVEL_Point Transform( DRAROVEL_Point _ptg )
        {
            DRAROVEL_Point3D p;
            DRAROVEL_Point result;

            // Z and M start at zero, so the callback always sees 0 there for 2D input, and
            // anything it writes to Z or M is dropped when the result is narrowed back to X and Y.
            p = new DRAROVEL_Point3D(_ptg.X, _ptg.Y, 0, 0);
            Transform3D_Ref(ref p);

            result = new DRAROVEL_Point(p.X, p.Y);
            return result;
        }

        public override DRAROVEL_Point Untransform( DRAROVEL_Point _ptg )
        {
            DRAROVEL_Point3D p;
            DRAROVEL_Point result;

            // Same widening as Transform, but the 3D routine passes false to the callback so that
            // it applies the inverse mapping.
            p = new DRAROVEL_Point3D(_ptg.X, _ptg.Y, 0, 0);
            Untransform3D_Ref(ref p);

            result = new DRAROVEL_Point(p.X, p.Y);
            return result;
        }

        public override void Transform3D_Ref(ref DRAROVEL_Point3D _ptg)
        {
            DRAROVEL_TransformCustom self = this;

            // The callback receives true for the forward direction and edits the point in place
            // through the ref parameter.
            if (self.CustomTransformEvent != null)
                self.CustomTransformEvent(true, ref _ptg);
        }

        public override void Untransform3D_Ref(ref DRAROVEL_Point3D _ptg)
        {
            DRAROVEL_TransformCustom self = this;

            // false asks the callback for the inverse mapping of the same point.
            if (self.CustomTransformEvent != null)
                self.CustomTransformEvent(false, ref _ptg);
        }

        public DRAROVEL_TransformCustomProc CustomTransformEvent
        {
            get
            {
                return FCustomTransformEvent;
            }
            set
            {
                FCustomTransformEvent = value;
            }
        }

        public DRAROVEL_TransformCustom()
            : base()
        {

        }
    }
}
namespace Internal
{
    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;

    /// <summary>
    /// A control point pair: Source is a position in the input space and Target is where it should
    /// land. The polynomial transform fits only pairs whose Active flag is set, and it writes Uid
    /// as the first field of each saved point entry.
    /// </summary>
    internal class GCPPoint
    {
        public DRAROVEL_Point Source;

        public DRAROVEL_Point Target;

        public int Uid;

        public bool Active;

        public GCPPoint() : base()
        {

        }
    }
}
namespace LorlaRel.RENNORIX
{
    using LorlaRel.RTL;

    public struct DRAROVEL_Point
    {
        public double X;
        public double Y;

        /// <summary>
        /// Integer overload; the values are widened to double, so DRAROVEL_Point(3, 4) holds the
        /// same values as DRAROVEL_Point(3.0, 4.0).
        /// </summary>
        public DRAROVEL_Point(int _x, int _y)
        {
            X = _x;
            Y = _y;
        }

        public DRAROVEL_Point(double _x, double _y)
        {
            X = _x;
            Y = _y;
        }

        public override string ToString()
        {
            // Each coordinate is turned into text with double.ToString first, and the %s
            // placeholders then splice those strings in.
            string result = LorlaRel.RTL.__Global.Format("X = %s Y = %s", new object[] { X.ToString(), Y.ToString() });
            return result;
        }
    }

    public struct DRAROVEL_Point3DInt
    {
        public int X;
        public int Y;
        public int Z;

        public DRAROVEL_Point3DInt(int _x, int _y, int _z)
        {
            X = _x;
            Y = _y;
            Z = _z;
        }
    }

    public struct DRAROVEL_Point3D
    {
        public double X;
        public double Y;
        public double Z;
        /// <summary>
        /// M is a fourth ordinate carried next to Z; constructors that omit it set it to 0, and
        /// those that also omit Z set Z to 0.
        /// </summary>
        public double M;

        public DRAROVEL_Point3D(int _x, int _y)
        {
            X = _x;
            Y = _y;
            Z = 0;
            M = 0;
        }

        public DRAROVEL_Point3D(int _x, int _y, int _z)
        {
            X = _x;
            Y = _y;
            Z = _z;
            M = 0;
        }

        public DRAROVEL_Point3D(int _x, int _y, int _z, int _m)
        {
            X = _x;
            Y = _y;
            Z = _z;
            M = _m;
        }

        public DRAROVEL_Point3D(double _x, double _y)
        {
            X = _x;
            Y = _y;
            Z = 0;
            M = 0;
        }

        public DRAROVEL_Point3D(double _x, double _y, double _z)
        {
            X = _x;
            Y = _y;
            Z = _z;
            M = 0;
        }

        public DRAROVEL_Point3D(double _x, double _y, double _z, double _m)
        {
            X = _x;
            Y = _y;
            Z = _z;
            M = _m;
        }

        public override string ToString()
        {
            string result = LorlaRel.RTL.__Global.Format("X = %s Y = %s Z = %s M = %s", new object[] { X.ToString(),
                                                                               Y.ToString(), Z.ToString(), M.ToString()
                                                                              }
                                            );
            return result;
        }
    }

    public partial struct DRAROVEL_Extent
    {
        /// <summary>
        /// Corner bounds are stored as given; no constructor checks that XMin &lt;= XMax or YMin
        /// &lt;= YMax.
        /// </summary>
        public double XMin;
        public double YMin;
        public double XMax;
        public double YMax;

        public DRAROVEL_Extent(int _xmin, int _ymin, int _xmax, int _ymax)
        {
            XMin = _xmin;
            YMin = _ymin;
            XMax = _xmax;
            YMax = _ymax;
        }

        public DRAROVEL_Extent(double _xmin, double _ymin, double _xmax, double _ymax)
        {
            XMin = _xmin;
            YMin = _ymin;
            XMax = _xmax;
            YMax = _ymax;
        }

        public override string ToString()
        {
            string result = LorlaRel.RTL.__Global.Format("XMin = %s YMin = %s XMax = %s YMax = %s", new object[] { XMin.ToString(),
                                                                                             YMin.ToString(), XMax.ToString(),
                                                                                             YMax.ToString()
                                                                                            }
                                           );
            return result;
        }
    }

    /// <summary>
    /// A range over X, Y, Z and M; the four-argument constructors cover X and Y only and set the Z
    /// and M bounds to 0.
    /// </summary>
    public struct DRAROVEL_Extent3D
    {
        public double XMin;
        public double YMin;
        public double ZMin;
        public double MMin;
        public double XMax;
        public double YMax;
        public double ZMax;
        public double MMax;

        public DRAROVEL_Extent3D(int _xmin, int _ymin, int _xmax, int _ymax)
        {
            XMin = _xmin;
            YMin = _ymin;
            ZMin = 0;
            MMin = 0;
            XMax = _xmax;
            YMax = _ymax;
            ZMax = 0;
            MMax = 0;
        }

        public DRAROVEL_Extent3D(int _xmin, int _ymin, int _zmin, int _mmin, int _xmax, int _ymax, int _zmax, int _mmax)
        {
            XMin = _xmin;
            YMin = _ymin;
            ZMin = _zmin;
            MMin = _mmin;
            XMax = _xmax;
            YMax = _ymax;
            ZMax = _zmax;
            MMax = _mmax;
        }

        public DRAROVEL_Extent3D(double _xmin, double _ymin, double _xmax, double _ymax)
        {
            XMin = _xmin;
            YMin = _ymin;
            ZMin = 0;
            MMin = 0;
            XMax = _xmax;
            YMax = _ymax;
            ZMax = 0;
            MMax = 0;
        }

        public DRAROVEL_Extent3D(double _xmin, double _ymin, double _zmin, double _mmin, double _xmax, double _ymax, double _zmax, double _mmax)
        {
            XMin = _xmin;
            YMin = _ymin;
            ZMin = _zmin;
            MMin = _mmin;
            XMax = _xmax;
            YMax = _ymax;
            ZMax = _zmax;
            MMax = _mmax;
        }

        public override string ToString()
        {
            string result = LorlaRel.RTL.__Global.Format("XMin = %s YMin = %s ZMin = %s MMin = %s XMax = %s YMax = %s ZMax = %s MMax = %s",
                                            new object[] { XMin.ToString(), YMin.ToString(), ZMin.ToString(),
                                                        MMin.ToString(), XMax.ToString(), YMax.ToString(),
                                                        ZMax.ToString(), MMax.ToString()
                                                        }
                                            );
            return result;
        }
    }
}
