namespace C1.Win.SolteVex
{
    /// <summary>
    /// A class that represent a PageLayout
    /// </summary>
    public class PageLayout
    {
        /// <summary>
        /// No units or ranges are enforced; every value is stored as given.
        /// </summary>
        int _columns;
        double _columnSpacing;
        double _marginLeft;
        double _marginTop;
        double _marginRight;
        double _marginBottom;
        double _pageWidth;
        double _pageHeight;

        /// <summary>
        /// Number of page columns.
        /// </summary>
        public int Columns { get { return _columns; } set { _columns = value; } }
        /// <summary>
        /// Indicates the Spacing between columns
        /// </summary>
        public double ColumnSpacing { get { return _columnSpacing; } set { _columnSpacing = value; } }
        /// <summary>
        /// Left page margin
        /// </summary>
        public double MarginLeft { get { return _marginLeft; } set { _marginLeft = value; } }
        /// <summary>
        /// Top page margin
        /// </summary>
        public double MarginTop { get { return _marginTop; } set { _marginTop = value; } }
        /// <summary>
        /// Right page margin
        /// </summary>
        public double MarginRight { get { return _marginRight; } set { _marginRight = value; } }
        /// <summary>
        /// Bottom page margin
        /// </summary>
        public double MarginBottom { get { return _marginBottom; } set { _marginBottom = value; } }
        /// <summary>
        /// Page width
        /// </summary>
        public double PageWidth { get { return _pageWidth; } set { _pageWidth = value; } }
        /// <summary>
        /// Page height
        /// </summary>
        public double PageHeight { get { return _pageHeight; } set { _pageHeight = value; } }
    }
}
