/*
 * Static plane-geometry helpers for the editor tools: distances, text boxes, direction angles,
 * ellipse points, perpendiculars, circle centres, line crossings and angle wrapping. Most methods
 * work on DRAROVEL_Point map coordinates and build results with GisPoint, while the Int and Rect
 * variants take System.Drawing screen points. Angle is the shared base: AngleBetween,
 * PerpendicularPoint, PerpendicularBisector and AnglePoint take a direction from it and pass it to
 * PointAtAngle. IsSame supplies the 1e-7 tolerance for the axis tests, and FloatMod drives
 * NormalizeAngle and IsAngleBetween. No state is kept, so the calls can come in any order.
 */
using System;
using System.Drawing ;
using LorlaRel.RTL ;

using DRAROVEL_Point = LorlaRel.RENNORIX.DRAROVEL_Point ;


namespace Internal
{
	/// <summary>
	/// Geometry helper methods.
	/// </summary>
	internal class EditorGeometry
	{
        #region Metrics

		/// <summary>
		/// Squared pixel distance. The 0.0 + makes each difference a double rather than an int; the
		/// sum is then truncated and narrowed to Int32, so (0,0) to (3,4) gives 25.
		/// </summary>
		public static Int32 IntSquareDistance( Point a,
								 Point b
							   )
		{
			Int64                       v ;

			v = __Global.TruncS( __Global.Sqr( 0.0 + b.X - a.X ) +
								 __Global.Sqr( 0.0 + b.Y - a.Y )
							   );
			return (int)v ;
		}

		public static double SquareDistance( DRAROVEL_Point a,
								  DRAROVEL_Point b
								)
		{
			double                      sq ;

			sq = __Global.Sqr( b.X - a.X ) +
				 __Global.Sqr( b.Y - a.Y ) ;

			return sq ;
		}

		/// <summary>
		/// The root is cast to Single before it returns as a double, so the result has float
		/// precision. A zero square is returned without calling Sqrt.
		/// </summary>
		public static double Distance( DRAROVEL_Point a,
								  DRAROVEL_Point b
								)
		{
			double                      sq ;

			sq = SquareDistance( a, b ) ;

			if ( sq != 0 )
				return (Single)__Global.Sqrt( sq ) ;
			else
				return sq ;
		}

		public static Single DistanceF( PointF a,
								  PointF b
								 )
		{
			Single                      sq ;

			sq = (Single)(
				 __Global.Sqr( 0.0 + b.X - a.X ) +
				 __Global.Sqr( 0.0 + b.Y - a.Y )
				 ) ;

			if ( sq != 0 )
				return (Single)__Global.Sqrt( sq ) ;
			else
				return sq ;
		}

		/// <summary>
		/// The root is truncated and capped at 32767, so (0,0) to (2,2) gives 2 (from 2.83).
		/// Coincident points take the else branch and give 0.
		/// </summary>
		public static Int32 IntDistance( Point a,
								Point b
							   )
		{
			double                      sq     ;
			UInt64                      result ;
			Int32                       res    ;

			sq = __Global.Sqr( 0.0 + b.X - a.X ) +
				 __Global.Sqr( 0.0 + b.Y - a.Y ) ;


			if ( sq != 0 ) {
				result =  (UInt64)(
						  __Global.TruncS(
						  __Global.Sqrt( sq ) +
						  0.0
						  ) ) ;

				if ( result > 32767 )
					res = 32767 ;
				else
					res = (Int32)result ;
			}
			else
				res = (Int32)(
					  __Global.TruncS(
					  sq + 0.0
					  ) ) ;

			return res ;
		}

		/// <summary>
		/// Middle point.
		/// </summary>
		/// <param name="a">
		/// first point
		/// </param>
		/// <param name="b">
		/// second point
		/// </param>
		/// <returns>
		/// middle point
		/// </returns>
		public static DRAROVEL_Point MiddlePoint( DRAROVEL_Point a,
									  DRAROVEL_Point b
									)
		{
			DRAROVEL_Point                  res ;

			res = LorlaRel.RENNORIX.__Global.GisPoint(
				  ( a.X + b.X ) / 2 ,
				  ( a.Y + b.Y ) / 2
				  ) ;

			return res ;
		}

