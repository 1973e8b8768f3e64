/*
 * Static helpers for 2D point geometry: distances, midpoints, directions, sweeps, polar offsets,
 * tolerance comparisons, line and perpendicular constructions, and angle wrapping, mostly on
 * double-precision DRAROVEL_Point values, with a few System.Drawing integer and float variants.
 * Angle is the base direction measure, from the positive X axis toward positive Y, in [0, 2π) by
 * default. SweepAngle, Bisector, PerpendicularPoint and RotatedPoint build on it and on
 * PolarPoint. NormalizeAngle and AngleInRange wrap angles through FloatMod. The static members
 * share no state, so they can be called in any order.
 */
#pragma warning disable 1591 // Disable missing comment warnings  

namespace Internal {
    #pragma warning restore 1591

    using System.Drawing ;
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;

    /// <summary>
    ///   Class with extra functions.
    /// </summary>
    internal class GeometryUtils {
        /// <summary>
        /// Squares the differences in double, because the leading 0.0 turns each subtraction into
        /// double arithmetic before it can overflow int, then truncates to long and narrows to int;
        /// (0,0) to (3,4) gives 25.
        /// </summary>
        public static int PointDistanceSquared( Point _ptA , Point _ptB ) {
            long dist = LorlaRel.RTL.__Global.TruncS( LorlaRel.RTL.__Global.Sqr( 0.0 + ( _ptB ).X - ( _ptA ).X ) + LorlaRel.RTL.__Global.Sqr( 0.0 + ( _ptB ).Y - 
            ( _ptA ).Y ) ) ;
            int res = (int)dist ;
            return res ;
        }

        /// <summary>
        /// Squared distance without a square root; Distance builds on it and returns 0 directly
        /// when this is 0.
        /// </summary>
        public static double DistanceSquared( LorlaRel.RENNORIX.DRAROVEL_Point _ptA , LorlaRel.RENNORIX.DRAROVEL_Point _ptB ) {
            double res = LorlaRel.RTL.__Global.Sqr( ( _ptB ).X - ( _ptA ).X ) + LorlaRel.RTL.__Global.Sqr( ( _ptB ).Y - 
            ( _ptA ).Y ) ;
            return res ;
        }

        public static double Distance( LorlaRel.RENNORIX.DRAROVEL_Point _ptA , LorlaRel.RENNORIX.DRAROVEL_Point _ptB ) {
            double res = DistanceSquared(  _ptA, _ptB ) ;
            // The root is rounded to float before it is stored back, so the returned distance
            // carries single precision.
            if ( res != 0 ) {
                res = (float)LorlaRel.RTL.__Global.Sqrt( res ) ;
            }

            return res ;
        }

        /// <summary>
        /// The sum of squares is computed in double and narrowed to float before the root is taken.
        /// </summary>
        public static float DistanceF( PointF _ptA , PointF _ptB ) {
            float res = (float)( LorlaRel.RTL.__Global.Sqr( 0.0 + ( _ptB ).X - ( _ptA ).X ) + LorlaRel.RTL.__Global.Sqr( 0.0 + ( _ptB ).Y - 
            ( _ptA ).Y ) ) ;
            if ( res != 0 ) {
                res = (float)LorlaRel.RTL.__Global.Sqrt( res ) ;
            }

            return res ;
        }

        /// <summary>
        /// Truncates the Euclidean distance and caps it at 32767; (0,0) to (40000,0) yields 32767,
        /// and coincident points take the else branch and yield 0.
        /// </summary>
        public static int PointDistance( System.Drawing.Point _ptA , System.Drawing.Point _ptB ) {
            double sqr = LorlaRel.RTL.__Global.Sqr( 0.0 + ( _ptB ).X - ( _ptA ).X ) + LorlaRel.RTL.__Global.Sqr( 0.0 + ( _ptB ).Y - 
            ( _ptA ).Y ) ;
            ulong dist = default(ulong) ;
            int res = default(int) ;
            if ( sqr != 0 ) {
                dist = (ulong)LorlaRel.RTL.__Global.TruncS( LorlaRel.RTL.__Global.Sqrt( sqr ) ) ;
                if ( dist > 32767UL ) {
                    res = 32767 ;
                }
                else {
                    res = (int)dist ;
                }
            }
            else {
                res = (int)LorlaRel.RTL.__Global.TruncS( sqr ) ;
            }

            return res ;
        }

