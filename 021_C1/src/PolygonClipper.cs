/*
 * Clips a closed polygon to a rectangle with the Sutherland–Hodgman scheme. The points pass
 * through four one-edge clips (left, bottom, right, top), each reading _input and writing _output,
 * and SwapBuffers makes one stage's output the next stage's input. The static entry points build a
 * fresh instance because both buffers are per-call state. Any stage that leaves no points makes
 * the whole clip return null.
 */
using System;
using System.Drawing;

/// <summary>
/// <b>PolygonClipper</b> class clips a polygon to a rectangle, one edge at a time.
/// </summary>
internal class PolygonClipper
{
	private PointF[] _output;
	private PointF[] _input;
	/// <summary>
	/// Spare capacity added whenever a buffer is allocated or grown, because clipping adds
	/// intersection points.
	/// </summary>
	private int _growBy = 20;

	private PolygonClipper()
	{
	}

	public static Point[] ClipPoints(Point[] points, RectangleF rect)
	{
		if (points == null || points.Length == 0)
			return null;

		PolygonClipper clipper = new PolygonClipper();
		return clipper.ClipToIntegerPoints(points, rect);
	}

	public static PointF[] ClipPointsF(PointF[] points, RectangleF rect)
	{
		if (points == null || points.Length == 0)
			return null;

		PolygonClipper clipper = new PolygonClipper();
		return clipper.ClipFloatPoints(points, rect);
	}

	// the last point closes the polygon and is not used
	public Point[] ClipToIntegerPoints(Point[] points, RectangleF rect)
	{
		// The last point repeats the first, so it is dropped; a one-point input leaves nothing to
		// clip and yields null.
		PointF[] pts = new PointF[points.Length - 1];
		for (int i = 0; i < points.Length - 1; i++)
			pts[i] = new PointF(points[i].X, points[i].Y);

		pts = ClipFloatPoints(pts, rect);
		if (pts == null)
			return null;

		Point[] result = new Point[pts.Length];
		for (int i = 0; i < pts.Length; i++)
			result[i] = Point.Round(pts[i]);
		return result;
	}

	public PointF[] ClipFloatPoints(PointF[] points, RectangleF rect)
	{
		PointF[] edge = new PointF[2];
		_output = new PointF[points.Length + _growBy];
		_input = new PointF[points.Length + _growBy];
		Array.Copy(points, _input, points.Length);

		// left edge
		edge[0] = new PointF(rect.Left, rect.Top);
		edge[1] = new PointF(rect.Left, rect.Bottom);
		int count = points.Length;
		if (count == 0)
			return null;
		int clipped = ClipEdge(count, edge);
		SwapBuffers(count, clipped);

		// bottom edge
		edge[0] = new PointF(rect.Left, rect.Bottom);
		edge[1] = new PointF(rect.Right, rect.Bottom);
		// A two-point segment clipped against an edge comes back as three points, one of them a
		// repeated crossing; SwapBuffers has already reduced it to two, so the count stays 2.
		count = (count == 2 && clipped == 3) ? 2 : clipped;
		if (count == 0)
			return null;
		clipped = ClipEdge(count, edge);
		SwapBuffers(count, clipped);

		// right edge
		edge[0] = new PointF(rect.Right, rect.Bottom);
		edge[1] = new PointF(rect.Right, rect.Top);
		count = (count == 2 && clipped == 3) ? 2 : clipped;
		if (count == 0)
			return null;
		clipped = ClipEdge(count, edge);
		SwapBuffers(count, clipped);

		// top edge
		edge[0] = new PointF(rect.Right, rect.Top);
		edge[1] = new PointF(rect.Left, rect.Top);
		count = (count == 2 && clipped == 3) ? 2 : clipped;
		if (count == 0)
			return null;
		clipped = ClipEdge(count, edge);
		if (clipped == 0)
			return null;

		PointF[] result = new PointF[clipped];
		for (int i = 0; i < clipped; i++)
			result[i] = _output[i];
		return result;
	}

	// clips the input points against one edge, the result goes to the output buffer
	private int ClipEdge(int count, PointF[] edge)
	{
		int outCount = 0;
		// Starting prev at the last point makes the first step handle the closing edge. Inside
		// after outside adds the crossing, then the point; inside after inside adds the point;
		// outside after inside adds only the crossing.
		PointF prev = _input[count - 1];
		for (int i = 0; i < count; i++)
		{
			PointF cur = _input[i];
			if (IsInside(cur, edge))
			{
				if (IsInside(prev, edge))
				{
					outCount = AddPoint(cur, outCount);
				}
				else
				{
					PointF ip = Intersect(prev, cur, edge);
					outCount = AddPoint(ip, outCount);
					outCount = AddPoint(cur, outCount);
				}
			}
			else if (IsInside(prev, edge))
			{
				PointF ip = Intersect(prev, cur, edge);
				outCount = AddPoint(ip, outCount);
			}
			prev = cur;
		}
		return outCount;
	}

	// makes the output of the last clip the input of the next one
	private void SwapBuffers(int count, int clipped)
	{
		// Example: segment A-B with A inside and B outside gives I, A, I, and the input becomes I,
		// A. With A outside and B inside it gives I, I, B, and the input becomes I, B.
		if (count == 2 && clipped == 3)
		{
			_input[0] = _output[0];
			if (_output[0] == _output[1])
			{
				_input[1] = _output[2];
				return;
			}
			_input[1] = _output[1];
			return;
		}

		// The old input becomes the next output, so its contents need not be kept.
		if (clipped > _input.Length)
			_input = new PointF[count + _growBy];

		PointF[] temp = _input;
		_input = _output;
		_output = temp;
	}

	private bool IsInside(PointF p, PointF[] edge)
	{
		// The edge's direction tells which side it is, and boundary points count as inside.
		// Left-to-right is the bottom (Y <= Bottom), right-to-left is the top (Y >= Top), falling
		// Y is the right (X <= Right), and rising Y is the left (X >= Left).
		if (edge[1].X > edge[0].X && p.Y <= edge[0].Y)
			return true;
		if (edge[1].X < edge[0].X && p.Y >= edge[0].Y)
			return true;
		if (edge[1].Y < edge[0].Y && p.X <= edge[1].X)
			return true;
		if (edge[1].Y > edge[0].Y && p.X >= edge[1].X)
			return true;
		return false;
	}

	private PointF Intersect(PointF a, PointF b, PointF[] edge)
	{
		PointF ip = PointF.Empty;
		if (edge[0].Y == edge[1].Y)
		{
			ip.Y = edge[0].Y;
			// ClipEdge calls this only for points on opposite sides of the edge, so b.Y differs
			// from a.Y here.
			ip.X = a.X + (edge[0].Y - a.Y) * (b.X - a.X) / (b.Y - a.Y);
		}
		else
		{
			ip.X = edge[0].X;
			ip.Y = a.Y + (edge[0].X - a.X) * (b.Y - a.Y) / (b.X - a.X);
		}
		return ip;
	}

	private int AddPoint(PointF p, int count)
	{
		count++;
		if (count >= _output.Length)
		{
			PointF[] grown = new PointF[count + _growBy];
			Array.Copy(_output, grown, count - 1);
			_output = grown;
		}
		_output[count - 1] = p;
		return count;
	}
}