		public static DRAROVEL_Point Centroid( DRAROVEL_Point a,
									  DRAROVEL_Point b,
									  DRAROVEL_Point c
									)
		{
			DRAROVEL_Point                  res   ;

			res = LorlaRel.RENNORIX.__Global.GisPoint(
				  ( a.X + b.X + c.X ) / 3,
				  ( a.Y + b.Y + c.Y ) / 3
				  ) ;

			return res ;
		}

		/// <summary>
		/// Centerize input rectangle.
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		/// <returns>
		/// RectangleF
		/// </returns>
		public static RectangleF CenterRectF(  DRAROVEL_Point     a,
									   DRAROVEL_Point     b
									)
		{
			RectangleF                  res   ;

			// Here a is the anchor and b the extent (X is the width, Y the height). The four
			// values run from a.X - b.X/2, a.Y - b.Y to a.X + b.X/2, a.Y, so the box is centred
			// across a and ends at a.Y.
			res = __Global.RectF(
				  (float)( a.X - b.X / 2 ),
				  (float)( a.Y - b.Y ),
				  (float)( a.X + b.X / 2 ),
				  (float)( a.Y )
				  ) ;

			return res ;
		}

		/// <summary>
		/// Centerize input rectangle.
		/// </summary>
		/// <param name="a">first point</param>
		/// <param name="b">second point</param>
		/// <returns></returns>
		public static Rectangle CenterRect( Point a,
									 Point b
								   )
		{
			Rectangle                   res  ;

			// Integer division truncates, so a=(100,50) and b=(41,10) give 80, 40, 120, 50.
			res = __Global.Rect(
				  a.X - b.X / 2,
				  a.Y - b.Y,
				  a.X + b.X / 2,
				  a.Y
				  ) ;

			return res ;
		}
		#endregion // Metrics ends

		#region Angles

		/// <summary>
		/// The X test runs first: a vertical vector gives π/2 when b is higher in Y and 3π/2
		/// otherwise, so coincident points give 3π/2. In the general case ArcTan(dy/dx) lies in
		/// (-π/2, π/2). With anticlock, a left-pointing vector gains π and a downward
		/// right-pointing one gains 2π, which gives [0, 2π); for example b - a = (-1,1) gives 3π/4.
		/// Without anticlock the raw ArcTan is returned.
		/// </summary>
		public static double Angle( DRAROVEL_Point a,
								  DRAROVEL_Point b,
								  bool anticlock = true
								)
		{
			double                      dx    ;
			double                      dy    ;
			double                      res   ;


			dx = b.X - a.X ;
			dy = b.Y - a.Y ;

			if ( IsSame ( dx, 0.0 ) ) {
				if ( a.Y < b.Y ) {
					res = Math.PI / 2 ;
				}
				else {
					res = 3 * Math.PI / 2 ;
				}
			}
			else
				if ( IsSame ( dy, 0.0 ) ) {
					if ( a.X <= b.X ) {
						res = 0 ;
					}
					else {
						res = Math.PI ;
					}
				}
				else {
					res = __Global.ArcTan( dy / dx ) ;

					if ( anticlock ) {
						if( dx < 0 ) {
							res = Math.PI + res;
						}
						else if( dy < 0 ) {
							res = 2 * Math.PI + res;
						}
					}
				}

			return res ;
		}

