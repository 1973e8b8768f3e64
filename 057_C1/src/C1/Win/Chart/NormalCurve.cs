/*
 * Holds the visibility and line style of a histogram's normal curve. PropertyChanged is raised
 * from both setters even when the value is unchanged, and Histogram listens to it to redraw. As a
 * style provider it returns the line style, or a default width-2 stroke when none is set; the name
 * argument is ignored. SetStyle creates the line style on demand.
 */
using System.ComponentModel;
using C1.Chart;
using C1.Win.Chart.Localization;

namespace C1.Win.Chart
{
    public class NormalCurve : INormalCurve, IStyleProvider , INotifyPropertyChanged
    {
        private ChartStyle _lineStyle=null;
        private bool _visible;

        [C1Description("NormalCurve.Visible", "Gets or sets the visible of Normal Curve")]
        public bool Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                _visible = value;
                _touch("Visible");
            }
        }

        [C1Description("NormalCurve.LineStyle", "Gets or sets the Curve line style.")]
        public ChartStyle LineStyle
        {
            get
            {
                return _lineStyle;
            }
            set
            {
                _lineStyle = value;
                _touch("LineStyle");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        //Touch带动事件刷新
        private void _touch(string e)
        {
            // With no subscribers the change is silent.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(e));
            }
        }

        _Style IStyleProvider.GetStyle(string name)
        {

            if (LineStyle != null)
                return LineStyle.ToStyle();
            // This default is built anew on each call while LineStyle is null.
            return new ChartStyle
            {
                StrokeWidth = 2.0f
            }.ToStyle();
        }

        void IStyleProvider.SetStyle(_Style style, string name)
        {
            // SetStyle writes the field directly, not through LineStyle, so no PropertyChanged is
            // raised.
            if (_lineStyle == null)
                _lineStyle = new ChartStyle();
            _lineStyle.FromStyle(style);
        }
    }
}
