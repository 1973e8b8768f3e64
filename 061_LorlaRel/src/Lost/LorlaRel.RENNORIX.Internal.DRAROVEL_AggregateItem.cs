using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Written from its callers: the item of one grid cell of the binning and grid-clustering
  /// aggregators (GIS_Aggregator.Methods.cs, GIS_Aggregator.Clustering.cs,
  /// DRAROVEL_AggregatorBinningHexagonAbstract.cs). LagsResetItems gives each cell its grid point
  /// once (the cell's column and row for the square binning, the cell centre for the hexagonal
  /// binning and the square clustering grid); LagsAddShape adds the member shapes through Add, and
  /// LagsCreateAggregatedShape draws the cell from its grid point. It is a
  /// T_AggregatorItemAbstract, since DRAROVEL_AggregatorAbstract.LagsMakeItemsVisit reads Count and
  /// uids from every item.
  /// </summary>
  internal class DRAROVEL_AggregateItem : T_AggregatorItemAbstract
  {
    /// <summary>
    /// Grid point of the cell, in the units of the grid (map units or screen pixels).
    /// </summary>
    internal DRAROVEL_Point FGridPoint ;

    /// <summary>
    /// Creates an item whose grid point is the origin until SetGridPoint is called.
    /// </summary>
    public DRAROVEL_AggregateItem()
    {
      FGridPoint = LorlaRel.RENNORIX.__Global.GisPoint( 0, 0 ) ;
    }

    /// <summary>
    /// Grid point given by SetGridPoint.
    /// </summary>
    /// <returns>grid point of the cell</returns>
    public DRAROVEL_Point GetGridPoint()
    {
      return FGridPoint ;
    }

    /// <summary>
    /// Sets the grid point of the cell; the members added later do not move it.
    /// </summary>
    /// <param name="_pt">grid point</param>
    public void SetGridPoint( DRAROVEL_Point _pt )
    {
      FGridPoint = _pt ;
    }
  }
}
