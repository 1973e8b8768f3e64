/*
 * Fits a Catmull-Rom curve through a sequence of points and turns it into polylines for drawing.
 * The constructor builds one cubic per pair of neighbouring points and records whether x and y
 * each move strictly in one direction. PointAt evaluates the curve at a parameter whose integer
 * part picks the segment. SampleCurve walks the whole parameter range, while ClipCurve first
 * narrows the range to a rectangle by bisection on a monotonic coordinate and then samples only
 * that part through SampleRange. A sample is kept only after it moves at least one unit from the
 * last kept one.
 */
using System;
using System.Collections.Generic;
using C1.Chart;

internal class CubicSpline
{
	/// <summary>
	/// Holds a sampled polyline as parallel X and Y arrays of equal length.
	/// </summary>
	public class SplineResult
	{
		private double[] xCoords;

		private double[] yCoords;

		public double[] XCoords
		{
			get
			{
				return xCoords;
			}
			set
			{
				xCoords = value;
			}
		}

		public double[] YCoords
		{
			get
			{
				return yCoords;
			}
			set
			{
				yCoords = value;
			}
		}
	}

	/// <summary>
	/// Fraction of the parameter range advanced per sample, so each sampling walk takes about 500
	/// steps whatever the point count.
	/// </summary>
	private const double SampleStep = 0.002;

	/// <summary>
	/// Per-segment cubic coefficients for u cubed, u squared, u and the constant term, kept for X
	/// and Y separately; segment i runs from point i to point i + 1.
	/// </summary>
	private C1.Chart._Point[] coefA;

	private C1.Chart._Point[] coefB;

	private C1.Chart._Point[] coefC;

	private C1.Chart._Point[] coefD;

	private int count;

	/// <summary>
	/// Ends as 1 or -1 when every consecutive x difference has that nonzero sign, otherwise 0;
	/// yDirection does the same for y, and ClipCurve uses them to choose a clipping axis.
	/// </summary>
	private int? xDirection;

	private int? yDirection;

	/// <summary>
	/// Catmull-Rom basis: at u = 0 a segment yields p1 and at u = 1 it yields p2, so the curve
	/// passes through every input point.
	/// </summary>
	private static double[,] Basis = new double[,]
	{
		{ -0.5, 1.5, -1.5, 0.5 },
		{ 1.0, -2.5, 2.0, -0.5 },
		{ -0.5, 0.0, 0.5, 0.0 },
		{ 0.0, 1.0, 0.0, 0.0 }
	};

	/// <summary>
	/// Original inputs, kept so SampleCurve can insert exact data points and ClipCurve can find
	/// where the rectangle edges fall.
	/// </summary>
	private double[] xs;

	private double[] ys;

	private static int MaxIterations = 100;

	/// <summary>
	/// Needs at least two points and y at least as long as x; with fewer points there is no segment
	/// to evaluate.
	/// </summary>
	public CubicSpline(double[] x, double[] y)
	{
		xs = x;
		ys = y;
		count = x.Length;
		coefA = new _Point[count - 1];
		coefB = new _Point[count - 1];
		coefC = new _Point[count - 1];
		coefD = new _Point[count - 1];
		yDirection = (xDirection = null);
		for (int i = 0; i < count - 1; i++)
		{
			// At the first and last segment the missing neighbour is replaced by the end point
			// itself.
			var p0 = ((i == 0) ? new _Point(x[i], y[i]) : new _Point(x[i - 1], y[i - 1]));
			var p1 = new _Point(x[i], y[i]);
			var p2 = new _Point(x[i + 1], y[i + 1]);
			var p3 = ((i != count - 2) ? new _Point(x[i + 2], y[i + 2]) : new _Point(x[i + 1], y[i + 1]));
			coefA[i].X = p0.X * Basis[0, 0] + p1.X * Basis[0, 1] + p2.X * Basis[0, 2] + p3.X * Basis[0, 3];
			coefB[i].X = p0.X * Basis[1, 0] + p1.X * Basis[1, 1] + p2.X * Basis[1, 2] + p3.X * Basis[1, 3];
			coefC[i].X = p0.X * Basis[2, 0] + p1.X * Basis[2, 1] + p2.X * Basis[2, 2] + p3.X * Basis[2, 3];
			coefD[i].X = p0.X * Basis[3, 0] + p1.X * Basis[3, 1] + p2.X * Basis[3, 2] + p3.X * Basis[3, 3];
			coefA[i].Y = p0.Y * Basis[0, 0] + p1.Y * Basis[0, 1] + p2.Y * Basis[0, 2] + p3.Y * Basis[0, 3];
			coefB[i].Y = p0.Y * Basis[1, 0] + p1.Y * Basis[1, 1] + p2.Y * Basis[1, 2] + p3.Y * Basis[1, 3];
			coefC[i].Y = p0.Y * Basis[2, 0] + p1.Y * Basis[2, 1] + p2.Y * Basis[2, 2] + p3.Y * Basis[2, 3];
			coefD[i].Y = p0.Y * Basis[3, 0] + p1.Y * Basis[3, 1] + p2.Y * Basis[3, 2] + p3.Y * Basis[3, 3];
			// Once 0 the direction stays 0. A zero step, even the first, also gives 0, because
			// null compared with 0 counts as unequal.
			if (xDirection != 0)
			{
				int signX = Math.Sign(x[i + 1] - x[i]);
				if (!xDirection.HasValue && signX != 0)
				{
					xDirection = signX;
				}
				else if (xDirection != signX)
				{
					xDirection = 0;
				}
			}
			if (yDirection != 0)
			{
				int signY = Math.Sign(y[i + 1] - y[i]);
				if (!yDirection.HasValue && signY != 0)
				{
					yDirection = signY;
				}
				else if (yDirection != signY)
				{
					yDirection = 0;
				}
			}
		}
	}

