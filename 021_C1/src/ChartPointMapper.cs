/*
 * Maps chart data values to device pixels and back for one chart group, and hit-tests points,
 * histogram bars and line segments against a mouse position. SetTransform stores the scale and
 * offset, swapping them when the axes are swapped, and then refreshes the axis limits cached from
 * the host model. Every mapping, range check and hit test reads these shared fields, so
 * SetTransform or UpdateAxisRanges must run before any of them. Hit tests turn the mouse pixel
 * into data values with GetCoordAt, measure distances in data or pixel space, and report the best
 * distance in whole pixels. When ExtraPoints is set, the point and segment searches scan that list
 * instead of each series' PointData.
 */
using System;
using System.Drawing;
using C1.Win.C1Chart;

internal class ChartPointMapper : ChartSeriesRenderer
{
	/// <summary>
	/// True when data X is drawn along the device Y direction; ScaleToDevice, GetCoordAt and the
	/// hit tests exchange the coordinates when it is set.
	/// </summary>
	internal bool SwapAxes;

	internal double OffsetX;

	internal double OffsetY;

	/// <summary>
	/// Optional marker size per series and per point, read by GetSymbolBounds; a null row or a
	/// non-positive entry leaves the base symbol bounds unchanged.
	/// </summary>
	private int[][] markerSizes;

	internal PolygonShapeList PointSets;

	/// <summary>
	/// The cached axis limits start as NaN, and every comparison with NaN is false, so the range
	/// checks reject all points until UpdateAxisRanges has run.
	/// </summary>
	private double minX = double.NaN;

	private double maxX = double.NaN;

	private double minY = double.NaN;

	private double maxY = double.NaN;

	protected bool LogScaleX;

	protected bool LogScaleY;

	/// <summary>
	/// Device units per data unit; with the offsets they give device = value * Scale + Offset. The
	/// defaults of 1 and 0 leave values unchanged.
	/// </summary>
	internal double ScaleX = 1.0;

	internal double ScaleY = 1.0;

	internal ChartPointMapper(ChartPanel panel, ChartGroup group)
		: base(panel, group)
	{
	}

	/// <summary>
	/// The scales and offsets are stored in device-axis order. For example, swapAxes true with
	/// scaleX 2 and scaleY 3 stores ScaleX 3 and ScaleY 2. The axis limits are re-read afterwards
	/// so that the range checks match the new transform.
	/// </summary>
	internal void SetTransform(bool swapAxes, double scaleX, double scaleY, double offsetX, double offsetY)
	{
		SwapAxes = swapAxes;
		if (swapAxes)
		{
			ScaleX = scaleY;
			ScaleY = scaleX;
			OffsetX = offsetY;
			OffsetY = offsetX;
		}
		else
		{
			ScaleX = scaleX;
			ScaleY = scaleY;
			OffsetX = offsetX;
			OffsetY = offsetY;
		}
		UpdateAxisRanges();
	}

	internal void SetMarkerSizes(int[][] sizes)
	{
		markerSizes = sizes;
	}

	/// <summary>
	/// The X limits always come from PrimaryXAxis. The group equal to ChartGroups.Group1 takes its
	/// Y limits from PrimaryY2Axis, and any other group takes them from PrimaryYAxis.
	/// </summary>
	internal void UpdateAxisRanges()
	{
		minX = Host.Model.PrimaryXAxis.Minimum;
		maxX = Host.Model.PrimaryXAxis.Maximum;
		LogScaleX = Host.Model.PrimaryXAxis.IsLogarithmic;
		if (Data.Group.Equals(Data.ParentChart.ChartGroups.Group1))
		{
			minY = Host.Model.PrimaryY2Axis.Minimum;
			maxY = Host.Model.PrimaryY2Axis.Maximum;
			LogScaleY = Host.Model.PrimaryY2Axis.IsLogarithmic;
		}
		else
		{
			minY = Host.Model.PrimaryYAxis.Minimum;
			maxY = Host.Model.PrimaryYAxis.Maximum;
			LogScaleY = Host.Model.PrimaryYAxis.IsLogarithmic;
		}
	}

	/// <summary>
	/// Both limits are inclusive on each axis, and the values are compared as they are, with no log
	/// conversion applied.
	/// </summary>
	public override bool IsInRange(double x, double y)
	{
		return x >= minX && x <= maxX && y >= minY && y <= maxY;
	}

	internal bool IsInRange2(double x, double y)
	{
		return x >= minX && x <= maxX && y >= minY && y <= maxY;
	}

	/// <summary>
	/// On a log axis the value is first passed through FromAxisX or FromAxisY before the raw-limit
	/// comparison.
	/// </summary>
	private bool IsValueInRange(double x, double y)
	{
		if (LogScaleX)
		{
			x = FromAxisX(x);
		}
		if (LogScaleY)
		{
			y = FromAxisY(y);
		}
		return IsInRange2(x, y);
	}

	/// <summary>
	/// Tests whether the vertical span from y1 to y2 at x touches the Y range. For example, with Y
	/// limits 0 to 10: y1 -5 and y2 3 is visible because y2 ≥ 0, while y1 12 and y2 15 is not,
	/// because y1 is at least the minimum but neither value is at most the maximum.
	/// </summary>
	internal bool IsSegmentVisible(double x, double y1, double y2)
	{
		bool result = false;
		if (x >= minX && x <= maxX)
		{
			if (y1 >= minY)
			{
				result = y1 <= maxY || y2 <= maxY;
			}
			else
			{
				result = y2 >= minY;
			}
		}
		return result;
	}

