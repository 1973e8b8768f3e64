namespace C1.Win.Ribbon
{
    /// <summary>
    /// A part of the ribbon's object model (the ribbon, a tab, a group or an item), as the parts
    /// and their elements reach each other.
    /// </summary>
    public partial interface IRibbonItem
    {
        /// <summary>
        /// The part that holds this one in one of its collections, or null.
        /// </summary>
        IRibbonItem Owner { get; }

        /// <summary>
        /// The ribbon control this part belongs to, or null while it is on none.
        /// </summary>
        RibbonControl RibbonControl { get; }

        /// <summary>
        /// True while the ribbon that holds the part is being initialized.
        /// </summary>
        bool Initializing { get; }
    }
}
