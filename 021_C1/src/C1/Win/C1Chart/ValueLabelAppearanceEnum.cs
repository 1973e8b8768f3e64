namespace C1.Win.C1Chart
{
    /// <summary>
    /// Defines the appearance of the markers of the ValueLabel object.
    /// </summary>
    public enum ValueLabelAppearanceEnum
    {
        /// <summary>
        /// Displays only label
        /// </summary>
        Label,
        /// <summary>
        /// Display label with triangle shaped "pointer". 
        /// </summary>
        TriangleMarker,
        /// <summary>
        /// Display label with arrow shaped "pointer".
        /// </summary>
        ArrowMarker,
        /// <summary>
        /// Display label with marker with customized shape determined by  <see cref="C1.Win.C1Chart.LineMarker"/> class.
        /// </summary>
        CustomMarker,
    };
}