	/// <summary>
	/// On a log axis a non-positive value cannot be converted, so it is set to 0 and is not scaled
	/// either: it comes out as raw device 0 with no offset. The skip flags are swapped along with
	/// the values, so each one follows its own coordinate.
	/// </summary>
	protected DataPoint ScaleToDevice(double x, double y)
	{
		bool scaleXValue = true;
		bool scaleYValue = true;
		if (LogScaleX)
		{
			if (x > 0.0)
			{
				x = ToAxisX(x);
			}
			else
			{
				x = 0.0;
				scaleXValue = false;
			}
		}
		if (LogScaleY)
		{
			if (y > 0.0)
			{
				y = ToAxisY(y);
			}
			else
			{
				y = 0.0;
				scaleYValue = false;
			}
		}
		if (SwapAxes)
		{
			double temp = x;
			x = y;
			y = temp;
			bool tempFlag = scaleXValue;
			scaleXValue = scaleYValue;
			scaleYValue = tempFlag;
		}
		// Linear mapping: for example, x 10 with ScaleX 2 and OffsetX 5 gives device 25.
		if (scaleXValue)
		{
			x = x * ScaleX + OffsetX;
		}
		if (scaleYValue)
		{
			y = y * ScaleY + OffsetY;
		}
		return new DataPoint(x, y);
	}

	public PointF ToPointF(double x, double y)
	{
		return ScaleToDevice(x, y).ToPointF();
	}

	public override Point GetPixelAt(double x, double y)
	{
		return ScaleToDevice(x, y).ToPoint();
	}

	/// <summary>
	/// Reverses ScaleToDevice. Pixel 25 with ScaleX 2 and OffsetX 5 gives 10. The log flag is
	/// chosen by which data axis the device axis carries, and the pair is swapped back into data
	/// order at the end.
	/// </summary>
	public override DataPoint GetCoordAt(int x, int y)
	{
		double valueX = ((double)x - OffsetX) / ScaleX;
		double valueY = ((double)y - OffsetY) / ScaleY;
		if (SwapAxes ? LogScaleY : LogScaleX)
		{
			valueX = SwapAxes ? FromAxisY(valueX) : FromAxisX(valueX);
		}
		if (SwapAxes ? LogScaleX : LogScaleY)
		{
			valueY = SwapAxes ? FromAxisX(valueY) : FromAxisY(valueY);
		}
		DataPoint result = ((!SwapAxes) ? new DataPoint(valueX, valueY) : new DataPoint(valueY, valueX));
		return result;
	}

	/// <summary>
	/// Returns EmptyPoint for invalid coordinates and for out-of-range points in unstacked groups.
	/// When ExtraPoints is set, the Y value is replaced by the first entry that has the same series
	/// index and X, and EmptyPoint is returned if no such entry exists.
	/// </summary>
	public override Point GetPixelPosition(int seriesIndex, int pointIndex)
	{
		DataPoint value = GetPointValue(seriesIndex, pointIndex);
		if (!IsValidCoord(value))
		{
			return EmptyPoint;
		}
		if (!Group.stacked && !IsInRange2(value.X, value.Y))
		{
			return EmptyPoint;
		}
		if (ExtraPoints != null)
		{
			int i = 0;
			int count = ExtraPoints.Count;
			for (; i < count; i++)
			{
				SeriesPoint point = ExtraPoints[i];
				if (point.Index == seriesIndex && point.X == value.X)
				{
					value.Y = point.Y;
					break;
				}
			}
			if (i == count)
			{
				return EmptyPoint;
			}
		}
		Point result = GetPixelAt(value.X, value.Y);
		// The 3D shift is the same as the one GetSeriesOffset3D computes, but here it is applied
		// to the integer pixel and truncated.
		if (Host.view3D.IsDepthVisible)
		{
			if (Group.Is3DActive)
			{
				int depth = Host.view3D.GroupCount - Host.CountGroupsAbove(Group) - 1;
				float fraction = 0f;
				if (Group.ChartType == Chart2DTypeEnum.Bar || Group.ChartType == Chart2DTypeEnum.Area || Group.ChartType == Chart2DTypeEnum.Step || Group.ChartType == Chart2DTypeEnum.Histogram)
				{
					int displayedCount = 0;
					int displayedBefore = 0;
					for (int j = 0; j < SeriesItems.Count; j++)
					{
						if (GetSeries(j).Display != SeriesDisplayEnum.Exclude)
						{
							if (j < seriesIndex)
							{
								displayedBefore++;
							}
							displayedCount++;
						}
					}
					if (displayedCount != 0)
					{
						if (Group.Stacked)
						{
							fraction = (float)displayedBefore / (float)displayedCount;
						}
						else
						{
							fraction = 1f - (float)(displayedBefore + 1) / (float)displayedCount;
						}
					}
				}
				float shiftX = Host.view3D.StepX * ((float)depth + fraction);
				float shiftY = Host.view3D.StepY * ((float)depth + fraction);
				result.X = (int)((float)result.X + shiftX);
				result.Y = (int)((float)result.Y + shiftY);
			}
			else if (Group.Chart.ChartGroups.ChartGroupsCollection.IndexOfGroup(Group) != 0)
			{
				result.X = (int)((float)result.X + Host.view3D.OffsetX);
				result.Y = (int)((float)result.Y + Host.view3D.OffsetY);
			}
		}
		return result;
	}

