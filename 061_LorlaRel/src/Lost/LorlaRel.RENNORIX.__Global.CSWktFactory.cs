namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    private static Internal.DRAROVEL_CSWktFactory csWktFactory ;
    private static Internal.DRAROVEL_CSWktProjectionFactory csWktProjectionFactory ;

    /// <summary>Shared table of the geographic systems that raster files name by datum (written from DRAROVEL_LayerECW's use).</summary>
    internal static Internal.DRAROVEL_CSWktFactory CSWktFactory()
    {
      if ( csWktFactory == null )
        csWktFactory = new Internal.DRAROVEL_CSWktFactory() ;
      return csWktFactory ;
    }

    /// <summary>Shared table of the projections that raster files name (written from DRAROVEL_LayerECW's use).</summary>
    internal static Internal.DRAROVEL_CSWktProjectionFactory CSWktProjectionFactory()
    {
      if ( csWktProjectionFactory == null )
        csWktProjectionFactory = new Internal.DRAROVEL_CSWktProjectionFactory() ;
      return csWktProjectionFactory ;
    }
  }
}
