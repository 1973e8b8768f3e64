namespace LorlaRel.Database
{
  /// <summary>
  ///   Connector codes of a SQL layer path, written from its callers (the SDE raster layers'
  ///   PreRecognize, which pass them to DRAROVEL_DbAbstract.PreRecognize as the SQL type): the
  ///   codes are those that __Global.ReadSQLParamsFromPath gives for each connector entry.
  /// </summary>
  public static class DRAROVEL_DbProviderIndex
  {
    /// <summary>
    ///   ADO connector (ADO or ADO64 entry).
    /// </summary>
    public const int Ado = 1 ;

    /// <summary>
    ///   ADO.NET connector.
    /// </summary>
    public const int AdoNet = 4 ;

    /// <summary>
    ///   Oracle OCI connector.
    /// </summary>
    public const int Oci = 5 ;
  }
}
