/*
 * Lays out and draws one chart axis: it measures how much room the labels, tick marks, group rows
 * and title need, maps data values to pixel positions inside the axis rectangle, and then draws
 * labels, major and minor ticks, grid lines, grouped label rows, the axis line and the title. A
 * caller supplies limits and labels through UpdateActualLimits, asks GetHeight for the band
 * thickness, passes the final rectangles to Layout (which rebuilds the value-to-pixel mapping
 * behind Convert), and then calls Render or RenderPolar. These steps share state in fields:
 * _annoSize and _actualAngle are written while measuring and read while drawing, _heights holds
 * one thickness per group level, and _rects, _hitRects and axisLabels record what the last pass
 * drew for overlap tests and hit testing. ActualMin and ActualMax can blend from the previous
 * limits to the new ones while a chart animation runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Linq.Expressions;


namespace C1.Chart
{
    /// <summary>
    /// Instances of this class are used to render chart axes.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class AxisRenderer
    {
        /// <summary>
        /// The axis being drawn. Every setting, such as position, format, tick marks, grids and
        /// labels, is read from it each time it is needed rather than copied.
        /// </summary>
        private IAxis _axis;
        /// <summary>
        /// The same axis viewed as AxisExtension, or null when it is not one. It supplies the
        /// optional Formatter and TitleAngle, and null makes those fall back to plain formatting
        /// and NaN.
        /// </summary>
        private AxisExtension _axis2;
        /// <summary>
        /// Size of the largest label box after rotation. It is written by GetSigleAnnoSize or
        /// GetAnnoSize, which the last measured group row overwrites, and GetHeight may enlarge it
        /// to twice the header size. The margin properties, the staggered-line offsets in Render
        /// and GetAnnoNumber read it.
        /// </summary>
        private _Size _annoSize;
        /// <summary>
        /// Measured title box, with Height always meaning the thickness across the axis (GetHeight
        /// swaps it for vertical axes). It is empty when the axis has no title.
        /// </summary>
        private _Size _szTitle;
        /// <summary>
        /// Plot area that grid lines span, stored by Layout.
        /// </summary>
        private _Rect _plotrect;
        /// <summary>
        /// Axis band rectangle stored by Layout. For Y axes, Layout swaps the incoming width and
        /// height before storing it.
        /// </summary>
        private _Rect _axrect;
        /// <summary>
        /// Pixel constants. _TICK_WIDTH works as a sign rather than a width: +1 puts a tick outside
        /// the axis line, -1 inside and 0 across it, as the tickSide formulas below show.
        /// </summary>
        const double _GRIDLINE_WIDTH = 0.25;
        const double _LINE_WIDTH = 1;
        const double _TICK_WIDTH = 1;
        const double _TICK_OVERLAP = 1;
        const double _TICK_LABEL_DISTANCE = 4;
        /// <summary>
        /// Upper bound on the number of minor tick values that one CreateMinors walk collects.
        /// </summary>
        const double MAX_MINOR = 1000;
        const int GROUPED_LABEL_MARGIN = 2;

        /// <summary>
        /// Set by UpdateActualLimits from the series data type. Only these two kinds animate, and
        /// isTime switches labels and formatting to dates held as OLE automation day numbers.
        /// </summary>
        private bool isTime = false;
        private bool isNumeric = false;
        /// <summary>
        /// Limits decided by UpdateActualLimits. Convert uses the axis's own GetMin/GetMax, but log
        /// labels, time labels, minors and ConvertBack use these.
        /// </summary>
        private double _actualMin;
        private double _actualMax;
        /// <summary>
        /// Label angle in degrees chosen during measuring: LabelAngle, or 0 or -45 when LabelAngle
        /// is NaN on an X axis, depending on whether the labels would overlap. Render and
        /// RenderPolar clamp it to ±90.
        /// </summary>
        private double _actualAngle;
        /// <summary>
        /// Category or custom label texts and, optionally, their data positions. When _values is
        /// empty, the label at index i sits at value i.
        /// </summary>
        private List<string> _lbls = new List<string>();
        private List<double> _values = new List<double>();
        /// <summary>
        /// Set by AddMinMaxLabels when it inserts an extra min or max entry at the front of the
        /// value list, so CreateMinors can skip those entries when it derives the major spacing.
        /// </summary>
        private bool addedMinLabel = false;
        private bool addedMaxLabel = false;
        /// <summary>
        /// Explicitly assigned custom labels. When set, they win over labels built from
        /// ItemsSource.
        /// </summary>
        private Dictionary<double, string> _customLabels;
        /// <summary>
        /// Cached labels built from ItemsSource and Binding. The two fields below hold the source
        /// and binding they were built from, so the cache is rebuilt only when either changes.
        /// </summary>
        private Dictionary<double, string> _labels;
        private string _binding;
        private IEnumerable _itemsSource;
        /// <summary>
        /// Pixel width allowed per category label for Trim and WordWrap. A value of 0 turns
        /// trimming and wrapping off in RenderLabel.
        /// </summary>
        private double _wlbl;
        /// <summary>
        /// Largest group header text measured by GetMaxHeaderSize. It stays empty unless the
        /// GroupProvider also provides headers.
        /// </summary>
        private _Size maxHeaderSize;
        /// <summary>
        /// Label rectangles already placed in the current pass. TestIntersection compares new
        /// labels against these when OverlappingLabels is Auto.
        /// </summary>
        private List<_Rect> _rects = new List<_Rect>();
        /// <summary>
        /// One entry per drawn group level: the rectangle of its expand or collapse button, or null
        /// when the level has no button. HitTest returns the list index.
        /// </summary>
        private List<_Rect?> _hitRects = new List<_Rect?>();
        /// <summary>
        /// Limits the axis reported before the latest UpdateActualLimits call, used as the start of
        /// the animation. NaN until the first call, which turns animation off.
        /// </summary>
        private double _oldMin = double.NaN;
        private double _oldMax = double.NaN;
        /// <summary>
        /// Grouped labels, one sequence per level. The first sequence is also used as the base
        /// label row.
        /// </summary>
        private List<IEnumerable<DoubleRange>> _axisGroupedLabels;
        /// <summary>
        /// Pixel thickness of each label level computed in GetHeight, with index 0 being the base
        /// row. Hidden levels hold 0, so offsets summed from it skip them.
        /// </summary>
        private int[] _heights;
        /// <summary>
        /// Overall data range of the series on this axis, passed to the GroupProvider. It stays
        /// null unless the axis is numeric or date.
        /// </summary>
        internal IRange _range;
        /// <summary>
        /// Date format picked by TimeScale.SelectFormat for the current span, used when the axis
        /// has no Format of its own.
        /// </summary>
        private string _defFmtTime = null;

        /// <summary>
        /// Create instance of <see cref="AxisRenderer"/> for specified axis.        
        /// </summary>
        /// <param name="axis">The <see cref="IAxis"/> to render.</param>
        public AxisRenderer(IAxis axis)
        {
            _axis = axis;
            _axis2 = axis as AxisExtension;

            // Starting with ConvertRegular while val0 and k are still 0 lets Convert be called
            // before Layout, in which case every value maps to 0.
            _convertFunc = ConvertRegular;
        }

        /// <summary>
        /// Animation is limited to numeric and date axes, because category positions do not
        /// interpolate meaningfully.
        /// </summary>
        private bool CanAnimate
        {
            get
            {
                return this.isNumeric || this.isTime;
            }
        }

        /// <summary>
        /// Gets value of actual minimum (for animation).
        /// </summary>
        public double ActualMin
        {
            get
            {
                // The limit from UpdateActualLimits is returned as is unless an AnimatedChart has
                // load animation enabled and activated, the axis is numeric or date, and a
                // non-empty previous range exists.
                var chart = _axis.Chart as AnimatedChart;
                if (chart != null && chart.LoadChartAnimationEnabled && CanAnimate
                    && chart.ADActivated && (!double.IsNaN(_oldMin) && _oldMin != _oldMax))
                {
                    // Linear interpolation from the previous limit to the new one. For example,
                    // old=0, new=100 and ADLevel=0.25 give 25. There is no interpolation
                    // when no previous limit exists or the previous range was empty.
                    return _oldMin + chart.ADLevel * (_actualMin - _oldMin);
                }

                return _actualMin;
            }
        }

        /// <summary>
        /// Gets value of actual maximum (for animation).
        /// </summary>
        public double ActualMax
        {
            get
            {
                var chart = _axis.Chart as AnimatedChart;
                // Same rule as ActualMin, applied to the upper limit: old 10, new 20 and ADLevel
                // 0.5 give 15. CalcMajorUnit and the group drawing read these blended limits, so
                // they move with the animation, while ConvertBack uses the final limits.
                if (chart != null && chart.LoadChartAnimationEnabled && CanAnimate
                    && chart.ADActivated && (!double.IsNaN(_oldMax) && _oldMin != _oldMax))
                {
                    return _oldMax + chart.ADLevel * (_actualMax - _oldMax);
                }

                return _actualMax;
            }
        }

        /// <summary>
        /// Gets the occupied object <see cref="C1.Chart.Rect"/>.
        /// </summary>
        public _Rect AxisRect
        {
            // Returns the stored rectangle, so for a Y axis its width and height are the swapped
            // values Layout kept.
            get { return _axrect; }
        }

        /// <summary>
        /// Gets or sets the annotation size.
        /// </summary>
        public _Size AnnoSize
        {
            get { return _annoSize; }
            set { _annoSize = value; }
        }

        /// <summary>
        /// Gets the title size of the axis.
        /// </summary>
        public _Size TitleSize
        {
            get { return _szTitle; }
        }



        /// <summary>
        /// Gets the minimum margin on the left of plot rectangle.
        /// </summary>
        public double MarginLeft
        {
            get
            {
                // Labels are centred on the end ticks, so half a label can stick out past the plot
                // edge. A group header drawn before the axis start may need more. Example: label
                // width 40 and header width 30 give 30.
                return Math.Max(AnnoSize.Width * 0.5,maxHeaderSize.Width);
            }
        }

        /// <summary>
        /// Gets the minimum margin on the right of plot rectangle.
        /// </summary>
        public double MarginRight
        {
            get
            {
                // Only half a label width is reserved on the far end, because headers are drawn at
                // the start side only.
                return AnnoSize.Width * 0.5;
            }
        }

        /// <summary>
        /// Gets the minimum margin on the top of plot rectangle.
        /// </summary>
        public double MarginTop
        {
            get
            {
                // Vertical counterpart of MarginLeft: half the label height, or the header height
                // if larger.
                return Math.Max(AnnoSize.Height * 0.5, maxHeaderSize.Height);
            }
        }

        /// <summary>
        /// Gets the minimum margin on the bottom of plot rectangle.
        /// </summary>
        public double MarginBottom
        {
            get
            {
                // Vertical counterpart of MarginRight, with no header term.
                return AnnoSize.Height * 0.5;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the the header is shown. 
        /// </summary>
        public bool HasHeader
        {
            get
            {
                // maxHeaderSize is measured only on the GroupProvider path of GetHeight, so this
                // is false for every other axis.
                return (maxHeaderSize.Width > 0 && maxHeaderSize.Height > 0);
            }
        }

        /// <summary>
        /// Setting an equal reference is a no-op. Assigning a list here changes both the measuring
        /// path in GetHeight and the label source in Render.
        /// </summary>
        internal List<IEnumerable<DoubleRange>> AxisGroupedLabels
        {
            get { return _axisGroupedLabels; }
            set
            {
           
                if (_axisGroupedLabels != value)
                {
                    _axisGroupedLabels = value;
                }
            }
        }

        /// <summary>
        /// Chart type supplied from outside. In the group drawing, Bar is treated like a rotated
        /// chart when deciding which way separators and group lines run.
        /// </summary>
        internal ChartType? ChartType { get; set; }

        /// <summary>
        /// Calculate height or width of the <see cref="IAxis"/>.
        /// </summary>
        /// <param name="engine">Render target.</param>
        /// <param name="maxw">Width for label angle.</param>
        /// <returns></returns>
        public double GetHeight(IRenderEngine engine, double maxw)
        {
            // Returns the axis band thickness across the axis. It measures explicit grouped labels
            // as one row per level, a GroupProvider as a base row plus one row per level derived
            // from the series data, or a single label row, and then adds the title. As side
            // effects it fills _heights, _annoSize, _actualAngle, _szTitle and, for a provider,
            // _range and maxHeaderSize, which Render and the margins read later, so it must run
            // before them.
            IAxis ax = _axis;
            double w = 2;

            // GroupVisibilityLevel hides some levels. A positive n hides levels below n, and a
            // negative -n hides levels above n. Example: 2 hides level 1, and -2 hides levels 3
            // and up. Hidden levels get height 0 here and are skipped when drawing.
            int biz = ax.GroupVisibilityLevel;
            _Style groupStyle = ax.GetGroupStyle();
            // Thickness of the group separator stroke. Half of it is added to the first measured
            // row and all of it to later rows, so strokes between rows do not cover label text.
            double t = groupStyle == null ? 0 : groupStyle.StrokeThickness;

            if (AxisGroupedLabels != null && AxisGroupedLabels.Any())
            {
                // The heights are queued in level order, so _heights[i] ends up as the thickness
                // of level i+1 and DrawGroups can index it alongside its level counter.
                var heightQueue = new Queue<int>();
                var ind = 0;
                
                foreach (var labels in AxisGroupedLabels)
                {
                    ind++;

                    if ((biz > 0 && ind < biz) || (biz < 0 && ind > -biz))
                    {
                        heightQueue.Enqueue(0);
                        continue;
                    }
                 
                    // Only the first level's labels get angle correction, because every later row
                    // is measured with igoreAngle true. A row adds t/2 only while nothing has been
                    // queued yet, including zeros for hidden levels. Example: labels 20 px high
                    // and t = 2 give 21 for the first row and 22 for later rows.
                    var height = (int)Math.Round(GetAnnoSize(engine, ax, maxw, labels.Select(p=> p.Name).ToList(), labels != AxisGroupedLabels.FirstOrDefault()) + (heightQueue.Any() ? t : t / 2));
                    heightQueue.Enqueue(height);
                }
                _heights = heightQueue.ToArray();
                // The band is the sum of all rows plus half a stroke for the outer edge. Example:
                // 21 + 22 + 1 = 44.
                w = heightQueue.Sum() + (int)Math.Round(t / 2);
            }
            else if (ax.GroupProvider != null)
            {
                // Fixed padding added to every provider row.
                int margin = 5;
                
                // The base row is measured first because it also fixes _annoSize and _actualAngle
                // for the normal labels.
                var heightValue = GetSigleAnnoSize(engine, ax, maxw);

                _range = null;
                var xArr = new Queue<_Point>();
                // Collects the min and max of every series plotted on this axis, either bound to
                // it directly or with no axis of its own while this is the chart's default axis.
                // Which value array is read depends on bar type, chart rotation and axis type.
                foreach (var item in ax.Chart.Series)
                {
                    IAxis xax = (ax.AxisType == AxisType.X) ? item.AxisX : item.AxisY;
                    IAxis rAx = (ax.AxisType == AxisType.X) ? ax.Chart.AxisX : ax.Chart.AxisY;
                    var st = item.ChartType.HasValue ? item.ChartType : item.Chart.ChartType;
                    var isRotated = item.Chart.IsRotated();
                    if (xax == ax || (xax == null && rAx == ax))
                    {
                        var xy2 = ((st == C1.Chart.ChartType.Bar || isRotated) && ax.AxisType == AxisType.Y
                            || (st != C1.Chart.ChartType.Bar && !isRotated) && ax.AxisType == AxisType.X)
                                ? item.GetValues(1) : item.GetValues(0);

                        if (xy2 != null && xy2.Any())
                        {
                            xArr.Enqueue(new _Point(xy2.Min(), xy2.Max()));
                        }
                    }
                }
                // The _Point values are used only as (min, max) pairs. For axes that are neither
                // numeric nor date, _range stays null, and the level loop below then leaves every
                // level at height 0.
                if (xArr != null && xArr.Any())
                {
                    if (isNumeric)
                    {
                        _range = new DoubleRange(null, System.Convert.ToDouble(xArr.Select(p => p.X).Min()), System.Convert.ToDouble(xArr.Select(p => p.Y).Max()));
                    }
                    else if (isTime)
                    {
                        _range = new TimeRange(null, DataUtils.FromOADate(xArr.Select(p => p.X).Min()), DataUtils.FromOADate(xArr.Select(p => p.Y).Max()));
                    }
                }
                // One slot for the base row plus one per provider level.
                int levels = ax.GroupProvider.GetLevels(_range);
                _heights = new int[1 + levels];
                _heights[0] = (int)Math.Round(heightValue + margin + t / 2);
           
                // _range must be non-null here because GetRanges receives it directly.
                for (int i = 1; i < _heights.Length && _range != null; i++)
                {
                    var groups = ax.GroupProvider.GetRanges(_range, i);
                  
                    if ((biz > 0 && i < biz) || (biz < 0 && i > -biz))
                    {
                        _heights[i] = 0;
                        continue;
                    }

                    var labels = groups == null ? null : groups.Select(p => p.Name).ToList();
                    int height = (int)Math.Round(GetAnnoSize(engine, ax, maxw, labels, true) + margin + t );
                    // Levels for which the provider returns no ranges take no space.
                    if (labels == null)
                        height = 0;
                    _heights[i] = height;
                }
             
                // Unlike the grouped path, a full stroke thickness is added for the outer edge
                // here.
                w = _heights.Sum() + (int)Math.Round(t);
                // This must follow the filling of _heights, because GetMaxHeaderSize asks for one
                // header per _heights entry.
                maxHeaderSize = GetMaxHeaderSize(engine);

                //set the annosize larger to avoid the range of axis margin deal with header.
                _annoSize.Width = Math.Max(_annoSize.Width, maxHeaderSize.Width * 2);
                // Header measuring can make the label box much wider than the labels themselves,
                // which also widens the margins computed from it.
                _annoSize.Height = Math.Max(_annoSize.Height, maxHeaderSize.Height * 2);
            }
            else
            {
                w = GetSigleAnnoSize(engine, ax, maxw);
            }

            // add title size
            if (!string.IsNullOrEmpty(_axis.Title))
            {
                // The title adds its own thickness on the outer side of the labels.
                string title = _axis.Title;
                _Style style = ((IStyleProvider)_axis).GetStyle("Title");
                double titleAngle = TitleAngle;

                engine.SetFont(style.Font);
                // With no explicit angle, or with vertical text, the title is measured unrotated
                // and no width/height swap is made for vertical axes.
                if (double.IsNaN(titleAngle) || style.VerticalText)
                {
                    _szTitle = RenderUtils.MeasureString(engine, title, style.VerticalText);
                }
                else
                {
                    _szTitle = RenderUtils.MeasureString(engine, title, false);
                    // This is the bounding box of text rotated by the angle: width' = w·|cos| +
                    // h·|sin| and height' = w·|sin| + h·|cos|. Example: 100×20 at 90° gives
                    // 20×100.
                    titleAngle *= Math.PI / 180;

                    double w0 = _szTitle.Width;
                    double h0 = _szTitle.Height;
                    double h1 = Math.Abs(Math.Cos(titleAngle));
                    double w1 = Math.Abs(Math.Sin(titleAngle));
                    _szTitle.Width = w0 * h1 + h0 * w1;
                    _szTitle.Height = w0 * w1 + h0 * h1;

                    // For a vertical axis the swap makes Height the size across the axis, which is
                    // the part that adds to the band thickness.
                    if (IsVertical())
                    {
                        w0 = _szTitle.Width;
                        _szTitle.Width = _szTitle.Height;
                        _szTitle.Height = w0;
                    }
                }
                w += _szTitle.Height;
            }
            
            return w;
        }

        /// <summary>
        /// Measures one row of axis labels and returns the band thickness it needs, including
        /// staggered lines and ticks, storing the label box in _annoSize and the chosen angle in
        /// _actualAngle. Category labels are measured directly. Otherwise the widest likely numbers
        /// are estimated from the formatted limits.
        /// </summary>
        private double GetSigleAnnoSize(IRenderEngine engine, IAxis ax, double maxw)
        {
            double min = ax.GetMin();
            double max = ax.GetMax();
            double range = max - min;
            // The decimal count comes from NicePrecision and is forced into 0..15, the range
            // Math.Round accepts for a digit count.
            int prec = (int)NicePrecision(range);
            if (prec < 0 || prec > 15)
            {
                prec = 0;
            }
            // The numeric estimate formats limits widened by 10% so labels a step beyond the data
            // still fit. Example: min 0 and max 100 measure "-10" and "110".
            double margin = 0.1 * range;

            // add annotations
            List<string> lbls = _lbls;

            double angle = ax.LabelAngle;
            _actualAngle = double.IsNaN(angle) ? 0 : angle;
            if (_axis.Labels)
            {

                _Style style = ((IStyleProvider)_axis).GetStyle(null);

                engine.SetFont(style.Font);

                // This is stored for RenderLabel and RenderUtils so later drawing uses the same
                // vertical-text setting that was measured.
                LabelVertical = style.VerticalText;

                if (lbls != null && lbls.Count > 0)
                {
                    if (_axis.OverlappingLabels == OverlappingLabels.WordWrap)
                    {
                        // With WordWrap, each label may use the pixel spacing between neighbouring
                        // categories times the number of staggered lines. Example: 30 px spacing
                        // and 2 lines give 60 px. This relies on Convert, so before Layout has run
                        // the width is 0.
                        _wlbl = _axis.StaggeredLines * (Convert(min + 1) - Convert(min));
                    }

                    // The box is the largest width and the largest height over all labels, which
                    // need not come from the same label.
                    _annoSize = new _Size();
                    for (int i = 0; i < lbls.Count; i++)
                    {
                        if (lbls[i] != null)
                        {
                            string text = lbls[i];
                            if (_axis.OverlappingLabels == OverlappingLabels.WordWrap)
                            {
                                text = RenderUtils.Wrap(engine, text, _wlbl);
                            }
                            _Size sz = RenderUtils.MeasureString(engine, text, LabelVertical);
                            if (sz.Width > _annoSize.Width)
                                _annoSize.Width = sz.Width;
                            if (sz.Height > _annoSize.Height)
                                _annoSize.Height = sz.Height;
                        }
                    }
                    // An X axis with no explicit angle is tilted to -45° when IsOverlapped finds
                    // neighbouring labels too close over width maxw. The local angle is changed as
                    // well, so the rotation correction below uses it.
                    if (double.IsNaN(angle) && ax.AxisType == AxisType.X)
                    {
                        if (IsOverlapped(engine, maxw))
                        {
                            _actualAngle = angle = -45;
                        }
                        else
                        {
                            _actualAngle = 0.0;
                        }
                    }
                }
                else
                {
                    // With no label texts, only the two widest candidates, the formatted min and
                    // max, are measured.
                    string smin = "", smax = "";

                    // taking in consideration axis.LogBase
                    if (_axis.LogBase == Math.E)
                    {
                        // will work for rudimentary types of axis
                        double min0 = Math.Exp(Math.Round(Math.Log(min), prec));
                        double max0= Math.Exp(Math.Round(Math.Log(max), prec));
                        // With a natural log base, FormatValue prints these as "e" plus a
                        // superscript exponent, so the measured strings match the drawn labels.
                        smin = FormatValue(min0);
                        smax = FormatValue(max0);
                    }
                    else if (!double.IsNaN(min) && !double.IsNaN(max) && !double.IsNaN(margin))
                    {
                        // NaN limits leave both strings empty, and the measured size is then that
                        // of an empty string.
                        smin = FormatValue(Math.Round(min - margin, prec));
                        smax = FormatValue(Math.Round(max + margin, prec));
                    }

                    _Size szMin, szMax;

                    szMin= engine.MeasureString(smin);
                    _annoSize = szMin;

                    szMax = engine.MeasureString(smax);
                    if (szMax.Width > _annoSize.Width)
                        _annoSize.Width = szMax.Width;
                    if (szMax.Height > _annoSize.Height)
                        _annoSize.Height = szMax.Height;
                }

                // correct size by label angle
                if (!double.IsNaN(angle) && angle != 0 && !(ax.Chart is IRadarChart))
                {
                    // The angle is clamped to ±90 before the bounding box is rotated. Radar charts
                    // are skipped because their labels are drawn around the circle instead.
                    if (angle > 90) angle = 90;
                    else if (angle < -90) angle = -90;
                    double a = angle * Math.PI / 180;
                    double w0 = _annoSize.Width;
                    double h0 = _annoSize.Height;
                    _annoSize.Width = w0 * Math.Abs(Math.Cos(a)) + h0 * Math.Abs(Math.Sin(a));
                    _annoSize.Height = w0 * Math.Abs(Math.Sin(a)) + h0 * Math.Abs(Math.Cos(a));
                }
            }
            else
            {
                _annoSize = new _Size();
            }

            // Two pixels of base padding. An X axis stacks one label height per staggered line,
            // while a Y axis stacks label widths and adds the label gap (4) and twice the tick
            // overlap (2). Example: width 30 and one line give 2 + 30 + 6 = 38.
            double w = 2;
            if (ax.AxisType == AxisType.X)
            {
                w += _annoSize.Height * ax.StaggeredLines;
            }
            else
            {
                w += _annoSize.Width * ax.StaggeredLines + _TICK_LABEL_DISTANCE + 2 * _TICK_OVERLAP;
            }

            // add ticks sizes
            double tck = 0;
            // Only the part of a tick outside the axis line needs room: 0.5·(1 + sign)·length.
            // Example with length 5: Outside 5, Inside 0, Cross 2.5. Any other mark value keeps
            // sign +1.
            double tickLength = _axis.TickLength;
            double sgn = _TICK_WIDTH;
            TickMark tm = _axis.MajorTickMarks;
            if (tm == TickMark.Outside)
            {
                sgn = _TICK_WIDTH;
            }
            else if (tm == TickMark.Inside)
            {
                sgn = -_TICK_WIDTH;
            }
            else if (tm == TickMark.Cross)
            {
                sgn = 0;
            }
            if (tm != TickMark.None)
            {
                tck = 0.5 * (1 + sgn) * tickLength;
            }
            tm = _axis.MinorTickMarks;
            if (tm == TickMark.Outside)
            {
                sgn = _TICK_WIDTH;
            }
            else if (tm == TickMark.Inside)
            {
                sgn = -_TICK_WIDTH;
            }
            else if (tm == TickMark.Cross)
            {
                sgn = 0;
            }
            if (tm != TickMark.None)
            {
                // Major and minor ticks overlap, so the longer outside part of the two is what
                // counts.
                tck = Math.Max(tck, 0.5 * (1 + sgn) * tickLength);
            }

            w += tck;



            return w;
        }

        /// <summary>
        /// Measures one group row from the given label texts and returns its thickness. Unlike
        /// GetSigleAnnoSize it ignores staggered lines, word wrapping and vertical text, applies
        /// the angle only when igoreAngle is false and without clamping, and counts the tick
        /// allowance twice. It still overwrites _annoSize and _actualAngle, so the last row
        /// measured leaves its values there.
        /// </summary>
        private double GetAnnoSize(IRenderEngine engine, IAxis ax, double maxw, List<string> lbls, bool igoreAngle = true)
        {
            double min = ax.GetMin();
            double max = ax.GetMax();
            double range = max - min;
            int prec = (int)NicePrecision(range);
            if (prec < 0 || prec > 15)
            {
                prec = 0;
            }
            double margin = 0.1 * range;

            // add annotations

            double angle = ax.LabelAngle;
            _actualAngle = double.IsNaN(angle) ? 0 : angle;
            if (_axis.Labels)
            {

                _Style style = ((IStyleProvider)_axis).GetStyle(null);

                engine.SetFont(style.Font);

                if (lbls != null && lbls.Count > 0)
                {
                    _annoSize = new _Size();
                    for (int i = 0; i < lbls.Count; i++)
                    {
                        if (lbls[i] != null)
                        {
                            _Size sz = engine.MeasureString(lbls[i]);
                            if (sz.Width > _annoSize.Width)
                                _annoSize.Width = sz.Width;
                            if (sz.Height > _annoSize.Height)
                                _annoSize.Height = sz.Height;
                        }
                    }
                    // IsOverlapped tests the axis's own _lbls and _values, not the lbls passed in
                    // here.
                    if (double.IsNaN(angle) && ax.AxisType == AxisType.X)
                    {
                        if (IsOverlapped(engine, maxw))
                        {
                            _actualAngle = angle = -45;
                        }
                        else
                        {
                            _actualAngle = 0.0;
                        }
                    }
                }
                else
                {
                    string smin = "", smax = "";

                    // taking in consideration axis.LogBase
                    if (_axis.LogBase == Math.E)
                    {
                        // will work for rudimentary types of axis
                        double min0 = Math.Exp(Math.Round(Math.Log(min), prec));
                        double max0 = Math.Exp(Math.Round(Math.Log(max), prec));
                        smin = FormatValue(min0);
                        smax = FormatValue(max0);
                    }
                    else if (!double.IsNaN(min) && !double.IsNaN(max) && !double.IsNaN(margin))
                    {
                        smin = FormatValue(Math.Round(min - margin, prec));
                        smax = FormatValue(Math.Round(max + margin, prec));
                    }

                    _Size szMin, szMax;

                    szMin = engine.MeasureString(smin);
                    _annoSize = szMin;

                    szMax = engine.MeasureString(smax);
                    if (szMax.Width > _annoSize.Width)
                        _annoSize.Width = szMax.Width;
                    if (szMax.Height > _annoSize.Height)
                        _annoSize.Height = szMax.Height;
                }

                // correct size by label angle
                if (!igoreAngle && !double.IsNaN(angle) && angle != 0 && !(ax.Chart is IRadarChart))
                {
                    double a = angle * Math.PI / 180;
                    double w0 = _annoSize.Width;
                    double h0 = _annoSize.Height;
                    _annoSize.Width = w0 * Math.Abs(Math.Cos(a)) + h0 * Math.Abs(Math.Sin(a));
                    _annoSize.Height = w0 * Math.Abs(Math.Sin(a)) + h0 * Math.Abs(Math.Cos(a));
                }
            }
            else
            {
                _annoSize = new _Size();
            }

            double w = 2;
            if (ax.AxisType == AxisType.X)
            {
                w += _annoSize.Height;
            }
            else
            {
                w += _annoSize.Width + _TICK_LABEL_DISTANCE + 2 * _TICK_OVERLAP;
            }

            // add ticks sizes
            double tck = 0;
            double tickLength = _axis.TickLength;
            double sgn = _TICK_WIDTH;
            TickMark tm = _axis.MajorTickMarks;
            if (tm == TickMark.Outside)
            {
                sgn = _TICK_WIDTH;
            }
            else if (tm == TickMark.Inside)
            {
                sgn = -_TICK_WIDTH;
            }
            else if (tm == TickMark.Cross)
            {
                sgn = 0;
            }
            if (tm != TickMark.None)
            {
                tck = 0.5 * (1 + sgn) * tickLength;
            }
            tm = _axis.MinorTickMarks;
            if (tm == TickMark.Outside)
            {
                sgn = _TICK_WIDTH;
            }
            else if (tm == TickMark.Inside)
            {
                sgn = -_TICK_WIDTH;
            }
            else if (tm == TickMark.Cross)
            {
                sgn = 0;
            }
            if (tm != TickMark.None)
            {
                tck = Math.Max(tck, 0.5 * (1 + sgn) * tickLength);
            }

            // The tick allowance is doubled here, giving room on both sides of the row.
            w += tck * 2;
            return w;
        }

        /// <summary>
        /// Stores the final rectangles and rebuilds the value-to-pixel mapping. It must run after
        /// the limits are set and before Convert, Render or ConvertBack give meaningful positions,
        /// and again whenever the rectangles or limits change.
        /// </summary>
        public void Layout(_Rect axisRect, _Rect plotRect)
        {
            bool isVert = IsVertical();
            bool isNear = IsNear();

            _plotrect = plotRect;
            if (isVert)
            {
                // A vertical axis's rectangle arrives with width and height in the horizontal
                // sense, so they are swapped here. UpdateConvert then uses Height as the length of
                // a Y axis.
                _axrect = new _Rect(axisRect.Left, axisRect.Top, axisRect.Height, axisRect.Width);
            }
            else
            {
                _axrect = axisRect;
            }

            UpdateConvert();
        }

        private bool IsVertical()
        {
            // Vertical depends only on axis type, not on chart rotation.
            return _axis.AxisType == AxisType.Y;
        }

        private bool IsNear()
        {
            // Every position other than Top or Right, including Auto and None, counts as the near
            // side: left for vertical axes and bottom for horizontal ones.
            return _axis.Position != Position.Top && _axis.Position != Position.Right;
        }

        /// <summary>
        /// Render the axis on specified <see cref="IRenderEngine"/>.
        /// </summary>
        /// <param name="engine">Render target.</param>
        public void Render(IRenderEngine engine)
        {
            // The label hit list is cleared before the early returns, so a hidden axis leaves no
            // stale entries for HitTestLabels.
            ClearAxisLabels();
            if (_axis.Position == Position.None || _axis.Rect == _Rect.Empty)
            {
                return;
            }
            // An axis implementing ICustomRendering can cancel drawing by returning false from
            // OnRendering. OnRendered runs only when drawing went ahead.
            var cr = _axis as ICustomRendering;
            if (cr != null)
            {
                if (!cr.OnRendering(engine))
                {
                    return;
                }
            }

            // The stored angle is clamped to ±90 so the 90/-90 alignment branches below cover
            // every steep case.
            double angle = _actualAngle;
            if (angle > 90)
                angle = 90;
            else if (angle < -90)
                angle = -90;

            bool isVert = IsVertical();
            bool isNear = IsNear();

            double min = _axis.GetMin();
            double max = _axis.GetMax();
            double range = max - min;
            _Style anno = ((IStyleProvider)_axis).GetStyle(null);
            LabelVertical = anno.VerticalText;

            if (!double.IsNaN(range))
            {

                // render annotations
                var labelValue = CalcMajorUnit();
                if (labelValue == 0)
                {
                    labelValue = NiceTickNumber(range) * 0.1;
                }

                // Number of steps in the range. Example: range 100 with step 20 gives 6 positions,
                // 0 through 100.
                int cnt = (int)(Math.Floor(range / labelValue) + 1.0);
                List<double> vals = new List<double>();
                List<string> lbls = new List<string>();
                _rects.Clear();
                double lb;
                // On the value axis of a histogram (X in an unrotated chart or Y in a rotated
                // one), labels start exactly at min so they line up with bin edges. Otherwise they
                // start at the first multiple of the step at or above min. Example: min 3 and step
                // 5 give floor(0.6)·5 = 0, which is below 3, so 5.
                if ((_axis.AxisType == AxisType.X ^ _axis.Chart.IsRotated())
                    && _axis.Chart.Series.Any(s => RenderUtils.IsHistogram(s.ChartType)))
                {
                    lb = min;
                }
                else
                {
                    lb = Math.Floor(min / labelValue) * labelValue;
                    if (lb < min)
                    {
                        lb += labelValue;
                    }
                }
                bool isCategory = false;

                #region Create labels for axis


                // Label sources are tried in priority order: custom labels limited to the visible
                // range, category labels (at indices 0..n-1 when no values were given), the first
                // grouped level, then generated date, linear or log labels.
                if (CustomLabels != null && CustomLabels.Count > 0)
                {
                    for (var i = 0; i < CustomLabels.Count; i++)
                    {
                        var kv = CustomLabels.ElementAt(i);
                        if (kv.Key >= min && kv.Key <= max)
                        {
                            vals.Add(kv.Key);
                            lbls.Add(kv.Value);
                        }
                    }
                }
                else if (this._lbls != null && _lbls.Count > 0)
                {
                    // This uses the stored list itself as the label list for this pass, not a
                    // copy.
                    lbls = this._lbls;
                    if (_values.Count == 0)
                    {
                        isCategory = true;
                        for (int i = 0; i < lbls.Count; i++)
                            vals.Add(i);
                    }
                    else
                        vals = _values;
                }
                else if (this.AxisGroupedLabels != null && AxisGroupedLabels.Any())
                {
                    lbls = this.AxisGroupedLabels.FirstOrDefault().Select(p => p.Name).ToList();
                    if (_values.Count == 0)
                    {
                        isCategory = true;
                        for (int i = 0; i < lbls.Count; i++)
                            vals.Add(i);
                    }
                    else
                        vals = this._values;
                }
                else if (isTime)
                {
                    CreateTimeLabels(lb, cnt, vals, lbls);
                }
                else if (double.IsNaN(_axis.LogBase))
                {
                    CreateLabels(lb, cnt, labelValue, vals, lbls);
                }
                else
                {
                    // Log labels are built from the actual limits and the MajorUnit, not from lb
                    // and cnt.
                    CreateLogLabels(_actualMin, _actualMax, _axis.MajorUnit, vals, lbls, true);
                }

                #endregion

                #region Labels

                // Using the shorter of the two lists keeps the index below valid when custom
                // values and texts differ in count.
                cnt = Math.Min(vals.Count, lbls.Count);
                double tick = _axis.TickLength;
                double tsgn = _TICK_WIDTH;
                TickMark mtm = _axis.MajorTickMarks;
                if (mtm == TickMark.Outside)
                {
                    tsgn = _TICK_WIDTH;
                }
                else if (mtm == TickMark.Inside)
                {
                    tsgn = -_TICK_WIDTH;
                }
                else if (mtm == TickMark.Cross)
                {
                    tsgn = 0;
                }
                // Tick ends measured outward from the axis line. Outside gives 0..length, Inside
                // -length..0 and Cross -length/2..length/2. Example with length 6 and Cross: -3
                // and 3.
                double tickSide0 = 0.5 * (tsgn - 1) * tick;
                double tickSide1 = 0.5 * (1 + tsgn) * tick;

                // taking into account text alignment
                int talign = GetLabelAlign(isVert);

                _Style gridStyle;
                
                gridStyle = ((IStyleProvider)_axis).GetStyle("MajorGrid");
                // if grid is an assigned object, customize styles via event
                var chart = _axis.Chart as IStyleConverter;
                // The chart can adjust the major grid style before it is applied to every major
                // grid line below.
                if (chart != null)
                {
                    chart.Convert(_axis, gridStyle, "MajorGrid");
                }
                // The axis style is reapplied after each grid line, so ticks and labels are not
                // drawn with grid settings.
                _Style prev = anno;

                engine.SetFill(anno.Stroke);
                engine.SetFont(anno.Font);

                // Staggered labels rotate through rows: label i goes to row i % lines and moves
                // outward by that many label sizes. Example with 3 lines: labels 0, 3 and 6 share
                // the first row.
                int stagLines = _axis.StaggeredLines > 0 ? _axis.StaggeredLines : 1;


                //set the default value for axis._wlbl.
                if (isCategory && (_axis.OverlappingLabels == OverlappingLabels.Trim || _axis.OverlappingLabels == OverlappingLabels.WordWrap))
                {
                    _wlbl = stagLines * (Convert(min + 1) - Convert(min));
                }
                else
                {
                    _wlbl = 0;
                }

                // When GroupVisibilityLevel is above 1, the base level is hidden (GetHeight gave
                // it height 0), so base labels are suppressed while ticks and grid lines are still
                // drawn.
                bool isGrouped = AxisGroupedLabels != null && AxisGroupedLabels.Count > 0 && _axis.GroupVisibilityLevel > 1;

                for (int i = 0; i < cnt; i++)
                {
                    int n = i % stagLines;
                    double val = vals[i];
                    string s = lbls[i];

                    bool bDrawAnno = _axis.Labels && s != null && !isGrouped;
                    if (bDrawAnno)
                    {
                        // On a category axis, MajorUnit thins the labels: with MajorUnit 3 only
                        // indices 0, 3, 6 and so on are labelled, while every category keeps its
                        // tick and grid line.
                        if (isCategory && _axis.MajorUnit > 0 && i % _axis.MajorUnit != 0)
                            bDrawAnno = false;
                    }
                    // Values outside the current limits get no tick, grid line or label.
                    if (val >= min && val <= max)
                    {
                        string s0;
                        // A source implementing IFormatValue supplies the full text. It is
                        // recorded for hit testing when the drawn label had to be shortened.
                        if (_axis.ItemsSource != null && _axis.ItemsSource is IFormatValue)
                        {
                            s0 = ((IFormatValue)_axis.ItemsSource).Format(val);
                        }
                        else
                            s0 = "";

                        bool bDrawGrid = _axis.MajorGrid;
                        if (isVert)
                        {
                            double yc = Convert(val);
                            // A label exactly at the bottom edge is dropped when IsHeader reports
                            // a header for this side, so it does not collide with labels in that
                            // corner.
                            if (yc == _axrect.Bottom && IsHeader(isVert, isNear))
                                bDrawAnno = false;
                            // When DataUtils.IsValid rejects the converted position, neither grid
                            // line nor label is drawn.
                            if (!DataUtils.IsValid(yc))
                                bDrawGrid = bDrawAnno = false;
                            if (bDrawGrid)
                            {
                                engine.SetStroke(gridStyle.Stroke);
                                engine.SetStrokeThickness(gridStyle.StrokeThickness);
                                engine.SetStrokePattern(gridStyle.StrokePattern);
                                engine.DrawLine(_plotrect.Left, yc, _plotrect.Right, yc);
                            }
                            // The dash pattern is reset so ticks and labels are not dashed like
                            // the grid.
                            engine.SetStrokePattern(null);

                            engine.SetStroke(prev.Stroke);
                            engine.SetStrokeThickness(prev.StrokeThickness);
                            // Near vertical axis, on the left. Ticks hang off its right edge, and
                            // labels are right-aligned so they end 4 px before the outer tick end,
                            // moved further left for each staggered row.
                            if (isNear)
                            {
                                if (mtm != TickMark.None)
                                {
                                    engine.DrawLine(_axrect.Right - tickSide0, yc, _axrect.Right - tickSide1, yc);
                                }

                                if (bDrawAnno)
                                {
                                    engine.SetFill(anno.Stroke);
                                   
                                    _Point lpt0 = new _Point(_axrect.Right - tickSide1 - _TICK_LABEL_DISTANCE - n * AnnoSize.Width, yc);

                                   
                                    // Alignment codes follow GetLabelAlign: 0 for near (left or
                                    // top), 1 for centre, 2 for far (right or bottom). Fully
                                    // vertical text pins its centre to the tick, while other
                                    // angles anchor the text end nearest the axis.
                                    if (angle > 0)
                                    {
                                        if (angle == 90)
                                        {
                                            RenderUtils.RenderRotatedText(engine, s, lpt0, 1, 2, lpt0, angle, null,null);
                                        }
                                        else
                                        {
                                            RenderUtils.RenderRotatedText(engine, s, lpt0, 2, 1, lpt0, angle, null, null);
                                        }
                                    }
                                    else if (angle < 0)
                                    {
                                        if (angle == -90)
                                        {
                                            RenderUtils.RenderRotatedText(engine, s, lpt0, 1, 0, lpt0, angle, null, null);
                                        }
                                        else
                                        {
                                            RenderUtils.RenderRotatedText(engine, s, lpt0, 2, 1, lpt0, angle, null, null);
                                        }
                                    }
                                    else
                                    {
                                        RenderLabel(engine, val, s, lpt0, 2, talign, s0);
                                    }
                                }
                            }
                            else
                            {
                                // Far vertical axis, on the right. This mirrors the near case:
                                // ticks grow from the left edge and labels are left-aligned after
                                // the tick and gap.
                                if (mtm != TickMark.None)
                                {
                                    engine.DrawLine(_axrect.Left + tickSide0, yc, _axrect.Left + tickSide1, yc);
                                }

                                if (bDrawAnno)
                                {
                                    engine.SetFill(anno.Stroke);
                                    _Point lpt0 = new _Point(_axrect.Left + tickSide1 + _TICK_LABEL_DISTANCE + n * AnnoSize.Width, yc);
                                    if (angle > 0)
                                    {
                                        if (angle == 90)
                                        {
                                            RenderUtils.RenderRotatedText(engine, s, lpt0, 1, 0, lpt0, angle, null, null);
                                        }
                                        else
                                        {
                                            RenderUtils.RenderRotatedText(engine, s, lpt0, 0, 1, lpt0, angle, null, null);
                                        }
                                    }
                                    else if (angle < 0)
                                    {
                                        if (angle == -90)
                                        {
                                            RenderUtils.RenderRotatedText(engine, s, lpt0, 1, 2, lpt0, angle, null, null);
                                        }
                                        else
                                        {
                                            RenderUtils.RenderRotatedText(engine, s, lpt0, 0, 1, lpt0, angle, null, null);
                                        }
                                    }
                                    else
                                    {
                                        RenderLabel(engine, val, s, lpt0, 0, talign, s0);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Horizontal axis. The grid line runs through the whole plot height at
                            // the converted x.
                            double xc = Convert(val);
                            if (!DataUtils.IsValid(xc))
                                bDrawGrid = bDrawAnno = false;
                            // A label exactly at the left edge is dropped when IsHeader reports a
                            // header there.
                            if (xc == _axrect.Left && IsHeader(isVert, isNear))
                                bDrawAnno = false;
                            if (bDrawGrid)
                            {
                                engine.SetStroke(gridStyle.Stroke);
                                engine.SetStrokeThickness(gridStyle.StrokeThickness);
                                engine.SetStrokePattern(gridStyle.StrokePattern);
                                engine.DrawLine(xc, _plotrect.Top, xc, _plotrect.Bottom);
                            }
                            
                            engine.SetStrokePattern(null);

                            engine.SetStroke(prev.Stroke);
                            engine.SetStrokeThickness(prev.StrokeThickness);
                            // Near horizontal axis, at the bottom. Labels hang below the top edge.
                            // The tick is drawn only when a label was actually drawn and there are
                            // no grouped labels, so thinned or hidden labels leave no tick either.
                            if (isNear)
                            {
                                bool rotated = false;
                                if (bDrawAnno)
                                {
                                    engine.SetFill(anno.Stroke);
                                    _Point lpt0 = new _Point(xc, _axrect.Top + tickSide1 + n * AnnoSize.Height);
                                    if (angle != 0)
                                    {
                                        rotated = DrawRotatedLabel(engine, s, lpt0, angle, isNear);
                                    }
                                    else
                                    {
                                        rotated = RenderLabel(engine, val, s, lpt0, talign, 0, s0);
                                    }
                                }
                                
                                if ((AxisGroupedLabels == null || !AxisGroupedLabels.Any()) && mtm != TickMark.None && rotated != false)
                                {
                                    xc = Convert(val);
                                    engine.DrawLine(xc, _axrect.Top + tickSide0, xc, _axrect.Top + tickSide1);
                                }
                            }
                            else
                            {
                                if (bDrawAnno)
                                {
                                    engine.SetFill(anno.Stroke);
                                    _Point lpt0 = new _Point(xc, _axrect.Bottom - tickSide1 - n * AnnoSize.Height);
                                    if (angle != 0)
                                    {
                                        DrawRotatedLabel(engine, s, lpt0, angle, isNear);
                                    }
                                    else
                                    {
                                        RenderLabel(engine, val, s, lpt0, talign, 2, s0);
                                    }
                                }

                                if ((AxisGroupedLabels == null || !AxisGroupedLabels.Any()) && mtm != TickMark.None)
                                {
                                    xc = Convert(val);
                                    engine.DrawLine(xc, _axrect.Bottom - tickSide0, xc, _axrect.Bottom - tickSide1);
                                }
                            }
                        }
                    }
                }
                #endregion

                #region MinorTick
                DrawMinorGridAndTicks(engine, vals, isVert, isNear);
                #endregion
                
                // Explicit grouped labels take precedence over a GroupProvider.
                if (AxisGroupedLabels != null && AxisGroupedLabels.Any())
                {
                    DrawGroups(engine);
                }
                else if (_axis.GroupProvider != null)
                {
                    DrawNumericRange(engine);
                }
            }


            #region Title and line

            // The title and axis line are drawn even when the range is NaN and no labels were
            // drawn.
            DrawTitleAndLine(engine, anno, isVert, isNear);

            #endregion
          
            if (cr != null)
            {
                cr.OnRendered(engine);
            }
        }

        /// <summary>
        /// Minor ticks and grid lines are drawn only when at least one of them is enabled. On a
        /// linear axis they are derived from the major values. On a log axis they are drawn only
        /// when MinorUnit is positive, taken from CreateLogLabels, and exclude the major values and
        /// anything at or below the minimum.
        /// </summary>
        private void DrawMinorGridAndTicks(IRenderEngine engine, List<double> vals, bool isVert, bool isNear)
        {
            if (_axis.MinorGrid || _axis.MinorTickMarks != TickMark.None)
            {
                if (double.IsNaN(_axis.LogBase))
                {
                    CreateMinors(engine, vals, isVert, isNear, false);
                }
                else
                {
                  if (_axis.MinorUnit > 0)
                    {
                        List<double> minors = new List<double>();
                        CreateLogLabels(_actualMin, _actualMax, _axis.MinorUnit, minors, null, false);
                        List<double> ticks = new List<double>();
                        for (int i = 0; i < minors.Count; i++)
                        {
                            double v = minors[i];
                            if (vals.IndexOf(v) == -1)
                            {
                                if (v > _actualMin)
                                {
                                    ticks.Add(v);
                                }
                            }
                        }
                        RenderMinors(engine, ticks, isVert, isNear);
                    }        
                }
            }
        }

        /// <summary>
        /// Draws the axis line on the edge next to the plot and centres the title in the outer part
        /// of the band. For vertical axes the default title angle is 90 on the left and -90 on the
        /// right. For horizontal axes an unrotated title is anchored to the outer edge, and a
        /// rotated one is centred half a title height inside that edge.
        /// </summary>
        private void DrawTitleAndLine(IRenderEngine engine, _Style style, bool isVert, bool isNear)
        {
            engine.SetStroke(style.Stroke);
            engine.SetStrokeThickness(style.StrokeThickness);
            engine.SetStrokePattern(style.StrokePattern);

            if (isVert)
            {
                if (isNear)
                {
                    if (_axis.AxisLine)
                    {
                        engine.DrawLine(_axrect.Right, _axrect.Top, _axrect.Right, _axrect.Bottom);
                    }
                    if (!string.IsNullOrEmpty(_axis.Title))
                    {
                        // The title centre sits half a title thickness in from the outer (left)
                        // edge, halfway along the axis.
                        _Point lpt0 = new _Point(_axrect.Left + _szTitle.Height * 0.5, _axrect.Top + 0.5 * _axrect.Height);
                        _Style ststyle = ((IStyleProvider)_axis).GetStyle("Title");
                        double titleAngle = TitleAngle;
                        titleAngle = double.IsNaN(titleAngle) ? 90 : titleAngle;
                        engine.SetFill(ststyle.Stroke);
                        engine.SetFont(ststyle.Font);
                        if (ststyle.VerticalText)
                        {
                            RenderUtils.RenderText(engine, _axis.Title, lpt0, 1, 1, true);
                        }
                        else
                        {
                            RenderUtils.RenderRotatedText(engine, _axis.Title, lpt0, 1, 1, lpt0, titleAngle, null, null);
                        }
                    }
                }
                else
                {
                    if (_axis.AxisLine)
                    {
                        engine.DrawLine(_axrect.Left, _axrect.Top, _axrect.Left, _axrect.Bottom);
                    }
                    if (!string.IsNullOrEmpty(_axis.Title))
                    {
                        _Point lpt0 = new _Point(_axrect.Right - _szTitle.Height * 0.5, _axrect.Top + 0.5 * _axrect.Height);
                        _Style ststyle = ((IStyleProvider)_axis).GetStyle("Title");
                        double titleAngle = TitleAngle;
                        titleAngle = double.IsNaN(titleAngle) ? -90 : titleAngle;
                        engine.SetFill(ststyle.Stroke);
                        engine.SetFont(ststyle.Font);
                        if (ststyle.VerticalText)
                        {
                            RenderUtils.RenderText(engine, _axis.Title, lpt0, 1, 1, true);
                        }
                        else
                        {
                            RenderUtils.RenderRotatedText(engine, _axis.Title, lpt0, 1, 1, lpt0, titleAngle, null, null);
                        }
                    }
                }
            }
            else
            {
                if (isNear)
                {
                    if (_axis.AxisLine)
                    {
                        engine.DrawLine(_axrect.Left, _axrect.Top, _axrect.Right, _axrect.Top);
                    }
                    if (!string.IsNullOrEmpty(_axis.Title))
                    {
                        _Style ststyle = ((IStyleProvider)_axis).GetStyle("Title");
                        double titleAngle = TitleAngle;
                        engine.SetFill(ststyle.Stroke);
                        engine.SetFont(ststyle.Font);
                        if (double.IsNaN(titleAngle) || ststyle.VerticalText)
                        {
                            RenderUtils.RenderText(engine, _axis.Title,
                            new _Point(_axrect.Left + 0.5 * _axrect.Width, _axrect.Bottom), 1, 2, ststyle.VerticalText);
                        }
                        else
                        {
                            _Point lpt0 = new _Point(_axrect.Left + _axrect.Width * 0.5, _axrect.Bottom - 0.5 * _szTitle.Height);
                            RenderUtils.RenderRotatedText(engine, _axis.Title, lpt0, 1, 1, lpt0, titleAngle, null, null);
                        }
                    }
                }
                else
                {
                    if (_axis.AxisLine)
                    {
                        engine.DrawLine(_axrect.Left, _axrect.Bottom, _axrect.Right, _axrect.Bottom);
                    }
                    if (!string.IsNullOrEmpty(_axis.Title))
                    {
                        _Style ststyle = ((IStyleProvider)_axis).GetStyle("Title");
                        double titleAngle = TitleAngle;
                        engine.SetFill(ststyle.Stroke);
                        engine.SetFont(ststyle.Font);
                        if (double.IsNaN(titleAngle) || ststyle.VerticalText)
                        {
                            RenderUtils.RenderText(engine, _axis.Title,
                                new _Point(_axrect.Left + 0.5 * _axrect.Width, _axrect.Top), 1, 0, ststyle.VerticalText);
                        }
                        else
                        {
                            _Point lpt0 = new _Point(_axrect.Left + _axrect.Width * 0.5, _axrect.Top + 0.5 * _szTitle.Height);
                            RenderUtils.RenderRotatedText(engine, _axis.Title, lpt0, 1, 1, lpt0, titleAngle, null, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws every visible grouped-label level outward from the axis. It advances a pixel
        /// offset by each level's _heights entry, adds an expand or collapse button (or a null
        /// placeholder) per level to _hitRects, and hands each group range to the renderer chosen
        /// by GroupSeparator.
        /// </summary>
        private void DrawGroups(IRenderEngine engine)
        {
            IAxis ax = _axis;
            object fillBrush = null;
            _hitRects.Clear();
            if (ax != null)
            {
                var style = ax.GetGroupStyle();
                var styleLabels = ((IStyleProvider)_axis).GetStyle(null);
                if (style != null)
                {
                    // Group lines and text use the group style merged with the label style, and
                    // fillBrush keeps its stroke colour for the button fill.
                    style = style.Combine(styleLabels);
                    engine.SetFill(style.Stroke);
                    engine.SetStroke(style.Stroke);
                    engine.SetFont(style.Font);
                    engine.SetStrokeThickness(style.StrokeThickness);
                    engine.SetStrokePattern(style.StrokePattern);

                    fillBrush = style.Stroke;
                }
            }
            if (AxisGroupedLabels == null || !AxisGroupedLabels.Any())
            {
                return;
            }
            
            // When isRotate is true, the first grouped level is not drawn here; it is skipped and
            // drawing starts past its row. Example: an unrotated, non-bar chart with a Horizontal
            // separator gives true, while Grid or Vertical gives false.
            var isRotate = (ax.Chart.IsRotated() || ( this.ChartType == C1.Chart.ChartType.Bar || (ax.GroupSeparator != AxisGroupSeparator.Grid && ax.GroupSeparator != AxisGroupSeparator.Vertical))) && (!ax.Chart.IsRotated() && this.ChartType != C1.Chart.ChartType.Bar || (ax.GroupSeparator != AxisGroupSeparator.Grid && ax.GroupSeparator != AxisGroupSeparator.Horizontal));
            var index = isRotate ? 1 : 0;
            var axisGroupedLabels = AxisGroupedLabels.Skip(index);

            //fix issue 329737
            var offset = isRotate ? _heights[0] : 0;
            // indRends indexes _heights in step with the levels drawn here, starting at 1 when the
            // first level is skipped.
            var indRends = isRotate ? 1 : 0;

            int limitLevel = ax.GroupVisibilityLevel;
            int level = 0;
            foreach (var labels in axisGroupedLabels)
            {
                int height = _heights[indRends];
                level++;
                // Button rule for a positive limit n: levels from n up get a button, except level
                // 1. Level n gets "+" and higher levels get "-". Example n = 3: none on levels
                // 1–2, "+" on 3, "-" on 4. A negative limit -n puts buttons on levels 1..n below
                // the deepest level, with "+" on level n.
                bool? isDrawButtonOrNot = null;
                //draw expand/collapse button
                if (limitLevel > 0)
                {
                    if (level > 1 && level >= limitLevel)
                        isDrawButtonOrNot = (level == limitLevel);
                }
                else if (limitLevel < 0)
                {
                    int maxLevel = axisGroupedLabels.Count();
                    if (level < maxLevel && level <= -limitLevel)
                        isDrawButtonOrNot = (level == -limitLevel);
                }

                if (isDrawButtonOrNot == null)
                {
                    _hitRects.Add(null);
                }
                else
                {
                    DrawGroupButton(engine, ax, offset, height, isDrawButtonOrNot.Value, fillBrush);
                }


                // Hidden levels draw nothing and do not move the offset, matching their height 0,
                // but they still advance indRends.
                if ((limitLevel > 0 && level < limitLevel) || (limitLevel < 0 && -level < limitLevel))
                {
                    indRends++;
                    continue;
                }

                // When half-shifted, a category group covers half a unit on each side of its first
                // and last index, so its edges fall between categories. Example: items 2..4 span
                // 1.5 to 4.5.
                var isHalfShifted = (ax.Chart.IsRotated() || this.ChartType == C1.Chart.ChartType.Bar || ax.GroupSeparator != AxisGroupSeparator.Horizontal) && (!ax.Chart.IsRotated() && this.ChartType != C1.Chart.ChartType.Bar || ax.GroupSeparator != AxisGroupSeparator.Vertical);

                //start axis label offset
                foreach (DoubleRange item in labels)
                {
                    var start = isHalfShifted ? item.Min - 0.5 : item.Min;               
                    var end = isHalfShifted ? item.Max + 0.5 : item.Max;
                    // Start separators are drawn only for groups starting inside the visible
                    // range. The end separator is drawn only for the last group, and only when it
                    // ends inside the range; shared inner boundaries come from the start of the
                    // next group.
                    var isIn = start >= ActualMin;
                    var isE = item == labels.LastOrDefault() && end <= ActualMax;

                    switch (ax.GroupSeparator)
                    {
                        case AxisGroupSeparator.None:
                            RendererNone(engine, ax, offset, height, start, end, item, ax.Labels);
                            break;

                        case AxisGroupSeparator.Vertical:
                            if (ax.Chart.IsRotated() || this.ChartType == C1.Chart.ChartType.Bar)
                            {
                                RenderHorizontal(engine, ax, offset, height, start, end, item, ax.Labels);
                            }
                            else
                            {
                                // Row labels are dropped when the level shares index 0 with the
                                // base row.
                                RenderLine(engine, ax, offset, height, start, end, item, isIn, isE, ax.Labels && (indRends != 0));
                            }
                            break;

                        case AxisGroupSeparator.Horizontal:
                            if (ax.Chart.IsRotated() || this.ChartType == C1.Chart.ChartType.Bar)
                            {
                                RenderLine(engine, ax, offset, height, start, end, item, isIn, isE, ax.Labels && (indRends != 0));
                            }
                            else
                            {                              
                                RenderHorizontal(engine, ax, offset, height, start, end, item, ax.Labels);
                            }
                            break;

                        case AxisGroupSeparator.Grid:
                            RenderGrid(engine, ax, offset, height, start, end, item, isIn, isE, ax.Labels && (indRends != 0));
                            break;
                    }
                }
                offset += _heights[indRends];
                indRends++;
            }
        }

        /// <summary>
        /// Draws a square +/- button just before the start of the axis, centred in the band of the
        /// level at offset biz, and records its rectangle for HitTest. The square is 0.9 times the
        /// larger side of the measured sign, and the strokes are inset 3 px from its edges.
        /// </summary>
        private void DrawGroupButton(IRenderEngine engine, IAxis ax, int biz, int height, bool expandButton, object fillBrush)
        {
            var str = expandButton ? "+" : "-";
            var sz = engine.MeasureString(str);
            sz.Height = sz.Width = 0.9 * Math.Max(sz.Height, sz.Width);
            _Rect rect = new _Rect();

            if (ax.AxisType == AxisType.X)
            {
                var y = (ax.Position == Position.Top) ? (this._axrect.Bottom - biz - (height + sz.Height) / 2) : (this._axrect.Top + biz + (height - sz.Height) / 2);
                rect = new _Rect(ax.Rect.Left - sz.Width - 4, y, sz.Width, sz.Height);
            }
            else
            {
                var x = (ax.Position == Position.Right) ? (this._axrect.Right - biz - (height + sz.Width) / 2) : (this._axrect.Left + biz + (height - sz.Width) / 2);
                rect = new _Rect(x, ax.Rect.Top - sz.Height - 3, sz.Width, sz.Height);
            }

            double w = 3;
            if (expandButton)
            {
                engine.DrawLine(rect.Left + rect.Width / 2, rect.Top + w, rect.Left + rect.Width / 2, rect.Bottom - w);
            }

            engine.DrawLine(rect.Left + w, rect.Top + rect.Height / 2, rect.Right - w, rect.Top + rect.Height / 2);
            // The button background uses the group colour at 10% opacity. The full fill is then
            // restored for the text that follows.
            engine.SetFill(engine.SetOpacity(fillBrush, 0.1));

            engine.DrawRect(rect.Left, rect.Top, rect.Width, rect.Height);

            engine.SetFill(fillBrush);

            _hitRects.Add(rect);
        }

        /// <summary>
        /// Draws the group levels a GroupProvider returns for the data range, starting past the
        /// base row. It draws headers when the provider has them, keeps one _hitRects entry per
        /// level (null for empty or buttonless levels), clips each range to the visible limits and
        /// draws it according to GroupSeparator.
        /// </summary>
        private void DrawNumericRange(IRenderEngine engine)
        {

            IAxis ax = _axis;
            engine.SetClipRect(null);
            int biz = _heights[0];
            object fillBrush = null;
            object font = null;
            var dd= ax.GroupProvider.GetLevels(_range);
            _hitRects.Clear();
            if (ax != null)
            {
                var style = ax.GetGroupStyle();
                var styleLabels = ((IStyleProvider)_axis).GetStyle(null);
                if (style != null)
                {
                    style = style.Combine(styleLabels);
                    engine.SetFill(style.Stroke);
                    engine.SetStroke(style.Stroke);
                    engine.SetFont(style.Font);
                    engine.SetStrokeThickness(style.StrokeThickness);
                    engine.SetStrokePattern(style.StrokePattern);

                    fillBrush = style.Stroke;
                    font = style.Font;
                }
            }
            if (_axis.GroupProvider is IAxisGroupHeaderProvider)
            {
                var prv = (IAxisGroupHeaderProvider)_axis.GroupProvider;
                // The level-0 header labels the base row. DrawHeader changes fill and font, so the
                // group style is restored after every header.
                DrawHeader(engine, prv.GetHeader(0), 0, _heights[0]);
                engine.SetFill(fillBrush);
                engine.SetFont(font);
            }

            int limitLevel = ax.GroupVisibilityLevel;
            for (int i = 1; i < _heights.Length && _range != null; i++)
            {
                int height = _heights[i];          
                IList<IRange> ranges = ax.GroupProvider.GetRanges(_range, i);

                if (ranges == null || !ranges.Any())
                {
                    _hitRects.Add(null);
                    continue;
                }

                if (_axis.GroupProvider is IAxisGroupHeaderProvider)
                {
                    var prv = (IAxisGroupHeaderProvider)_axis.GroupProvider;
                    DrawHeader(engine, prv.GetHeader(i), biz, _heights[i]);
                    engine.SetFill(fillBrush);
                    engine.SetFont(font);
                }
                
                //draw expand/collapse button
                bool? isDrawButtonOrNot = null;
                // Same button rule as DrawGroups, except the deepest level is taken from the
                // provider's level count.
                if (limitLevel > 0)
                {
                    if (i > 1 && i >= limitLevel)
                        isDrawButtonOrNot = (i == limitLevel);
                }
                else if (limitLevel < 0)
                {
                    int maxLevel = ax.GroupProvider.GetLevels(_range);
                    if (i < maxLevel && i <= -limitLevel)
                        isDrawButtonOrNot = (i == -limitLevel);
                }
                if (isDrawButtonOrNot == null)
                {
                    _hitRects.Add(null); 
                }
                else
                {
                    DrawGroupButton(engine, ax, biz, height, isDrawButtonOrNot.Value, fillBrush);
                }
       
                // Hidden levels keep their null or button entry but draw no ranges and do not add
                // to the offset, matching their height 0.
                if ((limitLevel > 0 && i < limitLevel) || (limitLevel < 0 && -i < limitLevel))
                {
                    continue;
                }
                //start axis label offset
                foreach (IRange item in ranges)
                {
                    double minNum = 0, maxNum=0;
                    minNum = item.Min;
                    maxNum = item.Max;
                    // The range is copied into a new DoubleRange so its Name can be shortened
                    // below without touching the provider's object.
                    DoubleRange dr = new DoubleRange(item.Name, minNum, maxNum) { FullName = (item as DoubleRange)?.FullName };
                    // Ranges are clipped to the animated visible limits, so the separators and
                    // isIn below refer to the visible part.
                    var start = Math.Max(ActualMin, dr.Min);
                    var end = Math.Min(ActualMax, dr.Max);

                    var isIn = true;
                    // isIn is always true here because start is already clipped. Only the last
                    // range also draws its end separator.
                    var isE = item.Equals(ranges.LastOrDefault());

                    double dr_start = Convert(start);
                    double dr_end = Convert(end);
                    double dr_delta = Math.Abs(dr_start - dr_end);

                    // When the name is taller than the range's pixel span, only its first line is
                    // kept if it has several lines.
                    _Size szt = engine.MeasureString(dr.Name);
                    if(szt.Height > dr_delta)
                    {
                        string[] arr = dr.Name.Split(new char[]{ '\r', '\n'});
                        if (arr != null && arr.Length > 1)
                        {
                            dr.Name = arr[0];
                            szt = engine.MeasureString(dr.Name);
                        }
                    }

                    switch (ax.GroupSeparator)
                    {
                        case AxisGroupSeparator.None:
                            RendererNone(engine, ax, biz, height, start, end, dr, ax.Labels);
                            break;
                        case AxisGroupSeparator.Vertical:
                            if (ax.AxisType== AxisType.Y)
                            {
                                RenderGroupLine(engine, ax, biz, height, start, end, dr, isIn, isE, ax.Labels);
                            }
                            else
                            {
                                // The label is drawn only when the span is at least as long as the
                                // text along the axis: text width on an X axis, text height on a Y
                                // axis.
                                RenderLine(engine, ax, biz, height, start, end, dr, isIn, isE, ax.Labels && Math.Abs(dr_start - dr_end) >= szt.Width);
                            }
                            break;
                        case AxisGroupSeparator.Horizontal:
                            if (ax.AxisType == AxisType.Y)
                            {
                                RenderLine(engine, ax, biz, height, start, end, dr, isIn, isE, ax.Labels && Math.Abs(dr_start - dr_end) >= szt.Height);
                            }
                            else
                            {
                                RenderGroupLine(engine, ax, biz, height, start, end, dr, isIn, isE, ax.Labels);
                            }
                            break;
                        case AxisGroupSeparator.Grid:
                            {
                                // Grid separators first draw the level's inner boundary line along
                                // the axis, then RenderGrid adds the outer line and the ends. Auto
                                // resolves like the renderers below: Left for Y axes and bar
                                // charts, Bottom otherwise.
                                switch (ax.Position)
                                {
                                    case Position.Left:
                                        engine.DrawLine(_axrect.Right - biz, dr_start, _axrect.Right - biz, dr_end);
                                        break;
                                    case Position.Right:
                                        engine.DrawLine(_axrect.Left + biz, dr_start, _axrect.Left + biz, dr_end);
                                        break;
                                    case Position.Top:
                                        engine.DrawLine(dr_start, _axrect.Bottom - biz, dr_end, _axrect.Bottom - biz);
                                        break;
                                    case Position.Bottom:
                                        engine.DrawLine(dr_start, _axrect.Top + biz, dr_end, _axrect.Top + biz);
                                        break;
                                    case Position.Auto:
                                        if (ax.AxisType == AxisType.Y)
                                        {
                                            goto case Position.Left;
                                        }
                                        // if it is bar chart, situation like the clustered Y axes
                                        else if (this.ChartType == C1.Chart.ChartType.Bar)
                                        {
                                            goto case Position.Left;
                                        }
                                        else
                                        {
                                            goto case Position.Bottom;
                                        }
                                }
                                if (ax.AxisType == AxisType.Y)
                                {
                                    RenderGrid(engine, ax, biz, height, start, end, dr, isIn, isE, ax.Labels && Math.Abs(dr_start-dr_end) >= szt.Height);
                                }
                                else
                                {
                                    RenderGrid(engine, ax, biz, height, start, end, dr, isIn, isE, ax.Labels && Math.Abs(dr_start - dr_end) >= szt.Width);
                                }
                                break;
                            }
                    }
                }
                //end axis label offset
                biz += _heights[i];
            }

            engine.SetClipRect(null);
        }

        /// <summary>
        /// Measures each header the provider gives, one per _heights entry, in the title font, and
        /// returns the largest width and height. It returns an empty size when the provider has no
        /// headers.
        /// </summary>
        private _Size GetMaxHeaderSize(IRenderEngine engine)
        {
            _Size ret = new _Size();
            if (_axis.GroupProvider is IAxisGroupHeaderProvider)
            {
                _Style ststyle = ((IStyleProvider)_axis).GetStyle("Title");
                engine.SetFont(ststyle.Font);
                var prv = (IAxisGroupHeaderProvider)_axis.GroupProvider;
                for (int i = 0; i < _heights.Length; i++)
                {
                    _Size header = engine.MeasureString(prv.GetHeader(i));
                    ret.Width = Math.Max(ret.Width, header.Width);
                    ret.Height = Math.Max(ret.Height, header.Height);
                }
            }
            return ret;
        }

        /// <summary>
        /// Draws a level header before the axis start. value is the level's offset from the axis
        /// line and size its thickness. On left and right axes the text is shortened with an
        /// ellipsis to fit the level thickness. With Grid separators a box of the maximum header
        /// size frames it. The full text is recorded for hit testing only when shortening changed
        /// it.
        /// </summary>
        private void DrawHeader(IRenderEngine engine, string header, double value, double size)
        {
            _Rect axisrect = this.AxisRect;
             _Rect? headerrect = null;
            Position ap = GetPosition();
            double x = 0;
            double y = 0;
            string title = header;

            bool showgrid = (this._axis.GroupSeparator == AxisGroupSeparator.Grid);
            _Style ststyle = ((IStyleProvider)_axis).GetStyle("Title");
            engine.SetFill(ststyle.Stroke);
            engine.SetFont(ststyle.Font);
            switch (ap)
            {
                case Position.Left:
               
                    if (engine.MeasureString(header).Width > size)
                        header = RenderUtils.Compact(engine, header, size, EllipsisFormat.End);
                    x = axisrect.Right - value;
                    y = axisrect.Top;

                    headerrect = RenderUtils.RenderText(engine, header, new _Point(x, y), 2, 2);

                    if (showgrid)
                    {
                        engine.SetFill(null);
                        engine.DrawRect(x - size, y - maxHeaderSize.Height, size, maxHeaderSize.Height); 
                    }

                    break;

                case Position.Right:

                    if (engine.MeasureString(header).Width > size)
                        header = RenderUtils.Compact(engine, header, size, EllipsisFormat.End);
                    x = axisrect.Left + value;
                    y = axisrect.Top;

                    headerrect = RenderUtils.RenderText(engine, header, new _Point(x, y), 0, 2);

                    if (showgrid)
                    {
                        engine.SetFill(null);
                        engine.DrawRect(x, y - maxHeaderSize.Height, size, maxHeaderSize.Height); 
                    }

                    break;

                case Position.Bottom:
                    x = axisrect.Left;
                    y = axisrect.Top + value;

                    headerrect = RenderUtils.RenderText(engine, header, new _Point(x, y + 0.5 * size), 2, 1);

                    if (showgrid)
                    {
                        engine.SetFill(null);
                        engine.DrawRect(x - maxHeaderSize.Width, y, maxHeaderSize.Width, size);
                    }

                    break;

                case Position.Top:
                    x = axisrect.Left;
                    y = axisrect.Bottom - value;

                    headerrect = RenderUtils.RenderText(engine, header, new _Point(x, y - 0.5 * size), 2, 1);

                    if (showgrid)
                    {
                        engine.SetFill(null);
                        engine.DrawRect(x - maxHeaderSize.Width, y - size, maxHeaderSize.Width, size); 
                    }

                    break;
            }

            if (!string.IsNullOrEmpty(title) && title != header && headerrect.HasValue)
            {
                AddAxisLabel(title, headerrect.Value);
            }
        }

        /// <summary>
        /// Resolves Auto to Bottom for X axes and Left for Y axes.
        /// </summary>
        private Position GetPosition()
        {
            Position p = this._axis.Position;

            if (p == Position.Auto)
            {
                if (_axis.AxisType == AxisType.X)
                {
                    p = Position.Bottom;
                }
                else
                {
                    p = Position.Left;
                }
            }

            return p;
        }

        /// <summary>
        /// Places a group label without separator lines. The visible ends p1_conut and p2_conut
        /// give three anchors: start, middle and end. GroupTitleAlignment picks one, and offs
        /// shifts the text so it stays inside the group. Example: X axis, centre alignment, visible
        /// 100..200 and text width 40 give p = 150 − 20 = 130, so the left-anchored text spans
        /// 130..170.
        /// </summary>
        private void RendererNone(IRenderEngine engine, IAxis ax, int biz, int height, double rangeS, double rangeE, DoubleRange label, bool isDrawLabel = true)
        {
            double p1 = Convert(rangeS), p2 = Convert(rangeE);
            double p1_conut = Convert(Math.Max(ActualMin, rangeS));
            double p2_conut = Convert(Math.Min(ActualMax, rangeE));

            //offset
            _Size sz = engine.MeasureString(label.Name);
            bool isOffset = false;
            // When the group runs past the visible edge on the side the title is aligned to, the
            // label is moved half its size back toward the inside.
            if ((rangeS < ActualMin) && (((ax.AxisType == AxisType.X) && (ax.GroupTitleAlignment == AxisLabelAlignment.Left)) || ((ax.AxisType == AxisType.Y) && (ax.GroupTitleAlignment == AxisLabelAlignment.Bottom))) 
                || ((rangeE > ActualMax) && (((ax.AxisType == AxisType.X) && (ax.GroupTitleAlignment == AxisLabelAlignment.Right)) || ((ax.AxisType == AxisType.Y) && (ax.GroupTitleAlignment == AxisLabelAlignment.Top))))
                )
            {
                isOffset = true;
            }
           
            double offsetValue = (((ax.AxisType == AxisType.X) && (ax.GroupTitleAlignment == AxisLabelAlignment.Right)) || ((ax.AxisType == AxisType.Y) && (ax.GroupTitleAlignment == AxisLabelAlignment.Bottom))) ? (isOffset ? (ax.AxisType == AxisType.X ? sz.Width : sz.Height) / 2 : 0) : (0 - (isOffset ? (ax.AxisType == AxisType.X ? sz.Width : sz.Height) / 2 : 0));
            double _p1_conut = p1_conut + offsetValue;
            double _p2_conut = p2_conut + offsetValue;
            var _style = ax.GetGroupStyle();
            double[] tagPos = { _p1_conut, _p1_conut + (_p2_conut - _p1_conut) / 2, _p2_conut };
            double[] offs = ax.AxisType == AxisType.X ? new double[] { _style.StrokeThickness / 2, -sz.Width / 2, (-_style.StrokeThickness / 2) - sz.Width}
                                                      : new double[] { (-_style.StrokeThickness / 2) - sz.Height , -sz.Height / 2, _style.StrokeThickness / 2  };

            int offset = 1;
            if (ax.AxisType == AxisType.X && ax.GroupTitleAlignment == AxisLabelAlignment.Left)
                offset = 0;
            else if (ax.AxisType == AxisType.X && ax.GroupTitleAlignment == AxisLabelAlignment.Right)
                offset = 2;
            if (ax.AxisType == AxisType.Y && ax.GroupTitleAlignment == AxisLabelAlignment.Bottom)
                offset = 0;
            else if (ax.AxisType == AxisType.Y && ax.GroupTitleAlignment == AxisLabelAlignment.Top)
                offset = 2;

            double p = tagPos[offset] + offs[offset];
           
            switch (ax.Position)
            {
                default:
                    break;
                case Position.Left:              
                        // Across the band, the text is centred in the level's thickness between
                        // offset biz and biz + height.
                        if(isDrawLabel)
                            RenderLabel(engine, p, label.Name, new _Point(_axrect.Right - biz - height + (height - sz.Width) / 2, p),0,0, label.FullName);
                     break;
                case Position.Right:                   
                        if (isDrawLabel)
                            RenderLabel(engine, p, label.Name, new _Point(_axrect.Left + biz + (height - sz.Width) / 2, p), 0, 0, label.FullName);
                    break;
                case Position.Top:
                        if (isDrawLabel)
                            RenderLabel(engine, p, label.Name, new _Point(p, _axrect.Bottom - biz - height + (height - sz.Height) / 2), 0, 0, label.FullName);
                    break;
                case Position.Bottom:
                        if (isDrawLabel)
                            RenderLabel(engine, p, label.Name, new _Point(p, _axrect.Top + biz + (height - sz.Height) / 2), 0, 0, label.FullName);
                    break;
                case Position.Auto:
                    if (ax.AxisType == AxisType.Y)
                    {
                        goto case Position.Left;
                    }
                    // if it is bar chart, situation like the clustered Y axes
                    else if (this.ChartType == C1.Chart.ChartType.Bar)
                    {
                        goto case Position.Left;
                    }
                    else
                    {
                        goto case Position.Bottom;
                    }
                    case Position.None:
                    break;
            }
        }

        /// <summary>
        /// Same label placement as RendererNone but with 2 px more clearance from the edges. It
        /// also draws separator lines across the level's thickness at the unclipped start and end
        /// positions, each one only when its flag allows.
        /// </summary>
        private void RenderLine(IRenderEngine engine, IAxis ax, int biz, int height, double rangeS, double rangeE, DoubleRange label,bool isDrawStart = true, bool isDrawEnd = true ,bool isDrawLabel=true)
        {
            double p1 = Convert(rangeS), p2 = Convert(rangeE);
            double p1_conut = Convert(Math.Max(ActualMin, rangeS));
            double p2_conut = Convert(Math.Min(ActualMax, rangeE));

            //offset
            _Size sz = engine.MeasureString(label.Name);
            bool isOffset = false;
            if ((rangeS < ActualMin) && (((ax.AxisType == AxisType.X) && (ax.GroupTitleAlignment == AxisLabelAlignment.Left)) || ((ax.AxisType == AxisType.Y) && (ax.GroupTitleAlignment == AxisLabelAlignment.Bottom)))
                || ((rangeE > ActualMax) && (((ax.AxisType == AxisType.X) && (ax.GroupTitleAlignment == AxisLabelAlignment.Right)) || ((ax.AxisType == AxisType.Y) && (ax.GroupTitleAlignment == AxisLabelAlignment.Top))))
                )
            {
                isOffset = true;
            }

            double offsetValue = (((ax.AxisType == AxisType.X) && (ax.GroupTitleAlignment == AxisLabelAlignment.Right)) || ((ax.AxisType == AxisType.Y) && (ax.GroupTitleAlignment == AxisLabelAlignment.Bottom))) ? (isOffset ? (ax.AxisType == AxisType.X ? sz.Width : sz.Height) / 2 : 0) : (0 - (isOffset ? (ax.AxisType == AxisType.X ? sz.Width : sz.Height) / 2 : 0));
            double _p1_conut = p1_conut + offsetValue;
            double _p2_conut = p2_conut + offsetValue;
            var _style = ax.GetGroupStyle();
            double[] tagPos = { _p1_conut, _p1_conut + (_p2_conut - _p1_conut) / 2, _p2_conut };
            double[] offs = ax.AxisType == AxisType.X ? new double[] { _style.StrokeThickness / 2 + 2, -sz.Width / 2, (-_style.StrokeThickness / 2) - sz.Width - 2 }
                                                      : new double[] { (-_style.StrokeThickness / 2) - sz.Height - 2, -sz.Height / 2, _style.StrokeThickness / 2 + 2 };

            int offset = 1;
            if (ax.AxisType == AxisType.X && ax.GroupTitleAlignment == AxisLabelAlignment.Left)
                offset = 0;
            else if (ax.AxisType == AxisType.X && ax.GroupTitleAlignment == AxisLabelAlignment.Right)
                offset = 2;
            if (ax.AxisType == AxisType.Y && ax.GroupTitleAlignment == AxisLabelAlignment.Bottom)
                offset = 0;
            else if (ax.AxisType == AxisType.Y && ax.GroupTitleAlignment == AxisLabelAlignment.Top)
                offset = 2;

            double p = tagPos[offset] + offs[offset];
            

            switch (ax.Position)
            {
                default:
                    break;
                case Position.Left:
                    if (isDrawStart)
                        engine.DrawLine(_axrect.Right - biz, p1, _axrect.Right - biz - height, p1);
                    if (isDrawEnd)
                        engine.DrawLine(_axrect.Right - biz, p2, _axrect.Right - biz - height, p2);
                    if (isDrawLabel)
                        RenderLabel(engine, p, label.Name, new _Point(_axrect.Right - biz - height + (height - sz.Width) / 2, p), 0, 0, label.FullName);
                    break;
                case Position.Right:
                    if (isDrawStart)
                        engine.DrawLine(_axrect.Left + biz, p1, _axrect.Left + biz + height, p1);
                    if (isDrawEnd)
                        engine.DrawLine(_axrect.Left + biz, p2, _axrect.Left + biz + height, p2);
                    if (isDrawLabel)
                        RenderLabel(engine, p, label.Name, new _Point(_axrect.Left + biz + (height - sz.Width) / 2, p), 0, 0, label.FullName);
                    break;
                case Position.Top:
                    if (isDrawStart)
                        engine.DrawLine(p1, _axrect.Bottom - biz, p1, _axrect.Bottom - biz - height);
                    if (isDrawEnd)
                        engine.DrawLine(p2, _axrect.Bottom - biz, p2, _axrect.Bottom - biz - height);
                    if (isDrawLabel)
                        RenderLabel(engine, p, label.Name, new _Point(p, _axrect.Bottom - biz - height + (height - sz.Height) / 2), 0, 0, label.FullName);
                    break;
                case Position.Bottom:
                    if (isDrawStart)
                        engine.DrawLine(p1, _axrect.Top + biz, p1, _axrect.Top + biz + height);
                    if (isDrawEnd)
                        engine.DrawLine(p2, _axrect.Top + biz, p2, _axrect.Top + biz + height);
                    if (isDrawLabel)
                        RenderLabel(engine, p, label.Name, new _Point(p, _axrect.Top + biz + (height - sz.Height) / 2), 0, 0, label.FullName);
                    break;
                case Position.Auto:
                    if (ax.AxisType == AxisType.Y)
                    {
                        goto case Position.Left;
                    }
                    // if it is bar chart, situation like the clustered Y axes
                    else if (this.ChartType == C1.Chart.ChartType.Bar)
                    {
                        goto case Position.Left;
                    }
                    else
                    {
                        goto case Position.Bottom;
                    }
                    case Position.None:
                    break;
            }
        }

        /// <summary>
        /// Same label placement as RendererNone. It also draws one line along the level's inner
        /// boundary from the unclipped start to the unclipped end, with no separators across the
        /// band.
        /// </summary>
        private void RenderHorizontal(IRenderEngine engine, IAxis ax, int biz, int height, double rangeS, double rangeE, DoubleRange label, bool isDrawLabel = true)
        {
            double p1 = Convert(rangeS), p2 = Convert(rangeE);
            double p1_conut = Convert(Math.Max(ActualMin, rangeS));
            double p2_conut = Convert(Math.Min(ActualMax, rangeE));

            //offset
            _Size sz = engine.MeasureString(label.Name);
            bool isOffset = false;
            if ((rangeS < ActualMin) && (((ax.AxisType == AxisType.X) && (ax.GroupTitleAlignment == AxisLabelAlignment.Left)) || ((ax.AxisType == AxisType.Y) && (ax.GroupTitleAlignment == AxisLabelAlignment.Bottom)))
                || ((rangeE > ActualMax) && (((ax.AxisType == AxisType.X) && (ax.GroupTitleAlignment == AxisLabelAlignment.Right)) || ((ax.AxisType == AxisType.Y) && (ax.GroupTitleAlignment == AxisLabelAlignment.Top))))
                )
            {
                isOffset = true;
            }

            double offsetValue = (((ax.AxisType == AxisType.X) && (ax.GroupTitleAlignment == AxisLabelAlignment.Right)) || ((ax.AxisType == AxisType.Y) && (ax.GroupTitleAlignment == AxisLabelAlignment.Bottom))) ? (isOffset ? (ax.AxisType == AxisType.X ? sz.Width : sz.Height) / 2 : 0) : (0 - (isOffset ? (ax.AxisType == AxisType.X ? sz.Width : sz.Height) / 2 : 0));
            double _p1_conut = p1_conut + offsetValue;
            double _p2_conut = p2_conut + offsetValue;
            var _style = ax.GetGroupStyle();
            double[] tagPos = { _p1_conut, _p1_conut + (_p2_conut - _p1_conut) / 2, _p2_conut };
            double[] offs = ax.AxisType == AxisType.X ? new double[] { _style.StrokeThickness / 2 , -sz.Width / 2, (-_style.StrokeThickness / 2) - sz.Width }
                                                      : new double[] { (-_style.StrokeThickness / 2) - sz.Height, -sz.Height / 2, _style.StrokeThickness / 2 };

            int offset = 1;
            if (ax.AxisType == AxisType.X && ax.GroupTitleAlignment == AxisLabelAlignment.Left)
                offset = 0;
            else if (ax.AxisType == AxisType.X && ax.GroupTitleAlignment == AxisLabelAlignment.Right)
                offset = 2;
            if (ax.AxisType == AxisType.Y && ax.GroupTitleAlignment == AxisLabelAlignment.Bottom)
                offset = 0;
            else if (ax.AxisType == AxisType.Y && ax.GroupTitleAlignment == AxisLabelAlignment.Top)
                offset = 2;

            double p = tagPos[offset] + offs[offset];
           
            switch (ax.Position)
            {
                default:
                    break;
                case Position.Left:
                    engine.DrawLine(_axrect.Right - biz, p1, _axrect.Right - biz, p2);
                     if (isDrawLabel)
                       RenderLabel(engine, p, label.Name, new _Point(_axrect.Right - biz - height + (height - sz.Width) / 2, p), 0, 0, label.FullName);
                    break;
                case Position.Right:
                    engine.DrawLine(_axrect.Left + biz, p1, _axrect.Left + biz, p2);
                    if (isDrawLabel)
                        RenderLabel(engine, p, label.Name, new _Point(_axrect.Left + biz + (height - sz.Width) / 2, p), 0, 0, label.FullName);
                    break;
                case Position.Top:
                    engine.DrawLine(p1, _axrect.Bottom - biz, p2, _axrect.Bottom - biz);
                    if (isDrawLabel)
                        RenderLabel(engine, p, label.Name, new _Point(p, _axrect.Bottom - biz - height + (height - sz.Height) / 2), 0, 0, label.FullName);
                    break;
                case Position.Bottom:
                    engine.DrawLine(p1, _axrect.Top + biz, p2, _axrect.Top + biz);
                      if (isDrawLabel)
                        RenderLabel(engine, p, label.Name, new _Point(p, _axrect.Top + biz + (height - sz.Height) / 2), 0, 0, label.FullName);
                    break;
                case Position.Auto:
                    if (ax.AxisType == AxisType.Y)
                    {
                        goto case Position.Left;
                    }
                    // if it is bar chart, situation like the clustered Y axes
                    else if(this.ChartType == C1.Chart.ChartType.Bar)
                    {
                        goto case Position.Left;
                    }
                    else
                    {
                        goto case Position.Bottom;
                    }
                    case Position.None:
                    break;
            }
        }

        /// <summary>
        /// Draws a closed cell per group: a line along the level's outer boundary over the visible
        /// span, extended half a stroke at each end so it meets the separators, plus the optional
        /// start and end separators and the label with 2 px clearance.
        /// </summary>
        private void RenderGrid(IRenderEngine engine, IAxis ax, int biz, int height, double rangeS, double rangeE, DoubleRange label, bool isDrawStart = true, bool isDrawEnd = true, bool isDrawLabel = true)
        {
            double p1 = Convert(rangeS), p2 = Convert(rangeE);
            double p1_conut = Convert(Math.Max(ActualMin, rangeS));
            double p2_conut = Convert(Math.Min(ActualMax, rangeE));

            //offset
            _Size sz = engine.MeasureString(label.Name);
            bool isOffset = false;
            if ((rangeS < ActualMin) && (((ax.AxisType == AxisType.X) && (ax.GroupTitleAlignment == AxisLabelAlignment.Left)) || ((ax.AxisType == AxisType.Y) && (ax.GroupTitleAlignment == AxisLabelAlignment.Bottom)))
                || ((rangeE > ActualMax) && (((ax.AxisType == AxisType.X) && (ax.GroupTitleAlignment == AxisLabelAlignment.Right)) || ((ax.AxisType == AxisType.Y) && (ax.GroupTitleAlignment == AxisLabelAlignment.Top))))
                )
            {
                isOffset = true;
            }

            double offsetValue = (((ax.AxisType == AxisType.X) && (ax.GroupTitleAlignment == AxisLabelAlignment.Right)) || ((ax.AxisType == AxisType.Y) && (ax.GroupTitleAlignment == AxisLabelAlignment.Bottom))) ? (isOffset ? (ax.AxisType == AxisType.X ? sz.Width : sz.Height) / 2 : 0) : (0 - (isOffset ? (ax.AxisType == AxisType.X ? sz.Width : sz.Height) / 2 : 0));
            double _p1_conut = p1_conut + offsetValue;
            double _p2_conut = p2_conut + offsetValue;
            var _style = ax.GetGroupStyle();
            double[] tagPos = { _p1_conut, _p1_conut + (_p2_conut - _p1_conut) / 2, _p2_conut };
            double[] offs = ax.AxisType == AxisType.X ? new double[] { _style.StrokeThickness / 2 + 2, -sz.Width / 2, (-_style.StrokeThickness / 2) - sz.Width - 2}
                                                      : new double[] { (-_style.StrokeThickness / 2) - sz.Height - 2, -sz.Height / 2, _style.StrokeThickness / 2 + 2 };

            int offset = 1;
            if (ax.AxisType == AxisType.X && ax.GroupTitleAlignment == AxisLabelAlignment.Left)
                offset = 0;
            else if (ax.AxisType == AxisType.X && ax.GroupTitleAlignment == AxisLabelAlignment.Right)
                offset = 2;
            if (ax.AxisType == AxisType.Y && ax.GroupTitleAlignment == AxisLabelAlignment.Bottom)
                offset = 0;
            else if (ax.AxisType == AxisType.Y && ax.GroupTitleAlignment == AxisLabelAlignment.Top)
                offset = 2;

            double p = tagPos[offset] + offs[offset];

            switch (ax.Position)
            {
                default:
                    break;
                case Position.Left:
                    engine.DrawLine(_axrect.Right - biz - height, p1_conut - _style.StrokeThickness / 2, _axrect.Right - biz - height, p2_conut + _style.StrokeThickness / 2);
                    if (isDrawStart)
                        engine.DrawLine(_axrect.Right - biz, p1, _axrect.Right - biz - height, p1);
                    if (isDrawEnd)
                        engine.DrawLine(_axrect.Right - biz, p2, _axrect.Right - biz - height, p2);
                    if (isDrawLabel)
                        RenderLabel(engine, p, label.Name, new _Point(_axrect.Right - biz - height + (height - sz.Width) / 2, p), 0, 0, label.FullName); 
                    break;
                case Position.Right:
                    engine.DrawLine(_axrect.Left + biz + height, p1_conut - _style.StrokeThickness / 2, _axrect.Left + biz + height, p2_conut + _style.StrokeThickness / 2);
                    if (isDrawStart)
                        engine.DrawLine(_axrect.Left + biz, p1, _axrect.Left + biz + height, p1);
                    if(isDrawEnd)
                        engine.DrawLine(_axrect.Left + biz, p2, _axrect.Left + biz + height, p2);
                    if (isDrawLabel)
                        RenderLabel(engine, p, label.Name, new _Point(_axrect.Left + biz + (height - sz.Width) / 2, p), 0, 0, label.FullName);
                    break;
                case Position.Top:
                    engine.DrawLine(p1_conut - _style.StrokeThickness / 2, _axrect.Bottom - biz - height, p2_conut + _style.StrokeThickness / 2, _axrect.Bottom - biz - height);
                    if (isDrawStart)
                        engine.DrawLine(p1, _axrect.Bottom - biz, p1, _axrect.Bottom - biz - height);
                    if(isDrawEnd)
                        engine.DrawLine(p2, _axrect.Bottom - biz, p2, _axrect.Bottom - biz - height);
                    if(isDrawLabel)
                        RenderLabel(engine, p, label.Name, new _Point(p, _axrect.Bottom - biz - height + (height - sz.Height) / 2), 0, 0, label.FullName);
                    break;
                case Position.Bottom:
                    engine.DrawLine(p1_conut - _style.StrokeThickness / 2, _axrect.Top + biz + height, p2_conut + _style.StrokeThickness / 2, _axrect.Top + biz + height);
                    if (isDrawStart)
                        engine.DrawLine(p1, _axrect.Top + biz, p1, _axrect.Top + biz + height);
                    if (isDrawEnd)
                        engine.DrawLine(p2, _axrect.Top + biz, p2, _axrect.Top + biz + height);
                    if (isDrawLabel)
                        RenderLabel(engine, p, label.Name, new _Point(p, _axrect.Top + biz + (height - sz.Height) / 2), 0, 0, label.FullName);
                    break;
                case Position.Auto:
                    if (ax.AxisType == AxisType.Y)
                    {
                        goto case Position.Left;
                    }
                    // if it is bar chart, situation like the clustered Y axes
                    else if (this.ChartType == C1.Chart.ChartType.Bar)
                    {
                        goto case Position.Left;
                    }
                    else
                    {
                        goto case Position.Bottom;
                    }
                    case Position.None:
                    break;
            }
        }

        /// <summary>
        /// Draws the range as a line along the level's inner boundary with tick-length stubs at
        /// each end, and a label that gets no full text for hit testing.
        /// </summary>
        private void RenderGroupLine(IRenderEngine engine, IAxis ax, int biz, int height, double rangeS, double rangeE, DoubleRange label, bool isDrawStart = true, bool isDrawEnd = true, bool isDrawLabel = true)
        {
            double p1 = Convert(rangeS), p2 = Convert(rangeE);
            double p1_conut = Convert(Math.Max(ActualMin, rangeS));
            double p2_conut = Convert(Math.Min(ActualMax, rangeE));

            //offset
            _Size sz = engine.MeasureString(label.Name);
            bool isOffset = false;
            if ((rangeS < ActualMin) && (((ax.AxisType == AxisType.X) && (ax.GroupTitleAlignment == AxisLabelAlignment.Left)) || ((ax.AxisType == AxisType.Y) && (ax.GroupTitleAlignment == AxisLabelAlignment.Bottom)))
                || ((rangeE > ActualMax) && (((ax.AxisType == AxisType.X) && (ax.GroupTitleAlignment == AxisLabelAlignment.Right)) || ((ax.AxisType == AxisType.Y) && (ax.GroupTitleAlignment == AxisLabelAlignment.Top))))
                )
            {
                isOffset = true;
            }

            double offsetValue = (((ax.AxisType == AxisType.X) && (ax.GroupTitleAlignment == AxisLabelAlignment.Right)) || ((ax.AxisType == AxisType.Y) && (ax.GroupTitleAlignment == AxisLabelAlignment.Bottom))) ? (isOffset ? (ax.AxisType == AxisType.X ? sz.Width : sz.Height) / 2 : 0) : (0 - (isOffset ? (ax.AxisType == AxisType.X ? sz.Width : sz.Height) / 2 : 0));
            double _p1_conut = p1_conut + offsetValue;
            double _p2_conut = p2_conut + offsetValue;
            var _style = ax.GetGroupStyle();
            double[] tagPos = { _p1_conut, _p1_conut + (_p2_conut - _p1_conut) / 2, _p2_conut };
            double[] offs = ax.AxisType == AxisType.X ? new double[] { _style.StrokeThickness / 2 + 2, -sz.Width / 2, (-_style.StrokeThickness / 2) - sz.Width - 2 }
                                                      : new double[] { (-_style.StrokeThickness / 2) - sz.Height - 2, -sz.Height / 2, _style.StrokeThickness / 2 + 2 };

            int offset = 1;
            if (ax.AxisType == AxisType.X && ax.GroupTitleAlignment == AxisLabelAlignment.Left)
                offset = 0;
            else if (ax.AxisType == AxisType.X && ax.GroupTitleAlignment == AxisLabelAlignment.Right)
                offset = 2;
            if (ax.AxisType == AxisType.Y && ax.GroupTitleAlignment == AxisLabelAlignment.Bottom)
                offset = 0;
            else if (ax.AxisType == AxisType.Y && ax.GroupTitleAlignment == AxisLabelAlignment.Top)
                offset = 2;

            double p = tagPos[offset] + offs[offset];
            
            var tickLength = _axis.TickLength;
            switch (ax.Position)
            {
                default:
                    break;
                case Position.Left:
                    engine.DrawLine(_axrect.Right - biz, p1, _axrect.Right - biz, p2);
                    if (isDrawStart)

                        engine.DrawLine(_axrect.Right - biz, p1, _axrect.Right - biz - tickLength, p1);
                    if (isDrawEnd)
                        engine.DrawLine(_axrect.Right - biz, p2, _axrect.Right - biz - tickLength, p2);
                    if (isDrawLabel)
                        RenderLabel(engine, p, label.Name, new _Point(_axrect.Right - biz - height + (height - sz.Width) / 2, p),0,0, null);
                    break;
                case Position.Right:
                    engine.DrawLine(_axrect.Left + biz, p1, _axrect.Left + biz, p2);
                    if (isDrawStart)
                        engine.DrawLine(_axrect.Left + biz, p1, _axrect.Left + biz + tickLength, p1);
                    if (isDrawEnd)
                        engine.DrawLine(_axrect.Left + biz, p2, _axrect.Left + biz + tickLength, p2);
                    if (isDrawLabel)
                        RenderLabel(engine, p, label.Name, new _Point(_axrect.Left + biz + (height - sz.Width) / 2, p),0,0, null);
                    break;
                case Position.Top:
                    engine.DrawLine(p1, _axrect.Bottom - biz, p2, _axrect.Bottom - biz);
                    if (isDrawStart)
                        engine.DrawLine(p1, _axrect.Bottom - biz, p1, _axrect.Bottom - biz - tickLength);
                    if (isDrawEnd)
                        engine.DrawLine(p2, _axrect.Bottom - biz, p2, _axrect.Bottom - biz - tickLength);
                    if (isDrawLabel)
                        RenderLabel(engine, p, label.Name, new _Point(p, _axrect.Bottom - biz - height + (height - sz.Height) / 2),0,0, null);
                    break;
                case Position.Bottom:
                    engine.DrawLine(p1, _axrect.Top + biz, p2, _axrect.Top + biz);
                    if (isDrawStart)
                        engine.DrawLine(p1, _axrect.Top + biz, p1, _axrect.Top + biz + tickLength);
                    if (isDrawEnd)
                        engine.DrawLine(p2, _axrect.Top + biz, p2, _axrect.Top + biz + tickLength);
                    if (isDrawLabel)
                        RenderLabel(engine, p, label.Name, new _Point(p, _axrect.Top + biz + (height - sz.Height) / 2),0,0, null);
                    break;
                case Position.Auto:
                    if (ax.AxisType == AxisType.Y)
                    {
                        goto case Position.Left;
                    }
                    // if it is bar chart, situation like the clustered Y axes
                    else if (this.ChartType == C1.Chart.ChartType.Bar)
                    {
                        goto case Position.Left;
                    }
                    else
                    {
                        goto case Position.Bottom;
                    }
                    case Position.None:
                    break;
            }
        }

        /// <summary>
        /// Render the polar axis on specified <see cref="IRenderEngine"/>.
        /// </summary>
        /// <param name="engine">Render target.</param>
        /// <param name="radarChart">The polar default circle.</param>
        public void RenderPolar(IRenderEngine engine, IRadarChart radarChart)
        {
            // Draws a radar or polar axis around radarChart's centre. A Y axis becomes a radius:
            // grid circles (polar) or polygons through the category angles (radar), with ticks and
            // labels along the start-angle spoke. An X axis becomes angles: spokes from the
            // centre, ticks on the rim and labels just outside it. Only _lbls and generated values
            // are used as label sources.
            if (_axis.Position == Position.None)
            {
                return;
            }

            double angle = _actualAngle;
            if (angle > 90)
                angle = 90;
            else if (angle < -90)
                angle = -90;

            bool isVert = IsVertical();
            bool isNear = IsNear();

            double min = _axis.GetMin();
            double max = _axis.GetMax();
            double range = max - min;
            _Style anno = ((IStyleProvider)_axis).GetStyle(null);
            var axisrect = _axrect;
            double axisRad = radarChart.Radius;
            var axisCenter = radarChart.Center;

            var isPolar = radarChart.IsPolar;
            if (!double.IsNaN(range))
            {

                // render annotations
                var majorunit = CalcMajorUnit();
                if (majorunit == 0)
                {
                    majorunit = NiceTickNumber(range) * 0.1;
                }

                int len = (int)(Math.Floor(range / majorunit) + 1.0);
                List<double> vals = new List<double>();
                List<string> lbls = new List<string>();
                _rects.Clear();
                // Labels start at the first multiple of the step at or above min. The histogram
                // rule of Render does not apply here.
                double lb = Math.Floor(min / majorunit) * majorunit;
                if (lb < min)
                {
                    lb += majorunit;
                }
                bool isCategory = false;

                #region Create labels for axis

                if (_lbls != null && _lbls.Count > 0)
                {
                    lbls = this._lbls;
                    if (_values.Count == 0)
                    {
                        isCategory = true;
                        for (int i = 0; i < lbls.Count; i++)
                            vals.Add(i);
                    }
                    else
                        vals = _values;
                }

                else if (isTime)
                {
                    CreateTimeLabels(lb, len, vals, lbls);
                }
                else if (double.IsNaN(_axis.LogBase))
                {
                    CreateLabels(lb, len, majorunit, vals, lbls);
                }
                else
                {
                    CreateLogLabels(_actualMin, _actualMax, _axis.MajorUnit, vals, lbls, true);
                }

                #endregion

                #region Labels

                len = Math.Min(vals.Count, lbls.Count);
                double tick = _axis.TickLength;
                double tsgn = _TICK_WIDTH;
                TickMark mtm = _axis.MajorTickMarks;
                if (mtm == TickMark.Outside)
                {
                    tsgn = _TICK_WIDTH;
                }
                else if (mtm == TickMark.Inside)
                {
                    tsgn = -_TICK_WIDTH;
                }
                else if (mtm == TickMark.Cross)
                {
                    tsgn = 0;
                }

                // will be helpful for the polar axis to render the ticks in the middle
                double tickSide0 = .5 * (tsgn - 1) * tick;
                // Same tick-end formula as Render, applied along the spoke direction below.
                double tickSide1 = .5 * (1 + tsgn) * tick;


                // taking into account text alignment
                int talign = GetLabelAlign(isVert);

                _Style gridStyle;

                gridStyle = ((IStyleProvider)_axis).GetStyle("MajorGrid");
                _Style prev = anno;

                engine.SetFill(anno.Stroke);
                engine.SetFont(anno.Font);

                for (int i = 0; i < len; i++)
                {

                    double val = vals[i];
                    string s = lbls[i];

                    bool bDrawAnno = _axis.Labels && s != null;
                    if (bDrawAnno)
                    {
                        if (isCategory && _axis.MajorUnit > 0 && i % _axis.MajorUnit != 0)
                            bDrawAnno = false;
                    }
                    if (val >= min && val <= max)
                    {


                        bool bDrawGrid = _axis.MajorGrid;
                        if (isVert)
                        {
                            double yc = Convert(val);
                            // Distance from the centre serves as the radius, measured from the
                            // vertical mapping. Values at or below the centre's y give no circle.
                            var dy = radarChart.Center.Y - yc;
                            if (bDrawGrid)
                            {
                                engine.SetStroke(gridStyle.Stroke);
                                engine.SetStrokeThickness(gridStyle.StrokeThickness);
                                engine.SetStrokePattern(gridStyle.StrokePattern);
                                engine.SetFill(null);

                                if (isPolar)
                                {
                                    if (dy > 0)
                                    {
                                        engine.DrawEllipse(radarChart.Center.X, radarChart.Center.Y, dy, dy);
                                    }
                                }
                                else
                                {
                                    // The radar grid is a polygon joining neighbouring category
                                    // angles. Index j − 1 wraps to the last value, closing the
                                    // shape.
                                    var values = radarChart.AxisX.GetValues();
                                    if (values != null && values.Count > 1)
                                    {  for (int j = 0; j < values.Count; j++)
                                        {
                                                var a0 = GetAngle(radarChart, values[j == 0 ? values.Count - 1 : j - 1]);
                                                var a1 = GetAngle(radarChart, values[j]);
                                                engine.DrawLine(dy * Math.Cos(a0) + axisCenter.X, dy * Math.Sin(a0) + axisCenter.Y,
                                                    dy * Math.Cos(a1) + axisCenter.X, dy * Math.Sin(a1) + axisCenter.Y);
                                            }
                                    }
                                }
                            }

                            engine.SetStrokePattern(null);

                            engine.SetStroke(prev.Stroke);
                            engine.SetStrokeThickness(prev.StrokeThickness);
                            // The start angle is turned into radians and rotated by −90° so that 0
                            // points straight up on screen. Example: StartAngle 0 gives −π/2, a
                            // point directly above the centre.
                            var startAngle = radarChart.StartAngle * (Math.PI / 180) - Math.PI * 0.5;
                            var xc = dy * Math.Cos(startAngle) + axisCenter.X;
                            var yc1 = dy * Math.Sin(startAngle) + axisCenter.Y;

                            if (isNear)
                            {
                                if (mtm != TickMark.None)
                                {
                                    // The tick is perpendicular to the spoke, its ends offset
                                    // along (−sin, cos) of the spoke angle.
                                    engine.DrawLine(xc - tickSide0 * Math.Sin(startAngle), yc1 + tickSide0 * Math.Cos(startAngle),
                                        xc - tickSide1 * Math.Sin(startAngle), yc1 + tickSide1 * Math.Cos(startAngle));
                                }

                                if (bDrawAnno)
                                {
                                    engine.SetFill(anno.Stroke);
                                    // The label is placed a fixed 4 px plus the tick length to the
                                    // left of the spoke point, whatever the spoke's direction.
                                    _Point lpt0 = new _Point(xc - tickSide1 - 4, yc1);
                                    if (angle > 0)
                                    {
                                        if (angle == 90)
                                        {
                                            lpt0.X += 4;
                                            RenderUtils.RenderRotatedText(engine, s, lpt0, 1, 2, lpt0, angle);
                                        }
                                        else
                                        {
                                            RenderUtils.RenderRotatedText(engine, s, lpt0, 2, 1, lpt0, angle);
                                        }
                                    }
                                    else if (angle < 0)
                                    {
                                        if (angle == -90)
                                        {
                                            lpt0.X += 4;
                                            RenderUtils.RenderRotatedText(engine, s, lpt0, 1, 0, lpt0, angle);
                                        }
                                        else
                                        {
                                            RenderUtils.RenderRotatedText(engine, s, lpt0, 2, 1, lpt0, angle);
                                        }
                                    }
                                    else
                                    {
                                        RenderLabel(engine, val, s, lpt0, 2, talign, null);
                                    }
                                }
                            }
                            else
                            {
                                if (mtm != TickMark.None)
                                {
                                    engine.DrawLine(axisrect.Left + tickSide0, yc, axisrect.Left + tickSide1, yc);
                                }

                                if (bDrawAnno)
                                {
                                    engine.SetFill(anno.Stroke);
                                    _Point lpt0 = new _Point(axisrect.Left + tickSide1 + 4, yc);
                                    if (angle > 0)
                                    {
                                        if (angle == 90)
                                        {
                                            RenderUtils.RenderRotatedText(engine, s, lpt0, 1, 0, lpt0, angle);
                                        }
                                        else
                                        {
                                            RenderUtils.RenderRotatedText(engine, s, lpt0, 0, 1, lpt0, angle);
                                        }
                                    }
                                    else if (angle < 0)
                                    {
                                        if (angle == -90)
                                        {
                                            RenderUtils.RenderRotatedText(engine, s, lpt0, 1, 2, lpt0, angle);
                                        }
                                        else
                                        {
                                            RenderUtils.RenderRotatedText(engine, s, lpt0, 0, 1, lpt0, angle);
                                        }
                                    }
                                    else
                                    {
                                        RenderLabel(engine, val, s, lpt0, 0, talign, null);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The category value becomes an angle through the chart, and the label
                            // point lies 4 px outside the radius on that angle.
                            var aa = GetAngle(radarChart, val);
                            var r2 = axisRad + 4;
                            var cosa = Math.Cos(aa);
                            var sina = Math.Sin(aa);
                            var xc = r2 * cosa + axisCenter.X;
                            var yc = r2 * sina + axisCenter.Y;
                            var yc0 = Convert(val);

                            // When the value does not map to a finite coordinate, only its label
                            // is dropped; the spoke and tick are still drawn.
                            if (double.IsNaN(yc0) || double.IsInfinity(yc0))
                                bDrawAnno = false;

                          

                            if (bDrawGrid)
                            {
                                var xc1 = axisRad * cosa + axisCenter.X;
                                var yc1 = axisRad * sina + axisCenter.Y;
                                engine.SetStroke(gridStyle.Stroke);
                                engine.SetStrokeThickness(gridStyle.StrokeThickness);
                                engine.SetStrokePattern(gridStyle.StrokePattern);

                                engine.DrawLine(axisCenter.X, axisCenter.Y, xc1, yc1);
                            }

                            engine.SetStrokePattern(null);

                            engine.SetStroke(prev.Stroke);
                            engine.SetStrokeThickness(prev.StrokeThickness);
                            if (mtm != TickMark.None)
                            {
                                
                                var d0 = axisRad + tickSide0;
                                var d1 = axisRad + tickSide1;

                                var xc0 = d0 * cosa + axisCenter.X;
                                var yt0 = d0 * sina + axisCenter.Y;
                                var xc2 = d1 * cosa + axisCenter.X;
                                var yc2 = d1 * sina + axisCenter.Y;
                                engine.DrawLine(xc0, yt0, xc2, yc2);
                            }

                            if (bDrawAnno)
                            {
                                engine.SetFill(anno.Stroke);
                                _Point lpt0 = new _Point(xc, yc);
                                // Alignment depends on where the label sits around the circle, so
                                // text grows away from the rim.
                                _Point align = GetPolarLabelAlign(aa * (180 / Math.PI));
                                RenderLabel(engine, val, s, lpt0, (int)align.X, (int)align.Y, null);

                            }
                        }
                    }
                }

                #endregion
            }

            //draw axis
            {
                if (_axis.AxisLine)
                {
                    engine.SetStroke(anno.Stroke);
                    engine.SetStrokeThickness(anno.StrokeThickness);
                    engine.SetStrokePattern(anno.StrokePattern);
                    engine.SetFill(null);
                    if (isVert)
                    {
                        var startAngle = radarChart.StartAngle * (Math.PI / 180) - Math.PI * 0.5;
                        var xc1 = axisRad * Math.Cos(startAngle) + axisCenter.X;
                        var yc1 = axisRad * Math.Sin(startAngle) + axisCenter.Y;
                        engine.DrawLine(axisCenter.X, axisCenter.Y, xc1, yc1);
                    }
                    else if (isPolar)
                    {
                        engine.DrawEllipse(axisCenter.X, axisCenter.Y, axisRad, axisRad);
                    }
                    else
                    {
                        // Same closed polygon as the radar grid, at full radius. Edges with a NaN
                        // angle are skipped.
                        var values = radarChart.AxisX.GetValues();
                        if (values != null && values.Count > 1)
                        {   for (int j = 0; j < values.Count; j++)
                            {
                                    var a0 = GetAngle(radarChart, values[j == 0 ? values.Count - 1 : j - 1]);
                                    var a1 = GetAngle(radarChart, values[j]);
                                if (!double.IsNaN(a0) && !double.IsNaN(a1))
                                    engine.DrawLine(axisRad * Math.Cos(a0) + axisCenter.X, axisRad * Math.Sin(a0) + axisCenter.Y,
                                              axisRad * Math.Cos(a1) + axisCenter.X, axisRad * Math.Sin(a1) + axisCenter.Y);
                            }
                        }
                    }
                }
            }

        }

        private double GetAngle(IRadarChart radarChart, double val)
        {
            var v = radarChart.ConvertAngle(val);
            return v;
        }

        /// <summary>
        /// Returns horizontal and vertical alignment codes (0 near, 1 centre, 2 far) for a label at
        /// this screen angle, after moving the angle into −180..180. Example: 0° (right of centre)
        /// gives (0, 1), left-aligned outward; 180° gives (2, 1); −90° (above) gives (1, 2),
        /// bottom-aligned; 90° gives (1, 0).
        /// </summary>
        private _Point GetPolarLabelAlign(double angle)
        {
            //fix angle
            if (angle < -180) angle += 360;
            else if (angle > 180) angle -= 360;

            var pt = new _Point();
            if (angle == -90)
            {
                pt.Y = 2;
            }
            else if (angle == 90)
            {
                pt.Y = 0;
            }
            else
            {
                pt.Y = 1;
            }

            if (Math.Abs(angle) < 90) { pt.X = -1; }
            else if (Math.Abs(angle) > 90)
            {
                pt.X = 1;
            }
            pt.X += 1;

            return pt;
        }

        /// <summary>
        /// Draws a rotated bottom or top axis label and reports whether it was drawn. The available
        /// length is the larger of the projected category width and the band thickness minus the
        /// title. Only Auto mode can skip a label, when its rough footprint (text height + 2
        /// across, text width tall) overlaps one already placed. Non-vertical text moves outward by
        /// half its height times |sin angle|.
        /// </summary>
        private bool DrawRotatedLabel(IRenderEngine engine, string s, _Point lpt, double angle, bool isNear)
        {
            double wr = Math.Max(_wlbl * Math.Cos(angle * Math.PI / 180), _axrect.Height - TitleSize.Height);
            if (_axis.OverlappingLabels == OverlappingLabels.Trim)
            {
                s = RenderUtils.Compact(engine, s, wr, EllipsisFormat.End);
            }
            else if (_axis.OverlappingLabels == OverlappingLabels.WordWrap)
            {
                s = RenderUtils.Wrap(engine, s, wr);
            }
            _Size sz = engine.MeasureString(s);
            _Rect r = new _Rect(lpt.X, lpt.Y, sz.Height + 2, sz.Width);

            bool ret = _axis.OverlappingLabels != OverlappingLabels.Auto || TestIntersection(r);
            if (ret)
            {
                _rects.Add(r);
                if (angle != 90 && angle != -90)
                {
                    if (isNear)
                    {
                        lpt.Y += 0.5 * sz.Height * Math.Abs(Math.Sin(angle * Math.PI / 180));
                    }
                    else
                    {
                        lpt.Y -= 0.5 * sz.Height * Math.Abs(Math.Sin(angle * Math.PI / 180));
                    }
                }
                // Bottom labels anchor their far end (2) for positive angles and their near end
                // for negative ones, with top labels the other way round, so text always starts at
                // the tick.
                int al0 = isNear ? 2 : 0;
                if (angle > 0)
                {
                    RenderUtils.RenderRotatedText(engine, s, lpt, al0, 1, lpt, angle);
                }
                else if (angle < 0)
                {
                    RenderUtils.RenderRotatedText(engine, s, lpt, 2 - al0, 1, lpt, angle);
                }
            }

            return ret;
        }

        /// <summary>
        /// Maps LabelAlignment to a code for the axis direction: 0 for Top or Left, 2 for Bottom or
        /// Right, 1 for Center or any value that does not apply to this direction.
        /// </summary>
        private int GetLabelAlign(bool isVert)
        {
            int al = 1;
            AxisLabelAlignment lalign = _axis.LabelAlignment;
            if (lalign != AxisLabelAlignment.Center)
            {
                if (isVert)
                {
                    if (lalign == AxisLabelAlignment.Top)
                    {
                        al = 0;
                    }
                    else if (lalign == AxisLabelAlignment.Bottom)
                    {
                        al = 2;
                    }
                }
                else
                {
                    if (lalign == AxisLabelAlignment.Left)
                    {
                        al = 0;
                    }
                    else if (lalign == AxisLabelAlignment.Right)
                    {
                        al = 2;
                    }
                }
            }
            return al;
        }

        static string SuperDigits(double value)
        {
            return SuperDigits(value.ToString());
        }

        /// <summary>
        /// Replaces each digit with its superscript form and a decimal point with a middle dot,
        /// leaving other characters such as a minus sign unchanged. Example: 2.5 becomes "²·⁵".
        /// </summary>
        static string SuperDigits(string str)
        {
            StringBuilder sb = new StringBuilder(str);
            char[] superDigits = { '⁰', '¹', '²', '³', '⁴', '⁵', '⁶', '⁷', '⁸', '⁹' };
            for (int i = 0; i < sb.Length; i++)
            {
                sb[i] = char.IsDigit(sb[i]) ? superDigits[sb[i] - '0'] : sb[i] == '.' ? '·' : sb[i];
            }

            return sb.ToString();
        }

        /// <summary>
        /// Text for the "exp" log format. A NaN base or a base below 1 gives an empty string. A
        /// fractional base, a base of 2 or less, or a NaN MajorUnit gives "base" plus a superscript
        /// rounded exponent. Otherwise whole factors of the base are divided out. Example: 3000
        /// with base 10 gives " 3 * 10 ³".
        /// </summary>
        string expFormat(double value)
        {
            double bas = this._axis.LogBase;
            if (double.IsNaN(bas) || bas < 1)
                return "";
            if (_axis.LogBase != Math.Truncate(_axis.LogBase) || _axis.LogBase <= 2 || double.IsNaN(_axis.MajorUnit))
            {
                return string.Format("{0} {1}", _axis.LogBase, SuperDigits(Math.Round(Math.Log(value, _axis.LogBase))));
            }
            int pow = 0;
            while (value % bas == 0)
            {
                value /= bas;
                pow++;
            }
            return string.Format(" {0} * {1} {2}", value, bas, SuperDigits(pow));
        }

        /// <summary>
        /// Converts a value to a string using specified axis format and <see cref="IAxis.LogBase"/>.
        /// </summary>
        /// <param name="value">The value to format.</param>
        /// <returns>The formated string.</returns>
        public string FormatValue(double value)
        {
            // Formats in this order: an AxisExtension formatter if present; dates with the axis
            // format or the automatic date format; natural-log axes as "e" plus a superscript
            // exponent; "exp" on log axes via expFormat; any other format string. Any exception
            // falls back to value.ToString().
            string svalue;
            try
            {
                var axisformatter = (_axis2 != null) ? _axis2.Formatter : null;


                if (isTime)
                {
                    //for axis tick label, can't use auto format of time span
                    var fmt = string.IsNullOrEmpty(this._axis.Format) ? _defFmtTime : this._axis.Format;

                    if (axisformatter != null)
                    {
                        svalue = axisformatter.Format(fmt, DataUtils.FromOADate(value), null);
                    }
                    else
                    {
                        var d = DataUtils.FromOADate(value);
                        svalue = d.ToString(fmt);
                    }
                }
                else
                {
                    string s = _axis.Format;
                    if (axisformatter != null)
                    {
                        svalue = axisformatter.Format(s, value, null);
                    }
                    else
                    {
                        // taking in consideration a LogBase
                        if (string.IsNullOrEmpty(s) || _axis.LogBase == Math.E)
                        {
                            // rounding for log acis tick labels
                            if (_axis.LogBase == Math.E)
                            {
                                // Values at or below zero have no logarithm and get an empty
                                // label.
                                svalue = value > 0 ? "e " + SuperDigits(Math.Round(Math.Log(value))) : "";
                                
                            }
                            else
                            {
                                svalue = value.ToString();
                            }
                        }
                        else if (_axis.LogBase > 1 && s == "exp")
                        {
                            svalue = value > 0 ? expFormat(value) : "";
                        }
                        else
                        {
                            string format = s.Trim();
                            if (format.StartsWith("X") || format.StartsWith("x") || format.StartsWith("D"))
                            {
                                // Hex and decimal integer formats reject doubles, so the value is
                                // rounded to an int first. Example: 254.6 with "X" gives "FF".
                                svalue = ((int)(Math.Round(value))).ToString(s);
                            }
                            else
                                svalue = value.ToString(s);
                        }
                    }
                }
            }
            catch (Exception)
            {
                svalue = value.ToString();
            }
            return svalue;
        }

        /// <summary>
        /// The active value-to-pixel function chosen by UpdateConvert: a linear form, a logarithmic
        /// form or the custom wrapper.
        /// </summary>
        private Func<double, double> _convertFunc;

        /// <summary>
        /// Rebuilds the mapping as pixel = val0 + k·value (or k·ln value on log axes) so that min
        /// lands on one end of the axis rectangle and max on the other. Y axes grow upward unless
        /// reversed. Example: X axis, left 50, width 400, range 0..100 gives k = 4 and val0 = 50,
        /// so 25 maps to 150.
        /// </summary>
        private void UpdateConvert()
        {
            // if custom conversion specified, use it
            if(_customConvert != null)
            {
                _convertFunc = CustomConvertWrapper;
                return;
            }

            // check empty range
            var min = _axis.GetMin();
            var max = _axis.GetMax();
            // An empty range would divide by zero, so every value maps to pixel 0 instead.
            if (min == max)
            {
                val0 = 0;
                this.k = 0;
                _convertFunc = ConvertRegular;
                return;
            }

            double left = _axrect.Left;
            double width = _axrect.Width;
            double top = _axrect.Top;
            double height = _axrect.Height;

            AxisType ax = _axis.AxisType;
            double bas = _axis.LogBase;
            // A NaN or non-positive base means a linear axis. Example: Y axis, top 10, height 200,
            // range 0..100 gives k = −2 and val0 = 210, so 100 maps to 10.
            if (double.IsNaN(bas) || bas <= 0)
            {
                if (_axis.Reversed)
                {
                    if (ax == AxisType.Y)
                    {
                        this.k = (height) / (max - min);
                        val0 = top - (min * height) / (max - min);
                    }
                    else
                    {
                        this.k = -(width) / (max - min);
                        val0 = left + width + (min * width) / (max - min);
                    }
                }
                else
                {
                    if (ax == AxisType.Y)
                    {
                        this.k = -(height) / (max - min);
                        val0 = top + height + (min * height) / (max - min);
                    }
                    else
                    {
                        this.k = (width) / (max - min);
                        val0 = left - (min * width) / (max - min);
                    }
                }
                _convertFunc = ConvertRegular;
            }
            else
            {
                // The log scale uses natural logs whatever the base, because only ratios matter.
                // Example: range 1..100, left 0, width 400 gives k ≈ 86.86, so 10 maps to 200, the
                // middle.
                double fact = (Math.Log(max / min));

                if (_axis.Reversed)
                {
                    if (ax == AxisType.Y)
                    {
                        this.k = (height) / fact;
                        val0 = top - this.k * Math.Log(min);
                    }
                    else
                    {
                        this.k = -(width) / fact;
                        val0 = left + width - this.k * Math.Log(min);
                    }
                }
                else
                {
                    if (ax == AxisType.Y)
                    {
                        this.k = -(height) / fact;
                        val0 = top + height - this.k * Math.Log(min);
                    }
                    else
                    {
                        this.k = (width) / fact;
                        val0 = left - this.k * Math.Log(min);
                    }
                }
                _convertFunc = ConvertLog;
            }
        }

        /// <summary>
        /// Coefficients of the current mapping, written only by UpdateConvert.
        /// </summary>
        private double val0, k;

       
        private double ConvertRegular(double val)
        {
            return val0 + k * val;
        }

        private double ConvertLog(double val)
        {
            // Values at or below zero have no position on a log scale and give NaN, which callers
            // test before drawing.
            if (val <= 0)
            {
                return double.NaN;
            }
            return val0 + k * Math.Log(val);
        }

        /// <summary>
        /// Convert a value of data to a coordinate value.
        /// </summary>
        /// <param name="val">The value to convert.</param>
        /// <returns>Equivalent coordinate.</returns>
        /// <summary>
        /// Drops the label layout of the last render (labels, values, placed label rectangles), so the
        /// next render lays the labels out again.
        /// </summary>
        internal void Invalidate()
        {
            // Clearing the labels and values makes the next Render fall back to generated labels
            // until UpdateActualLimits supplies new ones.
            _lbls.Clear();
            _values.Clear();
            _rects.Clear();
            _hitRects.Clear();
        }

        /// <summary>
        /// Maps a data value to a pixel through the function picked by the last Layout.
        /// </summary>
        public double Convert(double val)
        {

            return _convertFunc(val);
        }

        /// <summary>
        /// Convert a coordinate value to a value of data to the axis.
        /// </summary>
        /// <param name="val">The value to convert.</param>
        /// <returns>Equivalent data value.</returns>
        public double ConvertBack(double val)
        {
           // Inverts the mapping using the final actual limits, not the animated ones, and returns
           // 0 for an empty range. Example: X axis, left 50, width 400, range 0..100 maps pixel
           // 150 back to 25.
           if(_actualMax == _actualMin)
            {
                return 0;
            }
            var left = _axrect.Left;
            var width = _axrect.Width;
            var top = _axrect.Top;
            var height = _axrect.Height;
            var fact = _actualMax - _actualMin;

            var bas = _axis.LogBase;
            var ax = _axis.AxisType;

            if(_customConvertBack !=null)
            {
                // Custom inverse conversion gets the pixel mirrored first when the axis is
                // reversed, together with the start and end pixels along the axis.
                var x = (ax == AxisType.X) ? _axrect.Left : _axrect.Top;
                var w = x + ((ax == AxisType.X) ? _axrect.Width : _axrect.Height);
                if (_axis.Reversed)
                {
                    val = w - (val - x);
                }
                return _customConvertBack(val, x, w);
            }

            if (double.IsNaN(bas))
            {
                if(_axis.Reversed)
                {
                    if (ax == AxisType.Y)
                    {
                        return _actualMin + ((val - top) * (fact)) / height;
                    }
                    else
                    {
                        return _actualMin + ((left + width - val) * (fact)) / width;
                    }
                }
                else
                {
                    if (ax == AxisType.Y)
                    {
                        return _actualMax - ((val - top) * (fact)) / height;
                    }
                    else
                    {
                        return _actualMin + ((val - left) * (fact)) / width;
                    }
                }
                
            }

            // Log inverse: k is the fraction of the axis from the min end, and the result is
            // exp(ln min + (ln max − ln min)·k), written through the base. Example: range 1..100
            // with k = 0.5 gives 10.
            double k = 0.0;
            if (_axis.Reversed)
            {
                if (ax == AxisType.Y)
                {
                    k = (val - top) / height;
                }
                else
                {
                    k = 1.0 - ((val - left) / width);
                }
            }
            else
            {
                if (ax == AxisType.Y)
                {
                    k = 1.0 - ((val - top) / height);
                }
                else
                {
                    k = ((val - left) / width);
                }
            }
            return Math.Pow(bas, (Math.Log(_actualMin) + (Math.Log(_actualMax) - Math.Log(_actualMin)) * k) / (Math.Log(bas)));
        }

        /// <summary>
        /// With RoundLimits on an AxisExtension, a limit is moved outward to a multiple of the
        /// major step. Example: with step 20, max 87 becomes 100 and min 3 becomes 0.
        /// </summary>
        private double RoundLimit(double val, double range, bool up)
        {
            var ax2 = _axis as AxisExtension;
            if (ax2 != null && ax2.RoundLimits)
            {
                double unit = CalcMajorUnit();
                if (unit == 0)
                {
                    unit = NiceTickNumber(range) * 0.1;
                }
                if (unit > 0)
                {
                    val = up ? Math.Ceiling(val / unit) * unit : Math.Floor(val / unit) * unit;
                }
            }
            return val;
        }

        /// <summary>
        /// Update and calc actual limits.
        /// </summary>
        /// <param name="dataType">Data type of plot series.</param>
        /// <param name="dataMin">Min value from data of plot series.</param>
        /// <param name="dataMax">Max value from data of plot series.</param>
        /// <param name="labels">Include the labels of plot series, if it is category type.</param>
        /// <param name="values">Include the values of plot series.</param>
        public void UpdateActualLimits(DataType? dataType, double dataMin, double dataMax, List<string> labels = null, List<double> values = null)
        {
            // Sets the limits for the next layout. The previous limits are saved for animation,
            // the data type is recorded, explicit Min/Max are preferred over the data limits and
            // rounded, empty ranges are widened, log limits are kept positive, a default date
            // format is chosen, and the label lists are reloaded, with axis custom labels
            // replacing the ones passed in.
            double dmin = _axis.GetMin();
            double dmax = _axis.GetMax();
            _oldMin = dmin;
            _oldMax = dmax;

            isTime = dataType == DataType.Date;
            isNumeric = dataType == DataType.Number;
            double min1 = _axis.Min;
            double max1 = _axis.Max;

            if (IsPolar())
            {
                // The polar angle axis defaults to 0..360 degrees instead of the data range.
                this._actualMin = DataUtils.IsValid(min1) ? min1 : 0;
                this._actualMax = DataUtils.IsValid(max1) ? max1 : 360;
            }
            else
            {
                double min0 = DataUtils.IsValid(min1) ? min1 : dataMin;
                double max0 = DataUtils.IsValid(max1) ? max1 : dataMax;
                this._actualMin = RoundLimit(min0, max0 - min0, false);
                this._actualMax = RoundLimit(max0, max0 - min0, true);
            }

            // A single-value range is widened by 0.5 on each side that is not fixed explicitly,
            // and by 0.5 on top if both are fixed. Example: data 5..5 becomes 4.5..5.5.
            if (_actualMin == _actualMax)
            {
                if (!DataUtils.IsValid(min1))
                    _actualMin -= 0.5;
                if (!DataUtils.IsValid(max1))
                    _actualMax += 0.5;
                if (_actualMin == _actualMax)
                    _actualMax += 0.5;
            }

            double bas = _axis.LogBase;
            
            // if log scale, min, max must be greater than zero
            if (bas> 0)
            {
                // Log axes need positive limits: a minimum at or below 0 becomes 1, and a maximum
                // below the minimum becomes minimum + 1.
                if (_actualMin <= 0)
                {
                    _actualMin = 1;
                }
                if (_actualMax < _actualMin)
                {
                    _actualMax = _actualMin + 1;
                }
            }

            //get the default date format
            if (isTime)
                _defFmtTime = TimeScale.SelectFormat(_actualMax, _actualMin);


            // The label lists are cleared on every call, so labels from an earlier data set do not
            // carry over.
            var customLabels = _axis.CustomLabels;
            if (customLabels != null)
            {
                this._lbls.Clear();
                this._values.Clear();

                foreach (var kv in customLabels)
                {
                    _lbls.Add(kv.Value);
                    _values.Add(kv.Key);
                }
            }
            else
            {
                this._lbls.Clear();
                if (labels != null)
                    this._lbls.AddRange(labels);

                this._values.Clear();
                if (values != null)
                    this._values.AddRange(values);
            }
        }

        internal IEnumerable<DoubleRange> DateTimeLables
        {
            get;
            set;
        }

        #region Helper functions for layout and rendering
        /// <summary>
        /// Inserts the exact maximum, then the exact minimum, at the front of both lists when
        /// LabelMax or LabelMin is set and the list does not already hold that value at the end it
        /// checks. The flags tell CreateMinors how many leading entries to skip. A null label list
        /// leaves everything unchanged.
        /// </summary>
        private void AddMinMaxLabels(List<double> vals, List<string> lbls)
        {
            if (lbls == null)
                return;

            addedMinLabel = addedMaxLabel = false;
            int last = vals.Count - 1;
            if (_axis.LabelMax)
            {
                if (vals.Count == 0 || _actualMax != vals[last])
                {
                    vals.Insert(0, _actualMax);
                    lbls.Insert(0, this.FormatValue(_actualMax));
                    addedMaxLabel = true;
                }
            }

            if (_axis.LabelMin)
            {
                if (vals.Count == 0 || _actualMin != vals[0])
                {
                    vals.Insert(0, _actualMin);
                    lbls.Insert(0, this.FormatValue(_actualMin));
                    addedMinLabel = true;
                }
            }
        }

        /// <summary>
        /// Adds up to len + 1 values start + n·delta, stopping once past the maximum. Rounding to
        /// 14 decimals removes float noise, such as 0.1·3 giving 0.30000000000000004, before
        /// formatting and equality tests.
        /// </summary>
        private void CreateLabels(double start, int len, double delta, List<double> vals, List<string> lbls)
        {
            for (int n = 0; n <= len; n++)
            {
                double val = Math.Round(start + delta * n, 14);
                if (val > _actualMax)
                    break;

                string s0 = this.FormatValue(val);
                vals.Add(val);
                lbls.Add(s0);
            }

            AddMinMaxLabels(vals, lbls);
        }
        
        /// <summary>
        /// Returns the start of the calendar unit containing dt, moved by delta units, with the
        /// time dropped; unit receives the unit number. Quarters and weeks count from January 1, so
        /// weeks are not tied to weekdays. Example: a date in May gives quarter 2, and delta 0
        /// gives April 1. Other unit values return the date unchanged with unit 0.
        /// </summary>
        private DateTime GetTimeUnit(TimeUnits mtu, DateTime dt, int delta, ref int unit)
        {
            DateTime d1 = new DateTime(dt.Year, dt.Month, dt.Day);
            unit = 0;
            switch (mtu)
            {
                case TimeUnits.Day:
                    d1 = d1.AddDays(delta);
                    unit = dt.Day;
                    break;
                case TimeUnits.Month:
                    d1 = d1.AddDays(1 - d1.Day).AddMonths(delta);
                    unit = dt.Month;
                    break;
                case TimeUnits.Quarter:
                    unit = ((d1.Month + 2) / 3);
                    d1 = d1.AddDays(1 - d1.DayOfYear).AddMonths((unit - 1 + delta) * 3);
                    break;
                case TimeUnits.Week:
                    unit = (d1.DayOfYear + 6) / 7;
                    d1 = d1.AddDays(1 - d1.DayOfYear).AddDays((unit - 1 + delta) * 7);
                    break;
                case TimeUnits.Year:
                    d1 = d1.AddDays(1 - d1.DayOfYear).AddYears(delta);
                    unit = dt.Year;
                    break;
            }

            return d1;
        }

        /// <summary>
        /// Lists calendar boundaries from the first one on or after the start day through the end
        /// of the end day, stepping by majorUnit rounded to a whole number of units and at least 1.
        /// </summary>
        private void CreateTimeValues(TimeUnits mtu, DateTime startDate, DateTime endDate,
            double majorUnit, List<DateTime> dates)
        {
            int unit = 0;
            startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day);
            endDate = new DateTime(endDate.Year, endDate.Month, endDate.Day, 23, 59, 59);
            DateTime date = this.GetTimeUnit(mtu, startDate, 0, ref unit);
            if (date < startDate)
                date = this.GetTimeUnit(mtu, date, 1, ref unit);

            while (date <= endDate)
            {
                dates.Add(date);
                // MajorUnit is rounded to a whole number of units, at least one.
                date = this.GetTimeUnit(mtu, date, Math.Max(1, (int)Math.Round(majorUnit)), ref unit);
            }
        }

        /// <summary>
        /// Builds date labels. With an explicit MajorUnit and TimeUnit they fall on calendar
        /// boundaries. Otherwise a step is chosen for at most 12 labels and values are laid out by
        /// whole years (step ≥ 365 days), whole months (≥ 30 days) or fixed tick steps. Example: a
        /// 730-day step gives labels every 2 years from the first January 1 on or after the start.
        /// </summary>
        private void CreateTimeLabels(double start, int len, List<double> vals, List<string> lbls)
        {
            var start2 = _actualMin;
            var end2 = _actualMax;
            var dt0 = DataUtils.FromOADate(_actualMin);
            var dt1 = DataUtils.FromOADate(_actualMax);
            var fmt = _axis.Format;
            var annodigits = GetAnnoNumber(this._axis.AxisType == AxisType.Y, true);
            if (annodigits > 12) annodigits = 12;
            TimeSpan dif = TimeSpan.FromDays((_actualMax - _actualMin) / annodigits);
            bool isAutoUnit = double.IsNaN(_axis.MajorUnit) || _axis.MajorUnit <= 0;

            if (!isAutoUnit && _axis.TimeUnit != TimeUnits.None)
            {
                List<DateTime> dates = new List<DateTime>();
                CreateTimeValues(_axis.TimeUnit, dt0, dt1, _axis.MajorUnit, dates);
                foreach (DateTime date in dates)
                {
                    double val0 = DataUtils.ToOADate(date);
                    vals.Add(val0);
                    lbls.Add(FormatValue(val0));
                }

                // add min and max labels
                AddMinMaxLabels(vals, lbls);
                return;
            }

             
            // An explicit MajorUnit is read as a number of days when no TimeUnit is given.
            TimeSpan diff = isAutoUnit ? TimeScale.SelectDifference(dif, fmt) : TimeSpan.FromDays(_axis.MajorUnit);
            if (string.IsNullOrEmpty(fmt))
            {
                fmt = _defFmtTime;
            }

            long ticks0 = (long)diff.Ticks;

            double t0 = TimeScale.CheckMinimalLimit(start2, diff.TotalDays, false);
            if (!double.IsNaN(t0))
            {
                start2 = t0;
            }

            double t1 = TimeScale.CheckMinimalLimit(end2, diff.TotalDays, true);
            if (!double.IsNaN(t1))
            {
                end2 = t1;
            }

            DateTime dt00 = DataUtils.FromOADate(start2);
            DataUtils.FromOADate(end2);

            if (diff.TotalDays >= 365 & isAutoUnit)
            {
                // if year
                dt00 = new DateTime(dt0.Year, 1, 1);
                if (dt00 < dt0)
                {
                    dt00 = dt00.AddYears(1);
                }
                // The year step is the step in whole 365-day years; a 400-day step gives 1.
                int step2 = (int)(diff.TotalDays / 365);
                for (DateTime dt = dt00; dt <= dt1; dt = dt.AddYears(step2))
                {
                    double val0 = DataUtils.ToOADate(dt);
                    vals.Add(val0);
                    lbls.Add(FormatValue(val0));
                }
            }
            else if (diff.TotalDays >= 30 & isAutoUnit)
            {
                // if month
                dt00 = new DateTime(dt0.Year, dt0.Month, 1);
                if (dt00 < dt0)
                {
                    dt00 = dt00.AddMonths(1);
                }
                int step2 = (int)(diff.TotalDays / 30);
                for (DateTime dt = dt00; dt <= dt1; dt = dt.AddMonths(step2))
                {
                    double val0 = DataUtils.ToOADate(dt);
                    vals.Add(val0);
                    lbls.Add(FormatValue(val0));
                }
            }
            else
            {
                // if year, month, day
                long del = ticks0;
                // The fixed-step start jumps forward by the whole number of steps that fit before
                // the first visible date, so the loop does not walk through every step before it.
                long delta3 = (long)(((dt0 - dt00).Ticks));
                if (delta3 > del)
                {
                    // move to the start position
                    dt00 = dt00.AddTicks(((long)(Math.Floor(((double)(delta3 / del))))) * del);
                }

                // fill out values
                for (; dt00 <= dt1; dt00 = dt00.AddTicks(del))
                {
                    // Steps before the minimum date are skipped; labels start at the first step on
                    // or after it.
                    if (dt00 >= dt0)
                    {
                        double val0 = DataUtils.ToOADate(dt00);
                        vals.Add(val0);
                        lbls.Add(FormatValue(val0));
                    }
                }
            }

            // add min and max labels
            AddMinMaxLabels(vals, lbls);
        }

        /// <summary>
        /// Builds log-scale values as power·(1 + cycle·delta) over every power from floor to
        /// ceiling of the limits' logs, keeping those inside min..max. The first kept value goes to
        /// the front of the list. For labels with unit 2 and base 10 the multipliers are 1, 3, 5, 7
        /// and 9. When more candidates exist than fit on the axis, increment skips cycles: with 25
        /// candidates and room for 10, it becomes 3, giving 1 and 7.
        /// </summary>
        private void CreateLogLabels(double min, double max, double unit, List<double> vals, List<string> lbls, bool isLabels)
        {
            double loga = _axis.LogBase;
            double lln = Math.Log(loga);
            double low0 = Math.Floor(Math.Log(min) / lln);

            double hi0 = Math.Ceiling(Math.Log(max) / lln);

            double delta = loga;
            bool isAllMinors = true;
            if (unit > 0)
            {
                isAllMinors = false;
                delta = unit;
            }
            // Estimated candidate count, compared with how many labels fit. Example: powers 0..4
            // with base 10 and unit 2 give 5·10/2 = 25.
            double end = (hi0 - low0 + 1) * loga / delta;
            //delta is always less than loga 
            if (delta > loga)
                delta = loga;

            // A fractional base allows only the powers themselves.
            if (Math.Truncate(loga) != loga)
            {
                isAllMinors = false;
                delta = loga;
            }
            int increment = 1;
            if (isLabels)
            {
                //condition Math.Truncate(loga) == loga - shows log axis - we must do something if the step between digits is bigger than height 
                double digitHeight = this.GetAnnoNumber(this.IsVertical(), false);
                // Number of labels that fit along the axis, without the cap of 10.
                if (end > digitHeight)
                {
                    increment = (int)Math.Floor(end / digitHeight + 1);
                }
            }
            else if (isAllMinors)
            {
                delta = 1;
            }
            else if (Math.Truncate(loga) == loga)
            {
                // For minors on a whole-number base, a unit above 1 is read as a number of
                // divisions per power: unit 2 gives delta 0.5.
                if (unit > 1)
                {
                    delta = 1.0 / unit;
                }
                else
                  delta = unit; 
            }

            // tickValues should include all pow(logation, n) and some cycles between them
            bool isMajor = true;
            for (double i = low0; i <= hi0; i++)
            {
                double val0 = Math.Pow(loga, i);
                int cycle = 0;

                while (cycle * delta < loga - 1)
                {
                    double val1 = val0 * (1 + cycle * delta);

                    if (val1 >= min && val1 <= max)
                    {
                        if (isMajor)
                        {
                            isMajor = false;
                            vals.Insert(0, val1);
                            if (lbls != null)
                            {
                                lbls.Insert(0, FormatValue(val1));
                            }
                        }
                        else
                        {
                            vals.Add(val1);
                            if (lbls != null)
                            {
                                lbls.Add(FormatValue(val1));
                            }
                        }
                    }

                    cycle += increment;
                }
            }

            AddMinMaxLabels(vals, lbls);
        }

        /// <summary>
        /// Draws minor ticks between the major values, skipping leading min/max entries added by
        /// AddMinMaxLabels. The spacing is MinorUnit, or half the major step (MajorUnit or the gap
        /// between the first two majors). Date axes with a TimeUnit get midpoints between majors or
        /// calendar minors. Otherwise the spacing is walked down and up from the first major,
        /// leaving out exact major values.
        /// </summary>
        private void CreateMinors(IRenderEngine engine, List<double> vals, bool isVert, bool isNear, bool isCategory)
        {
            int add = (addedMinLabel ? 1 : 0) + (addedMaxLabel ? 1 : 0);
            if (vals != null && vals.Count > add)
            {

                double unit = _axis.MajorUnit;
                double delta = 0.0;
                if ((double.IsNaN(unit) || unit <= 0))
                {
                    if (vals.Count > add)
                    {
                        if (add + 1 < vals.Count)
                            delta = vals[add + 1] - vals[add];
                    }
                }
                else if (!double.IsNaN(unit))
                    delta = unit;

                double minorunit = double.IsNaN(_axis.MinorUnit) || _axis.MinorUnit <= 0 ? delta * 0.5 : _axis.MinorUnit;

                // A zero spacing would loop forever, so nothing is drawn.
                if (minorunit == 0)
                    return;

                List<double> ticks = new List<double>();
                
                if (isTime && !double.IsNaN(_axis.MajorUnit) && _axis.MajorUnit > 0 && _axis.TimeUnit != TimeUnits.None)
                {
                    if (double.IsNaN(_axis.MinorUnit) || _axis.MinorUnit <= 0)
                    {
                        if (add + 1 < vals.Count)
                        {
                            // Without a MinorUnit, date minors are the midpoints between majors
                            // plus one half step before the first and after the last, each kept
                            // only inside the limits. Example: majors 10, 20 and 30 give 5, 15, 25
                            // and 35.
                            double delta0 = (vals[add + 1] - vals[add]) / 2;
                            if (vals[add] - delta0 > _actualMin)
                                ticks.Add(vals[add] - delta0);
                            add++;
                            for (; add < vals.Count; add++)
                            {
                                delta0 = (vals[add] + vals[add - 1]) / 2;
                                ticks.Add(delta0);
                            }
                            // After the loop, delta0 holds the last midpoint, so this gives the
                            // last major plus half a step: 30 − 25 + 30 = 35.
                            delta0 = vals[add - 1] - delta0 + vals[add - 1];
                            if (delta0 < _actualMax)
                                ticks.Add(delta0);
                        }
                    }
                    else if (_axis.MinorUnit < _axis.MajorUnit && _axis.MinorUnit == (int)_axis.MinorUnit)
                    {
                        DateTime d0 = DataUtils.FromOADate(_actualMin);
                        DateTime d1 = DataUtils.FromOADate(_actualMax);
                        List<DateTime> minors = new List<DateTime>();
                        CreateTimeValues(_axis.TimeUnit, d0, d1, _axis.MinorUnit, minors);
                        foreach (var dt in minors)
                        {
                            double val0 = DataUtils.ToOADate(dt);
                            if (!vals.Contains(val0))
                                ticks.Add(val0);
                        }
                    }

                    this.RenderMinors(engine, ticks, isVert, isNear);

                }
                else
                {
                    double start = double.NaN;
                    if (vals.Count > add)
                    {
                        start = vals[add];
                    }
                    else if (double.IsNaN(unit))
                    {
                        start = Math.Floor(_actualMin / minorunit) * minorunit;
                    }
                    else
                    {
                        start = Math.Floor(_actualMin / unit) * unit;
                    }

                    int count = 0;
                    // The walk down stops at the minimum, and both walks stop once MAX_MINOR ticks
                    // are collected. Example: majors 0, 10, 20 with spacing 5 on 0..20 give 5 and
                    // 15.
                    for (double val0 = start; val0 > _actualMin && ((count = ticks.Count) < MAX_MINOR);)
                    {
                        if (vals.IndexOf(val0) == -1)
                        {
                            ticks.Add(val0);
                        }
                        val0 = val0 - minorunit;
                    }

                    for (double val0 = start + minorunit; val0 < _actualMax && ((count = ticks.Count) < MAX_MINOR);)
                    {
                        if (vals.IndexOf(val0) == -1)
                        {
                            ticks.Add(val0);
                        }
                        else if (isCategory && !double.IsNaN(unit))
                        {
                            // When isCategory is set, a major position that is not a multiple of
                            // MajorUnit still gets a minor tick.
                            if ((val0 % unit) != 0)
                                ticks.Add(val0);
                        }

                        val0 = val0 + minorunit;
                    }
                    RenderMinors(engine, ticks, isVert, isNear);
                }

            }
        }

        /// <summary>
        /// Draws minor ticks and minor grid lines at the given values, using the same
        /// outside/inside/cross tick geometry as the majors. With no minor tick marks, only grid
        /// lines are drawn. Ticks use the axis style without dashes, and grid lines use the
        /// MinorGrid style.
        /// </summary>
        private void RenderMinors(IRenderEngine engine, List<double> ticks, bool isVert, bool isNear)
        {
            double tick = _axis.TickLength;
            double tsgn = _TICK_WIDTH;
            TickMark mtm = _axis.MinorTickMarks;
            bool bTicks = true;
            if (mtm == TickMark.Outside)
            {
                tsgn = _TICK_WIDTH;
            }
            else if (mtm == TickMark.Inside)
            {
                tsgn = -_TICK_WIDTH;
            }
            else if (mtm == TickMark.Cross)
            {
                tsgn = 0;
            }
            else
            {
                tsgn = _TICK_WIDTH;
                bTicks = false;
            }
            double tickSide0 = 0.5 * (tsgn - 1) * tick;
            double tickSide1 = 0.5 * (1 + tsgn) * tick;

            // render ticks + grid
            int len = ticks != null ? ticks.Count : 0;
            
            bool bGrid = _axis.MinorGrid;
            
            _Rect rc = this._plotrect;
            _Style prevstyle = ((IStyleProvider)_axis).GetStyle(null);
            _Style minorGridStyle = ((IStyleProvider)_axis).GetStyle("MinorGrid");
            for (int i = 0; i < len; i++)
            {
                if (isVert)
                {
                    double y = Convert(ticks[i]);
                    if (bTicks)
                    {

                        engine.SetStrokePattern(null);
                        engine.SetStroke(prevstyle.Stroke);
                        engine.SetStrokeThickness(prevstyle.StrokeThickness);
                        if (isNear)
                        {
                            engine.DrawLine(
                                _axrect.Right - tickSide0, y,
                                _axrect.Right - tickSide1, y
                                );
                        }
                        else
                        {
                            engine.DrawLine(
                                _axrect.Left + tickSide0, y,
                                _axrect.Left + tickSide1, y
                                );
                        }
                    }
                    if (bGrid)
                    {
                        engine.SetStroke(minorGridStyle.Stroke);

                        engine.SetStrokeThickness(minorGridStyle.StrokeThickness);
                        engine.SetStrokePattern(minorGridStyle.StrokePattern);
                        engine.DrawLine(rc.Left, y, rc.Right, y);
                    }
                }
                else
                {
                    double x = Convert(ticks[i]);
                    if (bTicks)
                    {
                        engine.SetStrokePattern(null);
                        engine.SetStroke(prevstyle.Stroke);
                        engine.SetStrokeThickness(prevstyle.StrokeThickness);
                        if (isNear)
                        {
                            engine.DrawLine(
                                x, _axrect.Top + tickSide0,
                                x, _axrect.Top + tickSide1
                                );
                        }
                        else
                        {
                            engine.DrawLine(
                                x, _axrect.Bottom - tickSide0,
                                x, _axrect.Bottom - tickSide1
                                );
                        }
                    }
                    if (bGrid)
                    {
                        engine.SetStroke(minorGridStyle.Stroke);

                        engine.SetStrokeThickness(minorGridStyle.StrokeThickness);
                        engine.SetStrokePattern(minorGridStyle.StrokePattern);
                        engine.DrawLine(x, rc.Top, x, rc.Bottom);
                    }
                }
            }

        }

        /// <summary>
        /// Draws one label and reports whether it appeared. Trim shortens it to _wlbl with an
        /// ellipsis and keeps the full text, WordWrap wraps it to _wlbl, and Auto passes
        /// TestIntersection so RenderText can refuse overlapping text. A label counts as drawn when
        /// RenderText returns a non-empty width.
        /// </summary>
        private bool RenderLabel(IRenderEngine engine, double val, string text, _Point pos, int ha, int va, string fullName = null)
        {
            bool ret = false;
            if (!string.IsNullOrEmpty(text))
            {

                _Rect r;
                if (_axis.OverlappingLabels == OverlappingLabels.Trim && _wlbl > 0)
                {
                    if (string.IsNullOrEmpty(fullName))
                        fullName = text;
                    text = RenderUtils.Compact(engine, text, _wlbl, EllipsisFormat.End);
                    r = RenderUtils.RenderText(engine, text, pos, ha, va, LabelVertical);
                }
                else if (_axis.OverlappingLabels == OverlappingLabels.WordWrap && _wlbl > 0)
                {
                    text = RenderUtils.Wrap(engine, text, _wlbl);
                    r = RenderUtils.RenderText(engine, text, pos, ha, va, LabelVertical);
                }
                else
                {
                    r = _axis.OverlappingLabels == OverlappingLabels.Auto
                        ? RenderUtils.RenderText(engine, text, pos, ha, va, null, null, TestIntersection, LabelVertical)
                        : RenderUtils.RenderText(engine, text, pos, ha, va, LabelVertical);
                }

                if (r.Width > 0)
                {
                    // The stored rectangle is 2 px wider on each side, so later labels need a
                    // small gap to pass TestIntersection. Example: a 30 px label blocks 34 px.
                    r.Left -= 2;
                    r.Width += 4;
                    _rects.Add(r);
                    ret = true;

                    // The full text is recorded with the drawn rectangle only when the visible
                    // text differs, so HitTestLabels can show it.
                    if (!string.IsNullOrEmpty(fullName) && fullName != text)
                    {
                        AddAxisLabel(fullName, r);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// True when the perpendicular axis reports annotations at the shared corner: for a left
        /// vertical axis, a horizontal axis at Bottom or Auto; for a top horizontal axis, a
        /// vertical axis at Left or Auto. Render uses it to drop the label at that corner.
        /// </summary>
        private bool IsHeader(bool isVertical, bool isNear)
        {
            bool ret = false;
            if (isVertical)
            {
                IAxis hAx = _axis.Chart.AxisX;
                if (isNear)
                {
                    if (hAx.Position == Position.Bottom || hAx.Position == Position.Auto)
                    {
                        ret = AxisHelper.GetAnnotationFlag(hAx);
                    }
                }
            }
            else
            {
                IAxis vAx = _axis.Chart.AxisY;
                if (!isNear)
                {
                    if (vAx.Position == Position.Left || vAx.Position == Position.Auto)
                    {
                        ret = AxisHelper.GetAnnotationFlag(vAx);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// True when the rectangle touches none of the labels placed so far in this pass.
        /// </summary>
        private bool TestIntersection(_Rect rect)
        {
            for (int i = 0, cnt = _rects.Count; i < cnt; i++)
            {
                if (_rects[i].Intersect(rect))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Estimates, without a layout, whether category labels would collide on an axis w pixels
        /// long. It places each visible label linearly and reports overlap when its distance from
        /// the previous position is less than its own width plus 12. Example: 10 categories over
        /// 300 px are 33.3 px apart, so a 25 px label needs 37 and overlaps.
        /// </summary>
        private bool IsOverlapped(IRenderEngine engine, double w)
        {
            List<string> lbls = _lbls;
            if (lbls != null && lbls.Count > 0)
            {
                int cnt = lbls.Count;
                List<double> vals = _values != null && _values.Count == cnt ? _values : null;
                double p = 0;
                for (int i = 0; i < cnt; i++)
                {
                    double value = vals != null ? vals[i] : i;
                    if (value >= _actualMin && value <= _actualMax)
                    {
                        double x = w * (value - _actualMin) / (_actualMax - _actualMin);
                        _Size sz = engine.MeasureString(lbls[i]);
                        if (i > 0 && Math.Abs(x - p) < sz.Width + 2 * 4 + 4)
                        {
                            return true;
                        }

                        p = x;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the major step in order of preference: an explicit MajorUnit, a histogram bin
        /// width, or an automatic nice step for about as many labels as fit. Example: range 100
        /// with 10 labels gives maj0 = 10 and precision −1, so NiceNumber(20, 1) gives 20, which is
        /// kept since it is not below 10.
        /// </summary>
        private double CalcMajorUnit()
        {
            double mu = _axis.MajorUnit;
            if (double.IsNaN(mu) || mu <= 0)
            {
                // if binwidth existed, majorunit should be equal to binwidth .
                var bw = GetBinWidth();
                if (!double.IsNaN(bw))
                {
                    mu = bw;
                }
                else
                {
                    double range = ActualMax - ActualMin;
                    double pr = NicePrecision(range);
                    double maj0 = range / GetAnnoNumber(this._axis.AxisType == AxisType.Y, true);
                    mu = NiceNumber(2 * maj0, -pr, true);
                    // If the rounded candidate is smaller than the raw step, the ceiling variants
                    // are tried, so the step is never below what the labels need.
                    if (mu < maj0)
                    {
                        mu = NiceNumber(maj0, -pr + 1, false);
                    }

                    if (mu < maj0)
                    {
                        mu = NiceTickNumber(maj0);
                    }
                }
            }

            return mu;
        }

        /// <summary>
        /// Gets the first histogram series of the chart, if any.
        /// </summary>
        /// <returns></returns>
        private IHistogramSeries HistogramSeries()
        {
            ISeries ser = _axis.Chart.Series.FirstOrDefault(s => RenderUtils.IsHistogram(s.ChartType));
            if (ser != null)
            {
                return ser as IHistogramSeries;
            }

            return null;
        }

        /// <summary>
        /// Only the value axis of a histogram has a bin width: X in an unrotated chart or Y in a
        /// rotated one. It comes from the first histogram series, or from the chart's
        /// HistogramBinWidth option when the chart type itself is Histogram.
        /// </summary>
        private double GetBinWidth()
        {
            double bw = double.NaN;

            if (_axis.AxisType == AxisType.X ^ _axis.Chart.IsRotated())
            {
                var hisSer = _axis.Chart.Series.FirstOrDefault(s => RenderUtils.IsHistogram(s.ChartType)) as IHistogramSeries;
                if (hisSer != null)
                {
                    bw = hisSer.BinWidth;
                }
                else if (_axis.Chart.ChartType == C1.Chart.ChartType.Histogram)
                {
                    bw = AxisHelper.GetOptionOrDefault<double>(_axis.Chart, "HistogramBinWidth", double.NaN);
                }
            }

            return bw;
        }

        /// <summary>
        /// Rounds |x| up to 1, 2, 5 or 10 times a power of ten. Example: 73 gives 100, and 0.034
        /// gives 0.05.
        /// </summary>
        private double NiceTickNumber(double x)
        {
            if (x == 0)
            {
                return 0;
            }

            if (x < 0)
            {
                x = -x;
            }

            double exp = Math.Floor(Math.Log10(x));
            double f = x / Math.Pow(10, exp);
            double

                nf = 10;
            if (f <= 1)
            {
                nf = 1;
            }
            else if (f <= 2)
            {
                nf = 2;
            }
            else if (f <= 5)
            {
                nf = 5;
            }

            return nf * Math.Pow(10, exp);
        }

        /// <summary>
        /// Returns how many labels fit along the axis: the axis length divided by the label size,
        /// at least 1 and capped at 10 when limit is true. When the label size or axis length is
        /// unknown it returns 10. Example: 400 px with 60 px labels gives 6.
        /// </summary>
        private double GetAnnoNumber(bool isVert, bool limit = true)
        {
            double len0 = isVert ? _annoSize.Height : _annoSize.Width;
            double len1 = isVert ? _axrect.Height : _axrect.Width;
            if (len0 > 0 && len1 > 0)
            {
                double ret = Math.Floor(len1 / len0);
                if (ret <= 0)
                    ret = 1;

                if (!limit)
                    return ret; 
   
                return Math.Min(ret, 10);
            }
            return 10;
        }

        /// <summary>
        /// Returns the decimal count used to round limit labels, read as digits after the point.
        /// Negative results are treated as 0 by the callers. Example: range 0.5 gives 2, and range
        /// 5 gives 0.
        /// </summary>
        private double NicePrecision(double range)
        {
            if (range <= 0 || double.IsNaN(range))
                return 0;

            double exp = Math.Log10(range);
            double sign = exp >= 0 ? Math.Floor(exp) : Math.Ceiling(exp);
            if (range / Math.Pow(10, sign) < 3)
            {
                sign = -sign + 1;
                if (range / Math.Pow(10, sign) < 3)
                {
                    sign++;
                }
            }

            return sign;
        }

        /// <summary>
        /// Scales x to the given power of ten and snaps it to 1, 2, 4, 5 or 10. In round mode the
        /// nearest step wins; otherwise the next step up. Example with exponent 1: 35 rounds to 40,
        /// and 20 gives 20 either way.
        /// </summary>
        private double NiceNumber(double x, double exp, bool round)
        {
            if (x == 0)
            {
                return 0;
            }

            if (x < 0)
            {
                x = -x;
            }

            double f = x / Math.Pow(10, exp);
            double nf = 10;
            if (round)
            {
                if (f < 1.5)
                {
                    nf = 1;
                }
                else if (f < 3)
                {
                    nf = 2;
                }
                else if (f < 4.5)
                {
                    nf = 4;
                }
                else if (f < 7)
                {
                    nf = 5;
                }
            }
            else
            {
                if (f <= 1)
                {
                    nf = 1;
                }
                else if (f <= 2)
                {
                    nf = 2;
                }
                else if (f <= 5)
                {
                    nf = 5;
                }
            }

            return nf * Math.Pow(10, exp);
        }

        /// <summary>
        /// Only the angle (X) axis of a polar radar chart uses the 0..360 default limits.
        /// </summary>
        private bool IsPolar()
        {
            return _axis.AxisType == AxisType.X && _axis.Chart is IRadarChart
                   && ((IRadarChart)_axis.Chart).IsPolar;
        }

        private Func<double, double, double, double> _customConvert;
        private Func<double, double, double, double> _customConvertBack;

        /// <summary>
        /// Installs custom forward and inverse conversions. The forward one takes effect at the
        /// next Layout, through UpdateConvert; the inverse one is used by ConvertBack immediately.
        /// </summary>
        public void SetCustomConversion(Func<double, double, double, double> convert,
            Func<double, double, double, double> convertBack)
        {
            _customConvert = convert;
            _customConvertBack = convertBack;
        }

        /// <summary>
        /// Gets the values returned by axis. 
        /// </summary>
        public List<double> GetValues()
        {
            // Category axes with no explicit values are given positions 0..n−1, matching the
            // indices Render uses.
            if (_values.Count == 0 && _lbls.Count > 0)
            {
                List<double> values = new List<double>();
                for (int i = 0; i < _lbls.Count; i++)
                    values.Add(i);
                return values;
            }

            return _values;
        }

        /// <summary>
        /// Calls the custom conversion with the axis rectangle bounds and mirrors the result for
        /// reversed axes. Example: X axis from 0 to 100 with result 30 gives 70 when reversed.
        /// </summary>
        double CustomConvertWrapper(double val)
        {
            if (_axis.AxisType == AxisType.X)
            {
                if (_axis.Reversed)
                {
                    return _axrect.Right - (_customConvert(val, _axrect.Left, _axrect.Right) - _axrect.Left);
                }
                return  _customConvert(val, _axrect.Left, _axrect.Right);
            }
            
            if (_axis.Reversed)
            {
                return _axrect.Bottom - (_customConvert(val, _axrect.Top, _axrect.Height) - _axrect.Top);
            }
            return _customConvert(val, _axrect.Top, _axrect.Height);
            
        }


        /// <summary>
        /// Builds numeric-key labels from a data source and caches them until the source or binding
        /// changes. A binding of the form "valueField,titleField" reads each item's value (dates
        /// become day numbers) and title. Otherwise each item's text is stored at its index.
        /// Duplicate keys make Dictionary.Add throw. An empty result returns null.
        /// </summary>
        private Dictionary<double, string> GetCustomLabels(IEnumerable itemsSource, string binding)
        {
            if (_itemsSource != itemsSource || _binding != binding)
            {
                _binding = binding;
                _itemsSource = itemsSource;
                _labels = null;


                var itm = itemsSource;
                if (itm != null)
                {
                    var bnd = binding;
                    var isstr = itm is IList<string>;

                    if (!string.IsNullOrEmpty(bnd) && !isstr)
                    {
                        string[] flds = bnd.Split(',');
                        if (flds.Length >= 2)
                        {
                            if (this._labels == null)
                            {
                                this._labels = new Dictionary<double, string>();
                            }

                            string fldVal = flds[0];
                            string fldTit = flds[1];
                            foreach (var item in itm)
                            {
                                object val = DataUtils.GetValue(item, fldVal);
                                if (val is DateTime)
                                {
                                    val = DataUtils.ToOADate((DateTime)val);
                                }

                                if (val is double || val is float || val is int || val is long || val is short)
                                {
                                    var tit = DataUtils.GetValue(item, fldTit) as string;
                                    if (tit != null)
                                    {
                                        this._labels.Add(System.Convert.ToDouble(val), tit);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (this._labels == null)
                        {
                            this._labels = new Dictionary<double, string>();
                        }

                        int i = 0;
                        foreach (var item in itm)
                        {
                            this._labels.Add(i++, item.ToString());
                        }
                    }

                }
            }

            if (_labels != null && _labels.Count > 0)
                return _labels;
            return null;
        }

        /// <summary>
        /// An explicitly assigned dictionary wins. Otherwise labels come from the axis ItemsSource
        /// and Binding through the cache.
        /// </summary>
        public Dictionary<double, string> CustomLabels
        {
            get
            {
                if (_customLabels != null)
                    return _customLabels;

                return GetCustomLabels(_axis.ItemsSource, _axis.Binding);
            }
            set
            {
                _customLabels = value;
            }
        }

        #endregion

        /// <summary>
        /// Returns the _hitRects index of the first group button that contains the point, or −1 if
        /// none does.
        /// </summary>
        internal int HitTest(double x, double y)
        {
            if (_hitRects != null || _hitRects.Count > 0)
            {
                for (int i = 0; i < _hitRects.Count; ++i)
                {
                    if (_hitRects[i] != null)
                    {
                        if ((_hitRects[i]).Value.Contains(x, y))
                        {
                            return i;
                        }
                    }
                }
            }

            return -1;
        }

        bool LabelVertical { get; set; }

        /// <summary>
        /// NaN when the axis is not an AxisExtension, which makes layout and title drawing use the
        /// default orientation.
        /// </summary>
        double TitleAngle
        {
            get
            {
                if (_axis2 == null)
                    return double.NaN;
                return _axis2.TitleAngle;
            }
        }

        /// <summary>
        /// Returns the first recorded label whose rectangle contains the point, or null. Only
        /// labels that were shortened or wrapped during the last Render are recorded.
        /// </summary>
        public AxisLabel HitTestLabels(double x, double y)
        {
            AxisLabel result = null;
            foreach (var axisLabel in axisLabels)
            {
                if (axisLabel.Rect.Contains(x, y))
                {
                    result = axisLabel;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Labels recorded during the current pass with their full text, cleared at the start of
        /// each Render.
        /// </summary>
        private List<AxisLabel> axisLabels = new List<AxisLabel>();
        private void ClearAxisLabels()
        {
            axisLabels.Clear();
        }

        private void AddAxisLabel(String label, _Rect rect)
        {
            axisLabels.Add(new AxisLabel() { Label = label, Rect = rect });
        }
    }
}
