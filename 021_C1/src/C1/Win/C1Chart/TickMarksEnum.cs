namespace C1.Win.C1Chart
{
    /// <summary>
    /// Defines the position of the tick marks.
    /// </summary>
    public enum TickMarksEnum
    {
        /// <summary>
        /// No tick marks.
        /// </summary>
        None,

        /// <summary>
        /// Tick marks inside the plot area.
        /// </summary>
        Inside,

        /// <summary>
        /// Tick marks outside the plot area.
        /// </summary>
        Outside,

        /// <summary>
        /// Tick marks displayed across the axis.
        /// </summary>
        Cross,
    };
}
