/*
 * Places and draws the data labels of a pie or donut chart. RenderLabels walks the hit areas in
 * the renderer's n_ list and finds each label's point from the chosen position. It formats the
 * text and lets the chart change or veto it through OnLabelRendering. It then trims or hides the
 * text with FitRadialLabel, FitCircularLabel or FitInsideLabel and draws it at once. Labels in
 * Auto position are instead collected, spread out by ArrangeAutoLabels, thinned by
 * HideOverlappingLabels and drawn after the loop. EstimateRequiredRadius measures the same label
 * texts without drawing them.
 */
using System;

internal class PieLabelRenderer {
    private C1.Chart.IPieChart chart;
    /// <summary>
    /// The constructor stores its hitTester argument here; the n_ list is read when rendering, and
    /// p_, q_, o_ and r_ are read only in the Auto layout steps.
    /// </summary>
    private ChartRenderer2 renderer;

    public PieLabelRenderer(C1.Chart.IPieChart chart, ChartRenderer2 hitTester) {
        this.chart = chart;
        renderer = hitTester;
    }

    /// <summary>
    /// Font, stroke and fill are set once from the label's default style, so every label shares
    /// them; the border style is fetched only when Border is on and is otherwise passed on as null.
    /// </summary>
    public void RenderLabels(C1.Chart.IRenderEngine2 re) {
        System.Collections.Generic.List<C1.Chart.IHitArea> areas = renderer.n_;
        int count = areas.Count;
        C1.Chart.IPieDataLabel label = chart.DataLabel;
        C1.Chart.PieLabelPosition position = label.Position;
        int borderPadding = 2;
        bool connectingLine = label.ConnectingLine;
        int offset = label.Offset;
        // The connecting line runs from the unshifted label point to the slice edge; with Outside
        // placement and a zero offset those two points coincide, so the offset falls back to 8.
        if (connectingLine && (offset == 0)) {
            offset = 8;
        }
        C1.Chart._Style style = ((C1.Chart.IStyleProvider) label).GetStyle(null);
        re.SetFill(style.Stroke);
        re.SetStrokeThickness(style.StrokeThickness);
        re.SetStroke(style.Stroke);
        re.SetFont(style.Font);
        C1.Chart._Style borderStyle = label.Border ? ((C1.Chart.IStyleProvider) label).GetStyle("Border") : null;
        System.Collections.Generic.List<PlacedLabel> autoLabels = new System.Collections.Generic.List<PlacedLabel>();
        for (int i = 0; i < count; i++) {
            PieDataPoint area = (PieDataPoint) areas[i];
            // Only areas with an int Tag and a positive h get a label; the Tag serves as the point
            // index and h as the slice radius below.
            if (((area != null) && (area.Tag is int)) && (area.h > 0d)) {
                double radius = area.h;
                double angle = area.i;
                double rotation = 0d;
                // Both alignments stay at 1, so the border padding branches leave the point as is
                // and FitInsideLabel's vertical shift (1 - vertAlign) is zero.
                int horAlign = 1;
                int vertAlign = 1;
                if (position == C1.Chart.PieLabelPosition.Center) {
                    DonutDataPoint donut = area as DonutDataPoint;
                    // This moves the radius to the middle of the ring, 0.5 * (h + a): with h = 100
                    // and a = 40 it gives 70; a plain pie slice gives 50.
                    radius *= 0.5 * (1d + ((donut == null) ? 0d : donut.a) / area.h);
                } else {
                    if (position == C1.Chart.PieLabelPosition.Radial) {
                        DonutDataPoint donut = area as DonutDataPoint;
                        radius *= 0.5 * (1d + ((donut == null) ? 0d : donut.a) / area.h);
                        angle = C1.Chart.MathUtils.ClampAngle(angle);
                        // Radial text is turned to run along the radius; on the left half it gets
                        // an extra half turn, e.g. angle 120 gives rotation -120 + 180 = 60.
                        rotation = -angle;
                        if (((angle <= -90d) && (angle >= -180d)) || ((angle >= 90d) && (angle <= 180d))) {
                            rotation += 180d;
                        }
                    } else if (position == C1.Chart.PieLabelPosition.Circular) {
                        DonutDataPoint donut = area as DonutDataPoint;
                        radius *= 0.5 * (1d + ((donut == null) ? 0d : donut.a) / area.h);
                        angle = C1.Chart.MathUtils.ClampAngle(angle);
                        // Circular text is rotated by the slice angle itself and later bent along
                        // the arc by RenderCircularText.
                        rotation = angle;
                    }
                }
                // Degrees are converted to radians here; every later use of angle, including
                // OffsetLabelPoint, takes radians.
                angle *= 0.017453292519943295;
                double labelRadius = radius;
                // Only Outside and Inside move the label off the chosen radius: with radius 100
                // and offset 8 they use 108 and 92.
                if (position == C1.Chart.PieLabelPosition.Outside) {
                    labelRadius += offset;
                } else if (position == C1.Chart.PieLabelPosition.Inside) {
                    labelRadius -= offset;
                }
                C1.Chart._Point point = new C1.Chart._Point(area.g.X + (labelRadius * Math.Cos(angle)), area.g.Y + (labelRadius * Math.Sin(angle)));
                if ((label.Border) && (position != C1.Chart.PieLabelPosition.Center)) {
                    if (horAlign == 0) {
                        point.X += borderPadding;
                    } else if (horAlign == 2) {
                        point.X -= borderPadding;
                    }
                    if (vertAlign == 0) {
                        point.Y += borderPadding;
                    } else if (vertAlign == 2) {
                        point.Y -= borderPadding;
                    }
                }
                // The hit test point lies on the slice radius, not at the label point; a negative
                // PointIndex after SetData means the Tag matched no data point, and the slice is
                // skipped.
                C1.Chart.HitTestInfo info = new C1.Chart.HitTestInfo(chart, new C1.Chart._Point(area.g.X + (radius * Math.Cos(angle)), area.g.Y + (radius * Math.Sin(angle))), C1.Chart.ChartElement.SeriesSymbol);
                info.SetData(null, (int) area.Tag);
                if (info.PointIndex < 0) {
                    continue;
                }
                LabelTextFormatter formatter = new LabelTextFormatter(info);
                string content = formatter.SubTemplate(label.Content);
                // An empty formatted template skips the slice before the chart's rendering events
                // are raised.
                if (string.IsNullOrEmpty(content)) {
                    continue;
                }

                // The unshifted point is kept for the connecting line, for the Auto rectangle and
                // as the base for offsetting again after the text is fitted.
                C1.Chart._Point center = point;
                point = this.OffsetLabelPoint(re, point, angle, content, position);

                DonutDataPoint donutArea = area as DonutDataPoint;
                // The handler may replace content through ref and returns false to drop the label;
                // the point was offset using the earlier text and is recomputed only in the
                // Overlapping branch below.
                if (!(chart.OnLabelRendering(re, ref content, area.g.X, area.g.Y, i, area.h, (donutArea == null) ? 0d : donutArea.a, area.i, area.j))) {
                    continue;
                }

                // The default Overlapping value means no fitting; Outside and Auto labels get no
                // fitting here in any mode.
                if (label.Overlapping != default(C1.Chart.PieLabelOverlapping)) {
                    if (position == C1.Chart.PieLabelPosition.Radial) {
                        content = this.FitRadialLabel(re, content, label.Overlapping, area);
                    } else if (position == C1.Chart.PieLabelPosition.Circular) {
                        content = this.FitCircularLabel(re, content, label.Overlapping, area);
                    } else if ((position == C1.Chart.PieLabelPosition.Inside) || (position == C1.Chart.PieLabelPosition.Center)) {
                        content = this.FitInsideLabel(re, content, label.Overlapping, point, area, vertAlign);
                    }
                    if (string.IsNullOrEmpty(content)) {
                        continue;
                    }
                    // Trimming can change the text width, so the point is offset again from the
                    // saved center rather than shifted twice.
                    point = this.OffsetLabelPoint(re, center, angle, content, position);
                }

                if (position == C1.Chart.PieLabelPosition.Auto) {
                    // Auto labels get a rectangle of the measured size centred on the unshifted
                    // point and are drawn after the loop; the continue also skips OnLabelRendered
                    // for them.
                    C1.Chart._Size size = ((C1.Chart.IRenderEngine) re).MeasureString(content);
                    autoLabels.Add(new PlacedLabel { LeaderPoint = center, Anchor = new C1.Chart._Point(area.g.X + (radius * Math.Cos(angle)), area.g.Y + (radius * Math.Sin(angle))), Rect = new C1.Chart._Rect?(new C1.Chart._Rect(center.X - (0.5 * size.Width), center.Y - (0.5 * size.Height), size.Width, size.Height)), Text = content, Tag = area });
                    continue;
                }
                if (connectingLine) {
                    C1.Chart._Point anchor = new C1.Chart._Point(area.g.X + (radius * Math.Cos(angle)), area.g.Y + (radius * Math.Sin(angle)));
                    re.DrawLine(center.X, center.Y, anchor.X, anchor.Y);
                }
                if (position == C1.Chart.PieLabelPosition.Circular) {
                    C1.Chart.RenderUtils.RenderCircularText(re, content, point, area.g, rotation, radius, style, borderStyle);
                } else {
                    C1.Chart.RenderUtils.RenderRotatedText(re, content, point, horAlign, vertAlign, point, rotation, style, borderStyle);
                }
                chart.OnLabelRendered(re, content, area.g.X, area.g.Y, i, area.h, (donutArea == null) ? 0d : donutArea.a, area.i, area.j);
            }
        }
        // Auto labels are arranged first and then tested for overlap in that arranged order, so
        // labels earlier in the list win.
        if (position == C1.Chart.PieLabelPosition.Auto) {
            this.ArrangeAutoLabels(re, autoLabels, 100);
            this.HideOverlappingLabels(re, autoLabels, renderer.q_, C1.Chart.LabelOverlappingOptions.OverlapDataPoints);
            C1.Chart._Point center = renderer.p_;
            for (int j = 0; j < autoLabels.Count; j++) {
                PlacedLabel anno = autoLabels[j];
                // HideOverlappingLabels sets Rect to null for each label it drops, so those are
                // neither drawn nor given a line.
                if (anno.Rect.HasValue) {
                    C1.Chart._Rect rect = anno.Rect.Value;
                    C1.Chart._Point p = anno.Rect.Value.Center;
                    if (connectingLine) {
                        // Direction is the negated angle from the chart center to the label
                        // center, so the line ends on the label's side facing the center: a label
                        // straight to the right (angle 0) ends at (p.X - width/2, p.Y).
                        double direction = -Math.Atan2(p.Y - center.Y, p.X - center.X);
                        double factor = 0.5;
                        C1.Chart._Point edge = new C1.Chart._Point(p.X - ((factor * rect.Width) * Math.Cos(direction)), p.Y + ((factor * rect.Height) * Math.Sin(direction)));
                        re.DrawLine(anno.Anchor.X, anno.Anchor.Y, edge.X, edge.Y);
                    }
                    C1.Chart.RenderUtils.RenderRotatedText(re, anno.Text, p, 1, 1, anno.LeaderPoint, 0d, style, borderStyle);
                }
            }
        }
    }

