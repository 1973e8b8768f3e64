namespace C1.Win.Ribbon
{
    /// <summary>
    /// What the elements of the ribbon's view ask of the control that hosts them.
    /// </summary>
    internal partial interface IRibbonControl : ISupportDpi
    {
        /// <summary>Gets whether the control is being designed.</summary>
        bool DesignMode { get; }

        /// <summary>Gets whether the control lays out right to left.</summary>
        bool Rtl { get; }

        /// <summary>Gets whether the control itself can take the focus.</summary>
        bool Selectable { get; }

        /// <summary>Gets the settings the control is drawn with.</summary>
        RibbonStyle RibbonStyle { get; }

        /// <summary>Gets the element styles made from <see cref="RibbonStyle"/>.</summary>
        XStyleSet XStyleSet { get; }

        /// <summary>Gets whether the control is initializing (between BeginInit and EndInit).</summary>
        bool Initializing { get; }

        /// <summary>Gets whether updates are held back (while the control initializes).</summary>
        bool UpdatingSuppressed { get; }

        /// <summary>
        /// Marks the layout (and with <paramref name="restyle"/> the styles) out of date; with
        /// <paramref name="now"/> the control lays out at once, else when it next paints.
        /// </summary>
        void Update(bool restyle, bool now = false);
    }
}
