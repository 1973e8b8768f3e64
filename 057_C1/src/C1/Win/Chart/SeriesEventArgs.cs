using System;
using C1.Win.Chart.Localization;

namespace C1.Win.Chart
{
    ///<summary>
    /// Provides data for the <see cref="FlexChart.GetSeriesStyles"/> and <see cref="FlexChart.GetSeriesSymbolStyles"/> event.
    ///</summary>
    public class SeriesEventArgs : EventArgs
    {
        private Series _series;

        /// <summary>
        /// Initializes a new instance of the <see cref="SeriesEventArgs"/> class.
        /// </summary>
        /// <param name="item">The chart series.</param>
        internal SeriesEventArgs(Series item)
        {
            // Holds the series the handler is asked to style; the constructor is internal, so only
            // the chart itself raises these events.
            _series = item;
        }

        /// <summary>
        /// Gets the chart series.
        /// </summary>
        [C1Description("SeriesEventArgs.Series", "Gets the chart series.")]
        public Series Series { get { return _series; } }
    }
}
