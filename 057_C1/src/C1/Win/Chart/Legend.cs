/*
 * Holds the legend settings for a chart control and hands layout, drawing and hit testing to a
 * LegendRenderer that the owner creates. A setter that changes a value, and any edit to Style,
 * TitleStyle or GroupHeaderStyle, calls _Changed, which refreshes the whole owner control. As the
 * style provider, names starting with "_" give back the legend's own style objects unmerged. Other
 * names are merged with the chart's style. When the renderer reports more content than fits, a
 * vertical scroll bar is created once and added to the owner's Controls. Its value is the scroll
 * offset the renderer reads back, and mouse-wheel input moves it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Chart;
using C1.Win.Chart.Localization;
using Orientation = C1.Chart.Orientation;

namespace C1.Win.Chart
{
    /// <summary>
    /// Represents the chart legend.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Legend : IScrollableLegend, ILegend, IStyleProvider
    {
        /// <summary>
        /// Every ILegend call and the Rect property forward to this renderer.
        /// </summary>
        LegendRenderer _lr;
        FlexChartBase _c;

        /// <summary>
        /// Creates a new instance of <see cref="Legend"/> class for the specified control.
        /// </summary>
        /// <param name="fc">Owner control.</param>
        internal Legend(FlexChartBase fc)
        {
            _c = fc;
            // The renderer is given this legend once _c is set. Field initializers have already
            // run, so the style objects subscribed below already exist.
            _lr = fc.CreateLegendRenderer(this);
            // BorderStyle has no subscription here, so editing it alone does not refresh the
            // owner.
            _style.PropertyChanged += (s, e) => { _Changed(); };
            _titleStyle.PropertyChanged += (s, e) => { _Changed(); };
            _groupHeaderStyle.PropertyChanged += (s, e) => { _Changed(); };

            // Tree maps start with no legend; this overrides the Right default set by the field
            // initializer, which runs before the constructor body.
            if (_c is ITreeMap)
                _pos = Position.None;
        }

        // end of ctor

        private Position _pos = Position.Right;

        /// <summary>
        /// Gets or sets the legend position.
        /// </summary>
        [C1Description("Legend.Position", "Gets or sets the legend position.")]
        public Position Position
        {
            get
            {
                return _pos;
            }
            set
            {
                // Every setter compares the new value with the old one first, so assigning the
                // same value triggers no refresh.
                if (_pos != value)
                {
                    _pos = value;
                    _Changed();
                }
            }
        }
        // end of Position

        private ChartStyle _style = new ChartStyle();

        /// <summary>
        /// Gets the legend style.
        /// </summary>
        [C1Description("Legend.Style", "Gets the legend style.")]
        public ChartStyle Style
        {
            get { return _style; }
        }
        // end of Style

        private ChartStyle _groupHeaderStyle = new ChartStyle();

        /// <summary>
        /// Gets the legend group header style.
        /// </summary>
        [C1Description("Legend.GroupHeaderStyle", "Gets the legend group header style.")]
        public ChartStyle GroupHeaderStyle
        {
            get { return _groupHeaderStyle; }
        }

        private ChartStyle _titleStyle = new ChartStyle();

        /// <summary>
        /// Gets the legend title style.
        /// </summary>
        [C1Description("Legend.TitleStyle", "Gets the legend title style.")]
        public ChartStyle TitleStyle
        {
            get { return _titleStyle; }
        }

        private ChartStyle _borderStyle = new ChartStyle();

        /// <summary>
        /// Gets the legend border style.
        /// </summary>
        public ChartStyle BorderStyle
        {
            get { return _borderStyle; }
        }

        private string _title;

        /// <summary>
        /// Gets or sets the legend title.
        /// </summary>
        [C1Description("Legend.Title", "Gets or sets the legend title.")]
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                if (_title != value)
                {
                    _title = value;
                    _Changed();
                }
            }
        }
        // end of Title

        private Orientation _orientation;

        /// <summary>
        /// Gets or sets the legend orientation.
        /// </summary>
        [C1Description("Legend.Orientation", "Gets or sets the legend orientation.")]
        public Orientation Orientation
        {
            get
            {
                return _orientation;
            }
            set
            {
                if (_orientation != value)
                {
                    _orientation = value;
                    _Changed();
                }
            }
        }
        // end of Orientation

        private bool _reversed = false;

        /// <summary>
        /// Gets or sets the legend reversed order.
        /// </summary>
        [C1Description("Legend.Reversed", "Gets or sets the legend reversed order.")]
        public bool Reversed
        {
            get
            {
                return _reversed;
            }
            set
            {
                if (_reversed != value)
                {
                    _reversed = value;
                    _Changed();
                }
            }
        }
        // end of Reversed

        private int _maxItemWidth = 0;

        /// <summary>
        /// Gets or sets the max width of legend item.
        /// </summary>
        [C1Description("Legend.ItemMaxWidth", "Gets or sets the max width of legend item.")]
        public int ItemMaxWidth
        {
            get
            {
                return _maxItemWidth;
            }
            set
            {
                if (_maxItemWidth != value)
                {
                    _maxItemWidth = value;
                    _Changed();
                }
            }
        }

        private TextWrapping _textWrapping;

        /// <summary>
        /// Gets or sets legend text wrap mode.
        /// </summary>
        [C1Description("Legend.TextWrapping", "Gets or sets legend text wrap mode.")]
        public TextWrapping TextWrapping
        {
            get
            {
                return _textWrapping;
            }
            set
            {
                if (_textWrapping != value)
                {
                    _textWrapping = value;
                    _Changed();
                }
            }
        }
        // end of TextWrapping

        private LegendScrollBars _scrollbars;

        /// <summary>
        /// Gets or sets which scroll bars should appear in legend.
        /// </summary>
        [C1Description("Legend.ScrollBars", "Gets or sets which scroll bars should appear in legend.")]
        public LegendScrollBars ScrollBars
        {
            get
            {
                return _scrollbars;
            }
            set
            {
                if (_scrollbars != value)
                {
                    _scrollbars = value;
                    _Changed();
                }
            }
        }
        // end of ScrollBars

        // ILegend interface

        Position ILegend.GetPosition(double w, double h)
        {
            // The renderer resolves the position against the available width and height.
            return _lr.GetPosition(w, h);
        }

        _Size ILegend.GetDesiredSize(IRenderEngine engine, double width, double height)
        {
            return _lr.GetDesiredSize(engine, width, height);
        }

        void ILegend.Render(IRenderEngine engine, Position pos, _Rect position)
        {
            _lr.Render(engine, pos, position);
        }

        int ILegend.HitTest(double x, double y)
        {
            // The hit index comes from the renderer for the point built from the two coordinates.
            return _lr.HitTest(new _Point(x, y));                     
        }

        // end of ILegend interface
        // IStyleProvider interface

        _Style IStyleProvider.GetStyle(string name)
        {
            // An underscore name other than "_Title", "_GroupHeader" or "_" leaves this null;
            // "_Other", for example, returns null.
            _Style style=null;
            // Underscore names return the legend's raw style objects, the same names SetStyle
            // accepts. Other names get merged styles.
            if (name != null && name.StartsWith("_"))
            {
                if (name == "_Title")
                    style = TitleStyle.ToStyle();
                else if (name == "_GroupHeader")
                    style = GroupHeaderStyle.ToStyle();
                else if (name == "_")
                    style = Style.ToStyle();
            }
            else
            {
                // The base legend style is built from Style's font, fill, stroke and stroke width.
                style = new _Style
                {
                    Font = Style.Font,
                    Fill = Style.Fill,
                    Stroke = Style.Stroke,
                    StrokeThickness = Style.StrokeWidth
                };
                // This is the chart-level style from the owner control, merged last into every
                // non-underscore result except "Border".
                _Style ss = ((IStyleProvider)_c).GetStyle(null);
                // Title and group header merge their own style, then the base legend style, then
                // the chart style. "Border" returns BorderStyle alone, and any other name gets the
                // base style merged with the chart style.
                if (name == "Title")
                    return TitleStyle.ToStyle().Combine(style).Combine( ss);
                else if (name == "GroupHeader")
                    return GroupHeaderStyle.ToStyle().Combine(style).Combine( ss);
                else if (name == "Border")
                    return BorderStyle.ToStyle();
                else
                    return style.Combine(ss);
            }
            return style;
        }

        void IStyleProvider.SetStyle(_Style style, string name)
        {
            // Only underscore names can be written; any other name throws NotImplementedException.
            if (name != null && name.StartsWith("_"))
            {
                // A null style is replaced with an empty one so that FromStyle always receives an
                // instance.
                if (style == null)
                    style = new _Style();
                if (name == "_Title")
                    TitleStyle.FromStyle(style);
                else if (name == "_GroupHeader")
                    GroupHeaderStyle.FromStyle(style);
                else if (name == "_")
                    Style.FromStyle(style);
            }
            else
                throw new NotImplementedException();
        }

        // end of IStyleProvider interface

        // internal members

        // Gets legend rendering rectangle.
        internal _Rect Rect
        {
            get
            {
                return _lr.Rect;
            }
        }

        // vertical scroll bar
        private VScrollBar _scroll;

        /// <summary>
        /// The bar is shown only when the range maximum exceeds the page size. For example, max 300
        /// with lchange 120 shows it, while max 100 with lchange 120 hides it and resets its value
        /// to 0.
        /// </summary>
        void IScrollableLegend.ScrollArea(_Rect scrollBar, int min, int max, int lchange)
        {
            if(max>lchange)
            {
                // The bar is created once and reused, so only one ValueChanged handler is ever
                // attached.
                if(_scroll==null)
                {
                    _scroll=new VScrollBar();
                    _scroll.ValueChanged += (s, e) =>
                    {
                        // The refresh happens only while the bar is on the control, so the Value
                        // reset in _HideScroll after removal causes no refresh.
                        if (_c.Controls.Contains(_scroll))
                        {
                            _Changed();
                        }
                    };
                }
                // The bar is added only once, however often the area is recalculated.
                if(!_c.Controls.Contains(_scroll))
                {
                    _c.Controls.Add(_scroll);
                }
                _scroll.Minimum = min;
                _scroll.Maximum = max;
                _scroll.LargeChange = lchange;
                // The double rectangle from the renderer is truncated to whole pixels.
                _scroll.Location = new Point((int)scrollBar.Left, (int)scrollBar.Top);
                _scroll.Size = new Size((int)scrollBar.Width, (int)scrollBar.Height);
            }
            else
            {
                _HideScroll();
            }
        }

        private void _HideScroll()
        {
            if (_scroll != null)
            {
                if (_c.Controls.Contains(_scroll))
                {
                    _c.Controls.Remove(_scroll);
                }
                // The value is reset after removal so that ScrollOffset reads 0 and the next time
                // the bar is shown it starts at the top.
                _scroll.Value = 0;
            }
        }

        void IScrollableLegend.HideScroll()
        {
            _HideScroll();
        }

        int IScrollableLegend.ScrollOffset
        {
            get
            {
                // With no bar yet the offset is 0, and the setter does nothing.
                if (_scroll == null)
                    return 0;
                return _scroll.Value;
            }
            set
            {
                if(_scroll!=null)
                    _scroll.Value = value;
            }
        }

        _Size IScrollableLegend.ScrollBarExtent
        {
            get
            {
                // These are the system's vertical scroll bar width and horizontal scroll bar
                // height.
                return new _Size(SystemInformation.VerticalScrollBarWidth, SystemInformation.HorizontalScrollBarHeight);
            }
        }

        /// <summary>
        /// This carries the wheel delta left over between events, so small increments add up until
        /// they reach a full MouseWheelScrollDelta.
        /// </summary>
        private int _accumulatedMouseDelta = 0;

        internal void HandleMouseWheel(MouseEventArgs e)
        {
            var scrollBar = _scroll;
            if (scrollBar != null)
            {
                // Wheel input is ignored unless the bar is currently on the control.
                if (_c.Controls.Contains(scrollBar))
                {
                    this._accumulatedMouseDelta += e.Delta;
                    // One SmallChange step is taken per full system delta. If that delta is 120, a
                    // Delta of 240 makes two steps, and a Delta of 60 makes none and keeps 60 for
                    // the next event.
                    while (Math.Abs(_accumulatedMouseDelta) >= SystemInformation.MouseWheelScrollDelta)
                    {
                        if (_accumulatedMouseDelta > 0)
                        {
                            _accumulatedMouseDelta -= SystemInformation.MouseWheelScrollDelta;
                            // A positive delta scrolls up, never below Minimum.
                            scrollBar.Value = Math.Max(scrollBar.Minimum, scrollBar.Value - scrollBar.SmallChange);
                        }
                        else
                        {
                            _accumulatedMouseDelta += SystemInformation.MouseWheelScrollDelta;
                            // A negative delta scrolls down, capped at Maximum - LargeChange + 1.
                            // For example, Maximum 300 with LargeChange 120 caps the value at 181.
                            scrollBar.Value = Math.Min(scrollBar.Maximum - scrollBar.LargeChange + 1, scrollBar.Value + scrollBar.SmallChange);
                        }
                    }
                }
            }
        }
        // private members

        void _Changed()
        {
            // Refreshing the owner repaints the whole control, not just the legend.
            _c.Refresh();
        }

    }
}
