/*
 * Tests whether one part of a shape's ring runs anticlockwise, using a signed-area sum taken
 * relative to the part's first vertex. The nested structs group the fields that the factory's
 * reading, writing and ring routines carry between calls. Of these, only ShapeRingState is used
 * here, and only its _shp field is read.
 */
namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Common routines for Geometry factories managment.
    /// </summary>
    public partial class DRAROVEL_GeometryFactory
    {
        /// <summary>
        /// Sums the cross product of each pair of consecutive vertices, with every vertex shifted
        /// so that the first vertex sits at the origin. That sum is twice the ring's signed area.
        /// Only the sign is used, so no halving is done.
        /// </summary>
        internal static bool IsPartCounterClockwise( ref DRAROVEL_GeometryFactory.ShapeRingState _state , int    _part )
        {
            int rotate ;
            double area;
            DRAROVEL_Point p1, p2, orig;
            bool _CCW = false ;

            // Starting at zero means a part whose loop never runs reports false, so it is treated
            // as clockwise.
            area = 0 ;

            // Moving the first vertex to the origin makes the closing edge (last vertex back to
            // first) add nothing, since a cross product with (0,0) is zero. So the loop can stop
            // at the last vertex whether or not the ring repeats its first point. It also keeps
            // the coordinates small when they are far from zero.
            orig = _state._shp.GetPoint( _part , 0 );

            // The upper bound lets i stop one before the last index, so each step pairs vertex i
            // with vertex i+1. With fewer than two points the loop does not run at all.
            for ( int i = 0 ; i <= _state._shp.GetPartSize( _part ) - 2 ; i++ )
            {
                rotate = i + 1 ;
                p1 = _state._shp.GetPoint( _part , i ) ; p1.X = p1.X - orig.X ; p1.Y = p1.Y - orig.Y;
                p2 = _state._shp.GetPoint( _part , rotate  ) ; p2.X = p2.X - orig.X ; p2.Y = p2.Y - orig.Y;
                // Worked example: the square (0,0),(1,0),(1,1),(0,1) gives the terms 0, 1 and 1.
                // The sum is 2, which is positive, so the method reports anticlockwise.
                area = area + ( p2.Y * p1.X - p1.Y * p2.X ) ;
            }

            // The sign test treats a positive sum as anticlockwise, so this convention must match
            // the one callers expect. A zero area, as for a degenerate or collinear ring, counts
            // as clockwise.
            if ( area > 0 ) // anticlockwise
            {
                _CCW = true ;
            }

            return _CCW ;
        }

        internal struct ShapeTextBuilderState
        {
            public LorlaRel.RENNORIX.DRAROVEL_Shape _shp;
            public uint rings;
            public System.Text.StringBuilder sb;
        }

        internal struct TrianglePoints
        {
            public LorlaRel.RENNORIX.DRAROVEL_Point p1;
            public LorlaRel.RENNORIX.DRAROVEL_Point p2;
            public LorlaRel.RENNORIX.DRAROVEL_Point p3;
        }

        internal struct GdoReaderState
        {
            public byte[] vr;
            public int vr_off;
            public bool le;
            public int gdoType;
            public LorlaRel.RENNORIX.DRAROVEL_Shape res;
            public bool multiParts;
            public LorlaRel.RENNORIX.DRAROVEL_LayerVector _layer;
            public bool collection;
            public LorlaRel.RENNORIX.DRAROVEL_Shape _source;
            public global::LorlaRel.RENNORIX.DRAROVEL_Bytes _ptr;
            public bool _mapped;
            public long _uid;
        }

        internal struct ShapeTypeInfo
        {
            public uint shapetype;
            public bool hasZ;
            public bool hasM;
        }

        /// <summary>
        /// Passed by ref to IsPartCounterClockwise. That method reads _shp and leaves both fields
        /// unchanged.
        /// </summary>
        internal struct ShapeRingState
        {
            public LorlaRel.RENNORIX.DRAROVEL_Shape _shp;
            public int rings;
        }

        internal struct DimensionReaderState
        {
            public int gdim;
            public LorlaRel.RENNORIX.DRAROVEL_Shape _source;
            public global::LorlaRel.RENNORIX.DRAROVEL_Bytes _ptr;
            public bool _mapped;
            public long _uid;
            public LorlaRel.RENNORIX.DRAROVEL_LayerVector _layer;
            public int ldim;
        }

        internal struct ShapeCreationContext
        {
            public LorlaRel.RENNORIX.DRAROVEL_Shape _source;
            public global::LorlaRel.RENNORIX.DRAROVEL_Bytes _ptr;
            public bool _mapped;
            public long _uid;
            public LorlaRel.RENNORIX.DRAROVEL_LayerVector _layer;
        }

        internal struct PrecisionTextBuilderState
        {
            public LorlaRel.RENNORIX.DRAROVEL_Shape _shp;
            public uint rings;
            public System.Text.StringBuilder sb;
            public int prec;
        }

        internal struct WkbReaderState
        {
            public byte[] _wkb;
            public int vr_off;
            public bool le;
            public int wkbdim;
            public uint wkbtype;
            public int srid;
            public bool hasz;
            public bool hasm;
            /// <summary>
            /// Holds both a 2D and a 3D point array next to the hasz and hasm flags, so a reader
            /// can keep points in either form.
            /// </summary>
            public LorlaRel.RENNORIX.DRAROVEL_Point[] arpart;
            public LorlaRel.RENNORIX.DRAROVEL_Point3D[] arpart3D;
            public LorlaRel.RENNORIX.DRAROVEL_Shape _source;
            public global::LorlaRel.RENNORIX.DRAROVEL_Bytes _ptr;
            public bool _mapped;
            public long _uid;
            public LorlaRel.RENNORIX.DRAROVEL_LayerVector _layer;
            public bool ewkb;
        }

        internal struct TrianglePoints3D
        {
            public LorlaRel.RENNORIX.DRAROVEL_Point3D p1;
            public LorlaRel.RENNORIX.DRAROVEL_Point3D p2;
            public LorlaRel.RENNORIX.DRAROVEL_Point3D p3;
        }

        internal struct VersionedTextBuilderState
        {
            public LorlaRel.RENNORIX.DRAROVEL_Shape _shp;
            public uint rings;
            public int _ver;
            public string space;
            public System.Text.StringBuilder sb;
        }

        internal struct ShapeResult
        {
            public LorlaRel.RENNORIX.DRAROVEL_Shape res;
        }

        internal struct WktReaderState
        {
            public int ipos;
            public int ilen;
            public string _ewkt;
            public bool bempty;
            public string sname;
            public bool ewkt;
            public LorlaRel.RENNORIX.DRAROVEL_Shape _source;
            public global::LorlaRel.RENNORIX.DRAROVEL_Bytes _ptr;
            public bool _mapped;
            public long _uid;
            public DRAROVEL_LayerVector _layer;
            /// <summary>
            /// A second shape reference kept beside _source. It is separate from the shape the
            /// reader works on.
            /// </summary>
            public DRAROVEL_Shape part;
        }

        internal struct WkbWriterState
        {
            public LorlaRel.RENNORIX.DRAROVEL_Shape _shp;
            public uint rings;
            public uint points;
            public int srid;
            public uint wkbtype;
            public byte[] vr;
            public int vr_off;
            public uint size;
            public object _ewkb;
            public byte[] byteOrder;
        }

        /// <summary>
        /// Holds the shape both as a DRAROVEL_Shape and as a DRAROVEL_ShapePolygon, together with a
        /// ring count.
        /// </summary>
        internal struct PolygonRingState
        {
            public LorlaRel.RENNORIX.DRAROVEL_Shape _shp;
            public LorlaRel.RENNORIX.DRAROVEL_ShapePolygon shp;
            public uint rings;
        }
    }
}
