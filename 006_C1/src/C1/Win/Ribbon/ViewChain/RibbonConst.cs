namespace C1.Win.Ribbon
{
    /// <summary>Sizes the ribbon's parts are laid out with, in logical pixels.</summary>
    internal static class RibbonConst
    {
        /// <summary>The size of an item's small image (and a tab's icon).</summary>
        internal static readonly System.Drawing.Size Ribbon_SmallImageSize = new System.Drawing.Size(16, 16);

        /// <summary>The size of the button that opens the quick access toolbar's menu.</summary>
        internal static readonly System.Drawing.Size QatMenuButtonSize = new System.Drawing.Size(13, 22);
    }
}
