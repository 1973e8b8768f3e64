/*
 * Draws one chart group's XY-type series (plain XY, step and bubble plots) onto a GDI+ Graphics.
 * Series are drawn either directly as 2D lines and markers or, when the 3D depth view is on for a
 * non-bubble group that uses 3D, saved as per-series segment lists that a second pass turns into
 * offset blocks. Render drives the whole path: it sets the clip and the pixel transform, then
 * takes each series through filtering, step expansion, log scaling and optional stacking before
 * handing it to the line, spline, Bezier, clipped or styled drawing helpers. PrepareYValues fills
 * the bubble range fields that TransformBubbleSize reads, so it runs before any bubble marker is
 * sized. When SuppressFills is set, shapes are collected into a FillCollection and painted
 * together at the end instead of going straight to the Graphics.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using C1.Win.C1Chart;

[TypeConverter(typeof(C1.Win.C1ChartBase.c1ChartTypeConverter))]
internal class XySeriesRenderer : SeriesRenderer
{
	public XySeriesRenderer(ChartPanel chartPanel, ChartGroup chartGroup)
		: base(chartPanel, chartGroup)
	{ }

	/// <summary>
	/// Read from the owning group on every access, so the three Is... flags below follow the
	/// group's current chart type rather than a value captured at construction.
	/// </summary>
	internal Chart2DTypeEnum ChartType
	{ get { return Group.ChartType; } }

	internal bool IsXyPlot
	{ get { return ChartType == Chart2DTypeEnum.XYPlot; } }

	internal bool IsBubblePlot
	{ get { return ChartType == Chart2DTypeEnum.Bubble; } }

	internal bool IsStepPlot
	{ get { return ChartType == Chart2DTypeEnum.Step; } }

	/// <summary>
	/// Bubble-size statistics across all series, written by PrepareYValues and read by
	/// TransformBubbleSize during the same Render.
	/// </summary>
	private double YValMax = 0.0;
	private double YValMin = 0.0;
	private double YValRange = 0.0;

	/// <summary>
	/// Group bubble settings; TransformBubbleSize treats the minimum and the range as percentages
	/// of the smaller canvas side.
	/// </summary>
	internal double BubbleMaxSize
	{ get { return Group.Bubble.MaximumSize; } }

	internal double BubbleMinSize
	{ get { return Group.Bubble.MinimumSize; } }

	internal double BubbleScale
	{ get { return Group.Bubble.SizeRange; } }


	/// <summary>
	/// Maps a bubble's size value to a pixel diameter: normalise against YValMin and YValRange to
	/// 0..1, multiply by BubbleScale, add BubbleMinSize, then take that many percent of the smaller
	/// canvas side. Example: min 10, range 40, value 30 gives 0.5; scale 20 and minimum 5 give 15;
	/// on a 400x300 canvas that is 15 * 3 = 45 pixels.
	/// </summary>
	private int TransformBubbleSize(double aVal)
	{// bubble chart, YVal = size
		aVal -= YValMin;
		// A range this close to zero means every bubble has the same size value; dividing by it
		// would blow up, so each bubble takes the midpoint 0.5 instead.
		if (YValRange < 1e-323)
			aVal = 0.50; //YValRange = all same size
		else
			aVal /= YValRange;
		// now between 0 and 1.0
		aVal *= BubbleScale;
		aVal += BubbleMinSize;
		Size aSize = Canvas.Size;
		double BestDimension;
		if (aSize.Width < aSize.Height)
			BestDimension = aSize.Width;
		else
			BestDimension = aSize.Height;
		// compute percent on the basis of the smaller size
		aVal *= BestDimension / 100.0;
		// Math.Round on a double rounds a .5 midpoint to the even integer.
		return (int)Math.Round(aVal);
	}

	/// <summary>
	/// Convenience overload for callers that do not need the map from output indexes back to source
	/// indexes.
	/// </summary>
	internal static DataPoint[] TrimForHoles(DataPoint[] int_old, ChartDataSeries cds)
	{
		int[] new_old = null;
		return TrimForHoles(int_old, cds, ref new_old);
	}

	/// <summary>
	/// Expands points into a step path: after each point it inserts a corner with the next point's
	/// X and the current Y, so n points become 2n-1. Example: (0,1),(2,3),(5,4) becomes
	/// (0,1),(2,1),(2,3),(5,3),(5,4), and the map is [0,-1,1,-1,2], with -1 marking inserted
	/// corners. With ExcludeHoles, hole points are dropped first and the map refers to positions in
	/// the untrimmed input.
	/// </summary>
	internal static DataPoint[] TrimForHoles(DataPoint[] int_old, ChartDataSeries cds, ref int[] newIndex2OldIndex)
	{
		// Null or single-point input comes back unchanged, and newIndex2OldIndex is not assigned,
		// so the caller's map can stay null.
		if (int_old == null || int_old.Length < 2)
			return int_old;
		int iii;
		int nnn = 0;
		int[] int2old = null;
		// First pass only counts points whose X or Y is a hole, so the trimmed array can be sized
		// exactly.
		if (cds.Display.Equals(SeriesDisplayEnum.ExcludeHoles))
		{
			for (iii = 0; iii < int_old.Length; ++iii)
				if (cds.IsHole(int_old[iii].X) || cds.IsHole(int_old[iii].Y))
					++nnn;
			if (nnn > 0)
			{
				// If dropping holes would leave fewer than two points, the untouched input is
				// returned as is: no corners are inserted and the map is not assigned.
				if (int_old.Length - nnn < 2)
					return int_old;
				DataPoint[] old_new = new DataPoint[int_old.Length - nnn];
				int2old = new int[int_old.Length - nnn];
				iii = 0;
				nnn = 0;
				for (; iii < int_old.Length; ++iii)
					if (!cds.IsHole(int_old[iii].X) && !cds.IsHole(int_old[iii].Y))
					{
						// int2old records each kept point's original position, so the map written
						// below points at source indexes rather than trimmed ones.
						int2old[nnn] = iii;
						old_new[nnn++] = int_old[iii];
					}
				int_old = old_new;
			}
		}
		DataPoint[] int_new = new DataPoint[int_old.Length * 2 - 1];
		newIndex2OldIndex = new int[int_new.Length];
		for (iii = 0, nnn = 0; iii < int_old.Length - 1; ++iii)
		{
			newIndex2OldIndex[nnn] = int2old == null ? iii : int2old[iii];
			int_new[nnn++] = int_old[iii];
			newIndex2OldIndex[nnn] = -1;
			// When the current X is a hole, the corner gets the hole value as its Y, so the corner
			// also counts as a hole downstream.
			if (cds.IsHole(int_old[iii].X))
				int_new[nnn++] = new DataPoint(int_old[iii + 1].X, cds.HoleValue);
			else
				int_new[nnn++] = new DataPoint(int_old[iii + 1].X, int_old[iii].Y);
		}
		// The last point has no following corner, so it is written after the loop; nnn is now
		// 2n-2, the final slot.
		newIndex2OldIndex[nnn] = int2old == null ? int_old.Length - 1 : int2old[int_old.Length - 1];
		int_new[nnn] = int_old[int_old.Length - 1];
		return int_new;
	}

	/// <summary>
	/// For bubble charts only, finds the minimum and maximum bubble size (matrix row 2) over every
	/// series, skipping any point that has a hole in any coordinate. It returns false for other
	/// chart types or when no point survives; false tells Render not to set up the per-series
	/// marker size arrays.
	/// </summary>
	bool PrepareYValues(ChartData chartData)
	{// prepare min, max, and range for bubble chart only
		bool retVal = false;
		YValMax = 0.0;
		YValMin = 0.0;
		if (!IsBubblePlot)
			return retVal;
		// Opposite sentinels ensure that the first valid value replaces both the minimum and the
		// maximum.
		double newMin = double.MaxValue;
		double newMax = double.MinValue;
		foreach (ChartDataSeries cds in chartData.SeriesList)
		{
			double[,] aPtArray = cds.GetPointMatrix();
			int rank0Len = aPtArray.GetLength(0);
			int rank1Len = aPtArray.GetLength(1);
			// Columns of the point matrix are points and rows are coordinates, so the outer loop
			// walks points and the inner loop checks each coordinate of one point.
			for (int iii = 0; iii < rank1Len; ++iii)
			{
				bool skip_it = false;
				int jjj;
				for (jjj = 0; jjj < rank0Len; ++jjj)
				{// check for hole flags in every coordinate
					if (chartData.IsHole(aPtArray[jjj, iii]))
					{
						skip_it = true;
						break;
					}
				}
				if (skip_it)
					continue;
				jjj = 2; // YVal location (bubble size)
				if (aPtArray[jjj, iii] > newMax)
					newMax = aPtArray[jjj, iii];
				if (aPtArray[jjj, iii] < newMin)
					newMin = aPtArray[jjj, iii];
			}
		}
		// If both sentinels are untouched, no point was counted; YValMax and YValMin stay zero and
		// the method returns false.
		if (newMin < double.MaxValue && newMax > double.MinValue)
		{
			YValMax = newMax;
			YValMin = newMin;
			YValRange = YValMax - YValMin;
			retVal = true;
		}
		return retVal;
	}

	/// <summary>
	/// True unless the series' cached bounding box lies wholly beyond the axis minimum or maximum
	/// on either axis; a box that only touches an axis limit still counts as in range.
	/// </summary>
	bool SeriesInRange(ChartDataSeries ds, ChartAxis XA, ChartAxis YA)
	{
		return !(ds.MinXCached > XA.Maximum || ds.MaxXCached < XA.Minimum || ds.MinYCached > YA.Maximum || ds.MaxYCached < YA.Minimum);
	}

	//===============================================================================================================================
	public override void Render(Graphics g, Rectangle r)
	{
		// Cleared first so that an invisible canvas leaves no mapper from an earlier paint on the
		// group.
		Group.Plot = null;

		if (Canvas.Visible)
		{
			// The 3D block path runs only when depth is visible, the chart is not a bubble plot
			// and the group uses 3D; in that mode every series is saved and drawn in the second
			// pass below.
			bool clipToPlotArea = Canvas.view3D.IsDepthVisible && !IsBubblePlot && Group.Use3D;
			// Restored at the end of the method, which undoes all the SetClip calls made in
			// between.
			GraphicsState gs = g.Save();

			// adjust clipping area to allow all data points lines to display
			RectangleF cipt = Layout.GetPaddedRect(Canvas.Bounds);
			// When the chart is inverted, the widening goes across X instead of Y, following the
			// swapped value axis.
			if (IsInverted)
				cipt.Inflate(1.10f, 0.0f);
			else
				cipt.Inflate(0.0f, 1.10f);
			g.SetClip(cipt);

			ChartData chartData = Group.ChartData;

			ChartAxis XA = Layout.PrimaryXAxis;
			ChartAxis YA;
			// Drawing order 0 uses the primary Y axis; any other value uses Y2.
			if (Group.DrawingOrder == 0)
				YA = Layout.PrimaryYAxis;
			else
				YA = Layout.PrimaryY2Axis;
			bool XA_log = XA.IsLogarithmic;
			bool YA_log = YA.IsLogarithmic;
			double clipminX, clipmaxX, clipminY, clipmaxY;
			// On logarithmic axes the limits are converted to log scale, so the marker loop can
			// compare them with log-scaled point coordinates.
			if (XA_log)
			{
				clipminX = XA.ToLogScale(XA.Minimum);
				clipmaxX = XA.ToLogScale(XA.Maximum);
			}
			else
			{
				clipminX = XA.Minimum;
				clipmaxX = XA.Maximum;
			}
			if (YA_log)
			{
				clipminY = YA.ToLogScale(YA.Minimum);
				clipmaxY = YA.ToLogScale(YA.Maximum);
			}
			else
			{
				clipminY = YA.Minimum;
				clipmaxY = YA.Maximum;
			}
			// The mapper is published on Group.Plot and given this render's scale and offset;
			// bubble marker sizes and stacked points are recorded into it further down.
			ChartPointMapper tools = new ChartPointMapper(Canvas, Group);
			Group.Plot = tools;
			double scaleX = XA.PixelsPerUnit;
			double scaleY = YA.PixelsPerUnit;
			double offsetX = XA.PixelOffset;
			double offsetY = YA.PixelOffset;
			tools.SetTransform(IsInverted, scaleX, scaleY, offsetX, offsetY);

			// Functions and trend lines are called with false here, before the series, and with
			// true after them, so their drawing is split around the series drawing.
			chartData.FunctionsList.PaintByDataMode(g, false);
			chartData.TrendsList.DrawFilteredTrendLines(g, Group, false);

			// True when point styles exist or highlighting is active; it turns on index maps and
			// per-point style lookups further down.
			bool any_styles = chartData.PointStylesList.Count > 0 || chartData.HighLight.HasActivation;

			// Non-null only when SuppressFills is set; shapes then go into ghedat and are painted
			// by Sizer after all series, instead of being drawn to g at once.
			FillCollection ghedat = SuppressFills ? new FillCollection() : null;

			int iCount = chartData.SeriesList.Count;
			if (iCount > 0)
			{
				// Converts data coordinates to pixel points with the same scale and offset as the
				// mapper; it is reset after all series are drawn.
				BarGeometryBuilder dRender = this.CreateOffsetTransform(scaleX, scaleY, offsetX, offsetY);
				int[][] xyindexes = null;
				// For bubble plots, each series gets an array of drawn marker sizes, filled during
				// marker drawing; the outer array is registered with the mapper here and its
				// entries are filled in later.
				if (PrepareYValues(chartData))
				{//bubble chart only
					xyindexes = (int[][])Array.CreateInstance(typeof(int[]), iCount);
					xyindexes.Initialize();
					tools.SetMarkerSizes(xyindexes);
				}
				SeriesMerger accumulator = null;
				// Stacking adds each series onto the ones before it through the SeriesMerger;
				// bubble plots are never stacked.
				if (Group.Stacked && !IsBubblePlot)
					accumulator = new SeriesMerger();

				int sCnt = chartData.SeriesList.Count;
				SegmentList[] argsList = null;
				// In 3D mode each series' segment list is stored at its series index for the
				// second pass.
				if (clipToPlotArea)
				{
					argsList = (SegmentList[])Array.CreateInstance(typeof(SegmentList), sCnt);
				}
				// datIndex advances for every series, skipped ones included, so it stays equal to
				// the series' position in SeriesList and in the style lookups.
				int datIndex = -1;
				int kkk = 0;
				// Starts equal to any_styles but is reassigned in the unfiltered branch below, and
				// keeps that value for the series that follow.
				bool pointStyleMatch = chartData.PointStylesList.Count > 0 || chartData.HighLight.HasActivation;
				foreach (ChartDataSeries cds2 in chartData.SeriesList)
				{
					bool skipDrawing = false;
					// Draw handlers run only in 2D mode. A true result stops this series' lines
					// and markers, but its stacked values still go into the accumulator and the
					// mapper.
					if (!clipToPlotArea && cds2.HasDrawHandlers)
						skipDrawing = cds2.RaiseDraw(new DrawSeriesEventArgs(cds2, g));
					++datIndex;
					if (cds2.PointData.Length > 0)
					{
						// Only the Show and ExcludeHoles display modes are drawn; any other mode
						// skips the series.
						if (cds2.Display == SeriesDisplayEnum.Show || cds2.Display == SeriesDisplayEnum.ExcludeHoles)
						{
							FitTypeEnum localFit = cds2.FitType;
							// When stacking, Bezier-fit series are left out entirely.
							if (accumulator == null || localFit != FitTypeEnum.Beziers)
							{
								// Stacked series are processed even when they lie outside the axis
								// range, because their values shift the series stacked after them.
								if (accumulator != null || SeriesInRange(cds2, XA, YA))
								{
									Pen titPen = null;
									bool pen_dispose = true;
									// An oversized series draws its lines through the polyline
									// clipping helpers instead of plain polyline drawing.
									bool oversized = this.IsOversized(XA, YA, cds2);
									DrawDataSeriesEventArgs argsDraw = null;
									// Pen choice in 2D mode: a brush from the host's
									// DrawDataSeries handler is wrapped in a new pen of the series
									// thickness; otherwise the handler's pen is used as is and not
									// disposed here; otherwise a series-level point style's line
									// is used, and failing that the series line style.
									if (!clipToPlotArea)
									{
										// The rectangle passed to the handler is the series' bar
										// rectangle grown by the line thickness, or the whole plot
										// bounds when that rectangle is empty.
										RectangleF clipSeriesRect = GetBarRectangle(cds2);
										if (clipSeriesRect.IsEmpty)
											clipSeriesRect = PlotBounds;
										else
											clipSeriesRect.Inflate(cds2.LineStyle.Thickness, cds2.LineStyle.Thickness);
										argsDraw = new DrawDataSeriesEventArgs(GroupIndex, datIndex, clipSeriesRect);
										HostControl.OnDrawDataSeries(cds2, argsDraw);
										if (argsDraw.Brush != null)
											titPen = new Pen(argsDraw.Brush, cds2.LineStyle.Thickness);
										else if (argsDraw.Pen != null)
										{
											titPen = argsDraw.Pen;
											pen_dispose = false;
										}
										else
										{
											PointStyle pstyle = chartData.PointStylesList.GetSeriesStyle(datIndex);
											if (pstyle != null)
												titPen = pstyle.LineStyle.CreatePen();
											else
												titPen = cds2.LineStyle.CreatePen();
										}
									}
									Marker titMarker = null;
									// The series marker template exists only in 2D mode with a
									// symbol shape; its outline is applied only when an outline
									// colour is set.
									if (!clipToPlotArea && cds2.SymbolStyle.Shape != SymbolShapeEnum.None)
									{
										titMarker = new Marker((SymbolShape)cds2.SymbolStyle.Shape,
											cds2.SymbolStyle.Color,
											cds2.SymbolStyle.Size,
											null);
										Color symOutlCol = cds2.SymbolStyle.OutlineColor;
										if (!symOutlCol.IsEmpty)
										{
											titMarker.OutlineColor = cds2.SymbolStyle.OutlineColor;
											titMarker.OutlineWidth = cds2.SymbolStyle.OutlineWidth;
										}
									}
									DataPoint[] igmx = null;
									// Filtered rendering applies only to plain XY, unstacked, 2D
									// series with a filter method; RenderSeries produces the
									// points used from here on.
									if (cds2.PlotFilterMethod != PlotFilterMethodEnum.None &&
										IsXyPlot && !clipToPlotArea && !Group.Stacked)
									{
										if (pointStyleMatch || cds2.PlotFilterMethod == PlotFilterMethodEnum.Alternative)
											cds2.ClearDrawCache();
										igmx = cds2.RenderSeries(g, titPen, tools);
									}
									else
									{
										igmx = cds2.PointData.GetPoints();
										pointStyleMatch = XA_log || YA_log;
									}
									int[] igmx_idx = null;
									// Step plots get their corner points inserted and are always
									// drawn as straight lines; igmx_idx maps the expanded indexes
									// back to source points for style lookups.
									if (IsStepPlot)
									{
										igmx = TrimForHoles(igmx, cds2, ref igmx_idx);
										localFit = FitTypeEnum.Line;
									}
									// Unstacked points are converted to log scale here. Stacked
									// points only have non-positive values replaced, and are
									// scaled after merging, so the stack is summed in data space.
									if ((XA_log || YA_log) && pointStyleMatch)
									{
										if (accumulator == null)
											igmx = ScalePoints(igmx, chartData.Hole, XA, YA);
										else
											igmx = ReplaceNonPositive(igmx, chartData.Hole, XA_log, YA_log);
									}
									// The segment list is built against the chart's hole value and
									// enumerated below as DataPoint[] runs; index maps are kept
									// whenever bubbles, 3D or styles need to map a run's points
									// back to source indexes.
									SegmentList paths = new SegmentList(chartData.Hole, igmx);
									paths.RemoveNaN = cds2.Display == SeriesDisplayEnum.ExcludeHoles;
									paths.HasIndexMaps = IsBubblePlot || clipToPlotArea || any_styles;
									// Stacking builds a flag-mapped list first, merges its first
									// run into the accumulator (spline series as splines), then
									// rebuilds the list from the accumulated points. Holes are
									// zeroed unless ExcludeHoles is set, and a clipped merge drops
									// the fit back to Line.
									if (accumulator != null)
									{
										bool tmp_excH = paths.RemoveNaN;
										paths.ZeroValues = !tmp_excH;
										paths.HasFlagMaps = true;
										paths.BuildSegments();
										accumulator.MergeSeries(paths[0], localFit == FitTypeEnum.Spline, paths.GetFlags(0));
										if (accumulator.IsClipped)
											localFit = FitTypeEnum.Line;
										if ((XA_log || YA_log) && pointStyleMatch)
											igmx = ScalePoints(accumulator.Points, chartData.Hole, XA, YA);
										else
											igmx = accumulator.Points;
										paths = new SegmentList(chartData.Hole, igmx);
										paths.RemoveNaN = tmp_excH;
										paths.HasIndexMaps = IsBubblePlot || clipToPlotArea || any_styles;
									}
									paths.BuildSegments();
									// In 3D mode the list is stored here and nothing is drawn now,
									// since graphPts stays null for these runs.
									if (clipToPlotArea)
										argsList[datIndex] = paths;
									// data arrays for each series
									foreach (DataPoint[] igm in paths)
									{
										PointF[] graphPts = null;
										// Lines and markers are drawn only in 2D mode and only
										// when no Draw handler cancelled the series.
										if (!clipToPlotArea && !skipDrawing)
										{
											graphPts = dRender.TransformToPointFs(igm);
											int gpLen = graphPts.Length;
											// A line needs at least two pixel points and a pen.
											if (gpLen > 1 && titPen != null)
											{
												// A spline with fewer than 3 points or a Bezier with
												// fewer than 4 falls back to straight lines.
												bool autoDraw = (localFit == FitTypeEnum.Spline && gpLen < 3) ||
													(localFit == FitTypeEnum.Beziers && gpLen < 4);
												if (localFit == FitTypeEnum.Line || autoDraw || oversized)
												{ // special case for line plots
													// look_index maps this run's points to source
													// indexes; the visible styles are fetched for the
													// range from the first to the last of them,
													// translated through igmx_idx for step plots.
													if (any_styles)
													{
														int[] look_index = paths.GetIndexMap(igm);
														PointStyle[] looksList = null;
														if (igmx_idx != null) //step plot case
														{
															looksList = chartData.PointStylesList.GetVisibleLineStyles(datIndex, igmx_idx[look_index[0]], igmx_idx[look_index[look_index.Length - 1]]);
														}
														else
														{
															looksList = chartData.PointStylesList.GetVisibleLineStyles(datIndex, look_index[0], look_index[look_index.Length - 1]);
														}
														// datIndex is passed on only if a visible style
														// selects by something other than index; -1 makes
														// GetStyleIndex skip its custom-condition pass.
														int useSeriesIndex = looksList != null && Array.Exists(looksList, ls => ls.Selection != PointStyleSelectionEnum.Index) ? datIndex : -1;
														if (oversized)
															SetDataLookPolar(g, titPen, dRender, useSeriesIndex, igm, look_index, looksList, igmx_idx);
														else if (looksList != null)
															SetDataLook(g, titPen, useSeriesIndex, graphPts, look_index, looksList, igmx_idx);
														else if (ghedat != null)
														{
															// In deferred mode the run is stored as a
															// CurvePainter carrying its colour, points, scaled
															// thickness, fit and clip rectangle.
															CurvePainter polar = new CurvePainter(titPen.Color, graphPts, Sizer.ScaleForBounds(cds2.LineStyle.Thickness), localFit, cipt);
															polar.Bounds = cipt;
															ghedat.Add(polar);
														}
														else
															DrawSnappedLines(g, titPen, graphPts);
													}
													else if (oversized)
														SetDataPolar(g, titPen, dRender, igm);
													else if (ghedat != null)
													{
														CurvePainter polar = new CurvePainter(titPen.Color,
															graphPts, Sizer.ScaleForBounds(cds2.LineStyle.Thickness),
															localFit, cipt);
														polar.Bounds = cipt;
														ghedat.Add(polar);
													}
													else
														DrawSnappedLines(g, titPen, graphPts);
												}
												else if (localFit == FitTypeEnum.Spline)
												{
													if (ghedat == null)
														DrawSmoothCurve(g, titPen, graphPts);
													else
													{
														CurvePainter polar = new CurvePainter(titPen.Color,
															graphPts, Sizer.ScaleForBounds(cds2.LineStyle.Thickness),
															localFit, cipt);
														polar.Bounds = cipt;
														ghedat.Add(polar);
													}
												}
												else if (localFit == FitTypeEnum.Beziers)
												{	// special case Spline stype
													// DrawBeziers needs 4 + 3k points, so firstpart is
													// built as a multiple of three plus four from
													// ToPixelIntPair; the lastpart points that remain
													// are drawn as straight lines.
													int rem = graphPts.Length;
													int firstpart = ToPixelIntPair(rem - 4, 3) * 3 + 4;
													int lastpart = rem - firstpart;
													if (firstpart > 0)
													{
														PointF[] firstArray = (PointF[])Array.CreateInstance(typeof(PointF), firstpart);
														for (kkk = 0; kkk < firstpart; ++kkk)
															firstArray[kkk] = graphPts[kkk];
														if (ghedat == null)
														{
															// If DrawBeziers throws on these points, the same
															// points are drawn as a plain polyline instead.
															try
															{
																g.DrawBeziers(titPen, firstArray);
															}
															catch
															{
																g.DrawLines(titPen, firstArray);
															}
														}
														else
														{
															CurvePainter polar = new CurvePainter(titPen.Color,
																firstArray, Sizer.ScaleForBounds(cds2.LineStyle.Thickness),
																localFit, cipt);
															polar.Bounds = cipt;
															ghedat.Add(polar);
														}
														if (lastpart > 0)
														{
															// One extra slot lets the straight tail start at the
															// Bezier's final point (index firstpart-1), so the
															// two parts join.
															firstArray = (PointF[])Array.CreateInstance(typeof(PointF), lastpart + 1);
															int wrt = 0;
															for (kkk = firstpart - 1; kkk < rem; ++kkk)
																firstArray[wrt++] = graphPts[kkk];
															if (ghedat == null)
																g.DrawLines(titPen, firstArray);
															else
															{
																CurvePainter polar = new CurvePainter(titPen.Color,
																	firstArray, Sizer.ScaleForBounds(cds2.LineStyle.Thickness),
																	FitTypeEnum.Line, cipt);
																polar.Bounds = cipt;
																ghedat.Add(polar);
															}
														}
													}
												}
											}
											// kkk is shared with the Bezier copy loops above and
											// is reused below as a point index.
											kkk = 0;
											if (titMarker != null)
											{
												// Bubble sizes come from Y1, reached through
												// look_index for each pixel point; holes and indexes
												// past the end of Y1 are skipped, and each drawn
												// size is stored at the point's source index.
												if (IsBubblePlot)
												{
													int[] look_index = paths.GetIndexMap(igm);
													double[] ires = null;
													if (cds2.Y1.Length > 0)
														ires = (double[])cds2.Y1.CopyDataOut(typeof(double));
													if (ires != null)
													{
														int[] xyindex = null;
														// An array already filled for this series is reused,
														// so several runs of one series write into the same
														// array; otherwise a fresh array of Y1's length is
														// made.
														if (xyindexes != null && xyindexes[datIndex] != null)
															xyindex = xyindexes[datIndex];
														else
														{
															xyindex = (int[])Array.CreateInstance(typeof(int), ires.Length);
															xyindex.Initialize();
														}
														int iii = 0;
														foreach (PointF ptg in graphPts)
														{
															kkk = look_index[iii];
															++iii;
															if (kkk >= ires.Length || cds2.IsHole(ires[kkk]))
																continue;
															PointStyle pointSty = null;
															if (any_styles)
																pointSty = chartData.PointStylesList.FindPointStyle(datIndex, kkk);
															// A point style without a symbol shape falls back to
															// the series marker template, sized per bubble.
															if (pointSty == null || pointSty.SymbolStyle.Shape == SymbolShapeEnum.None)
															{
																titMarker.Size = TransformBubbleSize(ires[kkk]);
																if (ghedat == null)
																	titMarker.Draw(g, ptg);
																else
																{
																	// A deferred bubble is kept only if its centre lies
																	// within the plot bounds grown by half the marker
																	// size, that is, when some part of it could show.
																	RectangleF rectProj = RectangleF.Inflate(PlotBounds, titMarker.Size / 2, titMarker.Size / 2);
																	if (rectProj.Contains(ptg))
																	{
																		SymbolPainter marker = new SymbolPainter(titMarker.MarkerColor, ptg,
																			cds2.SymbolStyle.Shape, titMarker.Size);
																		marker.Bounds = PlotBounds;
																		ghedat.Add(marker);
																	}
																}
																xyindex[kkk] = titMarker.TotalSize;
															}
															else
															{
																// A point style's marker is built for this one point
																// and released right after drawing.
																Marker templateSty = new Marker((SymbolShape)pointSty.SymbolStyle.Shape,
																	pointSty.SymbolStyle.Color,
																	pointSty.SymbolStyle.Size,
																	null);
																Color symOutlCol = pointSty.SymbolStyle.OutlineColor;
																if (!symOutlCol.IsEmpty)
																{
																	templateSty.OutlineColor = pointSty.SymbolStyle.OutlineColor;
																	templateSty.OutlineWidth = pointSty.SymbolStyle.OutlineWidth;
																}
																templateSty.Size = TransformBubbleSize(ires[kkk]);
																if (ghedat == null)
																	templateSty.Draw(g, ptg);
																else
																{
																	RectangleF rectProj = RectangleF.Inflate(PlotBounds, templateSty.Size / 2, templateSty.Size / 2);
																	if (rectProj.Contains(ptg))
																	{
																		SymbolPainter marker = new SymbolPainter(templateSty.MarkerColor, ptg,
																			pointSty.SymbolStyle.Shape, templateSty.Size);
																		marker.Bounds = PlotBounds;
																		ghedat.Add(marker);
																	}
																}
																xyindex[kkk] = templateSty.TotalSize;
																templateSty.ReleaseResources();
															}
														}
														// The sizes are stored back only when bubble sizes
														// were prepared; otherwise the freshly made array is
														// dropped.
														if (xyindexes != null)
															xyindexes[datIndex] = xyindex;
													}
												}
												else // not bubble
												{
													int grPtsLen = graphPts.Length;
													bool[] passClipping = null;
													bool isStepPlot = IsStepPlot;
													double[] ind_test = null;
													int field_found = -1;
													if (accumulator != null)
														passClipping = accumulator.GetVisibilityMask();
													int[] look_index = any_styles ? paths.GetIndexMap(igm) : null;
													// Markers are clipped to the whole layout instead of
													// the padded plot, so symbols on the plot edge draw
													// in full; cipt is restored after the loop.
													g.SetClip(Layout.Bounds);
													for (kkk = 0; kkk < grPtsLen; ++kkk)
													{
														bool draw_it = true;
														// In step plots, odd positions are skipped, matching
														// the corner positions that TrimForHoles creates.
														if (isStepPlot && (kkk & 1) != 0)
															draw_it = false;
														// When stacking, the accumulator's visibility mask
														// decides instead and overrides the step rule.
														if (passClipping != null)
															draw_it = passClipping[kkk];
														// Markers are drawn only for points inside the axis
														// limits, which are in log space on log axes.
														if (draw_it && igm[kkk].X >= clipminX && igm[kkk].X <= clipmaxX &&
																	   igm[kkk].Y >= clipminY && igm[kkk].Y <= clipmaxY)
														{
															PointStyle pointSty = null;
															if (any_styles)
															{
																if (isStepPlot)
																{
																	// Halving maps an expanded step index back to its
																	// source index, e.g. 4 gives 2; when igmx_idx exists
																	// it gives the exact source index, and corners (-1)
																	// get no style.
																	int igm_idx = look_index[kkk] >> 1;
																	if (igmx_idx != null)
																		igm_idx = igmx_idx[look_index[kkk]];
																	if (igm_idx != -1)
																		pointSty = chartData.PointStylesList.FindPointStyle(datIndex, igm_idx);
																}
																else
																{
																	// For filtered series FindYValIndex may map the
																	// point to its interval in the sorted source X
																	// values; otherwise it returns look_index[kkk]
																	// unchanged.
																	int igm_mth = FindYValIndex(datIndex, look_index[kkk],
																		igm, ref ind_test, ref field_found);
																	pointSty = chartData.PointStylesList.FindPointStyle(datIndex, igm_mth);
																}
															}
															if (pointSty != null)
															{
																if (ghedat == null)
																	pointSty.DrawSymbol(g, graphPts[kkk]);
																else
																{
																	SymbolPainter marker = new SymbolPainter(pointSty.SymbolStyle.Color,
																		graphPts[kkk], pointSty.SymbolStyle.Shape, Sizer.ScaleForBounds(pointSty.SymbolStyle.Size));
																	marker.Bounds = PlotBounds;
																	ghedat.Add(marker);
																}
															}
															else
															{
																if (ghedat == null)
																	titMarker.Draw(g, graphPts[kkk]);
																else
																{
																	SymbolPainter marker = new SymbolPainter(titMarker.MarkerColor, graphPts[kkk],
																		cds2.SymbolStyle.Shape, Sizer.ScaleForBounds(titMarker.Size));
																	marker.Bounds = PlotBounds;
																	ghedat.Add(marker);
																}
															}
														}
													}
													g.SetClip(cipt);
												}
											}
										}
										// Stacked points that pass the visibility mask are
										// recorded on the mapper as extra points for this series.
										if (accumulator != null)
										{
											int it_count = igm.Length;
											bool[] passClipping = accumulator.GetVisibilityMask();
											for (kkk = 0; kkk < it_count; ++kkk)
												if (passClipping[kkk])
													tools.AddExtraPoint(datIndex, igm[kkk]);
										}
									}
									if (titMarker != null)
									{
										titMarker.ReleaseResources();
										titMarker = null;
									}
									if (titPen != null && pen_dispose)
										titPen.Dispose();
									if (argsDraw != null)
										argsDraw.DisposeOwnedObjects();
								}
							}
						}
					}
					// PostDraw fires in 2D mode for every series not cancelled by its Draw
					// handler, including series skipped for display mode or range.
					if (!clipToPlotArea && !skipDrawing && cds2.HasPostDrawHandlers)
						cds2.RaisePostDraw(new PostDrawSeriesEventArgs(cds2, g));
				}
				// Second pass for 3D mode: each stored series is drawn as blocks shifted along the
				// depth offset.
				if (clipToPlotArea)
				{
					// extraWidth and extraHeight shift this group back by the depth offset times
					// the gap between the 3D group count and the visible group count; widthBlock
					// and heightBlock split one depth offset among the non-excluded series.
					int lowerThenBubbleBlocksOffset = Canvas.visibleGroupCount;
					int plotAreaIndex = Canvas.view3D.GroupCount;
					int iNdx = 0;
					float widthBlock = 0f, extraWidth = 0f, heightBlock = 0f, extraHeight = 0f;

					Pen outlinePen = null;
					SolidBrush blockColor = null;
					// compute the number of data points (and series) that are not excluded
					int numberDataPoints = 0;
					float barWidth = 1f;
					// SeriesWidth is a percentage turned into a fraction clamped to [0.1, 1]; e.g.
					// 60 gives 0.6 and a parallelShift of 0.4, while 5 is raised to 0.1.
					if (chartData.SeriesWidth != 100)
					{
						barWidth = 0.01f * chartData.SeriesWidth;
						if (barWidth < 0.1f)
							barWidth = 0.1f;
						if (barWidth > 1f)
							barWidth = 1f;
					}
					float parallelShift = 1f - barWidth;
					SetClipBounds(clipminX, clipminY, clipmaxX, clipmaxY, dRender);
					foreach (ChartDataSeries cds2 in chartData.SeriesList)
					{
						if (cds2.Display != SeriesDisplayEnum.Exclude)
						{
							++iNdx;
							numberDataPoints += cds2.Length;
						}
					}
					// Sized to the total point count of the non-excluded series, and created only
					// if the mapper has no list yet.
					if (tools.PointSets == null)
						tools.PointSets = new PolygonShapeList(numberDataPoints);
					// If every series is excluded, iNdx is zero; no segment list was stored for
					// any series, so nothing below is drawn with these values.
					widthBlock = Canvas.view3D.OffsetX / iNdx;
					heightBlock = Canvas.view3D.OffsetY / iNdx;
					extraWidth = Canvas.view3D.OffsetX * (plotAreaIndex - lowerThenBubbleBlocksOffset);
					extraHeight = Canvas.view3D.OffsetY * (plotAreaIndex - lowerThenBubbleBlocksOffset);
					// create pencil and brush
					if (HasOwnOutline)
						outlinePen = new Pen(DefaultColor);
					else
						outlinePen = new Pen(Color.Empty);
					blockColor = new SolidBrush(Color.Empty);
					// When IsClipped reports true for the negative block offsets, each segment
					// list is reversed before drawing.
					bool reversed = IsClipped(-widthBlock, -heightBlock);
					int iiiMeth = -1;
					int iii = 0;
					for (; iii < sCnt; iii++)
					{
						// Stacked groups are drawn from the last series to the first.
						int useiii = iii;
						if (Group.Stacked)
							useiii = sCnt - 1 - iii;
						ChartDataSeries fds = chartData.SeriesList[useiii];

						// A Draw handler returning true skips the series entirely: no depth slot
						// is taken and no PostDraw fires, so the next series takes its slot.
						if (fds.HasDrawHandlers && fds.RaiseDraw(new DrawSeriesEventArgs(fds, g)))
							continue;

						// iiiMeth is the depth slot among non-excluded series. Example: OffsetX 30
						// over 3 series gives widthBlock 10; slot 1 with barWidth 0.6 is shifted
						// by extraWidth - 10 - 4 and is 6 pixels deep.
						if (fds.Display != SeriesDisplayEnum.Exclude)
							++iiiMeth;
						if (argsList[useiii] != null)
						{
							// get display color and brush
							Brush blockBrush = null;
							// Brush priority: the handler's brush, else the series-level point
							// style's fill (with its line colour), else a solid brush in the
							// series line colour.
							blockColor.Color = fds.LineStyle.Color;
							DrawDataSeriesEventArgs argsDraw = new DrawDataSeriesEventArgs(GroupIndex, useiii, PlotBounds);
							HostControl.OnDrawDataSeries(fds, argsDraw);
							if (argsDraw.Brush != null)
								blockBrush = argsDraw.Brush;
							else
							{
								PointStyle pstyle = chartData.PointStylesList.FindPointStyle(useiii, -1);
								if (pstyle != null)
								{
									blockColor.Color = pstyle.LineStyle.Color;
									blockBrush = pstyle.FillStyle.GetBrush(PlotBounds);
								}
								else
									blockBrush = blockColor;
							}

							// Without its own outline, the shared outline pen is recoloured for
							// each series.
							if (!HasOwnOutline)
								outlinePen.Color = fds.LineStyle.Color;

							if (reversed)
								argsList[useiii].Reverse();
							foreach (DataPoint[] argsCoords in argsList[useiii])
							{
								PointF[] graphPts = dRender.TransformToPointFs(argsCoords);
								int[] look_index = argsList[useiii].GetIndexMap(argsCoords);
								// draw data
								DrawSeriesSegments(g, blockBrush, outlinePen, graphPts,
									extraWidth - widthBlock * iiiMeth - widthBlock * parallelShift,
									extraHeight - heightBlock * iiiMeth - heightBlock * parallelShift,
									-widthBlock * barWidth, -heightBlock * barWidth,
									reversed, useiii, look_index, tools.PointSets, false);
							}
							argsDraw.DisposeOwnedObjects();
						}
						if (fds.HasPostDrawHandlers)
							fds.RaisePostDraw(new PostDrawSeriesEventArgs(fds, g));
					}
					// In deferred mode, each polygon collected on the mapper also becomes a
					// PathFill outline in its series' fill outline colour.
					if (ghedat != null)
						foreach (PolygonShape dp134 in tools.PointSets)
						{
							PathFill xypath = new PathFill(chartData.SeriesList[dp134.SeriesIndex].FillStyle.OutlineColor,
								dp134.GetPath());
							xypath.Bounds = PlotBounds;
							ghedat.Add(xypath);
						}
					// deallocate pen and brush after usage
					if (outlinePen != null)
						outlinePen.Dispose();
					if (blockColor != null)
						blockColor.Dispose();
					// ...and reverse back the sorting order
					tools.PointSets.Reverse();
				}
				dRender.Reset();
			}
			// Deferred shapes are painted in one go: in 3D mode through DrawItems with
			// anti-aliasing, otherwise through Draw; the collection is then disposed.
			if (ghedat != null)
			{
				if (clipToPlotArea)
					Sizer.DrawItems(g, ghedat, Sizer.Bounds, ChartResources.AntiAlias);
				else
					Sizer.Draw(g, ghedat);
				ghedat.Dispose();
			}
			// Resets the clip to the padded plot rectangle, so the trend lines and functions drawn
			// after the series do not inherit the clip of the last series.
			g.SetClip(cipt);
			chartData.TrendsList.DrawFilteredTrendLines(g, Group, true);
			chartData.FunctionsList.PaintByDataMode(g, true);
			g.Restore(gs);
		}
	}

	/// <summary>
	/// Linear search for the first style whose PointIndex equals pointIndex; returns -1 when none
	/// does.
	/// </summary>
	int GetIndexForStylesFromPoints(int pointIndex, PointStyle[] styles)
	{
		for (int ii = 0; ii < styles.Length; ii++)
			if (styles[ii].PointIndex == pointIndex)
				return ii;
		return -1;
	}

	/// <summary>
	/// Two-pass lookup that returns -1 for a null or empty list. When datIndex is non-negative, a
	/// Custom style with a visible line pattern and select handlers that accepts the point wins
	/// first; otherwise the first style whose PointIndex equals datPoint is used.
	/// </summary>
	int GetStyleIndex(int datIndex, int datPoint, PointStyle[] Fi)
	{
		int stylesIndex = 0;
		if (Fi == null || Fi.Length == 0)
			return -1;
		if (datIndex >= 0)
		{ // first look for point styles with conditions that match the current point
			stylesIndex = 0;
			for (; stylesIndex < Fi.Length; stylesIndex++)
			{
				if (Fi[stylesIndex].Selection == PointStyleSelectionEnum.Custom &&
					Fi[stylesIndex].LineStyle.Pattern != LinePatternEnum.None &&
					Fi[stylesIndex].HasSelectHandlers &&
					Fi[stylesIndex].TrySelect(datIndex, datPoint))
					return stylesIndex;
			}
		}
		// secondly consider point styles with simple index matching
		stylesIndex = 0;
		for (; stylesIndex < Fi.Length; stylesIndex++)
		{
			if (Fi[stylesIndex].PointIndex == datPoint)
				return stylesIndex;
		}
		return -1;
	}

	/// <summary>
	/// Maps a pixel point of a filtered XY series to its interval in the series' sorted X values.
	/// The pixel X is turned back into data X at the canvas centre Y, then field_found walks
	/// forward until sorted[f] &lt;= x &lt; sorted[f+1]. Example: sorted [1,3,7] and x 4 stop at 1;
	/// an x below 1 returns -1 while field_found is still -1.
	/// </summary>
	int GetPointIndex(int seriesIndex, int pointIndex, PointF[] coords, ref double[] ind_test, ref int field_found)
	{
		// int.MinValue means an earlier call found nothing to remap, so later calls in the same
		// pass return the index unchanged at once.
		if (field_found == int.MinValue)
			return pointIndex;
		int return_val = pointIndex;
		bool field_selected = false;
		if (seriesIndex >= 0 && pointIndex >= 0 && IsXyPlot && coords != null && coords.Length > pointIndex)
		{
			ChartDataSeriesCollection FieldsList = Group.ChartData.SeriesList;
			if (seriesIndex < FieldsList.Count)
			{
				ChartDataSeries cds = FieldsList[seriesIndex];
				if (cds.PlotFilterMethod != PlotFilterMethodEnum.None)
				{ //have to compare X values and set styles list accordingly
					field_selected = true;
					float valt = coords[pointIndex].X;
					double xval = 0.0;
					double yval = 0.0;
					if (Group.CoordToDataCoord((int)Math.Round((double)valt), Canvas.CenterY, ref xval, ref yval))
					{
						// The sorted copy of X is made once and cached in the caller's ind_test
						// for the rest of the pass.
						if (ind_test == null)
						{
							ind_test = cds.X.CopyDataOut(typeof(double)) as double[];
							if (ind_test != null)
								Array.Sort(ind_test);
						}
						double[] igu = ind_test;
						if (igu != null && igu.Length != 0)
						{
							// The walk resumes from the previous field_found and never moves
							// backward, so each call costs only the distance the X value moved.
							while (field_found < igu.Length - 1)
							{
								if (field_found < 0)
								{
									if (xval < igu[0])
										break;
								}
								else
								{
									if (xval >= igu[field_found] && xval < igu[field_found + 1])
										break;
								}
								++field_found;
							}
							return_val = field_found;
						}
					}
				}
			}
		}
		// Any case that never reached a filtered series marks field_found with int.MinValue, which
		// short-circuits the caller's later calls.
		if (!field_selected)
			field_found = int.MinValue;
		return return_val;
	}

	/// <summary>
	/// Same interval walk as GetPointIndex, but takes the data X of the point directly; a hole X
	/// leaves field_found unchanged and returns pointIndex.
	/// </summary>
	int FindYValIndex(int seriesIndex, int pointIndex, DataPoint[] coeffs, ref double[] iuro_vent, ref int field_found)
	{
		if (field_found == int.MinValue)
			return pointIndex;
		int return_val = pointIndex;
		bool field_selected = false;
		if (seriesIndex >= 0 && pointIndex >= 0 && IsXyPlot && coeffs != null && coeffs.Length > pointIndex)
		{
			ChartDataSeriesCollection FieldsList = Group.ChartData.SeriesList;
			if (seriesIndex < FieldsList.Count)
			{
				ChartDataSeries cds = FieldsList[seriesIndex];
				if (cds.PlotFilterMethod != PlotFilterMethodEnum.None)
				{ //have to compare X values and set styles list accordingly
					field_selected = true;
					double xval = coeffs[pointIndex].X;
					if (!Group.ChartData.IsHole(xval))
					{
						if (iuro_vent == null)
						{
							iuro_vent = cds.X.CopyDataOut(typeof(double)) as double[];
							if (iuro_vent != null)
								Array.Sort(iuro_vent);
						}
						double[] igu = iuro_vent;
						if (igu != null && igu.Length != 0)
						{
							while (field_found < igu.Length - 1)
							{
								if (field_found < 0)
								{
									if (xval < igu[0])
										break;
								}
								else
								{
									if (xval >= igu[field_found] && xval < igu[field_found + 1])
										break;
								}
								++field_found;
							}
							return_val = field_found;
						}
					}
				}
			}
		}
		if (!field_selected)
			field_found = int.MinValue;
		return return_val;
	}

	/// <summary>
	/// Draws the run as polylines that change pen at styled points. Points collect into cug; when a
	/// point has a style, the collected run is drawn with the current pen, a new run starts at that
	/// same point so the lines connect, and the pen takes the style's settings. titPen is changed
	/// in place and keeps the last style's settings after return.
	/// </summary>
	void SetDataLook(Graphics g, Pen titPen, int datIndex, PointF[] igm,
		int[] look_index, PointStyle[] looksList, int[] igm_idx)
	{
		if (looksList != null)
		{
			ArrayList cug = new ArrayList();
			double[] iuro_vent = null;
			int field_found = -1;
			int igg = 0;
			for (; igg < igm.Length; ++igg)
			{
				cug.Add(igm[igg]);
				int igm_mth = -1;
				// Step plots map through igm_idx so corner points (-1) never start a style; other
				// plots remap through GetPointIndex before the style lookup.
				if (IsStepPlot)
				{
					if (igm_idx != null)
					{
						int igu = igm_idx[look_index[igg]];
						if (igu != -1)
							igm_mth = GetStyleIndex(datIndex, igu, looksList);
					}
				}
				else
				{
					int iuroMth = GetPointIndex(datIndex, look_index[igg], igm,
						ref iuro_vent, ref field_found);
					igm_mth = GetStyleIndex(datIndex, iuroMth, looksList);
				}
				if (igm_mth != -1)
				{
					// A Custom style whose line matches the current pen does not break the run, so
					// equal segments stay one polyline.
					if (looksList[igm_mth].Selection == PointStyleSelectionEnum.Custom)
					{
						PointStyle iuro = looksList[igm_mth];
						if (titPen.Color == iuro.LineStyle.Color &&
							titPen.Width == iuro.LineStyle.Thickness &&
							titPen.DashStyle == (DashStyle)iuro.LineStyle.Pattern &&
							titPen.MiterLimit == iuro.LineStyle.MiterLimit &&
							titPen.LineJoin == iuro.LineStyle.LineJoin)
							continue; //follow the interval
					}
					if (cug.Count > 1) // just the last interval remains
					{
						PointF[] bvpr = (PointF[])cug.ToArray(typeof(PointF));
						DrawSnappedLines(g, titPen, bvpr);
						cug.Clear();
						cug.Add(igm[igg]);
					}
					// set now point style's line etc. props
					titPen.Color = looksList[igm_mth].LineStyle.Color;
					titPen.Width = (float)looksList[igm_mth].LineStyle.Thickness;
					titPen.DashStyle = (DashStyle)looksList[igm_mth].LineStyle.Pattern;
					titPen.MiterLimit = looksList[igm_mth].LineStyle.MiterLimit;
					titPen.LineJoin = looksList[igm_mth].LineStyle.LineJoin;
				}
			}
			// draw the rest, if any
			if (cug.Count > 1)
			{
				PointF[] bvpr = (PointF[])cug.ToArray(typeof(PointF));
				DrawSnappedLines(g, titPen, bvpr);
			}
		}
		else
			DrawSnappedLines(g, titPen, igm);
	}

	/// <summary>
	/// Transforms the points to double-precision pixels and clips the polyline against the canvas
	/// bounds; the result is read as start and end pairs, each drawn as a separate line, and a null
	/// result draws nothing.
	/// </summary>
	void SetDataPolar(Graphics g, Pen titPen, BarGeometryBuilder dRender, DataPoint[] igm)
	{
		DataPoint[] pts = dRender.TransformToPointDs(igm);
		PointF[] segments = ClipDataPolyline(Canvas.Bounds, pts);
		if (segments != null)
		{
			for (int igg = 0; igg < segments.Length; igg += 2)
				g.DrawLine(titPen, segments[igg], segments[igg + 1]);
		}
	}

	/// <summary>
	/// Draws the run segment by segment: each segment takes the style of its starting point, is
	/// clipped to the canvas bounds with ClipSegmentInPlace, and is drawn only if part of it
	/// remains. Runs of fewer than two points draw nothing, and without styles it falls back to
	/// SetDataPolar.
	/// </summary>
	void SetDataLookPolar(Graphics g, Pen titPen, BarGeometryBuilder dRender, int datIndex, DataPoint[] igm,
		int[] look_index, PointStyle[] looksList, int[] igm_idx)
	{
		if (igm.Length <= 1)
			return;
		if (looksList == null)
		{
			SetDataPolar(g, titPen, dRender, igm);
			return;
		}
		DataPoint[] pts = dRender.TransformToPointDs(igm);
		Rectangle bounds = Canvas.Bounds;
		double[] iuro_vent = null;
		int field_found = -1;
		for (int igg = 0; igg < pts.Length - 1; ++igg)
		{
			int igm_mth = -1;
			// Step plots reach the source index through igm_idx; inserted corners (-1) keep the
			// pen from the previous segment.
			if (igm_idx != null)
			{
				int igu = igm_idx[look_index[igg]];
				if (igu != -1)
					igm_mth = GetStyleIndex(datIndex, igu, looksList);
			}
			else
			{
				FindYValIndex(datIndex, look_index[igg], igm, ref iuro_vent, ref field_found);
				igm_mth = GetStyleIndex(datIndex, look_index[igg], looksList);
			}
			if (igm_mth != -1)
			{
				// set now point style's line etc. props
				titPen.Color = looksList[igm_mth].LineStyle.Color;
				titPen.Width = (float)looksList[igm_mth].LineStyle.Thickness;
				titPen.DashStyle = (DashStyle)looksList[igm_mth].LineStyle.Pattern;
				titPen.MiterLimit = looksList[igm_mth].LineStyle.MiterLimit;
				titPen.LineJoin = looksList[igm_mth].LineStyle.LineJoin;
			}
			DataPoint pt0 = pts[igg];
			DataPoint pt1 = pts[igg + 1];
			double x0 = pt0.X;
			double y0 = pt0.Y;
			double x1 = pt1.X;
			double y1 = pt1.Y;
			if (ChartMath.ClipSegmentInPlace(bounds, ref x0, ref y0, ref x1, ref y1))
				g.DrawLine(titPen, (float)x0, (float)y0, (float)x1, (float)y1);
		}
	}
}
