/*
 * Adds internal helpers and a metaclass to the abstract shape base. TransformPoint3D applies the
 * affine transform stored in TransformMatrix3D about that struct's own pivot point. FloatModulo
 * returns a remainder using an integer quotient. The other nested structs carry no methods and
 * only group fields for callers to fill and pass around. The nested MetaClass holds one shared
 * instance made in its static constructor, reports DRAROVEL_Shape as the runtime type, and throws
 * from every construction overload.
 */
namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Base abstract class for all shape objects.
    /// </summary>
    public abstract partial class DRAROVEL_Shape : DRAROVEL_ShapeAbstract
    {
        /// <summary>
        /// An affine 3D transform about a pivot. The first digit of each _mXY names the input axis
        /// and the second the output axis, so _m11, _m21 and _m31 weigh X, Y and Z into the output
        /// X. _dx, _dy and _dz are added after the multiply, and _origin is the pivot.
        /// </summary>
        internal struct TransformMatrix3D
        {
            public DRAROVEL_Point3D _origin;
            public double _m11;
            public double _m21;
            public double _m31;
            public double _dx;
            public double _m12;
            public double _m22;
            public double _m32;
            public double _dy;
            public double _m13;
            public double _m23;
            public double _m33;
            public double _dz;
        }
        /// <summary>
        /// The matrix is taken by ref so the thirteen-field struct is not copied on each call. The
        /// point is moved so the pivot sits at zero, multiplied and translated, then moved back.
        /// For example, with _origin (1,1,0), the diagonal terms 1, the other terms 0, _dx 2 and
        /// the point (3,1,0): c is (2,0,0), d becomes (4,0,0), and the result is (5,1,0).
        /// </summary>
        internal static DRAROVEL_Point3D TransformPoint3D(ref DRAROVEL_Shape.TransformMatrix3D a, DRAROVEL_Point3D b)
        {
            DRAROVEL_Point3D c = default;
            c.X = b.X - a._origin.X;
            c.Y = b.Y - a._origin.Y;
            c.Z = b.Z - a._origin.Z;
            DRAROVEL_Point3D d = default;
            d.X = c.X * a._m11 + c.Y * a._m21 + c.Z * a._m31 + a._dx;
            d.Y = c.X * a._m12 + c.Y * a._m22 + c.Z * a._m32 + a._dy;
            d.Z = c.X * a._m13 + c.Y * a._m23 + c.Z * a._m33 + a._dz;
            // Adding the origin back makes the linear part act around _origin. If this step is
            // left out, the result stays relative to the pivot.
            d.X = d.X + a._origin.X;
            d.Y = d.Y + a._origin.Y;
            d.Z = d.Z + a._origin.Z;
            // The M value is copied unchanged and is never transformed.
            d.M = b.M;
            return d;
        }

        internal struct DataReaderContext
        {
            public int reset_count;
            public DRAROVEL_Shape shape;
            public System.Data.IDataReader dr;
            public bool beof;
            public object f_uid;
            public object p_uid;
            public System.Data.DataTable dt;
        }

        /// <summary>
        /// PartPointIteratorA through PartPointIteratorD have the same six fields in the same
        /// order.
        /// </summary>
        internal struct PartPointIteratorA
        {
            public int numpoints;
            public DRAROVEL_Shape shape;
            public int partoff;
            public int ipos;
            public int _part;
            public int maxpart;
        }

        internal struct PartPointIteratorB
        {
            public int numpoints;
            public DRAROVEL_Shape shape;
            public int partoff;
            public int ipos;
            public int _part;
            public int maxpart;
        }

        internal struct PartPointIteratorC
        {
            public int numpoints;
            public DRAROVEL_Shape shape;
            public int partoff;
            public int ipos;
            public int _part;
            public int maxpart;
        }

        internal struct PartPointIteratorD
        {
            public int numpoints;
            public DRAROVEL_Shape shape;
            public int partoff;
            public int ipos;
            public int _part;
            public int maxpart;
        }

        internal struct FieldNameContext
        {
            public string _name;
        }

        internal struct ParamNameContext
        {
            public string _name;
        }

        internal struct FormatContext
        {
            public DRAROVEL_Shape shape;
            public System.Text.StringBuilder lname;
            public System.Text.StringBuilder fmt;
            public System.Text.StringBuilder res;
        }

        internal struct ExtentContext
        {
            public DRAROVEL_Shape shape;
            public DRAROVEL_Extent ext;
        }

        /// <summary>
        /// Holds two points together with the integer fields lrgx and lrgy.
        /// </summary>
        internal struct SegmentContext
        {
            public int lrgx;
            public DRAROVEL_Point p1;
            public DRAROVEL_Point p2;
            public int lrgy;
        }

        internal struct ShapeExtentContext
        {
            public DRAROVEL_Extent _extent;
            public DRAROVEL_Shape shape;
        }

        /// <summary>
        /// Groups a source shape, a result shape, a SmoothCurve and several working points and
        /// counters in one value.
        /// </summary>
        internal struct ReprojectContext
        {
            public DRAROVEL_Shape shape;
            public DRAROVEL_Shape res;
            public int siz;
            public Internal.SmoothCurve crs;
            public DRAROVEL_Point3D p0;
            public DRAROVEL_Point3D p1;
            public DRAROVEL_Point3D p2;
            public DRAROVEL_Point3D p3;
            public DRAROVEL_Point3D pt;
            public double d;
            public int f1;
            public int f;
            public DRAROVEL_Point3D pi;
            public DRAROVEL_Point3D pc;
            public bool cls;
        }

        /// <summary>
        /// Has both the _tolerance field and the separate tol2 field, next to point arrays in 2D
        /// and 3D forms and an int array mk.
        /// </summary>
        internal struct SimplifyContext
        {
            public DRAROVEL_Point[] vt;
            public double tol2;
            public int[] mk;
            public DRAROVEL_Point3D[] vt_3d;
            public DRAROVEL_Shape shape;
            public DRAROVEL_Shape res;
            public double _tolerance;

        }

        /// <summary>
        /// Computes a - b*c, where c is the quotient a/b passed through TruncS and cast to int. A
        /// C# cast from double to int truncates toward zero. For a = 7.5 and b = 2, the quotient is
        /// 3.75, c is 3 and the result is 1.5. For a = -7.5, c is -3 and the result is -1.5, so the
        /// result takes the sign of a.
        /// </summary>
        internal static double FloatModulo(double a, double b)
        {
            int c = (int)LorlaRel.RTL.__Global.TruncS(a / b);
            double d = a - b * c;
            return d;
        }
        /// <summary>
        /// Describes the abstract shape type at run time. It has one shared instance and an
        /// implicit conversion to System.Type.
        /// </summary>
        public class MetaClass {
            /// <summary>
            /// Singleton instance of the metaclass.
            /// </summary>
            public static readonly DRAROVEL_Shape.MetaClass Instance;
            /// <summary>
            /// Internal constructor.
            /// </summary>
            protected internal MetaClass() {
                avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
                global::Internal.cc6.VTki();
            }
            static MetaClass() {
                avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
                global::Internal.cc6.VTki();
                // Instance is static readonly, so it can be set only here. It is set once, after
                // the calls above, when the type is first used.
                Instance = new DRAROVEL_Shape.MetaClass();
            }
            /// <summary>
            /// Get actual type
            /// </summary>
            /// <returns>actual object type</returns>
            public virtual System.Type ActualType() {
                // The base reports DRAROVEL_Shape. An override returns the concrete shape type.
                return typeof(DRAROVEL_Shape);
            }
            
            /// <summary>
            /// Get System.Type from Metaclass instance
            /// </summary>
            /// <param name="aInst">metaclass instance</param>
            /// <returns>actual object type</returns>
            public static implicit operator System.Type(DRAROVEL_Shape.MetaClass aInst) { return aInst.ActualType(); }

            /// <summary>
            /// Default constructor.
            /// </summary>
            /// <returns>DRAROVEL_Shape</returns>
            public System.Object @new() {
                // DRAROVEL_Shape is abstract, so the base metaclass cannot create it. Every overload
                // throws.
                throw new System.Exception("abstract method");
            }
            /// <summary>
            /// Internal constructor.
            /// </summary>
            /// <param name="_source"></param>
            /// <param name="_ptr"></param>
            /// <param name="_mapped"></param>
            /// <param name="_uid"></param>
            /// <param name="_layer"></param>
            /// <returns>DRAROVEL_Shape</returns>
            public System.Object @new(
                DRAROVEL_Shape _source,
                DRAROVEL_Bytes _ptr,
                System.Boolean _mapped,
                System.Int64 _uid,
                DRAROVEL_LayerVector _layer
            )
            {
                // This overload is not virtual. Calls made through a DRAROVEL_Shape.MetaClass
                // reference always reach this throw, even when a derived metaclass declares its
                // own version.
                throw new System.Exception("abstract method");
            }
            /// <summary>
            /// Internal constructor.
            /// </summary>
            /// <param name="_source"></param>
            /// <param name="_ptr"></param>
            /// <param name="_mapped"></param>
            /// <param name="_uid"></param>
            /// <param name="_layer"></param>
            /// <param name="_dim"></param>
            /// <returns>DRAROVEL_Shape</returns>
            
            public virtual System.Object @new(
                DRAROVEL_Shape _source,
                DRAROVEL_Bytes _ptr,
                System.Boolean _mapped,
                System.Int64 _uid,
                DRAROVEL_LayerVector _layer,
                DRAROVEL_DimensionType _dim
            ) {
                // This overload is virtual, so a derived metaclass can override it to build its
                // concrete shape. Only the base version throws.
                throw new System.Exception("abstract method");
            }
            /// <summary>
            /// Constructor with a dimension type.
            /// </summary>
            /// <param name="_dim"></param>
            /// <returns></returns>
            public virtual System.Object @new(
                DRAROVEL_DimensionType _dim
            ) {
                // Also virtual. A derived metaclass that has no override keeps this throw for
                // construction from a dimension type alone.
                throw new System.Exception("abstract method");
            }
        }
    }

}
