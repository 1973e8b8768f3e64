using System;
using System.ComponentModel;
using System.Drawing;
using C1.Chart;

namespace C1.Win.Chart
{
    /// <summary>
    /// Represents the data labels of a chart or of one series: what they show and where.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DataLabel : IDataLabel, IStyleProvider
    {
        FlexChartBase _chart;
        LabelPosition _position;
        string _content;
        bool _border, _connectingLine;
        int _offset, _maxAutoLabels = 100, _maxWidth, _maxLines;
        int _angle;
        LabelOverlapping _overlapping;
        LabelOverlappingOptions _overlappingOptions;
        ContentOptions _contentOptions;
        readonly ChartStyle _style = new ChartStyle();
        readonly ChartStyle _borderStyle = new ChartStyle(new String[] { "Font" });

        /// <summary>
        /// Initializes a new instance of the <see cref="DataLabel"/> class (series labels, hidden at first).
        /// </summary>
        public DataLabel() : this(null, LabelPosition.None, null)
        {
        }

        internal DataLabel(FlexChartBase chart, LabelPosition position, string content)
        {
            _chart = chart;
            _position = position;
            _content = content;
            _style.PropertyChanged += (s, e) => Redraw();
            _borderStyle.PropertyChanged += (s, e) => Redraw();
        }

        internal FlexChartBase Chart
        {
            get { return _chart; }
            set { _chart = value; }
        }

        void Redraw()
        {
            _chart?.Redraw();
        }

        void Set<T>(ref T field, T value)
        {
            if (!Equals(field, value))
            {
                field = value;
                Redraw();
            }
        }

        /// <summary>Gets or sets where the labels are placed.</summary>
        [DefaultValue(LabelPosition.None)]
        public LabelPosition Position { get { return _position; } set { Set(ref _position, value); } }

        /// <summary>Gets or sets the label template, e.g. "{y}".</summary>
        [DefaultValue(null)]
        public string Content { get { return _content; } set { Set(ref _content, value); } }

        /// <summary>Gets or sets whether a border is drawn around the labels.</summary>
        [DefaultValue(false)]
        public bool Border { get { return _border; } set { Set(ref _border, value); } }

        /// <summary>Gets or sets the distance in pixels between the point and its label.</summary>
        [DefaultValue(0)]
        public int Offset { get { return _offset; } set { Set(ref _offset, value); } }

        /// <summary>Gets or sets the rotation of the labels in degrees.</summary>
        [DefaultValue(0)]
        public int Angle { get { return _angle; } set { Set(ref _angle, value); } }

        /// <summary>Gets or sets whether a line joins each label to its point.</summary>
        [DefaultValue(false)]
        public bool ConnectingLine { get { return _connectingLine; } set { Set(ref _connectingLine, value); } }

        /// <summary>Gets or sets whether overlapping labels are hidden.</summary>
        [DefaultValue(LabelOverlapping.Show)]
        public LabelOverlapping Overlapping { get { return _overlapping; } set { Set(ref _overlapping, value); } }

        /// <summary>Gets or sets what counts as overlapping.</summary>
        [DefaultValue(LabelOverlappingOptions.OverlapDataPoints)]
        public LabelOverlappingOptions OverlappingOptions { get { return _overlappingOptions; } set { Set(ref _overlappingOptions, value); } }

        /// <summary>Gets or sets how many labels automatic placement handles at most.</summary>
        [DefaultValue(100)]
        public int MaxAutoLabels { get { return _maxAutoLabels; } set { Set(ref _maxAutoLabels, value); } }

        /// <summary>Gets or sets the largest label width in pixels (0 for no limit).</summary>
        [DefaultValue(0)]
        public int MaxWidth { get { return _maxWidth; } set { Set(ref _maxWidth, value); } }

        /// <summary>Gets or sets the largest number of lines of a wrapped label (0 for no limit).</summary>
        [DefaultValue(0)]
        public int MaxLines { get { return _maxLines; } set { Set(ref _maxLines, value); } }

        /// <summary>Gets or sets how a label wider than MaxWidth is fitted.</summary>
        [DefaultValue(ContentOptions.None)]
        public ContentOptions ContentOptions { get { return _contentOptions; } set { Set(ref _contentOptions, value); } }

        /// <summary>Gets the label style.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChartStyle Style { get { return _style; } }

        /// <summary>Gets the border style.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChartStyle BorderStyle { get { return _borderStyle; } }

        /// <summary>
        /// Styles by name: null gives the text style, "Border" the border; unset values come from the chart.
        /// </summary>
        _Style IStyleProvider.GetStyle(string name)
        {
            var chartStyle = _chart != null ? ((IStyleProvider)_chart).GetStyle(null) : null;
            if (name == "Border")
            {
                var b = _borderStyle.ToStyle();
                if (b.Stroke == null && chartStyle != null) b.Stroke = chartStyle.Stroke;
                return b;
            }
            return _style.ToStyle().Combine(chartStyle);
        }

        void IStyleProvider.SetStyle(_Style style, string name)
        {
            if (name == "Border")
                _borderStyle.FromStyle(style);
            else
                _style.FromStyle(style);
        }

        /// <summary>
        /// Returns an empty string, so that the property grid shows no text.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// How the chart is drawn: with GDI+ (Default) or into a buffer (DirectX).
    /// </summary>
    public enum RenderMode
    {
        Default,
        DirectX,
    }

    /// <summary>
    /// The formats a chart can be saved in.
    /// </summary>
    public enum ImageFormat
    {
        Png,
        Jpg,
        Svg,
    }
}
