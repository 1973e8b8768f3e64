/*
 * Builds and evaluates a piecewise cubic path through the base class's points, treating X, Y and Z
 * separately. Close calls doPrepare when there are three or more points. doPrepare sets up one
 * tridiagonal matrix from the interval lengths, passes it to Solve with a right-hand side for each
 * axis, and derives the linear and constant terms for each segment. Calculate later hands
 * doCalculate a scaled parameter, and doCalculate finds the segment with findSegment.
 */
using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   Class defining cubic spline path.
	/// </summary>
	public class DRAROVEL_CubicSplines : DRAROVEL_InterpolatedPath
	{
		/// <summary>
		/// moments* hold one value per point, while linear* and const* hold segment i (from point
		/// i-1 to point i) at index i, so index 0 of those arrays is unused.
		/// </summary>
		internal double[] momentsX;
		internal double[] linearX;
		internal double[] constX;
		internal double[] momentsY;
		internal double[] linearY;
		internal double[] constY;
		internal double[] momentsZ;
		internal double[] linearZ;
		internal double[] constZ;

		internal override void   doPrepare(
			)  {
			DRAROVEL_CubicSplines self = this;
			DRAROVEL_SquareMatrix a ;
			double[] b = null;
			int i ;
			int n ;
			double t1 ;
			double t2 ;
			
			System.Array.Resize(ref  linearX, points.Count) ;
			System.Array.Resize(ref  constX, points.Count) ;
			
			System.Array.Resize(ref  linearY, points.Count) ;
			System.Array.Resize(ref  constY, points.Count) ;

			System.Array.Resize(ref  linearZ, points.Count) ;
			System.Array.Resize(ref  constZ, points.Count) ;
			
			System.Array.Resize(ref  b, points.Count) ;
			
			
			// The matrix depends only on the intervals, so it is built once and reused for all
			// three axes, and the finally block frees it even if a step throws.
			a = new DRAROVEL_SquareMatrix( points.Count );
			try {
				a.MakeIdentity() ;
				
				
				n = a.Dimension - 1;
				
				a[0, 0]    =  2 ;
				a[0, 1]    =  1 ;
				
				
				for ( i = 1; i <= n - 1; i++ )
				{
					// Row i reads (1-t1)*M[i-1] + 2*M[i] + t1*M[i+1] = b[i], where t1 =
					// h[i+1]/(h[i]+h[i+1]); for h[i]=1 and h[i+1]=3 the weights are 0.25, 2 and
					// 0.75.
					t1 = intervals[i+1] / (intervals[i] + intervals[i+1]);
					a[i, i - 1] =  1 - t1 ;
					a[i, i]    =  2 ;
					a[i, i + 1] =  t1 ;
				}
				
				a[n, n - 1] =  1 ;
				a[n, n]    =  2 ;
				
				// t1 is the first segment's slope, so b[0] always comes out 0, and the first row
				// reads 2*M[0] + M[1] = 0.
				t1 = (points[1].X - points[0].X) / intervals[1];
				
				b[0] = 6 / intervals[1] * ((points[1].X - points[0].X) / intervals[1] - (t1));
				
				for ( i = 1; i <= n - 1; i++ )
					b[i] = 6 / (intervals[i] + intervals[i+1]) * ((points[i+1].X - points[i].X) / intervals[i+1] - (points[i].X - points[i-1].X) / intervals[i]);
				
				// When looped, the last row uses the first segment's slope; otherwise t2 is the
				// last segment's own slope and b[n] is 0.
				if ( self.Looped )
					t2 = t1;
				else
					t2 = (points[n].X - points[n-1].X) / intervals[n];
				b[n] = 6 / intervals[n] * (t2 - (points[n].X - points[n - 1].X) / intervals[n]);
				
				momentsX = a.Solve( b ) ;
				
				// These values make doCalculate hit both segment ends: at the start it gives
				// M[i-1]*h*h/6 + constX[i] = points[i-1].X, and at the end it gives M[i]*h*h/6 +
				// linearX[i]*h + constX[i] = points[i].X.
				for ( i = 1; i <= n; i++ )
				{
					linearX[i] = (points[i].X - points[i-1].X) / intervals[i] - (intervals[i] / 6 * (momentsX[i] - momentsX[i-1]));
					constX[i] = points[i-1].X - (momentsX[i-1] * LorlaRel.RTL.__Global.Sqr(intervals[i]) / 6);
				}
				
				// b is reused, and each entry 0..n is overwritten for Y and then for Z.
				t1 = (points[1].Y - points[0].Y) / intervals[1];	
				b[0] = 6 / intervals[1] * ((points[1].Y - points[0].Y) / intervals[1] - (t1));
				for ( i = 1; i <= n - 1; i++ )
					b[i] = 6 / (intervals[i] + intervals[i+1]) * ((points[i+1].Y - points[i].Y) / intervals[i+1] - (points[i].Y - points[i-1].Y) / intervals[i]);
				if ( self.Looped )
					t2 = t1;
				else
					t2 = (points[n].Y - points[n-1].Y) / intervals[n];
				b[n] = 6 / intervals[n] * (t2 - (points[n].Y - points[n-1].Y) / intervals[n]);
				momentsY = a.Solve( b ) ;
				for ( i = 1; i <= n; i++ )
				{
					linearY[i] = (points[i].Y - points[i-1].Y) / intervals[i] - (intervals[i] / 6 * (momentsY[i] - momentsY[i-1]));
					constY[i] = points[i-1].Y - (momentsY[i-1] * LorlaRel.RTL.__Global.Sqr(intervals[i]) / 6);
				}
				
				t1 = (points[1].Z - points[0].Z) / intervals[1];
				b[0] = 6 / intervals[1] * ((points[1].Z - points[0].Z) / intervals[1] - (t1));
				for ( i = 1; i <= n - 1; i++ )
					b[i] = 6 / (intervals[i] + intervals[i+1]) * ((points[i+1].Z - points[i].Z) / intervals[i+1] - (points[i].Z - points[i-1].Z) / intervals[i]);
				
				if ( self.Looped )
					t2 = t1;
				else
					t2 = (points[n].Z - points[n-1].Z) / intervals[n];
				b[n] = 6 / intervals[n] * (t2 - (points[n].Z - points[n-1].Z) / intervals[n]);
				momentsZ = a.Solve( b ) ;
				for ( i = 1; i <= n; i++ )
				{
					linearZ[i] = (points[i].Z - points[i-1].Z) / intervals[i] - (intervals[i] / 6 * (momentsZ[i] - momentsZ[i-1]));
					constZ[i] = points[i-1].Z - (momentsZ[i-1] * LorlaRel.RTL.__Global.Sqr(intervals[i]) / 6);
				}
			}
			finally {
				object obj = a ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				a = (DRAROVEL_SquareMatrix)obj ;
			}
		}

		internal override DRAROVEL_Point3D doCalculate(
			double _t
		)  {
			int i ;
			double t1 ;
			double t2 ;
			DRAROVEL_Point3D result = new DRAROVEL_Point3D();
			
			findSegment( _t, out i, out t1, out t2 );
			
			// _t is already scaled to interval units, and Calculate handles values at or beyond
			// either end before calling this.
			result.X = momentsX[i - 1] * LorlaRel.RTL.__Global.Power(t2 - _t,3) / (6 * intervals[i]) + momentsX[i] * LorlaRel.RTL.__Global.Power(_t - t1,3) / (6 * intervals[i]) 
				+ linearX[i] * (_t - t1) + constX[i];
			
			result.Y = momentsY[i - 1] * LorlaRel.RTL.__Global.Power(t2 - _t,3) / (6 * intervals[i]) + momentsY[i] * LorlaRel.RTL.__Global.Power(_t - t1,3) / (6 * intervals[i]) 
				+ linearY[i] * (_t - t1) + constY[i];
			
			result.Z = momentsZ[i - 1] * LorlaRel.RTL.__Global.Power(t2 - _t,3) / (6 * intervals[i]) + momentsZ[i] * LorlaRel.RTL.__Global.Power(_t - t1,3) / (6 * intervals[i]) 
				+ linearZ[i] * (_t - t1) + constZ[i];
			return result ;
		}

		public DRAROVEL_CubicSplines(
		)  {
		}
	}
}
