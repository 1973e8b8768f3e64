namespace C1.Win.BeldaTor.Util
{
    /// <summary>
    /// A struct with public fields: copies are independent except DashPattern, which copies share
    /// as one array.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public struct PenStyle
    {
        /// <summary>
        /// Defines the cap style at the start of a line drawn with this pen.
        /// </summary>
        public CapStyle StartCap;

        /// <summary>
        /// Defines the cap style at the end of a line drawn with this pen.
        /// </summary>
        public CapStyle EndCap;

        /// <summary>
        /// Defines the cap style for both ends of dashes in a dashed pen or shape.
        /// </summary>
        public CapStyle DashCap;

        /// <summary>
        /// Defines the visual appearance at the joining of the two lines that comprise this pen.
        /// </summary>
        public LineJoin LineJoin;

        /// <summary>
        /// Setting this property specifies the limit for when a mitered joint is switched to beveled.
        /// </summary>
        public float MiterLimit;

        /// <summary>
        /// Defines the style of the dashes in a dashed pen or shape.
        /// This property is ignored if the DashPattern is not null.
        /// </summary>
        public DashStyle DashStyle;

        /// <summary>
        /// Defines the offset in the DashPattern at which the dash pattern begins.
        /// If DashPattern is null, DashOffset must be between 0.0 and 1.0 inclusive.
        /// If DashPattern is not null, this number multiplies the first element in the DashPattern property.
        /// </summary>
        public float DashOffset;

        /// <summary>
        /// Defines the pattern of dashes and gaps that is used to outline shapes (such as rectangles, ellipses,
        /// and polygons). Assign an array of real numbers to this property to specify the lengths of dash
        /// segments and gap segments. Elements in the array must be positive real numbers. Elements in the
        /// odd-numbered positions of the array specify dashes, and elements in the even-numbered positions
        /// specify gaps. Set this property to null to clear any custom dash pattern.
        /// </summary>
        public float[] DashPattern;

        /// <summary>
        /// Constructs the PenStyle with the specified dash style. Ignores the custom dash pattern.
        /// </summary>
        /// <param name="dashStyle">Dash style to use.</param>
        public PenStyle(DashStyle dashStyle)
        {
            // Both constructors set identical defaults: flat line ends, square dash ends and
            // mitered corners.
            StartCap = CapStyle.Flat;
            EndCap = CapStyle.Flat;
            DashCap = CapStyle.Square;
            LineJoin = LineJoin.Miter;
            // A miter longer than 10 times the half line width is beveled instead.
            MiterLimit = 10.0f;

            DashStyle = dashStyle;
            DashOffset = 0;
            // No custom pattern, so the given dash style applies.
            DashPattern = null;
        }

        /// <summary>
        /// Constructs the PenStyle with the specified dash pattern.
        /// If the specified dash pattern is null or empty, the line will be drawn solid.
        /// </summary>
        /// <param name="dashPattern">The custom dash pattern to use.</param>
        public PenStyle(float[] dashPattern)
        {
            StartCap = CapStyle.Flat;
            EndCap = CapStyle.Flat;
            DashCap = CapStyle.Square;
            LineJoin = LineJoin.Miter;
            MiterLimit = 10.0f;

            // With a custom pattern the offset multiplies the first pattern element, so 0 starts
            // the pattern at its beginning.
            DashOffset = 0;

            // A null or empty pattern falls back to a solid style, so DashPattern is never left as
            // an empty array; consumers only need a null check.
            if (dashPattern == null || dashPattern.Length == 0)
            {
                DashStyle = DashStyle.Solid;
                DashPattern = null;
            }
            else
            {
                // DashStyle.None marks that the custom pattern governs; DashStyle is ignored
                // whenever DashPattern is not null.
                DashStyle = DashStyle.None;
                // The caller's array is stored by reference, so later edits to it change this
                // pen's pattern.
                DashPattern = dashPattern;
            }
        }
    }

}
