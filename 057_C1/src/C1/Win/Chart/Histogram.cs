/*
 * Turns the series' raw y values into histogram bins and supplies them to the chart as x and y
 * data. On each GetValues call the y data read from the base Series goes to a HistogramCalculator.
 * The bin edges come back as x, plain or cumulative according to CumulativeMode, and the bin
 * values come back as y. Binning settings live in the calculator and are forwarded to it. Changes
 * to the calculator, the normal curve, the appearance or the frequency polygon style all end in
 * Invalidate. GetStyle serves the overlay styles under the names "NormalCurve" and
 * "FrequencyPolygon".
 */
using System;
using C1.Chart;
using C1.Win.Chart.Localization;

namespace C1.Win.Chart
{
    public class Histogram : Series, IHistogramSeries, IDistributionSeries
    {
        private ChartStyle _frequencyPolygonStyle;
        /// <summary>
        /// Owns the binning settings and the computed label and value arrays. CumulativeMode and
        /// BinWidth only forward to it and do not call Invalidate themselves.
        /// </summary>
        private HistogramCalculator _calculator;
        private NormalCurve _normalCurve;
        private HistogramAppearance _histogramAppearance;

        public Histogram()
        {
            // Assigning through the property rather than the field also hooks the curve's
            // PropertyChanged to Invalidate.
            NormalCurve = new NormalCurve();
            _calculator = new HistogramCalculator();
            // Redrawing after a CumulativeMode or BinWidth change depends on the calculator
            // raising this event.
            _calculator.PropertyChanged += (s, e) =>
            {
                this.Invalidate();
            };
            _histogramAppearance = HistogramAppearance.Histogram;
        }

        //interface HistogramSeries
        INormalCurve IHistogramSeries.NormalCurve
        {
            get
            {
                return this.NormalCurve;
            }
        }

        /// <summary>
        /// Gets or sets the appearance type.
        /// </summary>
        [C1Description("Histogram.HistogramAppearance", "Gets or sets the Appearance Type.")]
        public HistogramAppearance HistogramAppearance
        {
            get
            {
                return _histogramAppearance;
            }
            set
            {
                _histogramAppearance = value;
                Invalidate();
            }
        }

        [C1Description("Histogram.CumulativeMode", "Gets or sets the cumulative mode state")]
        public bool CumulativeMode
        {
            get
            {
                return _calculator.Cumulative;
            }
            set
            {
                _calculator.Cumulative = value;
            }
        }

        [C1Description("Histogram.BinWidth", "Gets or sets a positive decimal number for the range of a bin.")]
        public double BinWidth
        {
            get
            {
                return _calculator.IntervalWidth;
            }
            set
            {
                _calculator.IntervalWidth = value;
            }
        }

        [C1Description("Histogram.NormalCurve", "Gets or sets the Normal Curve")]
        public NormalCurve NormalCurve
        {
            get
            {
                return _normalCurve;
            }
            set
            {
                _normalCurve = value;
                // A null curve is accepted; GetStyle then sends the "NormalCurve" name on to the
                // base style lookup.
                if (_normalCurve != null)
                {
                    _normalCurve.PropertyChanged += (s, o) =>
                    {
                        Invalidate();
                    };
                }
            }
        }

        [C1Description("Histogram.FrequencyPolygonStyle", "Gets or sets the FrequencyPolygonStyle property.")]
        public ChartStyle FrequencyPolygonStyle
        {
            get
            {
                return _frequencyPolygonStyle;
            }
            set
            {
                _frequencyPolygonStyle = value;
                Invalidate();
            }
        }

        public override double[] GetValues(int dim)
        {
            // Only the y dimension is read, and it is passed as both the labels and the values
            // arguments. The bins are therefore recomputed from y alone on every call, whichever
            // dim is asked for.
            var y = base.GetValues(1);
            this.SetLabels(y, y);
            if (dim == 0)
            {
                // The cumulative flag picks which label array becomes the x data; the y data is
                // the same Values array in both modes.
                if (!_calculator.Cumulative)
                    return _calculator.Labels;
                else
                    return _calculator.CumulativeLabels;
            }
            else if (dim == 1)
            {
                return _calculator.Values;
            }
            // Any dim other than 0 or 1 gets null.
            return null;
        }

        void SetLabels(double[] labels, double[] values)
        {
            // No x-label strings are passed, so the calculator works from the numbers alone.
            _calculator.Calculate(labels, values, this.GetChartType(), null);
        }

        protected override void OnDataSourceChanged()
        {
            // The calculator is cleared before the base handler runs, so nothing started by the
            // base handler can read bins left from the previous source.
            _calculator.Reset();
            base.OnDataSourceChanged();
        }

        /// <summary>
        /// Returns the ChartType enumeration that represents this type of Series.
        /// </summary>
        /// <returns>A ChartType enumeration value.</returns>
		protected override ChartType? GetChartType()
		{
			return C1.Chart.ChartType.Histogram;
		}

        protected override _Style GetStyle(string name = null)
        {
            // While the curve is hidden, or has no style, null is returned rather than the base
            // style, so no style is supplied for it.
            if (name == "NormalCurve" && NormalCurve != null)
            {
                _Style s = ((IStyleProvider)NormalCurve).GetStyle(null);
                if (s != null && NormalCurve.Visible)
                    return s;
                return null;
            }
            else if (name == "FrequencyPolygon" && FrequencyPolygonStyle != null)
                return FrequencyPolygonStyle.ToStyle();
            // Other names land here, and so do "NormalCurve" with no curve and "FrequencyPolygon"
            // with no style set.
            return base.GetStyle(name);
        }
    }
}
