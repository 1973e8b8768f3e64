namespace C1.Win.C1Chart
{
    /// <summary>
    /// Modes for how the chart is printed are defined in the <see cref="C1.Win.C1Chart.C1Chart.PrintScale"/> property.
    /// </summary>
    public enum PrintScaleEnum
    {

        /// <summary>
        /// No scaling. 
        /// </summary>
        ScaleNone,

        /// <summary>
        /// Scales the chart to 1 page.
        /// </summary>
        ScaleToFit,

        /// <summary>
        /// Scales the chart to fit the height of one page. 
        /// </summary>
        ScaleToHeight,

        /// <summary>
        /// Scales the chart to the maximum size possible on one page. 
        /// </summary>
        ScaleToMax,

        /// <summary>
        /// Scales the chart to fit the width of one page. 
        /// </summary>
        ScaleToWidth,
    }
}