    /// <summary>
    /// Labels are sorted by the absolute value of j, largest first, and the caller's list is
    /// refilled in that order, which decides which labels HideOverlappingLabels keeps.
    /// </summary>
    private void ArrangeAutoLabels(C1.Chart.IRenderEngine re, System.Collections.Generic.List<PlacedLabel> labels, int limit = 100) {
        C1.Chart.IMultiPieChart multiPie = C1.Chart.RenderUtils.AsMultiPie(chart);
        if ((multiPie != null) && (multiPie.NGroups > 1)) {
            int nGroups = multiPie.NGroups;
            // The group size is the length of group 0's values; it is used for all groups when
            // splitting labels by their Tag index.
            int? groupSize = multiPie.GetValues(0)?.Length;
            System.Collections.Generic.List<PlacedLabel>[] groups = new System.Collections.Generic.List<PlacedLabel>[nGroups];
            for (int j = 0; j < nGroups; j++) {
                groups[j] = new System.Collections.Generic.List<PlacedLabel>();
            }
            for (int i = 0; i < labels.Count; i++) {
                PlacedLabel item = labels[i];
                PieDataPoint area = item.Tag as PieDataPoint;
                if (area != null) {
                    int index = (int) area.Tag;
                    // Integer division maps an index to its group: with 5 values per group, index
                    // 12 falls in group 2.
                    int? group = index / groupSize;
                    groups[group.Value].Add(item);
                }
            }
            labels.Clear();
            for (int g = 0; g < nGroups; g++) {
                System.Collections.Generic.List<PlacedLabel> groupLabels = groups[g];
                if (groupLabels.Count == 0) {
                    continue;
                }
                groupLabels = System.Linq.Enumerable.ToList<PlacedLabel>(System.Linq.Enumerable.OrderByDescending<PlacedLabel, double>(groupLabels, new System.Func<PlacedLabel, double>((PlacedLabel k) => {
                    return Math.Abs(((PieDataPoint) k.Tag).j);
                } )));
                PieDataPoint first = (PieDataPoint) groupLabels[0].Tag;
                // Each group is arranged inside a square around the first label's center, 30 wider
                // than its h on every side: h = 80 gives extent 110 and a 220 by 220 square.
                double extent = first.h + 30d;
                LabelRingArranger arranger = new LabelRingArranger(first.h);
                arranger.Arrange(re, groupLabels, new C1.Chart._Rect(first.g.X - extent, first.g.Y - extent, 2d * extent, 2d * extent), limit);
                // The caller's list is rebuilt group by group, each group in its own sorted order.
                labels.AddRange(groupLabels);
            }
        } else {
            // The sorted order is copied back into the caller's list, so it keeps that order too.
            System.Collections.Generic.List<PlacedLabel> sorted = System.Linq.Enumerable.ToList<PlacedLabel>(System.Linq.Enumerable.OrderByDescending<PlacedLabel, double>(labels, new System.Func<PlacedLabel, double>((PlacedLabel k) => {
                return Math.Abs(((PieDataPoint) k.Tag).j);
            } )));
            labels.Clear();
            labels.AddRange(sorted);
            // A single pie uses one arranger built from the renderer's o_ value, working within
            // its r_ rectangle.
            LabelRingArranger arranger = new LabelRingArranger(renderer.o_);
            arranger.Arrange(re, labels, renderer.r_, limit);
        }
    }

