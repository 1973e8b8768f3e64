/*
 * Holds the text, alignment, border flag and two styles for one chart title, and asks the owning
 * chart to redraw whenever any of them changes. Both styles are created once and only exposed
 * through getters, so callers change them in place; the constructor subscribes to their
 * PropertyChanged events so those edits also reach the chart. GetRect reports where the chart's
 * renderer placed this title, picking the header or footer rectangle by comparing this instance
 * with the chart's Header.
 */
using C1.Chart;
using System;
using System.ComponentModel;
using C1.Win.Chart.Localization;
using System.Windows.Forms;

namespace C1.Win.Chart
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ChartTitle
    {
        String _text = "";
        ChartStyle _style = new ChartStyle();
        ChartStyle _borderStyle = new ChartStyle(new String[] { "Font" });
        HorizontalAlignment _alignment = HorizontalAlignment.Center;
        bool _border = false;
        /// <summary>
        /// Owning chart; ReDraw tolerates a null value here, so a title with no chart just stores
        /// its settings.
        /// </summary>
        FlexChartBase _chart;

        internal ChartTitle(FlexChartBase chart)
        {
            _chart = chart;
            // Style edits happen on the shared object rather than through a setter, so these
            // handlers are the only route by which they trigger a redraw.
            _style.PropertyChanged += (s, e) => ReDraw();
            _borderStyle.PropertyChanged += (s, e) => ReDraw();
        }

        /// <summary>
        /// Gets or sets the title content.
        /// </summary>
        [DefaultValue("")]
        [C1Description("ChartTitle.Content", "Gets or sets the title content.")]
        public String Content
        {
            get
            {
                return _text;
            }
            set
            {
                // Assigning the same text again is a no-op, so repeated assignments do not cause
                // extra redraws.
                if (_text != value)
                {
                    _text = value;
                    ReDraw();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the title has border.
        /// </summary>
        [DefaultValue(false)]
        [C1Description("ChartTitle.Border", "Gets or sets a value indicating whether the title has border.")]
        public bool Border
        {
            get
            {
                return _border;
            }
            set
            {
                if (_border != value)
                {
                    _border = value;
                    ReDraw();
                }
            }
        }

        /// <summary>
        /// Gets or sets the horizontal alignment of the title.
        /// </summary>
        [DefaultValue(HorizontalAlignment.Center)]
        [C1Description("ChartTitle.HorizontalAlignment", "Gets or sets the horizontal alignment of the title.")]
        public HorizontalAlignment HorizontalAlignment
        {
            get
            {
                return _alignment;
            }
            set
            {
                if (_alignment != value)
                {
                    _alignment = value;
                    ReDraw();
                }
            }
        }

        /// <summary>
        /// Gets the title style.
        /// </summary>
        [C1Description("ChartTitle.Style", "Gets the title style.")]
        public ChartStyle Style
        {
            get
            {
                return _style;
            }
        }

        /// <summary>
        /// Gets the title border style.
        /// </summary>
        [C1Description("ChartTitle.BorderStyle", "Gets the title border style.")]
        public ChartStyle BorderStyle
        {
            get
            {
                return _borderStyle;
            }

        }

        private void ReDraw()
        {
            if (_chart != null)
                _chart.Redraw();
        }

        /// <summary>
        /// Returns rectangle of title.
        /// </summary>
        /// <returns>Rectangle of title.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public _Rect GetRect()
        {
            // Reference comparison: only the instance held as the chart's Header gets HeaderRect,
            // and any other title is given FooterRect.
            return ((object)this) == _chart.Header ? _chart.Renderer.HeaderRect : _chart.Renderer.FooterRect;
        }
    }
}
