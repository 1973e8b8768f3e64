namespace C1.Win.C1Chart
{
    /// <summary>
    /// Data sources that can be used to provide data for label polygons, defined in the <see cref="C1.Win.C1Chart.PolygonCollection.Source"/> property.
    /// </summary>
    public enum PolygonSourceEnum
    {
        /// <summary>
        /// The label data for label positions comes from the <see cref="C1.Win.C1Chart.PolygonValues"/> collection containing a set of one or more polygons.
        /// </summary>
        Arrays,

        /// <summary>
        /// The label data for label positions comes from a separate <see cref="C1.Win.C1Chart.ChartDataSeriesCollection"/>, 
        /// each series defining a single polygon. This collection can be bound to a separate DataSource. 
        /// </summary>
        DataSeries,
    }
}
