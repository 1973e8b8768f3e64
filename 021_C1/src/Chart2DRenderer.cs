/*
 * Draws area-style chart groups, including histograms, by turning each series into closed
 * GraphicsPaths that run along the data and back along a baseline or along the series below, then
 * filling and outlining them. Render is the entry point: it clips to the plot, publishes a
 * ChartPointMapper on Group.Plot, and records the transform, drawn outlines (Shapes), per-segment
 * point data (Pending) and 3D faces (PointSets) on it. Each series is optionally converted to
 * steps, log-scaled, split at holes and merged into a stack. It is then either drawn at once
 * (plain 2D) or kept in pColl for a later 100%-normalized pass or a 3D pass that shifts each
 * series back by a depth step. When SuppressFills is set, fills are gathered into a FillCollection
 * and painted at the end through Sizer. The private helpers build baseline closures, histogram
 * dividers and 3D side faces for those paths.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel;
using C1.Win.C1Chart;
using C1.Win.C1ChartBase;

/// <summary>
/// Renders 2d area series.
/// </summary>
[TypeConverter(typeof(C1.Win.C1ChartBase.c1ChartTypeConverter))]
internal class Chart2DRenderer : SeriesRenderer
{
	public Chart2DRenderer(ChartPanel panel, ChartGroup group) : base(panel, group)
	{
	}

	///<summary>
	/// Gets the chart type of the group.
	/// </summary>
	internal Chart2DTypeEnum SeriesChartType
	{
		get 
		{
			return Group.ChartType;
			
		}
	}


	///<summary>
	/// Indicates whether the group represents histogram.
	/// </summary>
	internal bool IsHistogram
	{
		get 
		{
			return SeriesChartType == Chart2DTypeEnum.Histogram;
			
		}
	}


	/// <summary>
	/// Returns the midpoints of the bins for a frequency graph,
	/// otherwise the points of a stepped outline. Arrays with fewer
	/// than two points are returned unchanged.
	/// </summary>
	/// <param name="p">Points of the series.</param>
	/// <param name="cds">Series whose histogram settings are used.</param>
	static internal DataPoint[] ToStepPoints(DataPoint[] p, ChartDataSeries cds)
	{
		if (p == null || p.Length < 2) return p;

		DataPoint[] pArr = null;
		int i = 0, j = 0;
		// Frequency graph: each adjacent pair becomes one point at their X midpoint carrying the
		// left Y, so n points give n-1; e.g. (0,5),(2,7),(4,3) becomes (1,5),(3,7).
		if (cds.Histogram.DisplayType.Equals(DisplayTypeEnum.FrequencyGraph))
		{
			pArr = new DataPoint[p.Length - 1];
			i = 0;
			j = 0;
			for (; i < p.Length - 1; i ++, j ++)
			{
				double x = 0.5 * (p[i].X + p[i + 1].X);					
				pArr[j] = new DataPoint(x, p[i].Y);
			}			
		}
		else
		{
			// Stepped outline: after each point a corner is inserted at the next X with the
			// current Y, giving 2n-1 points; e.g. (0,5),(2,7),(4,3) becomes
			// (0,5),(2,5),(2,7),(4,7),(4,3).
			pArr = new DataPoint[p.Length * 2 - 1]; 
			
			i = 0;
			j = 0;
			for (; i < p.Length - 1; i ++)
			{
				pArr[j++] = p[i];
				pArr[j++] = new DataPoint(p[i + 1].X, p[i].Y);
			}	
			// The loop leaves j at 2n-2, the last slot, which takes the final original point so
			// the last step ends on real data.
			pArr[j] = p[p.Length - 1];
		}

		return pArr;
	}

	/// <summary>
	/// Adds one separate two-point figure per distinct pixel X (pixel Y when inverted), running
	/// from the point straight to the baseline. These form the dividers between histogram bars.
	/// Only consecutive duplicates are skipped, because last holds just the previous coordinate;
	/// this drops the paired corners that ToStepPoints produces.
	/// </summary>
	private void DrawBezierFill(GraphicsPath p, BarGeometryBuilder t,
		PointF[] points, double yBase)
	{
		// Both coordinates of the data point are yBase, but only the value-axis component
		// survives, because the other component is overwritten from each point in the loop.
		PointF pOrigin = t.TransformToPointF(new DataPoint(yBase, yBase));
		float last = float.MinValue;
		foreach (PointF pf in points)
		{
			if (IsInverted)
			{
				if (pf.Y == last)
					continue;

				last = pf.Y;
				pOrigin.Y = pf.Y;
			}
			else
			{
				if (pf.X == last)
					continue;

				last = pf.X;
				pOrigin.X = pf.X;
			}
			p.AddLine(pf, pOrigin);
			// Closing after every line keeps each divider its own figure instead of chaining them
			// into one polyline. A two-point figure has no area, so it shows only when the path is
			// outlined.
			p.CloseFigure();
		}
	}

	/// <summary>
	/// For each distinct pixel X (Y when inverted), draws two lines: from the fixed start corner on
	/// the clip edge, moved to the point's X, to that corner shifted by the offset; then from there
	/// to the point shifted by the offset. Render uses it for stepped histograms in 3D.
	/// </summary>
	private void DrawBezierLines(Graphics g, Pen pen,
		PointF[] points, bool openXMin, bool openXMax, float offsetX, float offsetY)
	{
		bool hb = false;

		// When inverted, openXMin takes the old openXMax, openXMax takes IsXAscending, and hb
		// switches the duplicate test and the moving coordinate from X to Y.
		if (IsInverted)
		{
			hb = IsXAscending;
			openXMin = openXMax;
			openXMax = hb;
			hb = true;
		}

		float last = float.MinValue;
		// Start corner: right edge if openXMin else left, top if openXMax else bottom; e.g. both
		// false gives (ClipLeft, ClipBottom).
		PointF s = new PointF(openXMin ? ClipRight : ClipLeft, openXMax ? ClipTop : ClipBottom);
		PointF so = new PointF(s.X + offsetX, s.Y + offsetY);
		PointF e = PointF.Empty;

		foreach (PointF pf in points)
		{
			if (hb)
			{
				if (pf.Y == last)
					continue;
				last = pf.Y;
				// Set the end point.
				e = new PointF(pf.X + offsetX, pf.Y + offsetY);
				// Set the start points.
				s.Y = pf.Y;
				so.Y = s.Y + offsetY;
				g.DrawLine(pen, s, so);
				g.DrawLine(pen, so, e);
			}
			else
			{
				if (pf.X == last)
					continue;
				last = pf.X;
				// Set the end point.
				e = new PointF(pf.X + offsetX, pf.Y + offsetY);
				// Set the start points.
				s.X = pf.X;
				so.X = s.X + offsetX;
				g.DrawLine(pen, s, so);
				g.DrawLine(pen, so, e);
			}
		}
	}

	/// <summary>
	/// Closes a series outline down to the baseline by appending three points: the last data point,
	/// the point at yBase under it, and the point at yBase under the first X. CloseFigure then
	/// returns to the first point. E.g. data from (1,4) to (5,2) with yBase 0 appends
	/// (5,2),(5,0),(1,0). Does nothing for fewer than two points.
	/// </summary>
	private void DrawBezierFillFix(GraphicsPath p, double yBase, DataPoint[] points, BarGeometryBuilder t)
	{
		if (points.Length > 1)
		{
			DataPoint[] curvPnt = new DataPoint[]{ new DataPoint(0, 0),
													   new DataPoint(0, yBase),
													   new DataPoint(0, yBase)
												   };
			curvPnt[0]	= points[points.Length - 1];
			curvPnt[1].X = curvPnt[0].X;
			curvPnt[2].X = points[0].X;

			// The three data points are converted to pixels in place before being handed to the
			// path.
			t.TransformPointDs(curvPnt);
				
			p.AddLines(DataPoint.ToPointFArray(curvPnt));
		}
	}

	/// <summary>
	/// For stacked series, the lower edge is the previous series' snapshot instead of the baseline.
	/// The current outline's end is joined to the snapshot's start, the snapshot is walked, and its
	/// end is joined back to the current start. Each join runs along yBase whenever the X ranges do
	/// not line up.
	/// </summary>
	private void DrawBezierFillFix(GraphicsPath p, double yBase, DataPoint[] points, SeriesMerger stack, BarGeometryBuilder t)
	{
		// No merger means an unstacked series, so it closes to the baseline as usual.
		if (stack == null)
		{
			DrawBezierFillFix(p, yBase, points, t);
			return;
		}
		DataPoint[] range = stack.SnapshotPoints;

		if (range == null)
		{
			DrawBezierFillFix(p, yBase, points, t);
		}
		else
		{
			// iBegin and rBegin are plain lengths. They are used to guard the joins and to reach
			// the last point of each array.
			int iBegin = points.Length;
			int rBegin = range.Length;

			// Join the series end with the start of the series below.
			if (iBegin > 1 && points[iBegin - 1].X > range[0].X)
			{
				DataPoint[] ptArr = new DataPoint[]{
														 new DataPoint(points[iBegin - 1].X, yBase),
														 new DataPoint(range[0].X, yBase),
														 range[0]
													 };
				t.TransformPointDs(ptArr);

				p.AddLines(DataPoint.ToPointFArray(ptArr));
			}

			// The snapshot is traced as a curve only when it was closed and not clipped, matching
			// a spline top edge of the series below. Otherwise straight segments are used.
			if (stack.SnapshotClosed && !stack.SnapshotClipped)
				p.AddCurve(t.TransformToPointFs(range));
			else
				p.AddLines(t.TransformToPointFs(range));

			// Join the end of the series below with the series start.
			if (rBegin > 1 && points[0].X < range[rBegin - 1].X)
			{
				DataPoint[] ptArr = new DataPoint[]{
														 new DataPoint(range[rBegin - 1].X, yBase),
														 new DataPoint(points[0].X, yBase),
														 points[0]
													 };
				t.TransformPointDs(ptArr);
				
				p.AddLines(DataPoint.ToPointFArray(ptArr));
			}
		}

		// This runs even when there was no snapshot yet, so the first stacked series still
		// reverses and snapshots the merger for the series drawn after it.
		stack.Reverse();
		stack.TakeSnapshot();
	}

	/// <summary>
	/// Paints the whole group: functions and trends behind, then the series by one of three
	/// branches (direct 2D, 100% stacked, 3D), then trends and functions in front. The graphics
	/// state is restored at the end.
	/// </summary>
	public override void Render(Graphics g, Rectangle plotRect)
	{
		// Clearing Plot first means an invisible canvas leaves no mapper from an earlier render.
		Group.Plot = null;

		if (!Canvas.Visible)
			return;

		// Depth is drawn only when the view shows depth and the group itself opts into 3D.
		bool is3D = Canvas.view3D.IsDepthVisible && Group.Use3D;

		// Save the graphics state.
		GraphicsState gs = g.Save();
		// Get the bounds to clip the graph region.
		Rectangle gRect = Layout.GetPaddedRect(Canvas.Bounds);

		// Widens the clip by one pixel on every side of the padded canvas bounds.
		gRect.Inflate(1, 1);

		// Make the graphics contain to the boundaries.
		g.SetClip(gRect);
		ChartData cData = Group.ChartData;
		
		ChartAxis xAxis = Layout.PrimaryXAxis;
		ChartAxis az;

		// DrawingOrder 0 plots against the primary Y axis; any other value uses Y2.
		if (Group.DrawingOrder == 0)
			az = Layout.PrimaryYAxis;
		else
			az = Layout.PrimaryY2Axis;
		// Compare the sign of the axis limits to determine whether the
		// base line should go through the origin.
		double az_Min = 0;

		// The baseline stays at 0 when the axis limits differ in sign, e.g. -5..20. It moves to
		// the minimum when they share a sign, e.g. 10..50 gives 10. Math.Sign(0) is 0, so 0..5
		// keeps the baseline at 0.
		if (Math.Sign(az.Minimum) == Math.Sign(az.Maximum))
			az_Min = az.Minimum;

		bool xIsLog = xAxis.IsLogarithmic;
		bool zIsLog = az.IsLogarithmic;
			
		// On a log axis the baseline is converted to log units to match the scaled points; a
		// non-positive baseline is left as is.
		if (zIsLog && az_Min > 0) az_Min = az.ToLogScale(az_Min);

		// The mapper is attached to the group before drawing and receives the transform, Shapes,
		// Pending and PointSets as rendering proceeds.
		ChartPointMapper r = new ChartPointMapper(Canvas, Group);
		Group.Plot = r;

		double xScale = xAxis.PixelsPerUnit, zScale = az.PixelsPerUnit, xOffset = xAxis.PixelOffset, zOffset = az.PixelOffset;
		r.SetTransform(IsInverted, xScale, zScale, xOffset, zOffset);
		r.Shapes = new ArrayList();

		// Draw the functions behind the series.
		cData.FunctionsList.PaintByDataMode(g, false);

		// With no series, only the transform is set on the mapper, and trends and functions are
		// still drawn in front.
		if (cData.SeriesList.Count > 0)
		{
			// Render the trends behind the series.
			cData.TrendsList.DrawFilteredTrendLines(g, Group, false);

			// Compute the transform of data values into pixels.
			BarGeometryBuilder t = CreateOffsetTransform(xScale, zScale, xOffset, zOffset);

			// Pending collects one SeriesPointData per drawn segment across all three branches.
			r.Pending = new ArrayList();
			// Stacked data points.
			SeriesMerger stack = null;

			// Histograms are never stacked, even in a stacked group.
			if (Group.Stacked && !IsHistogram) stack = new SeriesMerger();
			
			int count = cData.SeriesList.Count;
			SegmentList[] pColl = null;
			// 100% stacking must see every series before drawing, because each value is divided by
			// the column total. So this branch, like 3D, only collects SegmentLists in the first
			// loop.
			bool loPath = Group.Stacked && Group.Is100Percent && !IsHistogram;
			// Collect all the point arrays into an array.
			if (is3D || loPath)
				pColl = new SegmentList[count];

			int index = -1;
			bool useUserPaint = HostControl.HasDrawDataSeriesHandlers;
			// With SuppressFills, ts gathers PathFill objects instead of painting them, and they
			// are drawn together after all series.
			FillCollection ts = SuppressFills ? new FillCollection() : null;
			// Iterate through the chart data series.
			foreach (ChartDataSeries cds in cData.SeriesList)
			{
				// Whether to exclude the series from drawing.
				bool exclude = false;

				// Call Series custom paint event front handler.
				if (cds.HasDrawHandlers)
					exclude = cds.RaiseDraw(new DrawSeriesEventArgs(cds, g));

				// Only the plain 2D branch draws inside this loop. A draw handler returning true
				// suppresses the series here only; the later branches raise their own handlers.
				bool draw = !is3D && !loPath && !exclude;

				// Whether the points have to be limited to the visible range.
				bool isDoubleLineMM = IsOversized(xAxis, az, cds);
				double doubleLineMaxXValue = 0, doubleLineMinXValue = 0,
					doubleLineMaxYValue = 0, doubleLineMinYValue = 0;

				// index advances for every series, including empty or hidden ones, so pColl[index]
				// and the point-style lookup stay aligned with SeriesList positions.
				index ++;

				// Check if the series contains any point.
				if (cds.PointData.Length > 0) 
				{
					// Other display modes leave pColl[index] null, which both later branches skip.
					if (cds.Display == SeriesDisplayEnum.Show || cds.Display == SeriesDisplayEnum.ExcludeHoles)
					{
						FitTypeEnum useFitType = cds.FitType;

						// Beziers cannot be used with stacked data.
						if (stack == null || useFitType != FitTypeEnum.Beziers)
						{
							DataPoint[] points = cds.PointData.GetPoints();
							if (IsHistogram)
							{
								// Histograms are turned into step points first. Every display
								// other than FrequencyGraph is forced to straight lines so the
								// step corners stay sharp.
								points = ToStepPoints(points, cds);
								DisplayTypeEnum type = cds.Histogram.DisplayType;
								if (!type.Equals(DisplayTypeEnum.FrequencyGraph))
									useFitType =	FitTypeEnum.Line;
							}

							// Transform the points to take log values if required.
							if (xIsLog || zIsLog)
							{
								// Unstacked series are log-scaled now. Stacked series only have
								// non-positive values replaced, because scaling has to wait until
								// the values are summed.
								if (stack == null) 
									points = ScalePoints(points, cData.Hole, xAxis, az);
								else 
									points = ReplaceNonPositive(points, cData.Hole, xIsLog, zIsLog);
							}

							// Exclude holes from drawing as specified
							SegmentList seriesFit = new SegmentList(cData.Hole, points);
							// Holes are dropped from the segments only for ExcludeHoles; for Show
							// they split the curve.
							seriesFit.RemoveNaN = cds.Display == SeriesDisplayEnum.ExcludeHoles;

							// Add to the stacked point collection.  
							if (stack != null)
							{
								// Only the first segment, seriesFit[0], is merged into the stack,
								// after building with ZeroValues set.
								seriesFit.ZeroValues = true;
								seriesFit.BuildSegments();

								// The RemoveNaN setting is saved so it can be reapplied to the new
								// SegmentList built from the stacked totals.
								bool hold = seriesFit.RemoveNaN;
								stack.Merge(seriesFit[0], useFitType == FitTypeEnum.Spline);

								// A clipped merge falls back to straight lines for this series.
								if (stack.IsClipped)
									useFitType = FitTypeEnum.Line;
								// Transform here into log points since stacked values are now absolute.
								if (xIsLog || zIsLog)
									points = ScalePoints(stack.Points, az_Min, xAxis, az);
								else 
									points = stack.Points;
								seriesFit = new SegmentList(cData.Hole, points);
								seriesFit.RemoveNaN = hold;
							}

							// Builds the segments for unstacked series, or rebuilds them from the
							// stacked totals.
							seriesFit.BuildSegments();

							// Store the computed points.
							if (is3D || loPath)
								pColl[index] = seriesFit;

							Brush fillBrush = null;
							DrawDataSeriesEventArgs args = null;
							if (draw)
							{
								// Brush bounds are the series rectangle clamped at the baseline,
								// or the whole plot when empty; curved fits get a 2-pixel margin
								// on each side.
								RectangleF minMax = GetBarRectangleClamped(cds, az_Min);
								if (minMax.IsEmpty)
								{
									minMax = PlotBounds;
								}
								else if (cds.FitType != FitTypeEnum.Line) minMax.Inflate(2f, 2f);
								
								// Fill brush priority: a DrawDataSeries handler's brush, then a
								// point style registered for the whole series (point index -1),
								// then the series FillStyle.
								if (useUserPaint)
								{
									args = new DrawDataSeriesEventArgs(GroupIndex, index, minMax);
									HostControl.OnDrawDataSeries(cds, args);
									if (args.Brush != null) fillBrush = args.Brush;
								}

								// Check if the PointStyle is set for this series.
								if (fillBrush == null)
								{
									PointStyle s = cData.PointStylesList.FindPointStyle(index, -1);
									if (s != null)
										fillBrush = s.FillStyle.GetBrush(minMax);
								}

								if (fillBrush == null)
									fillBrush = cds.FillStyle.GetBrush(minMax);
							}

							// Create a pen for the outline.
							Pen borderPen = null;
							// The outline pen exists only when the group draws its own outline; it
							// is disposed after all segments of the series.
							if (HasOwnOutline)
								ApplyOutline(ref borderPen, cds.FillStyle);

							int drawIndex = 0;
							// Loop thru the subsections into which the holes divide the curve.
							foreach (DataPoint[] pa in seriesFit)
							{
								// The clamp window is computed once per series, while all four
								// limits are still 0. E.g. an X axis of 0..10 gives a margin of
								// 10*10000 = 100000, so X is clamped to [-100000, 100010].
								if (isDoubleLineMM)
								{
									if (doubleLineMinXValue == doubleLineMaxXValue && doubleLineMinYValue == doubleLineMaxYValue)
									{
										doubleLineMinXValue = xAxis.Minimum;
										doubleLineMaxXValue = xAxis.Maximum;

										if (xIsLog)
										{
											doubleLineMaxXValue = xAxis.ToLogScale(doubleLineMaxXValue);
											doubleLineMinXValue = xAxis.ToLogScale(doubleLineMinXValue);
										}

										double doubleLineView = (doubleLineMaxXValue - doubleLineMinXValue) * 10000;

										doubleLineMinXValue -= doubleLineView;
										doubleLineMaxXValue += doubleLineView;

										doubleLineMinYValue = az.Minimum;
										doubleLineMaxYValue = az.Maximum;

										if (zIsLog)
										{
											doubleLineMaxYValue = az.ToLogScale(doubleLineMaxYValue);
											doubleLineMinYValue = az.ToLogScale(doubleLineMinYValue);
										}

										doubleLineView = (doubleLineMaxYValue - doubleLineMinYValue) * 10000;

										doubleLineMinYValue -= doubleLineView;
										doubleLineMaxYValue += doubleLineView;
									}

									for (int z = 0; z < pa.Length; z++)
									{
										if (pa[z].X > doubleLineMaxXValue)
											pa[z].X = doubleLineMaxXValue;
										else if (pa[z].X < doubleLineMinXValue)
											pa[z].X = doubleLineMinXValue;

										// Y is not clamped for 100% stacking, because those values
										// are later divided by column totals.
										if (!loPath)
										{
											if (pa[z].Y > doubleLineMaxYValue)
												pa[z].Y = doubleLineMaxYValue;
											else if (pa[z].Y < doubleLineMinYValue)
												pa[z].Y = doubleLineMinYValue;
										}
									}
								}
								
								// drawIndex numbers the segments of this series in drawing order.
								if (draw)
								{
									// Track the series information.
									r.Pending.Add(new SeriesPointData(Group.ChartData.SeriesList.IndexOf(cds), drawIndex, pa));
									drawIndex ++;
								}

								// Render the series.
								PointF[] points3D = t.TransformToPointFs(pa);
								int count3D = points3D.Length;

								// A segment with a single point produces no path and no extra
								// points.
								if (count3D > 1)
								{
									if (draw)
									{
										GraphicsPath p = new GraphicsPath();
										// Too few points for the requested curve (spline under 3,
										// Beziers under 4) falls back to straight lines.
										bool threePt = useFitType == FitTypeEnum.Spline && count3D < 3 || useFitType == FitTypeEnum.Beziers && count3D < 4;
										if (useFitType == FitTypeEnum.Line || threePt)
										{
											p.StartFigure();
											p.AddLines(points3D);
											DrawBezierFillFix(p, az_Min, pa, stack, t);
											p.CloseFigure();
										}
										else if (useFitType == FitTypeEnum.Spline)
										{
											p.StartFigure();
											p.AddCurve(points3D);
											DrawBezierFillFix(p, az_Min, pa, stack, t);
											p.CloseFigure();
										}
										else if (useFitType == FitTypeEnum.Beziers)
										{
											int len = points3D.Length;
											// AddBeziers needs 3k+1 points; any integer x gives
											// x*3+4 in that form. The leftover points, lenLin of
											// them, are drawn as lines after the Bezier part.
											int lenBez = ToPixelIntPair(len - 4, 3) * 3 + 4;
											int lenLin = len - lenBez;

											if (lenBez > 0)
											{
												p.StartFigure();
												PointF[] pf = new PointF[lenBez];
												
												for (int u = 0; u < lenBez; u++)
													pf[u] = points3D[u];
												
												p.AddBeziers(pf);
												
												if (lenLin > 0)
												{
													// One extra slot so the line part starts at the last
													// Bezier point (index lenBez-1), keeping the outline
													// unbroken.
													pf = new PointF[lenLin + 1];
													int n = 0;

													for (int u = lenBez - 1; u < len; u++)
													{
														pf[n] = points3D[u];
														n ++;
													}

													p.AddLines(pf);
												}

												// Beziers reach here only with no stack, because
												// stacked Bezier series are skipped above, so the
												// plain baseline closure is used.
												DrawBezierFillFix(p, az_Min, pa, t);
												p.CloseFigure();
											}
										}
										// Track the points 
										r.Shapes.Add(new ChartSeriesRenderer.PointSegment(index, p.PathPoints));
										// Bar dividers are added only when painting directly with
										// an outline pen and the display type is Histogram.
										if (ts == null && IsHistogram && borderPen != null)
										{
											DisplayTypeEnum type = cds.Histogram.DisplayType;

											if (type.Equals(DisplayTypeEnum.Histogram))
											{
												// Draw the borders between the bars.
												DrawBezierFill(p, t, points3D, az_Min);
											}
										}

										// In deferred mode the path is not disposed here; it stays
										// referenced from ts, which is disposed after Sizer has
										// drawn it.
										if (ts != null)
										{
											PathFill tion = new PathFill(cds.FillStyle.FillColor, p);
											tion.Clip = g.Clip;
											ts.Add(tion);
										}
										else
										{
											// Draw the graphics path
											if (fillBrush != null)
												g.FillPath(fillBrush, p);

											// Draw the lines if specified.
											if (borderPen != null)
												g.DrawPath(borderPen, p);
											p.Dispose();
										}
									}

									// For stacked series, each point whose entry in the merger's
									// visibility mask is true is added to the mapper as an extra
									// point.
									if (stack != null)
									{
										int lenc = points3D.Length;
										bool[] isTransition = stack.GetVisibilityMask();

										for (int i = 0; i < lenc; i++)
										{
											if (isTransition[i])
												r.AddExtraPoint(index, pa[i]);
										}
									}
								}
							}

							// Dispose the temp pen if it is created.
							if (borderPen != null)
								borderPen.Dispose();

							// Reset the user paint reference.
							if (args != null)
								args.DisposeOwnedObjects();
						}
					}
				}

				// The post-draw event fires here only for series drawn in this loop.
				if (draw && cds.HasPostDrawHandlers) cds.RaisePostDraw(new PostDrawSeriesEventArgs(cds, g));
			}

			// Normalizes the collected totals to 0..1 and draws the series last to first.
			if (loPath)
			{
				double[] sum = null;

				System.Drawing.Pen borderPen = null;
				if (HasOwnOutline)
					ApplyOutline(ref borderPen, null);

				// Normalize the points into 0 ~ 1.
				for (int k = count - 1; k >= 0; k--)
				{
					if (pColl[k] != null)
					{
						// totala is a running position across all segments of a series, so values
						// are matched to totals by flattened index.
						int totala = 0;
						// Sum up all the series.
						if (sum == null)
						{
							foreach (DataPoint[] cpa in pColl[k])
								totala += cpa.Length;
							
							// The first collected series from the end supplies the column totals,
							// and its own values become 1.
							sum = new double[totala];
							totala = 0;
							// Set the values.
							foreach (DataPoint[] cpa in pColl[k])
							{
								for (int n = 0; n < cpa.Length; n ++)
								{
									sum[totala ++] = cpa[n].Y;
									cpa[n].Y = 1;
								}
							}
						}
						else
						{
							foreach (DataPoint[] cpa in pColl[k])
							{
								for (int n = 0; n < cpa.Length; n ++)
								{
									if (totala < sum.Length)
									{
										// A zero total leaves the value unchanged. Positions
										// beyond the totals array are skipped. E.g. totals [10,
										// 20] turn a series [4, 5] into [0.4, 0.25].
										if (sum[totala] != 0)
											cpa[n].Y /= sum[totala];

										totala ++;
									}
								}
							}
						}
					}
				}

				// Go through the entire series and render them in reverse.
				if (!is3D)
				{
					int drawIndex = 0;
					// Each area here is closed to the baseline, not to the series below. Drawing
					// the last series (all 1s) first lets lower series paint over it.
					for (int k = count - 1; k >= 0; k--)
					{
						if (pColl[k] != null)
						{
							ChartDataSeries cds = cData[k];
							// Call custom drawSeries method.
							if (!cds.HasDrawHandlers || !cds.RaiseDraw(new DrawSeriesEventArgs(cds, g)))
							{
								// Get the brush to draw the series.
								Brush fillBrush = null;
								DrawDataSeriesEventArgs args = null;
								if (useUserPaint)
								{
									args = new DrawDataSeriesEventArgs(GroupIndex, k, PlotBounds);
									HostControl.OnDrawDataSeries(cData[k], args);
									if (args.Brush != null) fillBrush = args.Brush;
								}

								if (fillBrush == null) fillBrush = cData[k].FillStyle.GetBrush(PlotBounds);

								// Check the fit type.
								FitTypeEnum fitType = cData[k].FitType;

								// Render the series.
								foreach (DataPoint[] pa in pColl[k])
								{
									r.Pending.Add(new SeriesPointData(k, drawIndex, pa));
									drawIndex ++;

									PointF[] points3D = t.TransformToPointFs(pa);
									int count3D = points3D.Length;

									if (count3D > 1)
									{
										GraphicsPath p = new GraphicsPath();
										// Under 4 points or a line fit uses straight segments;
										// Bezier series never reach this loop because stacked
										// groups skip them in the first loop.
										if (fitType == FitTypeEnum.Line || count3D < 4)
										{
											p.StartFigure();
											p.AddLines(points3D);
											DrawBezierFillFix(p, az_Min, pa, null, t);
											p.CloseFigure();
										}
										else if (fitType == FitTypeEnum.Spline)
										{
											p.StartFigure();
											p.AddCurve(points3D);
											DrawBezierFillFix(p, az_Min, pa, null, t);
											p.CloseFigure();
										}

										r.Shapes.Add(new ChartSeriesRenderer.PointSegment(k, p.PathPoints));

										if (ts != null)
										{
											PathFill tion = new PathFill(cds.FillStyle.FillColor, p);
											tion.Clip = g.Clip;
											ts.Add(tion);
										}
										else
										{
											if (fillBrush != null) g.FillPath(fillBrush, p);
											
											// Draw the border line.
											if (HasOwnOutline)
												ApplyOutline(ref borderPen, cds.FillStyle);
											// The pen is reapplied from each series' fill style on
											// every segment, then disposed once after all series.
											if (borderPen != null) g.DrawPath(borderPen, p);
											p.Dispose();
										}
									}
								}

								// Reset the user paint reference.
								if (args != null) args.DisposeOwnedObjects();

								// Call the post draw series method.
								if (cds.HasPostDrawHandlers) cds.RaisePostDraw(new PostDrawSeriesEventArgs(cds, g));
							}
						}
					}
				}

				if (borderPen != null) borderPen.Dispose();
			}

			// The 3D pass gives each visible series its own depth slot and draws top, side, base
			// and end faces around the front path.
			if (is3D)
			{
				int visibleGroups = Canvas.visibleGroupCount;
				int layerCount = Canvas.view3D.GroupCount;
				// Calculate the number of the displayed series.
				int effectiveCount = 0;
				float depthX = 0f;
				float depthY = 0f;
				float startX = 0f;
				float startY = 0f;
				Pen pen = null;
				SolidBrush transparentBrush = null;

				float barRatio = 1f;
				// SeriesWidth is a percentage: e.g. 60 gives barRatio 0.6 and gapRatio 0.4.
				// barRatio is clamped to [0.1, 1].
				if (cData.SeriesWidth != 100)
				{
					barRatio = 0.01f * cData.SeriesWidth;
					if (barRatio < 0.1f)
						barRatio = 0.1f;
					if (barRatio > 1f)
						barRatio = 1f;
				}
				float gapRatio = 1f - barRatio;
				PolygonShape surface = null;

				double xMin, xMax;
				if (xIsLog)
				{
					xMin = xAxis.ToLogScale(xAxis.Minimum);
					xMax = xAxis.ToLogScale(xAxis.Maximum);
				}
				else
				{
					xMin = xAxis.Minimum;
					xMax = xAxis.Maximum;
				}
				double yMin, yMax;
				if (zIsLog)
				{
					yMin = az.ToLogScale(az.Minimum);
					yMax = az.ToLogScale(az.Maximum);
				}
				else
				{
					yMin = az.Minimum;
					yMax = az.Maximum;
				}
				SetClipBounds(xMin, yMin, xMax, yMax, t);
				// Edge caps are forced when the baseline lies strictly inside the value range,
				// e.g. axis -5..20 with baseline 0.
				ForcesEdgeCaps = az_Min > yMin && az_Min < yMax;

				// Only non-Exclude series count toward the depth split, including series with no
				// points.
				foreach (ChartDataSeries cds in cData.SeriesList)
					if (cds.Display != SeriesDisplayEnum.Exclude) effectiveCount ++;

				if (r.PointSets == null) 
					r.PointSets = new PolygonShapeList();
			
				// Calculate the depth of a single series.
				depthX = Canvas.view3D.StepX / effectiveCount;
				depthY = Canvas.view3D.StepY / effectiveCount;
				// startX and startY offset this group behind the groups drawn in front of it, by
				// one full step per group.
				startX = Canvas.view3D.StepX * (layerCount - visibleGroups);
				startY = Canvas.view3D.StepY * (layerCount - visibleGroups);

				if (HasOwnOutline)
					pen = new Pen(DefaultColor);
				else
					pen = new Pen(Color.Empty);
				transparentBrush = new SolidBrush(Color.Empty);
				
				// This decides whether segments are walked from the other end and which end of
				// each segment gets the end face.
				bool reverse = IsClipped(-depthX, -depthY);

				PointF[] array1 = new PointF[4];
				PointF[] array2 = new PointF[4];
				int series3DIndex = -1;
				
				// Iterate through the chart data series.
				for (int index1 = 0; index1 < count; index1 ++)
				{
					int a = index1;
					
					// Stacked groups are walked last to first.
					if (stack != null) a = count - 1 - index1;
					
					ChartDataSeries cds1 = cData.SeriesList[a];
					
					// Call custom drawSeries method.
					if (!cds1.HasDrawHandlers || !cds1.RaiseDraw(new DrawSeriesEventArgs(cds1, g)))
					{
						// The depth slot advances for every non-Exclude series, even those with no
						// collected points, matching effectiveCount.
						if (cds1.Display != SeriesDisplayEnum.Exclude) series3DIndex ++;

						if (pColl[a] != null)
						{
							transparentBrush.Color = cds1.LineStyle.Color;
							if (!HasOwnOutline)
								pen.Color = cds1.LineStyle.Color;
							else 
								ApplyOutline(ref pen, cds1.FillStyle);

							// Get the brush to draw the series.
							Brush fillBrush = null;
							DrawDataSeriesEventArgs args = null;
							if (useUserPaint)
							{
								args = new DrawDataSeriesEventArgs(GroupIndex, a, PlotBounds);
								HostControl.OnDrawDataSeries(cds1, args);
								if (args.Brush != null) fillBrush = args.Brush;
							}

							if (fillBrush == null) fillBrush = cds1.FillStyle.GetBrush(PlotBounds);

							// Reverse the array.
							if (reverse)
								pColl[a].Reverse();
							
							// Initialize the start offset for the first points.
							float offsetX = startX - depthX * series3DIndex;
							// Together with offsetX, shifts series n back by n depth steps from
							// the group start; e.g. startX 0, depthX 10, slot 2 gives -20.
							float offsetY = startY - depthY * series3DIndex;

							// Render the series.
							int j1 = 0;
							foreach (DataPoint[] pa in pColl[a])
							{
								// Adding one step here undoes the step subtracted at the end of
								// the previous segment, so all segments of a series share the same
								// offset.
								if (j1 > 0)
								{
									offsetX += depthX;
									offsetY += depthY;
								}
								SeriesPointData o = new SeriesPointData(Group.ChartData.SeriesList.IndexOf(cds1), j1, pa);

								// The trailing extra slot of the point data holds the offset one
								// depth step further back.
								o.SetLastPoint(offsetX - depthX, offsetY - depthY);
								r.Pending.Add(o);
								
								j1 ++;

								PointF[] points3D = t.TransformToPointFs(pa);
								int count3D = points3D.Length;

								// The 3D front path always uses straight segments, whatever the
								// fit type.
								GraphicsPath p = new GraphicsPath();
								p.StartFigure();
								p.AddLines(points3D);
								DrawBezierFillFix(p, az_Min, pa, t);
								p.CloseFigure();

								bool isStepped = IsHistogram && cds1.Histogram.DisplayType.Equals(DisplayTypeEnum.Histogram);
								if (isStepped)
								{
									// Draw the borders between the bars.
									DrawBezierFill(p, t, points3D, az_Min);
								}
								
								DataPoint o2 = new DataPoint();
								
								// Get the bottom coordinate for the end surface.
								if (reverse)
									o2.X = pa[0].X;
								else
									o2.X = pa[count3D - 1].X;

								o2.Y = az_Min;

								// Clamping keeps the faces of off-plot points on the edge of the
								// clip area.
								float front1y = ChartMath.ClampSingle(points3D[0].Y, ClipTop, ClipBottom);
								float front2y = ChartMath.ClampSingle(points3D[count3D - 1].Y, ClipTop, ClipBottom);
								float front1x = ChartMath.ClampSingle(points3D[0].X, ClipLeft, ClipRight);
								float front2x = ChartMath.ClampSingle(points3D[count3D - 1].X, ClipLeft, ClipRight);
								
								// End-face corners: [0] top of the end point, [1] that corner
								// pushed back by the bar depth, [3] the baseline under the end,
								// [2] its pushed-back copy.
								if (reverse)
								{
									array1[0].X = front1x + offsetX - depthX * gapRatio;
									array1[0].Y = front1y + offsetY - depthY * gapRatio;
								}
								else
								{
									array1[0].X = front2x + offsetX - depthX * gapRatio;
									array1[0].Y = front2y + offsetY - depthY * gapRatio;
								}
								array1[1].X = array1[0].X - depthX * barRatio;
								array1[1].Y = array1[0].Y - depthY * barRatio;
								array1[3] = t.TransformToPointF(o2);
								array1[3].X = ChartMath.ClampSingle(array1[3].X, ClipLeft, ClipRight);
								array1[3].Y = ChartMath.ClampSingle(array1[3].Y, ClipTop, ClipBottom);
								array1[3].X = array1[3].X + offsetX - depthX * gapRatio;
								array1[3].Y = array1[3].Y + offsetY - depthY * gapRatio;
								array1[2].X = array1[3].X - depthX * barRatio;
								array1[2].Y = array1[3].Y - depthY * barRatio;
								
								// Get the base coordinates of the series start.
								o2.X = pa[0].X;
								o2.Y = az_Min;
								
								array2[0] = t.TransformToPointF(o2);
								array2[0].X = ChartMath.ClampSingle(array2[0].X, ClipLeft, ClipRight);
								array2[0].Y = ChartMath.ClampSingle(array2[0].Y, ClipTop, ClipBottom);
								// Origin takes the clamped baseline pixel of the segment start
								// before any depth offset is applied.
								Origin = array2[0];
								
								bool oppositedirection;
								// The face layout depends on orientation, the sign of the group's
								// start offset and axis direction; it decides which base and side
								// faces are drawn.
								if (!IsInverted && startY > 0f && !IsYAscending
									|| !IsInverted && startY < 0f && IsYAscending
									|| IsInverted && startX < 0f && !IsXAscending)
								{
									oppositedirection = true;
								}
								else if (IsInverted && startX > 0f)
								{
									oppositedirection = IsXAscending;
								}
								else
								{
									oppositedirection = false;
								}
								
								// Get the base coordinates of the series end.
								o2.X = pa[count3D - 1].X;
								o2.Y = az_Min;

								array2[3] = t.TransformToPointF(o2);
								array2[3].X = ChartMath.ClampSingle(array2[3].X, ClipLeft, ClipRight);
								array2[3].Y = ChartMath.ClampSingle(array2[3].Y, ClipTop, ClipBottom);
								array2[0].X += offsetX - depthX * gapRatio;
								array2[0].Y += offsetY - depthY * gapRatio;
								array2[1].X = array2[0].X - depthX * barRatio;
								array2[1].Y = array2[0].Y - depthY * barRatio;
								array2[3].X += offsetX - depthX * gapRatio;
								array2[3].Y += offsetY - depthY * gapRatio;
								array2[2].X = array2[3].X - depthX * barRatio;
								array2[2].Y = array2[3].Y - depthY * barRatio;
				
								// Base edge lines are skipped when the start and end baseline
								// corners coincide.
								if (!oppositedirection || ForcesEdgeCaps)
								{
									if (!array2[0].Equals(array2[3]))
									{
										g.DrawLine(pen, array2[0], array2[3]);
										if (reverse)
											g.DrawLine(pen, array2[2], array2[3]);
										else
											g.DrawLine(pen, array2[0], array2[1]);
									}
								}
						
								// The top surface uses a lightened shade of the fill color.
								transparentBrush.Color = Canvas.view3D.ShadeColor(cds1.FillStyle.FillColor, ColorRole.Lightened);

								if (oppositedirection)
								{
									if (isStepped && pen != null)
										DrawBezierLines(g, pen, points3D, xAxis.Reversed, az.Reversed, offsetX, offsetY);
									
									// Draw the top surface.
									DrawSeriesSegments(g, transparentBrush, pen, points3D, offsetX - depthX * gapRatio, offsetY - depthY * gapRatio, -depthX * barRatio, -depthY * barRatio, reverse, a, null, r.PointSets, true);
									// Without forced edge caps, the side faces are drawn with
									// positive depth, and the base quad is recorded as a face with
									// point index -1.
									if (!ForcesEdgeCaps)
									{
										DrawSide(g, transparentBrush, pen, t, pa, az_Min, offsetX - depthX * gapRatio, offsetY - depthY * gapRatio, depthX * barRatio, depthY * barRatio, oppositedirection);
										surface = new PolygonShape(a, -1, (PointF[])array2.Clone());
										r.PointSets.Add(surface);
									}
								}
								else
								{
									if (isStepped && pen != null)
										DrawBezierLines(g, pen, points3D, xAxis.Reversed, az.Reversed, offsetX, offsetY);
									
									DrawSeriesSegments(g, transparentBrush, pen, points3D, offsetX - depthX * gapRatio, offsetY - depthY * gapRatio, -depthX * barRatio, -depthY * barRatio, reverse, a, null, r.PointSets, true);
								}

								// The front path is translated by the offset minus one depth step.
								offsetX -= depthX;
								offsetY -= depthY;

								// The matrix is skipped when there is nothing to move.
								if (offsetX != 0 || offsetY != 0)
								{
									Matrix matrix = new Matrix();
									matrix.Translate(offsetX, offsetY);
									p.Transform(matrix);
								}

								// Shapes are recorded after translation so they match where the
								// path is painted.
								r.Shapes.Add(new ChartSeriesRenderer.PointSegment(a, p.PathPoints));

								Region originalRegion = g.Clip;
								// The clip is the plot clip area moved by the same offset and one
								// pixel larger in each dimension. The previous clip is restored
								// right after painting.
								Rectangle cg = new Rectangle((int)Math.Round((double)(ClipLeft + offsetX)), (int)Math.Round((double)(ClipTop + offsetY)), (int)Math.Round((double)(ClipRight - ClipLeft)) + 1, (int)Math.Round((double)(ClipBottom - ClipTop)) + 1);
								g.SetClip(cg);

								transparentBrush.Color = cds1.FillStyle.FillColor;

								if (ts == null)
								{
									// Draw the graphics path
									if (fillBrush != null) g.FillPath(fillBrush, p);
									if (pen != null) g.DrawPath(pen, p);
								}
									
								g.Clip = originalRegion;
									
								// Render the front end surface.
								if (LastPolygon != null)
								{
									// The end face reuses the corners of LastPolygon: [0] and [3]
									// when reversed, [1] and [2] otherwise.
									if (reverse)
									{
										array1[0] = LastPolygon[0];
										array1[1] = LastPolygon[3];
									}
									else
									{
										array1[0] = LastPolygon[1];
										array1[1] = LastPolygon[2];
									}

									// The bottom corners are lined up with the top ones on X (Y
									// when inverted), so the end face has straight sides in
									// pixels.
									if (IsInverted)
									{
										array1[2].Y = array1[1].Y;
										array1[3].Y = array1[0].Y;
									}
									else
									{
										array1[2].X = array1[1].X;
										array1[3].X = array1[0].X;
									}

									transparentBrush.Color = Canvas.view3D.ShadeColor(cds1.FillStyle.FillColor, ColorRole.Darkened);
									g.FillPolygon(transparentBrush, array1);
									if (pen != null) g.DrawPolygon(pen, array1);

									surface = new PolygonShape(a, -1, (PointF[])array1.Clone());
									r.PointSets.Add(surface);
								}
								
								// In deferred mode, every recorded face of this series becomes a
								// PathFill (index -1) or OutlinePathFill (index -2). The front
								// path is added with cg as its bounds.
								if (ts != null) 
								{
									Color persistent = cds1.FillStyle.FillColor;
									PathFill drawObject3D = null;

									foreach (PolygonShape l in r.PointSets)
									{
										if (l.SeriesIndex == a) 
										{
											if (l.PointIndex == -1)
												drawObject3D = new PathFill(persistent, l.GetPath());
											else if (l.PointIndex == -2)
												drawObject3D = new OutlinePathFill(persistent, l.GetPath());
											
											drawObject3D.Clip = g.Clip;
											ts.Add(drawObject3D);
										}
									}
									drawObject3D = new PathFill(persistent, p);
									drawObject3D.Bounds = cg;
									ts.Add(drawObject3D);
								}
								else
								{
									p.Dispose();
								}
							}

							// Reset the user paint reference.
							if (args != null) args.DisposeOwnedObjects();
						}
						
						// Call the post draw series method.
						if (cds1.HasPostDrawHandlers) cds1.RaisePostDraw(new PostDrawSeriesEventArgs(cds1, g));
					}
				}

				if (pen != null) pen.Dispose();
				if (transparentBrush != null) transparentBrush.Dispose();

				// Reverse the surface array.
				r.PointSets.Reverse();
			}

			// Render the collected fills into the specified Graphics.
			if (ts != null)
			{
				// 3D fills go through DrawItems with the 3D resource and the sizer bounds; 2D
				// fills use Draw.
				if (is3D) 
					Sizer.DrawItems(g, ts, Sizer.Bounds, ChartResources.Default3D);
				else
					Sizer.Draw(g, ts);
				
				ts.Dispose();
			}

			// The offset transform is reset once all series are drawn.
			t.Reset();
		}
		else
		{
			// This chart is empty of data, rendering is complete.
			r.SetTransform(IsInverted, xAxis.PixelsPerUnit, az.PixelsPerUnit, xAxis.PixelOffset, az.PixelOffset);
		}

		// Draw the trends.
		cData.TrendsList.DrawFilteredTrendLines(g, Group, true);
					
		// Draw the functions.
		cData.FunctionsList.PaintByDataMode(g, true);
		
		// Restore the graphics state.
		g.Restore(gs);
	}

	# region double line
	/// <summary>
	/// Returns a flat list of X pairs, each a run start and end along yBase. Crossings are found by
	/// linear interpolation, and an odd count is closed with the last X. E.g. (0,2),(2,-2),(4,2),
	/// yBase 0, no edge caps: 0 is added at the start, crossings add 1 and 3, and 4 is appended,
	/// giving pairs [0,1] and [3,4].
	/// </summary>
	private double[] FindJoinIntersectsWithSamePointPairs(DataPoint[] points, double yBase, bool boundToXMinBox)
	{
		ArrayList temp = new ArrayList();

		double val;
		int length = points.Length;

		// With edge caps, the first X opens a run when the start is below the base and
		// boundToXMinBox is false, or at or above it and the flag is true.
		if (ForcesEdgeCaps)
		{
			if (points[0].Y < yBase && !boundToXMinBox || points[0].Y >= yBase && boundToXMinBox)
			{
				// Add the start point.
				val = points[0].X;
				temp.Add(val);
			}
		}
		else if (points[0].Y >= yBase)
		{
			val = points[0].X;
			temp.Add(val);
		}

		// Find a pair of points separated by a intersection.
		for (int i = 0; i < length - 1; i ++)
		{
			if (points[i].Y >= yBase && points[i + 1].Y < yBase)
			{
				// dy cannot be zero here, because the two Y values lie on opposite sides of yBase.
				val = points[i].X + (points[i + 1].X - points[i].X) * (yBase - points[i].Y) / (points[i + 1].Y - points[i].Y);
				temp.Add(val);
			}
			
			if (points[i].Y < yBase && points[i + 1].Y >= yBase)
			{
				val = points[i].X + (points[i + 1].X - points[i].X) * (yBase - points[i].Y) / (points[i + 1].Y - points[i].Y);
				temp.Add(val);
			}
		}

		// An odd count means the last run never crossed back, so the final X closes it.
		if (temp.Count % 2 != 0)
		{
			val = points[length - 1].X;
			temp.Add(val);
		}

		return (double[])temp.ToArray(typeof(double));
	}

	/// <summary>
	/// For each X pair, fills and outlines a quad made of the two clamped baseline pixels plus
	/// offset, and their copies moved back by the depth.
	/// </summary>
	private void DrawSide(Graphics g, Brush brush, Pen pen, BarGeometryBuilder t, DataPoint[] points, double yBase, float offsetX, float offsetY, float depthX, float depthY, bool boundToXMinBox)
	{
		double[] array = FindJoinIntersectsWithSamePointPairs(points, yBase, boundToXMinBox);
		int length = array.Length / 2;
		PointF[] pFArray = new PointF[4];
		DataPoint p = new DataPoint();

		for (int i = 0; i < length; i ++)
		{
			p.X = array[i * 2];
			p.Y = yBase;
			pFArray[0] = t.TransformToPointF(p);
			pFArray[0].X = ChartMath.ClampSingle(pFArray[0].X, ClipLeft, ClipRight);
			pFArray[0].Y = ChartMath.ClampSingle(pFArray[0].Y, ClipTop, ClipBottom);

			p.X = array[i * 2 + 1];
			p.Y = yBase;
			pFArray[3] = t.TransformToPointF(p);
			pFArray[3].X = ChartMath.ClampSingle(pFArray[3].X, ClipLeft, ClipRight);
			pFArray[3].Y = ChartMath.ClampSingle(pFArray[3].Y, ClipTop, ClipBottom);

			pFArray[0].X += offsetX;
			pFArray[0].Y += offsetY;
			pFArray[1].X = pFArray[0].X - depthX;
			pFArray[1].Y = pFArray[0].Y - depthY;
			pFArray[3].X += offsetX;
			pFArray[3].Y += offsetY;
			pFArray[2].X = pFArray[3].X - depthX;
			pFArray[2].Y = pFArray[3].Y - depthY;

			g.FillPolygon(brush, pFArray);

			if (pen != null)
				g.DrawPolygon(pen, pFArray);
		}
	}
	# endregion double line

	/// <summary>
	/// Holds one segment as parallel X and Y arrays plus, by default, one trailing slot that
	/// SetLastPoint fills; Render stores the 3D offset there.
	/// </summary>
	internal class SeriesPointData
	{
		public double[] XValues;
		public double[] YValues;
		public int SeriesIndex;
		public int PointIndex;

		/// <summary>
		/// With addExtra, the arrays are one longer than the points and the extra slot starts at
		/// (0,0).
		/// </summary>
		public void Initialize(int seriesIndex, int pointIndex, DataPoint[] points, bool addExtra)
		{
			int length = points.Length;
			if (addExtra)
				length++;
			SeriesIndex = seriesIndex;
			PointIndex = pointIndex;
			XValues = new double[length];
			YValues = new double[length];
			for (int i = 0; i < points.Length; i++)
			{
				XValues[i] = points[i].X;
				YValues[i] = points[i].Y;
			}
			if (addExtra)
			{
				XValues[points.Length] = 0;
				YValues[points.Length] = 0;
			}
		}

		/// <summary>
		/// Same layout as the DataPoint overload, with the float pixel values widened to double.
		/// </summary>
		public void Initialize(int seriesIndex, int pointIndex, PointF[] points, bool addExtra)
		{
			int length = points.Length;
			if (addExtra)
				length++;
			SeriesIndex = seriesIndex;
			PointIndex = pointIndex;
			XValues = new double[length];
			YValues = new double[length];
			for (int i = 0; i < points.Length; i++)
			{
				XValues[i] = points[i].X;
				YValues[i] = points[i].Y;
			}
			if (addExtra)
			{
				XValues[points.Length] = 0;
				YValues[points.Length] = 0;
			}
		}

		/// <summary>
		/// The three-argument constructors always reserve the extra slot.
		/// </summary>
		public SeriesPointData(int seriesIndex, int pointIndex, DataPoint[] points)
		{
			Initialize(seriesIndex, pointIndex, points, true);
		}

		public SeriesPointData(int seriesIndex, int pointIndex, PointF[] points)
		{
			Initialize(seriesIndex, pointIndex, points, true);
		}

		public SeriesPointData(int seriesIndex, int pointIndex, DataPoint[] points, bool addExtra)
		{
			Initialize(seriesIndex, pointIndex, points, addExtra);
		}

		public SeriesPointData(int seriesIndex, int pointIndex, PointF[] points, bool addExtra)
		{
			Initialize(seriesIndex, pointIndex, points, addExtra);
		}

		/// <summary>
		/// Writes the final slot of each array. This is the extra slot only when it was reserved;
		/// otherwise it replaces the last real point. Null or empty arrays are left untouched.
		/// </summary>
		public void SetLastPoint(double x, double y)
		{
			if (XValues != null && XValues.Length != 0)
				XValues[XValues.Length - 1] = x;
			if (YValues != null && YValues.Length != 0)
				YValues[YValues.Length - 1] = y;
		}
	}
}