        /// <summary>
        /// Component-wise average of the two points; Bisector and the start-end arc fits use it as
        /// the chord's midpoint.
        /// </summary>
        public static LorlaRel.RENNORIX.DRAROVEL_Point MidPoint( LorlaRel.RENNORIX.DRAROVEL_Point _ptA , LorlaRel.RENNORIX.DRAROVEL_Point _ptB ) {
            LorlaRel.RENNORIX.DRAROVEL_Point res = LorlaRel.RENNORIX.__Global.GisPoint( ( ( _ptA ).X + ( _ptB ).X ) / 2 , ( ( _ptA ).Y + ( _ptB ).Y ) / 2 ) ;
            return res ;
        }

        /// <summary>
        /// Averages the three coordinates; (0,0), (3,0), (0,3) give (1,1).
        /// </summary>
        public static LorlaRel.RENNORIX.DRAROVEL_Point Centroid( LorlaRel.RENNORIX.DRAROVEL_Point _ptA , LorlaRel.RENNORIX.DRAROVEL_Point _ptB , LorlaRel.RENNORIX.DRAROVEL_Point _ptC ) {
            LorlaRel.RENNORIX.DRAROVEL_Point res = LorlaRel.RENNORIX.__Global.GisPoint( ( ( _ptA ).X + ( _ptB ).X + ( _ptC ).X ) / 3 , ( ( _ptA ).Y + ( _ptB ).Y + ( _ptC ).Y ) / 3 ) ;
            return res ;
        }

        /// <summary>
        /// Treats the anchor as the bottom centre: the four values passed are anchor X minus half
        /// the width, anchor Y minus the height, anchor X plus half the width, and anchor Y; anchor
        /// (10,20) with size (4,6) gives 8, 14, 12, 20.
        /// </summary>
        public static System.Drawing.RectangleF AnchoredRectF( LorlaRel.RENNORIX.DRAROVEL_Point _anchor , LorlaRel.RENNORIX.DRAROVEL_Point _size ) {
            System.Drawing.RectangleF res = LorlaRel.RTL.__Global.RectF( (float)( ( _anchor ).X - ( _size ).X / 2.0 ) , 
             (float)( ( _anchor ).Y - ( _size ).Y ) ,
             (float)( ( _anchor ).X + ( _size ).X / 2.0 ) , (
             float)( ( _anchor ).Y ) ) ;
            return res ;
        }

        /// <summary>
        /// Same layout as AnchoredRectF, but halving uses integer division, so an odd width of 5
        /// contributes 2 on each side.
        /// </summary>
        public static System.Drawing.Rectangle AnchoredRect( System.Drawing.Point _anchor , System.Drawing.Point _size ) {
            System.Drawing.Rectangle res = LorlaRel.RTL.__Global.Rect( ( _anchor ).X - ( _size ).X / 2 , ( _anchor ).Y - ( _size ).Y , ( _anchor ).X + ( _size ).X / 2 , ( _anchor ).Y ) ;
            return res ;
        }

        /// <summary>
        /// An axis-aligned case is chosen when dx or dy is within 1e-7 of zero, giving 0, π/2, π or
        /// 3π/2 regardless of _positive. Otherwise ArcTan(dy/dx) is shifted into [0, 2π) when
        /// _positive is set: dx=-1, dy=-1 gives π/4+π = 5π/4, and dx=1, dy=-1 gives -π/4+2π = 7π/4.
        /// Coincident points fall into the dx case and give 3π/2.
        /// </summary>
        public static double Angle( LorlaRel.RENNORIX.DRAROVEL_Point _ptA , LorlaRel.RENNORIX.DRAROVEL_Point _ptB , bool _positive = true ) {
            double dx = ( _ptB ).X - ( _ptA ).X ;
            double dy = ( _ptB ).Y - ( _ptA ).Y ;
            double res = default(double) ;
            if ( SameValue(  dx, 0 ) ) {
                if ( ( _ptA ).Y < ( _ptB ).Y ) {
                    res = 1.5707963267948966 ;
                }
                else {
                    res = 4.71238898038469 ;
                }

            }
            else if ( SameValue(  dy, 0 ) ) {
                if ( ( _ptA ).X <= ( _ptB ).X ) {
                    res = 0 ;
                }
                else {
                    res = 3.141592653589793 ;
                }

            }
            else {
                res = LorlaRel.RTL.__Global.ArcTan( dy / dx ) ;
                if ( _positive ) {
                    if ( dx < 0 ) {
                        res = 3.141592653589793 + res ;
                    }
                    else if ( dy < 0 ) {
                        res = 6.283185307179586 + res ;
                    }

                }

            }

            return res ;
        }