	/// <summary>
	/// Gives the pixel shift that 3D depth applies to a series. depth counts the groups drawn
	/// behind this one; for example, GroupCount 2 with no groups above gives depth 1. For bar,
	/// area, step and histogram charts the fraction places the series within its slot. With 4
	/// displayed series and 1 before this one, stacked gives 1/4 = 0.25 and unstacked gives 1 - 2/4
	/// = 0.5, so the shift is StepX * 1.5.
	/// </summary>
	private PointF GetSeriesOffset3D(int seriesIndex)
	{
		PointF offset = PointF.Empty;
		if (Host.view3D.IsDepthVisible)
		{
			if (Group.Is3DActive)
			{
				int depth = Host.view3D.GroupCount - Host.CountGroupsAbove(Group) - 1;
				float fraction = 0f;
				if (Group.ChartType == Chart2DTypeEnum.Bar || Group.ChartType == Chart2DTypeEnum.Area || Group.ChartType == Chart2DTypeEnum.Step || Group.ChartType == Chart2DTypeEnum.Histogram)
				{
					int displayedCount = 0;
					int displayedBefore = 0;
					for (int i = 0; i < SeriesItems.Count; i++)
					{
						if (GetSeries(i).Display != SeriesDisplayEnum.Exclude)
						{
							if (i < seriesIndex)
							{
								displayedBefore++;
							}
							displayedCount++;
						}
					}
					if (displayedCount != 0)
					{
						if (Group.Stacked)
						{
							fraction = (float)displayedBefore / (float)displayedCount;
						}
						else
						{
							fraction = 1f - (float)(displayedBefore + 1) / (float)displayedCount;
						}
					}
				}
				float shiftX = Host.view3D.StepX * ((float)depth + fraction);
				float shiftY = Host.view3D.StepY * ((float)depth + fraction);
				offset.X = shiftX;
				offset.Y = shiftY;
			}
			else if (Group.Chart.ChartGroups.ChartGroupsCollection.IndexOfGroup(Group) != 0)
			{
				offset.X = Host.view3D.OffsetX;
				offset.Y = Host.view3D.OffsetY;
			}
		}
		return offset;
	}

	/// <summary>
	/// The base bounds are re-centred on a square of the stored size and clipped to Host.Bounds.
	/// For example, a 10x10 box at (0,0) with size 6 becomes (2,2,6,6). An index outside
	/// markerSizes throws before any field is changed, and the catch then returns the base bounds.
	/// </summary>
	public override RectangleF GetSymbolBounds(int seriesIndex, int pointIndex)
	{
		RectangleF result = base.GetSymbolBounds(seriesIndex, pointIndex);
		if (markerSizes != null && !result.IsEmpty)
		{
			try
			{
				int[] sizes = markerSizes[seriesIndex];
				if (sizes != null)
				{
					int size = 0;
					if (markerSizes[seriesIndex] != null)
					{
						size = sizes[pointIndex];
					}
					if (size > 0)
					{
						result.X += (result.Width - (float)size) / 2f;
						result.Y += (result.Height - (float)size) / 2f;
						result.Width = size;
						result.Height = size;
						result.Intersect(Host.Bounds);
					}
				}
				return result;
			}
			catch
			{
				return result;
			}
		}
		return result;
	}

	/// <summary>
	/// Passes the point and the centre of the host's plot edges to GetNormalizedDirection and
	/// returns its result; an invalid point gives EmptyCoord.
	/// </summary>
	public override DataPoint GetCoordinate(int seriesIndex, int pointIndex)
	{
		ChartPanel host = Host;
		DataPoint point = GetCoordFromPoint(seriesIndex, pointIndex);
		if (!IsValidCoord(point))
		{
			return EmptyCoord;
		}
		DataPoint center = new DataPoint((host.LeftEdge + host.RightEdge) / 2, (host.TopEdge + host.BottomEdge) / 2);
		center = GetNormalizedDirection(point.X, point.Y, center.X, center.Y);
		return center;
	}

	/// <summary>
	/// Returns a unit vector perpendicular to the line from the nearest valid neighbour before the
	/// point to the nearest valid neighbour after it. When neither neighbour exists, both stay
	/// EmptyCoord, compare equal, and EmptyCoord is returned. A missing neighbour is replaced by
	/// the point itself.
	/// </summary>
	public override DataPoint GetOffsetCoord(int seriesIndex, int pointIndex)
	{
		DataPoint point = GetCoordFromPoint(seriesIndex, pointIndex);
		if (!IsValidCoord(point))
		{
			return EmptyCoord;
		}
		DataPoint previous = EmptyCoord;
		int index = pointIndex;
		while (index > 0 && !IsValidCoord(previous))
		{
			index--;
			previous = GetCoordFromPoint(seriesIndex, index);
		}
		DataPoint next = EmptyCoord;
		int nextIndex = pointIndex;
		int lastIndex = GetSeries(seriesIndex).PointData.Length - 1;
		while (nextIndex < lastIndex && !IsValidCoord(next))
		{
			nextIndex++;
			next = GetCoordFromPoint(seriesIndex, nextIndex);
		}
		if (previous.IsEqualTo(next))
		{
			return EmptyCoord;
		}
		if (!IsValidCoord(previous))
		{
			previous = point;
		}
		else if (!IsValidCoord(next))
		{
			next = point;
		}
		next.X -= previous.X;
		next.Y -= previous.Y;
		// The normal is turned toward the side the point lies on. For example, previous (0,0),
		// next (2,0) and point (1,1): the base angle is 0 and the angle to the point is π/4 ≥ 0,
		// so the result is π/2, that is (0,1).
		double angle = Math.Atan2(next.Y, next.X);
		if (Math.Atan2(point.Y - previous.Y, point.X - previous.X) >= angle)
		{
			angle += Math.PI / 2.0;
		}
		else
		{
			angle -= Math.PI / 2.0;
		}
		point.X = Math.Cos(angle);
		point.Y = Math.Sin(angle);
		return point;
	}

