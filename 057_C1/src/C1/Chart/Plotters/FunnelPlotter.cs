/*
 * Draws one funnel from the first series' values, dividing the plot rectangle into stacked
 * sections sized by each value's share of the total. In the default shape the sections are cut
 * from a tapered upper part that narrows into a neck rectangle. The local GetHeight and GetArea
 * helpers solve each section's height from its target area. The Rectangle type instead stacks
 * centred rectangles whose widths scale with the values. DrawStylesFor styles each section before
 * it is drawn and registered with the hit tester, and AdjustLimits reports the raw data extents.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace C1.Chart.Plotters
{
    /// <summary>
    /// Represents <see cref="BasePlotter"/> flavor for <see cref="ChartType.Funnel"/> type.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class FunnelPlotter : ColumnPlotter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FunnelPlotter"/> class.
        /// </summary>
        /// <param name="chart">The chart.</param>
        /// <param name="dataInfo">The data information.</param>
        public FunnelPlotter(IChart chart, DataInfo dataInfo) :
            base(chart, dataInfo){ }

        /// <summary>
        /// Uses the plotter to calcaulate proper adjusted limits.
        /// </summary>
        /// <param name="plotRect">The original limit measured from the data.</param>
        /// <returns>The adjusted limit used as a hint to create the Axes.</returns>
        public override _Rect AdjustLimits(_Rect plotRect)
        {
            // The incoming rectangle is ignored; the limits are the data's min and max, swapped on
            // a rotated chart.
            var t = _dataInfo;
            var left = t.getMinX();
            var top = t.getMinY();
            var right = t.getMaxX();
            var bottom = t.getMaxY();
            if (!Chart.IsRotated())
            {
                return new _Rect(left, top, right - left, bottom - top);
            }
            else
            {
                return new _Rect(top, left, bottom - top, right - left);
            }
        }

        public override void PlotSeries(IRenderEngine engine, ISeries series)
        {
            var id = Chart.Series.IndexOf(series);
            // Only the series at index 0 is drawn; its points together form the funnel.
            if (id > 0) return;
            Chart.GetOption("Neck");
            
            // Slot 0 holds the section values; slot 1 holds optional x values, which are used only
            // in hit-test data.
            var vsx = series.GetValues(0);
            var vsy = series.GetValues(1);
            var p = Chart.GetPlotRect();
            // Neck width and height are fractions of the plot size, clamped to [0, 1].
            var w = GetOption<double>("FunnelNeckWidth");
            w = Math.Max(Math.Min(1, w), 0);
            var h = GetOption<double>("FunnelNeckHeight");
            h = Math.Max(Math.Min(1, h), 0);
            var type = (FunnelChartType)Chart.GetOption("FunnelType");

            var nw = w * p.Width;

            var yrev = Chart.AxisY.Reversed;
            var left = p.Left;
            var top = p.Top;
            var width = p.Width;
            var height = p.Height;

            var fsum = 0d;
            var nx = 0d;
            var ny = 0d;

            if (vsx == null) return;

            // A zero neck width becomes 1 pixel, because section heights inside the neck are area
            // / nw.
            nw = nw != 0 ? nw : 1;

            int n = vsx.Length;
            if (vsy != null) n = Math.Min(n, vsy.Length);

            // This is the selected point's index, or -1 when another series is selected;
            // DrawStylesFor compares it with each point.
            var active = series == Chart.SelectedSeries ? Chart.SelectedIndex : -1;
            // Invalid values count as zero in the total.
            for (int i = 0; i < n; i++)
                fsum += DataUtils.IsValid(vsx[i]) ? vsx[i] : 0d;

            _Style selStyle = GetSelectedSymStyle(series);
            _Style style2 = (series as IStyleProvider).GetStyle("AltStyle");
            _Style style = GetStyle(series);

            if (type == FunnelChartType.Rectangle)
            {
                DrawRectangleFunnel();
            }
            else
            {
                // nx and ny are the pixel left edge and top of the neck.
                nx = p.Left + p.Width * (1 - w) / 2;
                ny = p.Top + p.Height * (1 - h);

                // neck is how far each slanted side moves inward per pixel of height. A 400 x 300
                // plot with w 0.2 and h 0.3 gives nw 80, nx 160, ny 210 and neck 160 / 210 ≈
                // 0.762. When h is 1 the taper has no height, the ratio is not finite, and drawing
                // starts directly in the neck.
                var neck = (1 - w) * p.Width / 2 / ((p.Height) * (1 - h));
                if (double.IsNaN(neck) || double.IsInfinity(neck))
                {
                    width = nw;
                    left = nx;
                    top = ny;
                }

                // This is the total funnel area: a neck-width strip over the full height plus the
                // two side triangles of the taper. In the example, 80 * 300 + 160 * 210 = 57600,
                // which equals (400 + 80) / 2 * 210 for the taper plus 80 * 90 for the neck.
                var sectionsum = p.Width * w * p.Height + p.Width * (1 - w) / 2 * p.Height * (1 - h);
                for (int i = 0; i < n; i++)
                {
                    var x = vsy != null ? vsy[i] : i;
                    var y = vsx[i];

                    double[] xs = null;
                    double[] ys = null;

                    DrawStylesFor(y, i, active);

                    if (DataUtils.IsValid(x) && DataUtils.IsValid(y))
                    {
                        IHitArea hitArea;
                        // Each section gets an area proportional to its value's share of fsum.
                        var area = sectionsum * y / fsum;
                        // width > nw means the drawing position is still in the tapered part.
                        if (width > nw)
                        {
                            // If the trapezoid holding the area ends above the neck, it is drawn
                            // as four points, and width, left and top move to its bottom edge.
                            if (top + GetHeight(width, area, neck) < ny)
                            {
                                var ah = GetHeight(width, area, neck);
                                var w1 = neck * ah;
                                xs = new[] { left, left + w1, left + width - w1, left + width };

                                var baseC = top;
                                // With a reversed Y axis the section is mirrored about the plot's
                                // vertical centre, so the funnel grows up from the bottom.
                                if (yrev) baseC = (p.Bottom - top) + p.Top;

                                ys = yrev ? new[] { baseC, baseC - ah,
                                                   baseC - ah, baseC }
                                          : new[] { top, top + ah,
                                                   top + ah, top };
                                hitArea = new PointHitArea(new _Point(left, yrev ? baseC - ah : top),
                                                           width, ah, width - w1 * 2, 0, yrev);

                                width -= 2 * w1;
                                left += w1;
                                top += ah;
                            }
                            else
                            {
                                // The section crosses into the neck. The remaining taper height is
                                // used in full, the leftover area becomes a neck rectangle of
                                // height ah2, and both are drawn as one six-point outline.
                                var ah = ny - top;
                                var w1 = neck * ah;

                                area -= GetArea(width, neck, ah);
                                var ah2 = area / nw;

                                var baseC = top;
                                if (yrev) baseC = (p.Bottom - top) + p.Top;

                                xs = new[] { left, left + w1, left + w1, left + w1 + nw, left + w1 + nw, left + width };
                                ys = yrev
                                         ? new[] { baseC,
                                                   baseC - ah,
                                                   baseC - ah - ah2,
                                                   baseC - ah - ah2,
                                                   baseC - ah,
                                                   baseC }
                                         : new[] { top,
                                                   top + ah,
                                                   top + ah + ah2,
                                                   top + ah + ah2,
                                                   top + ah,
                                                   top };
                                hitArea = new PointHitArea(new _Point(left, yrev ? baseC - ah - ah2 : top),
                                                           width, ah + ah2, nw, ah2, false);

                                width = nw;
                                left += w1;
                                top = top + ah + ah2;
                            }
                            engine.DrawPolygon(xs, ys);
                        }
                        else
                        {
                            // Inside the neck each section is a rectangle of height area / nw.
                            var ah = area / nw;
                            var baseY = top;
                            if (yrev) baseY = (p.Bottom - top) + p.Top - ah;

                            engine.DrawRect(left, baseY, width, ah);
                            hitArea = new PointHitArea(new _Point(left, baseY), nw, ah, nw, ah, false);

                            top += ah;
                        }

                        // The tag holds the series index, point index, x and value for hit
                        // testing.
                        hitArea.Tag = new DataPoint(id, i, x, y);
                        HitTester.Add(hitArea, id);
                    }
                }
            }

            #region local functions

            void DrawRectangleFunnel()
            {
                // All rows get equal heights, and on a reversed Y axis they are taken in reverse
                // order.
                h = height / n;
                w = width;
                double? maxY = null;
                for (int i = 0; i < n; i++)
                {
                    var idx = yrev ? n - i - 1 : i;
                    var x = vsy != null ? vsy[idx] : idx;
                    var y = vsx[idx];

                    DrawStylesFor(y, idx, active);

                    if (DataUtils.IsValid(x) && DataUtils.IsValid(y))
                    {
                        if (!maxY.HasValue)
                        {
                            // The scale in pixels per unit makes the largest value fill the full
                            // width.
                            maxY = width / vsx.Max();
                        }
                        var thisW = maxY.Value * y;

                        // Each row is centred on the previous one. With width 400, a max of 100
                        // and values 100 then 50, the second row is 200 wide and left moves by
                        // (400 - 200) / 2 = 100.
                        left += (w - thisW) / 2;
                        engine.DrawRect(left, top, thisW, h);

                        IHitArea hitArea = new PointHitArea(new _Point(left, top), thisW, h,
                                                   thisW, h, false);
                        top += h;
                        w = thisW;
                        hitArea.Tag = new DataPoint(id, idx, x, y);
                        HitTester.Add(hitArea, id);
                    }
                }
            }

            double GetArea(double wid, double nec, double top1)
            {
                // This is the area of a trapezoid of height top1 whose top width is wid and whose
                // sides move inward by nec per unit of height: wid * top1 - nec * top1².
                var w11 = nec * top1;

                return w11 * top1 + (wid - 2 * w11) * top1;
            }
            double GetHeight(double wid, double area, double nec)
            {
                // Solves nec * h² - wid * h + area = 0 for its smaller root, the height at which a
                // tapering section holds area. A negative discriminant is clamped to 0, which
                // gives the largest height the taper reaches, wid / (2 * nec).
                var tmp = Math.Pow(wid / 2 / nec, 2) - area / nec;
                return wid / 2 / nec - Math.Sqrt(tmp >= 0 ? tmp : 0);
            }
            void DrawStylesFor(double y, int volId, int activeId)
            {
                // Base colors come from the series style, or else from the palette by point index,
                // so each section gets its own color.
                object c = style != null && style.Stroke != null ? style.Stroke : Chart.GetColor(volId);
                object d = style != null && style.Fill != null ? style.Fill : Chart.GetColor(volId);

                engine.SetStroke(c);
                engine.SetFill(d);
                engine.SetStrokeThickness(style.StrokeThickness);
                engine.SetStrokePattern(style.StrokePattern);

                // The selection style applies to the selected point; otherwise AltStyle applies to
                // negative values. Stroke and fill override only when non-null, while pattern and
                // thickness are always taken from the chosen style.
                _Style s1 = ((selStyle != null) && (volId == activeId)) ? selStyle : null;
                if (y < 0)
                {
                    if (s1 == null && style2 != null)
                    {
                        s1 = style2;
                    }
                }

                if (s1 != null)
                {
                    if (s1.Stroke != null)
                    {
                        engine.SetStroke(s1.Stroke);
                    }
                    if (s1.Fill != null)
                    {
                        engine.SetFill(s1.Fill);
                    }

                    engine.SetStrokePattern(s1.StrokePattern);
                    engine.SetStrokeThickness(s1.StrokeThickness);
                }
            }
            #endregion
        }
    }
}
