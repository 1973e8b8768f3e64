namespace C1.Chart
{
    /// <summary>
    /// Holds one axis label: the data value it marks, the text shown for it and the rectangle it
    /// occupies.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class AxisLabel
    {
        #region Properties

        /// <summary>
        /// Gets or sets the associated value.
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// Gets or sets its label.
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets its Rect.
        /// </summary>
        public _Rect Rect { get; set; }

        #endregion
    }
}
