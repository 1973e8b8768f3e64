/*
 * Draws the data labels of a chart's series. A label is built from each data point whose hit-test
 * area anchors it inside the plot, with text filled in from that point. Each label is then
 * measured and given a rectangle by its position, Auto labels are decluttered, and overlapping
 * labels are optionally hidden. Finally, labels that still have a rectangle are drawn. A label
 * whose PlacedLabel.Rect is null is treated as hidden, and _lablesAreas is rebuilt on each pass
 * with the areas of labels drawn unrotated.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using C1.Chart;

class LabelRenderer
{
	IChart _owner;
	ChartRenderer _render;
	/// <summary>
	/// Cleared at the start of each calculation pass and filled only during drawing, with one
	/// RectArea per label drawn through the unrotated path, tagged with its DataPoint.
	/// </summary>
	List<RectArea> _lablesAreas = new List<RectArea>();

	public LabelRenderer(IChart owner, ChartRenderer render)
	{
		_owner = owner;
		_render = render;
	}

	public void Render(IRenderEngine engine, HitTester tester)
	{
		// The returned list is never null here, so the null test is only a guard; an empty list
		// skips all styling and drawing.
		var labels = CalculateDataLabelsAndPositions(engine, tester);

		if (labels == null || labels.Count == 0)
			return;

		AdjustPosition(engine, labels);

		RenderDataLabels(engine, labels);
	}

	List<PlacedLabel> CalculateDataLabelsAndPositions(IRenderEngine engine, HitTester tester)
	{
		_lablesAreas.Clear();
		var bounds = _render.PlotRect;

		// expand a bit for the case when elements stands right on the borders 
		var rectPlot = new _Rect(
			bounds.Left - 1, bounds.Top - 1,
			bounds.Width + 2, bounds.Height + 2);

		// calculate positions
		var data = new List<PlacedLabel>();
		for (int i = 0; i < _owner.Series.Count; i++)
		{
			var series = _owner.Series[i];
			// A series' own label settings override the chart-wide ones for every point of that
			// series.
			var label = series.DataLabel != null ? series.DataLabel : _owner.DataLabel;

			if (label == null || string.IsNullOrEmpty(label.Content) ||
				label.Position == LabelPosition.None)
				continue;

			FilterableSeries bar = series as FilterableSeries;

			// collect data points
			var areas = tester.GetArea(i);
			if (areas == null)
				continue;
			for (int ip = areas.Count, ib = 0; ib < ip; ib++)
			{
				DataPoint pt = areas[ib].Tag as DataPoint;
				// Points a FilterableSeries does not select get no label.
				if (bar != null && !bar.FilterSelectedItem(pt))
					pt = null;

				if (pt == null)
					continue;

				// The hit-test info only carries the data point, so that the formatter resolves
				// the template's placeholders against that point.
				var info = new HitTestInfo(_owner, default(_Point), ChartElement.None);
				info.SetDataPoint(pt);
				var te = new LabelTextFormatter(info);
				var content = te.SubTemplate(label.Content);
				var axisX = series.AxisX != null ? series.AxisX : _owner.AxisX;
				var axisY = series.AxisY != null ? series.AxisY : _owner.AxisY;

				// origin position
				var val = new _Point(pt.DataX, pt.DataY);
				var pos = _render.Convert(val, axisX, axisY);

				var dataArea = areas[ib];
				if (dataArea is RectArea)
				{
					var area = (RectArea)dataArea;
					// For bars the anchor is centred across the bar on the category direction,
					// while the value-axis coordinate from Convert is kept. For example, an
					// unrotated bar with Left 40 and Width 20 gives X = 50.
					if (_owner.IsRotated())
						pos.Y = area.Rect.Top + 0.5 * area.Rect.Height;
					else
						pos.X = area.Rect.Left + 0.5 * area.Rect.Width;
				}
				else if (dataArea is PointHitArea)
				{
					var area = dataArea as PointHitArea;
					pos.X = area.Location.X;
					pos.Y = area.Location.Y;
				}

				// Since the plot is widened by 1 on each side, a plot spanning 0..100 accepts
				// anchors from -1 to 101.
				if (rectPlot.Contains(pos.X, pos.Y))
					data.Add(new PlacedLabel { Anchor = pos, Text = content, Point = pt });
			}
		}

		return data;
	}

	void AdjustPosition(IRenderEngine engine, List<PlacedLabel> data)
	{
		foreach (var item in data)
		{
			var series = _owner.Series[item.Point.SeriesIndex];
			var label = series.DataLabel != null ? series.DataLabel : _owner.DataLabel;
			var pt = item.Anchor;
			var content = item.Text;
			var position = label.Position;
			var style = ((IStyleProvider)label).GetStyle(null);
			var haveOutline = label.Border;
			var outlineStyle = haveOutline ? ((IStyleProvider)label).GetStyle("Border") : null;
			int gap = 2;
			int offset = label.Offset;
			bool haveLine = label.ConnectingLine;

			// With no explicit offset, a connecting line defaults it to 16, and a border then
			// takes off the gap. Line plus border gives 14, so a Top label's leader ends 14 above
			// the anchor and the box bottom sits 16 above it.
			if (offset == 0)
				offset = haveLine ? 16 : 0;
			if (haveOutline)
				offset -= gap;

			// label text style
			engine.SetFill(style.Stroke);
			engine.SetStrokeThickness(style.StrokeThickness);
			engine.SetStroke(style.Stroke);
			engine.SetFont(style.Font);
			engine.SetStrokePattern(style.StrokePattern);

			// calculate label's size
			_Size labelSize = engine.MeasureString(content);

			// wrapping 
			if (label.MaxWidth > 0)
			{
				// item.Text is replaced so that drawing uses the same trimmed or wrapped string
				// that was measured.
				if (label.ContentOptions == ContentOptions.Trim)
				{
					content = RenderUtils.Compact(engine, content, label.MaxWidth, EllipsisFormat.End);
					labelSize = engine.MeasureString(content);
					item.Text = content;
				}
				else if (label.ContentOptions == ContentOptions.WordWrap)
				{
					content = RenderUtils.Wrap(engine, content, label.MaxWidth, label.MaxLines);
					labelSize = engine.MeasureString(content);
					item.Text = content;
				}
			}

			switch (position)
			{
				// With anchor (100,200), size 40x10, offset 0 and gap 2: Y = 200-2 = 198, X =
				// 100-20 = 80, then Y = 188. This gives rect (80,188,40,10), whose bottom lies 2
				// above the anchor.
				case LabelPosition.Top:
					item.LeaderPoint = new _Point(pt.X, pt.Y - offset);
					pt.Y -= gap + offset;
					pt.X -= 0.5 * labelSize.Width;
					pt.Y -= labelSize.Height;
					break;

				case LabelPosition.Bottom:
					item.LeaderPoint = new _Point(pt.X, pt.Y + offset);
					pt.Y += gap + offset;
					pt.X -= 0.5 * labelSize.Width;
					break;

				case LabelPosition.Left:
					item.LeaderPoint = new _Point(pt.X - offset, pt.Y);
					pt.X -= gap + offset;
					pt.X -= labelSize.Width;
					pt.Y -= 0.5 * labelSize.Height;
					break;

				case LabelPosition.Right:
					item.LeaderPoint = new _Point(pt.X + offset, pt.Y);
					pt.X += gap + offset;
					pt.Y -= 0.5 * labelSize.Height;
					break;

				// No LeaderPoint is set for Center, which is why drawing never adds a connecting
				// line for Center.
				case LabelPosition.Center:
					pt.X -= 0.5 * labelSize.Width;
					pt.Y -= 0.5 * labelSize.Height;
					break;

				// Auto labels get a (0,0) origin here. With a border, the width grows by
				// 2*(gap+thickness); for example, a thickness of 1 adds 6.
				case LabelPosition.Auto:
					if (outlineStyle != null)
						labelSize.Width += 2 * (gap + outlineStyle.StrokeThickness);
					pt.X = 0;
					pt.Y = 0;
					break;
			}

			item.Rect = new _Rect(pt.X, pt.Y, labelSize.Width, labelSize.Height);
		}

		//for auto position,do decluttering
		if (_owner.DataLabel.Position == LabelPosition.Auto)
			DoDeclutter(engine, data, _owner.DataLabel.MaxAutoLabels);
		else
		{
			// Only the labels of series whose own label is Auto are decluttered; the others keep
			// their fixed positions.
			var autoData = new List<PlacedLabel>();
			// Only labels whose series has its own label set to Auto are collected, and the
			// chart-wide setting is not consulted per series.
			foreach (var item in data)
			{
				var series = _owner.Series[item.Point.SeriesIndex];
				if (series.DataLabel != null && series.DataLabel.Position == LabelPosition.Auto)
					autoData.Add(item);
			}
			if (autoData.Count > 0)
				DoDeclutter(engine, autoData, _owner.DataLabel.MaxAutoLabels);
		}


		// A chart-wide Hide or any single series with Hide runs the overlap pass over all labels;
		// labels set to Show are skipped inside it.
		var needHide = _owner.DataLabel.Overlapping == LabelOverlapping.Hide;
		if (!needHide)
		{
			foreach (var series in _owner.Series)
			{
				if (series.DataLabel != null && series.DataLabel.Overlapping == LabelOverlapping.Hide)
				{
					needHide = true;
					break;
				}
			}
		}

		if (needHide)
			FindOverlappingLabels(data, _owner.GetPlotRect(), _owner.DataLabel.OverlappingOptions);
	}

	void DoDeclutter(IRenderEngine engine, List<PlacedLabel> data, int maxLabels)
	{
		// A fresh arranger per call, bounded by the plot rectangle and the chart-wide
		// MaxAutoLabels.
		var declutter = new AutoLabelArranger();

		declutter.Arrange(engine, data, _owner.GetPlotRect(), maxLabels);
	}

	void RenderDataLabels(IRenderEngine engine, List<PlacedLabel> data)
	{
		for (int i = 0; i < data.Count; i++)
		{
			// Labels hidden by the overlap pass have a null Rect and are neither drawn nor
			// reported.
			if (!data[i].Rect.HasValue) continue;

			_Rect? labelRect = null;
			var rect = data[i].Rect.Value;
			var anchorPt = data[i].Anchor;
			var connectingPt = data[i].LeaderPoint;
			var content = data[i].Text;
			var dataPoint = data[i].Point;
			var series = _owner.Series[dataPoint.SeriesIndex];
			var label = series.DataLabel != null ? series.DataLabel : _owner.DataLabel;
			bool haveLine = label.ConnectingLine && label.Position != LabelPosition.Center;
			var style = ((IStyleProvider)label).GetStyle(null);
			var outlineStyle = label.Border ? ((IStyleProvider)label).GetStyle("Border") : null;
			int pointIndex = dataPoint.PointIndex;
			var point = new _Point(rect.Left, rect.Top);

			// The handler may change the text and the drawing origin through ref; a false result
			// skips drawing, but OnLabelRendered is still raised below.
			if (_owner.OnLabelRendering(engine, ref content, series, pointIndex, ref point.X, ref point.Y))
			{
				// render connecting line
				if (haveLine)
					engine.DrawLine(anchorPt.X, anchorPt.Y, connectingPt.X, connectingPt.Y);

				// custom styling
				if (style != null && style.Font != null)
					engine.SetFont(style.Font);

				// Auto labels ignore Angle and are always drawn unrotated.
				if (label.Angle != 0 && label.Position != LabelPosition.Auto)
				{
					RenderLabelRotated(engine, content, label, point, rect, style, outlineStyle);
				}
				else // unrotated
				{
					labelRect = RenderUtils.RenderText(engine, content, point, 0, 0, style, outlineStyle, null, false);
				}
			}

			// Only the unrotated path assigns labelRect, so only those labels are recorded for hit
			// testing.
			if (labelRect.HasValue)
			{
				var ra = new RectArea(labelRect.Value) { Tag = dataPoint };
				_lablesAreas.Add(ra);
			}

			_owner.OnLabelRendered(engine, content, series, pointIndex, (float)point.X, (float)point.Y);
		}
	}

	/// <summary>
	/// Moves the reference point from the box's top-left corner to the side facing the anchor, then
	/// draws rotated about that point. It is reached only with a nonzero angle, so every branch
	/// draws.
	/// </summary>
	void RenderLabelRotated(IRenderEngine engine, string content, IDataLabel label, _Point point, _Rect rect, _Style style, _Style outlineStyle)
	{
		// prepare
		int angle = label.Angle;
		if (label.Position == LabelPosition.Top)
		{
			point.X += 0.5 * rect.Width;
			point.Y += rect.Height;
			// The reference point is raised by half the box height times |sin(angle)|. For
			// example, at 30 degrees with a height of 10 it moves up 2.5; at ±90 it stays on the
			// bottom edge.
			if (angle != 90 && angle != -90)
				point.Y -= 0.5 * rect.Height * Math.Abs(Math.Sin(angle / 180.0 * Math.PI));

			if (angle > 0)
			{
				RenderUtils.RenderRotatedText(engine, content, point, 0, 1, point, label.Angle, style, outlineStyle);
			}
			else if (angle < 0)
			{
				RenderUtils.RenderRotatedText(engine, content, point, 2, 1, point, label.Angle, style, outlineStyle);
			}
		}
		else if (label.Position == LabelPosition.Bottom)
		{
			point.X += 0.5 * rect.Width;
			// This mirrors Top: the point starts on the top-centre of the box and is lowered by
			// the same sine term.
			if (angle != 90 && angle != -90)
				point.Y += 0.5 * rect.Height * Math.Abs(Math.Sin(angle / 180.0 * Math.PI));

			if (angle > 0)
			{
				RenderUtils.RenderRotatedText(engine, content, point, 2, 1, point, label.Angle, style, outlineStyle);
			}
			else if (angle < 0)
			{
				RenderUtils.RenderRotatedText(engine, content, point, 0, 1, point, label.Angle, style, outlineStyle);
			}
		}
		else if (label.Position == LabelPosition.Left)
		{
			// For Left, the right-middle of the box is used, which is the side facing the anchor.
			point.X += rect.Width;
			point.Y += 0.5 * rect.Height;

			if (angle > 0)
			{
				if (angle == 90)
					RenderUtils.RenderRotatedText(engine, content, point, 1, 2, point, label.Angle, style, outlineStyle);
				else
					RenderUtils.RenderRotatedText(engine, content, point, 2, 1, point, label.Angle, style, outlineStyle);
			}
			else if (angle < 0)
			{
				if (angle == -90)
					RenderUtils.RenderRotatedText(engine, content, point, 1, 0, point, label.Angle, style, outlineStyle);
				else
					RenderUtils.RenderRotatedText(engine, content, point, 2, 1, point, label.Angle, style, outlineStyle);
			}
		}
		else if (label.Position == LabelPosition.Right)
		{
			// For Right, the left-middle of the box is used, which is the side facing the anchor.
			point.Y += 0.5 * rect.Height;

			if (angle > 0)
			{
				if (angle == 90)
					RenderUtils.RenderRotatedText(engine, content, point, 1, 0, point, label.Angle, style, outlineStyle);
				else
					RenderUtils.RenderRotatedText(engine, content, point, 0, 1, point, label.Angle, style, outlineStyle);
			}
			else if (angle < 0)
			{
				if (angle == -90)
					RenderUtils.RenderRotatedText(engine, content, point, 1, 2, point, label.Angle, style, outlineStyle);
				else
					RenderUtils.RenderRotatedText(engine, content, point, 0, 1, point, label.Angle, style, outlineStyle);
			}
		}
		else
		{
			// Center and any other position rotate about the middle of the box.
			point.X += 0.5 * rect.Width;
			point.Y += 0.5 * rect.Height;

			RenderUtils.RenderRotatedText(engine, content, point, 1, 1, point, label.Angle, style, outlineStyle);
		}
	}

	/// <summary>
	/// Labels are checked in list order, so an earlier label always wins and any later label that
	/// conflicts with it is hidden by nulling its Rect.
	/// </summary>
	void FindOverlappingLabels(List<PlacedLabel> data, _Rect plotCanvas, LabelOverlappingOptions options)
	{
		int count = data.Count;
		for (int i = 0; i < count; i++) // data[i] is target item to check overlapping
		{
			if (!data[i].Rect.HasValue) continue;

			var series = _owner.Series[data[i].Point.SeriesIndex];
			var label = series.DataLabel != null ? series.DataLabel : _owner.DataLabel;
			if (label.Overlapping == LabelOverlapping.Show)
				continue;

			// Both checks run when the corresponding option bit is clear, not when it is set.
			var needCheckPointOverlapping = (label.OverlappingOptions & LabelOverlappingOptions.CheckPoint) == 0;
			var needCheckLabelOverlapping = (label.OverlappingOptions & LabelOverlappingOptions.CheckLabel) == 0;

			var rc1 = data[i].Rect.Value;

			// first,check if label overlap plotarea, this top priority
			if (needCheckLabelOverlapping)
			{
				var overlap = _Rect.Intersect(rc1, plotCanvas);
				// A 2-pixel tolerance applies: a 40-wide label clipped to 37 by the plot is
				// hidden, while one clipped to 39 stays.
				if (Math.Abs(rc1.Width - overlap.Width) > 2 || Math.Abs(rc1.Height - overlap.Height) > 2)
				{
					data[i].Rect = null;
					continue;
				}
			}

			// then check label is overlapping to preceding data item
			for (int j = 0; j < i; j++)
			{
				// Labels already hidden no longer block later ones.
				if (!data[j].Rect.HasValue) continue;

				var rc2 = data[j].Rect.Value;
				// A label that covers an earlier label's anchor point is hidden.
				if (needCheckPointOverlapping && rc1.Contains(data[j].Anchor.X, data[j].Anchor.Y))
				{
					data[i].Rect = null;
					continue;
				}
				else
				{
					var overlap = _Rect.Intersect(rc1, rc2);
					if (overlap != _Rect.Empty)
					{
						// Only overlaps larger than 4 in both directions hide the label; for
						// example, a 5x3 overlap keeps it.
						if (overlap.Width > 4 && overlap.Height > 4)
							data[i].Rect = null;
					}
				}
			}
		}
	}
}

/// <summary>
/// Carries one label through calculation, placement and drawing. Rect is null until placed and is
/// set back to null when the label is hidden.
/// </summary>
class PlacedLabel
{
	public _Point Anchor { get; set; }
	public _Point LeaderPoint { get; set; }
	public _Rect? Rect { get; set; }
	public string Text { get; set; }
	public DataPoint Point { get; set; }
	public object Tag { get; set; }
}

#pragma warning restore 1591
