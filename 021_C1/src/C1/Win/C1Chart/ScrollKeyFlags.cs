namespace C1.Win.C1Chart
{
    /// <summary>
    /// Flags for keyboard scrolling.
    /// </summary>
    [System.Flags]
    public enum ScrollKeyFlags
    {
        /// <summary>
        /// Disable keyboard scrolling.
        /// </summary>
        None = 0x0000,
        /// <summary>
        /// Enable scrolling of chart's elements using arrow keys.
        /// </summary>
        Cursor = 0x0001
    }
}
