namespace C1.Win.C1Chart
{
    /// <summary>
    /// Specify symbol shape used to render point symbols, defined in the <see cref="C1.Win.C1Chart.SymbolStyle.Shape"/> property. 
    /// </summary>
    public enum SymbolShapeEnum
    {
        /// <summary>
        /// Don't draw symbol.
        /// </summary>
        None,

        /// <summary>
        /// Box symbol.
        /// </summary>
        Box,

        /// <summary>
        /// Dot symbol.
        /// </summary>
        Dot,

        /// <summary>
        /// Triangle symbol.
        /// </summary>
        Tri,

        /// <summary>
        /// Diamond symbol.
        /// </summary>
        Diamond,

        /// <summary>
        /// Inverted triangle symbol.
        /// </summary>
        InvertedTri,

        /// <summary>
        /// Star symbol.
        /// </summary>
        Star,

        /// <summary>
        /// Vertical line symbol.
        /// </summary>
        VerticalLine,

        /// <summary>
        /// Horizontal line symbol.
        /// </summary>
        HorizontalLine,

        /// <summary>
        /// Simple cross symbol.
        /// </summary>
        Cross,

        /// <summary>
        /// Diagonal cross symbol.
        /// </summary>
        DiagCross,

        /// <summary>
        /// Circle symbol.
        /// </summary>
        Circle,

        /// <summary>
        /// Square symbol.
        /// </summary>
        Square,

        /// <summary>
        /// Hollow triangle symbol.
        /// </summary>
        OpenTri,

        /// <summary>
        /// Hollow diamond symbol.
        /// </summary>
        OpenDiamond,

        /// <summary>
        /// Hollow inverted triangle symbol.
        /// </summary>
        OpenInvertedTri,
    }
}