        /// <summary>
        /// Matches Angle when _positive is set. Otherwise a left-pointing direction becomes π minus
        /// the arctangent, and a right and downward one has its sign flipped. When dx is near zero
        /// the result is π/2 in both branches.
        /// </summary>
        public static double AngleEx( LorlaRel.RENNORIX.DRAROVEL_Point _ptA , LorlaRel.RENNORIX.DRAROVEL_Point _ptB , bool _positive = true ) {
            double dx = ( _ptB ).X - ( _ptA ).X ;
            double dy = ( _ptB ).Y - ( _ptA ).Y ;
            double res = default(double) ;
            if ( SameValue(  dx, 0 ) ) {
                if ( ( _ptA ).Y < ( _ptB ).Y ) {
                    res = 1.5707963267948966 ;
                }
                else {
                    res = 1.5707963267948966 ;
                }

            }
            else if ( SameValue(  dy, 0 ) ) {
                if ( ( _ptA ).X <= ( _ptB ).X ) {
                    res = 0 ;
                }
                else {
                    res = 3.141592653589793 ;
                }

            }
            else {
                res = LorlaRel.RTL.__Global.ArcTan( dy / dx ) ;
                if ( _positive ) {
                    if ( dx < 0 ) {
                        res = 3.141592653589793 + res ;
                    }
                    else if ( dy < 0 ) {
                        res = 6.283185307179586 + res ;
                    }

                }
                else {
                    if ( dx < 0 ) {
                        res = 3.141592653589793 - res ;
                    }
                    else if ( dy < 0 ) {
                        res = -res ;
                    }

                }

            }

            return res ;
        }

        /// <summary>
        /// Both directions are taken from each point toward the centre, which turns each by π; the
        /// difference between them is unchanged. The sweep is wrapped into [0, 2π):
        /// counter-clockwise from 350° to 10° gives 2π minus 340°, which is 20°. Equal angles give
        /// 0 in either direction.
        /// </summary>
        public static double SweepAngle( LorlaRel.RENNORIX.DRAROVEL_Point _ptA , LorlaRel.RENNORIX.DRAROVEL_Point _center , LorlaRel.RENNORIX.DRAROVEL_Point _ptC , bool _clockwise = true ) {
            double angleA = GeometryUtils.Angle(  _ptA, _center ) ;
            double angleC = GeometryUtils.Angle(  _ptC, _center ) ;
            double res = default(double) ;
            if ( _clockwise ) {
                if ( angleC > angleA ) {
                    res = 6.283185307179586 - ( angleC - angleA ) ;
                }
                else {
                    res = angleA - angleC ;
                }

            }
            else if ( angleC < angleA ) {
                res = 6.283185307179586 - ( angleA - angleC ) ;
            }
            else {
                res = angleC - angleA ;
            }

            return res ;
        }

        /// <summary>
        /// Offsets the origin by distance times (cos, sin) of the angle; a negative distance lands
        /// on the opposite side.
        /// </summary>
        public static LorlaRel.RENNORIX.DRAROVEL_Point PolarPoint( LorlaRel.RENNORIX.DRAROVEL_Point _origin , double _angle , double _distance ) {
            double dx ;
            double dy = _distance * LorlaRel.RTL.__Global.Sin( _angle ) ;
            dx = _distance * LorlaRel.RTL.__Global.Cos( _angle ) ;
            LorlaRel.RENNORIX.DRAROVEL_Point res = LorlaRel.RENNORIX.__Global.GisPoint( ( _origin ).X + dx , ( _origin ).Y + dy ) ;
            return res ;
        }