    /// <summary>
    /// Outside moves the point outward by half the text size plus 2, and Inside moves it inward by
    /// 0.6 of the size plus 2, along the slice direction; other positions return it unchanged. Text
    /// 40 by 12 at angle 0 placed Outside moves 22 along X and 0 along Y.
    /// </summary>
    private C1.Chart._Point OffsetLabelPoint(C1.Chart.IRenderEngine re, C1.Chart._Point point, double angle, string text, C1.Chart.PieLabelPosition position) {
        C1.Chart._Size size = re.MeasureString(text);
        double dx = 0d;
        double dy = 0d;
        if (position == C1.Chart.PieLabelPosition.Outside) {
            dx = (0.5 * size.Width) + 2d;
            dy = (0.5 * size.Height) + 2d;
        } else if (position == C1.Chart.PieLabelPosition.Inside) {
            dx = -((0.6 * size.Width) + 2d);
            dy = -((0.6 * size.Height) + 2d);
        }
        point.X += dx * Math.Cos(angle);
        point.Y += dy * Math.Sin(angle);
        return point;
    }

    /// <summary>
    /// The space for radial text is the ring thickness h - a (with h = 100 and a = 40 it is 60), or
    /// h for a plain pie. Hide returns null when the text is wider, Trim cuts it with an ellipsis
    /// at the end, and other modes return it unchanged.
    /// </summary>
    private string FitRadialLabel(C1.Chart.IRenderEngine2 re, string s, C1.Chart.PieLabelOverlapping overlapping, PieDataPoint area) {
        C1.Chart._Size size = ((C1.Chart.IRenderEngine) re).MeasureString(s);
        double available = area.h;
        if (area is DonutDataPoint) {
            available -= ((DonutDataPoint) area).a;
        }
        if (overlapping == C1.Chart.PieLabelOverlapping.Hide) {
            if (size.Width <= available) {
                return s;
            }
            return null;
        }
        if (overlapping == C1.Chart.PieLabelOverlapping.Trim) {
            s = C1.Chart.RenderUtils.Compact(re, s, available, C1.Chart.EllipsisFormat.End);
        }
        return s;
    }

