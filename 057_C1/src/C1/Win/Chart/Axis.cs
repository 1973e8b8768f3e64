using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using C1.Chart;

namespace C1.Win.Chart
{
    /// <summary>
    /// Represents a chart axis: its settings and styles. Range, scale, layout and drawing are done by its
    /// <see cref="AxisRenderer"/>.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Axis : IAxis, IStyleProvider, AxisExtension
    {
        internal const int DefaultTickLength = 5;
        internal int _tickLength = DefaultTickLength;

        readonly AxisRenderer _renderer;
        IChart _chart;
        AxisType _axisType;
        Position _position = Position.Auto;
        double _min = double.NaN, _max = double.NaN, _majorUnit = double.NaN, _minorUnit = double.NaN;
        double _logBase = double.NaN, _origin = double.NaN, _labelAngle = double.NaN, _titleAngle = double.NaN;
        bool _labelMin, _labelMax;
        AxisLabelAlignment _groupTitleAlignment;
        bool _reversed, _labels = true, _axisLine = true, _majorGrid, _minorGrid, _roundLimits;
        TickMark _majorTickMarks = TickMark.Outside, _minorTickMarks = TickMark.None;
        int _tickLengthValue = DefaultTickLength;
        string _title, _format, _binding, _groupNames, _groupItemsPath, _plotAreaName;
        AxisLabelAlignment _labelAlignment;
        OverlappingLabels _overlappingLabels;
        int _staggeredLines = 1, _groupVisibilityLevel;
        AxisGroupSeparator _groupSeparator;
        TimeUnits _timeUnit;
        IEnumerable _itemsSource;
        ICustomFormatter _formatter;
        IAxisGroupProvider _groupProvider;
        Dictionary<double, string> _customLabels;

        readonly ChartStyle _style = new ChartStyle();
        readonly ChartStyle _titleStyle = new ChartStyle();
        readonly ChartStyle _groupStyle = new ChartStyle();
        readonly ChartStyle _majorGridStyle = new ChartStyle();
        readonly ChartStyle _minorGridStyle = new ChartStyle();

        /// <summary>
        /// Initializes a new instance of the <see cref="Axis"/> class.
        /// </summary>
        public Axis()
        {
            _renderer = new AxisRenderer(this);
            PropertyChangedEventHandler redraw = (s, e) => Invalidate();
            _style.PropertyChanged += redraw;
            _titleStyle.PropertyChanged += redraw;
            _groupStyle.PropertyChanged += redraw;
            _majorGridStyle.PropertyChanged += redraw;
            _minorGridStyle.PropertyChanged += redraw;
        }

        /// <summary>
        /// Initializes a new axis of the given type and position (a secondary axis of a series).
        /// </summary>
        public Axis(AxisType axisType, Position position) : this()
        {
            _axisType = axisType;
            _position = position;
        }

        void Invalidate()
        {
            (_chart as FlexChartBase)?.Redraw();
        }

        void Set<T>(ref T field, T value)
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                Invalidate();
            }
        }

        #region settings

        /// <summary>Gets or sets the chart that owns the axis.</summary>
        [Browsable(false)]
        public IChart Chart { get { return _chart; } set { _chart = value; } }

        /// <summary>Gets or sets the axis type (x or y).</summary>
        [Browsable(false)]
        public AxisType AxisType { get { return _axisType; } set { Set(ref _axisType, value); } }

        /// <summary>Gets or sets the chart type the axis serves (columns put category labels between ticks).</summary>
        [Browsable(false)]
        public ChartType? ChartType { get { return _renderer.ChartType; } set { _renderer.ChartType = value; } }

        /// <summary>Gets or sets the axis position.</summary>
        [DefaultValue(Position.Auto)]
        public Position Position { get { return _position; } set { Set(ref _position, value); } }

        /// <summary>Gets or sets the minimum (NaN for automatic).</summary>
        [DefaultValue(double.NaN)]
        public double Min { get { return _min; } set { Set(ref _min, value); } }

        /// <summary>Gets or sets the maximum (NaN for automatic).</summary>
        [DefaultValue(double.NaN)]
        public double Max { get { return _max; } set { Set(ref _max, value); } }

        /// <summary>Gets or sets whether the minimum gets a label of its own.</summary>
        [DefaultValue(false)]
        public bool LabelMin { get { return _labelMin; } set { Set(ref _labelMin, value); } }

        /// <summary>Gets or sets whether the maximum gets a label of its own.</summary>
        [DefaultValue(false)]
        public bool LabelMax { get { return _labelMax; } set { Set(ref _labelMax, value); } }

        /// <summary>Gets or sets whether the axis runs from max to min.</summary>
        [DefaultValue(false)]
        public bool Reversed { get { return _reversed; } set { Set(ref _reversed, value); } }

        /// <summary>Gets or sets the base of a logarithmic axis (NaN for linear).</summary>
        [DefaultValue(double.NaN)]
        public double LogBase { get { return _logBase; } set { Set(ref _logBase, value); } }

        /// <summary>Gets or sets the distance between major ticks (NaN for automatic).</summary>
        [DefaultValue(double.NaN)]
        public double MajorUnit { get { return _majorUnit; } set { Set(ref _majorUnit, value); } }

        /// <summary>Gets or sets the distance between minor ticks (NaN for automatic).</summary>
        [DefaultValue(double.NaN)]
        public double MinorUnit { get { return _minorUnit; } set { Set(ref _minorUnit, value); } }

        /// <summary>Gets or sets the value on the other axis where this axis crosses it (NaN for the edge).</summary>
        [DefaultValue(double.NaN)]
        public double Origin { get { return _origin; } set { Set(ref _origin, value); } }

        /// <summary>Gets or sets the axis title.</summary>
        [DefaultValue(null)]
        public string Title { get { return _title; } set { Set(ref _title, value); } }

        /// <summary>Gets or sets the format string of the labels.</summary>
        [DefaultValue(null)]
        public string Format { get { return _format; } set { Set(ref _format, value); } }

        /// <summary>Gets or sets a function that formats the labels.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICustomFormatter Formatter { get { return _formatter; } set { Set(ref _formatter, value); } }

        /// <summary>Gets or sets whether the labels are shown.</summary>
        [DefaultValue(true)]
        public bool Labels { get { return _labels; } set { Set(ref _labels, value); } }

        /// <summary>Gets or sets the rotation of the labels in degrees (NaN for automatic).</summary>
        [DefaultValue(double.NaN)]
        public double LabelAngle { get { return _labelAngle; } set { Set(ref _labelAngle, value); } }

        /// <summary>Gets or sets the rotation of the title in degrees (NaN for automatic).</summary>
        [DefaultValue(double.NaN)]
        public double TitleAngle { get { return _titleAngle; } set { Set(ref _titleAngle, value); } }

        /// <summary>Gets or sets the alignment of the labels.</summary>
        public AxisLabelAlignment LabelAlignment { get { return _labelAlignment; } set { Set(ref _labelAlignment, value); } }

        /// <summary>Gets or sets the alignment of the group titles.</summary>
        public AxisLabelAlignment GroupTitleAlignment { get { return _groupTitleAlignment; } set { Set(ref _groupTitleAlignment, value); } }

        /// <summary>Gets or sets how overlapping labels are handled.</summary>
        public OverlappingLabels OverlappingLabels { get { return _overlappingLabels; } set { Set(ref _overlappingLabels, value); } }

        /// <summary>Gets or sets the number of rows of staggered labels.</summary>
        [DefaultValue(1)]
        public int StaggeredLines { get { return _staggeredLines; } set { Set(ref _staggeredLines, value); } }

        /// <summary>Gets or sets whether the axis line is drawn.</summary>
        [DefaultValue(true)]
        public bool AxisLine { get { return _axisLine; } set { Set(ref _axisLine, value); } }

        /// <summary>Gets or sets whether major grid lines are drawn.</summary>
        public bool MajorGrid { get { return _majorGrid; } set { Set(ref _majorGrid, value); } }

        /// <summary>Gets or sets whether minor grid lines are drawn.</summary>
        [DefaultValue(false)]
        public bool MinorGrid { get { return _minorGrid; } set { Set(ref _minorGrid, value); } }

        /// <summary>Gets or sets the major tick marks.</summary>
        public TickMark MajorTickMarks { get { return _majorTickMarks; } set { Set(ref _majorTickMarks, value); } }

        /// <summary>Gets or sets the minor tick marks.</summary>
        [DefaultValue(TickMark.None)]
        public TickMark MinorTickMarks { get { return _minorTickMarks; } set { Set(ref _minorTickMarks, value); } }

        /// <summary>Gets or sets the length of the tick marks in pixels.</summary>
        public int TickLength { get { return _tickLengthValue; } set { Set(ref _tickLengthValue, value); } }

        internal bool ShouldSerializeTickLength() { return _tickLengthValue != _tickLength; }
        internal void ResetTickLength() { TickLength = _tickLength; }

        /// <summary>Gets or sets the time unit of a date axis.</summary>
        [DefaultValue(TimeUnits.None)]
        public TimeUnits TimeUnit { get { return _timeUnit; } set { Set(ref _timeUnit, value); } }

        /// <summary>Gets or sets whether the limits are rounded to whole major units.</summary>
        [DefaultValue(false)]
        public bool RoundLimits { get { return _roundLimits; } set { Set(ref _roundLimits, value); } }

        /// <summary>Gets or sets the items that give the axis labels.</summary>
        [DefaultValue(null)]
        public IEnumerable DataSource { get { return _itemsSource; } set { Set(ref _itemsSource, value); } }

        /// <summary>Gets or sets the comma-separated names of the value and label properties of the DataSource items.</summary>
        [DefaultValue(null)]
        public string Binding { get { return _binding; } set { Set(ref _binding, value); } }

        /// <summary>Gets or sets the names of the properties the labels are grouped by.</summary>
        [DefaultValue(null)]
        public string GroupNames { get { return _groupNames; } set { Set(ref _groupNames, value); } }

        /// <summary>Gets or sets the path to the items of a group.</summary>
        [DefaultValue(null)]
        public string GroupItemsPath { get { return _groupItemsPath; } set { Set(ref _groupItemsPath, value); } }

        /// <summary>Gets or sets the provider of label groups of a numeric or date axis.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IAxisGroupProvider GroupProvider { get { return _groupProvider; } set { Set(ref _groupProvider, value); } }

        /// <summary>Gets or sets how many levels of groups are shown.</summary>
        [DefaultValue(0)]
        public int GroupVisibilityLevel { get { return _groupVisibilityLevel; } set { Set(ref _groupVisibilityLevel, value); } }

        /// <summary>Gets or sets whether lines separate the groups.</summary>
        [DefaultValue(AxisGroupSeparator.None)]
        public AxisGroupSeparator GroupSeparator { get { return _groupSeparator; } set { Set(ref _groupSeparator, value); } }

        /// <summary>Gets or sets labels at given values that replace the computed ones.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Dictionary<double, string> CustomLabels { get { return _customLabels; } set { Set(ref _customLabels, value); } }

        /// <summary>Gets or sets the name of the plot area the axis belongs to.</summary>
        [DefaultValue(null)]
        public string PlotAreaName { get { return _plotAreaName; } set { Set(ref _plotAreaName, value); } }

        /// <summary>Gets the label style.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChartStyle Style { get { return _style; } }

        /// <summary>Gets the title style.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChartStyle TitleStyle { get { return _titleStyle; } }

        /// <summary>Gets the style of the group labels.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChartStyle GroupStyle { get { return _groupStyle; } }

        /// <summary>Gets the style of the major grid lines.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChartStyle MajorGridStyle { get { return _majorGridStyle; } }

        /// <summary>Gets the style of the minor grid lines.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChartStyle MinorGridStyle { get { return _minorGridStyle; } }

        #endregion

        #region range and layout

        /// <summary>Gets the minimum in effect (set or computed from the data).</summary>
        [Browsable(false)]
        public double ActualMin { get { return _renderer.ActualMin; } }

        /// <summary>Gets the maximum in effect (set or computed from the data).</summary>
        [Browsable(false)]
        public double ActualMax { get { return _renderer.ActualMax; } }

        /// <summary>Converts a data value to a pixel coordinate.</summary>
        public double Convert(double value) { return _renderer.Convert(value); }

        /// <summary>Converts a pixel coordinate to a data value.</summary>
        public double ConvertBack(double value) { return _renderer.ConvertBack(value); }

        internal AxisRenderer AxesLabelsHitDetector { get { return _renderer; } }

        /// <summary>The renderer's layout of the last render (axis rectangle, title size).</summary>
        internal AxisRenderer _cache { get { return _renderer; } }

        /// <summary>The scrollbar attached to the axis, if any.</summary>
        internal C1.Win.Chart.Interaction.AxisScrollbar _scroller;

        /// <summary>The data range of the axis (its limits without Min and Max), from the last render.</summary>
        internal double _winMin = double.NaN, _winMax = double.NaN;

        /// <summary>The label layout kept from the last render; Invalidate drops it.</summary>
        internal AxisRenderer LabelLayout { get { return _renderer; } }

        internal List<IEnumerable<DoubleRange>> LabelGroups
        {
            get { return _renderer.AxisGroupedLabels; }
            set { _renderer.AxisGroupedLabels = value; }
        }

        internal _Size AnnoSize { get { return _renderer.AnnoSize; } }

        double AxisExtension.LeftExtent { get { return _renderer.MarginLeft; } }
        double AxisExtension.RightExtent { get { return _renderer.MarginRight; } }
        double AxisExtension.TopExtent { get { return _renderer.MarginTop; } }
        double AxisExtension.BottomExtent { get { return _renderer.MarginBottom; } }
        bool AxisExtension.AnnotationFlag { get { return _renderer.HasHeader; } }
        _Style IAxis.GetGroupStyle() { return ((IStyleProvider)this).GetStyle("Group"); }
        IEnumerable IAxis.ItemsSource { get { return _itemsSource; } }
        double IAxis.TickLength { get { return _tickLengthValue; } }
        _Rect IAxis.Rect { get { return _renderer.AxisRect; } }
        _Size IAxis.AnnoSize { get { return _renderer.AnnoSize; } }
        _Size IAxis.DesiredSize { get; set; }
        bool IAxis.HasOrigin { get; set; }
        double IAxis.GetMin() { return _renderer.ActualMin; }
        List<double> IAxis.GetValues() { return _renderer.GetValues(); }
        void IAxis.RenderPolar(IRenderEngine engine, IRadarChart radarChart) { _renderer.RenderPolar(engine, radarChart); }
        double IAxis.GetMax() { return _renderer.ActualMax; }
        double IAxis.GetHeight(IRenderEngine engine, double maxw) { return _renderer.GetHeight(engine, maxw); }
        void IAxis.Layout(_Rect axisRect, _Rect plotRect) { _renderer.Layout(axisRect, plotRect); }
        void IAxis.Render(IRenderEngine engine) { _renderer.Render(engine); }
        void IAxis.UpdateActualLimits(DataType? dataType, double dataMin, double dataMax, List<string> labels, List<double> values)
        {
            _winMin = dataMin;
            _winMax = dataMax;
            _renderer.UpdateActualLimits(dataType, dataMin, dataMax, labels, values);
        }

        #endregion

        #region styles

        /// <summary>
        /// Styles by name: null gives the labels (and axis line), "Title", "Group", "MajorGrid" and
        /// "MinorGrid" the others; unset values come from the chart.
        /// </summary>
        _Style IStyleProvider.GetStyle(string name)
        {
            ChartStyle cs;
            switch (name)
            {
                case "Title": cs = _titleStyle; break;
                case "Group": cs = _groupStyle; break;
                case "MajorGrid": cs = _majorGridStyle; break;
                case "MinorGrid": cs = _minorGridStyle; break;
                default: cs = _style; break;
            }
            var style = cs.ToStyle();
            var chart = _chart as IStyleProvider;
            var chartStyle = chart != null ? chart.GetStyle(null) : null;
            if (name == "MajorGrid" || name == "MinorGrid")
            {
                if (style.Stroke == null && chartStyle != null && chartStyle.Stroke is int)
                {
                    // grid lines are a faint shade of the text color
                    var c = Color.FromArgb((int)chartStyle.Stroke);
                    style.Stroke = Color.FromArgb(name == "MajorGrid" ? 64 : 32, c).ToArgb();
                }
                return style;
            }
            return style.Combine(chartStyle);
        }

        void IStyleProvider.SetStyle(_Style style, string name)
        {
            switch (name)
            {
                case "Title": _titleStyle.FromStyle(style); break;
                case "Group": _groupStyle.FromStyle(style); break;
                case "MajorGrid": _majorGridStyle.FromStyle(style); break;
                case "MinorGrid": _minorGridStyle.FromStyle(style); break;
                default: _style.FromStyle(style); break;
            }
        }

        #endregion

        /// <summary>
        /// Returns an empty string, so that the property grid shows no text for the axis.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