        /// <summary>
        /// Absolute tolerance of 1e-7, independent of magnitude.
        /// </summary>
        public static bool SameValue( double _valA , double _valB ) {
            bool res = GeometryUtils.SameValueTolerance(  _valA, _valB, 1E-07 ) ;
            return res ;
        }

        /// <summary>
        /// Inclusive absolute-difference test written as two ordered subtractions, so a difference
        /// exactly equal to the tolerance counts as the same value.
        /// </summary>
        public static bool SameValueTolerance( double _valA , double _valB , double _tolerance ) {
            bool res ;
            if ( _valA > _valB ) {
                res = _valA - _valB <= _tolerance ;
            }
            else {
                res = _valB - _valA <= _tolerance ;
            }

            return res ;
        }

        /// <summary>
        /// Finds the circumcentre from the slopes of chords p1-p2 and p2-p3. The points are first
        /// swapped so that neither chord is vertical, because vertical chords have no finite slope.
        /// The method fails if a chord is still vertical, if both chords are horizontal, or if the
        /// slopes are equal, as with collinear points. _center is written only on success.
        /// </summary>
        public static bool CircleCenter( LorlaRel.RENNORIX.DRAROVEL_Point _ptA , LorlaRel.RENNORIX.DRAROVEL_Point _ptB , LorlaRel.RENNORIX.DRAROVEL_Point _ptC , ref LorlaRel.RENNORIX.DRAROVEL_Point _center ) {
            bool expected = true ;
            double cx ;
            double cy ;
            double slope1 ;
            double slope2 ;
            LorlaRel.RENNORIX.DRAROVEL_Point p1 = default(LorlaRel.RENNORIX.DRAROVEL_Point) ;
            LorlaRel.RENNORIX.DRAROVEL_Point p2 = default(LorlaRel.RENNORIX.DRAROVEL_Point) ;
            LorlaRel.RENNORIX.DRAROVEL_Point p3 = default(LorlaRel.RENNORIX.DRAROVEL_Point) ;
            bool ok = true ;
            slope1 = 0 ;
            slope2 = 0 ;
            p1 = _ptA ;
            p2 = _ptB ;
            p3 = _ptC ;
            if ( ( p1 ).X == ( p2 ).X || ( p1 ).Y == ( p2 ).Y ) {
                SwapPoints( ref  p1, ref p3 ) ;
                if ( ( p1 ).X == ( p2 ).X || ( p1 ).Y == ( p2 ).Y ) {
                    SwapPoints( ref  p2, ref p3 ) ;
                }
            }

            if ( ( p2 ).X == ( p3 ).X ) {
                SwapPoints( ref  p1, ref p2 ) ;
            }

            if ( ( p1 ).X != ( p2 ).X ) {
                slope1 = ( ( p2 ).Y - ( p1 ).Y ) / ( ( p2 ).X - ( p1 ).X ) ;
            }
            else {
                ok = false ;
            }

            if ( ( p2 ).X != ( p3 ).X ) {
                slope2 = ( ( p3 ).Y - ( p2 ).Y ) / ( ( p3 ).X - ( p2 ).X ) ;
            }
            else {
                ok = false ;
            }

            if ( ( slope1 == 0 ) && ( slope2 == 0 ) ) {
                ok = false ;
            }

            if ( slope1 == slope2 ) {
                ok = false ;
            }

            if ( ok == expected ) {
                // Intersection of the two perpendicular bisectors. For p1 (0,1), p2 (1,0), p3
                // (0,-1), the slopes are -1 and 1, so cx = (-2+1+1)/4 = 0. cy uses a bisector
                // whose chord slope is nonzero, to avoid dividing by zero, and gives
                // -(0-0.5)/(-1)+0.5 = 0, so the centre is (0,0).
                cx = ( slope1 * slope2 * ( ( p1 ).Y - ( p3 ).Y ) + slope2 * ( ( p1 ).X + ( p2 ).X ) - slope1 * ( ( p2 ).X + ( p3 ).X ) )
                / ( 2.0 * ( slope2 - slope1 ) ) ;
                if ( slope1 != 0 ) {
                    cy = -( cx - ( ( p1 ).X + ( p2 ).X ) / 2.0 ) / slope1 + ( ( p1 ).Y + ( p2 ).Y ) / 2.0 ;
                }
                else {
                    cy = -( cx - ( ( p2 ).X + ( p3 ).X ) / 2.0 ) / slope2 + ( ( p2 ).Y + ( p3 ).Y ) / 2.0 ;
                }

                ( _center ).X = cx ;
                ( _center ).Y = cy ;
            }

            return ok ;
        }

