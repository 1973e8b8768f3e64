/*
 * A chart series for radar charts whose optional RadarChartType choice is translated into the
 * general ChartType. Area, Line, LineSymbols and Scatter each map to the ChartType of the same
 * name. An unset value, or any other value, makes GetChartType return null. The setter invalidates
 * the series only when the value actually changes.
 */
using C1.Chart;
using C1.Win.Chart.Localization;

namespace C1.Win.Chart
{
    /// <summary>
    /// Represents a RadarSeries.
    /// </summary>
    public class RadarSeries : Series
    {
        private RadarChartType? _type;

        /// <summary>
        /// Gets or sets the type of the RadarSeries.
        /// </summary>        
        [C1Description("RadarSeries.ChartType", "Gets or sets the chart type.")]        
        public virtual RadarChartType? ChartType
        {
            get
            {
                return _type;
            }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    Invalidate();
                }
            }
        }

        protected override C1.Chart.ChartType? GetChartType()
        {
        
            RadarChartType? type=this.ChartType;
            if (type.HasValue)
                switch (type.Value)
                {
                    case RadarChartType.Area:
                        return C1.Chart.ChartType.Area;
                    case RadarChartType.Line:
                        return C1.Chart.ChartType.Line;
                    case RadarChartType.LineSymbols:
                        return C1.Chart.ChartType.LineSymbols;
                    case RadarChartType.Scatter:
                        return C1.Chart.ChartType.Scatter;
                }
            // Reached when ChartType is null or matches none of the four mapped cases.
            return null;
        }
    }
}