		/// <summary>
		/// Without anticlock, the ArcTan value is mapped to a clockwise angle: b - a = (1,1) gives
		/// 7π/4, (1,-1) gives π/4 and (-1,-1) gives 3π/4. The axis cases skip this mapping and
		/// return π/2, 0 or π in either mode.
		/// </summary>
		public static double AngleEx( DRAROVEL_Point a,
								  DRAROVEL_Point b,
								  bool       anticlock = true
								)
		{
			double                      dx    ;
			double                      dy    ;
			double                      res   ;


			dx = b.X - a.X ;
			dy = b.Y - a.Y ;

			if ( IsSame ( dx, 0.0 ) ) {
				if ( a.Y < b.Y ) {
					res = Math.PI / 2 ;
				}
				else {
					res = Math.PI / 2 ;
				}
			}
			else
				if ( IsSame ( dy, 0.0 ) ) {
					if ( a.X <= b.X ) {
						res = 0 ;
					}
					else {
						res = Math.PI ;
					}
				}
				else {
					res = __Global.ArcTan( dy / dx ) ;

					if ( anticlock ) {
						if( dx < 0 ) {
							res = Math.PI + res;
						}
						else if( dy < 0 ) {
							res = 2 * Math.PI + res;
						}
					}
					else {
						if( dx < 0 ) {
							res = Math.PI - res;
						}
						else if( dy < 0 ) {
							res = -res;
						}
						else {
							res = 2 * Math.PI - res;
						}
					}
				}

			return res ;
		}

		/// <summary>
		/// Both directions point toward b and always use Angle's [0, 2π) form. In anticlock mode
		/// the result is fabo - fabc wrapped into [0, 2π): fabo = π/4 and fabc = π/2 give 7π/4.
		/// Clockwise mode wraps fabc - fabo the same way.
		/// </summary>
		public static double AngleBetween(  DRAROVEL_Point     a,						// O
								   DRAROVEL_Point     b,						// A
								   DRAROVEL_Point     c,
								   bool           anticlock = true
								)
		{
			double                      fabo, fabc ;
			double                      res ;

			fabo = Angle( a, b ) ;
			fabc = Angle( c, b ) ;

			if( anticlock ) {
				if( fabc > fabo ) {
					res = ( 2 * Math.PI - ( fabc - fabo ) ) ;
				}
				else {
					res = fabo - fabc ;
				}
			}
			else {
				if( fabc < fabo ) {
					res = ( 2 * Math.PI - ( fabo - fabc ) ) ;
				}
				else {
					res = fabc - fabo;
				}
			}

			return res ;

		}

		/// <summary>
		/// Rotate point with a given radius and angle.
		/// </summary>
		/// <param name="a">input point to rotate</param>
		/// <param name="angle">angle in radians</param>
		/// <param name="distance">distance</param>
		/// <returns></returns>
		public static DRAROVEL_Point PointAtAngle( DRAROVEL_Point a,
									  double     angle,
									  double     distance
									)
		{
			double                      x ;
			double                      y ;
			DRAROVEL_Point                  res ;

			y = distance * __Global.Sin( angle );
			x = distance * __Global.Cos( angle );

			res = LorlaRel.RENNORIX.__Global.GisPoint(
				  a.X + x,
				  a.Y + y
				  );

			return res ;
		}

		/// <summary>
		/// Generate point of ellipse.
		/// </summary>
		/// <param name="center">
		/// ellipse center
		/// </param>
		/// <param name="rotation">
		/// ellipse rotation
		/// </param>
		/// <param name="angle">
		/// angle
		/// </param>
		/// <param name="left">
		/// left distance
		/// </param>
		/// <param name="up">
		/// up distance
		/// </param>
		/// <returns>
		/// ellipse point
		/// </returns>
		public static DRAROVEL_Point EllipsePoint(  DRAROVEL_Point     center,
									   double         rotation,
									   double         angle,
									   double         left,
									   double         up
									)
		{
			// At angle 0 the point is center + left·(cos rotation, sin rotation); at π/2 it is
			// center + up·(sin rotation, -cos rotation). Because the up term is subtracted in Y, a
			// rising angle traces the same ellipse in the opposite sense to the usual formula.
			double                      px, py ;
			double                      sr, cr, sa, ca ;
			DRAROVEL_Point                  res    ;

			sr = 0 ;
			cr = 0 ;
			__Global.SinCos(rotation,
							ref sr,
							ref cr
						   );

			sa = 0;
			ca = 0;
			__Global.SinCos( angle,
							 ref sa,
							 ref ca
						   );

			py = -up * sa * cr + left * ca * sr + center.Y ;

			px = left * ca * cr + up * sa * sr + center.X ;


			res = LorlaRel.RENNORIX.__Global.GisPoint( px, py ) ;

			return res ;
		}
		#endregion // Angles ends

