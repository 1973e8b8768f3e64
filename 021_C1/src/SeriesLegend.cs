/*
 * Builds the ordered list of legend entries from the chart's groups, draws the small image beside
 * each label, and maps points and indices back to entries. Entries are data series, trend lines,
 * functions and point styles. GetSeriesInfo supplies the LegendEntryList that every other method
 * reads. Labels may carry a '\0' plus hash-code suffix, which FindElement and FindEntry use to
 * tell apart entries with the same text. DrawLegendImage picks the image by the group's chart type
 * and lets DrawDataSeries handlers supply pens and brushes. The hit tests and GetSeriesRect read
 * the rectangles stored through SetSeriesRect.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using C1.Win.C1Chart;
using C1.Win.C1ChartBase;
using System.Drawing.Printing;

using DA = System.Drawing.Drawing2D;
using C1.Util.Styles;

[TypeConverter(typeof(c1ChartTypeConverter))]
internal class SeriesLegend : baseChartLegend
{
	/// <summary>
	/// When true, chart groups are listed last to first. The flag is passed to LegendEntryList when
	/// a new list is built.
	/// </summary>
	private bool reverseOrder;

	public SeriesLegend(baseChartStyle style, C1Chart chart) : base(style, chart)
	{ }

	/// <summary>
	/// Returns the base's series info when it is not null. Otherwise it builds a new
	/// LegendEntryList from the owner chart's groups. GetEntries casts the result, so a non-null
	/// base result must also be a LegendEntryList.
	/// </summary>
	protected override IChartSeriesInfo GetSeriesInfo()
	{
		IChartSeriesInfo info = base.GetSeriesInfo();

		if (info == null)
		{
			info = new SeriesLegend.LegendEntryList(((C1Chart)m_owner).ChartGroups.ChartGroupsCollection, reverseOrder);
		}
		return info;
	}

	private LegendEntryList GetEntries()
	{
		return (LegendEntryList)GetSeriesInfo();
	}

	/// <summary>
	/// Resolves a label back to its chart element and returns the first match, or null. A plain
	/// label matches on text alone. A label built by GetLabelsUnique, such as "Sales", a NUL
	/// character, then "42", matches only the entry whose Label is "Sales" and whose GetHashCode()
	/// is 42.
	/// </summary>
	private ChartElement2 FindElement(string label)
	{
		LegendEntryList entries = GetEntries();

		string[] parts = label.Split(new char[] { '\0' });

		for (int i = 0; i < entries.Count; i++)
		{
			LegendEntryList.LegendEntry entry = (LegendEntryList.LegendEntry)entries[i];
			if (entry.Item.Label == parts[0])
			{
				if (parts.Length != 1)
				{
					if (parts.Length > 1)
					{
						if (parts[1] != entry.Item.GetHashCode().ToString())
							continue;
					}
					else
						continue;
				}

				return entry.Item;
			}
		}

		return null;
	}

	/// <summary>
	/// Matches exactly as FindElement does, but also returns the entry's group and item indices
	/// through the ref parameters. Both indices are left untouched when nothing matches.
	/// </summary>
	private ChartElement2 FindEntry(string label, ref int groupIndex, ref int itemIndex)
	{
		LegendEntryList entries = GetEntries();

		string[] parts = label.Split(new char[] { '\0' });

		for (int i = 0; i < entries.Count; i++)
		{
			LegendEntryList.LegendEntry entry = (LegendEntryList.LegendEntry)entries[i];
			if (entry.Item.Label == parts[0])
			{
				if (parts.Length != 1)
				{
					if (parts.Length > 1)
					{
						if (parts[1] != entry.Item.GetHashCode().ToString())
							continue;
					}
					else
						continue;
				}
				groupIndex = entry.GroupIndex;
				itemIndex = entry.ItemIndex;
				return entry.Item;
			}
		}

		return null;
	}

	/// <summary>
	/// Returns the first entry whose stored SeriesRect contains the point and whose item is a data
	/// series. Both indices stay -1 when there is no hit. An entry whose rectangle was never set
	/// keeps Rectangle.Empty, which contains no point.
	/// </summary>
	public bool HitTestSeries(int x, int y, ref int groupIndex, ref int seriesIndex)
	{
		bool found = false;
		groupIndex = -1;
		seriesIndex = -1;

		LegendEntryList entries = GetEntries();

		for (int i = 0; i < entries.Count; i++)
		{
			LegendEntryList.LegendEntry entry = (LegendEntryList.LegendEntry)entries[i];
			if (entry.SeriesRect.Contains(x, y) && entry.Item is ChartDataSeries)
			{
				groupIndex = entry.GroupIndex;
				seriesIndex = entry.ItemIndex;
				found = true;
				break;
			}
		}
		return found;
	}

	/// <summary>
	/// Works like HitTestSeries but for trend lines. The returned index is the line's position
	/// found by IndexOf in its TrendLines collection, not the stored ItemIndex.
	/// </summary>
	public bool HitTestTrendLine(int x, int y, ref int groupIndex, ref int trendIndex)
	{
		bool found = false;
		groupIndex = -1;
		trendIndex = -1;

		LegendEntryList entries = GetEntries();

		for (int i = 0; i < entries.Count; i++)
		{
			LegendEntryList.LegendEntry entry = (LegendEntryList.LegendEntry)entries[i];
			if (entry.SeriesRect.Contains(x, y) && entry.Item is TrendLine)
			{
				TrendLine trendLine = entry.Item as TrendLine;
				groupIndex = entry.GroupIndex;
				trendIndex = trendLine.TrendLines.IndexOf(trendLine);
				found = true;
				break;
			}
		}
		return found;
	}

	/// <summary>
	/// Works like HitTestTrendLine, using the function's position in its Functions collection.
	/// </summary>
	public bool HitTestFunction(int x, int y, ref int groupIndex, ref int functionIndex)
	{
		bool found = false;
		groupIndex = -1;
		functionIndex = -1;

		LegendEntryList entries = GetEntries();

		for (int i = 0; i < entries.Count; i++)
		{
			LegendEntryList.LegendEntry entry = (LegendEntryList.LegendEntry)entries[i];
			if (entry.SeriesRect.Contains(x, y) && entry.Item is FunctionBase)
			{
				FunctionBase function = entry.Item as FunctionBase;
				groupIndex = entry.GroupIndex;
				functionIndex = function.Functions.IndexOf(function);
				found = true;
				break;
			}
		}
		return found;
	}

	/// <summary>
	/// Matches on group and item index only, and the first match wins whatever the element kind.
	/// Returns Rectangle.Empty when no entry matches.
	/// </summary>
	public Rectangle GetSeriesRect(int groupIndex, int itemIndex)
	{
		Rectangle result = Rectangle.Empty;

		LegendEntryList entries = GetEntries();

		for (int i = 0; i < entries.Count; i++)
		{
			LegendEntryList.LegendEntry entry = (LegendEntryList.LegendEntry)entries[i];
			if (groupIndex == entry.GroupIndex && itemIndex == entry.ItemIndex)
			{
				result = entry.SeriesRect;
				break;
			}
		}

		return result;
	}

	/// <summary>
	/// Draws the image beside one legend label. Non-series elements go to DrawElementImage, and an
	/// unmatched label passes null there and draws nothing. For a data series the chart type picks
	/// the image, and OnDrawDataSeries handlers may supply a pen or brush. A visual-effects painter
	/// replaces plain GDI+ drawing when it is active or when the group has an enabled preset.
	/// </summary>
	public override void DrawLegendImage(Graphics g, Rectangle bounds, string label, int index)
	{
		int groupIndex = 0;
		int seriesIndex = 0;

		ChartElement2 element = FindEntry(label, ref groupIndex, ref seriesIndex);

		ChartDataSeries series = element as ChartDataSeries;
		if (series == null)
		{
			DrawElementImage(g, bounds, element);
			return;
		}
		series.ViewBounds = bounds;

		SmartPainter2 painter = series.OwnerGroup.Chart.VisualEffectsData2;
		Chart2DTypeEnum chartType;
		bool useEffects = false;
		string presetName = null;
		if (painter != null)
		{
			// Presets are named "Group" plus the group index, so the first group uses "Group0". An
			// enabled preset forces effects on; otherwise effects follow painter.Active.
			string groupName = "Group" + groupIndex.ToString();
			EffectPreset preset = painter.GetPreset(groupName);
			if (preset != null && preset.Enabled)
			{
				presetName = groupName;
			}

			useEffects = presetName == null ? painter.Active : true;
		}

		chartType = series.OwnerGroup.ChartType;
		bool lineAsFill = chartType == Chart2DTypeEnum.XYPlot || chartType == Chart2DTypeEnum.Step;

		// Remaps some types to the rectangle image: a filled radar, a histogram, and XYPlot or
		// Step when 3D depth is visible.
		switch (chartType)
		{
			case Chart2DTypeEnum.Radar:
				if (series.OwnerGroup.Radar.Filled)
					chartType = Chart2DTypeEnum.Area;
				break;

			case Chart2DTypeEnum.XYPlot:
			case Chart2DTypeEnum.Step:
				if (series.OwnerGroup.Is3DActive && series.OwnerGroup.Chart.ChartAreaCore.PlotAreaSetting.view3D.IsDepthVisible)
				{
					chartType = Chart2DTypeEnum.Area;
					lineAsFill = false;
				}
				break;

			case Chart2DTypeEnum.Histogram:
				chartType = Chart2DTypeEnum.Area;
				break;
		}

		DrawDataSeriesEventArgs args = null;

		switch (chartType)
		{
			case Chart2DTypeEnum.XYPlot:
			case Chart2DTypeEnum.Polar:
			case Chart2DTypeEnum.Radar:
			case Chart2DTypeEnum.Bubble:
			case Chart2DTypeEnum.Step:
				{
					args = new DrawDataSeriesEventArgs(groupIndex, seriesIndex, new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height), true);
					series.OwnerGroup.Chart.OnDrawDataSeries(series, args);

					// The line runs from 3 px inside one edge to 3 px inside the opposite edge.
					int margin = 3;

					Pen pen = null;
					PointStyle pointStyle = series.OwnerGroup.ChartData.PointStylesList.GetSeriesStyle(seriesIndex);

					// Pen precedence: the handler's pen, then a pen from the handler's brush at
					// the series thickness, then the series' point style line, then the series
					// line style.
					if (args.Pen != null)
					{
						pen = args.Pen;
					}
					else if (args.Brush != null)
					{
						pen = new Pen(args.Brush, (float)series.LineStyle.Thickness);
					}
					else if (pen == null)
					{
						if (pointStyle != null)
						{
							pen = pointStyle.LineStyle.CreatePen();
						}
						else
						{
							pen = series.LineStyle.CreatePen();
						}

						// A created pen thinner than 3 px is widened only when every listed series
						// shares one thickness. For example, all series at thickness 1 give a 3 px
						// legend line, while thicknesses 1 and 2 keep their own widths so the
						// difference stays visible.
						if (pen != null && pen.Width < 3f && args.Pen == null)
						{
							SeriesLegend.LegendEntryList entries = GetEntries();
							if (entries.minThickness == entries.maxThickness)
								pen.Width = 3f;
						}
					}

					if (pen != null)
					{
						Point start = Point.Empty;
						Point end = Point.Empty;

						// When VerticalText differs from whether the text is at 0 or 180 degrees,
						// the line is horizontal through the middle; otherwise it is vertical. The
						// pen width is capped at the bounds size minus 2, so a 12 px pen in 10
						// px-high bounds becomes 8 px.
						bool unrotated = StyleReference.TextRotation == C1.Util.Styles.RotationEnum.Rotate0 || StyleReference.TextRotation == C1.Util.Styles.RotationEnum.Rotate180;

						if (StyleReference.VerticalText != unrotated)
						{
							start = new Point(bounds.X + margin, bounds.Y + bounds.Height / 2);
							end = new Point(bounds.X + bounds.Width - margin, bounds.Y + bounds.Height / 2);
							if (pen.Width > bounds.Height - 2)
								pen.Width = bounds.Height - 2;
						}
						else
						{
							start = new Point(bounds.X + bounds.Width / 2, bounds.Y + margin);
							end = new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height - margin);
							if (pen.Width > bounds.Width - 2)
								pen.Width = bounds.Width - 2;
						}

						if (useEffects)
						{
							float thickness = pen.Width;
							if (thickness < 3f)
								thickness = 3f;

							// The effects bar is always horizontal, centered vertically, and at
							// least 3 px thick. Bounds (0,0,40,10) with a 2 px pen give the
							// rectangle (3, 3.5, 34, 3).
							RectangleF lineRect = new RectangleF(bounds.X + margin, bounds.Y + .5f * bounds.Height - thickness * .5f, (float)(bounds.Width - 2 * margin), thickness);

							if (presetName != null)
							{
								painter.DrawPreset(g, pen.Color, lineRect, presetName);
							}
							else
							{
								painter.DrawRectangleCore(g, pen.Color, lineRect, 0f, 0.1f, false);
							}
						}
						else
						{
							g.DrawLine(pen, start, end);
						}
					}

					// The marker is 60% of the legend font height, rounded, so a 15 px font gives
					// 9.
					int symbolSize = RoundDouble(StyleReference.Font.GetHeight() * .6);

					// The series' point style, when it has one, overrides the series symbol style.
					ChartSymbolStyle symbolStyle = pointStyle != null ? pointStyle.SymbolStyle : series.SymbolStyle;

					Marker marker = new Marker((SymbolShape)(int)symbolStyle.Shape, symbolStyle.Color, symbolSize);
					if (!symbolStyle.OutlineColor.IsEmpty)
					{
						marker.OutlineColor = symbolStyle.OutlineColor;
						// The outline is scaled by the ratio of legend marker size to series
						// symbol size. An outline of 2 on a size-10 symbol drawn at size 5 becomes
						// 1. A size of 0 falls back to 1 instead of dividing.
						if (symbolStyle.Size > 0)
							marker.OutlineWidth = (symbolStyle.OutlineWidth * symbolSize) / symbolStyle.Size;
						else
							marker.OutlineWidth = 1;
					}

					if (useEffects)
					{
						SymbolPainter symbolPainter = new SymbolPainter(symbolStyle.Color, new PointF(bounds.X + .5f * bounds.Width, bounds.Y + .5f * bounds.Height), symbolStyle.Shape, symbolSize);

						if (symbolPainter.Path != null)
						{
							if (presetName != null)
							{
								painter.DrawPathPreset(g, symbolPainter.Color, symbolPainter.Path, presetName);
							}
							else
							{
								painter.DrawPathFill(g, symbolPainter.Color, symbolPainter.Path, .1f, false);
							}
						}
					}
					else
					{
						marker.Draw(g, new PointF(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2));
					}

					marker.ReleaseResources();
					if (pen != null)
					{
						if (args.Pen == null || (args.Pen != null && args.DisposePen))
							pen.Dispose();
					}
				}
				break;

			case Chart2DTypeEnum.Pie:
			case Chart2DTypeEnum.Bar:
			case Chart2DTypeEnum.Area:
			case Chart2DTypeEnum.Gantt:
			case Chart2DTypeEnum.Histogram:
				{
					// Shrinks by a fifth of the size on each side, so 40x20 at the origin becomes
					// 24x12 at (8,4).
					bounds.Inflate(-bounds.Width / 5, -bounds.Height / 5);

					RectangleF rect = new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);

					args = new DrawDataSeriesEventArgs(groupIndex, seriesIndex, rect, true);
					series.OwnerGroup.Chart.OnDrawDataSeries(series, args);
					// This branch never draws with the handler's pen, so a pen the handler asked
					// to be disposed is released at once and cleared.
					if (args.Pen != null && args.DisposePen)
					{
						args.Pen.Dispose();
						args.Pen = null;
					}

					if (useEffects)
					{
						// With effects, the swatch uses Color1 of the point style's fill, or of
						// the series fill when there is no point style.
						PointStyle pointStyle = series.OwnerGroup.ChartData.PointStylesList.GetSeriesStyle(seriesIndex);

						Color color = pointStyle != null ? pointStyle.FillStyle.Color1 : series.FillStyle.Color1;

						if (presetName != null)
						{
							painter.DrawPreset(g, color, rect, presetName);
						}
						else
						{
							painter.DrawRectangleCore(g, color, rect, 1f, 1f, false);
						}
					}
					else
					{
						Brush brush = null;
						FillStyle fillStyle = null;

						// A handler brush wins. Otherwise the brush comes from the point style's
						// or series' fill style, sized to the swatch rectangle.
						if (args.Brush != null)
						{
							brush = args.Brush;
							lineAsFill = false;
						}
						else
						{
							PointStyle pointStyle = series.OwnerGroup.ChartData.PointStylesList.GetSeriesStyle(seriesIndex);

							if (lineAsFill)
							{
								brush = new SolidBrush(pointStyle != null ? pointStyle.LineStyle.Color : series.LineStyle.Color);
							}
							else
							{
								if (pointStyle != null)
								{
									fillStyle = pointStyle.FillStyle;
								}
								else
								{
									fillStyle = series.FillStyle;
								}

								brush = fillStyle.GetBrush(rect);
							}
						}

						Pen outline = null;

						// With group outlines on, the outline uses the group outline color, or the
						// plot area fore color when that is empty, capped at 1 px. Otherwise the
						// legend fore color is used.
						if (series.OwnerGroup.ShowOutline)
						{
							Color outlineColor = series.OwnerGroup.outlineColor;
							if (outlineColor.IsEmpty)
								outlineColor = series.OwnerGroup.Chart.ChartAreaCore.PlotAreaSetting.StyleReference.ForeColor;

							SeriesRenderer.ApplyOutlinePen(ref outline, fillStyle, outlineColor);
							if (outline != null)
							{
								if (outline.Width > 1f)
								{
									outline.Width = 1f;
								}
							}
						}

						if (outline == null)
						{
							outline = new Pen(m_ChartStyle.ForeColor);
						}

						if (brush != null)
						{
							g.FillRectangle(brush, bounds);
						}

						g.DrawRectangle(outline, bounds);

						// Only the SolidBrush made from the line color is disposed here. A handler
						// brush is dealt with after the switch.
						if (lineAsFill)
						{
							brush.Dispose();
						}

						outline.Dispose();
					}
				}
				break;

			case Chart2DTypeEnum.HiLo:
			case Chart2DTypeEnum.HiLoOpenClose:
				{
					bounds.Inflate(-bounds.Width / 5, -bounds.Height / 5);

					args = new DrawDataSeriesEventArgs(groupIndex, seriesIndex, new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height), true);
					series.OwnerGroup.Chart.OnDrawDataSeries(series, args);

					Brush brush = null;
					SolidBrush solidBrush = null;

					// HiLo swatches fill with the handler brush, else the point style's or series'
					// line color. The outline uses the handler pen, else the legend fore color.
					// solidBrush is non-null only when this code owns the brush.
					PointStyle pointStyle = series.OwnerGroup.ChartData.PointStylesList.GetSeriesStyle(seriesIndex);
					if (useEffects)
					{
						Color color = pointStyle != null ? pointStyle.FillStyle.Color1 : series.FillStyle.Color1;

						if (presetName != null)
						{
							painter.DrawPreset(g, color, bounds, presetName);
						}
						else
						{
							painter.DrawRectangleCore(g, color, bounds, 1f, 1f, false);
						}
					}
					else
					{
						if (args.Brush != null)
						{
							brush = args.Brush;
						}
						else if (pointStyle != null)
						{
							solidBrush = new SolidBrush(pointStyle.LineStyle.Color);
							brush = solidBrush;
						}
						else
						{
							solidBrush = new SolidBrush(series.LineStyle.Color);
							brush = solidBrush;
						}

						Pen pen = null;
						if (args.Pen != null)
						{
							pen = args.Pen;
						}
						else
						{
							pen = new Pen(m_ChartStyle.ForeColor);
						}

						if (brush != null)
						{
							g.FillRectangle(brush, bounds);
						}

						g.DrawRectangle(pen, bounds);

						if (args.Pen == null || (args.Pen != null && args.DisposePen))
							pen.Dispose();

						if (solidBrush != null)
							brush.Dispose();
					}
				}
				break;

			case Chart2DTypeEnum.Candle:
				{
					args = new DrawDataSeriesEventArgs(groupIndex, seriesIndex, new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height), true);
					series.OwnerGroup.Chart.OnDrawDataSeries(series, args);

					// The candle image is a 3 px line across the middle, inset 3 px, with a body
					// over it.
					int lineWidth = 3;
					Pen pen = null;
					PointStyle pointStyle = series.OwnerGroup.ChartData.PointStylesList.GetSeriesStyle(seriesIndex);
					if (args.Pen != null)
					{
						pen = args.Pen;
					}
					// A handler brush takes precedence over a handler pen here and becomes a 3 px
					// pen.
					if (args.Brush != null)
					{
						pen = new Pen(args.Brush, (float)lineWidth);
					}
					else if (pen == null)
					{
						if (pointStyle != null)
						{
							pen = new Pen(pointStyle.LineStyle.Color, (float)lineWidth);
						}
						else
						{
							pen = new Pen(series.LineStyle.Color, (float)lineWidth);
						}
					}

					Point start = new Point(bounds.X + lineWidth, bounds.Y + bounds.Height / 2);
					Point end = new Point(bounds.X + bounds.Width - lineWidth, bounds.Y + bounds.Height / 2);
					if (!useEffects)
						g.DrawLine(pen, start, end);

					// The body fill is the plot back color when fills are transparent, else the
					// symbol color. A point style's symbol color then overrides either choice.
					// When FillFalling is off, the fill and line colors swap.
					Color fillColor;
					if (series.OwnerGroup.HiLoData.FillTransparent)
					{
						fillColor = series.OwnerGroup.Chart.ChartArea.PlotArea.Model.StyleReference.BackColor;
					}
					else if (pointStyle != null)
					{
						fillColor = pointStyle.SymbolStyle.Color;
					}
					else
					{
						fillColor = series.SymbolStyle.Color;
					}
					Color lineColor = series.LineStyle.Color;

					if (pointStyle != null)
						fillColor = pointStyle.SymbolStyle.Color;

					if (!series.OwnerGroup.HiLoData.FillFalling)
					{
						Color swap = fillColor;
						fillColor = lineColor;
						lineColor = swap;
					}

					// Shrinks by a quarter on each side, so 40x20 at the origin becomes a 20x10
					// body at (10,5).
					bounds.Inflate(-bounds.Width / 4, -bounds.Height / 4);

					Brush brush = null;
					SolidBrush solidBrush = new SolidBrush(fillColor);

					brush = solidBrush;

					if (useEffects)
					{
						// With effects, three rectangles are drawn: the full-width bar in the line
						// color, the whole body in the fill color, and the body's right half in
						// the line color.
						RectangleF lineRect = new RectangleF(start.X, start.Y - .5f * lineWidth, (float)(end.X - start.X), (float)lineWidth);
						Rectangle leftRect = bounds;
						bounds.X += bounds.Width / 2;
						bounds.Width /= 2;

						if (presetName != null)
						{
							painter.DrawPreset(g, lineColor, lineRect, presetName);
							painter.DrawPreset(g, fillColor, leftRect, presetName);
							painter.DrawPreset(g, lineColor, bounds, presetName);
						}
						else
						{
							painter.DrawRectangleCore(g, lineColor, lineRect, 0f, 1f, false);
							painter.DrawRectangleCore(g, fillColor, leftRect, 0f, 1f, false);
							painter.DrawRectangleCore(g, lineColor, bounds, 0f, 1f, false);
						}
					}
					else
					{
						// Fills and outlines the whole body in the fill color, then repaints its
						// right half in the line color. A body at X=10, W=20 gives a half at X=20,
						// W=10.
						g.FillRectangle(brush, bounds);
						g.DrawRectangle(pen, bounds);

						bounds.X += bounds.Width / 2;
						bounds.Width /= 2;

						solidBrush.Color = lineColor;
						g.FillRectangle(brush, bounds);
						g.DrawRectangle(pen, bounds);
					}

					solidBrush.Dispose();
					if (args.Pen == null || (args.Pen != null && args.DisposePen))
						pen.Dispose();
				}
				break;
		}

		// A handler brush is released once, after any branch, and only when DisposeBrush is set.
		if (args != null && args.Brush != null && args.DisposeBrush)
			args.Brush.Dispose();
	}

	public bool ReverseOrder
	{
		get
		{
			return reverseOrder;
		}
		// Stores the flag, then calls NotifyChanges.
		set
		{
			reverseOrder = value;
			NotifyChanges();
		}
	}

	/// <summary>
	/// Copies the base settings first, then the order flag.
	/// </summary>
	internal void CopyFrom(SeriesLegend data)
	{
		base.CopyFrom(data);
		reverseOrder = data.reverseOrder;
	}

	/// <summary>
	/// Trend lines and functions draw their line style as a horizontal line inset 3 px. Point
	/// styles delegate to DrawStyleImage with their chart's group. Any other element, including
	/// null, draws nothing.
	/// </summary>
	private void DrawElementImage(Graphics graphics, Rectangle rectangle, ChartElement2 element)
	{
		int lineSegment = 3;

		Pen p1 = null;

		if (element is TrendLine)
		{
			p1 = ((TrendLine)element).LineStyle.CreatePen();
		}
		else if (element is FunctionBase)
		{
			p1 = ((FunctionBase)element).LineStyle.CreatePen();
		}
		else if (element is PointStyle)
		{
			PointStyle p = (PointStyle)element;
			DrawStyleImage(graphics, rectangle, p.OwnerCollection.Chart.Group, p.LineStyle, p.SymbolStyle);
			return;
		}

		if (p1 != null)
		{
			Point pt1 = new Point(rectangle.X + lineSegment, rectangle.Y + rectangle.Height / 2);
			Point pt2 = new Point(rectangle.X + rectangle.Width - lineSegment, rectangle.Y + rectangle.Height / 2);

			graphics.DrawLine(p1, pt1, pt2);

			p1.Dispose();
		}
	}

	/// <summary>
	/// Draws an image from a line and symbol style alone, with no handler event and no effects. It
	/// follows the same chart-type layouts as DrawLegendImage.
	/// </summary>
	private void DrawStyleImage(Graphics graphics, Rectangle rectangle, ChartGroup group, ChartLineStyle lineStyle, ChartSymbolStyle symbolStyle)
	{
		Chart2DTypeEnum pt = group.ChartType;

		switch (pt)
		{
			case Chart2DTypeEnum.XYPlot:
				if (group.Is3DActive && group.Chart.ChartAreaCore.PlotAreaSetting.view3D.IsDepthVisible)
				{
					pt = Chart2DTypeEnum.Area;
				}
				break;
			case Chart2DTypeEnum.Radar:
				if (group.Radar.Filled)
					pt = Chart2DTypeEnum.Area;

				break;
		}

		switch (pt)
		{
			case Chart2DTypeEnum.XYPlot:
			case Chart2DTypeEnum.Polar:
			case Chart2DTypeEnum.Radar:
			case Chart2DTypeEnum.Bubble:
			case Chart2DTypeEnum.Step:
				int lineSegment = 3;

				Pen pen1 = lineStyle.CreatePen();

				if (pen1 != null)
				{
					Point point1 = new Point(rectangle.X + lineSegment, rectangle.Y + rectangle.Height / 2);
					Point point2 = new Point(rectangle.X + rectangle.Width - lineSegment, rectangle.Y + rectangle.Height / 2);

					graphics.DrawLine(pen1, point1, point2);
				}

				int symbolStyleSize = RoundDouble(StyleReference.Font.GetHeight() * .6);
				Marker phc = new Marker((SymbolShape)symbolStyle.Shape, symbolStyle.Color, symbolStyleSize);
				if (!symbolStyle.OutlineColor.IsEmpty)
				{
					phc.OutlineColor = symbolStyle.OutlineColor;
					if (symbolStyle.Size > 0)
						phc.OutlineWidth = (symbolStyle.OutlineWidth * symbolStyleSize) / symbolStyle.Size;
					else
						phc.OutlineWidth = 1;
				}

				phc.Draw(graphics, new PointF(rectangle.X + rectangle.Width / 2, rectangle.Y + rectangle.Height / 2));

				phc.ReleaseResources();

				if (pen1 != null)
					pen1.Dispose();
				break;

			case Chart2DTypeEnum.Pie:
			case Chart2DTypeEnum.Bar:
			case Chart2DTypeEnum.Area:
			case Chart2DTypeEnum.HiLo:
			case Chart2DTypeEnum.HiLoOpenClose:
			case Chart2DTypeEnum.Gantt:
			case Chart2DTypeEnum.Histogram:
				// Rectangle types are filled with the line color and outlined in the legend fore
				// color, after shrinking by a fifth on each side.
				rectangle.Inflate(-rectangle.Width / 5, -rectangle.Height / 5);

				Brush brush = new SolidBrush(lineStyle.Color);
				Pen pen = new Pen(m_ChartStyle.ForeColor);

				graphics.FillRectangle(brush, rectangle);
				graphics.DrawRectangle(pen, rectangle);

				pen.Dispose();
				brush.Dispose();
				break;

			// Uses the candle layout: a 3 px line, a body shrunk by a quarter on each side, and a
			// right half in the second color. The colors swap when FillFalling is off.
			case Chart2DTypeEnum.Candle:
				int lineSegmentC = 3;
				Pen penC = new Pen(lineStyle.Color, lineSegmentC);
				Point pointC1 = new Point(rectangle.X + lineSegmentC, rectangle.Y + rectangle.Height / 2);
				Point pointC2 = new Point(rectangle.X + rectangle.Width - lineSegmentC, rectangle.Y + rectangle.Height / 2);

				graphics.DrawLine(penC, pointC1, pointC2);

				Color color1;
				if (group.HiLoData.FillTransparent)
				{
					color1 = group.Chart.ChartArea.PlotArea.Model.StyleReference.BackColor;
				}
				else
				{
					color1 = symbolStyle.Color;
				}
				Color color2 = lineStyle.Color;

				if (!group.HiLoData.FillFalling)
				{
					Color color = color1;
					color1 = color2;
					color2 = color;
				}

				rectangle.Inflate(-rectangle.Width / 4, -rectangle.Height / 4);

				SolidBrush solidbrush = new SolidBrush(color1);
				graphics.FillRectangle(solidbrush, rectangle);

				graphics.DrawRectangle(penC, rectangle);

				rectangle.X += rectangle.Width / 2;
				rectangle.Width /= 2;

				solidbrush.Color = color2;
				graphics.FillRectangle(solidbrush, rectangle);
				graphics.DrawRectangle(penC, rectangle);

				solidbrush.Dispose();
				penC.Dispose();
				break;
		}
	}

	/// <summary>
	/// When the chart has legend-entry handlers, raises the event with the element resolved from s1
	/// and the current fore color. The handler's TextColor is applied only around the base draw
	/// call, and ResetForeColor follows it.
	/// </summary>
	protected override void DrawEntryLabel(Graphics graphics, Rectangle rectangle, string s, string s1) {
		C1Chart m_o = m_owner as C1Chart;

		if (m_o != null && m_o.HasDrawLegendEntryHandlers) {
			Color foreColor = m_ChartStyle.ForeColor;

			DrawLegendEntryEventArgs drawLegendEntryEventArgs = new DrawLegendEntryEventArgs(FindElement(s1), foreColor);

			m_o.OnDrawLegendEntry(this, drawLegendEntryEventArgs);
			m_ChartStyle.ForeColor = drawLegendEntryEventArgs.TextColor;
			base.DrawEntryLabel(graphics, rectangle, s, s1);
			m_ChartStyle.ResetForeColor();
		} else
			base.DrawEntryLabel(graphics, rectangle, s, s1);
	}

	/// <summary>
	/// The entries in display order, plus the IChartSeriesInfo the legend reads labels from. It
	/// also tracks the minimum and maximum line thickness of the series entries.
	/// </summary>
	internal class LegendEntryList : System.Collections.ArrayList, IChartSeriesInfo
	{
		/// <summary>
		/// Starting at the extremes lets the first series set both values. With no series entries
		/// the two never become equal.
		/// </summary>
		internal int minThickness = int.MaxValue;
		internal int maxThickness = int.MinValue;

		/// <summary>
		/// For each group, reversed when reverseOrder is set, and each series, reversed when the
		/// group's LegendReversed is set, the list adds: the series if it is not excluded and wants
		/// an entry, then its visible trend lines, then point styles tied to it. After the series
		/// come the group's visible functions, then its point styles not tied to an existing
		/// series. Trend lines and point styles of an excluded series are still added.
		/// </summary>
		public LegendEntryList(ChartGroupsCollection chartGroups, bool reverseOrder)
		{
			int gcCount = chartGroups.Count;

			for (int g = 0; g < gcCount; g++)
			{
				int tg = g;
				if (reverseOrder)
					tg = gcCount - g - 1;

				ChartDataSeriesCollection dataSeries = chartGroups[tg].ChartData.SeriesList;
				PointStylesCollection pointStyles = chartGroups[tg].ChartData.PointStylesList;
				int seriesCount = dataSeries.Count;

				for (int c = 0; c < seriesCount; c++)
				{
					int ts = c;
					if (chartGroups[tg].LegendReversed)
						ts = seriesCount - c - 1;

					ChartDataSeries cds = dataSeries[ts];

					if (cds.Display != SeriesDisplayEnum.Exclude)
					{
						if (cds.LegendEntry)
						{
							LegendEntry entry = new LegendEntry(tg, ts, cds);
							Add(entry);

							// Only series entries feed the thickness range used for the 3 px
							// widening rule.
							int th = cds.LineStyle.Thickness;
							if (th > this.maxThickness)
								this.maxThickness = th;

							if (th < minThickness)
								minThickness = th;
						}
					}

					TrendLinesCollection tlc = chartGroups[tg].ChartData.TrendsList;
					for (int tt = 0; tt < tlc.Count; tt++)
					{
						if (tlc[tt].LegendEntry && tlc[tt].Visible && tlc[tt].SeriesIndex == ts)
						{
							LegendEntry entry = new LegendEntry(tg, tt, tlc[tt]);
							Add(entry);
						}
					}

					for (int ii = 0; ii < pointStyles.Count; ii++)
					{
						if (pointStyles[ii].LegendEntry && pointStyles[ii].SeriesIndex == ts)
						{
							LegendEntry entry = new LegendEntry(tg, ii, pointStyles[ii]);
							Add(entry);
						}
					}
				}

				FunctionsCollection functions = chartGroups[tg].ChartData.FunctionsList;
				for (int chf = 0; chf < functions.Count; chf++)
				{
					if (functions[chf].LegendEntry && functions[chf].Visible)
					{
						LegendEntry entry = new LegendEntry(tg, chf, functions[chf]);
						Add(entry);
					}
				}

				// Point styles whose SeriesIndex is negative or past the last series are listed
				// after everything else. With 3 series, a SeriesIndex of 5 lands here.
				pointStyles = chartGroups[tg].ChartData.PointStylesList;
				for (int ps = 0; ps < pointStyles.Count; ps++)
				{
					if (pointStyles[ps].LegendEntry)
					{
						if (pointStyles[ps].SeriesIndex < 0 || pointStyles[ps].SeriesIndex >= seriesCount)
						{
							LegendEntry entry = new LegendEntry(tg, ps, pointStyles[ps]);
							Add(entry);
						}
					}
				}
			}
		}

		/// <summary>
		/// Plain labels in entry order, so duplicate texts cannot be told apart.
		/// </summary>
		public string[] GetLabels()
		{
			int c = Count;
			string[] labels = (string[])Array.CreateInstance(typeof(string), c);

			for (int i = 0; i < c; i++)
			{
				ChartElement2 element = ((LegendEntry)base[i]).Item;

				labels[i] = element.Label;
			}

			return labels;
		}

		/// <summary>
		/// Appends '\0' and the element's hash code to each label. FindElement and FindEntry split
		/// this apart to pick the exact element.
		/// </summary>
		public string[] GetLabelsUnique()
		{
			int c = Count;
			string[] labels = (string[])Array.CreateInstance(typeof(string), c);

			for (int i = 0; i < c; i++)
			{
				ChartElement2 element = ((LegendEntry)base[i]).Item;

				labels[i] = element.Label + '\0' + element.GetHashCode().ToString();
			}

			return labels;
		}

		/// <summary>
		/// Stores the rectangle the legend drew for the entry at this list position, which the hit
		/// tests and GetSeriesRect read. An index out of range throws from the ArrayList indexer.
		/// </summary>
		public void SetSeriesRect(int index, Rectangle rectangle)
		{
			LegendEntry entry = (LegendEntry)base[index];
			if (entry != null)
			{
				entry.SeriesRect = rectangle;
			}
		}

		public override int Count
		{
			get
			{
				return base.Count;
			}
		}

		/// <summary>
		/// ItemIndex is relative to the collection Item came from: series list, trend list,
		/// function list or point styles. It is only meaningful together with Item's type.
		/// </summary>
		internal class LegendEntry
		{
			internal int GroupIndex;
			internal int ItemIndex;
			internal ChartElement2 Item;
			internal Rectangle SeriesRect = Rectangle.Empty;

			internal LegendEntry(int chartGroup, int index, ChartElement2 item)
			{
				GroupIndex = chartGroup;
				ItemIndex = index;
				Item = item;
			}
		}
	}
}
