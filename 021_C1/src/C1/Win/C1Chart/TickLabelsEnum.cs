namespace C1.Win.C1Chart
{
    /// <summary>
    /// Defines the position of axis annotation (tick labels).
    /// </summary>
    public enum TickLabelsEnum
    {
        /// <summary>
        /// No tick labels.
        /// </summary>
        None,

        /// <summary>
        /// Tick labels are aligned with the high end of the axis.
        /// </summary>
        High,

        /// <summary>
        /// Tick labels are aligned with the low end of the axis.
        /// </summary>
        Low,

        /// <summary>
        /// Tick labels are aligned next to tick marks/axis.
        /// </summary>
        NextToAxis,
    };
}
