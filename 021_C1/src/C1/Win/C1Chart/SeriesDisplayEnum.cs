namespace C1.Win.C1Chart
{
    /// <summary>
    /// Options for the display of data series in PolarPlot, XSLine, XYLine and Scatter chart types.
    /// </summary>
    public enum SeriesDisplayEnum
    {
        /// <summary>
        /// Show the data series.
        /// </summary>
        Show,
        
        /// <summary>
        /// Hide the data series in the plot area.
        /// </summary>
        Hide,
        
        /// <summary>
        /// Exclude the data series from the chart.
        /// </summary>
        Exclude,
        
        /// <summary>
        /// Exclude all NaNs from the series.
        /// </summary>
        ExcludeHoles
    }
}
