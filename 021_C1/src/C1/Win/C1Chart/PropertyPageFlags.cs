namespace C1.Win.C1Chart
{
    /// <summary>
    /// Enumeration with flags for property pages.
    /// </summary>
    [System.Flags]
    public enum PropertyPageFlags
    {
        /// <summary>
        /// Include the simple property gallery in the property pages.
        /// </summary>
        GallerySimple = 0x0001,
        /// <summary>
        /// Include the complex property gallery in the property pages.
        /// </summary>
        GalleryComplex = 0x0002,
        /// <summary>
        /// Include the main series data in the property pages.
        /// </summary>
        Group0Data = 0x0004,
        /// <summary>
        /// Include the main series data binding in the property pages.
        /// </summary>
        Group0DataBinding = 0x0008,
        /// <summary>
        /// Include the main series data table in the property pages.
        /// </summary>
        Group0DataTable = 0x0010,
        /// <summary>
        /// Include the extra series data source in the property pages.
        /// </summary>
        Group1Data = 0x0020,
        /// <summary>
        /// Include the extra series data binding in the property pages.
        /// </summary>
        Group1DataBinding = 0x0040,
        /// <summary>
        /// Include the extra series data table in the property pages.
        /// </summary>
        Group1DataTable = 0x0080,
        /// <summary>
        /// Include X axis properties in the property pages.
        /// </summary>
        AxisX = 0x0100,
        /// <summary>
        /// Include X axis scale in the property pages.
        /// </summary>
        AxisXScale = 0x0200,
        /// <summary>
        /// Include X axis annotation in the property pages.
        /// </summary>
        AxisXAnno = 0x0400,
        /// <summary>
        /// Include X axis gridlines in the property pages.
        /// </summary>
        AxisXGridLines = 0x0800,
        /// <summary>
        /// Include Y axis in the property pages.
        /// </summary>
        AxisY = 0x1000,
        /// <summary>
        /// Include Y axis scale in the property pages.
        /// </summary>
        AxisYScale = 0x2000,
        /// <summary>
        /// Include Y axis annotation in the property pages.
        /// </summary>
        AxisYAnno = 0x4000,
        /// <summary>
        /// Include Y axis gridlines in the property pages.
        /// </summary>
        AxisYGridLines = 0x8000,
        /// <summary>
        /// Include Y2 axis in the property pages.
        /// </summary>
        AxisY2 = 0x10000,
        /// <summary>
        /// Include Y2 axis scale in the property pages.
        /// </summary>
        AxisY2Scale = 0x20000,
        /// <summary>
        /// Include Y2 axis annotation in the property pages.
        /// </summary>
        AxisY2Anno = 0x40000,
        /// <summary>
        /// Include Y2 axis gridlines in the property pages.
        /// </summary>
        AxisY2GridLines = 0x80000,
        /// <summary>
        /// Include the main chart appearance properties in the property pages.
        /// </summary>
        Appearance = 0x100000,
        /// <summary>
        /// Include the chart area appearance properties in the property pages.
        /// </summary>
        AppearanceChartArea = 0x200000,
        /// <summary>
        /// Include the header appearance properties in the property pages.
        /// </summary>
        AppearanceHeader = 0x400000,
        /// <summary>
        /// Include the footer appearance properties in the property pages.
        /// </summary>
        AppearanceFooter = 0x800000,
        /// <summary>
        /// Include the legend appearance properties in the property pages.
        /// </summary>
        AppearanceLegend = 0x1000000,
        /// <summary>
        /// Include the plot area appearance properties in the property pages.
        /// </summary>
        AppearancePlotArea = 0x2000000,
        /// <summary>
        /// Include preview in the property pages.
        /// </summary>
        Preview = 0x4000000,
        /// <summary>
        /// Include all property pages.
        /// </summary>
        All = 0x7FFFFFF
    };
}
