/*
 * Draws financial series as candlesticks or high-low-open-close bars, and computes axis limits
 * that leave room for them. PlotSeries reads five value arrays per series: slot 0 high, 1 x, 2
 * low, 3 open and 4 close. It transforms them, stores them in the protected _highs, _lows, _opens
 * and _closes fields and calls the Calculate hook. For each visible point it then builds a FinItem
 * through GetItem and passes it to DrawSymbol, or to DrawCustomSymbol, which wraps DrawSymbol with
 * the series' rendering callbacks. DrawSymbol converts the values to pixels, draws the shape and
 * registers a hit area. The arrays are replaced on every PlotSeries call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace C1.Chart.Plotters
{
    /// <summary>
    /// Provides common functionality for all financial plotters. Requires 
    /// detailed marker types: Candle or Bar.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class FinancialPlotter : BasePlotter
    {
        /// <summary>
        /// Create a new instance of the FinancialPlotter.
        /// </summary>
        /// <param name="chart">The target chart.</param>
        /// <param name="dataInfo">The chart's data information.</param>
        public FinancialPlotter(IChart chart, DataInfo dataInfo)
            : base(chart, dataInfo)
        {
            // Candle is the starting shape; with this flag cleared, PlotSeries draws vertical bars
            // with open and close ticks instead.
            Flags = PlotterFlags.Candle;
        }

        /// <summary>
        /// Uses the plotter to calcaulate proper adjusted limits.
        /// </summary>
        /// <param name="plotRect">The original limit measured from the data.</param>
        /// <returns>The adjusted limit used as a hint to create the Axes.</returns>
        public override _Rect AdjustLimits(_Rect plotRect)
        {
            double l, t, r, b;
            // On a rotated chart the rectangle's coordinates are swapped, so that l/r always span
            // the category direction and t/b the value direction; the swap is undone on return.
            if (Chart.IsRotated())
            {
                l = plotRect.Top;
                t = plotRect.Left;
                r = plotRect.Bottom;
                b = plotRect.Right;
            }
            else
            {
                l = plotRect.Left;
                t = plotRect.Top;
                r = plotRect.Right;
                b = plotRect.Bottom;
            }
            _dataInfo.getDeltaX();

            // calc left, right, top, and bottom limits
            IList<ISeries> sal = Chart.Series;
            int c = sal.Count;
            int maxSymbolSize = 0;
            for (int s = 0; s < c; s++)
            {
                ISeries series = sal[s];
                // Only series on the chart's primary Y axis, or with no Y axis of their own, widen
                // the value range.
                if (series.AxisY == null || series.AxisY == Chart.AxisY)
                {
                    // Value slots 2, 3 and 4 are scanned here; PlotSeries reads these as low, open
                    // and close.
                    var xs = series.GetValues(2);
                    var ys = series.GetValues(3);
                    var zs = series.GetValues(4);
                    // loop becomes the shortest length among the non-null arrays, but it stays 0
                    // when slot 2 is null, so such a series adds nothing to the range.
                    var loop = 0;
                    if (xs != null) loop = xs.Length;
                    if (ys != null) loop = Math.Min(loop, ys.Length);
                    if (zs != null) loop = Math.Min(loop, zs.Length);
                    if (loop > 0)
                    {
                        // The largest symbol size among contributing series sets the horizontal
                        // padding below.
                        int symbolSize = series.SymbolSize;
                        if (symbolSize > maxSymbolSize)
                            maxSymbolSize = symbolSize;

                        for (int i = 0; i < loop; i++)
                        {
                            var values = new List<double>();
                            if (xs != null) values.Add(xs[i]);
                            if (ys != null) values.Add(ys[i]);
                            if (zs != null) values.Add(zs[i]);

                            foreach (var value in values)
                            {
                                if (DataUtils.IsValid(value))
                                {
                                    // A NaN in t or b is replaced by the first valid value; after
                                    // that, t tracks the minimum and b the maximum.
                                    if (double.IsNaN(t) || value < t)
                                        t = value;
                                    if (double.IsNaN(b) || value > b)
                                        b = value;
                                }
                            }
                        }
                    }
                }
            }

            // widen the range so that the symbols at both ends fit into the plot area
            var width = r - l;
            var plot = Chart.GetPlotRect();
            if (plot != _Rect.Empty && plot.Width > 0)
            {
                // The data width is scaled so the symbol size plus 2 pixels fits as margin. With a
                // 400 px plot, symbol size 18 and width 38: newWidth = 400 / 380 * 38 = 40, and l
                // moves left by 1 so the padding is split across both ends.
                maxSymbolSize += 2;
                var newWidth = plot.Width / (plot.Width - maxSymbolSize) * width;
                l -= 0.5 * (newWidth - width);
                width = newWidth;
            }

            if (!Chart.IsRotated())
                return new _Rect(l, t, width, b - t);
            return new _Rect(t, l, b - t, width);
        }

        /// <summary>
        /// Implements the specific serie plotting routine.
        /// </summary>
        /// <param name="engine">The rendering device.</param>
        /// <param name="series">Series with data values to plot.</param>
        public override void PlotSeries(
            IRenderEngine engine,
            ISeries series)
        {
            // The series index picks the palette color and is stored in the hit-test data points.
            var id = Chart.Series.IndexOf(series);
            IAxis ax = GetAxisX(series);
            IAxis ay = GetAxisY(series);
            _highs = series.GetValues(0);
            var vs1 = series.GetValues(1);
            _lows = series.GetValues(2);
            _opens = series.GetValues(3);
            _closes = series.GetValues(4);

            double deltaX = 1;
            bool rotated = Chart.IsRotated();
            bool isCandle = (Flags & PlotterFlags.Candle) != 0;

            // Without high values nothing is drawn for the series.
            if (_highs == null) return;

            // Price arrays pass through the series' Y-axis transform and x values through the
            // X-axis transform before any pixel conversion.
            _highs = TransformValues(_highs, AxisType.Y, series);
            _lows = TransformValues(_lows, AxisType.Y, series);
            _opens = TransformValues(_opens, AxisType.Y, series);
            _closes = TransformValues(_closes, AxisType.Y, series);
            vs1 = TransformValues(vs1, AxisType.X, series);

            // When the series has no x values, the shared x values from the chart data are used.
            if (vs1 == null)
            {
                List<double> xVals = _dataInfo.getXVals();
                if (xVals != null)
                    vs1 = xVals.ToArray();
            }

            if (vs1 != null)
            {
                double vs1d = _dataInfo.getDeltaX();
                // In data-unit mode (_isPixel false) the symbol width becomes the data's x
                // spacing; in pixel mode deltaX stays 1 and is not used.
                if (vs1d > 0 && !_isPixel)
                {
                    deltaX *= vs1d;
                }
            }

            // n is the count of points drawn: the high count, cut to the x count when x values
            // exist.
            int n = _highs.Length;

            bool hasX = true;
            // Without any x values the point index serves as x; the zero-filled array only keeps
            // vs1 non-null.
            if (vs1 == null)
            {
                hasX = false;
                vs1 = new double[n];
            }
            else
            {
                n = Math.Min(n, vs1.Length);
            }

            // Subclass hook, called after the value arrays are set and before any symbol is drawn.
            Calculate(n);

            // w is measured in pixels (the series symbol size) when _isPixel is true, and in x
            // data units otherwise.
            double w = _isPixel ? series.SymbolSize : deltaX;

            // plot series symbols.
            _Style style = GetStyle(series);

            // If a selection symbol is styled, use it.
            _Style selStyle = GetSelectedSymStyle(series);
            // A selection style with no fill of its own takes the series' palette color.
            if (selStyle != null && selStyle.Fill == null)
            {
                selStyle.Fill = _chart.GetColor(id);
            }

            // AltStyle, when present, styles rising points, those whose open is below the close.
            _Style style2 = (series as IStyleProvider).GetStyle("AltStyle");

            // An explicit style stroke or fill takes precedence over the palette color for this
            // series index.
            object stroke = style.Stroke != null ? style.Stroke : _chart.GetColor(id);
            object fill = style.Fill != null ? style.Fill : _chart.GetColor(id);
            engine.SetStroke(stroke);
            engine.SetStrokeThickness(style.StrokeThickness);
            engine.SetStrokePattern(style.StrokePattern);

            // This is the visible range of the category axis, which is the Y axis on a rotated
            // chart; points outside it are skipped.
            double minLimit = rotated ? ay.GetMin() : ax.GetMin();
            double maxLimit = rotated ? ay.GetMax() : ax.GetMax();
            bool hasCustomSymbol = series.HasCustomSymbol;
            _Rect clipRect = GetClipRect(ax, ay);
            // The clip rectangle is widened by 10 pixels on each side horizontally, so shapes near
            // the left and right edges can extend past the axis area.
            clipRect.Left -= 10;
            clipRect.Width += 20;
            engine.SetClipRect(clipRect);

            for (int i = 0; i < n; i++)
            {
                var x = hasX ? (double)vs1[i] : (double)i;
                if (DataUtils.IsValid(x) && minLimit <= x && x <= maxLimit)
                {
                    var item = GetItem(i, x);
                    if (style2 != null)
                    {
                        // Points with open >= close use the main fill and stroke. Rising points
                        // use AltStyle's fill and stroke, or, without an AltStyle, no fill and the
                        // main stroke, which gives a hollow body.
                        engine.SetFill(item.Open >= item.Close ? fill : style2.Fill);
                        engine.SetStroke(item.Open >= item.Close ? stroke : style2.Stroke);
                    }
                    else
                    {
                        engine.SetFill(item.Open >= item.Close ? fill : null);
                        engine.SetStroke(stroke);
                    }

                    // Series with a custom symbol go through the rendering callbacks, which can
                    // suppress the default shape.
                    if (hasCustomSymbol)
                    {
                        DrawCustomSymbol(engine, series, ax, ay, id, i, w, item, isCandle);
                    }
                    else
                    {
                        DrawSymbol(engine, ax, ay, id, i, w, item, isCandle);
                    }
                }
            }

            // Clipping is cleared so later drawing is not confined to this series' rectangle.
            engine.SetClipRect((_Rect?)null);
        }

        /// <summary>
        /// Draws the single symbol.
        /// </summary>
        /// <param name="engine">The render engine.</param>
        /// <param name="ax">The X axis of the series.</param>
        /// <param name="ay">The Y axis of the series.</param>
        /// <param name="si">Index of this, the current series.</param>
        /// <param name="pi">Point index in the series.</param>
        /// <param name="w">The symbol width in X.</param>
        /// <param name="item">The financial values of the point.</param>
        /// <param name="isCandle">Whether to draw a candle instead of a bar.</param>
        protected virtual void DrawSymbol(IRenderEngine engine, IAxis ax, IAxis ay,
            int si, int pi, double w, FinItem item, bool isCandle)
        {
            var X = item.X;
            var high = item.High;
            var low = item.Low;
            var open = item.Open;
            var close = item.Close;
            RectArea hit;
            double yhi = double.NaN, ylo = double.NaN, x1 = double.NaN, x2 = double.NaN;

            var rotated = Chart.IsRotated();

            // the data point
            DataPoint p = rotated ? new DataPoint(si, pi, high, X) : new DataPoint(si, pi, X, high);

            // After this swap ax is the category axis and ay the value axis; the rotated branches
            // below only flip the drawing coordinates.
            if (rotated)
            {
                IAxis swap = ay;
                ay = ax;
                ax = swap;
            }

            // In data-unit mode the two half-width edges are converted through the axis and
            // reordered, since a reversed axis yields x1 > x2. In pixel mode they sit w/2 pixels
            // either side of the converted centre.
            if (!_isPixel)
            {
                x1 = ax.Convert(X - 0.5 * w);
                x2 = ax.Convert(X + 0.5 * w);
                if (x1 > x2) { var swap = x1; x1 = x2; x2 = swap; }
            }
            X = ax.Convert(X);
            if (_isPixel)
            {
                x1 = X - 0.5 * w;
                x2 = X + 0.5 * w;
            }

            if (isCandle)
            {
                // The body needs both open and close. Its top is the smaller pixel value and its
                // height is at least 1 pixel, so an equal open and close still shows a line; open
                // at 120 px and close at 150 px give yhi 120 and ylo 150.
                if (DataUtils.IsValid(open, close))
                {
                    open = ay.Convert(open);
                    close = ay.Convert(close);
                    yhi = Math.Min(open, close);
                    var hh = Math.Max(1d, Math.Abs(open - close));
                    ylo = yhi + hh;
                    if (!rotated)
                    {
                        engine.DrawRect(x1, yhi, x2 - x1, ylo - yhi);
                        hit = new RectArea(new _Rect(x1, yhi, x2 - x1, ylo - yhi));
                    }
                    else
                    {
                        engine.DrawRect(yhi, x1, ylo - yhi, x2 - x1);
                        hit = new RectArea(new _Rect(yhi, x1, ylo - yhi, x2 - x1));
                    }
                    // Only the body is registered for hit testing; its tag carries the series
                    // index, point index, x and high.
                    hit.Tag = p;
                    HitTester.Add(hit, si);
                }

                if (DataUtils.IsValid(high))
                {
                    high = ay.Convert(high);
                    // The high wick starts at the body edge, so it is drawn only when a body was
                    // drawn; the low wick below follows the same rule.
                    if (!double.IsNaN(yhi))
                    {
                        if (rotated)
                            engine.DrawLine(ylo, X, high, X);
                        else
                            engine.DrawLine(X, yhi, X, high);
                    }
                }

                if (DataUtils.IsValid(low))
                {
                    low = ay.Convert(low);
                    if (!double.IsNaN(ylo))
                    {
                        if (rotated)
                            engine.DrawLine(yhi, X, low, X);
                        else
                            engine.DrawLine(X, ylo, X, low);
                    }
                }
            }

            else
            {
                // Bar mode draws a vertical line from low to high; its hit area spans the full
                // symbol width over that range.
                if (DataUtils.IsValid(high, low))
                {
                    high = ay.Convert(high);
                    low = ay.Convert(low);
                    yhi = Math.Min(high, low);
                    ylo = yhi + Math.Abs(high - low);
                    if (rotated)
                    {
                        engine.DrawLine(low, X, high, X);
                        hit = new RectArea(new _Rect(yhi, x1, ylo - yhi, x2 - x1));
                    }
                    else
                    {
                        engine.DrawLine(X, low, X, high);
                        hit = new RectArea(new _Rect(x1, yhi, x2 - x1, ylo - yhi));
                    }
                    hit.Tag = p;
                    HitTester.Add(hit, si);

                }

                // The open tick runs left from x1 to the centre and the close tick runs right from
                // the centre to x2; each is drawn when its own value is valid.
                if (DataUtils.IsValid(open))
                {
                    open = ay.Convert(open);
                    if (rotated)
                        engine.DrawLine(open, x1, open, X);
                    else
                        engine.DrawLine(x1, open, X, open);
                }

                if (DataUtils.IsValid(close))
                {
                    close = ay.Convert(close);
                    if (rotated)
                        engine.DrawLine(close, X, close, x2);
                    else
                        engine.DrawLine(X, close, x2, close);
                }
            }
        }

        //draw custom symbol
        private void DrawCustomSymbol(IRenderEngine engine, ISeries series, IAxis ax, IAxis ay,
            int si, int pi, double w, FinItem item, bool isCandle)
        {
            // The callbacks receive the category pixel and the midpoint between the high and low
            // pixels. A true result from OnSymbolRendering lets the default shape be drawn, and
            // OnSymbolRendered runs in either case.
            var x = ax.Convert(item.X);
            var y = 0.5 * (ay.Convert(item.High) + ay.Convert(item.Low));
            if (series.OnSymbolRendering(engine, pi, x, y))
            {
                DrawSymbol(engine, ax, ay, si, pi, w, item, isCandle);
            }
            series.OnSymbolRendered(engine, pi, x, y);
        }

        protected virtual FinItem GetItem(int i, double x)
        {
            // High is read without a bounds check because n never exceeds _highs.Length; low, open
            // and close become NaN when their array is missing or shorter.
            return new FinItem()
            {
                X = x,
                High = _highs[i],
                Low = _lows != null && i < _lows.Length ? _lows[i] : double.NaN,
                Open = _opens != null && i < _opens.Length ? _opens[i] : double.NaN,
                Close = _closes != null && i < _closes.Length ? _closes[i] : double.NaN
            };
        }

        /// <summary>
        /// Should override in sub-class to do additional calculations before drawing symbol.
        /// </summary>
        /// <param name="len"></param>
        protected virtual void Calculate(int len) { }

        /// <summary>
        /// Hi array.
        /// </summary>
        protected double[] _highs;

        /// <summary>
        /// Lo array.
        /// </summary>
        protected double[] _lows;

        /// <summary>
        /// O array.
        /// </summary>
        protected double[] _opens;

        /// <summary>
        /// C array.
        /// </summary>
        protected double[] _closes;

        /// <summary>
        /// When true (the starting value), symbols are series.SymbolSize pixels wide and centred on
        /// the converted x; when false, they are as wide as the data's x spacing.
        /// </summary>
        protected bool _isPixel = true;
    }
}