		#region Logic

		public static bool IsSame ( double a,
								 double b
							   )
		{
			bool                        res  ;

			res = IsSameWithin ( a, b, 1e-7 ) ;

			return res ;
		}

		/// <summary>
		/// The test is inclusive, so a difference equal to extent still matches. A NaN fails both
		/// comparisons and gives false.
		/// </summary>
		public static bool IsSameWithin( double a,
								double b,
								double extent
							  )
		{
			bool                        res   ;

			if ( a > b )
				res = ( ( a - b ) <= ( extent ) ) ;
			else
				res = ( ( b - a ) <= ( extent ) ) ;

			return res ;
		}

		/// <summary>
		/// The centre is where the perpendicular bisectors of chords pt-b and b-c cross. The swaps
		/// only reorder local copies to avoid vertical chords; they do not reach the caller. The
		/// result is false, with res untouched, when a chord stays vertical, both slopes are zero
		/// or the slopes are equal. For example, (0,0), (1,1), (2,0) give m = 1, l = -1, retx =
		/// -4/-4 = 1 and rety = 0.
		/// </summary>
		public static bool CircleCenter( DRAROVEL_Point     a,
								DRAROVEL_Point     b,
								DRAROVEL_Point     c,
								ref DRAROVEL_Point res
							 )
		{
			bool                        noGeneration = true ;
			double                      m, l ;
			DRAROVEL_Point                  pt;
			double                      retx, rety ;

			m = 0;
			l = 0;
			pt = a;

			if ( ( pt.X == b.X ) || ( pt.Y == b.Y ) ) {
				Swap ( ref pt, ref c ) ;
				if ( ( pt.X == b.X ) || ( pt.Y == b.Y ) ) {
					Swap ( ref b, ref c ) ;
				}
			}

			if ( b.X == c.X ) {
				Swap ( ref pt, ref b ) ;
			}

			if( pt.X != b.X ) {
				m = ( b.Y - pt.Y ) / ( b.X - pt.X ) ;
			}
			else {
				noGeneration = false;
			}

			if( b.X != c.X ) {
				l = ( c.Y - b.Y ) / ( c.X - b.X ) ;
			}
			else
			{
				noGeneration = false;
			}

			if( ( m == 0 ) && ( l == 0 ) ) {
				noGeneration = false;
			}

			if( m == l ) {
				noGeneration = false;
			}

			if( noGeneration == true ) {
				retx = ( ( ( m * l * ( pt.Y - c.Y ) ) + l * ( pt.X + b.X ) ) - ( m * ( b.X + c.X ) ) ) / ( 2 * ( l - m ) ) ;

				// Y is read off the bisector of pt-b, whose slope is -1/m. When m is 0 the
				// bisector of b-c is used instead; l is nonzero there because two zero slopes were
				// already rejected.
				if( m != 0 ) {
					rety = -( retx - ( pt.X + b.X ) / 2 ) / m + ( pt.Y + b.Y ) / 2;
				}
				else {
					rety = -( retx - ( b.X + c.X ) / 2 ) / l + ( b.Y + c.Y ) / 2;
				}

				res.X = retx ;
				res.Y = rety ;
			}

			return noGeneration ;
		}

