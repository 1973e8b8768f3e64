namespace Internal {
   #pragma warning restore 1591

   using System.Linq;
   using System.Drawing;
   using LorlaRel.RTL;
   using LorlaRel.RENNORIX;

    /// <summary>
    ///   Internal structure with circular Arc support.
    /// </summary>
    internal struct CircularArc  {
        /// <summary>
        ///   Arc radius.
        /// </summary>
        public double Radius ;
        /// <summary>
        ///   Arc center.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_Point Center ;
        /// <summary>
        ///   Arc start angle.
        /// </summary>
        public double StartAngle ;
        /// <summary>
        ///   Arc end angle.
        /// </summary>
        public double EndAngle ;
        /// <summary>
        ///   Arc orientation.
        /// </summary>
        public bool Orientation ;
        /// <summary>
        ///   Extra Arc parameters.
        /// </summary>
        public ArcLinearizationParams Params ;

        /// <summary>
        ///   Arc angle.
        /// </summary>
        internal double getAngle(  ) {
            // Sweep from StartAngle to EndAngle, counter-clockwise, wrapping through 0 when Start
            // is at or after End. For example, start 3π/2 and end π/2 gives π. Equal angles give a
            // full 2π.
            double res ;
            if ( StartAngle < EndAngle ) {
                res = EndAngle - StartAngle ;
            }
            else {
                res = 6.283185307179586 - StartAngle + EndAngle ;
            }

            return res ;
        }

        /// <summary>
        ///   Arc angle.
        /// </summary>
        public double Angle {
            get {
                return getAngle(  ) ;
            }
        }

        /// <summary>
        ///   Length of the arc.
        /// </summary>
        public double Length {
            get {
                return getLength(  ) ;
            }
        }
        
        /// <summary>
        ///   Length of the arc.
        /// </summary>
        internal double getLength(  ) {
            // Arc length is radius times sweep in radians; for example, r=2 over π gives 2π.
            double res = Radius * Angle ;
            return res ;
        }
        
        /// <summary>
        ///   Area of the pie arc.
        /// </summary>
        public double Area {
            get {
                return getArea(  ) ;
            }
        }

        /// <summary>
        ///   Area of the pie arc.
        /// </summary>
        internal double getArea(  ) {
            // A sweep within 0.001 of a full turn is treated as a whole circle, πr².
            if ( GeometryUtils.SameValueTolerance(  Angle, 6.283185307179586, 0.001 ) ) {
                double full ;
                full = 3.141592653589793 * Radius * Radius ;
                return full ;
            }

            double angStart ;
            double angMid ;
            double angEnd ;
            double delta1 ;
            double delta2 ;
            // Segment area, ½r²(θ - sinθ), summed over two halves split at the mid point. The
            // angles are measured from the centre toward each point; each half is taken within
            // [-π, π), so an arc through 0 is not measured the long way round.
            angStart = GeometryUtils.Angle( Center , StartPoint( true ),  true ) ;
            angMid = GeometryUtils.Angle( Center , MidPoint( true ),  true ) ;
            angEnd = GeometryUtils.Angle( Center , EndPoint( true ),  true ) ;
            delta1 = GeometryUtils.NormalizeAngle( angMid - angStart + 3.141592653589793, 6.283185307179586 ) - 3.141592653589793 ;
            delta2 = GeometryUtils.NormalizeAngle( angEnd - angMid + 3.141592653589793, 6.283185307179586 ) - 3.141592653589793 ;
            double res = 0.5 * Radius * Radius * LorlaRel.RTL.__Global.Abs( delta1 - LorlaRel.RTL.__Global.Sin( delta1 ) + delta2 - LorlaRel.RTL.__Global.Sin( delta2 ) ) ;
            return res ;
        }

        /// <summary>
        ///   Swap start and end angle.
        /// </summary>
        public void SwapAngles(  ) {
            double tmp ;
            tmp = StartAngle ;
            StartAngle = EndAngle ;
            EndAngle = tmp ;
        }

        /// <summary>
        ///   Set linearization parameters.
        /// </summary>
        /// <param name="_params">
        ///   linearization parameters
        /// </param>
        public void SetParams( ArcLinearizationParams _params ) {
            Params.nf8 = _params.nf8 ;
            Params.ofB = _params.ofB ;
        }

        /// <summary>
        ///   Set new parameters.
        /// </summary>
        /// <param name="_radius">
        ///   radius
        /// </param>
        /// <param name="_center">
        ///   center
        /// </param>
        /// <param name="_start">
        ///   start angle
        /// </param>
        /// <param name="_end">
        ///   end angle
        /// </param>
        /// <param name="_orientation">
        ///   orientation
        /// </param>
        public void SetUp( double _radius , LorlaRel.RENNORIX.DRAROVEL_Point _center , double _start , double _end , bool _orientation ) {
            Radius = _radius ;
            Center = _center ;
            Orientation = _orientation ;
            // Both angles are normalized into [0, 2π), so Angle and the point getters see a
            // consistent range.
            StartAngle = GeometryUtils.NormalizeAngle( _start, 6.283185307179586 ) ;
            EndAngle = GeometryUtils.NormalizeAngle( _end, 6.283185307179586 ) ;
        }

        
        /// <summary>
        ///   Start point of the arc.
        /// </summary>
        /// <param name="_oriented">
        ///   if true the orientation is taken into account (with orientation set the end angle is used)
        /// </param>
        /// <returns>
        ///   point
        /// </returns>
        public LorlaRel.RENNORIX.DRAROVEL_Point StartPoint(  bool _oriented = true ) {
            // With Orientation set, the arc runs from EndAngle back to StartAngle, so the oriented
            // start is the EndAngle point.
            LorlaRel.RENNORIX.DRAROVEL_Point res ;
            if ( _oriented ) {
                double angle ;
                if ( Orientation ) {
                    angle = EndAngle ;
                }
                else {
                    angle = StartAngle ;
                }

                res = GeometryUtils.PolarPoint( Center , angle,  Radius ) ;
            }
            else {
                res = GeometryUtils.PolarPoint( Center , StartAngle,  Radius ) ;
            }

            return res ;
        }

        /// <summary>
        ///   End point of the arc.
        /// </summary>
        /// <param name="_oriented">
        ///   if true the orientation is taken into account (with orientation set the start angle is used)
        /// </param>
        /// <returns>
        ///   point
        /// </returns>
        public LorlaRel.RENNORIX.DRAROVEL_Point EndPoint(  bool _oriented = true ) {
            // Mirror of StartPoint: with Orientation set, the oriented end is the StartAngle
            // point.
            LorlaRel.RENNORIX.DRAROVEL_Point res ;
            if ( _oriented ) {
                double angle ;
                if ( Orientation ) {
                    angle = StartAngle ;
                }
                else {
                    angle = EndAngle ;
                }

                res = GeometryUtils.PolarPoint( Center , angle,  Radius ) ;
            }
            else {
                res = GeometryUtils.PolarPoint( Center , EndAngle,  Radius ) ;
            }

            return res ;
        }

        /// <summary>
        ///   Point at the mid angle between start and end angle.
        /// </summary>
        /// <returns>
        ///   point
        /// </returns>
        public LorlaRel.RENNORIX.DRAROVEL_Point MidPoint(  bool _oriented = true ) {
            // Half the counter-clockwise sweep past StartAngle, regardless of _oriented, so the
            // point stays on the arc even when it wraps through 0 (Start > End).
            LorlaRel.RENNORIX.DRAROVEL_Point res = GeometryUtils.PolarPoint( Center , StartAngle + Angle / 2,  Radius ) ;
            return res ;
        }

        /// <summary>
        ///   Linearized arc. Perform linearization of the arc.
        /// </summary>
        /// <param name="_maxSegments">
        ///   Maximum number of segments
        /// </param>
        /// <returns>
        ///   linear approximation
        /// </returns>
        public LorlaRel.RENNORIX.DRAROVEL_Point[] Linearize(  int _maxSegments = 90 ) {
            // Polyline of segments+1 points, walked backward from EndAngle when Orientation is
            // set. It returns null when the chord works out to zero, as with a zero radius.
            double chord ;
            double tmp ;
            double tolerance ;
            int minSegments ;
            int segments ;
            LorlaRel.RTL.TList<LorlaRel.RENNORIX.DRAROVEL_Point> list ;
            LorlaRel.RENNORIX.DRAROVEL_Point pt ;
            int idx ;
            double angle ;
            double step ;
            LorlaRel.RENNORIX.DRAROVEL_Point[] res = null ;
            // A positive Params.nf8 overrides the default 0.1 as the allowed gap between chord and
            // arc.
            bool cond = Params.nf8 > 0 ;
            if ( cond ) {
                tolerance = Params.nf8 ;
            }
            else {
                tolerance = 0.1 ;
            }

            // When _maxSegments is positive it becomes the minimum as well, so the segment count
            // is exactly _maxSegments. Only a non-positive value falls back to Params.ofB.
            cond = _maxSegments > 0 ;
            if ( cond ) {
                minSegments = _maxSegments ;
            }
            else {
                minSegments = Params.ofB ;
            }

            // Chord length whose sagitta equals the tolerance: 2·√(r² - (r-t)²). For example, r=10
            // and t=0.1 give about 2.82. A tolerance at or beyond the radius uses the radius
            // itself as the chord.
            tmp = Radius - tolerance ;
            if ( tmp <= 0 ) {
                chord = Radius ;
            }
            else {
                tmp = Radius * Radius - tmp * tmp ;
                chord = LorlaRel.RTL.__Global.Sqrt( tmp ) * 2 ;
            }

            if ( chord == 0 ) {
                return res ;
            }

            // Enough segments that no chord exceeds the tolerance, then clamped to the configured
            // range.
            segments = LorlaRel.RTL.__Global.CeilS( Length / chord ) ;
            if ( segments < minSegments ) {
                segments = minSegments ;
            }
            else if ( segments > _maxSegments ) {
                segments = _maxSegments ;
            }

            list = new LorlaRel.RTL.TList<LorlaRel.RENNORIX.DRAROVEL_Point>();
            if ( Orientation ) {
                pt = GeometryUtils.PolarPoint( Center , EndAngle,  Radius ) ;
                list.Add( pt )  ;
                idx = 1 ;
                angle = EndAngle ;
                // Angle is always the counter-clockwise sweep, so an oriented arc steps downward
                // from EndAngle.
                step = Angle / segments ;
                while ( idx < segments ) {
                    angle -= step ;
                    pt = GeometryUtils.PolarPoint( Center , angle,  Radius ) ;
                    list.Add( pt )  ;
                    idx += 1 ;
                }
                // The last point is computed from the exact end angle rather than the accumulated
                // steps, so rounding cannot leave the polyline short.
                pt = GeometryUtils.PolarPoint( Center , StartAngle,  Radius ) ;
            }
            else {
                pt = GeometryUtils.PolarPoint( Center , StartAngle,  Radius ) ;
                list.Add( pt )  ;
                idx = 1 ;
                angle = StartAngle ;
                step = Angle / segments ;
                while ( idx < segments ) {
                    angle += step ;
                    pt = GeometryUtils.PolarPoint( Center , angle,  Radius ) ;
                    list.Add( pt )  ;
                    idx += 1 ;
                }
                pt = GeometryUtils.PolarPoint( Center , EndAngle,  Radius ) ;
            }

            list.Add( pt )  ;
            res = list.ToArray(  ) ;
            // FreeObject takes a ref object, so the list goes through a temporary and the result
            // is written back.
            object obj = list ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            list = (LorlaRel.RTL.TList<LorlaRel.RENNORIX.DRAROVEL_Point>)obj ;
            return res;
        }

        /// <summary>
        ///   Fit arc into given points.
        /// </summary>
        /// <param name="_points">
        ///   array of points
        /// </param>
        /// <param name="_start">
        ///   Starting index of points
        /// </param>
        /// <param name="_minSegments">
        ///   Minimum number of segments the arc must cover
        /// </param>
        /// <returns>
        ///   True if data has been properly set
        /// </returns>
        public bool FitIntoPoints( LorlaRel.RENNORIX.DRAROVEL_Point[] _points , int _start = 0 , int _minSegments = 0 ) {
            // Finds the longest run of points starting at _start that lie on one circle. The
            // circle comes from the first three points; later points extend the arc while the
            // radius, turn direction and total sweep still fit. It sets the arc fields and returns
            // true only when at least minSegments segments fit.
            int idx ;
            int last ;
            int count ;
            int minSegments ;
            double offX ;
            double offY ;
            LorlaRel.RTL.TList<LorlaRel.RENNORIX.DRAROVEL_Point> pts ;
            LorlaRel.RENNORIX.DRAROVEL_Point[] bisector1 ;
            LorlaRel.RENNORIX.DRAROVEL_Point[] bisector2 ;
            LorlaRel.RENNORIX.DRAROVEL_Point center = default(LorlaRel.RENNORIX.DRAROVEL_Point) ;
            bool found ;
            double factor ;
            double radius ;
            double tolerance ;
            bool clockwise ;
            bool clockwiseNext ;
            double sweep ;
            bool res = false ;
            if ( _points == null ) {
                return res;
            }

            bool cond = _minSegments > 0 ;
            if ( cond ) {
                minSegments = _minSegments ;
            }
            else {
                minSegments = Params.ofB ;
            }

            int len ;
            if ( _points != null ) {
                len = _points.Length;
            }
            else {
                len = 0;
            }

            count = len - _start ;
            last = count - 1 ;
            // At least three points are needed to define the circle, and enough points to cover
            // minSegments.
            if ( ( last < minSegments ) || ( count < 3 ) ) {
                return res;
            }

            // Points are shifted so the first sits at the origin. This keeps the intersection
            // arithmetic near zero and avoids precision loss with large map coordinates. The
            // centre is shifted back at the end.
            offX = _points[ _start ].X ;
            offY = _points[ _start ].Y ;
            pts = new LorlaRel.RTL.TList<LorlaRel.RENNORIX.DRAROVEL_Point>();
            try {
                pts.Add( GeometryUtils.Shift( _points[ _start ] , -offX , -offY ) )  ;
                pts.Add( GeometryUtils.Shift( _points[ _start + 1 ] , -offX , -offY ) )  ;
                pts.Add( GeometryUtils.Shift( _points[ _start + 2 ] , -offX , -offY ) )  ;
                bisector1 = GeometryUtils.Bisector( pts[ 0 ] , pts[ 1 ] ) ;
                int len1 ;
                if ( bisector1 != null ) {
                    len1 = bisector1.Length;
                }
                else {
                    len1 = 0;
                }

                // An empty bisector means two consecutive points coincide.
                if ( len1 == 0 ) {
                    return res;
                }

                bisector2 = GeometryUtils.Bisector( pts[ 1 ] , pts[ 2 ] ) ;
                int len2 ;
                if ( bisector2 != null ) {
                    len2 = bisector2.Length;
                }
                else {
                    len2 = 0;
                }

                if ( len2 == 0 ) {
                    return res;
                }

                // The circle centre is where the perpendicular bisectors of the first two chords
                // meet. Parallel bisectors mean the points are collinear, so there is no arc.
                found = GeometryUtils.LineIntersection( bisector1[ 0 ] , bisector1[ 1 ] , bisector2[ 0 ] , bisector2[ 1 ] , ref  center ) ;
                if ( !found ) {
                    return res;
                }

                // Later points must match the radius to within 0.01% of it; for example, r=1000
                // allows 0.1.
                factor = 0.0001 ;
                radius = GeometryUtils.Distance(  center, pts[ 0 ] ) ;
                tolerance = radius * factor ;
                clockwise = false ;
                // The sign of the turn at the middle point fixes the arc direction for the whole
                // run.
                if ( GeometryUtils.CrossProduct(  pts[ 1 ], pts[ 0 ], pts[ 2 ] ) < 0 ) {
                    clockwise = true ;
                }

                sweep = GeometryUtils.SweepAngle(  pts[ 0 ], center, pts[ 2 ], clockwise ) ;
                idx = 3 ;
                while ( idx < count ) {
                    pts.Add( GeometryUtils.Shift( _points[ idx + _start ] , -offX , -offY ) )  ;
                    // Each break below ends the run before the failing point. After the loop, idx
                    // names the last accepted point.
                    if ( !GeometryUtils.SameValueTolerance(  radius, GeometryUtils.Distance(  center, pts[ idx ] ), tolerance ) ) {
                        break;
                    }

                    clockwiseNext = false ;
                    if ( GeometryUtils.CrossProduct(  pts[ idx - 1 ], pts[ idx - 2 ], pts[ idx ] ) < 0 ) {
                        clockwiseNext = true ;
                    }

                    if ( clockwise != clockwiseNext ) {
                        break;
                    }

                    sweep += GeometryUtils.SweepAngle(  pts[ idx - 1 ], center, pts[ idx ], clockwise ) ;
                    // The arc may not wrap more than once around the circle.
                    if ( sweep >= 6.283185307179586 ) {
                        break;
                    }

                    idx += 1 ;
                }

                idx -= 1 ;
                if ( idx < minSegments ) {
                    return res;
                }

                Center = center ;
                Radius = radius ;
                // Clockwise arcs store angles swapped with Orientation set, so StartAngle to
                // EndAngle is always counter-clockwise.
                if ( clockwise ) {
                    EndAngle = GeometryUtils.Angle( Center , pts[ 0 ],  true ) ;
                    StartAngle = GeometryUtils.Angle( Center , pts[ idx ],  true ) ;
                    Orientation = true ;
                }
                else {
                    StartAngle = GeometryUtils.Angle( Center , pts[ 0 ],  true ) ;
                    EndAngle = GeometryUtils.Angle( Center , pts[ idx ],  true ) ;
                    Orientation = false ;
                }

                Center = GeometryUtils.Shift( Center , offX , offY ) ;
                res = idx + _start > 0 ;
            }
            finally {
                object obj = pts ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                pts = (LorlaRel.RTL.TList<LorlaRel.RENNORIX.DRAROVEL_Point>)obj ;
            }
            return res;
        }
        
        /// <summary>
        ///   Fit arc into three given points.
        /// </summary>
        /// <param name="_points">
        ///   array of points
        /// </param>
        /// <returns>
        ///   True if data has been properly set
        /// </returns>
        public bool FitIntoThreePoints( LorlaRel.RENNORIX.DRAROVEL_Point[] _points ) {
            // Exactly the first three points with at least two segments; any further points that
            // fit extend the arc.
            bool res = FitIntoPoints( _points, 0, 2 ) ;
            return res ;
        }

        /// <summary>
        ///   The cocrete arce using three points.
        /// </summary>
        /// <param name="_startPt">
        ///   start point
        /// </param>
        /// <param name="_centerPt">
        ///   center point
        /// </param>
        /// <param name="_endPt">
        ///   end point
        /// </param>
        /// <returns>
        ///   True if data has been properly set
        /// </returns>
        public bool FitStartCenterEnd( LorlaRel.RENNORIX.DRAROVEL_Point _startPt , LorlaRel.RENNORIX.DRAROVEL_Point _centerPt , LorlaRel.RENNORIX.DRAROVEL_Point _endPt ) {
            // Arc from the start point about the centre to the direction of the end point. The
            // radius comes from the start point only, so the end point need not lie on the circle.
            // All three points must be distinct.
            bool res ;
            if ( LorlaRel.RENNORIX.__Global.GisIsSamePoint(  _startPt, _centerPt ) || LorlaRel.RENNORIX.__Global.GisIsSamePoint(  _startPt, _endPt ) || LorlaRel.RENNORIX.__Global.GisIsSamePoint(  _centerPt, _endPt ) ) {
                res = false ;
                return res;
            }

            Center = _centerPt ;
            Radius = GeometryUtils.Distance(  _centerPt, _startPt ) ;
            StartAngle = GeometryUtils.Angle(  _centerPt, _startPt ) ;
            EndAngle = GeometryUtils.Angle(  _centerPt, _endPt ) ;
            Orientation = false ;
            res = true ;
            return res;
        }

        /// <summary>
        ///   The cocrete arce using start point, center point and sweep angle.
        /// </summary>
        /// <param name="_startPt">
        ///   point on the arc circumference
        /// </param>
        /// <param name="_centerPt">
        ///   center of the circle
        /// </param>
        /// <param name="_sweep">
        ///   sweep angle
        /// </param>
        /// <returns>
        ///   True if data has been properly set
        /// </returns>
        public bool FitStartCenterAngle( LorlaRel.RENNORIX.DRAROVEL_Point _startPt , LorlaRel.RENNORIX.DRAROVEL_Point _centerPt , double _sweep ) {
            bool res ;
            if ( LorlaRel.RENNORIX.__Global.GisIsSamePoint(  _startPt, _centerPt ) || ( _sweep == 0 ) ) {
                res = false ;
                return res;
            }

            Center = _centerPt ;
            Radius = GeometryUtils.Distance(  _centerPt, _startPt ) ;
            StartAngle = GeometryUtils.Angle(  _centerPt, _startPt ) ;
            // The sweep is added counter-clockwise. A result past 2π is reduced, but a negative
            // sweep can leave EndAngle below 0.
            EndAngle = StartAngle + _sweep ;
            if ( EndAngle > 6.283185307179586 ) {
                EndAngle = GeometryUtils.FloatMod(  EndAngle, 6.283185307179586 ) ;
            }

            Orientation = false ;
            res = true ;
            return res;
        }

        /// <summary>
        ///   Fit arc using start point, center point and arc lenght.
        /// </summary>
        /// <param name="_startPt">
        ///   point on the arc circumference
        /// </param>
        /// <param name="_centerPt">
        ///   center of the circle
        /// </param>
        /// <param name="_length">
        ///   arc length
        /// </param>
        /// <returns>
        ///   True if data has been properly set
        /// </returns>
        public bool FitStartCenterLength( LorlaRel.RENNORIX.DRAROVEL_Point _startPt , LorlaRel.RENNORIX.DRAROVEL_Point _centerPt , double _length ) {
            // Arc of the given length from the start point, counter-clockwise. Lengths of a full
            // circumference or more are rejected.
            double circumference ;
            double sweep ;
            bool res ;
            if ( LorlaRel.RENNORIX.__Global.GisIsSamePoint(  _startPt, _centerPt ) || ( _length == 0 ) ) {
                res = false ;
                return res;
            }

            Center = _centerPt ;
            Radius = GeometryUtils.Distance(  _centerPt, _startPt ) ;
            circumference = 6.283185307179586 * Radius ;
            if ( _length >= circumference ) {
                res = false ;
                return res;
            }

            StartAngle = GeometryUtils.Angle(  _centerPt, _startPt ) ;
            // Reduces to length divided by radius; for example, r=10 and length 5 give 0.5
            // radians. EndAngle is not normalized and can exceed 2π.
            sweep = 6.283185307179586 * _length / circumference ;
            EndAngle = StartAngle + sweep ;
            Orientation = false ;
            res = true ;
            return res;
        }

        /// <summary>
        ///   Fit arc into a start point, center point and chord lenght.
        /// </summary>
        /// <param name="_startPt">
        ///   point on the arc circumference
        /// </param>
        /// <param name="_centerPt">
        ///   center of the circle
        /// </param>
        /// <param name="_chord">
        ///   chord length
        /// </param>
        /// <returns>
        ///   True if data has been properly set
        /// </returns>
        public bool FitStartCenterChord( LorlaRel.RENNORIX.DRAROVEL_Point _startPt , LorlaRel.RENNORIX.DRAROVEL_Point _centerPt , double _chord ) {
            // Sweep from the chord: 2·asin(c/2r). For example, r=1 and c=√2 give π/2. A chord
            // longer than the diameter has no arc.
            double sweep ;
            bool res ;
            if ( LorlaRel.RENNORIX.__Global.GisIsSamePoint(  _startPt, _centerPt ) || ( _chord == 0 ) ) {
                res = false ;
                return res;
            }

            Center = _centerPt ;
            Radius = GeometryUtils.Distance(  _centerPt, _startPt ) ;
            if ( _chord > 2 * Radius ) {
                res = false ;
                return res;
            }

            StartAngle = GeometryUtils.Angle(  _centerPt, _startPt ) ;
            sweep = 2 * LorlaRel.RTL.__Global.ArcSin( _chord / ( 2 * Radius ) ) ;
            EndAngle = StartAngle + sweep ;
            Orientation = false ;
            res = true ;
            return res;
        }

        /// <summary>
        ///   Fit arc using start and end point and angle.
        /// </summary>
        /// <param name="_startPt">
        ///   start point
        /// </param>
        /// <param name="_endPt">
        ///   end point
        /// </param>
        /// <param name="_angle">
        ///   angle between start and end point
        /// </param>
        /// <returns>
        ///   True if data has been properly set
        /// </returns>
        public bool FitStartEndAngle( LorlaRel.RENNORIX.DRAROVEL_Point _startPt , LorlaRel.RENNORIX.DRAROVEL_Point _endPt , double _angle ) {
            // Circle through both points whose arc between them subtends _angle at the centre. The
            // radius is half the chord divided by sin(angle/2). The centre sits left of the chord
            // for angles below π and right of it otherwise.
            double dist ;
            double halfDist ;
            double direction ;
            double offset ;
            LorlaRel.RENNORIX.DRAROVEL_Point mid = default(LorlaRel.RENNORIX.DRAROVEL_Point) ;
            bool res ;
            if ( LorlaRel.RENNORIX.__Global.GisIsSamePoint(  _startPt, _endPt ) || ( _angle == 0 ) ) {
                res = false ;
                return res;
            }

            dist = GeometryUtils.Distance(  _startPt, _endPt ) ;
            halfDist = dist / 2 ;
            Radius = halfDist / LorlaRel.RTL.__Global.Sin( _angle / 2 ) ;
            direction = GeometryUtils.Angle(  _startPt, _endPt ) ;
            mid = GeometryUtils.MidPoint(  _startPt, _endPt ) ;
            // Distance from the chord midpoint to the centre, by Pythagoras from the radius and
            // half the chord.
            offset = LorlaRel.RTL.__Global.Sqrt( Radius * Radius - halfDist * halfDist ) ;
            if ( _angle < 3.141592653589793 ) {
                Center = GeometryUtils.PolarPoint( mid , direction + 1.5707963267948966 , offset ) ;
            }
            else {
                Center = GeometryUtils.PolarPoint( mid , direction - 1.5707963267948966 , offset ) ;
            }

            StartAngle = GeometryUtils.Angle(  Center, _startPt ) ;
            EndAngle = GeometryUtils.Angle(  Center, _endPt ) ;
            Orientation = false ;
            res = true ;
            return res;
        }

        /// <summary>
        ///   Fit arc using start and end point and radius.
        /// </summary>
        /// <param name="_startPt">
        ///   start point
        /// </param>
        /// <param name="_endPt">
        ///   end point
        /// </param>
        /// <param name="_radius">
        ///   radius
        /// </param>
        /// <returns>
        ///   True if data has been properly set
        /// </returns>
        public bool FitStartEndRadius( LorlaRel.RENNORIX.DRAROVEL_Point _startPt , LorlaRel.RENNORIX.DRAROVEL_Point _endPt , double _radius ) {
            // Circle of the given radius through both points, with the centre always on the left
            // of the direction from start to end. The radius must be at least half the distance
            // between the points.
            double dist ;
            double halfDist ;
            double direction ;
            double offset ;
            LorlaRel.RENNORIX.DRAROVEL_Point mid = default(LorlaRel.RENNORIX.DRAROVEL_Point) ;
            bool res ;
            if ( LorlaRel.RENNORIX.__Global.GisIsSamePoint(  _startPt, _endPt ) || ( _radius == 0 ) ) {
                res = false ;
                return res;
            }

            dist = GeometryUtils.Distance(  _startPt, _endPt ) ;
            halfDist = dist / 2 ;
            if ( _radius < halfDist ) {
                res = false ;
                return res;
            }

            Radius = _radius ;
            direction = GeometryUtils.Angle(  _startPt, _endPt ) ;
            mid = GeometryUtils.MidPoint(  _startPt, _endPt ) ;
            offset = LorlaRel.RTL.__Global.Sqrt( Radius * Radius - halfDist * halfDist ) ;
            Center = GeometryUtils.PolarPoint( mid , direction + 1.5707963267948966 , offset ) ;
            StartAngle = GeometryUtils.Angle(  Center, _startPt ) ;
            EndAngle = GeometryUtils.Angle(  Center, _endPt ) ;
            Orientation = false ;
            res = true ;
            return res;
        }
    }
}
