/*
 * Interpolates y for a given x through a set of data points, either piecewise linear or as a
 * natural cubic spline. Initialize copies the points into SplinePoint objects, checks whether the
 * x values are strictly monotonic, and sorts them by x. Smooth mode is kept only for strictly
 * monotonic input. Evaluate dispatches to EvaluateSpline or EvaluateLinear, which share the
 * forward-only cursor currentIndex. Calls should therefore come with non-decreasing x, and
 * ResetCache or ResetAll must be called before evaluating further left.
 */
using System;
using System.Drawing.Drawing2D;

internal class SplineCurve
{
	//////////////////////////////////////////////////
	internal SplinePoint[] Points = null;
	internal bool SmoothMode = false;
	internal bool UnorderedX = false;
	internal bool ExtendEnds = false;
	internal double[] SecondDerivatives;
	private int currentIndex = -1;

	internal void Initialize(DataPoint[] points)
	{
		int i;
		int j = points.Length;
		int k = 0;

		this.Points = new SplinePoint[ j];

		// Fewer than two points, or equal x for the first two points, counts as unordered.
		UnorderedX = ((j <= 1) || (points[0].X == points[1].X)) && true;

		if(!UnorderedX)
		{
			k = 2;

			if(points[0].X < points[1].X)
			{
				// k stops at the first point that breaks the direction set by the first two x
				// values; e.g. x = 1, 3, 2 stops at k = 2, so k != 3 marks the curve unordered.
				for(k = 2; k < j; k++)
				{
					if(points[k - 1].X >= points[k].X) break;
				}
			}
			else
			{
				for(k = 2; k < j; k++)
				{
					if(points[k - 1].X <= points[k].X) break;
				}
			}

			UnorderedX = (k != j);
		}

		if(SmoothMode && UnorderedX)
			SmoothMode = false;

		if(SmoothMode)
		{
			for(i = 0; i < j; i++)
			{
				this.Points[i] = new SplinePoint(points[i]);
			}
		}
		else
		{
			for(i = 0; i < j; i++)
			{
				// In linear mode each point keeps its input position, so after sorting, points
				// with equal x stay in input order.
				this.Points[i] = new SplinePoint(points[i], i);
			}
		}

		// Sorting makes x ascending in both modes, so a strictly decreasing input comes out
		// reversed.
		Array.Sort( this.Points);
	}

	internal SplineCurve(DataPoint[] points)
	{
		this.Initialize(points);
	}
	internal SplineCurve(DataPoint[] points, bool smooth)
	{
		this.SmoothMode = smooth;
		this.Initialize(points);
	}
	internal SplineCurve(DataPoint[] points, bool smooth, bool extendEnds)
	{
		this.SmoothMode = smooth;
		this.Initialize(points);
		this.ExtendEnds = extendEnds;
	}
	
	internal bool IsSmooth { get{ return SmoothMode;}}
	internal bool IsUnordered {get{ return UnorderedX;}}

	internal double[] GetYValues()
	{
		int count = this.Points.Length;
		double[] dbl = new double[count];
	
		for( int i = 0; i < count; i++)
		{
			dbl[i]  = this.Points[i].X;
		}
		return dbl;
	}

	internal DataPoint[] GetPoints()
	{
		int count = this.Points.Length;
		DataPoint[] ret = new DataPoint[count];

		for( int i = 0; i < count; i++)
		{
			ret[i] = this.Points[i].ToDataPoint();
		}
		return ret;
	}

	internal void ResetCache()
	{
		this.currentIndex = -1;
	}

	/// <summary>
	/// Also drops the cached second derivatives, so EvaluateSpline recomputes them from the current
	/// Points.
	/// </summary>
	internal void ResetAll()
	{
		this.currentIndex = -1;
		this.SecondDerivatives = null;
	}

	private void GetLineCoefficients(SplinePoint p1, SplinePoint p2, out double slope, out double intercept)
	{
		slope = (p2.Y - p1.Y) / (p2.X - p1.X);
		intercept = p1.Y - (slope * p1.X);
	}

	private double EvaluateLinear(double x)
	{
		if(Points.Length == 0) return 0.0;

		int count = this.Points.Length;

		// A single point yields its y only at its exact x; at any other x, and when there are no
		// points, the result is 0.
		if(count == 1 && x == this.Points[0].X)
			return this.Points[0].Y;
		if(count <2) return 0.0;

		double num = 1.0;
		double num2 = 0.0;
		if( currentIndex == -1)
		{
			if(x <= this.Points[0].X)
			{
				if(x == this.Points[0].X)
				{
					currentIndex = 0;
					return this.Points[0].Y;
				}
				// Without ExtendEnds, an x before the first point gives 0; with it, the first
				// segment's line is extended and the cursor stays at -1.
				if( !ExtendEnds)
					return 0;

				GetLineCoefficients(this.Points[0], this.Points[1], out num, out num2);
			}
			else
			{
				currentIndex = 0;
			}
		}
		
		if ( currentIndex >= 0)
		{
			// The walk stops at count - 2 so that currentIndex and currentIndex + 1 always form a
			// segment; e.g. for x values 0, 2, 4 and x = 3, the cursor moves from 0 to 1 and the
			// line through the points at 2 and 4 is used.
			while(( currentIndex < (count -2)) && (this.Points[currentIndex +1].X <= x))
			{
				if ( (x == this.Points[currentIndex + 1].X) && currentIndex < ( count -3) &&   (x == this.Points[currentIndex + 1].X))
				{
					currentIndex++;
					return this.Points[currentIndex].Y;
				}
				currentIndex++;
			}

			if( x == this.Points[currentIndex].X)
				return this.Points[currentIndex].Y;
			int j = currentIndex;
			// Past the last x the result is 0 unless ExtendEnds is set, in which case the last
			// segment's line is extended.
			if(x > this.Points[count -1].X)
			{
				if(!this.ExtendEnds)
					return 0.0;
				j = count - 2;
			}

			GetLineCoefficients(this.Points[j], this.Points[j+1], out num, out num2);
			
		}

		return (num * x) + num2;
	}