        /// <summary>
        /// Projects C onto the line through A and B. A vertical line keeps A.X and a horizontal one
        /// keeps A.Y. Otherwise the line y = m(x−Ax)+Ay is equated with the perpendicular through
        /// C, whose slope is −1/m. For A(0,0), B(1,1), C(2,0): m=1, fx=(0−0+2+0)/2=1, fy=1.
        /// </summary>
        public static LorlaRel.RENNORIX.DRAROVEL_Point PerpendicularFoot( LorlaRel.RENNORIX.DRAROVEL_Point _ptA , LorlaRel.RENNORIX.DRAROVEL_Point _ptB , LorlaRel.RENNORIX.DRAROVEL_Point _ptC ) {
            double dx ;
            dx = ( _ptB ).X - ( _ptA ).X ;
            double dy ;
            dy = ( _ptB ).Y - ( _ptA ).Y ;
            double fx ;
            double fy ;
            double slope ;
            LorlaRel.RENNORIX.DRAROVEL_Point res = default(LorlaRel.RENNORIX.DRAROVEL_Point) ;
            if ( SameValue( dx, 0 ) ) {
                res = LorlaRel.RENNORIX.__Global.GisPoint( ( _ptA ).X , ( _ptC ).Y ) ;
            }
            else if ( SameValue( dy, 0 ) ) {
                res = LorlaRel.RENNORIX.__Global.GisPoint( ( _ptC ).X , ( _ptA ).Y ) ;
            }
            else {
                slope = dy / dx ;
                fx = ( slope * ( _ptA ).X - ( _ptA ).Y + ( _ptC ).X / slope + ( _ptC ).Y ) / ( slope + 1 / slope ) ;
                fy = slope * ( fx - ( _ptA ).X ) + ( _ptA ).Y ;
                res = LorlaRel.RENNORIX.__Global.GisPoint( fx , fy ) ;
            }

            return res ;
        }

        /// <summary>
        /// Returns a point at distance |BC| from B, perpendicular to A→B. The sign of
        /// CrossProduct(A,B,C) picks which side, by subtracting or adding π/2. When B and C
        /// coincide, B itself is returned.
        /// </summary>
        public static LorlaRel.RENNORIX.DRAROVEL_Point PerpendicularPoint( LorlaRel.RENNORIX.DRAROVEL_Point _ptA , LorlaRel.RENNORIX.DRAROVEL_Point _ptB , LorlaRel.RENNORIX.DRAROVEL_Point _ptC ) {
            double dist ;
            dist = GeometryUtils.Distance(  _ptB, _ptC ) ;
            double angle ;
            LorlaRel.RENNORIX.DRAROVEL_Point res = default(LorlaRel.RENNORIX.DRAROVEL_Point) ;
            if ( dist == 0 ) {
                res = LorlaRel.RENNORIX.__Global.GisPoint( ( _ptB ).X , ( _ptB ).Y ) ;
            }
            else {
                if ( CrossProduct(  _ptA, _ptB, _ptC ) > 0 ) {
                    angle = GeometryUtils.Angle(  _ptA, _ptB ) - 1.5707963267948966 ;
                }
                else {
                    angle = GeometryUtils.Angle(  _ptA, _ptB ) + 1.5707963267948966 ;
                }

                res = GeometryUtils.PolarPoint(  _ptB, angle, dist ) ;
            }

            return res ;
        }

