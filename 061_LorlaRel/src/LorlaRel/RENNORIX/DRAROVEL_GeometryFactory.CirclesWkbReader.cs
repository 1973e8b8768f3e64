using System;
using LorlaRel.RTL ;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// <para>
    ///  Provides a set of static methods to work with seamless complex type.
    /// </para>
    /// </summary>
    public partial class DRAROVEL_GeometryFactory
    {
        /// <summary>
        /// Returns a new Shape object that results from a reprojection of an existing Shape object instance.
        /// </summary>
        /// <param name="_shp">
        /// existing shape object to be reprojected
        /// </param>
        /// <param name="_src_cs">
        /// source coordinate system
        /// </param>
        /// <param name="_dst_cs">
        /// destination coordinate system
        /// </param>
        /// <returns>
        /// New shape object that results from the reprojection of an existing Shape object.
        /// </returns>
        public static DRAROVEL_Shape GisCreateReprojectedShape(DRAROVEL_Shape _shp, DRAROVEL_CSCoordinateSystem _src_cs, DRAROVEL_CSCoordinateSystem _dst_cs)
        {
            // Returns null for null arguments and for shape types not listed below.
            DRAROVEL_Shape res = null;

            if ( ( _shp == null ) || ( _src_cs == null ) || ( _dst_cs == null ) )
                return res;

            switch( _shp.ShapeType )
            {
                case DRAROVEL_ShapeType.Point:        res = new DRAROVEL_ShapePoint (null, null, false, _shp.Uid, null, _shp.Dimension);         break;
                case DRAROVEL_ShapeType.MultiPoint:   res = new DRAROVEL_ShapeMultiPoint (null, null, false, _shp.Uid, null, _shp.Dimension);    break;
                case DRAROVEL_ShapeType.Arc:          res = new DRAROVEL_ShapeArc  (null, null, false, _shp.Uid, null, _shp.Dimension);         break;
                case DRAROVEL_ShapeType.Polygon:      res = new DRAROVEL_ShapePolygon(null, null, false, _shp.Uid, null, _shp.Dimension);       break;
                case DRAROVEL_ShapeType.MultiPatch:   res = new DRAROVEL_ShapeMultiPatch(null, null, false, _shp.Uid, null, _shp.Dimension);    break;
                case DRAROVEL_ShapeType.Complex:      res = new DRAROVEL_ShapeComplex(null, null, false, _shp.Uid, null, _shp.Dimension);       break;
            }

            if ( res != null )
            {
                if ( res.ShapeType == DRAROVEL_ShapeType.Complex )
                {
                    // A complex shape is rebuilt member by member through recursion, so nested
                    // complex shapes are reprojected at every level.
                    for ( int i = 0; i < ( _shp as DRAROVEL_ShapeComplex ).ShapesCount; i++  )
                        (res as DRAROVEL_ShapeComplex).AddShape(
                          GisCreateReprojectedShape(
                            (_shp as DRAROVEL_ShapeComplex).GetShape(i),
                            _src_cs,
                            _dst_cs
                            )
                          );
                }
                else
                {
                    // Both shapes stay locked until the finally block unlocks them, even when a
                    // point cannot be projected and the method throws.
                    res.Lock(DRAROVEL_Lock.Internal);
                    _shp.Lock(DRAROVEL_Lock.Internal);

                    try
                    {
                        // The layer's own transform runs before the coordinate system conversion,
                        // so points reach FromCS3D already in layer coordinates.
                        Boolean isTransformActive = ( _shp.Layer != null ) &&
                                                    ( _shp.Layer.Transform != null ) &&
                                                    _shp.Layer.Transform.Active ;

                        // Part structure is kept one to one: each source part becomes one new part
                        // holding the same number of points.
                        for ( int i = 0 ; i < _shp.GetNumParts(); i++ ) {
                              res.AddPart();
                              for ( int j = 0 ; j < _shp.GetPartSize(i); j++ ) {
                                    DRAROVEL_Point3D ptg = _shp.GetPoint3D( i, j );
                                    if ( isTransformActive )
                                        _shp.Layer.Transform.Transform3D_Ref( ref ptg ) ;
                                    ptg = _dst_cs.FromCS3D( _src_cs, ptg );
                                    // One point that cannot be projected aborts the whole shape
                                    // rather than producing a partial result.
                                    if ( !__Global.GisIsValidPtg3D( ptg ) )
                                        throw new EGIS_Exception(__Global._rsrc( __Global.GIS_RS_ERR_PRJ_NOTSOLVABLE ), "", 0);
                                    res.AddPoint3D( ptg );
                              }
                        }
                    }
                    finally
                    {
                        res.Unlock();
                        _shp.Unlock();
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Compose complet polygons/lines from a list of edges.
        /// </summary>
        /// <param name="_edges">
        /// array of edges
        /// </param>
        /// <param name="_shapeType">
        /// shape type to created
        /// </param>
        /// <param name="_tolerance">
        /// tolerance [in meters]
        /// </param>
        /// <param name="_source">
        /// source shape
        /// </param>
        /// <param name="_ptr">
        /// pointer to the part on which the shape instance operates
        /// </param>
        /// <param name="_mapped">
        /// true if the object is a mapped file
        /// </param>
        /// <param name="_uid">
        /// order number of the Shape
        /// </param>
        /// <param name="_layer">
        /// containing the Shape
        /// </param>
        /// <param name="_fixShape">
        /// enable shape coordinates fixing
        /// </param>
        /// <returns>
        /// shape if build succeeded
        /// </returns>
        public static DRAROVEL_Shape GisBuildShapeFromEdges(TObjectList<Object> _edges,
                                                        DRAROVEL_ShapeType      _shapeType,
                                                        double              _tolerance,
                                                        DRAROVEL_Shape          _source,
                                                        DRAROVEL_Bytes          _ptr,
                                                        bool                _mapped,
                                                        long                _uid,
                                                        DRAROVEL_LayerVector    _layer,
                                                        bool                _fixShape
                                                        )
        {
            ShapeResult info = new ShapeResult();
            DRAROVEL_Shape res = null;
            info.res = null;

            // Null or empty input returns null before any shape is created.
            if ( ( _edges == null ) || ( _edges.Count == 0 ) )
                return res;

            int n = _edges.Count;
            int q = n;
            int part = -1;
            bool[] used = new bool[n];

            DRAROVEL_DimensionType dim;

            // The dimension of the result comes from the first edge; every edge is cast to
            // DRAROVEL_ShapeArc and only part 0 of each edge is probed.
            if (n>0)
              dim = (_edges[0] as DRAROVEL_ShapeArc).Dimension;
            else
              dim = DRAROVEL_DimensionType.XY  ;

            switch (_shapeType) {
                case DRAROVEL_ShapeType.Arc:      info.res = new DRAROVEL_ShapeArc(_source,
                                                                           _ptr,
                                                                           _mapped,
                                                                           _uid,
                                                                           _layer,
                                                                           dim);
                                              break ;

                case DRAROVEL_ShapeType.Polygon:  info.res = new DRAROVEL_ShapePolygon (_source,
                                                                                _ptr,
                                                                                _mapped,
                                                                                _uid,
                                                                                _layer,
                                                                                dim);
                                              break ;
                // Only Arc and Polygon results are supported; any other type returns null.
                default:                      return res ;
            }

            try {
                info.res.Lock(DRAROVEL_Lock.Projection);

                while (q > 0)
                {
                    // Starts each new part from the lowest-index unused edge; q > 0 guarantees one
                    // exists.
                    int e = 0 ;
                    while ( used[e] )
                        ++e ;

                    DRAROVEL_ShapeArc edge = _edges[e] as DRAROVEL_ShapeArc;

                    info.res.AddPart();
                    ++part;
                    z5Wj(ref info, edge, false) ;
                    used[e] = true;
                    q--;

                    bool bb = true;
                    double mintol = _tolerance;
                    double dd = 0f;
                    // Grows the part until its last point meets its own first point within the
                    // tolerance (closed), no edges remain, or a pass finds no edge to attach.
                    while ( !C5W9(ref info, info.res, part, 0, info.res, part, info.res.GetPartSize(part) - 1, ref dd) &&
                            (q > 0) &&
                            bb
                          )
                    {
                        int w = -1 ; // needed next
                        bool rev = false;
                        bb = false;
                        // Reset each pass; C5W9 receives mintol by reference, so a later
                        // candidate must be closer than the best match so far.
                        mintol = _tolerance;

                        for ( int ed = 0; ed < n ; ++ed)
                        {
                            if (used[ed])
                                continue ;

                            DRAROVEL_ShapeArc edn = _edges[ed] as DRAROVEL_ShapeArc ;

                            if (
                                C5W9 (ref info,
                                              edn,
                                              0,
                                              0,
                                              info.res,
                                              part,
                                              info.res.GetPartSize(part) - 1,
                                              ref mintol
                                              )
                               ) {
                                w = ed;
                                rev = false;
                            }

                            // An edge whose end point meets the part's tail is added reversed; if
                            // both ends qualify, the later test wins.
                            if (
                                C5W9 (ref info,
                                              edn,
                                              0,
                                              edn.GetPartSize(0) - 1,
                                              info.res,
                                              part,
                                              info.res.GetPartSize(part) - 1,
                                              ref mintol
                                              )
                               ) {
                                w = ed;
                                rev = true;
                            }
                        } /// for e

                        if (w != -1)
                        {
                            DRAROVEL_ShapeArc edn = _edges[w] as DRAROVEL_ShapeArc ;
                            z5Wj(ref info, edn, rev) ;
                            used[w] = true;
                            q--;
                            bb = true;
                        }
                    } /// while (C5W9)
                    // Also reset between parts so each part searches with the full tolerance.
                    mintol = _tolerance;
                }
            }
            finally   {
                // The result is returned even if assembly stopped early; edges left unused when bb
                // becomes false keep starting new parts.
                info.res.Unlock();
                res = info.res;
            }

            // Optional topology repair runs on the assembled shape; the topology object is freed
            // even if FixShape throws.
            if (_fixShape) {
                var t = new DRAROVEL_Topology();
                try{
                  t.FixShape(res);
                }
                finally{
                  object obj = t;
                  LorlaRel.RTL.__Global.FreeObject ( ref obj );
                }
            }

            return res;
        }

        /// <summary>
        /// <para>
        ///  Calculates the center and radius of an arc or circle from three points.
        /// </para>
        /// </summary>
        /// <param name="_ptg1">
        ///   first point: start
        /// </param>
        /// <param name="_ptg2">
        ///   second point: inside
        /// </param>
        /// <param name="_ptg3">
        ///   third point: end
        /// </param>
        /// <param name="_center">
        ///   [out] center point
        /// </param>
        /// <param name="_radius">
        ///   [out] radius
        /// </param>
        /// <param name="_start">
        ///   [out] start angle (from 0 to 2Pi)
        /// </param>
        /// <param name="_stop">
        ///   [out] stop angle (from 0 to 2Pi)
        /// </param>
        /// <returns>
        ///   True if arc/circle is correctly calculated
        ///   False if the three given points are in the same line, and so the circle center
        ///   can't be calculated. In this case, center and radius are (0,0)
        /// </returns>
        public static bool GisCircleFrom3Points(DRAROVEL_Point _ptg1,
                                                DRAROVEL_Point _ptg2,
                                                DRAROVEL_Point _ptg3,
                                                ref DRAROVEL_Point _center,
                                                ref double _radius,
                                                ref double _start,
                                                ref double _stop
                                               )
        {
            CIRCLE_POINTS pts = new CIRCLE_POINTS();
            double d1 ;
            double d2 ;

            d1 = 0 ;
            d2 = 0 ;

            bool ok = true ;
            pts.p1 = _ptg1 ;
            pts.p2 = _ptg2 ;
            pts.p3 = _ptg3 ;

            // When start and end coincide, p1 and p2 are treated as the ends of a diameter: the
            // center is their midpoint and the radius is half their distance.
            if ( ( Math.Abs (pts.p1.X - pts.p3.X) < 0.00000001 ) &&
                 ( Math.Abs (pts.p1.Y - pts.p3.Y) < 0.00000001 )
               ) {
                _center.X = pts.p1.X + (pts.p2.X - pts.p1.X) / 2;
                _center.Y = pts.p1.Y + (pts.p2.Y - pts.p1.Y) / 2;
                _radius = Math.Sqrt ((_center.X - pts.p1.X) * (_center.X - pts.p1.X) + (_center.Y - pts.p1.Y) * (_center.Y - pts.p1.Y)) ;
            } else {
                // Reorders the points so no slope denominator is zero: a pair with equal X
                // (vertical chord) would divide by zero, and a pair with equal Y gives a zero
                // slope.
                if ((pts.p1.X == pts.p2.X) || (pts.p1.Y == pts.p2.Y)) {
                     swapPoints(ref pts, ref pts.p2, ref pts.p3) ;
                }

                if ((pts.p2.X == pts.p3.X)) {
                     swapPoints(ref pts, ref pts.p1, ref pts.p2) ;
                }

                if ((pts.p1.X == pts.p2.X)) {
                     swapPoints(ref pts, ref pts.p2, ref pts.p3) ;
                }

                // slope
                if ( pts.p1.X != pts.p2.X )
                    d1 = (pts.p2.Y - pts.p1.Y) / (pts.p2.X - pts.p1.X) ;
                else
                    ok = false ;

                if (pts.p2.X != pts.p3.X)
                    d2 = (pts.p3.Y - pts.p2.Y) / (pts.p3.X - pts.p2.X) ;
                else
                    ok = false ;

                // Equal slopes mean the three points are collinear, so no center exists; ok
                // becomes false and the center and radius keep whatever the caller passed in.
                if ( ( (d1 == 0.0) && (d2 == 0.0) ) || (Math.Abs (d2 - d1) < 0.00000001) )
                    ok = false;

                if (ok) {
                    // Intersection of the two chord perpendicular bisectors. Example:
                    // (0,0),(1,1),(2,0) gives d1 = 1, d2 = -1, center X = (-1*0 + -1*1 -
                    // 1*3)/(2*-2) = 1, center Y = -(1-0.5)/1 + 0.5 = 0, radius 1.
                    _center.X = (d1 * d2 *( pts.p1.Y - pts.p3.Y) + d2*( pts.p1.X + pts.p2.X) - d1*(pts.p2.X + pts.p3.X))/(2 * (d2 - d1));
                    // The bisector of the chord with nonzero slope is used for Y, because its
                    // perpendicular slope -1/d would divide by zero for a flat chord.
                    if ( d1 != 0 )
                        _center.Y = -(_center.X - (pts.p1.X + pts.p2.X) / 2) / d1 + (pts.p1.Y + pts.p2.Y) / 2;
                    else
                        _center.Y = -(_center.X - (pts.p2.X + pts.p3.X) / 2) / d2 + (pts.p2.Y + pts.p3.Y) / 2 ;

                    _radius = circleRadius(ref pts);
                }
            }

            // The circle routines always report a full turn, 0 to 2Pi; only the Arc variants
            // replace these with real start and stop angles.
            _start = 0;
            _stop  = 2 * Math.PI ;

            return ok;
        }

        /// <summary>
        ///   Calculates the center and radius of an arc or circle from three 3D points.
        ///   The controlling surface for this calculation is XY.
        /// </summary>
        /// <param name="_ptg1">
        ///   first point: start
        /// </param>
        /// <param name="_ptg2">
        ///   second point: inside
        /// </param>
        /// <param name="_ptg3">
        ///   third point: end
        /// </param>
        /// <param name="_center">
        ///   [out] center point
        /// </param>
        /// <param name="_radius">
        ///   [out] radius
        /// </param>
        /// <param name="_start">
        ///   [out] start angle
        /// </param>
        /// <param name="_stop">
        ///   [out] stop angle
        /// </param>
        /// <returns>
        ///    True if arc/circle is correctly calculated
        ///    False if the three given points are in the same line, and so the circle center
        ///    can't be calculated. In this case, center and radius are left unchanged,
        /// </returns>
        public static bool GisCircleFrom3Points3D(DRAROVEL_Point3D _ptg1,
                                                  DRAROVEL_Point3D _ptg2,
                                                  DRAROVEL_Point3D _ptg3,
                                                  ref DRAROVEL_Point3D _center,
                                                  ref double _radius,
                                                  ref double _start,
                                                  ref double _stop
                                                 )
        {
            CIRCLE_POINTS3D pts = new CIRCLE_POINTS3D();
            double d1 ;
            double d2 ;
            d1 = 0;
            d2 = 0;

            bool ok = true ;
            pts.p1 = _ptg1 ;
            pts.p2 = _ptg2 ;
            pts.p3 = _ptg3 ;

            if (
                 (Math.Abs(pts.p1.X - pts.p3.X) < 0.00000001)
                 &&
                 (Math.Abs(pts.p1.Y - pts.p3.Y) < 0.00000001)
               ) {
                _center.X = pts.p1.X + (pts.p2.X - pts.p1.X) / 2;
                _center.Y = pts.p1.Y + (pts.p2.Y - pts.p1.Y) / 2;
                _center.Z = pts.p1.Z + (pts.p2.Z - pts.p1.Z) / 2;
                 _radius = Math.Sqrt ((_center.X - pts.p1.X) * (_center.X - pts.p1.X) + (_center.Y - pts.p1.Y) * (_center.Y - pts.p1.Y)) ;
            } else if  (
                        (Math.Abs(pts.p2.X - pts.p3.X) < 0.00000001)
                        &&
                        (Math.Abs(pts.p2.Y - pts.p3.Y) < 0.00000001)
                       ) {
                if (
                    Math.Abs ((pts.p1.X-pts.p2.X)*(pts.p2.Y-pts.p3.Y)-(pts.p2.X-pts.p3.X)*(pts.p1.Y-pts.p2.Y)) < 0.00000001
                   )
                {
                    ok = false ;
                    _center.X = pts.p1.X;
                    _center.Y = pts.p1.Y;
                    _center.Z = pts.p1.Z;
                    _radius = 0 ;
                }
                else
                {
                    _center.X = pts.p1.X + (pts.p2.X - pts.p1.X) / 2;
                    _center.Y = pts.p1.Y + (pts.p2.Y - pts.p1.Y) / 2;
                    _center.Z = pts.p1.Z + (pts.p2.Z - pts.p1.Z) / 2;
                    _radius = Math.Sqrt ((_center.X - pts.p1.X) * (_center.X - pts.p1.X) + (_center.Y - pts.p1.Y) * (_center.Y - pts.p1.Y)) ;
                }
            } else {

                if ((pts.p1.X == pts.p2.X) || (pts.p1.Y == pts.p2.Y)) {
                     swapPoints3D(ref pts, ref pts.p2, ref pts.p3) ;
                }

                if ((pts.p2.X == pts.p3.X)) {
                     swapPoints3D(ref pts, ref pts.p1, ref pts.p2) ;
                }

                if ((pts.p1.X == pts.p2.X)) {
                     swapPoints3D(ref pts, ref pts.p2, ref pts.p3) ;
                }

                // slope
                if ( pts.p1.X != pts.p2.X )
                    d1 =  (pts.p2.Y - pts.p1.Y) / (pts.p2.X - pts.p1.X) ;
                else
                    ok = false ;

                if ( pts.p2.X != pts.p3.X )
                    d2 = (pts.p3.Y - pts.p2.Y) / (pts.p3.X - pts.p2.X) ;
                else
                    ok = false ;

                if ( ( ( d1 == 0.0 ) && ( d2 == 0.0 ) ) || ( Math.Abs( d2 - d1 ) < 0.00000001 ) )
                    ok = false;

                // Cross-product collinearity check in XY, in addition to the slope test.
                if (Math.Abs ((pts.p1.X-pts.p2.X)*(pts.p2.Y-pts.p3.Y)-(pts.p2.X-pts.p3.X)*(pts.p1.Y-pts.p2.Y)) < 0.00000001) {
                    ok = false ;
                }

                if (ok) {
                    _center.X = (d1 * d2 *( pts.p1.Y - pts.p3.Y) + d2*( pts.p1.X + pts.p2.X) - d1*(pts.p2.X + pts.p3.X))/(2 * (d2 - d1));
                    if ( d1 != 0 )
                        _center.Y = -(_center.X - (pts.p1.X + pts.p2.X) / 2) / d1 + (pts.p1.Y + pts.p2.Y) / 2;
                    else
                        _center.Y = -(_center.X - (pts.p2.X + pts.p3.X) / 2) / d2 + (pts.p2.Y + pts.p3.Y) / 2 ;

                    // Z is an estimate from p1 and the p3-p2 difference, not an exact
                    // intersection; the radius and the fit are XY only.
                    _center.Z = pts.p1.Z + (pts.p3.Z - pts.p2.Z)/2;

                    _radius = circleRadius3D(ref pts);
                }
            }

            _start = 0;
            _stop  = 2 * Math.PI;

            return ok;
        }

        /// <summary>
        ///   Calculates the center and radius of an arc from three 3D points.
        ///   The controlling surface for this calculation is XY.
        /// </summary>
        /// <param name="_ptg1">
        ///   first point: start
        /// </param>
        /// <param name="_ptg2">
        ///   second point: inside
        /// </param>
        /// <param name="_ptg3">
        ///   third point: end
        /// </param>
        /// <param name="_center">
        ///   [out] center point
        /// </param>
        /// <param name="_radius">
        ///   [out] radius
        /// </param>
        /// <param name="_start">
        ///   [out] start angle (from 0 to 2Pi)
        /// </param>
        /// <param name="_stop">
        ///   [out] stop angle (from 0 to 2Pi)
        /// </param>
        /// <returns>
        ///    True if arc is correctly calculated
        ///    False if the three given points are in the same line, and so the circle center
        ///    can't be calculated. In this case, center and radius are left unchanged,
        /// </returns>
        public static bool GisArcFrom3Points3D(DRAROVEL_Point3D _ptg1,
                                               DRAROVEL_Point3D _ptg2,
                                               DRAROVEL_Point3D _ptg3,
                                               ref DRAROVEL_Point3D _center,
                                               ref double _radius,
                                               ref double _start,
                                               ref double _stop
                                              )
        {
           bool ok = GisCircleFrom3Points3D( _ptg1, _ptg2, _ptg3, ref _center, ref _radius, ref _start, ref _stop );

           // Start and stop angles are worked out in 2D from the projected points, so a Z
           // difference never changes the arc's extent.
           if ( ok ) {
               // use 2D current GisPoints orientation algorithm
               global::Internal.GeometryUtils.ArcAngles( __Global.GisPoint2DFrom3D( _ptg1 ),
                                                  __Global.GisPoint2DFrom3D( _ptg2 ),
                                                  __Global.GisPoint2DFrom3D( _ptg3 ),
                                                  __Global.GisPoint2DFrom3D( _center ),
                                                  ref _start, ref _stop
                                                );
           }
           return ok;
        }

        /// <summary>
        ///   Calculates the center and radius of an arc or circle from three points. The controlling surface for this calculation is XY.
        /// </summary>
        /// <param name="_ptg1">
        ///   first point: start
        /// </param>
        /// <param name="_ptg2">
        ///   second point: inside
        /// </param>
        /// <param name="_ptg3">
        ///   third point: end
        /// </param>
        /// <param name="_center">
        ///   [out] center point
        /// </param>
        /// <param name="_radius">
        ///   [out] radius
        /// </param>
        /// <param name="_start">
        ///   [out] start angle (from 0 to 2Pi)
        /// </param>
        /// <param name="_stop">
        ///   [out] stop angle (from 0 to 2Pi
        /// </param>
        /// <returns>
        ///    True if arc is correctly calculated
        ///    False if the three given points are in the same line, and so the circle center
        ///    can't be calculated. In this case, center and radius are left unchanged,
        /// </returns>
        public static bool GisArcFrom3Points(DRAROVEL_Point _ptg1,
                                             DRAROVEL_Point _ptg2,
                                             DRAROVEL_Point _ptg3,
                                             ref  DRAROVEL_Point _center,
                                             ref double _radius,
                                             ref double _start,
                                             ref double _stop
                                            )
        {
            bool ok = GisCircleFrom3Points( _ptg1, _ptg2, _ptg3, ref _center, ref _radius, ref _start, ref _stop );

            if ( ok ) {
                // use current GisPoints orientation algorithm
                global::Internal.GeometryUtils.ArcAngles( _ptg1, _ptg2, _ptg3, _center, ref _start, ref _stop );
            }
            return ok;
        }

        /// <summary>
        /// <para>
        ///   Determines if given polygon shape rings are ordered CCW. First ring is
        ///   always assumed to be with CW order.
        /// </para>
        /// <para>
        ///   WARNING: Hole/ring might cross with each other, so this function checks for
        ///   crossings. If found, assumes consider winding is not CCW,
        ///   if no crossings found assume CCW.
        /// </para>
        /// </summary>
        /// <param name="_shp">
        ///   polygon shape to be checked
        /// </param>
        /// <param name="_parts">
        /// <para>
        ///   relation ring-to-ring
        /// </para>
        /// 0: outer ring, 1:ring position
        /// </param>
        /// <param name="_winding">
        /// <para>
        ///   ring winding winding
        /// </para>
        /// 1: ring is CW (for LorlaRel is inner ring), -1: ring is CCW (for LorlaRel ring is outer ring)
        /// </param>
        /// <returns>
        ///   Return True if winding is CCW
        /// </returns>
        public static bool GisPolygonPartsStatus( DRAROVEL_Shape _shp,
                                                  ref int[] _parts,
                                                  ref int[] _winding
                                                )
        {

            ShapeRingState _info = new ShapeRingState();
            _info._shp = _shp;
            int holes = 0;
            int adjacency  = 0;
            bool res = false;

            // _parts is nulled and resized to the ring count, while _winding is resized in place,
            // so existing _winding values are kept where the size allows.
            _parts = null;

            if ( _info._shp == null )
               return  res;

            if ( _info._shp.IsEmpty )
               return  res;

            _info.rings = _info._shp.GetNumParts();

            Array.Resize<int>(ref _parts, _info.rings);
            Array.Resize<int>(ref _winding , _info.rings);

            // get one ring analysis
            for (int ir = 0; ir < _info.rings; ++ir)
            {
                // Winding per ring: 1 for CW, -1 for CCW, as reported by
                // the ring's orientation (IsPartCounterClockwise).
                if (!IsPartCounterClockwise (ref _info, ir))
                    _winding[ir] = 1; // CW
                else
                    _winding[ir] = -1; // CCW
            }

            if (_info.rings == 1)
            {
                _parts[0] = 0 ; // first alway outer - must be first
            }
            else
            {
                /*
                 * if (adjacencyCount==0) it means every ring is outer
                 * else every ring is touch with each other.
                 * else find one and only outer ring (must be first)
                 * then check every other if is touch and if iss is touch then the same orientation was given to first outer with others
                 * if not then assume different orietation and tag them as holes
                 * else tag them as outers
                 */
                R5Wv(ref _info, ref adjacency) ;

                // An adjacency of 1 makes ring 0 the only outer ring and tags all other rings as
                // holes, and the method returns false.
                if (adjacency == 1)
                {
                    _parts[0] = 0; // first alway outer - must be first

                    for (int r = 1; r < _info.rings; ++r)
                    {
                        _parts[r] = 1 ; // every other
                    }

                    return res ; // shape must not have ccw orientation
                }

                res = true ;

                int first = 0; //first outer

                // Rings are handled as consecutive groups: each group starts with an outer ring at
                // index first and holds its touching rings, which must sit directly after it.
                for (int ring = 1; ring <= adjacency; ++ring)
                {
                    a5WF (ref _info, first, ref holes); // if holes==0 then all rings are outer
                    if ( holes > 0 )
                    {
                        // The range is inclusive of first + holes, so a group covers holes + 1
                        // rings. A ring for which i5W2 is false keeps the 0 set
                        // by Array.Resize.
                        for (int holeOrouter = first; holeOrouter <= ( first + holes) ; ++holeOrouter)
                        {
                            if (holeOrouter == first) {
                              _parts[holeOrouter] = 0; // the same orientation as outer
                            }else{
                              if (i5W2 (ref _info, first, holeOrouter))
                                 _parts[holeOrouter] = 1; // holes
                            }
                        }
                    }
                    else
                    {
                        _parts[first] = 0;
                    }
                    // Moves to the outer ring of the next group; this assumes
                    // a5WF counts only rings stored right after first.
                    first += ( holes + 1);
                } // for (int ring = 1; ring <= adjacency; ++ring)
            }
            return res ;
        }

        /// <summary>
        /// Read a single byte from object pointer+(beginbyte)
        /// </summary>
        /// <param name="_info"></param>
        /// <returns>Byte of object pointer+(beginbyte)</returns>
        internal static byte GisWkbReadByte( ref WkbReaderState _info )
        {
            byte[] bufb = new byte[1] ;

            __Global.GisWkbReadBytes(_info._wkb, ref _info.vr_off, ref bufb, (uint)bufb.Length) ;

            return bufb[0];
        }
        /// <summary>
        /// Read value type uint 32bit from object pointer+(beginbyte)
        /// </summary>
        /// <param name="_info"></param>
        /// <returns>uint 32bit</returns>
        internal static UInt32 GisWkbReadUInt32( ref WkbReaderState _info )
        {
            UInt32 res;
            if (_info.le) res = GisWkbReadUInt32Le(ref _info); else res = GisWkbReadUInt32NotLe(ref _info);
            return res ;
        }
        /// <summary>
        /// The three points an arc or circle is fitted through.
        /// </summary>
        internal struct CIRCLE_POINTS
        {
            public DRAROVEL_Point p1 ;
            public DRAROVEL_Point p2 ;
            public DRAROVEL_Point p3 ;
        }

        /// <summary>
        /// The three points an arc or circle is fitted through, with Z and M.
        /// </summary>
        internal struct CIRCLE_POINTS3D
        {
            public DRAROVEL_Point3D p1 ;
            public DRAROVEL_Point3D p2 ;
            public DRAROVEL_Point3D p3 ;
        }

        /// <summary>
        /// Exchanges two of the points (_a and _b are fields of _pts).
        /// </summary>
        internal static void swapPoints( ref CIRCLE_POINTS _pts, ref DRAROVEL_Point _a, ref DRAROVEL_Point _b )
        {
            DRAROVEL_Point t = _a ;
            _a = _b ;
            _b = t ;
        }

        /// <summary>
        /// Exchanges two of the points (_a and _b are fields of _pts).
        /// </summary>
        internal static void swapPoints3D( ref CIRCLE_POINTS3D _pts, ref DRAROVEL_Point3D _a, ref DRAROVEL_Point3D _b )
        {
            DRAROVEL_Point3D t = _a ;
            _a = _b ;
            _b = t ;
        }

        /// <summary>
        /// Radius of the circle through the three points: the product of the side lengths over
        /// twice the area of the triangle they span.
        /// </summary>
        internal static double circleRadius( ref CIRCLE_POINTS _pts )
        {
            return circumRadius( _pts.p1.X, _pts.p1.Y, _pts.p2.X, _pts.p2.Y, _pts.p3.X, _pts.p3.Y ) ;
        }

        /// <summary>
        /// Radius of the circle through the three points, in XY.
        /// </summary>
        internal static double circleRadius3D( ref CIRCLE_POINTS3D _pts )
        {
            return circumRadius( _pts.p1.X, _pts.p1.Y, _pts.p2.X, _pts.p2.Y, _pts.p3.X, _pts.p3.Y ) ;
        }

        internal static double circumRadius( double _x1, double _y1, double _x2, double _y2, double _x3, double _y3 )
        {
            double a = Math.Sqrt( ( _x2 - _x3 ) * ( _x2 - _x3 ) + ( _y2 - _y3 ) * ( _y2 - _y3 ) ) ;
            double b = Math.Sqrt( ( _x1 - _x3 ) * ( _x1 - _x3 ) + ( _y1 - _y3 ) * ( _y1 - _y3 ) ) ;
            double c = Math.Sqrt( ( _x1 - _x2 ) * ( _x1 - _x2 ) + ( _y1 - _y2 ) * ( _y1 - _y2 ) ) ;
            double area2 = Math.Abs( ( _x2 - _x1 ) * ( _y3 - _y1 ) - ( _x3 - _x1 ) * ( _y2 - _y1 ) ) ;
            return a * b * c / ( 2 * area2 ) ;
        }

        /// <summary>
        /// Read a little-endian uint 32bit from object pointer+(beginbyte)
        /// </summary>
        internal static UInt32 GisWkbReadUInt32Le( ref WkbReaderState _info )
        {
            var buffer = new byte[4] ;
            __Global.GisWkbReadBytes(_info._wkb, ref _info.vr_off, ref buffer, (uint)buffer.Length) ;
            return (UInt32)( buffer[0] | ( buffer[1] << 8 ) | ( buffer[2] << 16 ) | ( buffer[3] << 24 ) ) ;
        }
        /// <summary>
        /// Read a big-endian uint 32bit from object pointer+(beginbyte)
        /// </summary>
        internal static UInt32 GisWkbReadUInt32NotLe( ref WkbReaderState _info )
        {
            var buffer = new byte[4] ;
            __Global.GisWkbReadBytes(_info._wkb, ref _info.vr_off, ref buffer, (uint)buffer.Length) ;
            return (UInt32)( ( buffer[0] << 24 ) | ( buffer[1] << 16 ) | ( buffer[2] << 8 ) | buffer[3] ) ;
        }
        /// <summary>
        /// Read value type double 64bit from object pointer+(beginbyte)
        /// </summary>
        /// <param name="_info"></param>
        /// <returns>Little endian double 64bit</returns>
        internal static double GisWkbReadDoubleLe( ref WkbReaderState _info )
        {
            var buffer = new byte[8] ;
            __Global.GisWkbReadBytes(_info._wkb, ref _info.vr_off, ref buffer, (uint)buffer.Length) ;
            // BitConverter uses the machine's byte order, so this reader gives the right value
            // only on a little-endian host.
            double res = BitConverter.ToDouble(buffer, 0);
            return res;
        }

        /// <summary>
        /// Read value type double 64bit from object pointer+(beginbyte)
        /// </summary>
        /// <param name="_info"></param>
        /// <returns></returns>
        internal static double GisWkbReadDoubleNotLe( ref WkbReaderState _info )
        {
            double res;
            int i;
            byte c;
            var buffer = new byte[8] ;
            __Global.GisWkbReadBytes(_info._wkb, ref _info.vr_off, ref buffer, 8) ;


            // Reverses all eight bytes so that BitConverter, which uses the machine's byte order,
            // reads a big-endian double on a little-endian host.
            for (i = 0; i <= 3; i++)
            {
                c = buffer[i];
                buffer[i] = buffer[7 - i];
                buffer[7 - i] = c;
            }

            res = BitConverter.ToDouble(buffer, 0);

            return res;
        }
        /// <summary>
        /// By X or Y position 64bit double
        /// </summary>
        /// <param name="_info"></param>
        /// <returns></returns>
        internal static DRAROVEL_Point GisWkbRead2DLe( ref WkbReaderState _info )
        {
            DRAROVEL_Point res;
            res.X = GisWkbReadDoubleLe(ref _info);
            res.Y = GisWkbReadDoubleLe(ref _info);
            return res;
        }
        /// <summary>
        /// By X or Y position 64bit double
        /// </summary>
        /// <param name="_info"></param>
        /// <returns></returns>
        internal static DRAROVEL_Point GisWkbRead2DNotLe( ref WkbReaderState _info )
        {
            DRAROVEL_Point res;

            res.X = GisWkbReadDoubleNotLe(ref _info);
            res.Y = GisWkbReadDoubleNotLe(ref _info);

            return res;
        }

        /// <summary>
        /// By X or Y position 64bit double
        /// </summary>
        /// <param name="_info"></param>
        /// <returns></returns>
        internal static DRAROVEL_Point GisWkbRead2D( ref WkbReaderState _info )
        {
            DRAROVEL_Point res;
            if (_info.le) res = GisWkbRead2DLe(ref _info); else res = GisWkbRead2DNotLe(ref _info);
            return res;
        }
        /// <summary>
        /// By X Y Z M position 64bit double
        /// </summary>
        /// <param name="_info"></param>
        /// <returns></returns>
        internal static DRAROVEL_Point3D GisWkbRead3DLe( ref WkbReaderState _info )
        {
            DRAROVEL_Point3D res = new DRAROVEL_Point3D();
            res.X = GisWkbReadDoubleLe(ref _info);
            res.Y = GisWkbReadDoubleLe(ref _info);
            switch (_info.wkbdim)
            {
                case 1 : res.Z = GisWkbReadDoubleLe(ref _info); break;
                case 2 : res.M = GisWkbReadDoubleLe(ref _info); break;
                case 3 : res.Z = GisWkbReadDoubleLe(ref _info); res.M = GisWkbReadDoubleLe(ref _info); break;
            }
            return res;
        }
        /// <summary>
        /// By X Y Z M position 64bit double
        /// </summary>
        /// <param name="_info"></param>
        /// <returns></returns>
        internal static DRAROVEL_Point3D GisWkbRead3DNotLe( ref WkbReaderState _info )
        {
            DRAROVEL_Point3D res = new DRAROVEL_Point3D();

            res.X = GisWkbReadDoubleNotLe(ref _info);
            res.Y = GisWkbReadDoubleNotLe(ref _info);
            switch (_info.wkbdim)
            {
                case 1 : res.Z = GisWkbReadDoubleNotLe(ref _info); break;
                case 2 : res.M = GisWkbReadDoubleNotLe(ref _info); break;
                case 3 : res.Z = GisWkbReadDoubleNotLe(ref _info); res.M = GisWkbReadDoubleNotLe(ref _info); break;
            }
            return res;
        }


        /// <summary>
        /// By X Y Z M position 64bit double
        /// </summary>
        /// <param name="_info"></param>
        /// <returns></returns>
        internal static DRAROVEL_Point3D GisWkbRead3D( ref WkbReaderState _info )
        {
            DRAROVEL_Point3D res;
            if (_info.le) res = GisWkbRead3DLe(ref _info); else res = GisWkbRead3DNotLe(ref _info);
            return res;
        }
        /// <summary>
        /// WKB_TYPE_INT32  : WKB dimension byte
        /// | WKB_TYPE_INT32 : WKB geometry type
        /// | WKB_TYPE_INT32 : WKB geometry srid
        /// get geometry detail
        /// </summary>
        /// <param name="_info"></param>
        internal static void GisWkbReadDetailed( ref WkbReaderState _info )
        {
            _info.wkbtype = GisWkbReadUInt32(ref _info);

            // The 0x20000000 flag means an SRID value follows the type word and must be consumed
            // before the geometry body, or every later read would be shifted by four bytes.
            if ((_info.wkbtype & 0x20000000) == 0x20000000)
                _info.srid =  (int)GisWkbReadUInt32(ref _info);
            if ((_info.wkbtype & 0x80000000) == 0x80000000 )
                _info.hasz = true ;
            if ((_info.wkbtype & 0x40000000) == 0x40000000 )
                _info.hasm = true ;

            // set mask to get type item
            _info.wkbtype &= 0x1FFFFFFF;
            // Flag-based Z/M are folded into the ISO numbering: Z adds 1000 and M adds 2000, so a
            // point with both flags becomes 3001. Codes already at or above 1000 are kept as they
            // stand.
            if (_info.wkbtype < 1000 )
            {
                if ( _info.hasz  )
                  _info.wkbtype += 1000;
                if ( _info.hasm )
                    _info.wkbtype += 2000;
            }
        }
        /// <summary>
        /// Read a point and add it to the shape with outer dimension
        /// </summary>
        /// <param name="_info"></param>
        /// <param name="_stream"></param>
        internal static void GisWkbRead2D( ref WkbReaderState _info, DRAROVEL_Shape _stream )
        {
            // Each nested WKB geometry starts with its own byte-order byte; 1 means little endian,
            // and any other value selects the swapping readers.
            _info.le = (GisWkbReadByte(ref _info) == 1);
            GisWkbReadDetailed(ref _info);
            // A point is added to the current last part; a part is created only for an empty
            // shape, so every point of a multipoint lands in one part.
            if (_stream.IsEmpty)  _stream.AddPart();

            // wkbdim selects the layout: 0 is XY, 1 adds Z, 2 adds M, 3 adds Z then M, which is
            // the order the 3D readers consume.
            if ( _info.wkbdim == 0 )
              _stream.AddPoint(GisWkbRead2D(ref _info)) ;
            else
              _stream.AddPoint3D(GisWkbRead3D(ref _info)) ;
        }
        /// <summary>
        /// Read array of points from and add them to stream to shape with parameter dimension
        /// </summary>
        /// <param name="_info"></param>
        /// <param name="_stream"></param>
        /// <param name="_doClose"></param>
        internal static void GisWkbReadArray( ref WkbReaderState _info, DRAROVEL_Shape _stream, bool _doClose )
        {
            int i;
            int c;

            _info.le = (GisWkbReadByte(ref _info) == 1);

            GisWkbReadDetailed(ref _info);

            // Only callers passing _doClose start a new part, so each linestring of a
            // multilinestring becomes its own part.
            if ( _doClose )
                _stream.AddPart();

            c = (int)GisWkbReadUInt32(ref _info);
            for (i = 0; i <= c - 1; i++)
            {
                if ( _info.wkbdim == 0 )
                    _stream.AddPoint(GisWkbRead2D(ref _info));
                else
                    _stream.AddPoint3D(GisWkbRead3D(ref _info));
            }
        }
        /// <summary>
        /// Orientation CW CCW for results
        /// </summary>
        /// <param name="_info"></param>
        /// <param name="_stream"></param>
        internal static void GisWkbReadArrayOrientation( ref WkbReaderState _info, DRAROVEL_Shape _stream )
        {
            int i;
            int c;
            int numberOfRings;
            bool orientationCCW;
            double trapzSum, prevTrapzX, prevTrapzY, trapzXn, trapzYn;
            DRAROVEL_Point trapzPrev, trapzSmin;
            DRAROVEL_Point trapzCur = new DRAROVEL_Point();
            DRAROVEL_Point3D trapzPrev3d, trapzSmin3d;
            DRAROVEL_Point3D trapzCur3d = new DRAROVEL_Point3D();

            _info.le = (GisWkbReadByte(ref _info) == 1);

            GisWkbReadDetailed(ref _info);

            if ( _stream.IsEmpty )  _stream.AddPart();

            numberOfRings = (int)GisWkbReadUInt32(ref _info);

            if ( _info.wkbdim == 0 )
            {
                for (i = 0; i <= numberOfRings - 1; i++)
                {
                    _stream.AddPart();

                    c = (int)GisWkbReadUInt32(ref _info);
                    orientationCCW = false;
                    if (c > 0)
                    {
                        // Buffer starts at most 256 entries and doubles on demand up to c, so a
                        // large count read from the stream does not allocate everything at once.
                        Array.Resize <DRAROVEL_Point>(ref _info.arpart, Math.Min(c, 256));

                        trapzSmin = new DRAROVEL_Point();
                        trapzSmin.X = 1e308;
                        trapzSmin.Y = 1e308;

                        for (int jj = 0; jj <= c-1; ++jj)
                        {
                            DRAROVEL_Point ptg = GisWkbRead2D(ref  _info);
                            // Growth is capped at c, so the buffer never holds more slots than the
                            // ring declares; for example c = 600 grows 256 -> 512 -> 600.
                            if (jj >= _info.arpart.Length)
                                Array.Resize <DRAROVEL_Point>(ref _info.arpart, (int)Math.Min((long)c, 2L * _info.arpart.Length));
                            _info.arpart[jj] = ptg;
                            trapzSmin.X = Math.Min(trapzSmin.X, ptg.X);
                            trapzSmin.Y = Math.Min(trapzSmin.Y, ptg.Y);
                        }

                        // determine polygon orientation
                        trapzSum = 0.0;
                        trapzXn = 0.0;
                        trapzYn = 0.0;
                        // Orientation is computed only when c > 0; with c = 0 orientationCCW stays
                        // false and nothing is added for that ring.
                        trapzPrev = _info.arpart[0];
                        for (int jj = 1; jj <= c-1; ++jj) {
                            trapzCur = _info.arpart[jj];
                            if (jj == 1) {
                                trapzXn = trapzPrev.X - trapzSmin.X;
                                trapzYn = trapzPrev.Y - trapzSmin.Y;
                            }

                            prevTrapzX = trapzCur.X - trapzSmin.X;
                            prevTrapzY = trapzCur.Y - trapzSmin.Y;
                            // Shoelace-style accumulation over coordinates shifted by the ring's
                            // minimum X/Y, which keeps the cross products small for large map
                            // coordinates; only the sign of trapzSum is used, so the shift does
                            // not change the result.
                            trapzSum += (prevTrapzY * trapzXn - trapzYn * prevTrapzX);

                            trapzPrev = trapzCur;
                            trapzXn = prevTrapzX;
                            trapzYn = prevTrapzY;
                        }

                        // Closing term: pairs the last vertex with itself again, not with the
                        // first vertex, so for an unclosed ring the edge back to the start is not
                        // counted; WKB rings normally repeat the first point at the end, which
                        // makes the sum complete.
                        prevTrapzX = trapzCur.X - trapzSmin.X;
                        prevTrapzY = trapzCur.Y - trapzSmin.Y;
                        trapzSum += (prevTrapzY * trapzXn - trapzYn * prevTrapzX);
                        // The first ring and the following rings get opposite sign tests, so the
                        // outer ring and the holes end up with opposite windings after any
                        // reversal below.
                        if ( i == 0 )
                            orientationCCW = trapzSum >= 0.0;
                        else
                            orientationCCW = trapzSum <  0.0;
                    }

                    // When orientationCCW is true the ring is written in reverse order; c counts
                    // down here, so c is not the point count after this loop.
                    if ( orientationCCW )
                    {
                        for (c = c - 1; c >= 0 ; --c)
                        {
                            _stream.AddPoint(_info.arpart[c]);
                        }
                    }
                    else
                    {
                        for (int jj = 0; jj <= c-1 ; ++jj)
                        {
                            _stream.AddPoint(_info.arpart[jj]);
                        }
                    }
                }
            }
            else
            {
                for (i = 0; i <= numberOfRings - 1; i++) {
                    _stream.AddPart();

                    c = (int)GisWkbReadUInt32(ref _info);
                    orientationCCW = false;
                    if ( c > 0 )
                    {
                        Array.Resize <DRAROVEL_Point3D> (ref _info.arpart3D, Math.Min(c, 256));

                        trapzSmin3d = new DRAROVEL_Point3D();
                        trapzSmin3d.X = 1e308;
                        trapzSmin3d.Y = 1e308;

                        for (int jj = 0; jj <= c-1; ++jj ) {
                            DRAROVEL_Point3D ptg3d = GisWkbRead3D(ref  _info);
                            if (jj >= _info.arpart3D.Length)
                                Array.Resize <DRAROVEL_Point3D> (ref _info.arpart3D, (int)Math.Min((long)c, 2L * _info.arpart3D.Length));
                            _info.arpart3D[jj] = ptg3d;
                            trapzSmin3d.X = Math.Min(trapzSmin3d.X, ptg3d.X);
                            trapzSmin3d.Y = Math.Min(trapzSmin3d.Y, ptg3d.Y);
                        }

                        // determine polygon orientation
                        trapzSum = 0.0;
                        trapzXn = 0.0;
                        trapzYn = 0.0;
                        trapzPrev3d = _info.arpart3D[0];

                        for (int jj = 1; jj <= c-1; ++jj) {
                            trapzCur3d = _info.arpart3D[jj];
                            if (jj == 1) {
                                trapzXn = trapzPrev3d.X - trapzSmin3d.X;
                                trapzYn = trapzPrev3d.Y - trapzSmin3d.Y;
                            }

                            prevTrapzX = trapzCur3d.X - trapzSmin3d.X;
                            prevTrapzY = trapzCur3d.Y - trapzSmin3d.Y;
                            trapzSum += (prevTrapzY * trapzXn - trapzYn * prevTrapzX);

                            trapzPrev3d = trapzCur3d;
                            trapzXn = prevTrapzX;
                            trapzYn = prevTrapzY;
                        }

                        prevTrapzX = trapzCur3d.X - trapzSmin3d.X;
                        prevTrapzY = trapzCur3d.Y - trapzSmin3d.Y;
                        trapzSum += (prevTrapzY * trapzXn - trapzYn * prevTrapzX);
                        if ( i == 0 )
                            orientationCCW = trapzSum >= 0.0;
                        else
                            orientationCCW = trapzSum <  0.0;
                    }

                    if ( orientationCCW )
                    {
                        for (c = c - 1; c >= 0; --c)
                        {
                            _stream.AddPoint3D(_info.arpart3D[c] );
                        }
                    }
                    else
                    {
                        for (int jj = 0; jj <= c-1 ; ++jj)
                        {
                            _stream.AddPoint3D(_info.arpart3D[jj]);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// WKB Multi : point
        /// </summary>
        /// <param name="_info"></param>
        /// <param name="_shp"></param>
        internal static void GisWkbReadMultiPoint( ref WkbReaderState _info, DRAROVEL_Shape _shp)
        {
            int i;
            int numgeometries;
            _info.le = (GisWkbReadByte(ref _info) == 1);

            GisWkbReadDetailed(ref _info);

            numgeometries = (int)GisWkbReadUInt32(ref _info);
            for (i = 0; i <= numgeometries - 1; i++)
            {
                GisWkbRead2D(ref _info, _shp);
            }
        }
        /// <summary>
        /// multi : linestrings to arc
        /// </summary>
        /// <param name="_info"></param>
        /// <param name="_shp"></param>
        internal static void GisWkbReadMultiLineString( ref WkbReaderState _info, DRAROVEL_Shape _shp )
        {
            int i;
            int numgeometries;

            _info.le = (GisWkbReadByte(ref _info) == 1);

            GisWkbReadDetailed(ref _info);

            numgeometries = (int)GisWkbReadUInt32(ref _info);
            for (i = 0; i <= numgeometries - 1; i++)
            {
                GisWkbReadArray( ref _info, _shp, true );
            }
        }
        /// <summary>
        /// Mulyi : linestrings to polygons
        /// </summary>
        /// <param name="_info"></param>
        /// <param name="_shp"></param>
        internal static void GisWkbReadMultiPolygon( ref WkbReaderState _info, DRAROVEL_Shape _shp )
        {
            int i;
            int numgeometries;

            _info.le = (GisWkbReadByte(ref _info) == 1);

            GisWkbReadDetailed(ref _info);
            numgeometries = (int)GisWkbReadUInt32(ref _info);
            for (i = 0; i <= numgeometries - 1; i++)
            {
                GisWkbReadArrayOrientation(ref _info, _shp);
            }
        }
        /// <summary>
        /// Build stroked istance arc by 3 points
        /// </summary>
        /// <param name="_info"></param>
        /// <param name="_ptg1"></param>
        /// <param name="_ptg2"></param>
        /// <param name="_ptg3"></param>
        /// <param name="_stream"></param>
        internal static void GisWkbBuildCircularString( ref WkbReaderState _info, DRAROVEL_Point _ptg1, DRAROVEL_Point _ptg2, DRAROVEL_Point _ptg3, DRAROVEL_Shape _stream )
        {
            double _circleR = 0f;
            double _circleA1 = 0f;
            double _circleA2 = 0f;
            DRAROVEL_Point _circleO;
            _circleO = new DRAROVEL_Point();
            // If the three points cannot define an arc, the chord from the first point to the
            // third point is added in its place, so the stream always gets points.
            if ( GisArcFrom3Points( _ptg1, _ptg2, _ptg3, ref _circleO, ref _circleR, ref _circleA1, ref _circleA2 ) )
            {
                _stream.StrokeArc(__Global.GisPoint3DFrom2D(_circleO), _circleR, _circleR, _circleA1, _circleA2, 0);
            }
            else   // draw only a line
            {
                _stream.AddPoint(_ptg1);
                _stream.AddPoint(_ptg3);
            }

        }

        /// <summary>
        /// Build stroked istance arc by 3 points
        /// </summary>
        /// <param name="_info"></param>
        /// <param name="_ptg1"></param>
        /// <param name="_ptg2"></param>
        /// <param name="_ptg3"></param>
        /// <param name="_stream"></param>
        internal static void GisWkbBuildCircularString3D( ref WkbReaderState _info, DRAROVEL_Point3D _ptg1, DRAROVEL_Point3D _ptg2, DRAROVEL_Point3D _ptg3, DRAROVEL_Shape _stream )
        {
            double _circleR = 0f;
            double _circleA1 = 0f ;
            double _circleA2 = 0f ;
            DRAROVEL_Point3D _circleO;
            _circleO = new DRAROVEL_Point3D();
            // Arc fitting works in XY; _circleO.Z comes from the 3D circle routine.
            if ( GisArcFrom3Points3D( _ptg1, _ptg2, _ptg3, ref  _circleO, ref _circleR, ref _circleA1, ref _circleA2 ) )
            {
                _stream.StrokeArc(_circleO, _circleR, _circleR, _circleA1, _circleA2, 0);
            }
            else   // draw only a line
            {
                _stream.AddPoint3D(_ptg1);
                _stream.AddPoint3D(_ptg3);
            }
        }
    }

    public static partial class __Global
    {
        /// <summary>
        /// Copies _count bytes of _src from offset _off into _dst and moves _off past them.
        /// </summary>
        internal static void GisWkbReadBytes( byte[] _src, ref int _off, ref byte[] _dst, uint _count )
        {
            System.Array.Copy( _src, _off, _dst, 0, (int)_count ) ;
            _off += (int)_count ;
        }
    }
}