	private double EvaluateSpline(double x)
	{
		int j = 0;
		int i = 0;
		if (this.SecondDerivatives == null && Points.Length != 0)
		{
			j = this.Points.Length;

			// Fewer than four points fall back to linear interpolation, and nothing is cached in
			// that case.
			if (j <= 3)
				return this.EvaluateLinear(x);

			double[] dd = new double[j-1];
			double[] dd2 = new double[j];
			SplinePoint[] pts = this.Points;

			// The second derivatives at both ends are fixed at 0, the natural spline boundary. The
			// forward sweep stores elimination factors in dd2 and right-hand terms in dd, and the
			// backward loop then turns dd2 into the second derivative at each point.
			dd[0] = 0.0;
			dd2[0]  = 0.0;
			dd2[j-1] = 0.0;

			for(i = 1; i < j-1; i++)
			{
				double d2 = pts[i].X - pts[i - 1].X;
				double d3 = pts[i].Y - pts[i - 1].Y;
				
				double d5 = pts[i + 1].X - pts[i].X;
				double d4 = pts[i + 1].Y - pts[i].Y;

				double d1 = d5 + d2;
				double d8 = d2 / d1;
				
				double d7 = d8 * dd2[i - 1] + 2.0;
				dd2[i] = (d8 - 1.0) / d7;
				dd[i] = (6.0 * (d4 / d5 - d3 / d2) / d1 - d8 * dd[i - 1]) / d7;
			}

			for(i = j-2; i >= 0; i--)
			{
				dd2[i] = dd2[i] * dd2[i + 1] + dd[i];
			}

			this.SecondDerivatives = dd2;
		}
		
		if(SecondDerivatives != null)
		{
			if(currentIndex == -1)
			{
				if(x < this.Points[0].X)
					return this.EvaluateLinear(x);
				currentIndex = 0;
			}

			j = this.Points.Length;
			while(currentIndex < (j - 1) && this.Points[currentIndex + 1].X <= x)
				currentIndex++;

			// The last segment, and anything to its right, uses the linear evaluator rather than
			// the cubic formula.
			if(currentIndex >= (j - 2))
				return this.EvaluateLinear(x);

			int lo = currentIndex;
			int hi = currentIndex + 1;
			double width = this.Points[hi].X - this.Points[lo].X;
			// a and b are the fractional distances from the segment's ends; at the midpoint both
			// are 0.5, and each cubic weight a*a*a - a is -0.375.
			double a = (this.Points[hi].X - x) / width;
			double b = (x - this.Points[lo].X) / width;
			return a * this.Points[lo].Y + b * this.Points[hi].Y
				+ ((a * a * a - a) * SecondDerivatives[lo] + (b * b * b - b) * SecondDerivatives[hi]) * (width * width) / 6.0;
		}

		return 0.0;
	}

	public double Evaluate(double x)
	{
		double result;
		if ( SmoothMode)
			result = EvaluateSpline(x);
		else
			result = EvaluateLinear(x);

		return result;
	}

	//////////////////////////////////////////////////
	
	internal class SplinePoint : System.IComparable
	{
		public double X;
		public double Y;
		private int index;

		public SplinePoint(double x, double y)
		{
			this.X = x;
			this.Y = y;
		}

		public SplinePoint(double x, double y, int index)
		{
			X = x;
			this.Y = y;
			this.index = index;
		}

		public SplinePoint(DataPoint point)
		{
			this.X = point.X;
			this.Y = point.Y;
		}

		public SplinePoint(DataPoint point, int index)
		{
			X = point.X;
			this.Y = point.Y;
			this.index = index;
		}

		#region IComparable Members

		public int CompareTo(object obj)
		{
			int ret = 0;
			SplinePoint other = (SplinePoint)obj;

			// Points are ordered by x; ties with the same index compare by y, and other ties
			// compare by index.
			if( X < other.X)
			{
				ret = -1;
			}
			else if ( X > other.X)
			{
				ret = 1;
			}
			else if( this.index == other.index)
			{
				if( this.Y < other.Y)
				{
					ret = -1;
				}
				else if(this.Y > other.Y)
				{
					ret = 1;
				}
			}
			else if(this.index < other.index)
			{
				ret = -1;
			}
			else if(this.index > other.index)
			{
				ret = 1;
			}

			return ret;
		}

		public DataPoint ToDataPoint()
		{
			return new DataPoint(this.X, this.Y);
		}

		#endregion
	}
}