    private string FitCircularLabel(C1.Chart.IRenderEngine2 re, string text, C1.Chart.PieLabelOverlapping overlapping, PieDataPoint area) {
        C1.Chart._Size size = ((C1.Chart.IRenderEngine) re).MeasureString(text);
        double midRadius = 0.5 * area.h;
        if (area is DonutDataPoint) {
            midRadius = 0.5 * (area.h + ((DonutDataPoint) area).a);
        }
        // The limit is an arc length at the ring's middle radius, with j taken in degrees: middle
        // radius 70 and j = 30 give about 36.65.
        double arcLength = (midRadius * area.j) * 0.017453292519943295;
        if (overlapping == C1.Chart.PieLabelOverlapping.Hide) {
            if (size.Width <= arcLength) {
                return text;
            }
            return null;
        }
        if (overlapping == C1.Chart.PieLabelOverlapping.Trim) {
            text = C1.Chart.RenderUtils.Compact(re, text, arcLength, C1.Chart.EllipsisFormat.End);
        }
        return text;
    }

    /// <summary>
    /// Finds the free horizontal span at the label's height inside the slice, then hides or trims
    /// the text to fit both that span and the FitsInSlice corner test.
    /// </summary>
    private string FitInsideLabel(C1.Chart.IRenderEngine2 re, string text, C1.Chart.PieLabelOverlapping overlapping, C1.Chart._Point center, PieDataPoint area, int vertAlign) {
        C1.Chart._Size size = ((C1.Chart.IRenderEngine) re).MeasureString(text);
        System.Collections.Generic.List<double> crossings = new System.Collections.Generic.List<double>();
        center.Y += (1 - vertAlign) * (0.5 * size.Height);
        // The two slice edges are taken at angles i - j and i + j around the slice center point g,
        // and both run out to radius h.
        double startAngle = (area.i - area.j) * 0.017453292519943295;
        double endAngle = (area.i + area.j) * 0.017453292519943295;
        double cx = area.g.X;
        double cy = area.g.Y;
        double startX = area.g.X + (area.h * Math.Cos(startAngle));
        double startY = area.g.Y + (area.h * Math.Sin(startAngle));
        // This is the x where the line from g through an edge point meets the horizontal line at
        // the label's y; an edge with no vertical extent divides by zero.
        double crossX = (((startX - cx) / (startY - cy)) * (center.Y - cy)) + cx;
        // NaN or very large crossings from nearly horizontal edges are dropped rather than taken
        // as span limits.
        if (!(double.IsNaN(crossX) || (Math.Abs(crossX) >= 100000d))) {
            crossings.Add(crossX);
        }
        double endX = area.g.X + (area.h * Math.Cos(endAngle));
        double endY = area.g.Y + (area.h * Math.Sin(endAngle));
        crossX = (((endX - cx) / (endY - cy)) * (center.Y - cy)) + cx;
        if (!(double.IsNaN(crossX) || (Math.Abs(crossX) >= 10000d))) {
            crossings.Add(crossX);
        }
        double dy = area.g.Y - center.Y;
        // When the horizontal line cuts the outer circle, both ends of that chord are candidate
        // limits; the inner circle of a donut adds two more.
        double outerSq = (area.h * area.h) - (dy * dy);
        if (outerSq > 0d) {
            double outerLeft = area.g.X - Math.Sqrt(outerSq);
            double outerRight = area.g.X + Math.Sqrt(outerSq);
            crossings.Add(outerLeft);
            crossings.Add(outerRight);
        }
        if (area is DonutDataPoint) {
            double innerSq = (((DonutDataPoint) area).a * ((DonutDataPoint) area).a) - (dy * dy);
            if (innerSq > 0d) {
                double innerLeft = area.g.X - Math.Sqrt(innerSq);
                double innerRight = area.g.X + Math.Sqrt(innerSq);
                crossings.Add(innerLeft);
                crossings.Add(innerRight);
            }
        }
        crossings.Sort();
        double left = center.X;
        double right = center.X;
        // After sorting, the last crossing left of center.X and the first one right of it bound
        // the span; a side with no crossing stays at center.X, which gives zero width.
        for (int i = 0; i < crossings.Count; i++) {
            if (crossings[i] < center.X) {
                left = crossings[i];
            } else if (crossings[i] > center.X) {
                right = crossings[i];
                break;
            }
        }
        if (overlapping == C1.Chart.PieLabelOverlapping.Hide) {
            if (size.Width > (right - left)) {
                text = null;
            }
            // Even text narrower than the span is dropped when any corner of its box fails
            // FitsInSlice.
            if (!(string.IsNullOrEmpty(text) || this.FitsInSlice(re, area, center, text, 10d))) {
                text = null;
            }
        } else if (overlapping == C1.Chart.PieLabelOverlapping.Trim) {
            // Trim retries with widths 10 smaller each time until the box fits: a span of 57 tries
            // 57, 47, 37, 27, 17 and 7. The last trimmed text is returned even if it never fits.
            for (double width = right - left; width > 0d; width -= 10d) {
                text = C1.Chart.RenderUtils.Compact(re, text, width, C1.Chart.EllipsisFormat.End);
                if (this.FitsInSlice(re, area, center, text, 10d)) {
                    break;
                }
            }
        }
        return text;
    }