        /// <summary>
        /// Returns two points on the perpendicular bisector of AB: the midpoint, and a point half
        /// the segment's length away at Angle(A,B)+π/2. For A(0,0), B(2,0) these are (1,0) and
        /// (1,1). Coincident inputs yield an empty array, which FitIntoPoints checks before it
        /// intersects bisectors.
        /// </summary>
        public static LorlaRel.RENNORIX.DRAROVEL_Point[] Bisector( LorlaRel.RENNORIX.DRAROVEL_Point _ptA , LorlaRel.RENNORIX.DRAROVEL_Point _ptB ) {
            LorlaRel.RENNORIX.DRAROVEL_Point mid ;
            mid = GeometryUtils.MidPoint(  _ptA, _ptB ) ;
            LorlaRel.RENNORIX.DRAROVEL_Point other = default(LorlaRel.RENNORIX.DRAROVEL_Point) ;
            double dist ;
            dist = GeometryUtils.Distance(  _ptA, mid ) ;
            double angle ;
            LorlaRel.RENNORIX.DRAROVEL_Point[] res = default(LorlaRel.RENNORIX.DRAROVEL_Point[]) ;
            if ( dist == 0 ) {
                res = new LorlaRel.RENNORIX.DRAROVEL_Point[0] ;
                return res;
            }

            angle = GeometryUtils.Angle(  _ptA, _ptB ) + 1.5707963267948966 ;
            other = GeometryUtils.PolarPoint(  mid, angle, dist ) ;
            res = new LorlaRel.RENNORIX.DRAROVEL_Point[]{ mid , other } ;
            return res;
        }

        /// <summary>
        /// Inverse of Shift with the same offsets.
        /// </summary>
        public static LorlaRel.RENNORIX.DRAROVEL_Point ShiftBack( LorlaRel.RENNORIX.DRAROVEL_Point _pt , double _dx , double _dy ) {
            LorlaRel.RENNORIX.DRAROVEL_Point res = LorlaRel.RENNORIX.__Global.GisPoint( ( _pt ).X - _dx , ( _pt ).Y - _dy ) ;
            return res ;
        }

        /// <summary>
        /// Parametric intersection: ua is the position along AB and ub along CD, both over the
        /// shared denominator, which is the 2D cross product of the two directions. A zero
        /// denominator (per GisIsSameValue) means parallel lines, so false is returned and _result
        /// is left unchanged.
        /// </summary>
        public static bool LineIntersection( LorlaRel.RENNORIX.DRAROVEL_Point _ptA , LorlaRel.RENNORIX.DRAROVEL_Point _ptB , LorlaRel.RENNORIX.DRAROVEL_Point _ptC , LorlaRel.RENNORIX.DRAROVEL_Point _ptD , 
        ref LorlaRel.RENNORIX.DRAROVEL_Point _result ) {
            double numA = ( ( _ptD ).X - ( _ptC ).X ) * ( ( _ptA ).Y - ( _ptC ).Y ) - ( ( _ptD ).Y - ( _ptC ).Y ) * ( ( _ptA ).X - 
            ( _ptC ).X ) ;
            double numB = ( ( _ptB ).X - ( _ptA ).X ) * ( ( _ptA ).Y - ( _ptC ).Y ) - ( ( _ptB ).Y - ( _ptA ).Y ) * ( ( _ptA ).X - ( _ptC ).X ) ;
            double denom = ( ( _ptD ).Y - ( _ptC ).Y ) * ( ( _ptB ).X - ( _ptA ).X ) - ( ( _ptD ).X - ( _ptC ).X ) * ( ( _ptB ).Y - ( _ptA ).Y ) ;
            double ua ;
            double ub ;
            bool res ;
            if ( ! LorlaRel.RENNORIX.__Global.GisIsSameValue( denom, 0 ) ) {
                ua = numA / denom ;
                ub = numB / denom ;
                // Both branches write A + ua·(B−A) and return true, so the intersection of the
                // infinite lines is returned even when ua or ub lies outside [0,1].
                if ( ( ua >= 0 ) && ( ua <= 1 ) && ( ub >= 0 ) && ( ub <= 1 ) ) {
                    ( _result ).X = ( _ptA ).X + ua * ( ( _ptB ).X - ( _ptA ).X ) ;
                    ( _result ).Y = ( _ptA ).Y + ua * ( ( _ptB ).Y - ( _ptA ).Y ) ;
                    res = true ;
                }
                else {
                    ( _result ).X = ( _ptA ).X + ua * ( ( _ptB ).X - ( _ptA ).X ) ;
                    ( _result ).Y = ( _ptA ).Y + ua * ( ( _ptB ).Y - ( _ptA ).Y ) ;
                    res = true ;
                }

            }
            else {
                res = false ;
            }

            return res ;
        }

