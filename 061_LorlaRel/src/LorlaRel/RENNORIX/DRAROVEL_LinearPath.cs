/*
 * Evaluates a path made of straight lines between consecutive points. Close calls doPrepare for
 * three or more points, and doPrepare stores a slope and an offset for each segment and axis.
 * doCalculate picks the segment with findSegment and applies them.
 */
using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   Class defining interpolated path in linear space.
	/// </summary>
	public class DRAROVEL_LinearPath : DRAROVEL_InterpolatedPath
	{
		internal double[] slopesX;
		internal double[] offsetsX;
		internal double[] slopesY;
		internal double[] offsetsY;
		internal double[] slopesZ;
		internal double[] offsetsZ;

		internal override void   doPrepare(
			)  {
			int i ;
			
			System.Array.Resize(ref  slopesX, points.Count) ;
			System.Array.Resize(ref  offsetsX, points.Count) ;
			System.Array.Resize(ref  slopesY, points.Count) ;
			System.Array.Resize(ref  offsetsY, points.Count) ;
			System.Array.Resize(ref  slopesZ, points.Count) ;
			System.Array.Resize(ref  offsetsZ, points.Count) ;
			
			for ( i = 1 ; i <= points.Count - 1 ; i++ ) {
				slopesX[i] = (points[i].X - points[i - 1].X) / intervals[i];
				// The offset works out to points[i-1], because slope times interval is the
				// coordinate change; for X going from 2 to 8 over interval 3, the slope is 2 and
				// the offset is 2.
				offsetsX[i] = points[i].X - (slopesX[i] * intervals[i]);
				slopesY[i] = (points[i].Y - points[i - 1].Y) / intervals[i];
				offsetsY[i] = points[i].Y - (slopesY[i] * intervals[i]);
				slopesZ[i] = (points[i].Z - points[i - 1].Z) / intervals[i];
				offsetsZ[i] = points[i].Z - (slopesZ[i] * intervals[i]);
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
			// In that example, _t - t1 = 1.5 gives X = 2*1.5 + 2 = 5, which is halfway along the
			// segment.
			result.X = slopesX[i] * (_t - t1) + offsetsX[i];
			result.Y = slopesY[i] * (_t - t1) + offsetsY[i];
			result.Z = slopesZ[i] * (_t - t1) + offsetsZ[i];
			
			return result ;
		}

		public DRAROVEL_LinearPath(
		)  {
		}
	}
}
