/*
 * Draws Gantt series as bars. Each data entry's second and third values set the bar's extent along
 * the Y axis, and its X position is either the series slot or the entry's first value. Render sets
 * up a hit-test cache and transform and lets chart functions paint before and after. It then walks
 * the series, back to front when 3D faces are visible, and sorts each series' valid entries with
 * SegmentComparer. For each entry it clamps to the axes, transforms to pixels, takes its fill from
 * a matching PointStyle or the series, and then draws directly or defers into a FillCollection.
 * Every bar is recorded for hit testing, and optional symbols mark both ends.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using C1.Win.C1Chart;
using C1.Win.C1ChartBase;

[TypeConverter(typeof(c1ChartTypeConverter))]
internal class GanttChartRenderer : SeriesRenderer
{
	#region ** constructor

	public GanttChartRenderer(ChartPanel owner, ChartGroup chart)
		: base(owner, chart)
	{
	}

	#endregion

	#region ** object model

	/// <summary>
	/// Width of a bar in data units.
	/// </summary>
	private float CandleWidth
	{
		// Gantt.Width is read as a percentage of one X data unit: Width 80 gives a bar 0.8 units
		// wide, centred on its position.
		get { return Group.Gantt.Width/100f; }
	}

	#endregion

	#region ** virtual overides

	/// <summary>
	/// Draws the Gantt chart series on the specified graphics object.
	/// </summary>
	/// <param name="g">The Graphics object where the series will be drawn.</param>
	/// <param name="plotArea">The bounding coordinates of the plot area.</param>
	public override void Render(Graphics g, Rectangle plotArea)
	{
		// Plot is cleared first, so a hidden canvas leaves no stale hit-test data behind.
		Group.Plot = null;
		if (Canvas.Visible)
		{
			ChartData cd = Group.ChartData;

			ChartAxis axisX = Layout.PrimaryXAxis;

			// Primary group uses the first Y axis, others the second one
			ChartAxis axisY;
			if (Group.DrawingOrder == 0)
			{
				axisY = Layout.PrimaryYAxis;
			}
			else
			{
				axisY = Layout.PrimaryY2Axis;
			}

			// Hit test cache
			LayoutHitTester sc = new LayoutHitTester(Canvas, Group);
			sc.cellLayout = new CellHitList();
			Group.Plot = sc;
			int seriesCount = cd.SeriesList.Count;

			double xScale = axisX.PixelsPerUnit;
			double yScale = axisY.PixelsPerUnit;
			double xOffset = axisX.PixelOffset;
			double yOffset = axisY.PixelOffset;

			// Initialize plot area & cache
			sc.SetTransform(IsInverted, xScale, yScale, xOffset, yOffset);

			// Let all functions draw before everything else
			cd.FunctionsList.PaintByDataMode(g, false);

			// Plot only if we have some data series to draw
			if (seriesCount > 0)
			{
				// Bars are placed at real data X values
				bool axisLabelsFromValues = Group.Gantt.AxisLabelsSource == AxisLabelsSourceEnum.XValues;

				// Converts data coordinates to pixels for the whole pass; it is reset after all
				// series are drawn.
				BarGeometryBuilder ccon = this.CreateOffsetTransform(xScale, yScale, xOffset, yOffset);

				// The outline pen is shared across bars, replaced or adjusted for each bar, and
				// disposed after the loop.
				Pen bp = new Pen(DefaultColor);

				Brush cb = null;

				double cndlWidth = this.CandleWidth;

				bool use3D = Canvas.view3D.IsDepthVisible && Group.Use3D;

				bool logX = axisX.IsLogarithmic;
				bool logY = axisY.IsLogarithmic;

				bool reverseSort = false;
				bool reverseOrder = false;
				// In 3D, the extruded wall polygons are collected in PointSets for hit testing.
				// Series order is reversed when faces are visible, and the sort direction flips
				// when the Y axis is visible.
				if (use3D)
				{
					if (sc.PointSets == null)
					{
						sc.PointSets = new PolygonShapeList();
					}
					else
					{
						sc.PointSets.Clear();
					}
					reverseOrder = Canvas.view3D.IsFaceVisible;
					reverseSort = Canvas.view3D.IsAxisVisible(axisY);
				}

				ChartDataSeries cds = null;

				ArrayList cceStack = new ArrayList();
				IComparer cc = new SegmentComparer(reverseSort);

				int loopCount = cd.SeriesList.Count;
				int drawn = 0;
				int plotCount = cd.SeriesList.VisibleCount;
				// When fills are suppressed, bars and walls are gathered as path fills and painted
				// together after the loop instead of being drawn one by one.
				FillCollection pis = SuppressFills ? new FillCollection() : null;

				for (int i = 0; i < loopCount; i++)
				{
					// With reverseOrder and 3 visible series, i = 0 gives index 2 and slot 3 - 1 -
					// 0 = 2. Series keep their slots but are drawn back to front.
					int index = reverseOrder ? loopCount - 1 - i : i;
					double seriesOffset = reverseOrder ? plotCount - 1 - drawn : drawn;

					cds = cd.SeriesList[index];
					// A Draw handler returning true takes over the series. It is then skipped
					// entirely, including the drawn counter and PostDraw.
					if (cds.HasDrawHandlers && cds.RaiseDraw(new DrawSeriesEventArgs(cds, g)))
					{
						continue;
					}

					// Excluded series take no slot, whereas hidden series still advance drawn
					// further down.
					if (cds.Display == SeriesDisplayEnum.Exclude)
					{
						continue;
					}

					if (cds.Display != SeriesDisplayEnum.Hide)
					{
						Marker m = null;
						// One marker is built per series and reused for every bar end in it.
						if (cds.SymbolStyle.Shape != SymbolShapeEnum.None)
						{
							m = new Marker((SymbolShape)cds.SymbolStyle.Shape,
								cds.SymbolStyle.Color, cds.SymbolStyle.Size, (Matrix)null);
							if (!cds.SymbolStyle.OutlineColor.IsEmpty)
							{
								m.OutlineColor = cds.SymbolStyle.OutlineColor;
								m.OutlineWidth = cds.SymbolStyle.OutlineWidth;
							}
						}

						cceStack.Clear();

						// Entries with a hole at either end are skipped. The stored index keeps
						// the entry's original position, so point styles and hit tests refer to
						// the data rather than the sorted order.
						for (int j = 0; j < cds.DataArrays.Count; j++)
						{
							double[] cndl = cds.DataArrays[j];
							if (!cd.IsHole(cndl[1]) && !cd.IsHole(cndl[2]))
							{
								cceStack.Add(new IndexedValues(j, cndl));
							}
						}

						cceStack.Sort(cc);

						foreach (IndexedValues cci in cceStack)
						{
							int pointIndex = cci.Index;

							// bar at each x
							if (axisLabelsFromValues)
							{
								// In XValues label mode, each bar sits at its entry's first value
								// instead of the series slot.
								seriesOffset = cci.Values[0];
							}

							AxisRangePair b;
							// The bar runs from the smaller to the larger end. For example, values
							// 7 and 3 give Y 3 and height 4; at slot 2 with width 0.8 it spans 1.6
							// to 2.4.
							if (cci.Values[1] < cci.Values[2])
							{
								b = new AxisRangePair(
									seriesOffset - cndlWidth / 2,
									cci.Values[1],
									cndlWidth,
									cci.Values[2] - cci.Values[1]);
							}
							else
							{
								b = new AxisRangePair(
									seriesOffset - cndlWidth / 2,
									cci.Values[2],
									cndlWidth,
									cci.Values[1] - cci.Values[2]);
							}

							DataPoint[] p1 = new[] { new DataPoint(b.X, b.Y), new DataPoint(b.X + b.Width, b.Y + b.Height) };

							// Corners are clamped to the axis ranges before scaling, so a bar
							// reaching past the view is cut at the edge.
							p1[0].X = ChartMath.Clamp(p1[0].X, axisX.Minimum, axisX.Maximum);
							p1[0].Y = ChartMath.Clamp(p1[0].Y, axisY.Minimum, axisY.Maximum);

							p1[1].X = ChartMath.Clamp(p1[1].X, axisX.Minimum, axisX.Maximum);
							p1[1].Y = ChartMath.Clamp(p1[1].Y, axisY.Minimum, axisY.Maximum);

							if (logX || logY)
							{
								p1 = ScalePoints(p1, cd.Hole, axisX, axisY);
							}

							p1 = ccon.TransformToPointDs(p1);

							double swap = 0d;
							// The transform can flip an axis, so the corners are reordered to give
							// a rectangle with non-negative width and height.
							if (p1[0].X > p1[1].X)
							{
								swap = p1[0].X;
								p1[0].X = p1[1].X;
								p1[1].X = swap;
							}
							if (p1[0].Y > p1[1].Y)
							{
								swap = p1[0].Y;
								p1[0].Y = p1[1].Y;
								p1[1].Y = swap;
							}

							AxisRangePair cndlBound0 = new AxisRangePair(p1[0].X, p1[0].Y, p1[1].X - p1[0].X, p1[1].Y - p1[0].Y);

							RectangleF pixel = cndlBound0.ToRectangleF();

							FillStyle fill = null;

							// A matching point style overrides the series fill for this single
							// bar.
							PointStyle ps = cd.PointStylesList.FindPointStyle(index, pointIndex);
							if (ps != null)
							{
								fill = ps.FillStyle;
							}
							else
							{
								fill = cds.FillStyle;
							}

							DrawDataSeriesEventArgs de = new DrawDataSeriesEventArgs(GroupIndex, index, pixel);
							// The host may supply a brush through OnDrawDataSeries; otherwise the
							// fill style builds one for the bar's pixel bounds.
							HostControl.OnDrawDataSeries(cds, de);
							if (de.Brush != null)
							{
								cb = de.Brush;
							}
							else
							{
								cb = fill.GetBrush(pixel);
							}

							// Outline of the bar
							if (!HasOwnOutline)
							{
								// Without its own outline, the outline takes the fill's brush; the
								// previous pen is disposed each time.
								if (bp != null) bp.Dispose();
								bp = new Pen(cb);
							}
							else
							{
								this.ApplyOutline(ref bp, fill);
							}

							// 3D walls are built only for bars with positive area. When fills are
							// deferred, the walls become path fills; when drawing directly, the
							// rectangle is first shifted by flip times the 3D offset.
							if (use3D && pixel.Width > 0 && pixel.Height > 0)
							{
								PolygonShape[] pInfo;
								if (pis != null)
								{
									pInfo = Canvas.view3D.DrawWallsByQuadrant(g, null, null, pixel, true, 1f);
									for (int i1 = 0; i1 < pInfo.Length; i1++)
									{
										GraphicsPath gpExtrusion = new GraphicsPath();
										gpExtrusion.AddPolygon(pInfo[i1].Points);
										pis.Add(
											new PathFill(fill.FillColor, gpExtrusion));
									}
								}
								else
								{
									SolidBrush shadowBrush = new SolidBrush(fill.FillColor);
									int depth = Canvas.visibleGroupCount;
									int flip = Canvas.view3D.GroupCount - depth - 1;
									pixel.Offset(flip*Canvas.view3D.OffsetX, flip*Canvas.view3D.OffsetY);
									pInfo = Canvas.view3D.DrawWallsByQuadrant(g, bp, shadowBrush, pixel, true, 1f);
									shadowBrush.Dispose();
								}
								// The first polygon, and the second when exactly two are returned,
								// are tagged with the series and point index for hit testing.
								pInfo[0].SeriesIndex = index;
								pInfo[0].PointIndex = pointIndex;
								if (pInfo.Length == 2)
								{
									pInfo[1].SeriesIndex = index;
									pInfo[1].PointIndex = pointIndex;
								}
								sc.PointSets.AddRange(pInfo);
							}

							// bar fill and outline
							if (pis != null)
							{
								if (pixel.Width > 0 && pixel.Height > 0)
								{
									GraphicsPath gp = new GraphicsPath();
									gp.AddRectangle(pixel);
									pis.Add(
										new PathFill(fill.FillColor, gp));
								}
							}
							else
							{
								if (cb != null)
								{
									g.FillRectangle(cb, pixel);
								}
								g.DrawRectangle(bp, pixel.X, pixel.Y, pixel.Width, pixel.Height);
							}

							// The hit entry is recorded for every bar, including zero-size ones,
							// using the rounded pixel bounds.
							sc.cellLayout.Add(new CellHitEntry(index, pointIndex, Rectangle.Round(pixel)));

							// Releases objects the host attached to the event args once this bar
							// is painted.
							de.DisposeOwnedObjects();

							// Draw symbols after calling OnDrawDataSeries
							if (Group.Gantt.ShowSymbols)
							{
								// A point style supplies symbols even when the series symbol shape
								// is None. Each end is drawn only when its slot and value lie
								// inside the axis ranges. Deferred fills take priority, then the
								// point style's symbol, then the series marker.
								if (m != null || ps != null)
								{
									// visible min/max
									if (seriesOffset >= axisX.Minimum && seriesOffset <= axisX.Maximum)
									{
										// start and end of the bar
										if (cci.Values[1] >= axisY.Minimum && cci.Values[1] <= axisY.Maximum)
										{
											DataPoint pt = new DataPoint(seriesOffset, cci.Values[1]);
											if (logX || logY)
											{
												pt = ScalePoint(pt, cd.Hole, axisX, axisY);
											}

											PointF point = ccon.TransformToPointF(pt);

											if (pis != null)
											{
												DrawSymbol(pis, m, ps, point);
											}
											else if (ps != null)
											{
												ps.DrawSymbol(g, point);
											}
											else
											{
												m.Draw(g, point);
											}
										}

										if (cci.Values[2] >= axisY.Minimum && cci.Values[2] <= axisY.Maximum)
										{
											DataPoint pt = new DataPoint(seriesOffset, cci.Values[2]);
											if (logX || logY)
											{
												pt = ScalePoint(pt, cd.Hole, axisX, axisY);
											}

											PointF point = ccon.TransformToPointF(pt);

											if (pis != null)
											{
												DrawSymbol(pis, m, ps, point);
											}
											else if (ps != null)
											{
												ps.DrawSymbol(g, point);
											}
											else
											{
												m.Draw(g, point);
											}
										}
									}
								}
							}
						}

						// Dispose after drawing all bars in the data series
						if (m != null)
						{
							// Released once per series, after its last bar end has used it.
							m.ReleaseResources();
						}
					}

					// Hidden series are counted for the offset between data series
					drawn++;

					if (cds.HasPostDrawHandlers)
					{
						cds.RaisePostDraw(new DrawSeriesEventArgs(cds, g));
					}
				}

				// Reverses the collected wall polygons so the last drawn come first in PointSets.
				if (use3D)
					sc.PointSets.Reverse();

				bp.Dispose();

				ccon.Reset();

				if (pis != null)
				{
					// Deferred fills are painted in a single pass, using the default shading in
					// 3D.
					if (use3D)
						Sizer.DrawItems(g, pis, Sizer.Bounds, ChartResources.DefaultShading);
					else
						Sizer.Draw(g, pis);
					pis.Dispose();
				}
			}
			else
			{
				// Initialize plot area & cache
				sc.SetTransform(IsInverted, axisX.PixelsPerUnit, axisY.PixelsPerUnit, axisX.PixelOffset, axisY.PixelOffset);
			}

			// Let all functions draw after everything else
			cd.FunctionsList.PaintByDataMode(g, true);
		}
	}

	/// <summary>
	/// Pairs an entry's values with its original index, so sorting does not lose the point index.
	/// </summary>
	private class IndexedValues
	{
		public double[] Values;
		public int Index = -1;

		public IndexedValues(int index, double[] values)
		{
			this.Index = index;
			this.Values = values;
		}
	}

	/// <summary>
	/// Normally orders entries ascending by the larger of their two ends; reversed, it orders them
	/// descending by the smaller end. Ends (2,5) against (4,3) compare 5 with 4 and return 1, so
	/// the second sorts first. Reversed, they compare 2 with 3, and the result 1 again puts the
	/// second first.
	/// </summary>
	private class SegmentComparer : IComparer
	{
		private int multiplier = 1;

		public SegmentComparer(bool reverseMultiplier)
		{
			this.multiplier = reverseMultiplier ? -1 : 1;
		}

		int IComparer.Compare(object x, object y)
		{
			// Items that are not IndexedValues, or entries with fewer than three values, compare
			// as equal.
			if (!(x is IndexedValues) || !(y is IndexedValues))
			{
				return 0;
			}

			IndexedValues xc = (IndexedValues)x;
			IndexedValues yc = (IndexedValues)y;

			double[] xv = xc.Values;
			double[] yv = yc.Values;

			if (xv.Length < 3 || yv.Length < 3)
			{
				return 0;
			}

			double largerX;
			double largerY;

			if (multiplier == 1)
			{
				largerX = System.Math.Max(xv[1], xv[2]);
				largerY = System.Math.Max(yv[1], yv[2]);
			}
			else
			{
				largerX = System.Math.Min(xv[1], xv[2]);
				largerY = System.Math.Min(yv[1], yv[2]);
			}

			if (largerX < largerY)
			{
				return -multiplier;
			}
			if (largerX > largerY)
			{
				return multiplier;
			}
			return 0;
		}
	}

	#endregion
}