    /// <summary>
    /// Measures the text box centred on center and requires the slice's Distance value at all four
    /// corners to be at most the tolerance.
    /// </summary>
    private bool FitsInSlice(C1.Chart.IRenderEngine re, PieDataPoint area, C1.Chart._Point center, string text, double tolerance = 10d) {
        C1.Chart._Size size = re.MeasureString(text);
        double halfWidth = 0.5 * size.Width;
        double halfHeight = 0.5 * size.Height;
        return !(area.Distance(new C1.Chart._Point(center.X - halfWidth, center.Y - halfHeight)) > tolerance || area.Distance(new C1.Chart._Point(center.X - halfWidth, center.Y + halfHeight)) > tolerance || area.Distance(new C1.Chart._Point(center.X + halfWidth, center.Y - halfHeight)) > tolerance || area.Distance(new C1.Chart._Point(center.X + halfWidth, center.Y + halfHeight)) > tolerance);
    }

    /// <summary>
    /// The result is five times the tallest formatted label: a tallest label 14 high gives 70, and
    /// no labels give 0.
    /// </summary>
    public double EstimateRequiredRadius(C1.Chart.IRenderEngine2 re, C1.Chart._Rect bounds) {
        double[] values = chart.GetValues();
        if (values == null) {
            return 0d;
        }
        C1.Chart.IPieDataLabel label = chart.DataLabel;
        C1.Chart._Style style = ((C1.Chart.IStyleProvider) label).GetStyle(null);
        re.SetFont(style.Font);
        double maxHeight = 0d;
        for (int i = 0; i < values.Length; i++) {
            // Zero and NaN values are skipped, and each label is formatted with an empty hit
            // point, so only the text height counts.
            if ((values[i] != 0d) && !double.IsNaN(values[i])) {
                C1.Chart.HitTestInfo info = new C1.Chart.HitTestInfo(chart, new C1.Chart._Point(), C1.Chart.ChartElement.SeriesSymbol);
                info.SetData(null, i);
                LabelTextFormatter formatter = new LabelTextFormatter(info);
                string content = formatter.SubTemplate(label.Content);
                if (!string.IsNullOrEmpty(content)) {
                    C1.Chart._Size item = ((C1.Chart.IRenderEngine) re).MeasureString(content);
                    maxHeight = Math.Max(maxHeight, item.Height);
                }
            }
        }
        return maxHeight * 5d;
    }