	/// <summary>
	/// Searches ExtraPoints for the entry nearest the mouse, optionally limited to one series.
	/// XandYCoord compares squared pixel deltas. XCoord and YCoord compare absolute data
	/// differences that are scaled to pixels only at the end. On success seriesIndex is set, and
	/// pointIndex is the index in the series' PointData whose X matches the winning entry; it stays
	/// -1 if none matches.
	/// </summary>
	public virtual bool FindNearestPoint(int x, int y, CoordinateFocusEnum focus, ref int seriesIndex, out int pointIndex, out int distance)
	{
		bool result = false;
		pointIndex = -1;
		distance = -1;
		DataPoint coord = GetCoordAt(x, y);
		DataPoint delta = EmptyCoord;
		double minDistance = double.MaxValue;
		double currentDistance = 0.0;
		// The mode is 0 until the first accepted entry is examined. It then becomes 1 if that
		// series uses intervals and is not drawn as a FrequencyGraph, or -1 otherwise, and it is
		// not tested again after that.
		int histogramState = 0;
		int nearest = -1;
		int count = ExtraPoints.Count;
		SeriesPoint point = null;
		for (int i = 0; i < count; i++)
		{
			point = ExtraPoints[i];
			if (point.Index < 0 || point.Index >= SeriesItems.Count || (seriesIndex >= 0 && point.Index != seriesIndex))
			{
				continue;
			}
			// 3D bars are drawn shifted per series, so the mouse is shifted back by that series'
			// offset before it is turned into data values.
			if (Host.view3D.IsDepthVisible && Group.Is3DActive && Group.ChartType == Chart2DTypeEnum.Bar)
			{
				PointF offset = GetSeriesOffset3D(point.Index);
				coord = GetCoordAt((int)((float)x - offset.X), (int)((float)y - offset.Y));
			}
			if (histogramState >= 0)
			{
				ChartDataSeries series = SeriesItems[point.Index];
				if (series.UsesIntervals && series.Histogram.DisplayType != DisplayTypeEnum.FrequencyGraph)
				{
					histogramState = 1;
					int first = i;
					int end;
					// Collects the run of consecutive entries that belong to the same series as
					// one set of bin edges.
					for (end = i + 1; end < count; end++)
					{
						SeriesPoint next = ExtraPoints[end];
						if (next.Index != point.Index)
						{
							break;
						}
					}
					DataPoint[] points = new DataPoint[end - i];
					int pos = 0;
					while (i < end)
					{
						SeriesPoint item = ExtraPoints[i];
						points[pos].X = item.X;
						points[pos].Y = item.Y;
						pos++;
						i++;
					}
					// The copy loop leaves i on the first entry of the next run; stepping back one
					// lets the for loop's increment land there. When the run reaches the end of
					// the list, i stays at count and the loop ends.
					if (i > 0 && i < count)
					{
						i--;
					}
					// A hit inside a bar is tested again against the series' full PointData with X
					// focus, and that answer is returned at once with distance 0.
					if (HitHistogramBar(coord, series, focus, points, point.Index, ref pointIndex, ref distance))
					{
						seriesIndex = point.Index;
						points = series.PointData.GetPoints();
						return HitHistogramBar(coord, series, CoordinateFocusEnum.XCoord, points, seriesIndex, ref pointIndex, ref distance);
					}
					if (!FindNearestHistogramEdge(x, y, series, coord, point.Index, focus, points, ref minDistance, ref end, ref pointIndex, true))
					{
						continue;
					}
					// The edge search returns an index relative to the run, so the run's start is
					// added to turn it into an ExtraPoints position.
					nearest = first + pointIndex;
					result = true;
					continue;
				}
				histogramState = -1;
			}
			if (!IsValueInRange(point.X, point.Y))
			{
				continue;
			}
			switch (focus)
			{
			case CoordinateFocusEnum.XandYCoord:
				if (SwapAxes)
				{
					if (LogScaleX)
					{
						delta.X = (point.Y - ToAxisX(coord.Y)) * ScaleX;
					}
					else
					{
						delta.X = (point.Y - coord.Y) * ScaleX;
					}
					if (LogScaleY)
					{
						delta.Y = (point.X - ToAxisY(coord.X)) * ScaleY;
					}
					else
					{
						delta.Y = (point.X - coord.X) * ScaleY;
					}
				}
				else
				{
					if (LogScaleX)
					{
						delta.X = (point.X - ToAxisX(coord.X)) * ScaleX;
					}
					else
					{
						delta.X = (point.X - coord.X) * ScaleX;
					}
					if (LogScaleY)
					{
						delta.Y = (point.Y - ToAxisY(coord.Y)) * ScaleY;
					}
					else
					{
						delta.Y = (point.Y - coord.Y) * ScaleY;
					}
				}
				currentDistance = delta.X * delta.X + delta.Y * delta.Y;
				break;
			case CoordinateFocusEnum.XCoord:
				if (LogScaleX)
				{
					currentDistance = Math.Abs(point.X - ToAxisX(coord.X));
				}
				else
				{
					currentDistance = Math.Abs(point.X - coord.X);
				}
				break;
			case CoordinateFocusEnum.YCoord:
				if (LogScaleY)
				{
					currentDistance = Math.Abs(point.Y - ToAxisY(coord.Y));
				}
				else
				{
					currentDistance = Math.Abs(point.Y - coord.Y);
				}
				break;
			}
			if (currentDistance < minDistance)
			{
				nearest = i;
				minDistance = currentDistance;
				result = true;
			}
		}
		if (result)
		{
			switch (focus)
			{
			case CoordinateFocusEnum.XandYCoord:
				minDistance = Math.Sqrt(minDistance);
				break;
			case CoordinateFocusEnum.XCoord:
				// Single-axis differences are in data units, so they are scaled to pixels by the
				// device axis that carries them. For example, 3 data units with ScaleX 2 gives 6.
				minDistance = ((!SwapAxes) ? Math.Abs(ScaleX * minDistance) : Math.Abs(ScaleY * minDistance));
				break;
			case CoordinateFocusEnum.YCoord:
				minDistance = ((!SwapAxes) ? Math.Abs(ScaleY * minDistance) : Math.Abs(ScaleX * minDistance));
				break;
			}
			distance = (int)Math.Round(minDistance);
		}
		if (nearest < 0 || nearest >= ExtraPoints.Count)
		{
			return result;
		}
		point = ExtraPoints[nearest];
		seriesIndex = point.Index;
		ChartDataSeries nearestSeries = SeriesItems[seriesIndex];
		DataPoint[] seriesPoints = nearestSeries.PointData.GetPoints();
		// For interval series, a FrequencyGraph is matched against its step points. Any other
		// display mode resolves pointIndex through the edge search on the full data and returns
		// without the X-match loop.
		if (histogramState > 0)
		{
			if (nearestSeries.Histogram.DisplayType.Equals(DisplayTypeEnum.FrequencyGraph))
			{
				seriesPoints = Chart2DRenderer.ToStepPoints(seriesPoints, nearestSeries);
			}
			else
			{
				nearest = seriesIndex;
				FindNearestHistogramEdge(x, y, nearestSeries, coord, seriesIndex, CoordinateFocusEnum.XCoord, seriesPoints, ref minDistance, ref nearest, ref pointIndex, false);
				return result;
			}
		}
		int length = seriesPoints.Length;
		for (nearest = 0; nearest < length; nearest++)
		{
			if (seriesPoints[nearest].X == point.X && IsInRange2(point.X, point.Y))
			{
				pointIndex = nearest;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Treats consecutive points as bin edges with the lower Y limit as the bar base. With edges at
	/// X 0, 10 and 20, coord.X 15 falls strictly inside bin 1. With Y focus, a bar is hit when
	/// coord.Y lies between 0 and the bar's height. The first hit sets pointIndex and a distance of
	/// 0; the last point only closes the previous bin.
	/// </summary>
	private bool HitHistogramBar(DataPoint coord, ChartDataSeries series, CoordinateFocusEnum focus, DataPoint[] points, int seriesIndex, ref int pointIndex, ref int distance)
	{
		double baseline = YAxis.Minimum;
		if (points == null)
		{
			return false;
		}
		if (focus.Equals(CoordinateFocusEnum.YCoord))
		{
			if (coord.Y < baseline)
			{
				return false;
			}
		}
		else if (coord.X < points[0].X || coord.X > points[points.Length - 1].X)
		{
			return false;
		}
		bool hit = false;
		for (int i = 0; i < points.Length - 1; i++)
		{
			if (!IsInRange2(points[i].X, points[i].Y))
			{
				continue;
			}
			if (focus.Equals(CoordinateFocusEnum.YCoord))
			{
				hit = coord.Y >= 0.0 && coord.Y <= points[i].Y;
			}
			else if (coord.X > points[i].X && coord.X < points[i + 1].X)
			{
				if (focus.Equals(CoordinateFocusEnum.XCoord))
				{
					hit = true;
				}
				else if (focus.Equals(CoordinateFocusEnum.XandYCoord))
				{
					hit = coord.Y >= baseline && coord.Y <= points[i].Y;
				}
			}
			if (hit)
			{
				pointIndex = i;
				distance = 0;
				break;
			}
		}
		return hit;
	}

	/// <summary>
	/// Measures the pixel distance from the mouse to two polylines: the step outline from
	/// ToStepPoints, and a baseline copy in which every point after the first is moved down to the
	/// lower Y limit. The nearer one wins, and its distance is converted into the caller's units
	/// before it is compared with minDistance.
	/// </summary>
	private bool FindNearestHistogramEdge(int x, int y, ChartDataSeries series, DataPoint coord, int seriesIndex, CoordinateFocusEnum focus, DataPoint[] points, ref double minDistance, ref int nearestSeries, ref int nearestPoint, bool keepSegmentIndex)
	{
		bool result = false;
		if (points == null)
		{
			return false;
		}
		double baseline = YAxis.Minimum;
		DataPoint[] baselinePoints = (DataPoint[])points.Clone();
		for (int i = 1; i < baselinePoints.Length; i++)
		{
			baselinePoints[i].Y = baseline;
		}
		points = Chart2DRenderer.ToStepPoints(points, series);
		int stepSegment = -1;
		int baselineSegment = -1;
		double stepDistance = double.MaxValue;
		double baselineDistance = double.MaxValue;
		if (!GetMinDistanceOnSeries(x, y, series, baselinePoints, ref baselineDistance, ref baselineSegment))
		{
			baselineDistance = double.MaxValue;
		}
		if (!GetMinDistanceOnSeries(x, y, series, points, ref stepDistance, ref stepSegment))
		{
			stepDistance = double.MaxValue;
		}
		if (stepDistance < baselineDistance)
		{
			if (!keepSegmentIndex)
			{
				// Turns the step-segment index back into a data index. An even segment s gives
				// s/2. An odd one gives (s+1)/2 when the mouse lies at or left of that segment's
				// start, and s/2 otherwise; for example, s 3 gives 2 or 1.
				if ((stepSegment & 1) == 0)
				{
					stepSegment /= 2;
				}
				else if (coord.X <= points[stepSegment].X)
				{
					stepSegment = (stepSegment + 1) / 2;
				}
				else
				{
					stepSegment /= 2;
				}
			}
		}
		else
		{
			stepDistance = baselineDistance;
			stepSegment = baselineSegment;
		}
		// The callers keep a squared pixel distance for XandYCoord and data units for single-axis
		// focus, so the pixel result is squared or divided by the scale to match. A zero scale
		// gives MaxValue, so that edge can never win.
		switch (focus)
		{
		case CoordinateFocusEnum.XandYCoord:
			stepDistance *= stepDistance;
			break;
		case CoordinateFocusEnum.XCoord:
			stepDistance = ((!SwapAxes) ? ((ScaleX == 0.0) ? double.MaxValue : (stepDistance / ScaleX)) : ((ScaleY == 0.0) ? double.MaxValue : (stepDistance / ScaleY)));
			break;
		case CoordinateFocusEnum.YCoord:
			stepDistance = ((!SwapAxes) ? ((ScaleY == 0.0) ? double.MaxValue : (stepDistance / ScaleY)) : ((ScaleX == 0.0) ? double.MaxValue : (stepDistance / ScaleX)));
			break;
		}
		if (stepDistance < minDistance)
		{
			nearestSeries = seriesIndex;
			nearestPoint = stepSegment;
			minDistance = stepDistance;
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Without ExtraPoints, scans each displayed series, or only the requested one when seriesIndex
	/// is valid. Histogram and SteppedFrequencyGraph series are tested as bars first and then by
	/// their edges. Other interval series are compared through their step points. Holes and
	/// out-of-range points are skipped.
	/// </summary>
	public override bool HitTestFocus(int x, int y, CoordinateFocusEnum focus, ref int seriesIndex, out int pointIndex, out int distance)
	{
		if (ExtraPoints != null)
		{
			return FindNearestPoint(x, y, focus, ref seriesIndex, out pointIndex, out distance);
		}
		bool result = false;
		pointIndex = -1;
		distance = -1;
		DataPoint delta = EmptyCoord;
		double minDistance = double.MaxValue;
		double currentDistance = 0.0;
		int count = SeriesItems.Count;
		// With 3D depth the coordinate depends on the series offset, so here it is only a
		// placeholder and is recomputed inside the loop.
		DataPoint coord = ((!Group.Is3DActive || !Host.view3D.IsDepthVisible) ? GetCoordAt(x, y) : DataPoint.Origin);
		int current = 0;
		if (seriesIndex >= 0 && seriesIndex < count)
		{
			current = seriesIndex;
			count = seriesIndex + 1;
		}
		while (current < count)
		{
			PointF offset = PointF.Empty;
			if (Group.Is3DActive && Host.view3D.IsDepthVisible)
			{
				offset = GetSeriesOffset3D(current);
				coord = GetCoordAt((int)((float)x - offset.X), (int)((float)y - offset.Y));
			}
			ChartDataSeries series = SeriesItems[current];
			if (!IsDisplayed(series))
			{
				current++;
				continue;
			}
			DataPoint[] points = series.PointData.GetPoints();
			if (series.UsesIntervals)
			{
				DisplayTypeEnum displayType = series.Histogram.DisplayType;
				if (displayType.Equals(DisplayTypeEnum.Histogram) || displayType.Equals(DisplayTypeEnum.SteppedFrequencyGraph))
				{
					// A direct bar hit returns at once with distance 0, ending the search over the
					// remaining series.
					if (HitHistogramBar(coord, series, focus, points, current, ref pointIndex, ref distance))
					{
						seriesIndex = current;
						return true;
					}
					if (!FindNearestHistogramEdge(x, y, series, coord, current, focus, points, ref minDistance, ref seriesIndex, ref pointIndex, false))
					{
						current++;
						continue;
					}
					result = true;
					current++;
					continue;
				}
				points = Chart2DRenderer.ToStepPoints(points, series);
			}
			int length = points.Length;
			for (int i = 0; i < length; i++)
			{
				DataPoint point = points[i];
				if (series.IsHole(point.X) || series.IsHole(point.Y) || !IsInRange2(point.X, point.Y))
				{
					continue;
				}
				switch (focus)
				{
				case CoordinateFocusEnum.XandYCoord:
					if (SwapAxes)
					{
						if (LogScaleX)
						{
							// On log axes the difference is taken as a ratio, point divided by
							// mouse value, and passed through ToAxisX or ToAxisY, not subtracted.
							delta.X = ToAxisX(point.Y / coord.Y) * ScaleX;
						}
						else
						{
							delta.X = (point.Y - coord.Y) * ScaleX;
						}
						if (LogScaleY)
						{
							delta.Y = ToAxisY(point.X / coord.X) * ScaleY;
						}
						else
						{
							delta.Y = (point.X - coord.X) * ScaleY;
						}
					}
					else
					{
						if (LogScaleX)
						{
							delta.X = ToAxisX(point.X / coord.X) * ScaleX;
						}
						else
						{
							delta.X = (point.X - coord.X) * ScaleX;
						}
						if (LogScaleY)
						{
							delta.Y = ToAxisY(point.Y / coord.Y) * ScaleY;
						}
						else
						{
							delta.Y = (point.Y - coord.Y) * ScaleY;
						}
					}
					currentDistance = delta.X * delta.X + delta.Y * delta.Y;
					break;
				case CoordinateFocusEnum.XCoord:
					if (LogScaleX)
					{
						currentDistance = Math.Abs(ToAxisX(point.X / coord.X));
					}
					else
					{
						currentDistance = Math.Abs(point.X - coord.X);
					}
					break;
				case CoordinateFocusEnum.YCoord:
					if (LogScaleY)
					{
						currentDistance = Math.Abs(ToAxisY(point.Y / coord.Y));
					}
					else
					{
						currentDistance = Math.Abs(point.Y - coord.Y);
					}
					break;
				}
				if (currentDistance < minDistance)
				{
					seriesIndex = current;
					pointIndex = i;
					minDistance = currentDistance;
					result = true;
				}
			}
			current++;
		}
		if (result)
		{
			switch (focus)
			{
			case CoordinateFocusEnum.XandYCoord:
				minDistance = Math.Sqrt(minDistance);
				break;
			case CoordinateFocusEnum.XCoord:
				minDistance = ((!SwapAxes) ? Math.Abs(ScaleX * minDistance) : Math.Abs(ScaleY * minDistance));
				break;
			case CoordinateFocusEnum.YCoord:
				minDistance = ((!SwapAxes) ? Math.Abs(ScaleY * minDistance) : Math.Abs(ScaleX * minDistance));
				break;
			}
			distance = (int)Math.Round(minDistance);
		}
		return result;
	}

	/// <summary>
	/// minDistance is a running minimum shared with the caller, so this returns true only when the
	/// series comes closer than every series measured before it. Step charts drop their hole points
	/// first; other interval series are measured along their step points.
	/// </summary>
	public bool GetDistanceToSeries(int x, int y, int seriesIndex, ref double minDistance)
	{
		bool result = false;
		int segmentIndex = -1;
		ChartDataSeries series = SeriesItems[seriesIndex];
		if (IsDisplayed(series))
		{
			DataPoint[] points = series.PointData.GetPoints();
			if (Group.ChartType == Chart2DTypeEnum.Step)
			{
				points = XySeriesRenderer.TrimForHoles(points, series);
			}
			else if (series.UsesIntervals)
			{
				points = Chart2DRenderer.ToStepPoints(points, series);
			}
			result = GetMinDistanceOnSeries(x, y, series, points, ref minDistance, ref segmentIndex);
		}
		return result;
	}

	/// <summary>
	/// Converts each consecutive pair of points to device pixels, adds the series' 3D offset, and
	/// keeps the segment closest to (x, y). A hole at one end collapses the segment onto its other
	/// end, and a segment with holes at both ends is skipped. segmentIndex is the index of the
	/// segment's first point.
	/// </summary>
	public bool GetMinDistanceOnSeries(int x, int y, ChartDataSeries series, DataPoint[] points, ref double minDistance, ref int segmentIndex)
	{
		bool result = false;
		int length = points.Length;
		PointF offset = GetSeriesOffset3D(SeriesItems.IndexOf(series));
		for (int i = 0; i < length - 1; i++)
		{
			DataPoint start = points[i];
			DataPoint end = points[i + 1];
			bool startIsHole = series.IsHole(start.X) || series.IsHole(start.Y);
			bool endIsHole = series.IsHole(end.X) || series.IsHole(end.Y);
			if (startIsHole && !endIsHole)
			{
				start = end;
			}
			else if (!startIsHole && endIsHole)
			{
				end = start;
			}
			if (startIsHole && endIsHole)
			{
				continue;
			}
			// When the axes are swapped, device X is built from data Y and device Y from data X,
			// using the device-ordered scales and offsets.
			if (SwapAxes)
			{
				double startX = start.X;
				double endX = end.X;
				if (LogScaleY)
				{
					start.X = ToAxisX(start.Y) * ScaleX + OffsetX;
					end.X = ToAxisX(end.Y) * ScaleX + OffsetX;
				}
				else
				{
					start.X = start.Y * ScaleX + OffsetX;
					end.X = end.Y * ScaleX + OffsetX;
				}
				if (LogScaleX)
				{
					start.Y = ToAxisY(startX) * ScaleY + OffsetY;
					end.Y = ToAxisY(endX) * ScaleY + OffsetY;
				}
				else
				{
					start.Y = startX * ScaleY + OffsetY;
					end.Y = endX * ScaleY + OffsetY;
				}
			}
			else
			{
				if (LogScaleX)
				{
					start.X = ToAxisX(start.X) * ScaleX + OffsetX;
					end.X = ToAxisX(end.X) * ScaleX + OffsetX;
				}
				else
				{
					start.X = start.X * ScaleX + OffsetX;
					end.X = end.X * ScaleX + OffsetX;
				}
				if (LogScaleY)
				{
					start.Y = ToAxisY(start.Y) * ScaleY + OffsetY;
					end.Y = ToAxisY(end.Y) * ScaleY + OffsetY;
				}
				else
				{
					start.Y = start.Y * ScaleY + OffsetY;
					end.Y = end.Y * ScaleY + OffsetY;
				}
			}
			if (!offset.IsEmpty)
			{
				start.X += offset.X;
				start.Y += offset.Y;
				end.X += offset.X;
				end.Y += offset.Y;
			}
			double segmentDistance = ChartMath.DistanceFromPointToSegment(start.X, start.Y, end.X, end.Y, x, y);
			if (segmentDistance < minDistance)
			{
				minDistance = segmentDistance;
				segmentIndex = i;
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// Consecutive ExtraPoints entries of the same series form the segments. Pairs that cross a
	/// series boundary, hold an invalid series index, or belong to a series other than the one
	/// requested are skipped, as is any segment with a hole at either end.
	/// </summary>
	public bool FindNearestSegment(int x, int y, ref int seriesIndex, out int distance)
	{
		bool result = false;
		int requestedSeries = seriesIndex;
		distance = -1;
		double minDistance = double.MaxValue;
		double segmentDistance = 0.0;
		int count = ExtraPoints.Count;
		SeriesPoint point = null;
		SeriesPoint nextPoint = null;
		for (int i = 0; i < count - 1; i++)
		{
			point = ExtraPoints[i];
			nextPoint = ExtraPoints[i + 1];
			if (point.Index != nextPoint.Index || point.Index < 0 || point.Index >= SeriesItems.Count || nextPoint.Index < 0 || nextPoint.Index >= SeriesItems.Count || (requestedSeries >= 0 && point.Index != requestedSeries))
			{
				continue;
			}
			ChartDataSeries series = SeriesItems[point.Index];
			if (!series.IsHole(point.X) && !series.IsHole(point.Y) && !series.IsHole(nextPoint.X) && !series.IsHole(nextPoint.Y))
			{
				DataPoint start = DataPoint.Origin;
				DataPoint end = DataPoint.Origin;
				if (SwapAxes)
				{
					if (LogScaleX)
					{
						start.X = point.Y * ScaleX + OffsetX;
						end.X = nextPoint.Y * ScaleX + OffsetX;
					}
					else
					{
						start.X = point.Y * ScaleX + OffsetX;
						end.X = nextPoint.Y * ScaleX + OffsetX;
					}
					if (LogScaleY)
					{
						start.Y = point.X * ScaleY + OffsetY;
						end.Y = nextPoint.X * ScaleY + OffsetY;
					}
					else
					{
						start.Y = point.X * ScaleY + OffsetY;
						end.Y = nextPoint.X * ScaleY + OffsetY;
					}
				}
				else
				{
					if (LogScaleX)
					{
						start.X = point.X * ScaleX + OffsetX;
						end.X = nextPoint.X * ScaleX + OffsetX;
					}
					else
					{
						start.X = point.X * ScaleX + OffsetX;
						end.X = nextPoint.X * ScaleX + OffsetX;
					}
					if (LogScaleY)
					{
						start.Y = point.Y * ScaleY + OffsetY;
						end.Y = nextPoint.Y * ScaleY + OffsetY;
					}
					else
					{
						start.Y = point.Y * ScaleY + OffsetY;
						end.Y = nextPoint.Y * ScaleY + OffsetY;
					}
				}
				segmentDistance = ChartMath.DistanceFromPointToSegment(start.X, start.Y, end.X, end.Y, x, y);
				if (segmentDistance < minDistance)
				{
					seriesIndex = point.Index;
					minDistance = segmentDistance;
					result = true;
				}
			}
		}
		if (result)
		{
			distance = (int)Math.Round(minDistance);
		}
		return result;
	}

	/// <summary>
	/// Without ExtraPoints, measures each series, or only the requested one, against a shared
	/// running minimum. seriesIndex therefore ends as the series that last improved the minimum,
	/// and distance is the rounded pixel distance to it.
	/// </summary>
	public override bool HitTest(int x, int y, ref int seriesIndex, out int distance)
	{
		if (ExtraPoints != null)
		{
			return FindNearestSegment(x, y, ref seriesIndex, out distance);
		}
		bool result = false;
		distance = -1;
		double minDistance = double.MaxValue;
		int count = SeriesItems.Count;
		int current = 0;
		if (seriesIndex >= 0 && seriesIndex < count)
		{
			current = seriesIndex;
			count = seriesIndex + 1;
		}
		while (current < count)
		{
			if (GetDistanceToSeries(x, y, current, ref minDistance))
			{
				result = true;
				seriesIndex = current;
			}
			current++;
		}
		if (result)
		{
			distance = (int)Math.Round(minDistance);
		}
		return result;
	}

	/// <summary>
	/// In 3D the point moves right by StepX * depth and up by StepY * depth, with Y subtracted. For
	/// example, depth 2 and StepX 5 adds 10 to X.
	/// </summary>
	protected DataPoint ApplyBarOffset(DataPoint point)
	{
		if (Group.Is3DActive)
		{
			int depth = Host.view3D.GroupCount - Host.CountGroupsAbove(Group) - 1;
			float shiftX = Host.view3D.StepX * (float)depth;
			float shiftY = Host.view3D.StepY * (float)depth;
			point.X += shiftX;
			point.Y -= shiftY;
		}
		return point;
	}

	public override int GetPointCount()
	{
		if (PointSets != null)
		{
			return PointSets.Count;
		}
		return 0;
	}

	public override Point GetPoint(int index)
	{
		if (PointSets != null)
		{
			return PointSets[index].ToPoint();
		}
		return Point.Empty;
	}

	/// <summary>
	/// Returns the outline of a cached shape, or null when there are no shapes or the index is
	/// outside them.
	/// </summary>
	public override PointF[] GetPoints(int index)
	{
		if (PointSets != null && index >= 0 && index < PointSets.Count)
		{
			return PointSets[index].GetOutline();
		}
		return null;
	}

	/// <summary>
	/// Counts the Pending records for the series. Every item in Pending is cast to SeriesPointData,
	/// so any other item type throws.
	/// </summary>
	public override int GetSegmentCount(int seriesIndex)
	{
		int count = 0;
		if (Pending != null)
		{
			foreach (object item in Pending)
			{
				Chart2DRenderer.SeriesPointData data = (Chart2DRenderer.SeriesPointData)item;
				if (data.SeriesIndex == seriesIndex)
				{
					count++;
				}
			}
		}
		return count;
	}

	/// <summary>
	/// Returns the first Pending record that matches both indices, or null when none matches.
	/// GetValues and GetLimits read its X and Y value arrays.
	/// </summary>
	private Chart2DRenderer.SeriesPointData FindPointData(int seriesIndex, int pointIndex)
	{
		if (Pending != null)
		{
			foreach (Chart2DRenderer.SeriesPointData item in Pending)
			{
				if (item.SeriesIndex == seriesIndex && item.PointIndex == pointIndex)
				{
					return item;
				}
			}
		}
		return null;
	}

	public override double[] GetValues(int seriesIndex, int pointIndex)
	{
		Chart2DRenderer.SeriesPointData data = FindPointData(seriesIndex, pointIndex);
		if (data != null)
		{
			return data.XValues;
		}
		return null;
	}

	public override double[] GetLimits(int seriesIndex, int pointIndex)
	{
		Chart2DRenderer.SeriesPointData data = FindPointData(seriesIndex, pointIndex);
		if (data != null)
		{
			return data.YValues;
		}
		return null;
	}
}
