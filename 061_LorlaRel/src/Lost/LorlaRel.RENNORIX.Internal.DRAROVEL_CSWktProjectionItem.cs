namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// One projection of the raster-file projection table, written from DRAROVEL_LayerECW's use:
  /// the layer looks a file's projection name up in __Global.CSWktProjectionFactory() and prepares
  /// a projected system from the projection's EPSG code and its parameters.
  /// </summary>
  internal class DRAROVEL_CSWktProjectionItem
  {
    /// <summary>EPSG code of the projection method.</summary>
    public int ProjectionEPSG ;

    /// <summary>Parameters of the projection; longitudes are relative to Greenwich.</summary>
    public DRAROVEL_CSProjParametersInternal Parameters ;
  }
}