        /// <summary>
        /// Places a point at distance |BC| from B, in the direction opposite A→B, turned by minus
        /// _angle. The two ±π variants differ by a whole turn, so PolarPoint yields the same point
        /// for either. When B and C coincide, B is returned.
        /// </summary>
        public static LorlaRel.RENNORIX.DRAROVEL_Point RotatedPoint( LorlaRel.RENNORIX.DRAROVEL_Point _ptA , LorlaRel.RENNORIX.DRAROVEL_Point _ptB , LorlaRel.RENNORIX.DRAROVEL_Point _ptC , double _angle ) {
            double dist ;
            dist = GeometryUtils.Distance(  _ptB, _ptC ) ;
            double angle ;
            LorlaRel.RENNORIX.DRAROVEL_Point res = default(LorlaRel.RENNORIX.DRAROVEL_Point) ;
            if ( dist == 0 ) {
                res = LorlaRel.RENNORIX.__Global.GisPoint( ( _ptB ).X , ( _ptB ).Y ) ;
            }
            else {
                if ( ( _ptC ).Y < ( _ptB ).Y ) {
                    angle = GeometryUtils.Angle(  _ptA, _ptB ) - 3.141592653589793 - _angle ;
                }
                else {
                    angle = GeometryUtils.Angle(  _ptA, _ptB ) + 3.141592653589793 - _angle ;
                }

                res = GeometryUtils.PolarPoint(  _ptB, angle, dist ) ;
            }

            return res ;
        }

        /// <summary>
        /// Negated ArcTan2 measures angles in the opposite rotational sense to Angle, each in [-π,
        /// π] before unwrapping. B is raised to at least A, and C to at least B. If this spans more
        /// than a full turn, the order is reversed instead. For A=0, B=1, C=0.5: C first becomes
        /// 6.78, the span exceeds 2π, so B becomes −5.28 and C becomes −5.78. The outputs are not
        /// wrapped into [0, 2π).
        /// </summary>
        public static void ArcAngles( LorlaRel.RENNORIX.DRAROVEL_Point _ptA , LorlaRel.RENNORIX.DRAROVEL_Point _ptB , LorlaRel.RENNORIX.DRAROVEL_Point _ptC , LorlaRel.RENNORIX.DRAROVEL_Point _center , 
        ref double _startAngle , ref double _endAngle ) {
            double angleA = -1 * LorlaRel.RTL.__Global.ArcTan2( ( _ptA ).Y - ( _center ).Y , ( _ptA ).X - ( _center ).X ) ;
            double angleB = -1 * LorlaRel.RTL.__Global.ArcTan2( ( _ptB ).Y - ( _center ).Y , ( _ptB ).X - ( _center ).X ) ;
            double angleC = -1 * LorlaRel.RTL.__Global.ArcTan2( ( _ptC ).Y - ( _center ).Y , ( _ptC ).X - ( _center ).X ) ;
            while ( angleB < angleA ) {
                angleB += 6.283185307179586 ;
            }

            while ( angleC < angleB ) {
                angleC += 6.283185307179586 ;
            }

            if ( angleC - angleA > 6.283185307179586 ) {
                while ( angleB > angleA ) {
                    angleB -= 6.283185307179586 ;
                }

                while ( angleC > angleB ) {
                    angleC -= 6.283185307179586 ;
                }

            }

            _startAngle = angleA ;
            _endAngle = angleC ;
        }

