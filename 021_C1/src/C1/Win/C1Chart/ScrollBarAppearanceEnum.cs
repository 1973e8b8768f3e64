namespace C1.Win.C1Chart
{
    /// <summary>
    /// Specifies appearance for the scrolling input interface.
    /// </summary>
    public enum ScrollBarAppearanceEnum
    {
        /// <summary>
        /// The normal appearance for the input interface. 
        /// </summary>
        Normal,

        /// <summary>
        /// Flat appearance for the input interface.
        /// </summary>
        Flat,

        /// <summary>
        /// XP-style appearance for the input interface.
        /// </summary>
        XP
    };
}
