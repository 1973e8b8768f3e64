using System;
using System.ComponentModel;
using System.Drawing;
using C1.Chart;

namespace C1.Win.Chart
{
    /// <summary>
    /// Represents the style of a chart element: fill and stroke, line width and pattern, font.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ChartStyle : INotifyPropertyChanged
    {
        /// <summary>Built-in defaults; a theme replaces the per-instance defaults below.</summary>
        internal static readonly Color DefaultStroke = Color.Empty;
        internal static readonly Color DefaultFill = Color.Empty;
        internal const float DefaultStrokeWidth = 1f;
        internal const bool DefaultVerticalText = false;
        internal static readonly Font DefaultFont = null;

        // defaults of this instance (a theme sets them, Reset* goes back to them)
        internal Color _stroke = DefaultStroke;
        internal Color _fill = DefaultFill;
        internal float _strokeWidth = DefaultStrokeWidth;
        internal bool _verticalText = DefaultVerticalText;
        internal Font _font = DefaultFont;

        Brush _strokeBrush;
        Brush _fillBrush;
        float _width = DefaultStrokeWidth;
        bool _vertical = DefaultVerticalText;
        Font _textFont;
        double[] _dashPattern;
        readonly string[] _hidden;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChartStyle"/> class.
        /// </summary>
        public ChartStyle()
        {
        }

        /// <summary>
        /// Initializes a new instance whose named properties do not apply to its element (e.g. a border
        /// has no font).
        /// </summary>
        internal ChartStyle(string[] hiddenProperties)
        {
            _hidden = hiddenProperties;
        }

        /// <summary>
        /// Fires when a property of the style changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Gets or sets the brush used to draw lines and text.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(null)]
        public Brush Stroke
        {
            get { return _strokeBrush; }
            set
            {
                if (_strokeBrush != value)
                {
                    _strokeBrush = value;
                    OnPropertyChanged("Stroke");
                }
            }
        }

        /// <summary>
        /// Gets or sets the brush used to fill areas.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(null)]
        public Brush Fill
        {
            get { return _fillBrush; }
            set
            {
                if (_fillBrush != value)
                {
                    _fillBrush = value;
                    OnPropertyChanged("Fill");
                }
            }
        }

        /// <summary>
        /// Gets or sets the stroke color (Empty for none).
        /// </summary>
        public Color StrokeColor
        {
            get { return ColorOf(_strokeBrush); }
            set { Stroke = BrushOf(value); }
        }

        /// <summary>
        /// Gets or sets the fill color (Empty for none).
        /// </summary>
        public Color FillColor
        {
            get { return ColorOf(_fillBrush); }
            set { Fill = BrushOf(value); }
        }

        /// <summary>
        /// Gets or sets the line width.
        /// </summary>
        public float StrokeWidth
        {
            get { return _width; }
            set
            {
                if (_width != value)
                {
                    _width = value;
                    OnPropertyChanged("StrokeWidth");
                }
            }
        }

        /// <summary>
        /// Gets or sets the dash pattern of lines (in line widths; null for solid).
        /// </summary>
        [DefaultValue(null)]
        public double[] StrokeDashPattern
        {
            get { return _dashPattern; }
            set
            {
                _dashPattern = value;
                OnPropertyChanged("StrokeDashPattern");
            }
        }

        /// <summary>
        /// Gets or sets the line pattern; it reads and sets <see cref="StrokeDashPattern"/>.
        /// </summary>
        [Browsable(false)]
        public LinePatternEnum LinePattern
        {
            get
            {
                for (int i = 1; i < _linePatterns.Length; i++)
                    if (_dashPattern != null && ((System.Collections.IStructuralEquatable)_dashPattern).Equals(_linePatterns[i], System.Collections.StructuralComparisons.StructuralEqualityComparer))
                        return (LinePatternEnum)i;
                return LinePatternEnum.Solid;
            }
            set { StrokeDashPattern = _linePatterns[(int)value]?.Clone() as double[]; }
        }

        static readonly double[][] _linePatterns =
        {
            null, new double[] { 3, 1 }, new double[] { 1, 1 }, new double[] { 3, 1, 1, 1 }, new double[] { 3, 1, 1, 1, 1, 1 }
        };

        /// <summary>
        /// Gets or sets whether the text runs vertically.
        /// </summary>
        public bool VerticalText
        {
            get { return _vertical; }
            set
            {
                if (_vertical != value)
                {
                    _vertical = value;
                    OnPropertyChanged("VerticalText");
                }
            }
        }

        /// <summary>
        /// Gets or sets the text font (null for the chart's font).
        /// </summary>
        public Font Font
        {
            get { return _textFont; }
            set
            {
                if (!Equals(_textFont, value))
                {
                    _textFont = value;
                    OnPropertyChanged("Font");
                }
            }
        }

        internal bool ShouldSerializeStrokeColor() { return StrokeColor != _stroke; }
        internal void ResetStrokeColor() { StrokeColor = _stroke; }
        internal bool ShouldSerializeFillColor() { return FillColor != _fill; }
        internal void ResetFillColor() { FillColor = _fill; }
        internal bool ShouldSerializeStrokeWidth() { return StrokeWidth != _strokeWidth; }
        internal void ResetStrokeWidth() { StrokeWidth = _strokeWidth; }
        internal bool ShouldSerializeVerticalText() { return VerticalText != _verticalText; }
        internal void ResetVerticalText() { VerticalText = _verticalText; }
        internal bool ShouldSerializeFont() { return !Equals(Font, _font) && !IsHidden("Font"); }
        internal void ResetFont() { Font = _font; }

        bool IsHidden(string name)
        {
            return _hidden != null && Array.IndexOf(_hidden, name) >= 0;
        }

        /// <summary>
        /// The style as the renderers use it.
        /// </summary>
        internal _Style ToStyle()
        {
            return new _Style
            {
                Fill = _fillBrush,
                Stroke = _strokeBrush,
                StrokeThickness = _width,
                StrokePattern = _dashPattern,
                Font = IsHidden("Font") ? null : _textFont,
            };
        }

        /// <summary>
        /// Takes the values of a renderer style (ARGB ints or brushes).
        /// </summary>
        internal void FromStyle(_Style style)
        {
            if (style == null)
            {
                return;
            }
            Fill = ToBrush(style.Fill);
            Stroke = ToBrush(style.Stroke);
            StrokeWidth = (float)style.StrokeThickness;
            StrokeDashPattern = style.StrokePattern;
            if (!IsHidden("Font"))
            {
                Font = style.Font as Font;
            }
        }

        static Brush ToBrush(object paint)
        {
            if (paint is int)
            {
                return new SolidBrush(Color.FromArgb((int)paint));
            }
            return paint as Brush;
        }

        static Color ColorOf(Brush b)
        {
            var sb = b as SolidBrush;
            return sb != null ? sb.Color : Color.Empty;
        }

        static Brush BrushOf(Color c)
        {
            return c.IsEmpty ? null : new SolidBrush(c);
        }

        /// <summary>
        /// Returns an empty string, so that the property grid shows no text for the style.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
