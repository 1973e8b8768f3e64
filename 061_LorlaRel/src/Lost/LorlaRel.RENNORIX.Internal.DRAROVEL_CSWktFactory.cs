namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Table of the geographic systems that raster files name by datum (__Global.CSWktFactory()),
  /// written from DRAROVEL_LayerECW's use. The table's rows are lost, so a look-up raises.
  /// </summary>
  internal class DRAROVEL_CSWktFactory
  {
    /// <summary>Geographic system named _wkt; null for a name that the table lacks.</summary>
    public DRAROVEL_CSWktGeographicItem ByWKT( string _wkt )
    {
      throw new EGIS_Exception( "lost routine DRAROVEL_CSWktFactory.ByWKT (the datum table is not in the tree)", _wkt, 0 ) ;
    }
  }
}
