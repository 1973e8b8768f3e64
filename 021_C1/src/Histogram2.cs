/*
 * Bins an array of values into counts, either over caller-given edges or over uniform bins built
 * from a start, a width and a count, and separately draws a normal density curve into a rectangle.
 * An instance counts lazily on the first call to GetCounts, GetBinEdges or GetOutOfRangeCounts,
 * caching counts, outOfRange and, in uniform mode, binEdges. The static Compute methods trigger
 * that and return counts, edges and out-of-range tallies in that order. DrawDensity shares no
 * state with the binning.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Bins data values into histogram counts and draws a normal density curve.
/// </summary>
internal class Histogram2
{
	private readonly double[] values;
	private double[] binEdges;
	private double start;
	private double binWidth;
	private int binCount;
	private double[] counts;
	/// <summary>
	/// Two entries: [0] counts values below the first edge and [1] counts values at or above the
	/// last edge; null until a count has run.
	/// </summary>
	private double[] outOfRange;
	private BinningMode mode;
	/// <summary>
	/// When positive, each bin count is scaled by normalizeWidth divided by that bin's width; zero
	/// or negative keeps raw counts.
	/// </summary>
	private double normalizeWidth = 1.0;
	/// <summary>
	/// The extreme sentinels mean "not yet computed" to GetMinCount and GetMaxCount.
	/// </summary>
	private double minCount = double.MaxValue;
	private double maxCount = double.MinValue;

	private Histogram2()
	{
	}

	internal Histogram2(double[] values, double[] edges, double normalizeWidth)
	{
		this.values = values;
		SetBinEdges(edges);
		this.normalizeWidth = normalizeWidth;
		mode = BinningMode.Custom;
	}

	internal Histogram2(double[] values, double start, double binWidth, int binCount, double normalizeWidth)
	{
		this.values = values;
		this.start = start;
		this.binWidth = binWidth;
		this.binCount = binCount;
		mode = BinningMode.Uniform;
		this.normalizeWidth = normalizeWidth;
	}

	// Returns the counts, the bin edges and the below/above range counts.
	public static double[][] ComputeFromEdges(double[] values, double[] edges, double normalizeWidth)
	{
		Histogram2 histogram = new Histogram2(values, edges, normalizeWidth);
		return new double[][] { histogram.GetCounts(), histogram.GetBinEdges(), histogram.GetOutOfRangeCounts() };
	}

	public static double[][] ComputeUniform(double[] values, double start, double binWidth, int binCount, double normalizeWidth)
	{
		Histogram2 histogram = new Histogram2(values, start, binWidth, binCount, normalizeWidth);
		return new double[][] { histogram.GetCounts(), histogram.GetBinEdges(), histogram.GetOutOfRangeCounts() };
	}

	/// <summary>
	/// Clears only counts and the cached extremes, so the next getter recounts; binEdges and
	/// outOfRange are left as they are.
	/// </summary>
	internal void ResetExtremes()
	{
		counts = null;
		minCount = double.MaxValue;
		maxCount = double.MinValue;
	}

	private void SetBinEdges(double[] edges)
	{
		if (edges == null)
		{
			binEdges = null;
			return;
		}

		// Sorting a clone leaves the caller's array in its original order.
		double[] sorted = (double[])edges.Clone();
		Array.Sort(sorted);

		// keep only strictly increasing edges
		int last = 0;
		// Compacts in place: {3,1,3,2} sorts to {1,2,3,3}, last ends at 2, and binEdges becomes
		// {1,2,3}.
		for (int i = 1; i < sorted.Length; i++)
		{
			if (sorted[i] > sorted[last])
			{
				last++;
				if (last != i)
					sorted[last] = sorted[i];
			}
		}

		if (last == sorted.Length - 1)
		{
			binEdges = sorted;
		}
		else
		{
			binEdges = new double[last + 1];
			Array.Copy(sorted, 0, binEdges, 0, last + 1);
		}
	}

	internal double[] GetBinEdges()
	{
		// Uniform edges are built only inside CountUniform, so asking for them forces a count
		// first.
		if (mode == BinningMode.Uniform && counts == null)
			counts = CountUniform();
		return binEdges;
	}

	internal double[] GetCounts()
	{
		if (mode == BinningMode.Uniform)
		{
			if (counts == null)
				counts = CountUniform();
		}
		else if (mode == BinningMode.Custom && counts == null)
		{
			counts = CountByEdges();
		}
		return counts;
	}

	internal double GetFirstEdge()
	{
		double[] edges = GetBinEdges();
		// Without edges the sentinels MaxValue and MinValue are returned instead of edge values.
		return edges != null ? edges[0] : double.MaxValue;
	}

	internal double GetLastEdge()
	{
		double[] edges = GetBinEdges();
		return edges != null ? edges[edges.Length - 1] : double.MinValue;
	}

	internal double GetMinCount()
	{
		if (minCount == double.MaxValue)
		{
			double[] current = GetCounts();
			if (current != null)
			{
				foreach (double count in current)
					if (count < minCount)
						minCount = count;
			}
		}
		return minCount;
	}

	internal double GetMaxCount()
	{
		if (maxCount == double.MinValue)
		{
			double[] current = GetCounts();
			if (current != null)
			{
				foreach (double count in current)
					if (count > maxCount)
						maxCount = count;
			}
		}
		return maxCount;
	}

	internal double[] GetOutOfRangeCounts()
	{
		if (mode == BinningMode.Uniform)
		{
			if (counts == null)
				counts = CountUniform();
		}
		else if (mode == BinningMode.Custom && counts == null)
		{
			counts = CountByEdges();
		}
		return outOfRange;
	}

	private double[] CountByEdges()
	{
		// With no edges or no values the counts stay null and outOfRange is not created.
		if (binEdges == null || values == null || values.Length < 1)
			return null;

		binCount = binEdges.Length - 1;
		double[] result = new double[binCount];
		outOfRange = new double[2];

		foreach (double value in values)
		{
			// Bins are half-open [e_i, e_i+1), so a value equal to the last edge counts as above
			// range.
			if (value < binEdges[0])
			{
				outOfRange[0]++;
			}
			else if (value >= binEdges[binCount])
			{
				outOfRange[1]++;
			}
			else
			{
				// binary search for the bin holding the value
				int low = 0;
				int high = binCount;
				int middle = binCount / 2;
				// Trace for edges {0,1,2,5} and value 3: low 0, high 3, middle 1 gives low 1;
				// middle 2 gives low 2; high minus low is 1, so the value lands in bin 2.
				while (high - low > 1)
				{
					if (value < binEdges[middle])
						high = middle;
					else
						low = middle;
					middle = (low + high) / 2;
				}
				int index = value >= binEdges[low] ? low : high;
				result[index]++;
			}
		}

		// Example: a bin 2 wide holding 4 values, with normalizeWidth 1, reports 2.
		if (normalizeWidth > 0.0)
		{
			for (int i = 0; i < binCount; i++)
			{
				double width = binEdges[i + 1] - binEdges[i];
				if (width != normalizeWidth)
					result[i] *= normalizeWidth / width;
			}
		}
		return result;
	}

	private double[] CountUniform()
	{
		if (binCount < 0 || values == null || values.Length < 1)
			return null;

		double[] result = new double[binCount];
		double width = binWidth;
		// A negative width counts backwards from start: start 10, width -2, count 3 becomes start
		// 4, width 2, edges {4,6,8,10}.
		if (width < 0.0)
		{
			start += binCount * width;
			width = -width;
		}

		outOfRange = new double[2];
		binEdges = new double[binCount + 1];
		binEdges[0] = start;
		// Edges come from repeated addition, which can drift slightly from start plus i times
		// width; the checks below compare against these stored edges.
		for (int i = 1; i <= binCount; i++)
			binEdges[i] = binEdges[i - 1] + width;

		foreach (double value in values)
		{
			double position = (value - start) / width;
			if (position < 0.0)
			{
				// A value just below start still lands in bin 0 if rounding put it at or above the
				// stored first edge.
				if (value >= binEdges[0])
					result[0]++;
				else
					outOfRange[0]++;
			}
			else if (position >= binCount)
			{
				if (value < binEdges[binCount])
					result[binCount - 1]++;
				else
					outOfRange[1]++;
			}
			else
			{
				// correct rounding errors of the computed bin index
				int index = (int)position;
				// The truncated index can be one bin off through floating rounding, so the value
				// is moved to the neighbouring bin or out of range to agree with binEdges.
				if (value < binEdges[index])
				{
					if (index == 0)
						outOfRange[0]++;
					else
						result[index - 1]++;
				}
				else if (value >= binEdges[index + 1])
				{
					if (index == binCount || value >= binEdges[binCount])
						outOfRange[1]++;
					else
						result[index + 1]++;
				}
				else
				{
					result[index]++;
				}
			}
		}

		if (normalizeWidth > 0.0)
		{
			for (int i = 0; i < binCount; i++)
			{
				double binSize = binEdges[i + 1] - binEdges[i];
				if (binSize != normalizeWidth)
					result[i] *= normalizeWidth / binSize;
			}
		}
		return result;
	}

	// flags: bit 1 draws along the vertical direction, bit 2 mirrors the curve.
	public static void DrawDensity(Pen pen, Brush brush, Graphics g, Rectangle rect, bool antiAlias, int flags)
	{
		if (pen == null && brush == null)
			return;

		bool vertical = (flags & 1) != 0;
		bool mirrored = (flags & 2) != 0;
		Point[] points;
		int count;
		int baseline;
		int position;
		int end;
		// Scales the standard normal peak 1/sqrt(2π) by 2.5, so at x = 0 the curve reaches about
		// 0.997 of the rectangle's thickness.
		double amplitude = 2.5 / Math.Sqrt(2.0 * Math.PI);

		if ((vertical ? rect.Height : rect.Width) <= 0)
			return;

		if (vertical)
		{
			amplitude *= rect.Width;
			count = rect.Height;
			baseline = mirrored ? rect.Right : rect.Left;
			position = rect.Top;
			end = position + count - 1;
			points = new Point[count];
			// Both end points sit on the baseline so the filled polygon closes along it.
			points[0] = new Point(baseline, position);
			points[count - 1] = new Point(baseline, end);
		}
		else
		{
			amplitude *= rect.Height;
			count = rect.Width;
			baseline = mirrored ? rect.Top : rect.Bottom;
			position = rect.Left;
			end = position + count - 1;
			points = new Point[count];
			points[0] = new Point(position, baseline);
			points[count - 1] = new Point(end, baseline);
		}

		// Samples x from -4 to 4, one step per pixel; the loop fills from both ends inward with
		// one offset, as the curve is symmetric.
		double step = 8.0 / count;
		double x = -4.0;
		int first = 1;
		int last = count - 2;
		while (end > position)
		{
			x += step;
			double offset = amplitude * Math.Exp(-0.5 * x * x);
			// Negating makes the curve grow inward from the right or top edge.
			if (mirrored)
				offset = -offset;

			if (vertical)
			{
				int px = baseline + (int)offset;
				points[first] = new Point(px, ++position);
				points[last] = new Point(px, --end);
			}
			else
			{
				// Subtracting because screen y grows downward, so a positive offset rises above
				// the bottom edge.
				int py = baseline - (int)offset;
				points[first] = new Point(++position, py);
				points[last] = new Point(--end, py);
			}
			first++;
			last--;
		}

		// The previous smoothing mode is restored afterwards, leaving the caller's Graphics as it
		// was.
		SmoothingMode oldMode = g.SmoothingMode;
		if (antiAlias && oldMode != SmoothingMode.AntiAlias)
			g.SmoothingMode = SmoothingMode.AntiAlias;

		if (brush != null)
			g.FillPolygon(brush, points);
		if (pen != null)
			g.DrawLines(pen, points);

		if (g.SmoothingMode != oldMode)
			g.SmoothingMode = oldMode;
	}

	private enum BinningMode
	{
		None,
		Uniform,
		Custom,
	}
}
