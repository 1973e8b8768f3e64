/*
 * Clips line segments and polylines to a rectangle using Cohen–Sutherland outcodes. Outcode gives
 * each point a bit code for the sides of the rectangle it lies beyond. ClipSegment and
 * TryClipSegment use these codes to reject segments that lie wholly beyond one side and to move
 * outside endpoints onto the rectangle's edges. ClipPolyline clips each segment of a polyline in
 * turn and joins pieces that meet into runs, starting a new run where visible parts are separated.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using C1.Chart;

internal class LineClipper
{
	/// <summary>
	/// Returns an empty list for fewer than two points. Example with a clip of 0..10 on both axes
	/// and points (0,0), (5,5), (15,5): the first segment is kept whole and the second becomes
	/// (5,5)-(10,5). It starts where the run ended, so the result is one run: (0,0), (5,5), (10,5).
	/// </summary>
	public static List<PointF[]> ClipPolyline(double[] xs, double[] ys, _Rect clipRect)
	{
		var pointsSeg = new List<PointF[]>();
		List<PointF> ps = null;

		int len = xs.Length;
		for (int i = 1; i < len; i++)
		{
			// ClipSegment can exchange the ends, so clipPoints is put back in segment order here.
			_Point[] clipPoints = ClipSegment(clipRect, new _Point[] { new _Point(xs[i - 1], ys[i - 1]), new _Point(xs[i], ys[i]) });
			if (clipPoints != null)
			{
				// A negative dot product with the original direction means the ends came back
				// reversed. For a segment going +10 in X, clipped ends (8,0) then (2,0) give -6 ×
				// 10 = -60, so they are swapped.
				if ((clipPoints[1].X - clipPoints[0].X) * (xs[i] - xs[i - 1]) + (clipPoints[1].Y - clipPoints[0].Y) * (ys[i] - ys[i - 1]) < 0)
				{
					clipPoints = new _Point[] { clipPoints[1], clipPoints[0] };
				}
				if (ps == null)
				{
					ps = new List<PointF>();
					ps.Add(new PointF((float)(clipPoints[0].X), (float)(clipPoints[0].Y)));
					ps.Add(new PointF((float)(clipPoints[1].X), (float)(clipPoints[1].Y)));
				}
				else
				{
					var p2 = ps.Last();
					// Points are compared after conversion to float. A gap left by a rejected
					// segment, or a segment re-entering elsewhere, makes the start differ and
					// closes the current run.
					if (p2.X != (float)clipPoints[0].X || p2.Y != (float)clipPoints[0].Y)
					{
						pointsSeg.Add(ps.ToArray());
						ps = new List<PointF>();
						ps.Add(new PointF((float)(clipPoints[0].X), (float)(clipPoints[0].Y)));
						ps.Add(new PointF((float)(clipPoints[1].X), (float)(clipPoints[1].Y)));
					}
					else
					{
						ps.Add(new PointF((float)clipPoints[1].X, (float)clipPoints[1].Y));
					}
				}
			}
		}
		if (ps != null && ps.Count > 0)
		{
			pointsSeg.Add(ps.ToArray());
		}
		return pointsSeg;
	}

	/// <summary>
	/// Returns the clipped ends, possibly in reverse order, or null when no part is inside. The
	/// input array is copied, not changed.
	/// </summary>
	public static _Point[] ClipSegment(_Rect rect, _Point[] points)
	{
		int p1code, p2code;
        double m, m2;
        bool found = false;
		double dxr, dyr;

		_Point p1 = new _Point(points[0].X, points[0].Y);
		_Point p2 = new _Point(points[1].X, points[1].Y);

		p1code = Outcode(rect, p1.X, p1.Y);
		p2code = Outcode(rect, p2.X, p2.Y);
		dxr = p2.X - p1.X;
		dyr = p2.Y - p1.Y;
		if (dxr != 0)
		{
			m = dyr / dxr;
		}
		else
		{
			// A zero-length segment is kept only when its point is inside.
			if (dyr == 0)
			{
				if (p1code == 0 && p2code == 0)
				{
					return new _Point[] { new _Point(p1.X, p1.Y), new _Point(p2.X, p2.Y) }; // both points are inside
				}
				else
				{
					return null;
				}
			}
			// m stays 0 for vertical segments because it is only used to move a point onto the
			// left or right edge. A vertical segment beyond either of those edges has both ends on
			// that side and is rejected first.
			m = 0;
		}
		if (dyr != 0)
		{
			m2 = dxr / dyr;
		}
		else
		{
			m2 = 0;
		}
		// At most five passes are made. Each moves the outside endpoint onto one edge line and
		// recomputes its code; if the segment is neither accepted nor rejected by then, null is
		// returned.
		const int iterCount = 4;
		int loopCounter = iterCount;

		while (loopCounter >= 0)
		{
			if ((p1code & p2code) > 0)
			{
				break;
			}
			if (p1code == 0 && p2code == 0)
			{
				found = true;
				break;
			}

			// Swaps the ends so p1 is always the outside end being moved.
			if (p1code == 0)
			{
				int t4;
				t4 = p1code;
				p1code = p2code;
				p2code = t4;
				double t5;
				t5 = p1.X;
				p1.X = p2.X;
				p2.X = t5;
				t5 = p1.Y;
				p1.Y = p2.Y;
				p2.Y = t5;
			}
			// Example with a rect of 0..10: (-5,0) to (5,10) has m = 1, so p1 moves to (0,5),
			// which is inside.
			if ((p1code & 0x01) > 0)
			{
				p1.Y += m * ((double)rect.Left - p1.X);
				p1.X = rect.Left;
			}
			else if ((p1code & 0x02) > 0)
			{
				p1.Y += m * (rect.Right - p1.X);
				p1.X = rect.Right;
			}
			else if ((p1code & 0x04) > 0)
			{
				p1.X += m2 * (rect.Bottom - p1.Y);
				p1.Y = rect.Bottom;
			}
			else if ((p1code & 0x08) > 0)
			{
				p1.X += m2 * (rect.Top - p1.Y);
				p1.Y = rect.Top;
			}
			p1code = Outcode(rect, p1.X, p1.Y);
			loopCounter--;
		}
		if (found)
		{
			return new _Point[] { new _Point(p1.X, p1.Y), new _Point(p2.X, p2.Y) };
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Bits: 0x01 left, 0x02 right, 0x04 Y greater than Bottom, 0x08 Y less than Top. Comparisons
    /// are strict, so points on an edge count as inside.
    /// </summary>
    static int Outcode(_Rect rect, double X, double Y)
    {
        int code = 0x00;                           //initialised as being inside of clip window
        if (X < rect.Left)           //to the left of clip window
            code += 0x01;
        else if (X > rect.Right)      //to the right of clip window
            code += 0x02;

        if (Y > rect.Bottom)        //below the clip window
            code += 0x04;
        else if (Y < rect.Top)        //above the clip window
            code += 0x08;

        return code;
    }

    /// <summary>
    /// Same clipping as ClipSegment, applied to four values. They are written back only when true
    /// is returned, and may come back with the ends exchanged.
    /// </summary>
    public static bool TryClipSegment(_Rect rect, ref double x1, ref double y1, ref double x2, ref double y2)
    {
        int p1code, p2code;
        double m, m2;
        bool found = false;
        double dxr, dyr;
        double _x1 = x1, _y1 = y1, _x2 = x2, _y2 = y2;
        p1code = Outcode(rect, _x1, _y1);
        p2code = Outcode(rect, _x2, _y2);
        dxr = _x2 - _x1;
        dyr = _y2 - _y1;
        if (dxr != 0)
        {
            m = dyr / dxr;
        }
        else
        {
            if (dyr == 0)
            {
                if (p1code == 0 && p2code == 0)
                {
                    x1 = _x1;
                    x2 = _x2;
                    y1 = _y1;
                    y2 = _y2;
                    return true; // both points are inside
                }
                else
                {
                    return false;
                }
            }
            m = 0;
        }
        if (dyr != 0)
        {
            m2 = dxr / dyr;
        }
        else
        {
            m2 = 0;
        }
        const int iterCount = 4;
        int loopCounter = iterCount;

        while (loopCounter >= 0)
        {
            if ((p1code & p2code) > 0)
            {
                break;
            }

            if (p1code == 0 && p2code == 0)
            {
                found = true;
                break;
            }

            if (p1code == 0)
            {
                int t4;
                t4 = p1code;
                p1code = p2code;
                p2code = t4;
                double t5;
                t5 = _x1;
                _x1 = _x2;
                _x2 = t5;
                t5 = _y1;
                _y1 = _y2;
                _y2 = t5;
            }
            if ((p1code & 0x01) > 0)
            {
                _y1 += m * (rect.Left - _x1);
                _x1 = rect.Left;
            }
            else if ((p1code & 0x02) > 0)
            {
                _y1 += m * (rect.Right - _x1);
                _x1 = rect.Right;
            }
            else if ((p1code & 0x04) > 0)
            {
                _x1 += m2 * (rect.Bottom - _y1);
                _y1 = rect.Bottom;
            }
            else if ((p1code & 0x08) > 0)
            {
                _x1 += m2 * (rect.Top - _y1);
                _y1 = rect.Top;
            }
            p1code = Outcode(rect, _x1, _y1);
            loopCounter--;
        }
        if (found)
        {
            x1 = _x1;
            x2 = _x2;
            y1 = _y1;
            y2 = _y2;
            return true;
        }
        else
        {
            return false;
        }
    }

}
