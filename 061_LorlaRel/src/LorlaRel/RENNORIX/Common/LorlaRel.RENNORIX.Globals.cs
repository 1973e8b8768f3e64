namespace LorlaRel.RENNORIX.Common
{
    #region Constants

    /// <summary>
    /// Commonly used Constants that errors do not change them accidentally.
    /// Call as Globals.Constant.
    /// </summary>
    public static class Globals
    {
        #region Constants

        // Final zoom factors
        /// <summary>
        /// Finish forward zoom factor.
        /// </summary>
        public const double ZOOM_FACTOR = 1.8;

        // Keyboard scroll
        /// <summary>
        /// Line Scroll Constant Value.
        /// </summary>
        public const int LINE_SCROLL = 20;
        /// <summary>
        /// Page Scroll Constants Value.
        /// </summary>
        public const int PAGE_SCROLL = 90;

        #endregion
    }

    #endregion
}