		/// <summary>
		/// Foot of the perpendicular
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		/// <param name="c"></param>
		/// <returns></returns>
		public static DRAROVEL_Point PerpendicularFoot(  DRAROVEL_Point     a,
									   DRAROVEL_Point     b,
									   DRAROVEL_Point     c
									 )
		{
			// Projects c onto the line through a and b. For a vertical or horizontal line, one
			// coordinate comes from each point. Otherwise the line is intersected with the
			// perpendicular through c: a=(0,0), b=(1,1), c=(2,0) give x = 2/2 = 1 and a foot at
			// (1,1).
			double                      post ;
			double                      pods ;
			double                      msr ;
			double                      x,y ;
			DRAROVEL_Point                  res ;

			pods = b.X - a.X;
			post = b.Y - a.Y;

			if( IsSame ( pods, 0.0 ) ) {
				res = LorlaRel.RENNORIX.__Global.GisPoint (
					  a.X, c.Y
					  ) ;
			}
			else if( IsSame ( post, 0.0 ) ) {
				res = LorlaRel.RENNORIX.__Global.GisPoint (
					  c.X, a.Y
					  ) ;
			}
			else {
				msr = post / pods;
				x = ( msr * a.X - a.Y + c.X / msr + c.Y ) / ( msr + 1 / msr ) ;
				y = msr * ( x - a.X ) + a.Y ;

				res = LorlaRel.RENNORIX.__Global.GisPoint (
					  x, y
					  ) ;
			}

			return res ;
		}

		public static DRAROVEL_Point PerpendicularPoint(  DRAROVEL_Point     a,
									   DRAROVEL_Point     b,
									   DRAROVEL_Point     c
									)
		{
			// The result lies |bc| from b on the perpendicular to a-b, on c's side as given by the
			// CrossProduct sign. For a=(0,0), b=(1,0), c=(1,-1) the cross product is 1, the angle
			// is -π/2 and the result is (1,-1). If b and c coincide, b is returned.
			double                      dlugosc ;
			double                      a1 ;
			DRAROVEL_Point                  res    ;

			dlugosc = Distance( b, c ) ;

			if( dlugosc == 0 ) {
				res = LorlaRel.RENNORIX.__Global.GisPoint(
					  b.X, b.Y
					  ) ;
			}
			else {
				if( CrossProduct( a, b, c ) > 0 ) {
					a1 = Angle( a, b ) - ( Math.PI / 2 ) ;
				}
				else {
					a1 = Angle( a, b ) + ( Math.PI / 2 ) ;
				}

				res = PointAtAngle( b, a1, dlugosc ) ;
			}

			return res ;
		}

		public static DRAROVEL_Point[] PerpendicularBisector(  DRAROVEL_Point     a,		// first arrow point
										 DRAROVEL_Point     b		// last arrow point
									  )
		{
			// Returns the midpoint and a point half the length away, turned π/2 from a→b: (0,0)
			// and (4,0) give (2,0) and (2,2). Coincident points give an empty array.
			DRAROVEL_Point                  c ;
			DRAROVEL_Point                  d ;
			double                      dlugosc = 0 ;
			double                      a1 ;
			DRAROVEL_Point[]                res ;

			c = MiddlePoint( a, b ) ;
			dlugosc = Distance( a, c );
			if ( dlugosc == 0 ) {
				res = new DRAROVEL_Point[0];
				return res ;
			}

			a1 = Angle( a, b ) + Math.PI / 2 ;

			d = PointAtAngle( c, a1, dlugosc ) ;

			res = new DRAROVEL_Point[2]
				  {
					  c,
					  d
				  } ;

			return res ;
		}

		public static DRAROVEL_Point MovePointBack(  DRAROVEL_Point     a,
									   double         left,
									   double         up
									)
		{
			DRAROVEL_Point                  res ;

			res = LorlaRel.RENNORIX.__Global.GisPoint (
					  a.X - left,
					  a.Y - up
					  ) ;

			return res ;
		}