    private void HideOverlappingLabels(C1.Chart.IRenderEngine re, System.Collections.Generic.List<PlacedLabel> labels, C1.Chart._Rect bounds, C1.Chart.LabelOverlappingOptions options) {
        int count = labels.Count;
        // A set bit 1 turns off the anchor check and a set bit 2 turns off the bounds check.
        bool checkAnchors = ((int) options & 1) <= 0;
        bool checkBounds = ((int) options & 2) <= 0;
        int hidden = 0;
        for (int i = 0; i < count; i++) {
            PlacedLabel item = labels[i];
            if (item.Rect.HasValue) {
                C1.Chart._Rect rect = labels[i].Rect.Value;
                C1.Chart._Rect clipped;
                if (checkBounds) {
                    clipped = C1.Chart._Rect.Intersect(rect, bounds);
                    // A label clipped more than 2 in width by the bounds is trimmed when its
                    // clipped width exceeds 30 and Overlapping is Trim; otherwise it is hidden.
                    // Clipping more than 2 in height always hides it.
                    if ((rect.Width - clipped.Width) > 2d) {
                        if ((clipped.Width > 30d) && (chart.DataLabel.Overlapping == C1.Chart.PieLabelOverlapping.Trim)) {
                            item.Rect = new C1.Chart._Rect?(clipped);
                            item.Text = C1.Chart.RenderUtils.Compact(re, item.Text, clipped.Width, C1.Chart.EllipsisFormat.End);
                        } else {
                            labels[i].Rect = null;
                            hidden++;
                            continue;
                        }
                    } else if ((rect.Height - clipped.Height) > 2d) {
                        labels[i].Rect = null;
                        hidden++;
                        continue;
                    }
                }
                // Each label is compared only with earlier labels that are still visible, so an
                // earlier label is never hidden by a later one.
                for (int j = 0; j < i; j++) {
                    if (labels[j].Rect.HasValue) {
                        C1.Chart._Rect other = labels[j].Rect.Value;
                        if (checkAnchors && rect.Contains(labels[j].Anchor.X, labels[j].Anchor.Y)) {
                            labels[i].Rect = null;
                            hidden++;
                            break;
                        }
                        clipped = C1.Chart._Rect.Intersect(rect, other);
                        // Overlaps of 4 or less in either width or height are allowed.
                        if (!((clipped == C1.Chart._Rect.Empty) || ((clipped.Width <= 4d) || (clipped.Height <= 4d)))) {
                            labels[i].Rect = null;
                            hidden++;
                            break;
                        }
                    }
                }
            }
        }
        C1.Chart.IMetricProvider provider = chart as C1.Chart.IMetricProvider;
        if (provider != null) {
            // The metric is the hidden share of all labels: 3 hidden out of 12 gives 0.25.
            provider.SetMetric("NHiddenLabels", ((double) hidden) / ((double) count));
        }
    }
}
