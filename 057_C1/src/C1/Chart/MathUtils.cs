using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace C1.Chart
{
	/// <summary>
	/// Math utilities.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class MathUtils
	{
		#region ** constants

		/// <summary>
		/// Square root of 2.0.
		/// </summary>
		public const double Sqrt2 = 1.4142135623730951;
		/// <summary>
		/// Square root of 2.0 divided by 2.0.
		/// </summary>
		public const double DivSqrt2 = 0.7071067811865475; // sqrt(2.0) / 2
		/// <summary>
		/// 1.0 divided by 3.0.
		/// </summary>
		public const double Div3 = 0.333333333333333333;
		/// <summary>
		/// 1.0 divided by square root of 3.0.
		/// </summary>
		public const double DivSqrt3 = 0.577350269189584893;
		/// <summary>
		/// Square root of 3.0.
		/// </summary>
		public const double Sqrt3 = 1.732050807569;
		/// <summary>
		/// Ratio of degrees to radians.
		/// </summary>
		public const double ToDegrees = 180.0 / Math.PI;
		/// <summary>
		/// Ratio of radians to degrees.
		/// </summary>
		public const double ToRadians = Math.PI / 180.0;

		#endregion

		#region ** utils

		/// <summary>
		/// Calculates distance from a point (with specified coordinates) to segment with specified ends.
		/// </summary>
		/// <param name="x">
		/// The first coordinate of the specified point.
		/// </param>
		/// <param name="y">
		/// The second coordinate of the specified point.
		/// </param>
		/// <param name="x1">
		/// The first coordinate of the first end of the specified segment.
		/// </param>
		/// <param name="y1">
		/// The second coordinate of the first end of the specified segment.
		/// </param>
		/// <param name="x2">
		/// The first coordinate of the second end of the specified segment.
		/// </param>
		/// <param name="y2">
		/// The second coordinate of the second end of the specified segment.
		/// </param>
		/// <returns>
		/// A minimal distance from the specified point to points that compose this segment.
		/// </returns>
		/// <remarks>
		/// Ends of the specified segment can have the same coordinates.
		/// </remarks>
		public static double DistanceToSegement(double x, double y, double x1, double y1, double x2, double y2)
		{
			// Squared distance is compared first so the square root is taken only once, on the
			// final value.
			return Math.Sqrt(DistanceToSegement2(x, y, x1, y1, x2, y2));
		}

		static double Distance2(double x1, double y1, double x2, double y2)
		{
			var dx = x1 - x2;
			var dy = y1 - y2;
			return dx * dx + dy * dy;
		}

		static double DistanceToSegement2(double x, double y, double x1, double y1, double x2, double y2)
		{
			// A zero-length segment is a single point, so the projection below would divide by
			// zero; the distance to that end is returned instead.
			var l2 = Distance2(x1, y1, x2, y2);
			if (l2 == 0.0)
			{
				return Distance2(x, y, x1, y1);
			}
			// t is the projection of the point onto the segment line, scaled so that 0 is the
			// first end and 1 the second end. For (1, 1) against (0, 0)-(2, 0), t is 0.5.
			var t = ((x - x1) * (x2 - x1) + (y - y1) * (y2 - y1)) / l2;
			// Projections that fall outside the segment are clamped to the nearer end.
			if (t < 0.0)
			{
				return Distance2(x, y, x1, y1);
			}
			if (t > 1.0)
			{
				return Distance2(x, y, x2, y2);
			}
			return Distance2(x, y, x1 + t * (x2 - x1), y1 + t * (y2 - y1));
		}

		static double Distance(_Point pt1, _Point pt2)
		{
			var dx = pt1.X - pt2.X;
			var dy = pt1.Y - pt2.Y;
			return Math.Sqrt(dx * dx + dy * dy);
		}

		/// <summary>
		/// Gets minimum distance from the specified rect to the specified point.
		/// </summary>
		/// <param name="rect">
		/// The rect to calculate distance to.
		/// </param>
		/// <param name="pt">
		/// The point to calculate distance to.
		/// </param>
		/// <returns>
		/// The minimum distance from the rect to the point.
		/// </returns>
		public static double Distance(_Rect rect, _Point pt)
		{
			// The nine regions around the rect are tested: corner regions use the distance to that
			// corner, side regions use the gap along one axis, and a point inside or on the edge
			// gives 0.
			if (pt.X < rect.Left)
			{
				if (pt.Y < rect.Top)
				{
					return Distance(pt, new _Point(rect.Left, rect.Top));
				}
				if (pt.Y > rect.Bottom)
				{
					return Distance(pt, new _Point(rect.Left, rect.Bottom));
				}
				return rect.Left - pt.X;
			}
			if (pt.X > rect.Right)
			{
				if (pt.Y < rect.Top)
				{
					return Distance(pt, new _Point(rect.Right, rect.Top));
				}
				if (pt.Y > rect.Bottom)
				{
					return Distance(pt, new _Point(rect.Right, rect.Bottom));
				}
				return pt.X - rect.Right;
			}
			if (pt.Y < rect.Top)
			{
				return rect.Top - pt.Y;
			}
			if (pt.Y > rect.Bottom)
			{
				return pt.Y - rect.Bottom;
			}
			return 0.0;
		}

		/// <summary>
		/// Calculates arc distance between two angles.
		/// </summary>
		/// <param name="angle">
		/// The difference in degrees between two angles.
		/// </param>
		/// <returns>
		/// The arc distance between two angles.
		/// </returns>
		/// <remarks>
		/// Result belongs [-180; 180).
		/// </remarks>
		public static double ClampAngle(double angle)
		{
			// C# % keeps the sign of the dividend, so a negative angle can land below -180 and is
			// shifted up by a full turn. For -190, (-10 % 360) - 180 gives -190, which becomes
			// 170.
			var res = (angle + 180) % 360 - 180;
			if (res < -180) res += 360;
			return res;
		}

		/// <summary>Calculates the average value of two specified values.</summary>
		/// <param name="x1">The first value.</param>
		/// <param name="x2">The second value.</param>
		/// <returns>The average value.</returns>
		public static double Average(double x1, double x2)
		{
			return 0.5 * (x1 + x2);
		}

		/// <summary>Calculates the average value of three specified values.</summary>
		/// <param name="x1">The first value.</param>
		/// <param name="x2">The second value.</param>
		/// <param name="x3">The third value.</param>
		/// <returns>The average value.</returns>
		public static double Average(double x1, double x2, double x3)
		{
			return (x1 + x2 + x3) / 3;
		}

		/// <summary>Calculates the average value of four specified values.</summary>
		/// <param name="x1">The first value.</param>
		/// <param name="x2">The second value.</param>
		/// <param name="x3">The third value.</param>
		/// <param name="x4">The fourth value.</param>
		/// <returns>The average value.</returns>
		public static double Average(double x1, double x2, double x3, double x4)
		{
			return 0.25 * (x1 + x2 + x3 + x4);
		}


		/// <summary>
		/// Calculates the minimum value of three specified values.
		/// </summary>
		/// <param name="x1">The first value.</param>
		/// <param name="x2">The second value.</param>
		/// <param name="x3">The third value.</param>
		/// <returns>The minimum value.</returns>
		public static double Min(double x1, double x2, double x3)
		{
			return Math.Min(x1, Math.Min(x2, x3));
		}

		/// <summary>
		/// Calculates the maximum value of three specified values.
		/// </summary>
		/// <param name="x1">The first value.</param>
		/// <param name="x2">The second value.</param>
		/// <param name="x3">The third value.</param>
		/// <returns>The maximum value.</returns>
		public static double Max(double x1, double x2, double x3)
		{
			return Math.Max(x1, Math.Max(x2, x3));
		}

		/// <summary>
		/// Calculates the minimum value of four specified values.
		/// </summary>
		/// <param name="x1">The first value.</param>
		/// <param name="x2">The second value.</param>
		/// <param name="x3">The third value.</param>
		/// <param name="x4">The fourth value.</param>
		/// <returns>The minimum value.</returns>
		public static double Min(double x1, double x2, double x3, double x4)
		{
			return Math.Min(x1, Math.Min(x2, Math.Min(x3, x4)));
		}

		/// <summary>
		/// Compares the lengths of the specified arrays.
		/// </summary>
		/// <param name="x1">The first array.</param>
		/// <param name="x2">The second array.</param>
		/// <param name="x3">The third array.</param>
		/// <param name="x4">The fourth array.</param>
		/// <returns>The minimum of arrays length.</returns>
		public static int MinLen(double[] x1, double[] x2, double[] x3, double[] x4)
		{
			var al = x1 != null ? x1.Length : 0;
			var bl = x2 != null ? x2.Length : 0;
			var cl = x3 != null ? x3.Length : 0;
			var dl = x4 != null ? x4.Length : 0;
			// A null array counts as length 0, so any null argument makes the result 0.
			return (int)Min(al, bl, cl, dl);
		}

		/// <summary>
		/// Calculates Average True Range (ATR) for given vlues of High, Low and Close.
		/// </summary>
		/// <param name="highs">An array of high values.</param>
		/// <param name="lows">An array of low values.</param>
		/// <param name="closes">An array of close values.</param>
		/// <param name="period">The number of samples to take in average.</param>
		/// <returns>Average True Range (ATR).</returns>
		public static double[] AvgTrueRng(double[] highs, double[] lows, double[] closes, int period = 14)
		{
			// TrueRng uses the shortest of its three inputs, and length is clamped to the same
			// value, so every index below it is valid in all four arrays.
			var tr = TrueRng(highs, lows, closes, period);
			var length = (int)Min(highs.Length, lows.Length, closes.Length, tr.Length);
			var res = new List<double>();
			// No result is produced unless there are more samples than the period and the period
			// is at least 2; otherwise an empty array is returned.
			if (length > period && period > 1)
			{
				for (int i = 0; i < length; ++i)
				{
					// The first ATR value is the plain mean of the first period true ranges. Each
					// later value uses Wilder smoothing, ((period - 1) * previous + current) /
					// period. With period 3, a previous value of 2 and a true range of 5, the next
					// value is (2 * 2 + 5) / 3 = 3.
					if (i + 1 == period)
					{
						// The output is period - 1 entries shorter than the input, so res[k]
						// belongs to input index k + period - 1.
						res.Add(tr.Take(period).Average());
					}
					else if (i + 1 > period)
					{
						var val = ((period - 1) * res[res.Count - 1] + tr[i]) / period;
						res.Add(val);
					}
				}
			}
			return res.ToArray();
		}

		/// <summary>
		/// Calculates True Range for given vlues of High, Low and Close.
		/// </summary>
		/// <param name="highs">An array of high values.</param>
		/// <param name="lows">An array of low values.</param>
		/// <param name="closes">An array of close values.</param>
		/// <returns>True Range.</returns>
		public static double[] TrueRng(double[] highs, double[] lows, double[] closes, int period = 14)
		{
			var length = (int)Min(highs.Length, lows.Length, closes.Length);
			var res = new List<double>();
			for (var i = 0; i < length; ++i)
			{
				// The first bar has no earlier close, so its range is just high minus low.
				if (i == 0)
				{
					res.Add(highs[i] - lows[i]);
				}
				else
				{
					res.Add(Max(
						highs[i] - lows[i],
						Math.Abs(highs[i] - closes[i - 1]),
						Math.Abs(lows[i] - closes[i - 1])));
				}
			}
			return res.ToArray();
		}

		/// <summary>
		/// Creates an array of values.
		/// </summary>
		/// <param name="begin">Start of range(inclusive).</param>
		/// <param name="end">End of range(inclusive).</param>
		/// <param name="step">Step between numbers in range</param>
		public static double[] Range(int begin, int end, int step = 1)
		{
			var res = new List<double>();
			// A step of 0 or less never reaches past end, so it must be positive.
			for (var i = begin; i <= end; i += step)
			{
				res.Add(i);
			}
			return res.ToArray();
		}

		/// <summary>
		/// Calculates exponetial moving average for specified period.
		/// </summary>
		/// <param name="vals">Values.</param>
		/// <param name="period">Period.</param>
		/// <returns>Exponetial moving average.</returns>
		public static double[] Ema(double[] vals, int period)
		{
			var ments = new List<double>();
			if (vals != null)
			{
				// The weight is 2 / (period + 1); a period of 9 gives 0.2.
				var coef = 2.0 / (period + 1);
				// The series is seeded with the SMA of the first period values. Its output is
				// aligned with input index period - 1, so the skipped list starts at that same
				// index.
				var first = Sma(vals, period);
				var another = vals.Skip(period - 1).ToList();
				for (var i = 0; i < another.Count; ++i)
				{
					if (i == 0)
					{
						// first[0] throws if vals is shorter than period, because the SMA is then
						// empty.
						ments.Add(first[0]);
					}
					else
					{
						ments.Add((another[i] - ments[i - 1]) * coef + ments[i - 1]);
					}
				}
			}
			return ments.ToArray();
		}

		/// <summary>
		/// Calculates simple moving average for specified period.
		/// </summary>
		/// <param name="vals">Values.</param>
		/// <param name="period">Period.</param>
		/// <returns>Simple moving average.</returns>
		public static double[] Sma(double[] vals, int period)
		{
			var avgs = new List<double>();
			if (period > 0 && vals != null)
			{
				// Each output is the mean of the window that ends at input index i - 1. The output
				// has vals.Length - period + 1 entries, or none if vals is shorter than period.
				for (var i = period; i <= vals.Length; ++i)
				{
					avgs.Add(vals.Skip(i - period).Take(period).Average());
				}
			}
			return avgs.ToArray();
		}

		/// <summary>
		/// Calculates smoothed moving average for specified period.
		/// </summary>
		/// <param name="vals">Values.</param>
		/// <param name="period">Period.</param>
		/// <param name="shift">Offset from last element.</param>
		/// <returns>Smoothed moving average.</returns>
		public static double[] Smma(double[] vals, int period, int shift = 0)
		{
			var ments = new List<double>();
			// The first value seeds the series.
			var res = new double[] { };
			if (period > 0 && vals != null && vals.Length > 0)
			{
				ments.Add(vals[0]);
				for (int i = 1, l = vals.Length; i < l; ++i)
				{
					ments.Add((ments[i - 1] * (period - 1) + vals[i]) / period);
				}
			}
			res = ments.ToArray();
			// Values move right by shift positions, and the values pushed past the end are
			// dropped. Array.Copy handles an overlapping copy within the same array correctly.
			Array.Copy(res, 0, res, shift, res.Length - shift);
			// Indices 0 through shift are set to NaN, so at least the first entry is always NaN,
			// even when shift is 0.
			for (int i = 0; i <= shift && i < res.Length; ++i)
			{
				res[i] = double.NaN;
			}
			return res;
		}

		/// <summary>
		/// Find swings with size above specified value
		/// </summary>
		/// <param name="highs">Array of high values.</param>
		/// <param name="lows">Array of low values.</param>
		/// <param name="obsStart">Start of range(inclusive)</param>
		/// <param name="obsEnd">End of range(inclusive)</param>
		/// <param name="minSwingPct">Minimum swing size.</param>
		/// <returns>Indeces of bars.</returns>
		public static List<int> ZigZag(double[] highs, double[] lows, int obsStart, int obsEnd, float minSwingPct)
		{
			var lookingForTop = false;
			var lookingForBottom = false;
			var lowestLowBarIndex = obsStart;
			var highestHighBarIndex = obsStart;
			var res = new List<int>();
			// obsEnd is never visited here, despite its description, because the loop condition is
			// strict.
			for (var i = obsStart; i < obsEnd; ++i)
			{
				if (highs[i] > highs[highestHighBarIndex])
				{
					highestHighBarIndex = i;
					// The swing size is the rise from the tracked low to the new high, as a
					// percentage of that low. With a low of 100 and a high of 105, it is 5. A low
					// of 0 gives infinity or NaN.
					if (!lookingForBottom && ((highs[highestHighBarIndex] - lows[lowestLowBarIndex]) / lows[lowestLowBarIndex]) * 100 >= minSwingPct)
					{
						res.Add(lowestLowBarIndex);
						lookingForTop = false;
						lookingForBottom = true;
					}
					if (lookingForBottom)
					{
						// Once a bottom is being sought, the low tracking restarts from the new
						// high bar. The next bottom must therefore come after it.
						lowestLowBarIndex = highestHighBarIndex;
					}
				}
				else if (lows[i] < lows[lowestLowBarIndex])
				{
					lowestLowBarIndex = i;
					if (!lookingForTop && ((highs[highestHighBarIndex] - lows[lowestLowBarIndex]) / lows[lowestLowBarIndex]) * 100 >= minSwingPct)
					{
						res.Add(highestHighBarIndex);
						lookingForTop = true;
						lookingForBottom = false;
					}
					if (lookingForTop)
					{
						// The mirror of the high branch: the high tracking restarts from the new
						// low bar, so the next top must come after it.
						highestHighBarIndex = lowestLowBarIndex;
					}
				}
			}
			return res;
		}

		/// <summary>
		/// Calculate variance.
		/// </summary>
		/// <param name="values">The array of values.</param>
		/// <returns>The variance.</returns>
		public static double Variance(double[] values)
		{
			var mean = values.Average();
			// The sum of squares is divided by n, not n - 1, so this is the population variance.
			// An empty array throws from Average.
			return values.Select(value => Math.Pow(value - mean, 2)).Average();
		}

		/// <summary>
		/// Calculate standart deviation.
		/// </summary>
		/// <param name="values">The array of value.</param>
		/// <returns>The standart deviation.</returns>
		public static double StdDeviation(double[] values)
		{
			return Math.Sqrt(Variance(values));
		}

		/// <summary>
		/// Find intersection of two lines
		/// </summary>
		/// <param name="x1">First coordinate of first point of first line</param>
		/// <param name="y1">Second coordinate of first point of first line</param>
		/// <param name="x2">First coordinate of second point of first line</param>
		/// <param name="y2">Second coordinate of second point of first line</param>
		/// <param name="x3">First coordinate of first point of second line</param>
		/// <param name="y3">Second coordinate of first point of second line</param>
		/// <param name="x4">First coordinate of second point of second line</param>
		/// <param name="y4">Second coordinate of second point of second line</param>
		/// <returns>Point where lines intersect.</returns>
		public static _Point FindIntersection(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4)
		{
			// Two identical vertical or horizontal lines share infinitely many points, so no
			// single intersection exists.
			if (x1 == x2 && x3 == x4 && x1 == x3)
			{
				throw new Exception(Win.Chart.Localization.Strings.MathUtilsExceptions.AmbiguousVerticalIntersection);
			}
			if (y1 == y2 && y3 == y4 && y1 == y3)
			{
				throw new Exception(Win.Chart.Localization.Strings.MathUtilsExceptions.AmbiguousHorizontalIntersection);
			}

			double px, py;

			// Two parallel vertical or horizontal lines that differ never meet; a default point is
			// returned rather than an exception.
			if (x1 == x2 && x3 == x4) return default(_Point);
			else if (y1 == y2 && y3 == y4) return default(_Point);

			// A vertical line has no slope-intercept form, so its x is used directly and the other
			// line is evaluated at that x.
			if (x1 == x2)
			{
				var k2 = (y4 - y3) / (x4 - x3);
				var b2 = -k2 * x3 + y3;

				px = x1;
				py = b2 + k2 * x1;
			}
			else if (x3 == x4)
			{
				var k1 = (y2 - y1) / (x2 - x1);
				var b1 = -k1 * x1 + y1;

				px = x3;
				py = b1 + k1 * x3;
			}
			else
			{
				var k1 = (y2 - y1) / (x2 - x1);
				var k2 = (y4 - y3) / (x4 - x3);
				var b1 = -k1 * x1 + y1;
				var b2 = -k2 * x3 + y3;

				// Parallel sloped lines make k2 - k1 zero, which yields infinity or NaN here
				// rather than an exception.
				px = (b1 - b2) / (k2 - k1);
				py = b2 + k2 * px;
			}

			return new _Point { X = px, Y = py };
		}

		#endregion
	}
}
