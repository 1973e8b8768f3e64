namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Table of the projections that raster files name (__Global.CSWktProjectionFactory()), written
  /// from DRAROVEL_LayerECW's use. The table's rows are lost, so a look-up raises.
  /// </summary>
  internal class DRAROVEL_CSWktProjectionFactory
  {
    /// <summary>Projection named _wkt; null for a name that the table lacks.</summary>
    public DRAROVEL_CSWktProjectionItem ByWKT( string _wkt )
    {
      throw new EGIS_Exception( "lost routine DRAROVEL_CSWktProjectionFactory.ByWKT (the projection table is not in the tree)", _wkt, 0 ) ;
    }
  }
}
