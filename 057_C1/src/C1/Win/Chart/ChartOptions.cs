using System;
using System.ComponentModel;
using C1.Chart;

namespace C1.Win.Chart
{
    /// <summary>
    /// Options of particular chart types (columns, bubbles, funnels, histograms, lines).
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ChartOptions
    {
        readonly FlexChart _chart;
        string _clusterSize = "70%";
        bool _interpolateNulls;
        int _bubbleMinSize = 5, _bubbleMaxSize = 30;
        double _funnelNeckWidth = 0.2, _funnelNeckHeight;
        FunnelChartType _funnelType;
        bool _histogramCumulativeMode, _histogramNormalCurve;
        double _histogramBinWidth = double.NaN;
        HistogramAppearance _histogramAppearance;

        internal ChartOptions(FlexChart chart)
        {
            _chart = chart;
        }

        void Set<T>(ref T field, T value)
        {
            if (!Equals(field, value))
            {
                field = value;
                _chart?.Redraw();
            }
        }

        /// <summary>Gets or sets the share of the x step a cluster of columns takes, in percent ("70%") or as a fraction.</summary>
        [DefaultValue("70%")]
        public string ClusterSize { get { return _clusterSize; } set { Set(ref _clusterSize, value); } }

        /// <summary>Gets or sets whether lines and areas run over missing values.</summary>
        [DefaultValue(false)]
        public bool InterpolateNulls { get { return _interpolateNulls; } set { Set(ref _interpolateNulls, value); } }

        /// <summary>Gets or sets the size of the smallest bubble in pixels.</summary>
        [DefaultValue(5)]
        public int BubbleMinSize { get { return _bubbleMinSize; } set { Set(ref _bubbleMinSize, value); } }

        /// <summary>Gets or sets the size of the largest bubble in pixels.</summary>
        [DefaultValue(30)]
        public int BubbleMaxSize { get { return _bubbleMaxSize; } set { Set(ref _bubbleMaxSize, value); } }

        /// <summary>Gets or sets the width of the funnel neck (share of the width).</summary>
        [DefaultValue(0.2)]
        public double FunnelNeckWidth { get { return _funnelNeckWidth; } set { Set(ref _funnelNeckWidth, value); } }

        /// <summary>Gets or sets the height of the funnel neck (share of the height).</summary>
        [DefaultValue(0.0)]
        public double FunnelNeckHeight { get { return _funnelNeckHeight; } set { Set(ref _funnelNeckHeight, value); } }

        /// <summary>Gets or sets the shape of the funnel.</summary>
        [DefaultValue(FunnelChartType.Default)]
        public FunnelChartType FunnelType { get { return _funnelType; } set { Set(ref _funnelType, value); } }

        /// <summary>Gets or sets whether a histogram shows running totals.</summary>
        [DefaultValue(false)]
        public bool HistogramCumulativeMode { get { return _histogramCumulativeMode; } set { Set(ref _histogramCumulativeMode, value); } }

        /// <summary>Gets or sets the width of the histogram bins (NaN for automatic).</summary>
        [DefaultValue(double.NaN)]
        public double HistogramBinWidth { get { return _histogramBinWidth; } set { Set(ref _histogramBinWidth, value); } }

        /// <summary>Gets or sets whether a normal curve is drawn over the histogram.</summary>
        [DefaultValue(false)]
        public bool HistogramNormalCurve { get { return _histogramNormalCurve; } set { Set(ref _histogramNormalCurve, value); } }

        /// <summary>Gets or sets how the histogram is drawn.</summary>
        [DefaultValue(HistogramAppearance.Histogram)]
        public HistogramAppearance HistogramAppearance { get { return _histogramAppearance; } set { Set(ref _histogramAppearance, value); } }

        /// <summary>
        /// Returns an empty string, so that the property grid shows no text.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }
}

namespace C1.Chart
{
    /// <summary>
    /// The shape of a funnel chart.
    /// </summary>
    public enum FunnelChartType
    {
        Default,
        Rectangle,
    }

    /// <summary>
    /// How a histogram is drawn.
    /// </summary>
    public enum HistogramAppearance
    {
        Histogram,
        FrequencyPolygon,
        Both,
    }
}