	/// <summary>
	/// t from 0 to count - 1 covers the curve; t = 2.5 evaluates segment 2 at u = 0.5. Other values
	/// are clamped to the first or last segment with u outside 0..1, which extrapolates.
	/// </summary>
	public C1.Chart._Point PointAt(double t)
	{
		int index = (int)t;
		if (index < 0)
		{
			index = 0;
		}
		if (index > count - 2)
		{
			index = count - 2;
		}
		C1.Chart._Point result;
		result = default(C1.Chart._Point);
		double u = t - index;
		result.X = ((coefA[index].X * u + coefB[index].X) * u + coefC[index].X) * u + coefD[index].X;
		result.Y = ((coefA[index].Y * u + coefB[index].Y) * u + coefC[index].Y) * u + coefD[index].Y;
		return result;
	}

	public SplineResult SampleCurve()
	{
		List<double> xList = new List<double>();
		List<double> yList = new List<double>();
		C1.Chart._Point previous = PointAt(0.0);
		xList.Add(previous.X);
		yList.Add(previous.Y);
		// With count = 10 the step is 0.02, so the walk over 0..9 takes about 450 steps.
		double step = count * SampleStep;
		double t = step;
		while (true)
		{
			C1.Chart._Point current = PointAt(t);
			// A sample less than one unit from the last kept point on both axes is dropped.
			if (Math.Abs(previous.X - current.X) >= 1.0 || Math.Abs(previous.Y - current.Y) >= 1.0)
			{
				xList.Add(current.X);
				yList.Add(current.Y);
				previous = current;
			}
			// The check follows evaluation, so the first sample past count - 1 can still be kept.
			if (t > (double)(count - 1))
			{
				break;
			}
			// True when an integer lies between t and t + step, e.g. t = 0.98 with step 0.02 gives
			// 1 == 1, so data point 1 is added exactly; the break above keeps the index within
			// count - 1.
			if (Math.Ceiling(t) == Math.Floor(t + step))
			{
				int index = (int)Math.Ceiling(t);
				xList.Add(xs[index]);
				yList.Add(ys[index]);
			}
			t += step;
		}
		return new SplineResult
		{
			XCoords = xList.ToArray(),
			YCoords = yList.ToArray()
		};
	}