		public static bool LineIntersection(  DRAROVEL_Point     a,
								 DRAROVEL_Point     b,
								 DRAROVEL_Point     c,
								 DRAROVEL_Point     d,
								 ref DRAROVEL_Point e
							  )
		{
			// po3 is the cross product of the two directions, and R = po1/po3 and r = po2/po3 are
			// the positions along a→b and c→d. For a=(0,0), b=(2,0), c=(1,-1), d=(1,1) this gives
			// po1 = 2, po3 = 4, R = 0.5 and e = (1,0).
			double                      dx1, dx2, dy1, dy2 ;
			double                      po1, po2, po3 ;
			double                      R, r ;

			bool                        result ;

			dx1 = d.X - c.X ;
			dx2 = d.Y - c.Y ;
			dy1 = a.Y - c.Y ;
			dy2 = a.X - c.X ;
			po1 = dx1 * dy1 - dx2 * dy2 ;

			dx1 = b.X - a.X ;
			dx2 = a.Y - c.Y ;
			dy1 = b.Y - a.Y ;
			dy2 = a.X - c.X ;
			po2 = dx1 * dx2 - dy1 * dy2 ;

			dx1 = d.Y - c.Y ;
			dx2 = b.X - a.X ;
			dy1 = d.X - c.X ;
			dy2 = b.Y - a.Y ;
			po3 = dx1 * dx2 - dy1 * dy2 ;

			if ( !LorlaRel.RENNORIX.__Global.GisIsSameValue( po3, 0 ) ) {
				R = po1 / po3 ;
				r = po2 / po3 ;
				// Both branches write the same point and return true, even when R or r falls
				// outside [0, 1]. Only a po3 near zero returns false, and e is then left as it
				// was.
				if ( ( R >= 0 ) && ( R <= 1 ) && ( r >= 0 ) && ( r <= 1 ) ) {
					e.X = a.X + R * ( b.X - a.X ) ;
					e.Y = a.Y + R * ( b.Y - a.Y ) ;
					result = true ;
				}
				else {
					e.X = a.X + R * ( b.X - a.X ) ;
					e.Y = a.Y + R * ( b.Y - a.Y ) ;
					result = true ;
				}
			}
			else {
				result = false ;
			}

			return result ;
		}

		public static DRAROVEL_Point AnglePoint(  DRAROVEL_Point     a,
									   DRAROVEL_Point     b,
									   DRAROVEL_Point     c,
									   double         angle
									)
		{
			// The two branches shift Angle(a,b) by π in opposite ways, so they differ by 2π and
			// share the b→a direction, which is then turned back by angle. For a=(0,0), b=(1,0),
			// c=(1,2) and angle π/2, fa = π/2 and the result is (1,2).
			double                      d        ;
			double                      fa       ;
			DRAROVEL_Point                  res      ;

			d = Distance( b, c ) ;

			if ( d == 0 ) {
				res = LorlaRel.RENNORIX.__Global.GisPoint(
					  b.X, b.Y
					  ) ;
			}
			else {

				if ( c.Y < b.Y ) {
					fa =  Angle ( a, b ) - ( Math.PI ) - ( angle ) ;
				}
				else {
					fa = Angle ( a, b ) + ( Math.PI ) - ( angle ) ;
				}

				res = PointAtAngle( b, fa, d ) ;
			}

			return res ;
		}

		public static void ArcAngles(  DRAROVEL_Point     a,
								 DRAROVEL_Point     b,
								 DRAROVEL_Point     c,
								 DRAROVEL_Point     o,
								 ref double     res0,
								 ref double     res1
						      )
		{
			// The ArcTan2 values are negated, then bt and ct are raised by whole turns so that at
			// ≤ bt ≤ ct. If that sweep exceeds a full turn, the arc runs the other way and both
			// values are lowered instead. For at = 0, bt = 3π/2, ct = π/2: ct rises to 5π/2, which
			// is too far, so bt becomes -π/2 and ct becomes -3π/2.
			double                      at, bt, ct ;

			at = -1.0 * __Global.ArcTan2 ( a.Y - o.Y, a.X - o.X ) ;
			bt = -1.0 * __Global.ArcTan2 ( b.Y - o.Y, b.X - o.X ) ;
			ct = -1.0 * __Global.ArcTan2 ( c.Y - o.Y, c.X - o.X ) ;

			while ( bt < at ) {
				bt += 2*Math.PI ;
			}

			while ( ct < bt ) {
				ct += 2*Math.PI ;
			}

			if ( ct - at > 2*Math.PI ) {
				while ( bt > at ) {
					bt -= 2*Math.PI ;
				}

				while ( ct > bt ) {
					ct -= 2*Math.PI ;
				}
			};
			res0 = at ;
			res1 = ct ;
		}

