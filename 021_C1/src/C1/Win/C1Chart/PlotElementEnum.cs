namespace C1.Win.C1Chart
{
    /// <summary>
    /// Type used in the <see cref="C1.Win.C1Chart.PlotSelection.PlotElement"/> property to define what is hit. 
    /// </summary>
    public enum PlotElementEnum
    {
        /// <summary>
        /// Indicates the element of a single data point.
        /// </summary>
        Points,
        DataPoint = Points, // the single data point under the name the sign dashboard gives it

        /// <summary>
        /// Indicates the element of multiple data points, most often the entire series.
        /// </summary>
        Series,

        /// <summary>
        /// Indicates the text of the chart's labels (named by the dashboards; its value is chosen: the next free one).
        /// </summary>
        Text,

        /// <summary>
        /// The same element as <see cref="Text"/>, under the name the culvert dashboard gives it.
        /// </summary>
        LabelText = Text,

        /// <summary>
        /// The same element as <see cref="Points"/>, under the names the strategy charts give their tool tips.
        /// </summary>
        AnyPoint = Points,
        Element = Points,
        /// <summary>The chart's axes, as the sidewalk dashboard names them (its value is chosen: the next free one).</summary>
        Axis = 3,
    }
}