	/// <summary>
	/// start and end are curve parameters bounding the part inside the rectangle's horizontal span,
	/// or its vertical span when only y is monotonic.
	/// </summary>
	public SplineResult ClipCurve(C1.Chart._Rect rect)
	{
		if (xDirection != 0)
		{
			double start = 0.0;
			double end = count - 1;
			// For increasing x, end becomes the first point beyond the right edge and start the
			// last point left of the left edge before it.
			for (int i = 1; i < count; i++)
			{
				double x = xs[i];
				if (xDirection > 0)
				{
					if (x < rect.Left)
					{
						start = i;
					}
					if (x > rect.Right)
					{
						end = i;
						break;
					}
				}
				else
				{
					if (x > rect.Right)
					{
						start = i;
					}
					if (x < rect.Left)
					{
						end = i;
						break;
					}
				}
			}
			if (start > end)
			{
				start = 0.0;
				end = count - 1;
			}
			else if (xDirection > 0)
			{
				if (xs[(int)start] < rect.Left)
				{
					// The bounds go in with the below-target side first, since the bisection moves
					// to when the value is above target and from when below.
					start = FindParamForX(start, start + 1.0, rect.Left);
				}
				if (xs[(int)end] > rect.Right)
				{
					end = FindParamForX(end - 1.0, end, rect.Right);
				}
			}
			else
			{
				if (xs[(int)start] > rect.Right)
				{
					// For decreasing x the later parameter has the smaller x, so the bounds are
					// passed reversed to keep that order.
					start = FindParamForX(start + 1.0, start, rect.Right);
				}
				if (xs[(int)end] < rect.Left)
				{
					end = FindParamForX(end, end - 1.0, rect.Left);
				}
			}
			return SampleRange(start, end);
		}
		if (yDirection != 0)
		{
			double start = 0.0;
			double end = count - 1;
			for (int i = 1; i < count; i++)
			{
				double y = ys[i];
				if (yDirection > 0)
				{
					if (y < rect.Top)
					{
						start = i;
					}
					if (y > rect.Bottom)
					{
						end = i;
						break;
					}
				}
				else
				{
					if (y > rect.Bottom)
					{
						start = i;
					}
					if (y < rect.Top)
					{
						end = i;
						break;
					}
				}
			}
			if (start > end)
			{
				start = 0.0;
				end = count - 1;
			}
			else if (yDirection > 0)
			{
				if (ys[(int)start] < rect.Top)
				{
					start = FindParamForY(start, start + 1.0, rect.Top);
				}
				if (ys[(int)end] > rect.Bottom)
				{
					end = FindParamForY(end - 1.0, end, rect.Bottom);
				}
			}
			else
			{
				if (ys[(int)start] > rect.Bottom)
				{
					start = FindParamForY(start + 1.0, start, rect.Bottom);
				}
				if (ys[(int)end] < rect.Top)
				{
					end = FindParamForY(end, end - 1.0, rect.Top);
				}
			}
			return SampleRange(start, end);
		}
		// Neither coordinate is monotonic, so no range can be derived and the whole curve is
		// sampled.
		return SampleCurve();
	}

	/// <summary>
	/// Bisects between from (x below target) and to (x above); stops within one unit or after
	/// MaxIterations, returning the last midpoint either way.
	/// </summary>
	private double FindParamForX(double from, double to, double target)
	{
		double result = 0.0;
		for (int i = 0; i < MaxIterations; i++)
		{
			result = 0.5 * (from + to);
			double x = PointAt(result).X;
			if (Math.Abs(x - target) < 1.0)
			{
				break;
			}
			if (x > target)
			{
				to = result;
			}
			else if (x < target)
			{
				from = result;
			}
		}
		return result;
	}

	/// <summary>
	/// Same bisection as FindParamForX, applied to Y.
	/// </summary>
	private double FindParamForY(double from, double to, double target)
	{
		double result = 0.0;
		for (int i = 0; i < MaxIterations; i++)
		{
			result = 0.5 * (from + to);
			double y = PointAt(result).Y;
			if (Math.Abs(y - target) < 1.0)
			{
				break;
			}
			if (y > target)
			{
				to = result;
			}
			else if (y < target)
			{
				from = result;
			}
		}
		return result;
	}

	private SplineResult SampleRange(double from, double to)
	{
		List<double> xList = new List<double>();
		List<double> yList = new List<double>();
		C1.Chart._Point previous = PointAt(from);
		xList.Add(previous.X);
		yList.Add(previous.Y);
		// Splits from..to into about 500 steps; unlike SampleCurve, no exact data points are
		// inserted.
		double step = (to - from) * SampleStep;
		double t = step + from;
		while (true)
		{
			C1.Chart._Point current = PointAt(t);
			if (Math.Abs(previous.X - current.X) >= 1.0 || Math.Abs(previous.Y - current.Y) >= 1.0)
			{
				xList.Add(current.X);
				yList.Add(current.Y);
				previous = current;
			}
			if (t > to)
			{
				break;
			}
			t += step;
		}
		return new SplineResult
		{
			XCoords = xList.ToArray(),
			YCoords = yList.ToArray()
		};
	}

	/// <summary>
	/// Builds a spline through all given points and samples the full curve.
	/// </summary>
	public static SplineResult CreateCurve(List<double> x, List<double> y)
	{
		var spline = new CubicSpline(x.ToArray(), y.ToArray());
		return spline.SampleCurve();
	}
}
