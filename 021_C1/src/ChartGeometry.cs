using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;

#region ChartGeometry

/// <summary>
/// Contains various functions. 
/// </summary>
internal class ChartGeometry
{
	/// <summary>
	/// Determines whether a double is finite (neither infinity nor NaN).
	/// </summary>
	/// <param name="value">Value.</param>
	public static bool IsFinite(double value)
	{
		return !double.IsNaN(value) &&
			!double.IsNegativeInfinity(value) &&
			!double.IsPositiveInfinity(value);
	}

	/// <summary>
	/// Determines whether both coordinates of a point are finite.
	/// </summary>
	/// <param name="e">Point.</param>
	private static bool IsValidPointF(PointF e)
	{
		return !float.IsNaN(e.X) &&
			!float.IsNaN(e.Y) &&
			!float.IsNegativeInfinity(e.X) &&
			!float.IsNegativeInfinity(e.Y) &&
			!float.IsPositiveInfinity(e.X) &&
			!float.IsPositiveInfinity(e.Y);
	}

	/// <summary>
	/// Clips a polyline to the rectangle.
	/// </summary>
	/// <param name="clipRect">Rectangle to clip to.</param>
	/// <param name="points">Polyline.</param>
	/// <returns>An array of arrays.</returns>
	public static Array ClipPolyline(RectangleF clipRect, PointF[] points)
	{
		// Fewer than two points form no segment, so empty or single-point input yields null, not
		// an empty array.
		if(points.Length <= 1)
			return null;

		ArrayList list = new ArrayList();
	
		for(int i = 0; i < points.Length-1; i ++){
			PointF p1 = points[i];
			// A segment is dropped when its first point is NaN or infinite. Only the first
			// endpoint is checked here.
			if(IsValidPointF(p1)){
				PointF p2 = points[i + 1];
				PointF[] p = ChartMath.ClipSegment(clipRect, new PointF[]{p1, p2});
				// A null result means the segment lies wholly outside clipRect and adds nothing.
				if(p != null)
					list.AddRange(p);
			}
		}
		// pts holds the clipped segments as consecutive pairs, so its length is always even and
		// pts[i+1] stays in range.
		PointF[] pts = (PointF[])list.ToArray(typeof(PointF));
		list.Clear();
		ArrayList plines = new ArrayList();
		for(int i = 0; i < pts.Length; i += 2){
			if(list.Count > 0){
				// If a segment starts where the previous one ended, the polyline is unbroken. When
				// it does not, the current run is closed and a new one begins. For example, the
				// pairs (a,b),(b,c),(d,e) give the runs [a,b,b,c] and [d,e].
				if(!pts[i-1].Equals(pts[i])){	//subsequent points should be the same as its previous, avoid problems during moving
					PointF[] array = (PointF[])list.ToArray(typeof(PointF));
					plines.Add(array);
					list.Clear();
				}
			}
			// The run keeps the repeated shared point, so a joined run has duplicate vertices at
			// each join.
			list.Add(pts[i]);
			list.Add(pts[i+1]);
		}
		if(list.Count > 0){
			PointF[] array = (PointF[])list.ToArray(typeof(PointF));
			plines.Add(array);
		}
		// Returns a PointF[][] of separate runs, or null when every segment was clipped away.
		if(plines.Count > 0)
			return plines.ToArray(typeof(PointF[]));
		else
			return null;
	}

	/// <summary>
	/// Determines whether a range is too large compared to the axis ranges.
	/// </summary>
	/// <param name="minX">Minimum X coordinate.</param>
	/// <param name="minY">Minimum Y coordinate.</param>
	/// <param name="maxX">Maximum X coordinate.</param>
	/// <param name="maxY">Maximum Y coordinate.</param>
	/// <param name="xa">X axis.</param>
	/// <param name="ya">Y axis.</param>
	/// <returns>true if the range is too large; otherwise, false.</returns>
	public static bool IsSpanTooLarge(double minX, double minY, double maxX, double maxY, ChartAxis xa, ChartAxis ya)
	{
		// True when either span is more than 10000 times its axis range. For example, an axis of
		// 0..10 with a span of 0..200000 gives 20000. An axis with equal Maximum and Minimum
		// divides by zero; a non-zero span then gives infinity, which counts as too large.
		return (maxX - minX) / (xa.Maximum - xa.Minimum) > 10000 ||
			   (maxY - minY) / (ya.Maximum - ya.Minimum) > 10000;
	}
}

#endregion ChartGeometry
