/*
 * Lays out and draws a chart in one pass and keeps enough state afterwards for hit testing and
 * tooltips. RenderChart binds the X items and analyses all series into one shared DataInfo. It
 * then lets a main plotter widen the data limits and sets the axis limits. Next it measures
 * titles, legend and axes, and finally draws axes, series, data labels and legend in a fixed
 * order. Plotters are built lazily and reused across renders, and the layout pass leaves the plot
 * and axis rectangles that HitTest later reads. HitTest can only find data points after a render
 * has filled the hit tester.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using C1.Chart.Plotters;

namespace C1.Chart
{
    /// <summary>
    /// Holds per-render state between RenderChart and later HitTest or GetContent calls: the plot
    /// rectangle, the bound X values, the largest symbol size and the hit tester. One instance
    /// therefore serves one chart at a time.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ChartRenderer : ChartRendererBase
    {
        /// <summary>
        /// Accumulates space for one grid column (X axes) or one grid row (Y axes) in
        /// layoutMultiple. left and top grow, and right and bottom shrink, as axes and half-label
        /// overhangs reserve room, all measured from the layout rectangle's origin.
        /// </summary>
        private class _AreaDef
        {
            public double left;
            public double right;
            public double top;
            public double bottom;

            /// <summary>
            /// Axes assigned to this column or row, in GetAxes order; layoutMultiple stacks them
            /// outward from the plot in this same order.
            /// </summary>
            private List<IAxis> _axes = new List<IAxis>();

            public List<IAxis> Axes
            {
                get
                {
                    return _axes;
                }
            }
        }

        /// <summary>
        /// Assigned at the start of RenderChart, not in the constructor. The lazily built plotters
        /// and hit tester take whatever value it holds when they are first created and keep it.
        /// </summary>
        protected IChart _chart;
        /// <summary>
        /// One DataInfo instance, refilled by Analyse on each render and handed to every plotter at
        /// creation, so all plotters read the same analysed limits and group data.
        /// </summary>
        protected DataInfo _dataInfo = new DataInfo();
        /// <summary>
        /// Numeric X values from BindX, with DateTime items stored as OLE automation dates; emptied
        /// whenever any X item is neither numeric nor a date.
        /// </summary>
        private List<double> _xvals = new List<double>();
        /// <summary>
        /// One label string per X item; BindX clears it when every item converted to a number, so
        /// after BindX at most one of _xvals and _xlabels holds items.
        /// </summary>
        private List<string> _xlabels = new List<string>();
        /// <summary>
        /// Starts as the margin-reduced rectangle in RenderChart and is replaced by layoutSingle or
        /// layoutMultiple with the area left for data; HitTest and the origin conversions read it.
        /// </summary>
        private _Rect _plotRect;
        private LinePlotter _linePlotter;
        private AreaPlotter _areaPlotter;
        private ColumnPlotter _columnPlotter;
        private BubblePlotter _bubblePlotter;
        private FinancialPlotter _financialPlotter;
        private WaterfallPlotter _waterfallPlotter;
        private FunnelPlotter _funnelPlotter;
        private BoxWhiskerPlotter _boxWhiskerPlotter;
        private HitTester _hitTester;
        /// <summary>
        /// Data type of the last numeric or date X item BindX saw, or null; RenderChart falls back
        /// to it when DataInfo reports no X data type.
        /// </summary>
        private DataType? _xDataType;
        private LabelRenderer _labelRenderer;
        /// <summary>
        /// Largest SymbolSize among all series in the last RenderData pass; HitTest widens the plot
        /// rectangle by this amount on each side so that symbols drawn at the edge can still be
        /// hit.
        /// </summary>
        private int symSize;
        private HistogramPlotter _histogramPlotter;

        /// <summary>
        /// Only the label renderer is built here from the argument. _chart stays null until
        /// RenderChart runs, which is why HitTest returns null before the first render.
        /// </summary>
        public ChartRenderer(IChart chart)
        {
            _labelRenderer = new LabelRenderer(chart, this);
        }
        
        public _Rect PlotRect { get { return _plotRect; } }
        public DataInfo DataInfo { get { return _dataInfo; } }
        /// <summary>
        /// Built on first access and then reused. Line, Scatter, LineSymbols, Spline,
        /// SplineSymbols, Step and StepSymbols all share this one instance and differ only in the
        /// Flags that GetPlotter(ChartType) writes just before use.
        /// </summary>
        protected LinePlotter LinePlotter
        { 
            get 
            {
                if (_linePlotter == null)
                {
                    _linePlotter = new LinePlotter(_chart, _dataInfo);
                }
                return _linePlotter; 
            }
        }
        /// <summary>
        /// Shared by Area, SplineArea and StepArea, which are told apart only by the Flags set in
        /// GetPlotter(ChartType).
        /// </summary>
        protected AreaPlotter AreaPlotter
        {
            get
            {
                if (_areaPlotter == null)
                {
                    _areaPlotter = new AreaPlotter(_chart, _dataInfo);
                }
                return _areaPlotter;
            }
        }
        /// <summary>
        /// Serves both Column and Bar; GetPlotter sets no flags on it, so the two types reach the
        /// same plotter state.
        /// </summary>
        protected ColumnPlotter ColumnPlotter
        {
            get
            {
                if (_columnPlotter == null)
                {
                    _columnPlotter = new ColumnPlotter(_chart, _dataInfo);
                }
                return _columnPlotter;
            }
        }
        /// <summary>
        /// Used for the Histogram and RangedHistogram chart types and for any series that
        /// implements IHistogramSeries, whatever its chart type.
        /// </summary>
        protected HistogramPlotter HistogramPlotter
        {
            get
            {
                if (_histogramPlotter == null)
                {
                    _histogramPlotter = new HistogramPlotter(_chart, _dataInfo);
                }
                return _histogramPlotter;
            }
        }
        protected BubblePlotter BubblePlotter
        {
            get
            {
                if (_bubblePlotter == null)
                {
                    _bubblePlotter = new BubblePlotter(_chart, _dataInfo);
                }
                return _bubblePlotter;
            }
        }
        /// <summary>
        /// Plots Candlestick and HighLowOpenClose series. RenderChart also calls it to widen limits
        /// when financial series sit in a chart whose main plotter is a different one.
        /// </summary>
        protected FinancialPlotter FinancialPlotter
        {
            get
            {
                if (_financialPlotter == null)
                {
                    _financialPlotter = new FinancialPlotter(_chart, _dataInfo);
                }
                return _financialPlotter;
            }
        }
        protected WaterfallPlotter WaterfallPlotter
        {
            get
            {
                if (_waterfallPlotter == null)
                {
                    _waterfallPlotter = new WaterfallPlotter(_chart, _dataInfo);
                }
                return _waterfallPlotter;
            }
        }
        protected FunnelPlotter FunnelPlotter
        {
            get
            {
                if (_funnelPlotter == null) _funnelPlotter = new FunnelPlotter(_chart, _dataInfo);
                return _funnelPlotter;
            }
        }
        protected BoxWhiskerPlotter BoxWhiskerPlotter
        {
            get
            {
                if (_boxWhiskerPlotter == null) _boxWhiskerPlotter = new BoxWhiskerPlotter(_chart, _dataInfo);
                return _boxWhiskerPlotter;
            }
        }

        /// <summary>
        /// RenderData reads this property first on every render, so the hit tester exists after any
        /// render and is the one instance passed to each plotter. Before that, _hitTester is null
        /// and data hit tests find nothing.
        /// </summary>
        public HitTester HitTester
        {
            get 
            {
                if (_hitTester == null)
                {
                    _hitTester = new HitTester(_chart);
                }
                return _hitTester;
            }
        }

        /// <summary>
        /// Renders at offset (0, 0) with the given width and height.
        /// </summary>
        public void RenderChart(IChart chart, IRenderEngine engine, double w, double h)
        {
            RenderChart(chart, engine, 0 , 0, w, h);
        }

        /// <summary>
        /// The order of steps matters. Data must be analysed before limits are set, limits before
        /// layout because axis sizes depend on their labels, and layout before drawing because
        /// drawing reads the rectangles that layout computes.
        /// </summary>
        public override void RenderChart(IChartBase chart, IRenderEngine engine, double x, double y, double w, double h)
        {
            // Both fields then refer to the same chart; the rest of the method reads it through
            // _chart, so the cast must succeed for an IChart.
            _chartBase = _chart = chart as IChart;

            _Size size = new _Size(w, h);

            _Margin margin = chart.GetMargin();
            // The drawing area is the size minus the chart margins, shifted by the offset.
            // Example: w=500, h=400, margins of 10 on every side, x=20, y=30 gives a rectangle at
            // (30, 40) of size 480 by 380.
            _Rect rect = new _Rect(margin.Left, margin.Top, w - margin.Left - margin.Right, h - margin.Top - margin.Bottom);
            rect.Left += x;
            rect.Top += y;

            _plotRect = rect;

            // analyze data
            bool rot = _chart.IsRotated(); 
            Stacking stacking = _chart.Stacking; 
            IAxis axisX = _chart.AxisX; 
            IAxis axisY = _chart.AxisY; 
            IList<ISeries> seriesList = _chart.Series; 
            

            // When any series is a histogram or ranged histogram, BindX(true) only clears the
            // previous X values and labels, so Analyse receives null X values.
            if (!seriesList.Any(s => RenderUtils.IsHistogram(s.ChartType) || RenderUtils.IsRangedHistogram(s.ChartType)))
            {
                BindX();
            }
            else
            {
                BindX(true);
            }
            _dataInfo.InitGroupData(seriesList);
            // The bound X values are passed only when there are some, otherwise null; each LogBase
            // > 0 test tells Analyse whether that axis is logarithmic.
            _dataInfo.Analyse(seriesList, rot, stacking, _xvals != null && _xvals.Count > 0 ? _xvals : null , axisX.LogBase > 0 , axisY.LogBase > 0);
            // With group names on either axis, the X items are bound again after analysis, and the
            // axis limits below use this second binding.
            if (!string.IsNullOrEmpty(_chart.AxisX.GroupNames) || !string.IsNullOrEmpty(_chart.AxisY.GroupNames))
            {
                BindX();
            }

            // adjust limits
            _Rect dataRect = new _Rect(_dataInfo.getMinX(), _dataInfo.getMinY(), _dataInfo.getMaxX() - _dataInfo.getMinX(), _dataInfo.getMaxY() - _dataInfo.getMinY());
            // Rotated charts swap the rectangle so Left/Right hold the horizontal extent. Example:
            // X 0..10 with Y 100..500 becomes Left 100, Width 400, Top 0, Height 10.
            if (rot)
            {
                dataRect = new _Rect(dataRect.Top, dataRect.Left, dataRect.Height, dataRect.Width);
            }

            // The main plotter is chosen from all series: a waterfall or box series anywhere wins,
            // otherwise the chart's own type decides. ClearPlotters then resets every plotter
            // built so far, including this one, before the render uses them.
            IPlotter plotter = GetPlotter();
            ClearPlotters();

            // The main plotter adjusts the raw data limits for its own drawing, and its result is
            // the starting point for the extra adjustments below.
            dataRect = plotter.AdjustLimits(dataRect, _dataInfo.GetDataTypeX(), _dataInfo.GetDataTypeY());

            // Scans for financial and spline series mixed into a chart whose main plotter may not
            // account for them.
            bool hasFinancial = false;
            bool hasSpline = false;
            for (int i = 0; i < seriesList.Count; i++)
            {
                var ct = seriesList[i].ChartType;
                if (ct == ChartType.Candlestick || ct == ChartType.HighLowOpenClose)
                {
                    hasFinancial = true;
                }else if(ct == ChartType.Spline || ct == ChartType.SplineSymbols || ct == ChartType.SplineArea)
                {
                    hasSpline = true;
                }
            }
            // Financial padding is added only when the main plotter is not the financial plotter
            // itself, so it is never applied twice.
            if (hasFinancial && plotter != this.FinancialPlotter)
            {
                dataRect = FinancialPlotter.AdjustLimits(dataRect);
            }
            // The spline adjustment is skipped when the chart's own type name starts with
            // "Spline", that is for Spline, SplineSymbols and SplineArea charts.
            if (hasSpline)
            {
                if (!_chart.ChartType.ToString().StartsWith("Spline"))
                {
                    dataRect = LinePlotter.AdjustSplineLimits(dataRect);
                }
            }
            
            // In a rotated chart AxisX receives the Y data type with the horizontal extent. AxisY
            // receives the X data type, the vertical extent and the X labels and values, so
            // category labels go to the axis that shows the X data.
            if (rot)
            {
                var xtp = _dataInfo.GetDataTypeX();
                // DataInfo may report no X type, in which case the type BindX found is used.
                if (xtp == null) xtp = _xDataType;
                axisX.UpdateActualLimits(_dataInfo.GetDataTypeY(), dataRect.Left, dataRect.Right);
                axisY.UpdateActualLimits(xtp, dataRect.Top, dataRect.Bottom, _xlabels, _xvals);
            }
            else
            {
                var xtp = _dataInfo.GetDataTypeX();
                if (xtp == null) xtp = _xDataType;
                axisX.UpdateActualLimits(xtp, dataRect.Left, dataRect.Right, _xlabels, _xvals);
                axisY.UpdateActualLimits(_dataInfo.GetDataTypeY(), dataRect.Top, dataRect.Bottom);
            }

            // set font for measuring layout
            _Style style = ((IStyleProvider)chart).GetStyle(null);
            // Sets the chart font on the engine so that titles, legend and axes are measured with
            // it.
            if (style != null && style.Font != null)
            {
                engine.SetFont(style.Font);
            }

            // measure
            rect = DrawTitle(engine, rect, _chart.Header, false);
            // Each DrawTitle call returns the rectangle left after that title. The footer is
            // measured against what the header left, and layout gets the remainder.
            rect = DrawTitle(engine, rect, _chart.Footer, true);

            List<IAxis> axes = _chart.GetAxes();

            // Auxiliary axis limits must be set before Layout, because axis thickness is measured
            // from their labels.
            UpdateAuxAxes(axes, rot);

            // layout
            Layout(engine, rect, size);
            // The main plotter adjusts after Layout has fixed the plot and axis rectangles.
            plotter.AdjustLayout();

            // The OnRendering callback fires with the final layout but before axes or data are
            // drawn.
            _chart.OnRendering(engine, w, h);

            // render axes
            bool hasAxes = HasAxes();
            
            // histograms, or the "AxesOnTop" option, draw the axes over the data
            bool axesOnTop = RenderUtils.IsHistogram(_chart.ChartType) || RenderUtils.IsRangedHistogram(_chart.ChartType) || ((_chart.GetOption("AxesOnTop") as bool?) ?? false);
            
            // Axes are normally drawn beneath the data; axesOnTop instead draws them after the
            // series.
            if (hasAxes && !axesOnTop)
            {
                RenderAxes(engine, axes);
            }

            // render data
            _chart.OnRenderingData(engine);
            // The OnRenderingData callback fires before RenderData draws each visible series and
            // fills the hit tester.
            RenderData(_chart, engine, plotter);

            if (hasAxes && axesOnTop)
            {
                RenderAxes(engine, axes);
            }

            // render data labels if any
            RenderDataLabels(engine);
            
            // render legend
            ILegend legend = _chart.Legend;
            // Legend.Render runs in both branches. A hidden legend gets Position.None and the
            // current legend rectangle.
            if (legend.Position != Position.None)
            {
                legend.Render(engine, _legendPosition, _legendRect);
            }
            else
            {
                legend.Render(engine, Position.None, _legendRect);
            }

            // OnRendered fires last, after the legend and data labels.
            chart.OnRendered(engine, w, h);
        }

        /// <summary>
        /// The first series' own chart type decides when it is set, otherwise the chart's type
        /// does. Example: a Line chart whose first series is Funnel gets no axes, and a Funnel
        /// chart whose first series is Column does get them.
        /// </summary>
        private bool HasAxes()
        {
            IList<ISeries> sers = _chart.Series;
            if (sers.Count > 0 && sers[0].ChartType != null)
            {
                return sers[0].ChartType.Value != ChartType.Funnel;
            }
            return _chart.ChartType != ChartType.Funnel;
        }

        /// <summary>
        /// The legend's space is removed from the rectangle first. A grid layout is used when plot
        /// areas are defined, otherwise a single plot rectangle.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void Layout(IRenderEngine engine, _Rect rect, _Size size)
        {
            if (_chart.Legend.Position != Position.None)
            {
                rect = MeasureLegend(engine, _chart.Legend, rect);
            }

            if (_chart.GetPlotAreas().Count > 0)
            {
                this.layoutMultiple(engine, rect, size);
            }
            else
            {
                this.layoutSingle(engine, rect, size);
            }
        }

        /// <summary>
        /// Axes are drawn in GetAxes order, so later axes paint over earlier ones wherever they
        /// overlap.
        /// </summary>
        internal virtual void RenderAxes(IRenderEngine engine, IList<IAxis> axes)
        {
            for (int i = 0; i < axes.Count; i++)
            {
                axes[i].Render(engine);
            }
        }

        /// <summary>
        /// Only plotters already created are cleared; a plotter never used is not built just to be
        /// cleared.
        /// </summary>
        protected virtual void ClearPlotters()
        {
            if (_linePlotter != null) _linePlotter.Clear();
            if (_areaPlotter != null) _areaPlotter.Clear();
            if (_columnPlotter != null) _columnPlotter.Clear();
            if (_bubblePlotter != null) _bubblePlotter.Clear();
            if (_financialPlotter != null) _financialPlotter.Clear();
            if (_waterfallPlotter != null) _waterfallPlotter.Clear();
            if (_funnelPlotter != null) _funnelPlotter.Clear();
            if (_boxWhiskerPlotter != null) _boxWhiskerPlotter.Clear();
            if (_histogramPlotter != null) _histogramPlotter.Clear();
        }
        
        /// <summary>
        /// Each series is drawn by the plotter its own type selects through GetPlotter(s), which
        /// also rewrites that shared plotter's Flags just before PlotSeries. As a result, series of
        /// different line styles can share one LinePlotter.
        /// </summary>
        private void RenderData(IChart chart, IRenderEngine engine, IPlotter plotter)
        {
            // Clearing here, which also creates the hit tester on the first render, drops the hit
            // regions of the previous render before new ones are added.
            this.HitTester.Clear();
            var ch = chart as AnimatedChart;
            // An animated chart supplies its current items in place of the full series list.
            var sl = ch == null ? chart.Series : ch.GetCurrentItems();
            symSize = 0;
            for (int i = 0; i < sl.Count; i++)
            {
                var s = sl[i];
                // The maximum is taken over all series, visible or not, before the visibility
                // check.
                symSize = Math.Max(symSize, s.SymbolSize);
                IPlotter iPlotter = plotter;
                iPlotter = GetPlotter(s);
                if (IsVisible(ch, s))
                {
                    // A false return from OnRendering skips plotting that series, but OnRendered
                    // is still called for it.
                    if (s.OnRendering(engine))
                    {
                        // Every plotter gets the same hit tester, so the hit regions of all series
                        // collect in one place for HitTest and the label renderer.
                        iPlotter.HitTester = _hitTester;
                        iPlotter.PlotSeries(engine, s);
                    }
                    s.OnRendered(engine);
                }
             }
        }

        /// <summary>
        /// In an animated chart with ADActivated, the current item is drawn whatever its
        /// Visibility. Otherwise only Visible and Plot series are drawn, and Hidden or Legend
        /// series are skipped.
        /// </summary>
        private bool IsVisible(AnimatedChart ch, ISeries ser)
        {
            if (ch != null && ch.ADActivated && ch.IsCurrentItem(ser))
            {
                return true;
            }
            return ser.Visibility == SeriesVisibility.Visible || ser.Visibility == SeriesVisibility.Plot;
        }

        /// <summary>
        /// Regions are tested in a fixed order: header, footer, legend, then data, axes, plot area
        /// and chart area. All of them use the rectangles from the last render.
        /// </summary>
        public virtual HitTestInfo HitTest(_Point pt, bool testLines = false)
        {
            if (_chart == null) return null;

            HitTestInfo hti = new HitTestInfo(_chart, pt, ChartElement.None); 

            // regions
            if (_headerRect.Contains(pt.X, pt.Y)) hti.ChartElement = ChartElement.Header;
            else if (_footerRect.Contains(pt.X, pt.Y)) hti.ChartElement = ChartElement.Footer;
            else if (_legendRect.Contains(pt.X, pt.Y))
            {
                hti.ChartElement = ChartElement.Legend;
                // The legend returns an item index; only an index within the series list is mapped
                // back to a series, with point index -1 for the series as a whole.
                int index  = _chart.Legend.HitTest(pt.X, pt.Y);
                if (index >= 0 && index < _chart.Series.Count)
                {
                    hti.SetData(_chart.Series[index], -1);
                }
            }
            else 
            {
                // hit-test data
                bool inWidth = double.IsNaN(pt.X)  || pt.X >= _plotRect.Left - symSize && pt.X <= _plotRect.Right + symSize ;
                // The plot rectangle is widened by symSize on every side. Example: with Left 50,
                // Right 450 and symSize 10, any X from 40 to 460 passes. A NaN coordinate never
                // rules the point out here.
                bool inHeight = double.IsNaN(pt.Y) || pt.Y >= _plotRect.Top - symSize && pt.Y <= _plotRect.Bottom + symSize ;

                if (_hitTester != null && inWidth && inHeight)
                {
                    HitResult hit = _hitTester.HitTest(pt, testLines);
                    if (hit != null && hit.Area != null)
                    {
                        // A data point found here stays in the result even when ChartElement is
                        // then set to an axis or the plot area below.
                        hti.SetDataPoint(hit.Area.Tag as DataPoint);
                        hti.Distance = hit.Distance;
                    }
                }

                // The main X axis is tested before the main Y axis, and both before the plot
                // rectangle, so an axis rectangle overlapping the plot wins.
                if (_chart.AxisX.Rect.Contains(pt.X, pt.Y)) { hti.ChartElement = ChartElement.AxisX; hti.Axis = _chart.AxisX; }
                else if (_chart.AxisY.Rect.Contains(pt.X, pt.Y)) { hti.ChartElement = ChartElement.AxisY; hti.Axis = _chart.AxisY; }
                else if (_plotRect.Contains(pt.X, pt.Y)) hti.ChartElement = ChartElement.PlotArea;
                else
                {
                    hti.ChartElement = ChartElement.ChartArea;
                    var axes = _chart.GetAxes();
                    // Only entries from index 2 are checked, the same range UpdateAuxAxes treats
                    // as auxiliary axes; the first match wins, and its AxisType decides between
                    // AxisX and AxisY.
                    for (int ia = 2; ia < axes.Count; ia++)
                    {
                        if (axes[ia].Rect.Contains(pt.X, pt.Y))
                        {
                            hti.Axis = axes[ia];
                            hti.ChartElement = (hti.Axis.AxisType == AxisType.X) ? ChartElement.AxisX : ChartElement.AxisY;
                            break;
                        }
                    }
                }
            }
            
            return hti;
        }

        /// <summary>
        /// Tests only the series at seriesIndex and only after a render. It returns null when
        /// nothing is hit, and a hit carries ChartElement.None, since no region test runs.
        /// </summary>
        public HitTestInfo HitTest(_Point pt, int seriesIndex)
        {
            if (_chart != null && _hitTester != null)
            {
                HitResult hit = _hitTester.HitTestSeries(pt, seriesIndex, false);
                if (hit != null && hit.Area != null)
                {
                    HitTestInfo hti = new HitTestInfo(_chart, pt, ChartElement.None);
                    hti.SetDataPoint(hit.Area.Tag as DataPoint);
                    hti.Distance = hit.Distance;
                    return hti;
                }
            }
            return null;
        }

        /// <summary>
        /// Precedence: a waterfall series, then a box series, then a histogram series, then chart
        /// type. With no series, any waterfall or box series in the chart selects that plotter for
        /// the whole chart.
        /// </summary>
        protected virtual IPlotter GetPlotter(ISeries series = null)
        {
            if (series is IWaterfall || (series == null && _chart.Series.Any(s => s is IWaterfall)))
            {
                return WaterfallPlotter;
            }
            if (series is BoxPlotSettings || (series == null && _chart.Series.Any(s => s is BoxPlotSettings)))
            {
                return BoxWhiskerPlotter;
            }
            if (series is IHistogramSeries)
            {
                return HistogramPlotter;
            }
            // A series without its own chart type falls back to the chart's type.
            var ct = series == null || series.ChartType == null ? _chart.ChartType : series.ChartType.Value;
            return GetPlotter(ct);
        }

        /// <summary>
        /// Sets Flags on the shared plotter on every call, so the flags reflect the most recent
        /// call. Chart types not listed in the switch return null.
        /// </summary>
        protected IPlotter GetPlotter(ChartType chartType)
        {
            IPlotter plotter = null;
            switch (chartType)
            {
                case ChartType.Line:
                    plotter = LinePlotter;
                    LinePlotter.Flags = PlotterFlags.Lines;
                    break;
                case ChartType.Scatter:
                    plotter = LinePlotter;
                    LinePlotter.Flags = PlotterFlags.Symbols;
                    break;
                case ChartType.LineSymbols:
                    plotter = LinePlotter;
                    LinePlotter.Flags = PlotterFlags.Lines | PlotterFlags.Symbols;
                    break;
                case ChartType.Area:
                    plotter = AreaPlotter;
                    AreaPlotter.Flags = PlotterFlags.None;
                    break;
                case ChartType.Spline:
                    plotter = LinePlotter;
                    LinePlotter.Flags = PlotterFlags.Lines | PlotterFlags.Splines;
                    break;
                case ChartType.SplineSymbols:
                    plotter = LinePlotter;
                    LinePlotter.Flags = PlotterFlags.Symbols | PlotterFlags.Lines | PlotterFlags.Splines;
                    break;
                case ChartType.SplineArea:
                    plotter = AreaPlotter;
                    AreaPlotter.Flags = PlotterFlags.Lines | PlotterFlags.Splines;
                    break;
                case ChartType.Step:
                    plotter = LinePlotter;
                    LinePlotter.Flags = PlotterFlags.Lines | PlotterFlags.Step;
                    break;
                case ChartType.StepSymbols:
                    plotter = LinePlotter;
                    LinePlotter.Flags = PlotterFlags.Symbols | PlotterFlags.Lines | PlotterFlags.Step;
                    break;
                case ChartType.StepArea:
                    plotter = AreaPlotter;
                    AreaPlotter.Flags = PlotterFlags.Lines | PlotterFlags.Step;
                    break;
                case ChartType.Column:
                    plotter = ColumnPlotter;
                    break;
                case ChartType.Bar:
                    plotter = ColumnPlotter;
                    break;
                case ChartType.Histogram:
                case ChartType.RangedHistogram:
                    plotter = HistogramPlotter;
                    break;
                case ChartType.Bubble:
                    plotter = BubblePlotter;
                    break;
                case ChartType.Candlestick:
                    plotter = FinancialPlotter;
                    FinancialPlotter.Flags = PlotterFlags.Candle;
                    break;
                case ChartType.HighLowOpenClose:
                    plotter = FinancialPlotter;
                    FinancialPlotter.Flags = PlotterFlags.None;
                    break;
                case ChartType.Funnel:
                    plotter = FunnelPlotter;
                    break;
            }
            return plotter;
        }
        
        /// <summary>
        /// Works in two passes. The first pass measures each axis and reserves room for it; the
        /// second places each axis rectangle around the final plot rectangle. x1/x2/y1/y2 track
        /// label overhang limits, and x1b/x2b/y1b/y2b track the edges left by axis bands; both are
        /// relative to rect until the plot margins are applied.
        /// </summary>
        private void layoutSingle(IRenderEngine engine, _Rect rect, _Size size)
        {
            double size1 = rect.Width;
            double size2 = rect.Height;
            // An X axis may be at most 75% of the height thick, and a Y axis at most 75% of the
            // width. Example: a 400 by 300 rectangle caps X axes at 225 and Y axes at 300.
            _Size axSize = new _Size(size1, 0.75*size2);
            _Size aySize = new _Size(size2, 0.75*size1);
            double x1 = 0, y1 = 0, x2 = size1, y2 = size2;
            double x1b = 0, y1b = 0, x2b = size1, y2b = size2;

            List<IAxis> axes = _chart.GetAxes();

            for (int i = 0; i < axes.Count; i++)
            {
                IAxis axis = axes[i];
                double origin = axis.Origin;
                double w;
                if (axis.AxisType == AxisType.X)
                {
                    w = axis.GetHeight(engine, size1);
                    if (w > axSize.Height) w = axSize.Height;
                    axis.DesiredSize = new _Size(axSize.Width, w);
                    // The origin must lie strictly inside the other axis's range. Example: for a Y
                    // axis running 0..100, origin 50 is in range but origin 0 is not.
                    bool inRange = axis.HasOrigin = !double.IsNaN(origin) && origin > _chart.AxisY.GetMin() && origin < _chart.AxisY.GetMax();
                    Position pos = axis.Position;
                    // Auto is treated as Bottom for X axes, both here and in the placing pass.
                    if (pos == Position.Auto) pos = Position.Bottom;
                    if (pos == Position.Bottom)
                    {
                        // X axis labels overhanging past the left or right end narrow the
                        // horizontal plot limits.
                        x1 = Math.Max(x1, AxisHelper.GetLeftExtent(axis));
                        x2 = Math.Min(x2, size1 - AxisHelper.GetRightExtent(axis));
                        if (inRange)
                        {
                            // An axis drawn at its origin reserves only the part that overflows
                            // below the bottom. Example: y2b=300 and Y running 0..10 put origin 1
                            // at y=270; a thickness of 40 overflows by 10, so y2b becomes 290.
                            double y = _convertY(origin, y1b, y2b);
                            y2b -= Math.Max(0, y + w - y2b);
                        }
                        else y2b -= w;
                    }
                    else if (pos == Position.Top)
                    {
                        x1 = Math.Max(x1, AxisHelper.GetLeftExtent(axis));
                        x2 = Math.Min(x2, size1 - AxisHelper.GetRightExtent(axis));
                        if (inRange)
                        {
                            // A top axis at its origin reserves only the part that would stick out
                            // above y1b.
                            double y = _convertY(origin, y1b, y2b);
                            y1b += Math.Max(0, y1b - (y - w));
                        }
                        else y1b += w;
                    }
                }
                else if (axis.AxisType == AxisType.Y)
                {
                    // Y axis thickness is measured against the height and capped by aySize.Height.
                    w = axis.GetHeight(engine, size2);
                    if (w > aySize.Height) w = aySize.Height;
                    axis.DesiredSize = new _Size(aySize.Width, w);
                    bool inRange = axis.HasOrigin = !double.IsNaN(origin) && origin > _chart.AxisX.GetMin() && origin < _chart.AxisX.GetMax();
                    Position pos = axis.Position;
                    // Auto is treated as Left for Y axes, both here and in the placing pass.
                    if (pos == Position.Auto) pos = Position.Left;
                    if (pos == Position.Left)
                    {
                        // Y axis labels overhanging past the top or bottom narrow the vertical
                        // plot limits.
                        y1 = Math.Max(y1, AxisHelper.GetTopExtent(axis));
                        y2 = Math.Min(y2, size2 - AxisHelper.GetBottomExtent(axis));
                        if (inRange)
                        {
                            double x = _convertX(origin, x1b, x2b);
                            // A left axis at its origin reserves only the part that would stick
                            // out past the left band edge.
                            x1b += Math.Max(0, x1b - (x - w));
                        }
                        else x1b += w;
                    }
                    else if (pos == Position.Right)
                    {
                        y1 = Math.Max(y1, AxisHelper.GetTopExtent(axis));
                        y2 = Math.Min(y2, size2 - AxisHelper.GetBottomExtent(axis));
                        if (inRange)
                        {
                            double x = _convertX(origin, x1b, x2b);
                            // A right axis at its origin reserves only the part that overflows
                            // past the right band edge, mirroring the bottom case.
                            x2b -= Math.Max(0, x + w - x2b);
                        }
                        else x2b -= w;
                    }
                }
            }

            // A NaN plot margin means automatic. An explicit left or top margin is used as an
            // absolute position without the rect offset, and right or bottom are measured from the
            // full size. Example: size.Width 500 with a right margin of 40 gives x2 = 460.
            _Margin pmargin = _chart.GetPlotMargin();

            // Explicit or automatic, both the overhang limit and the band edge on this side are
            // set to the same value, which the placing pass then uses.
            if (!double.IsNaN(pmargin.Left)) x1 = x1b = pmargin.Left;
            else x1 = x1b = Math.Max(x1, x1b) + rect.Left;

            if (!double.IsNaN(pmargin.Right)) x2 = x2b = size.Width - pmargin.Right;
            else x2 = x2b = Math.Min(x2, x2b) + rect.Left;

            if (!double.IsNaN(pmargin.Top)) y1 = y1b = pmargin.Top;
            else
            {
                // In automatic mode the stricter of the overhang limit and the band edge wins,
                // shifted by the rectangle's top.
                y1 = y1b = Math.Max(y1, y1b) + rect.Top;

                // special case: when label position is top and x axis position if not top, adjust top offset (can't do this sooner because we need to know axes sizes).
                var dl = _chart.DataLabel;
                // Top data labels need room above the plot. y1 becomes at least the height of "0"
                // in the label font plus 8; for example, a text height of 14 gives at least 22.
                // The engine font is left set to the label font.
                if (dl != null && dl.Position == LabelPosition.Top && _chart.AxisX.Position != Position.Top)
                {
                    var ls = ((IStyleProvider)_chart.DataLabel).GetStyle(null);
                    engine.SetFont(ls.Font);
                    var sz = engine.MeasureString("0");
                    y1 = y1b = Math.Max(y1, sz.Height + 8);
                }
            }

            if (!double.IsNaN(pmargin.Bottom)) y2 = y2b = size.Height - pmargin.Bottom;
            else y2 = y2b = Math.Min(y2, y2b) + rect.Top;

            // The plot is never smaller than 1 by 1, even when axes and legend use up all the
            // space.
            size1 = Math.Max(1, x2 - x1);
            size2 = Math.Max(1, y2 - y1);

            // this is the actual rectangle used for plot data: it has already taken into acount axis size, legend size, title size, etc.
            _plotRect = new _Rect(x1, y1, size1, size2);

            // PlotArea
            _Style plotStyle = ((IStyleProvider)_chart).GetStyle("Plot");
            // The plot background is drawn here during layout, before axes and data, so it lies
            // beneath both.
            if (plotStyle != null)
            {
                if (plotStyle.Fill != null || plotStyle.Stroke != null)
                {
                    engine.SetStroke(plotStyle.Stroke);
                    engine.SetStrokeThickness(plotStyle.StrokeThickness);
                    engine.SetStrokePattern(plotStyle.StrokePattern);
                    engine.SetFill(plotStyle.Fill);
                    engine.DrawRect(x1, y1, size1, size2);
                }
            }

            // axis rectangles
            for (int i = 0; i < axes.Count; i++)
            {
                // In the placing pass the band edges start at the plot edges, and each axis
                // without an origin stacks outward. A second bottom axis therefore sits below the
                // first.
                IAxis axis = axes[i];
                double origin = axis.Origin;
                if (axis.AxisType == AxisType.X)
                {
                    _Rect rectAxis = new _Rect();
                    Position pos = axis.Position;
                    if (pos == Position.Auto) pos = Position.Bottom;
                    // An axis with Position.None gets a 1-high rectangle at the top band edge,
                    // whether or not it has an origin.
                    if (!axis.HasOrigin || pos == Position.None)
                    {
                        if (pos == Position.Bottom)
                        {
                            rectAxis = new _Rect(x1, y2b, size1, axis.DesiredSize.Height);
                            y2b += axis.DesiredSize.Height;
                        }
                        else if (pos == Position.Top)
                        {
                            rectAxis = new _Rect(x1, y1b - axis.DesiredSize.Height, size1, axis.DesiredSize.Height);
                            y1b -= axis.DesiredSize.Height;
                        }
                        else
                        {
                            rectAxis = new _Rect(x1, y1b, size1, 1);
                        }

                    }
                    else
                    {
                        // An axis with an origin is placed at the origin's pixel row within the
                        // plot: a bottom axis hangs below that line and a top axis sits above it.
                        double dy = _convertY(origin, _plotRect.Top, _plotRect.Bottom);
                        if (pos == Position.Bottom)
                        {
                            rectAxis = new _Rect(x1, dy, size1, axis.DesiredSize.Height);
                            y2b += Math.Max(0, rectAxis.Bottom - _plotRect.Bottom);
                        }
                        else if (pos == Position.Top)
                        {
                            rectAxis = new _Rect(x1, dy - axis.DesiredSize.Height, size1, axis.DesiredSize.Height);
                            y1b -= Math.Max(0, _plotRect.Top - rectAxis.Top);
                        }
                    }
                    // Each axis gets its own rectangle together with the plot rectangle it
                    // annotates.
                    axis.Layout(rectAxis, _plotRect);
                }
                else if (axis.AxisType == AxisType.Y)
                {
                    _Rect rectAxis = new _Rect();
                    Position pos = axis.Position;
                    if (pos == Position.Auto) pos = Position.Left;
                    if (!axis.HasOrigin || pos == Position.None)
                    {
                        if (pos == Position.Left)
                        {
                            // Y axis rectangles pass the plot height as the third value and the
                            // axis thickness as the fourth, matching how DesiredSize was built for
                            // Y axes.
                            rectAxis = new _Rect(x1b - axis.DesiredSize.Height, y1, size2, axis.DesiredSize.Height);
                            x1b -= axis.DesiredSize.Height;
                        }
                        else if (pos == Position.Right)
                        {
                            rectAxis = new _Rect(x2b, y1, size2, axis.DesiredSize.Height);
                            x2b += axis.DesiredSize.Height;
                        }
                        else
                        {
                            rectAxis = new _Rect(x1b, y1, size2, 1);
                        }

                    }
                    else
                    {
                        // A Y axis with an origin is placed at the origin's pixel column; a left
                        // axis sits to the left of that line and a right axis to the right.
                        double dx = _convertX(origin, _plotRect.Left, _plotRect.Right);

                        if (pos == Position.Left)
                        {
                            rectAxis = new _Rect(dx - axis.DesiredSize.Height, y1, size2, axis.DesiredSize.Height);
                            x1b -= axis.DesiredSize.Height;
                        }
                        else if (pos == Position.Right)
                        {
                            rectAxis = new _Rect(dx, y1, size2, axis.DesiredSize.Height);
                            x2b += axis.DesiredSize.Height;
                        }
                    }

                    axis.Layout(rectAxis, _plotRect);
                }
            }
        }

        /// <summary>
        /// Returns false when GetMax() - GetMin() is NaN, for example when either limit is NaN.
        /// Such axes reserve no space and are not laid out.
        /// </summary>
        private bool ShowAxis(IAxis axis)
        {
            var min = axis.GetMin();
            return !double.IsNaN(axis.GetMax() - min);
        }

        /// <summary>
        /// Axes are grouped into grid columns (X axes) and rows (Y axes), and every group
        /// constrains one shared plot rectangle. That rectangle is then split into column widths
        /// and row heights, and each axis is laid out against its own cell.
        /// </summary>
        private void layoutMultiple(IRenderEngine engine, _Rect rect, _Size size)
        {
            double size1 = rect.Width;
            double size2 = rect.Height;
            List<_AreaDef> hAreas = new List<_AreaDef>();
            List<_AreaDef> vAreas = new List<_AreaDef>();

            // get plot areas
            List<IAxis> axes = _chart.GetAxes();
            int aC = axes.Count;
            IList<IPlotArea> areas = _chart.GetPlotAreas();

            Dictionary<IAxis, _Rect> rectAxes = new Dictionary<IAxis, _Rect>();

            // classify axes by plot area
            for (int i = 0; i < aC; i++)
            {
                var a = axes[i];
                // An axis whose PlotAreaName matches no area gets null here and falls into column
                // 0 or row 0.
                var ar = GetPlotArea(areas, a.PlotAreaName);
                if (a.AxisType == AxisType.X)
                {
                    int ix = ar != null ? ar.Column : 0;
                    // The list grows up to the needed index, so a column or row with no axes still
                    // gets an empty entry.
                    while (hAreas.Count <= ix)
                    {
                        hAreas.Add(new _AreaDef());
                    }
                    hAreas[ix].Axes.Add(a);
                }
                else if (a.AxisType == AxisType.Y)
                {
                    int iy = ar != null ? ar.Row : 0;
                    while (vAreas.Count <= iy)
                    {
                        vAreas.Add(new _AreaDef());
                    }
                    vAreas[iy].Axes.Add(a);
                }
            }

            int c1 = hAreas.Count;
            int c2 = vAreas.Count;

            // In grids an axis may be at most 30% of the height (X) or of the width (Y) thick.
            _Size axSize = new _Size(size1, 0.3 * size2);
            _Size aySize = new _Size(size2, 0.3 * size1);

            double x1 = 0, y1 = 0, x2 = size1, y2 = size2;
            double x1b = 0, y1b = 0, x2b = size1, y2b = size2;
            for (int ic = 0; ic < c1; ic++)
            {
                _AreaDef A = hAreas[ic];
                A.right = size1;
                A.bottom = size2;
                for (int i = 0; i < A.Axes.Count; i++)
                {
                    IAxis ax = A.Axes[i];
                    if (ShowAxis(ax))
                    {
                        // Thickness is measured against the width for X axes and the height for Y
                        // axes.
                        double w = ax.GetHeight(engine, ax.AxisType == AxisType.X ? size1 : size2);
                        if (w > axSize.Height) w = axSize.Height;
                        _Size szAx = new _Size(axSize.Width, w);
                        ax.DesiredSize = szAx;
                        // Only the first column reserves half an annotation width on the left, and
                        // only the last one on the right. Example: AnnoSize.Width 40 reserves 20.
                        if (ic == 0) A.left = Math.Max(A.left, ax.AnnoSize.Width * 0.5);
                        if (ic == c1 - 1) A.right = Math.Min(A.right, size1 - ax.AnnoSize.Width * 0.5);
                        // Only Top, Bottom or Auto reserve space here; an Auto axis takes bottom
                        // space, since it is placed at the bottom later.
                        if (ax.Position == Position.Bottom || ax.Position == Position.Auto) A.bottom -= szAx.Height;
                        else if (ax.Position == Position.Top) A.top += szAx.Height;
                    }
                }
            }

            for (int ir = 0; ir < c2; ir++)
            {
                _AreaDef A = vAreas[ir];
                A.right = size1;
                A.bottom = size2;
                for (int i = 0; i < A.Axes.Count; i++)
                {
                    IAxis ax = A.Axes[i];
                    if (ShowAxis(ax))
                    {
                        _Size szAx = new _Size(aySize.Width, ax.GetHeight(engine, ax.AxisType == AxisType.X ? size1 : size2));
                        if (szAx.Height > aySize.Height) szAx.Height = aySize.Height;
                        ax.DesiredSize = szAx;
                        // Only the first row reserves half an annotation width at the top, and
                        // only the last row at the bottom.
                        if (ir == 0) A.top = Math.Max(A.top, ax.AnnoSize.Width * 0.5);
                        if (ir == c2 - 1) A.bottom = Math.Min(A.bottom, size2 - ax.AnnoSize.Width * 0.5);
                        // Left or Auto Y axes reserve space on the left, and Right ones on the
                        // right.
                        if (ax.Position == Position.Left || ax.Position == Position.Auto) A.left += szAx.Height;
                        else if (ax.Position == Position.Right) A.right -= szAx.Height;
                    }
                }
            }

            // The largest reservation on each side, across all columns and rows, defines the
            // single plot rectangle.
            for (int ia = 0; ia < c1; ia++)
            {
                _AreaDef A = hAreas[ia];
                x1 = Math.Max(x1, A.left);
                y1 = Math.Max(y1, A.top);
                x2 = Math.Min(x2, A.right);
                y2 = Math.Min(y2, A.bottom);
            }

            for (int ia = 0; ia < c2; ia++)
            {
                _AreaDef A = vAreas[ia];
                x1 = Math.Max(x1, A.left);
                y1 = Math.Max(y1, A.top);
                x2 = Math.Min(x2, A.right);
                y2 = Math.Min(y2, A.bottom);
            }

            // Plot margins work as in layoutSingle: NaN is automatic, and explicit values override
            // the computed edges.
            _Margin pmargin = _chart.GetPlotMargin();

            if (!double.IsNaN(pmargin.Left)) x1 = x1b = pmargin.Left;
            else x1 = x1b = Math.Max(x1, x1b) + rect.Left;

            if (!double.IsNaN(pmargin.Right)) x2 = x2b = size.Width - pmargin.Right;
            else x2 = x2b = Math.Min(x2, x2b) + rect.Left;

            if (!double.IsNaN(pmargin.Top)) y1 = y1b = pmargin.Top;
            else y1 = y1b = Math.Max(y1, y1b) + rect.Top;

            if (!double.IsNaN(pmargin.Bottom)) y2 = y2b = size.Height - pmargin.Bottom;
            else y2 = y2b = Math.Min(y2, y2b) + rect.Top;

            
            size1 = Math.Max(1, x2 - x1);
            size2 = Math.Max(1, y2 - y1);

            // plot rect
            _plotRect = new _Rect(x1, y1, size1, size2);

            // Copy of the plot rectangle taken before the per-area rectangles are computed; the
            // background and area rectangles are built from it.
            _Rect plotRectNoMargins = _plotRect;

            // PlotArea
            _Style plotStyle = ((IStyleProvider)_chart).GetStyle("Plot");
            if (plotStyle != null)
            {
                if (plotStyle.Fill != null || plotStyle.Stroke != null)
                {
                    engine.SetStroke(plotStyle.Stroke);
                    engine.SetStrokeThickness(plotStyle.StrokeThickness);
                    engine.SetStrokePattern(plotStyle.StrokePattern);
                    engine.SetFill(plotStyle.Fill);
                    engine.DrawRect(x1, y1, plotRectNoMargins.Width, plotRectNoMargins.Height);
                }
            }

            // layout area axes
            double xw = x1;
            // The plot width is split among the columns, and xw walks from the plot's left edge to
            // the right.
            double[] colWidths = PlotAreaLayout.GetColumnWidths(_plotRect.Width, c1, areas);
            for (int ix = 0; ix < c1; ix++)
            {
                // Each column stacks its X axes from the plot edges independently of the other
                // columns.
                y2b = y2;
                y1b = y1;
                _AreaDef A = hAreas[ix];

                double colWidth = colWidths[ix];
                for (int i = 0; i < A.Axes.Count; i++)
                {
                    IAxis ax = A.Axes[i];

                    if (ShowAxis(ax))
                    {
                        // A column's area spans the full plot height and the column's width.
                        _Rect rectArea = new _Rect(xw, plotRectNoMargins.Top, colWidth, plotRectNoMargins.Height);
                        _Rect rectAxis = new _Rect();

                        // Axes positioned neither Bottom, Auto nor Top keep an empty axis
                        // rectangle.
                        if (ax.Position == Position.Bottom || ax.Position == Position.Auto)
                        {
                            rectAxis = new _Rect(xw, y2b, colWidth, ax.DesiredSize.Height);
                            y2b += ax.DesiredSize.Height;
                        }
                        else if (ax.Position == Position.Top)
                        {
                            rectAxis = new _Rect(xw, y1b - ax.DesiredSize.Height, colWidth, ax.DesiredSize.Height);
                            y1b -= ax.DesiredSize.Height;
                        }

                        // The column rectangle is recorded per axis so the row pass can reuse its
                        // horizontal extent.
                        rectAxes[ax] = rectArea;
                        ax.Layout(rectAxis, rectArea);
                    }
                }

                // Areas in this column take its left edge and width. While the first column is
                // processed, areas whose column lies beyond the grid copy the rectangle of the
                // first column-0 area.
                var firstArea = areas.FirstOrDefault(a => a.Column == 0);
                for (int i = 0; i < areas.Count; i++)
                {
                    var a = areas[i];
                    if (a.Column == ix)
                    {
                        a.Rect = new _Rect(xw, a.Rect.Top, colWidth, a.Rect.Height);
                    }
                    else if (a.Column >= c1 && ix == 0 && firstArea != null)
                    {
                        a.Rect = firstArea.Rect;
                    }
                }
                // The next column starts where this one ends.
                xw += colWidth;
            }

            // layout areas axes 
            double y2w = y1;
            // The plot height is split among the rows, and y2w walks downward from the plot's top.
            double[] rowHeights = PlotAreaLayout.GetRowHeights(_plotRect.Height, c2, areas);
            for (int ir = 0; ir < c2; ir++)
            {
                x1b = x1;
                x2b = x2;
                _AreaDef A = vAreas[ir];

                double rowHeight = rowHeights[ir];

                // A row that would end more than 1 pixel past the plot bottom is not shown.
                // Example: with bottom 400, y2w 350 and rowHeight 60, 409 > 400, so the row's axes
                // are hidden.
                if (y2w + rowHeight - 1 > _plotRect.Bottom)
                {
                    // areas' width became thin and don't fit --> don't show
                    foreach (var ax in A.Axes)
                    {
                        // Hidden axes get empty rectangles; y2w still advances, so every following
                        // row fails the test too.
                        ax.Layout(_Rect.Empty, _Rect.Empty);
                    }
                    y2w += rowHeight;
                }
                else
                {
                    for (int i = 0; i < A.Axes.Count; i++)
                    {
                        IAxis ax = A.Axes[i];
                        if (ShowAxis(ax))
                        {
                            // A row's area spans the full plot width unless narrowed below.
                            _Rect rectArea = new _Rect(plotRectNoMargins.Left, y2w, plotRectNoMargins.Width, rowHeight);

                            // An axis with a recorded rectangle keeps its horizontal extent;
                            // otherwise the area is narrowed to the first column's width when
                            // columns exist.
                            if (rectAxes.ContainsKey(ax))
                            {
                                rectArea.Left = rectAxes[ax].Left;
                                rectArea.Width = rectAxes[ax].Width;
                            }
                            else if (colWidths != null && colWidths.Length > 0)
                            {
                                rectArea.Width = colWidths[0];
                            }
                            _Rect rectAxis = new _Rect();
                            if (ax.Position == Position.Left || ax.Position == Position.Auto)
                            {
                                // Left or Auto Y axes stack outward to the left of the plot, and
                                // Right ones to the right.
                                rectAxis = new _Rect(x1b - ax.DesiredSize.Height, y2w, rowHeight, ax.DesiredSize.Height);
                                x1b -= ax.DesiredSize.Height;
                            }
                            else if (ax.Position == Position.Right)
                            {
                                rectAxis = new _Rect(x2b, y2w, rowHeight, ax.DesiredSize.Height);
                                x2b += ax.DesiredSize.Height;
                            }

                            rectAxes[ax] = rectArea;
                            ax.Layout(rectAxis, rectArea);
                        }
                    }

                    // Areas in this row take its top and height. While the first row is processed,
                    // areas whose row lies beyond the grid copy the rectangle of the first row-0
                    // area.
                    var firstArea = areas.FirstOrDefault(a => a.Row == 0);
                    for (int i = 0; i < areas.Count; i++)
                    {
                        var a = areas[i];
                        if (a.Row == ir)
                        {
                            a.Rect = new _Rect(a.Rect.Left, y2w, a.Rect.Width, rowHeight);
                        }
                        else if (a.Row >= c2 && ir == 0 && firstArea != null)
                        {
                            a.Rect = firstArea.Rect;
                        }
                    }
                    y2w += rowHeight;

                }


            }


        }

        /// <summary>
        /// Returns the first area with a matching name, or null; a null name matches an area whose
        /// name is also null.
        /// </summary>
        private IPlotArea GetPlotArea(IList<IPlotArea> list, string name)
        {
            return list.FirstOrDefault(a => a.Name == name);
        }

        /// <summary>
        /// Data labels are placed from the hit regions collected by the RenderData call just before
        /// it.
        /// </summary>
        private void RenderDataLabels(IRenderEngine engine)
        {
           _labelRenderer.Render(engine, _hitTester);
        }
        
        /// <summary>
        /// Clears the previous binding first, so a cleanup call leaves no X values, labels or type.
        /// Otherwise each X item is converted to a number when it is numeric or a date, and a label
        /// is kept for every item.
        /// </summary>
        private void BindX(bool cleanup = false)
        {
            _xDataType = null;
            _xlabels.Clear();
            _xvals.Clear();
            if (cleanup)
            {
                return;
            }
            List<object> xItems = _chart.GetXItems();

            if (xItems != null)
            {
                int c = xItems.Count;
                for (int i = 0; i < c; i++)
                {
                    object xItem = xItems[i];

                    // double, DateTime, DateTime? and the listed integer and decimal types produce
                    // a number. Other item types add only a label.
                    if (xItem is double)
                    {
                        _xvals.Add((double)xItem);
                        _xDataType = DataType.Number;
                    }
                    else if(xItem is DateTime)
                    {
                        _xvals.Add(DataUtils.ToOADate((DateTime)xItem));
                        _xDataType = DataType.Date;
                    }
                    else if (xItem is DateTime?)
                    {
                        var xInd = (DateTime?)xItem;
                        // A null date still takes a slot, as NaN.
                        double v = xInd.HasValue ?  DataUtils.ToOADate(xInd.Value) : double.NaN;
                        _xvals.Add(v);
                        _xDataType = DataType.Date;
                    }
                    else if (xItem is long || xItem is int || xItem is Int16 || xItem is decimal || xItem is Byte)
                    {
                        _xvals.Add(System.Convert.ToDouble(xItem));
                        _xDataType = DataType.Number;
                    }

                    // A label is added for every item, including converted ones, with null for a
                    // null item.
                    _xlabels.Add(xItem != null ? xItem.ToString() : null);
                }
                // If every item converted, the chart uses numbers and drops the labels; otherwise
                // it uses labels and drops the numbers. Example: items 1, 2, "a" give 2 numbers
                // for 3 items, so only the labels "1", "2", "a" remain.
                if (_xvals.Count == c)
                {
                    _xlabels.Clear();
                }
                else
                {
                    _xvals.Clear();
                }
            }
        }

        /// <summary>
        /// Sets limits for every axis from index 2 onward, using only the series bound to that axis
        /// as X or Y.
        /// </summary>
        private void UpdateAuxAxes(List<IAxis> axes, bool isRotated)
        {
            for (int i = 2; i < axes.Count; i++)
            {
                var axis = axes[i];
                List<ISeries> sublist = new List<ISeries>();
                for (int j = 0; j < _chart.Series.Count; j++)
                {
                    var ser = _chart.Series[j];
                    if (ser.AxisX == axis || ser.AxisY == axis)
                    {
                        sublist.Add(ser);
                    }
                }
                double min1 = double.NaN, max1 = double.NaN;
                for (int j = 0; j < sublist.Count; j++)
                {
                    var ser = sublist[j];
                    // Hidden and legend-only series do not affect the limits of an auxiliary axis.
                    if (ser.Visibility != SeriesVisibility.Hidden && ser.Visibility != SeriesVisibility.Legend)
                    {
                        var plotter = GetPlotter(ser);
                        _Rect rectData;
                        // Only column and line plotters widen a series' data rectangle here; other
                        // series use the raw rectangle.
                        if (plotter is ColumnPlotter || plotter is LinePlotter)
                        {
                            rectData = plotter.AdjustLimits(DataUtils.GetDataRect(ser), _dataInfo.GetDataTypeX(), _dataInfo.GetDataTypeY());
                        }
                        else
                        {
                            rectData = DataUtils.GetDataRect(ser);
                        }
                        // Empty data rectangles are skipped.
                        if (rectData != _Rect.Empty)
                        {
                            // Which extent applies depends on axis type and rotation. An unrotated
                            // X axis or a rotated Y axis takes Left/Right; the other cases take
                            // Top/Bottom.
                            if ((axis.AxisType == AxisType.X && !isRotated) || (axis.AxisType == AxisType.Y && isRotated))
                            {
                                if (double.IsNaN(min1) || rectData.Left < min1) min1 = rectData.Left;
                                if (double.IsNaN(max1) || rectData.Right > max1) max1 = rectData.Right;
                            }
                            else
                            {
                                if (double.IsNaN(min1) || rectData.Top < min1) min1 = rectData.Top;
                                if (double.IsNaN(max1) || rectData.Bottom > max1) max1 = rectData.Bottom;
                            }
                        }
                    }
                }
                // An axis with no bound series keeps its limits. When all its series are hidden,
                // the limits passed stay NaN.
                if (sublist.Count > 0)
                {
                    // The data type comes from the first bound series, with dimension 1 for X axes
                    // and 0 for Y axes.
                    int dim = axis.AxisType == AxisType.X ? 1 : 0;

                    DataType dataType = sublist[0].GetDataType(dim);
                    axes[i].UpdateActualLimits(dataType, min1, max1);
                }
            }
        }

        public virtual _Point Convert(_Point pt, IAxis ax, IAxis ay)
        {
            // Each coordinate is mapped by its own axis, so the pair of axes chosen decides the
            // result.
            _Point r = new _Point(ax.Convert(pt.X), ay.Convert(pt.Y));
            return r;
        }

        /// <summary>
        /// Maps a value linearly between the main X axis limits onto left..right, mirrored when the
        /// axis is reversed. Example: limits 0..10, left 0, right 100, x 2.5 gives 25, or 75 when
        /// reversed.
        /// </summary>
        private double _convertX(double x, double left, double right)
        {
            IAxis axisX = _chart.AxisX;
            if (axisX.Reversed) return right - (right - left) * (x - axisX.GetMin()) / (axisX.GetMax() - axisX.GetMin());
            return left + (right - left) * (x - axisX.GetMin()) / (axisX.GetMax() - axisX.GetMin());
        }

        /// <summary>
        /// Screen Y grows downward, so larger values map nearer the top unless the axis is
        /// reversed. Example: limits 0..10, top 0, bottom 200, y 2 gives 160, or 40 when reversed.
        /// </summary>
        private double _convertY(double y, double top, double bottom)
        {
            IAxis axisY = _chart.AxisY;
            if (axisY.Reversed) return top + (bottom - top) * (y - axisY.GetMin()) / (axisY.GetMax() - axisY.GetMin());
            return bottom - (bottom - top) * (y - axisY.GetMin()) / (axisY.GetMax() - axisY.GetMin());
        }

        /// <summary>
        /// Without a template, the template is built from the series: its name on a first line,
        /// then a form that depends on chartType. Without a series, "{y}" is used. The
        /// LabelTextFormatter then fills in the hit values.
        /// </summary>
        public virtual string GetContent(HitTestInfo hti, string binding, string template, ChartType chartType)
        {
            ISeries s = hti.Series;

            string dataStr;
            if (s != null)
            {
                if (string.IsNullOrEmpty(template))
                {
                    // A series binding overrides the binding argument.
                    binding = String.IsNullOrEmpty(s.Binding) ? binding : s.Binding;
                    string[] bindings = DataUtils.SplitBindings(binding);
                    int bindingsLength = bindings != null ? bindings.Length : 0;
                    template = String.IsNullOrEmpty(s.Name) ? "" : s.Name + "\n";
                    // Candlestick, Bubble need a multi-dim binding and things are different from other ChartTypes
                    if (bindingsLength >= 2 && chartType == ChartType.Bubble)
                    {
                        // For a Bubble with bindings v and s and series name "A", the template
                        // becomes "A\n{v} ({s})".
                        template += "{" + bindings[0] + "} ({" + bindings[1] + "})";
                    }
                    else if ((bindingsLength >= 4 && (chartType == ChartType.Candlestick || chartType == ChartType.HighLowOpenClose)))
                    {
                        // Financial types need at least four bindings, used in the order High,
                        // Low, Open, Close; with fewer, they fall back to "{y}".
                        template += "H: {" + bindings[0] + "}\nL: {" + bindings[1] + "}\nO: {" + bindings[2] + "}\nC: {" + bindings[3] + "}";
                    }
                    else
                    {
                        template += "{y}";
                    }
                }
            }
            else
            {
                if (string.IsNullOrEmpty(template))
                {
                    template = "{y}";
                }
            }

            LabelTextFormatter formatter = new LabelTextFormatter(hti);
            dataStr = formatter.Format(template);
            return dataStr;
        }
    }
}