		public static double NormalizeAngle( double       y,
								  double       x = 6.283185307179586
								)
		{
			// Positive y wraps into [0, x) and negative y into (0, x]: 5π gives π, -π/2 gives
			// 3π/2, and -2π gives 2π.
			double                          v ;

			if ( y == 0 ) {
				v = 0 ;
			}
			else if ( y > 0 ) {
				v = FloatMod( y, x ) ;
			}
			else {
				v = x - FloatMod( -y, x ) ;
			}

			return v ;
		}

		public static bool IsAngleBetween( double         a,
								double         b,
								double         c
							  )
		{
			// When a < b the range is a plain interval. Otherwise it wraps through 0 and c matches
			// in [0, b] or [a, 2π], so a = 3π/2, b = π/2 and c = 0.1 give true. Both ends count
			// within 1e-7.
			double                          cc;
			bool                            res ;

			cc = FloatMod( c, 2 * Math.PI ) ;
			res = false ;

			if ( a < b ) {
				if ( ( ( cc > a ) || ( IsSame ( cc, a) ) ) &&
					 ( ( cc < b ) || ( IsSame ( cc, b) ) )
				   ) {
					res = true ;
				}
			}
			else {
				if ( ( ( cc > 0 ) || ( IsSame ( cc, 0 ) ) )      &&
					 ( ( cc < b ) || ( IsSame ( cc, b ) ) )
				   ) {
					res = true ;
				}

				if ( ( ( cc < 2 * Math.PI ) || ( IsSame ( cc, 2 * Math.PI) ) ) &&
					 ( ( cc > a ) || ( IsSame ( cc, a ) ) )
				   ) {
					res = true ;
				}
			}

			return res ;
		}

		/// <summary>
		/// Move a point.
		/// </summary>
		/// <param name="a"></param>
		/// <param name="up"></param>
		/// <param name="down"></param>
		/// <returns></returns>
		public static DRAROVEL_Point MovePoint(  DRAROVEL_Point     a,
									   double         up,
									   double         down
									)
		{
			DRAROVEL_Point                  res ;
			res = LorlaRel.RENNORIX.__Global.GisPoint (
				  a.X + up,
				  a.Y + down
				  ) ;

			return res ;
		}

		public static double CrossProduct(  DRAROVEL_Point     a,
								   DRAROVEL_Point     b,
								   DRAROVEL_Point     c
								)
		{
			double                      x1, x2, y1, y2 ;
			double                      wyn ;

			// This is the z part of (a - b) × (c - b). It is positive when c lies anticlockwise
			// from a around b with Y up: a=(0,0), b=(1,0), c=(1,-1) give 1.
			x1 = a.X - b.X ;
			y1 = c.Y - b.Y ;
			x2 = a.Y - b.Y ;
			y2 = c.X - b.X ;

			wyn = x1 * y1  - x2 * y2 ;

			return wyn ;
		}

		public static double FloatMod(  double        a,
								   double        c
								)
		{
			// Truncation makes the result keep the sign of a: FloatMod(7, 3) is 1 and FloatMod(-7,
			// 3) is -1.
			double                      m      ;
			double                      res    ;

			m = (Int32)__Global.TruncS( a / c ) ;
			res = a - c * m ;

			return res ;
		}
		#endregion // Logic ends

		internal static void Swap(  ref DRAROVEL_Point a,
						  ref DRAROVEL_Point b
					   )
		{
			DRAROVEL_Point c = a ;
			a = b ;
			b = c ;
		}
	}
}
//==================================== end of file =============================================
