namespace C1.Win.C1Chart
{
    /// <summary>
    /// The text rotation angle values.  Used in the <see cref="C1.Win.C1Chart.LabelStyle.Rotation"/> property.
    /// </summary>
    public enum RotationEnum
    {
        /// <summary>
        /// Rotate the text 0 degrees (default).
        /// </summary>
        Rotate0,

        /// <summary>
        /// Rotate the text 90 degrees. 
        /// </summary>
        Rotate90,

        /// <summary>
        /// Rotate the text 180 degrees. 
        /// </summary>
        Rotate180,

        /// <summary>
        /// Rotate the text 270 degrees. 
        /// </summary>
        Rotate270
    };
}
