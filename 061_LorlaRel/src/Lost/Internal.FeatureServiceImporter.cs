namespace Internal
{
  using LorlaRel.RENNORIX;

  /// <summary>
  /// Importer of an ArcGIS feature-service PBF reply into a vector layer, written from its caller
  /// (DRAROVEL_LayerArcGISFS.importBuffer in DRAROVEL_LayerArcGISFS.cs). How the reply's fields, values, transform
  /// and geometries become shapes is lost (no file shows it), so it raises.
  /// </summary>
  internal static class FeatureServiceImporter
  {
    /// <summary>
    /// Adds the features of _reply to _layer. Lost: raises.
    /// </summary>
    public static void tWcG( kip _reply, DRAROVEL_LayerVector _layer )
    {
      throw new EGIS_Exception( "lost: FiU.tWcG, the import of an ArcGIS feature-service PBF reply", "", 0 ) ;
    }
  }
}