        /// <summary>
        /// Positive inputs land in [0, period) via FloatMod; negative ones map to period minus the
        /// folded magnitude, so −π/2 becomes 3π/2, and an exact −2π becomes 2π rather than 0.
        /// </summary>
        public static double NormalizeAngle( double _angle , double _period = 6.283185307179586 ) {
            double res ;
            if ( _angle == 0 ) {
                res = 0 ;
            }
            else if ( _angle > 0 ) {
                res = GeometryUtils.FloatMod(  _angle, _period ) ;
            }
            else {
                res = _period - GeometryUtils.FloatMod(  -_angle, _period ) ;
            }
    
            return res ;
        }
        
        /// <summary>
        /// FloatMod truncates, so a negative angle stays negative here. When start &lt; end, the
        /// test is start ≤ angle ≤ end with 1e-7 slack. Otherwise the range wraps through 0 and
        /// accepts [0, end] or [start, 2π]: with start 5 and end 1, angle 0.5 passes and angle 3
        /// fails.
        /// </summary>
        public static bool AngleInRange( double _start , double _end , double _angle ) {
            double ang = GeometryUtils.FloatMod(  _angle, 6.283185307179586 ) ;
            bool res ;
            res = false;
            if ( _start < _end ) {
                if ( ( ang > _start || GeometryUtils.SameValue(  ang, _start ) ) && ( ang < _end || GeometryUtils.SameValue(  ang, _end ) ) ) {
                    res = true ;
                }
            }
            else if ( ( ang > 0 || GeometryUtils.SameValue(  ang, 0 ) ) && ( ang < _end || GeometryUtils.SameValue(  ang, _end ) ) ) {
                res = true ;
            }
            else if ( ( ang < 6.283185307179586 || GeometryUtils.SameValue(  ang, 6.283185307179586 ) ) && ( ang > _start || GeometryUtils.SameValue(  ang, _start ) ) ) {
                res = true ;
            }

            return res ;
        }

        /// <summary>
        /// Plain translation; FitIntoPoints shifts points so the first one is at the origin, and
        /// shifts the found centre back with the opposite offsets.
        /// </summary>
        public static LorlaRel.RENNORIX.DRAROVEL_Point Shift( LorlaRel.RENNORIX.DRAROVEL_Point _pt , double _dx , double _dy ) {
            LorlaRel.RENNORIX.DRAROVEL_Point res = LorlaRel.RENNORIX.__Global.GisPoint( ( _pt ).X + _dx , ( _pt ).Y + _dy ) ;
            return res ;
        }

        /// <summary>
        /// Z component of (A−B)×(C−B), with B as the pivot; for B at the origin, A(1,0) and C(0,1)
        /// it is 1. It is zero for collinear points, and FitIntoPoints treats a negative value as a
        /// clockwise turn.
        /// </summary>
        public static double CrossProduct( LorlaRel.RENNORIX.DRAROVEL_Point _ptA , LorlaRel.RENNORIX.DRAROVEL_Point _ptB , LorlaRel.RENNORIX.DRAROVEL_Point _ptC ) {
            double ax ;
            ax = ( _ptA ).X - ( _ptB ).X ;
            double cy ;
            cy = ( _ptC ).Y - ( _ptB ).Y ;
            double ay ;
            ay = ( _ptA ).Y - ( _ptB ).Y ;
            double cx ;
            cx = ( _ptC ).X - ( _ptB ).X ;
            double res ;
            res = ax * cy - ay * cx ;
            return res ;
        }

        /// <summary>
        /// Truncates the quotient toward zero, so the remainder keeps the dividend's sign: 7 mod 2π
        /// ≈ 0.717 and −7 mod 2π ≈ −0.717.
        /// </summary>
        public static double FloatMod( double _value , double _divisor ) {
            int count = (int)LorlaRel.RTL.__Global.TruncS( _value / _divisor ) ;
            double res = _value - _divisor * count ;
            return res ;
        }

        public GeometryUtils() {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();
        }

        /// <summary>
        /// Exchanges two points through their references; CircleCenter uses it to reorder its local
        /// copies.
        /// </summary>
        internal static void SwapPoints( ref LorlaRel.RENNORIX.DRAROVEL_Point _ptA , ref LorlaRel.RENNORIX.DRAROVEL_Point _ptB ) {
            LorlaRel.RENNORIX.DRAROVEL_Point tmp = _ptA ;
            _ptA = _ptB ;
            _ptB = tmp ;
        }
    }
}
