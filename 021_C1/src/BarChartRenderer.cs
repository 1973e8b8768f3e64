/*
 * Draws one group of bar data onto a Graphics. For each x group it builds bar rectangles in data
 * units, clips them to the axis ranges, maps them to pixels, and then either paints them as flat
 * rectangles, tapered polygons or 3D solids, or collects them into a fill list when fills are
 * suppressed. The shapes and bounds are recorded in a BarHitTester that becomes Group.Plot. The
 * optional bar lines between stacked groups read those bounds back through FindAdjacentBounds and
 * CollapseToEdge. Series draw handlers run before the bars and post-draw handlers after. Trend
 * lines and functions are painted in one pass before the bars and one after.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using C1.Win.C1Chart;

[System.ComponentModel.TypeConverter(typeof(C1.Win.C1ChartBase.c1ChartTypeConverter))]
internal class BarChartRenderer : SeriesRenderer
{
	#region ctor

	public BarChartRenderer(ChartPanel panel, ChartGroup chartGroup) : base(panel, chartGroup)
	{}
	#endregion

	/// <summary>
	/// The group stores overlap as a percentage, so a setting of 20 becomes 0.2 here. The result is
	/// the fraction of each bar's width shared with its neighbour in a cluster.
	/// </summary>
	private float ClusterOverlap
	{
		get { return Group.Bar.ClusterOverlap / 100f; }
	}

	/// <summary>
	/// Percentage of the smallest x gap that a cluster fills, as a fraction; 80 becomes 0.8.
	/// </summary>
	private float ClusterWidth
	{
		get { return Group.Bar.ClusterWidth / 100f; }
	}

	private bool MixedStacking
	{
		get { return Group.Bar.MixedStacking; }
	}

	public override void Render(Graphics g, Rectangle chartRect)
	{
		// Cleared first, so Group.Plot stays null when the canvas is hidden and no hit tester is
		// built.
		Group.Plot = null;
		bool stacked = Group.Stacked;
		bool percent = stacked && Group.Is100Percent;
		if (Canvas.Visible)
		{
			// Saved so that the clip changes below can be undone by the Restore at the end of the
			// visible branch.
			GraphicsState gs = g.Save();
			Rectangle r = Canvas.Bounds;
			// Widens the clip by one pixel on every side, so a 100x50 canvas at (10,10) clips to
			// 102x52 at (9,9).
			r.Inflate(1, 1);
			g.SetClip(r);
			ChartData chartData = Group.ChartData;
			ChartAxis xAxis = Layout.PrimaryXAxis;
			ChartAxis yAxis;
			// DrawingOrder 0 plots against the primary Y axis; any other value uses the secondary
			// Y2 axis.
			if (Group.DrawingOrder == 0)
				yAxis = Layout.PrimaryYAxis;
			else
				yAxis = Layout.PrimaryY2Axis;

			BarHitTester hitTester = new BarHitTester(Canvas, Group);
			Group.Plot = hitTester;
			int seriesCount = chartData.SeriesList.Count;
			double scaleX = xAxis.PixelsPerUnit;
			double scaleY = yAxis.PixelsPerUnit;
			double offsetX = xAxis.PixelOffset;
			double offsetY = yAxis.PixelOffset;
			((ChartPointMapper)hitTester).SetTransform(IsInverted, scaleX, scaleY, offsetX, offsetY);
			// Functions and trend lines take two passes: false before the bars here, and true
			// after them near the end of the method.
			chartData.FunctionsList.PaintByDataMode(g, false);
			bool multiRow = Group.Bar.MultiRow;
			if (seriesCount > 0)
			{
				chartData.TrendsList.DrawFilteredTrendLines(g, Group, false);
				BarGeometryBuilder transform = CreateOffsetTransform(scaleX, scaleY, offsetX, offsetY);
				Pen pen = new Pen(DefaultColor);
				Brush brush = null;
				bool use3D = Canvas.view3D.IsDepthVisible && Group.Use3D;
				// Multi-row layout, with one depth row per series, is only kept for 3D charts that
				// are not stacked.
				multiRow = multiRow & use3D && !stacked;
				// When true, stacks split by sign, with negatives stacked below zero and positives
				// above it.
				bool splitSigns = MixedStacking | use3D;
				PieSliceGroups groups = new PieSliceGroups(chartData);
				if (stacked)
					groups.AccumulateGroups(splitSigns, percent);
				hitTester.barLayout = groups;
				bool barLines = stacked && !use3D && Group.Bar.Appearance == BarAppearanceEnum.Normal && Group.Bar.BarLines;
				bool reversedLines = barLines && yAxis.Reversed;
				int groupCount = groups.Count;
				// Worked example: a smallest x gap of 1 and ClusterWidth 80 give a barWidth of 0.8
				// data units for the whole cluster.
				double barWidth = groups.MinGap() * ClusterWidth;
				float overlap = 0f;
				if (!use3D)
					overlap = ClusterOverlap;
				int visibleSeries = groups.GetVisibleSeriesCount();
				if (visibleSeries > 1 && !stacked && !multiRow)
					barWidth /= visibleSeries * (1f - overlap) + overlap;
				bool logX = xAxis.IsLogarithmic;
				bool logY = yAxis.IsLogarithmic;
				bool reverseOrder = false;
				bool reverseStack = false;
				bool tapered = Group.Bar.Appearance == BarAppearanceEnum.Cone || Group.Bar.Appearance == BarAppearanceEnum.Pyramid;
				// Only 3D and tapered shapes are kept as polygons in PointSets. Flat rectangles
				// are recorded only through entries[k].Bounds.
				if (use3D | tapered)
				{
					if (hitTester.PointSets == null)
						hitTester.PointSets = new PolygonShapeList();
					else
						hitTester.PointSets.Clear();
				}
				if (use3D)
				{
					// In 3D the visible face decides whether groups are walked last to first and
					// clustered bars right to left. The visible Y axis decides the default
					// stacking direction.
					reverseOrder = Canvas.view3D.IsFaceVisible;
					reverseStack = Canvas.view3D.IsAxisVisible(yAxis);
				}

				// A series whose draw handler returns true is not drawn by the bar loop below, and
				// it also gets no post-draw event at the end.
				bool[] drawnByHandler = new bool[seriesCount];
				for (int i = 0; i < seriesCount; i++)
				{
					if (chartData[i].HasDrawHandlers)
						drawnByHandler[i] = chartData[i].RaiseDraw(new DrawSeriesEventArgs(chartData[i], g));
					else
						drawnByHandler[i] = false;
				}

				bool hasDataSeriesHandlers = HostControl.HasDrawDataSeriesHandlers;
				// With SuppressFills set, shapes are not painted one by one. They are collected
				// here and drawn in one call through Sizer after the loop.
				FillCollection fills = SuppressFills ? new FillCollection() : null;
				float taperStart = 0f;
				float taperEnd = 0f;
				// Sign splitting changes reverseStack per segment, so the default is kept here and
				// restored at the start of every group.
				bool reverseStackDefault = reverseStack;

				for (int gi = 0; gi < groupCount; gi++)
				{
					int groupIndex;
					// double.MinValue marks "no value seen". In stacked mode only the last running
					// total of the group is passed to the hit tester.
					double lastValue = double.MinValue;
					reverseStack = reverseStackDefault;
					if (reverseOrder)
						groupIndex = groupCount - 1 - gi;
					else
						groupIndex = gi;

					PieSliceGroups.XGroup xGroup = groups.GetGroupAt(groupIndex);
					PieSliceGroups.PointEntry[] entries = xGroup.GetPointsArray();
					bool visible = true;
					ChartDataSeries series = null;
					int entryCount = entries.Length;
					int hiddenCount = 0;
					int k = 0;
					// Counts the entries that will take space and those that will not show. A hole
					// in an ExcludeHoles series drops out of entryCount. Other holes and hidden
					// series count as hidden but still pass their values to the hit tester's
					// accumulation.
					for (; k < entryCount; k++)
					{
						series = chartData.SeriesList[entries[k].SeriesIndex];
						visible = !(series.Display == SeriesDisplayEnum.Hide);
						if (visible && chartData.IsHole(entries[k].Value))
						{
							if (series.Display == SeriesDisplayEnum.ExcludeHoles)
							{
								entryCount--;
							}
							else
							{
								hiddenCount++;
								if (!stacked)
									hitTester.AccumulateValue(xGroup.XValue, entries[k].Value);
								else
									lastValue = entries[k].Value;
							}
						}
						else if (!stacked)
							hitTester.AccumulateValue(xGroup.XValue, entries[k].Value);
						else
							lastValue = entries[k].Value;
						if (!visible)
							hiddenCount++;
					}

					// Skips drawing when no entries remain or every remaining entry is hidden. Bar
					// lines are still attempted after this block.
					if (entryCount >= 1 && entryCount != hiddenCount)
					{
						if (stacked && lastValue > double.MinValue)
							hitTester.AccumulateValue(xGroup.XValue, lastValue);

						double clusterWidth;
						// Stacked and multi-row groups draw one bar per x value. Otherwise the
						// cluster spans entryCount bars with overlap: 3 entries, barWidth 0.3077
						// and overlap 0.2 give 0.8.
						if (stacked | multiRow)
							clusterWidth = barWidth;
						else
							clusterWidth = barWidth * (entryCount * (1f - overlap) + overlap);

						// lastNegative ends as the index of the last entry before the first
						// non-negative running total. It is -1 when the first is non-negative and
						// Length-1 when all are negative. For [-3,-5,2,6] it is 1, so hasBothSigns
						// is true.
						int lastNegative = -1;
						bool hasBothSigns = false;
						if (splitSigns & stacked)
						{
							lastNegative = 0;
							for (; lastNegative < entries.Length; lastNegative++)
							{
								if (entries[lastNegative].Value >= 0d)
								{
									lastNegative--;
									break;
								}
							}
							if (lastNegative == entries.Length)
								lastNegative = entries.Length - 1;
							hasBothSigns = lastNegative >= 0 && lastNegative < entries.Length - 1;
						}

						AxisRangePair bar;
						// The first bar sits at the left edge of the cluster, x - clusterWidth/2;
						// x=5 and clusterWidth 0.8 give 4.6. Reverse order starts instead from the
						// rightmost slot, using the last entry's value.
						if (reverseOrder && !stacked && !multiRow)
							bar = new AxisRangePair(xGroup.XValue + clusterWidth / 2d - barWidth, 0d, barWidth, entries[entries.Length - 1].Value);
						else
							bar = new AxisRangePair(xGroup.XValue - clusterWidth / 2d, 0d, barWidth, entries[0].Value);

						bool drawTop = true;
						// Chooses which entry k is drawn at step n, and the stacking direction for
						// that step.
						for (int n = 0; n < entries.Length; n++)
						{
							if (reverseOrder && !stacked && !multiRow)
							{
								k = entries.Length - 1 - n;
							}
							else if (stacked)
							{
								if (percent)
								{
									k = reverseStackDefault ? entries.Length - 1 - n : n;
								}
								else if (hasBothSigns)
								{
									// With both signs and the default direction, for [-3,-5,2,6]
									// the order is k=1,0 (negatives, reversed) and then 2,3. With
									// the reversed default, the order is 3,2 (reversed) and then
									// 0,1.
									if (reverseStackDefault)
									{
										if (n < entries.Length - (lastNegative + 1))
										{
											k = entries.Length - 1 - n;
											reverseStack = true;
										}
										else
										{
											k = n - (entries.Length - (lastNegative + 1));
											reverseStack = false;
										}
									}
									else if (n <= lastNegative)
									{
										k = lastNegative - n;
										reverseStack = true;
									}
									else
									{
										k = n;
										reverseStack = false;
									}
								}
								else
								{
									// With one sign only, an all-negative stack (lastNegative >=
									// 0) flips the default direction. Otherwise the default is
									// kept.
									reverseStack = lastNegative < 0 ? reverseStackDefault : !reverseStackDefault;
									k = reverseStack ? entries.Length - 1 - n : n;
								}
							}
							else
							{
								k = n;
							}

							series = chartData.SeriesList[entries[k].SeriesIndex];
							visible = !(series.Display == SeriesDisplayEnum.Hide);
							if (visible)
								visible = !drawnByHandler[entries[k].SeriesIndex];
							if (visible)
							{
								// Holes are never drawn, nor are repeated points in clustered
								// mode. An ExcludeHoles series skips the step before the x shift
								// below, so the next bar takes its slot, which matches the reduced
								// entryCount.
								if (chartData.IsHole(entries[k].Value) || entries[k].SameAsPrevious && !stacked)
								{
									if (series.Display == SeriesDisplayEnum.ExcludeHoles)
										continue;
									visible = false;
								}
							}

							if (stacked)
							{
								if (percent)
								{
									// The last running total is the group total. With totals
									// [2,5,10], k=1 spans from 0.2 up by 0.5-0.2=0.3. A zero total
									// hides the segment instead of dividing by zero.
									double total = entries[entries.Length - 1].Value;
									if (total == 0d)
									{
										visible = false;
									}
									else
									{
										bar.Height = entries[k].Value / total;
										if (reverseStack && k == 0)
										{
											bar.Y = 0d;
										}
										else if (k > 0)
										{
											bar.Height -= entries[k - 1].Value / total;
											bar.Y = entries[k - 1].Value / total;
										}
									}
								}
								else
								{
									bar.Height = entries[k].Value;
									// A segment spans from the previous running total to its own.
									// For [-3,-5,2,6], k=1 starts at Y=-3 with height -2. A
									// segment that opens its sign's stack (k 0 or lastNegative+1)
									// starts at zero instead.
									if (reverseStack && (k == 0 || k == lastNegative + 1))
									{
										bar.Y = 0d;
									}
									else if (k != 0 && k != lastNegative + 1)
									{
										bar.Height -= entries[k - 1].Value;
										bar.Y = entries[k - 1].Value;
									}
								}
							}
							else if (n > 0)
							{
								// Clustered bars step by the unshared part of a bar; multi-row
								// bars stay at the same x and are separated by depth instead.
								if (!multiRow)
								{
									if (reverseOrder)
										bar.X -= bar.Width * (1f - overlap);
									else
										bar.X += bar.Width * (1f - overlap);
								}
								bar.Height = entries[k].Value;
							}

							if (visible)
							{
								DataPoint[] points = new DataPoint[]
								{
									new DataPoint(bar.X, bar.Y),
									new DataPoint(bar.X + bar.Width, bar.Y + bar.Height)
								};
								// The bar counts as in range when at least one corner's x and one
								// corner's y lie inside the axis limits. The corners are then
								// clamped, so a bar from 0 to 12 on an axis ending at 10 is drawn
								// up to 10.
								bool inRange = (xAxis.Minimum <= points[0].X && points[0].X <= xAxis.Maximum
										|| xAxis.Minimum <= points[1].X && points[1].X <= xAxis.Maximum)
									&& (yAxis.Minimum <= points[0].Y && points[0].Y <= yAxis.Maximum
										|| yAxis.Minimum <= points[1].Y && points[1].Y <= yAxis.Maximum);
								points[0].X = ChartMath.Clamp(points[0].X, xAxis.Minimum, xAxis.Maximum);
								points[0].Y = ChartMath.Clamp(points[0].Y, yAxis.Minimum, yAxis.Maximum);
								points[1].X = ChartMath.Clamp(points[1].X, xAxis.Minimum, xAxis.Maximum);
								points[1].Y = ChartMath.Clamp(points[1].Y, yAxis.Minimum, yAxis.Maximum);
								if (logX | logY)
									points = ScalePoints(points, chartData.Hole, xAxis, yAxis);
								points = transform.TransformToPointDs(points);

								double swap = 0d;
								// Negative values, reversed axes or inversion can give swapped
								// corners. They are sorted so that the rectangle has a
								// non-negative width and height.
								if (points[0].X > points[1].X)
								{
									swap = points[0].X;
									points[0].X = points[1].X;
									points[1].X = swap;
								}
								if (points[0].Y > points[1].Y)
								{
									swap = points[0].Y;
									points[0].Y = points[1].Y;
									points[1].Y = swap;
								}

								AxisRangePair pixelRange = new AxisRangePair(points[0].X, points[0].Y,
									points[1].X - points[0].X, points[1].Y - points[0].Y);
								RectangleF bounds = pixelRange.ToRectangleF();
								if (inRange)
								{
									// A zero-size bar that lies in range gets half a pixel, so it
									// still draws.
									if (bounds.Width == 0f)
										bounds.Width = 0.5f;
									if (bounds.Height == 0f)
										bounds.Height = 0.5f;
								}
								// Stored in the group layout that the hit tester holds as
								// barLayout. In 3D it is replaced by the depth-offset rectangle
								// further down.
								entries[k].Bounds = bounds;

								FillStyle fillStyle = series.FillStyle;
								DrawDataSeriesEventArgs args = null;
								PolygonShape shape;
								// A handler-supplied brush wins. Otherwise a point style for this
								// exact point replaces the series fill. Shaped appearances get a
								// FillStyleBrush that is resolved later against the final
								// rectangle or polygon bounds.
								if (hasDataSeriesHandlers)
								{
									args = new DrawDataSeriesEventArgs(GroupIndex, entries[k].SeriesIndex, bounds);
									HostControl.OnDrawDataSeries(series, args);
									if (args.Brush != null)
									{
										brush = args.Brush;
									}
									else
									{
										PointStyle pointStyle = chartData.PointStylesList.FindPointStyle(entries[k].SeriesIndex, entries[k].PointIndex);
										if (pointStyle != null)
											fillStyle = pointStyle.FillStyle;
										if (Group.Bar.Appearance != BarAppearanceEnum.Normal)
											brush = new FillStyleBrush(fillStyle);
										else
											brush = fillStyle.GetBrush(bounds);
									}
								}
								else
								{
									PointStyle pointStyle = chartData.PointStylesList.FindPointStyle(entries[k].SeriesIndex, entries[k].PointIndex);
									if (pointStyle != null)
										fillStyle = pointStyle.FillStyle;
									if (Group.Bar.Appearance != BarAppearanceEnum.Normal)
										brush = new FillStyleBrush(fillStyle);
									else
										brush = fillStyle.GetBrush(bounds);
								}

								// Without a separate outline, the border uses the fill's first
								// color, so bars have no visible edge line.
								if (!HasOwnOutline)
									pen.Color = fillStyle.Color1;
								else
									ApplyOutline(ref pen, fillStyle);

								// Pixel positions of the stack top and the axis minimum along the
								// value direction. CreateTaperedBar narrows each segment in
								// proportion to them, so all segments of a stack form one cone or
								// pyramid.
								if (tapered & stacked)
								{
									DataPoint top = new DataPoint(0d, percent ? yAxis.Maximum : entries[entries.Length - 1].Value);
									PointF topPixel = transform.TransformToPointF(top);
									DataPoint bottom = new DataPoint(0d, yAxis.Minimum);
									PointF bottomPixel = transform.TransformToPointF(bottom);
									if (IsInverted)
									{
										taperStart = topPixel.X;
										taperEnd = bottomPixel.X;
									}
									else
									{
										taperStart = topPixel.Y;
										taperEnd = bottomPixel.Y;
									}
								}

								if (use3D && bounds.Width > 0f && bounds.Height > 0f)
								{
									// depthPos picks the depth slot of this group among the 3D
									// groups. With multi-row, each entry gets its own row: with
									// ClusterWidth 0.8 and 4 shown entries, depthScale is 0.2, and
									// n moves the bar back by 1/4 row per step, centred by
									// 0.5*(1-0.8)*0.2.
									int rowCount = Canvas.visibleGroupCount;
									float depthPos = Canvas.view3D.GroupCount - rowCount - 1;
									float depthScale = multiRow ? ClusterWidth / (entryCount - hiddenCount) : 1f;
									if (multiRow)
									{
										if (Canvas.view3D.IsFaceVisible)
											depthPos = rowCount + (entries.Length - 1f - n) / (entryCount - hiddenCount) + 0.5f * (1f - ClusterWidth) * depthScale;
										else
											depthPos += (entries.Length - 1f - n) / (entryCount - hiddenCount) + 0.5f * (1f - ClusterWidth) * depthScale;
									}
									bounds.Offset(depthPos * Canvas.view3D.StepX, depthPos * Canvas.view3D.StepY);

									PolygonShape[] shapes = null;
									// With a fill list, the 3D drawers get a null pen and brush,
									// so they only return the face polygons, which become path
									// fills.
									if (fills != null)
									{
										if (Group.Bar.Appearance == BarAppearanceEnum.Cylinder)
										{
											shapes = Canvas.view3D.DrawCylinderBars(g, null, null, bounds, depthScale);
											if (shapes != null)
											{
												GraphicsPath cylinderPath = shapes[0].GetPath();
												fills.Add(new PathFill(fillStyle.FillColor, cylinderPath));
												cylinderPath = shapes[1].GetPath();
												fills.Add(new PathFill(fillStyle.FillColor, cylinderPath));
											}
										}
										else if (tapered)
										{
											shapes = Canvas.view3D.DrawPies(g, null, null, bounds, depthScale, taperStart, taperEnd,
												Group.Bar.Appearance == BarAppearanceEnum.Pyramid, yAxis.Reversed);
											if (shapes != null)
											{
												for (int si = 0; si < shapes.Length; si++)
												{
													GraphicsPath taperPath = shapes[si].GetPath();
													PathFill taperFill = new PathFill(fillStyle.FillColor, taperPath);
													taperFill.Bounds = r;
													fills.Add(taperFill);
												}
											}
										}
										else
										{
											shapes = Canvas.view3D.DrawWallsByQuadrant(g, null, null, bounds, drawTop, depthScale);
											for (int si = 0; si < shapes.Length; si++)
											{
												GraphicsPath facePath = new GraphicsPath();
												facePath.AddPolygon(shapes[si].Points);
												fills.Add(new PathFill(fillStyle.FillColor, facePath));
											}
										}
									}
									else if (Group.Bar.Appearance == BarAppearanceEnum.Cylinder)
									{
										shapes = Canvas.view3D.DrawCylinderBars(g, pen, brush, bounds, depthScale);
										if (shapes != null)
										{
											foreach (PolygonShape part in shapes)
												((PathShape)(object)part).ToPoint();
										}
									}
									else if (tapered)
									{
										shapes = Canvas.view3D.DrawPies(g, pen, brush, bounds, depthScale, taperStart, taperEnd,
											Group.Bar.Appearance == BarAppearanceEnum.Pyramid, yAxis.Reversed);
										if (shapes != null)
										{
											foreach (PolygonShape part in shapes)
												((PathShape)(object)part).ToPoint();
										}
									}
									else
									{
										SolidBrush solidBrush = new SolidBrush(fillStyle.FillColor);
										shapes = Canvas.view3D.DrawWallsByQuadrant(g, pen, solidBrush, bounds, drawTop, depthScale);
										solidBrush.Dispose();
									}

									// Tags each face with its series and point for hit testing. In
									// multi-row mode SortKey orders faces by series, then by
									// point, for the Sort after the loop.
									if (shapes != null)
									{
										for (int si = 0; si < shapes.Length; si++)
										{
											shapes[si].SeriesIndex = entries[k].SeriesIndex;
											shapes[si].PointIndex = entries[k].PointIndex;
											if (multiRow)
												shapes[si].SortKey = -(shapes[si].SeriesIndex * groupCount + shapes[si].PointIndex * (reverseOrder ? -1 : 1));
										}
										hitTester.PointSets.AddRange(shapes);
										if (multiRow && Group.Bar.Appearance == BarAppearanceEnum.Normal)
										{
											PolygonShape outline = new PolygonShape(entries[k].SeriesIndex, entries[k].PointIndex, new PointF[]
											{
												new PointF(bounds.X, bounds.Y),
												new PointF(bounds.Right, bounds.Y),
												new PointF(bounds.Right, bounds.Bottom),
												new PointF(bounds.Left, bounds.Bottom),
												new PointF(bounds.X, bounds.Y)
											});
											outline.SortKey = -(shapes[1].SeriesIndex * groupCount + shapes[1].PointIndex * (reverseOrder ? -1 : 1));
											hitTester.PointSets.Add(outline);
										}
									}
									// Replaces the 2D bounds with the depth-offset front
									// rectangle.
									entries[k].Bounds = bounds;
								}

								shape = null;
								if (fills != null)
								{
									if (use3D)
									{
										// In 3D only the Normal appearance gets a front rectangle
										// added to the fills; cylinders and tapered solids were
										// fully added above.
										if (Group.Bar.Appearance == BarAppearanceEnum.Normal)
										{
											GraphicsPath rectPath = new GraphicsPath();
											rectPath.AddRectangle(bounds);
											fills.Add(new PathFill(fillStyle.FillColor, rectPath));
										}
									}
									else if (tapered)
									{
										shape = CreateTaperedBar(g, bounds, null, null, stacked, yAxis.Reversed, taperStart, taperEnd);
										PathFill shapeFill = new PathFill(fillStyle.FillColor, shape.GetPath());
										shapeFill.Bounds = r;
										fills.Add(shapeFill);
									}
									else
									{
										fills.Add(new SolidFill(fillStyle.FillColor, bounds));
									}
								}
								else if (!use3D || Group.Bar.Appearance == BarAppearanceEnum.Normal)
								{
									if (tapered)
									{
										shape = CreateTaperedBar(g, bounds, pen, brush, stacked, yAxis.Reversed, taperStart, taperEnd);
									}
									else
									{
										if (brush != null)
										{
											// A FillStyleBrush is resolved against the bar's own
											// bounds, so gradients span each bar.
											if (brush is FillStyleBrush)
												g.FillRectangle(((FillStyleBrush)brush).GetBrush(bounds), bounds);
											else
												g.FillRectangle(brush, bounds);
										}
										g.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width, bounds.Height);
									}
								}

								if (shape != null)
								{
									shape.SeriesIndex = entries[k].SeriesIndex;
									shape.PointIndex = entries[k].PointIndex;
									hitTester.PointSets.Add(shape);
								}
								// Releases objects that the draw-data-series handler left in its
								// arguments for this point.
								if (args != null)
									args.DisposeOwnedObjects();
							}
						}
					}

					// Bar lines join each group to the one before it, so the first group has none.
					// The group index is passed as the point index.
					if (barLines && groupIndex != 0)
					{
						for (int si = 0; si < seriesCount; si++)
						{
							int prevGroup = reverseOrder ? groupIndex + 1 : groupIndex - 1;
							RectangleF current = FindAdjacentBounds(hitTester, si, groupIndex, seriesCount, reversedLines);
							RectangleF previous = FindAdjacentBounds(hitTester, si, prevGroup, seriesCount, reversedLines);
							if (current != RectangleF.Empty && previous != RectangleF.Empty)
							{
								int thickness = Group.Bar.BarLineThickness;
								Color lineColor = Group.Bar.BarLineColor;
								if (lineColor == Color.Empty)
									lineColor = DefaultColor;
								using (Pen linePen = new Pen(lineColor, (float)thickness))
								{
									linePen.StartCap = LineCap.Round;
									linePen.EndCap = LineCap.Round;
									// Inverted charts join the left edges and then the right
									// edges. Upright charts join the tops and then the bottoms.
									// When the previous bar lies past the current one, the
									// opposite edges are used so that the line does not cross the
									// bars.
									if (IsInverted)
									{
										PointF from = new PointF(previous.Left, previous.Top);
										PointF to = new PointF(current.Left, current.Bottom);
										if (from.Y < to.Y)
										{
											from.Y = previous.Bottom;
											to.Y = current.Top;
										}
										g.DrawLine(linePen, from, to);
										from.X = previous.Right;
										to.X = current.Right;
										g.DrawLine(linePen, from, to);
									}
									else
									{
										PointF from = new PointF(previous.Right, previous.Top);
										PointF to = new PointF(current.Left, current.Top);
										if (from.X > to.X)
										{
											from.X = previous.Left;
											to.X = current.Right;
										}
										g.DrawLine(linePen, from, to);
										from.Y = previous.Bottom;
										to.Y = current.Bottom;
										g.DrawLine(linePen, from, to);
									}
								}
							}
						}
					}
				}

				// Multi-row faces are ordered by their SortKey. Otherwise the 3D shape list is
				// reversed, so later lookups see the most recently drawn faces first.
				if (use3D)
				{
					if (multiRow)
						hitTester.PointSets.Sort();
					else
						hitTester.PointSets.Reverse();
				}
				pen.Dispose();
				transform.Reset();
				if (fills != null)
				{
					// Collected fills are drawn in one call. 3D output goes through DrawItems with
					// the 3D resource, 2D output through Draw, and the collection is disposed
					// afterwards.
					if (use3D)
						Sizer.DrawItems(g, fills, Sizer.Bounds, ChartResources.Default3D);
					else
						Sizer.Draw(g, fills);
					fills.Dispose();
				}
				for (int i = 0; i < seriesCount; i++)
				{
					// Post-draw events are skipped for series whose draw handler already took over
					// the drawing.
					if (chartData[i].HasPostDrawHandlers && !drawnByHandler[i])
						chartData[i].RaisePostDraw(new PostDrawSeriesEventArgs(chartData[i], g));
				}
			}
			else
			{
				((ChartPointMapper)hitTester).SetTransform(IsInverted, xAxis.PixelsPerUnit, yAxis.PixelsPerUnit, xAxis.PixelOffset, yAxis.PixelOffset);
			}
			// Reapplies the widened canvas clip before the second trend and function pass.
			g.SetClip(r);
			chartData.TrendsList.DrawFilteredTrendLines(g, Group, true);
			chartData.FunctionsList.PaintByDataMode(g, true);
			g.Restore(gs);
		}
	}

	// Looks for the bar bounds of the given point, falling back to the nearest
	// series (first downwards, then upwards) and collapsing it to its edge.
	private RectangleF FindAdjacentBounds(BarHitTester hitTester, int seriesIndex, int pointIndex, int seriesCount, bool reversed)
	{
		// The search below runs downward to series 0 first and then upward. It stops at the first
		// non-empty bounds and returns RectangleF.Empty if none is found. For example, when series
		// 2 has no bar but series 1 does, series 1's bounds are used, collapsed with delta -1.
		RectangleF bounds = hitTester.GetSymbolBounds(seriesIndex, pointIndex);
		for (int delta = -1; bounds == RectangleF.Empty && seriesIndex + delta >= 0 && seriesIndex + delta < seriesCount; delta--)
			bounds = CollapseToEdge(hitTester.GetSymbolBounds(seriesIndex + delta, pointIndex), delta, reversed);
		for (int delta = 1; bounds == RectangleF.Empty && seriesIndex + delta >= 0 && seriesIndex + delta < seriesCount; delta++)
			bounds = CollapseToEdge(hitTester.GetSymbolBounds(seriesIndex + delta, pointIndex), delta, reversed);
		return bounds;
	}

	private RectangleF CollapseToEdge(RectangleF bounds, int delta, bool reversed)
	{
		// Turns a found rectangle into a zero-thickness line along one edge. The bool != acts as
		// XOR: upright, with delta 1 and not reversed, Y=40 and Height=20 become Y=60 and Height
		// 0, the bottom edge; otherwise the top edge is kept.
		if (bounds != RectangleF.Empty)
		{
			if (IsInverted)
			{
				if (delta < 0 != reversed)
					bounds.X = bounds.Right;
				bounds.Width = 0f;
			}
			else
			{
				if (delta > 0 != reversed)
					bounds.Y = bounds.Bottom;
				bounds.Height = 0f;
			}
		}
		return bounds;
	}

	private PolygonShape CreateTaperedBar(Graphics g, RectangleF bounds, Pen pen, Brush brush, bool stacked, bool reversed, float taperStart, float taperEnd)
	{
		PointF[] points = null;
		// Stacked segments become trapezoids. Each edge's half-width scales with its distance from
		// taperStart. With taperStart 50, taperEnd 250, Top 100, Bottom 150 and width 40, the
		// ratios are 0.25 and 0.5, giving half-widths of 5 and 10.
		if (stacked)
		{
			points = new PointF[5];
			if (IsInverted)
			{
				float halfHeight = 0.5f * bounds.Height;
				float center = bounds.Top + halfHeight;
				float startRatio = (bounds.Left - taperStart) / (taperEnd - taperStart);
				float endRatio = (bounds.Right - taperStart) / (taperEnd - taperStart);
				points[0] = new PointF(bounds.Left, center + halfHeight * startRatio);
				points[1] = new PointF(bounds.Left, center - halfHeight * startRatio);
				points[2] = new PointF(bounds.Right, center - halfHeight * endRatio);
				points[3] = new PointF(bounds.Right, center + halfHeight * endRatio);
			}
			else
			{
				float halfWidth = 0.5f * bounds.Width;
				float center = bounds.Left + halfWidth;
				float startRatio = (bounds.Top - taperStart) / (taperEnd - taperStart);
				float endRatio = (bounds.Bottom - taperStart) / (taperEnd - taperStart);
				points[0] = new PointF(center - halfWidth * startRatio, bounds.Top);
				points[1] = new PointF(center + halfWidth * startRatio, bounds.Top);
				points[2] = new PointF(center + halfWidth * endRatio, bounds.Bottom);
				points[3] = new PointF(center - halfWidth * endRatio, bounds.Bottom);
			}
		}
		else
		{
			// A single bar is a triangle whose apex sits at the value end. The apex side flips
			// with inversion and axis reversal; the fourth slot closes the outline.
			points = new PointF[4];
			if (IsInverted)
			{
				if (reversed)
				{
					points[0] = new PointF(bounds.Left, bounds.Top + 0.5f * bounds.Height);
					points[1] = new PointF(bounds.Right, bounds.Top);
					points[2] = new PointF(bounds.Right, bounds.Bottom);
				}
				else
				{
					points[0] = new PointF(bounds.Left, bounds.Top);
					points[1] = new PointF(bounds.Right, bounds.Top + 0.5f * bounds.Height);
					points[2] = new PointF(bounds.Left, bounds.Bottom);
				}
			}
			else if (reversed)
			{
				points[0] = new PointF(bounds.Left, bounds.Top);
				points[1] = new PointF(bounds.Right, bounds.Top);
				points[2] = new PointF(bounds.Left + 0.5f * bounds.Width, bounds.Bottom);
			}
			else
			{
				points[0] = new PointF(bounds.Left, bounds.Bottom);
				points[1] = new PointF(bounds.Left + 0.5f * bounds.Width, bounds.Top);
				points[2] = new PointF(bounds.Right, bounds.Bottom);
			}
		}
		// Repeats the first point so that the outline closes; the five-point array holds four
		// corners and this closing point.
		points[points.Length - 1] = points[0];

		// A FillStyleBrush is resolved against the polygon's own bounds before filling, and a null
		// pen or brush skips that step. The shape is returned for hit testing.
		if (brush != null && brush is FillStyleBrush)
			brush = ((FillStyleBrush)brush).GetBrush(DataPoint.GetBounds(points));
		if (brush != null)
			g.FillPolygon(brush, points);
		if (pen != null)
			g.DrawPolygon(pen, points);
		return new InteriorPolygonShape(points);
	}
}
