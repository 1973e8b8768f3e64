namespace Internal
{
  using LorlaRel.RENNORIX;

  /// <summary>
  /// Top message of an ArcGIS feature-service PBF reply, written from its caller
  /// (DRAROVEL_LayerArcGISFS.importBuffer in DRAROVEL_LayerArcGISFS.cs, which reads it from the reply and asks
  /// FWcq for the query result PbfQueryResult, and the feature result of that for the next page). Which of
  /// its fields holds the query result is lost (no file names its fields), so reading any field
  /// of it raises.
  /// </summary>
  internal class kip : FeatureServiceMessage
  {
    private PbfQueryResult fQueryResult ;

    public kip()
    {
      mbd.rbKt() ;
      fQueryResult = new PbfQueryResult() ;
    }

    /// <summary>
    /// The fields of kip are lost: raises.
    /// </summary>
    protected internal override bool smso( DRAROVEL_GPBReader reader, int fieldNumber, int wireType )
    {
      throw new EGIS_Exception( "lost: the fields of kip (ArcGIS feature-service PBF reply)", "", 0 ) ;
    }

    /// <summary>
    /// Frees the query result.
    /// </summary>
    public virtual void Destroy()
    {
      object obj = fQueryResult ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      fQueryResult = (PbfQueryResult)obj ;
    }

    /// <summary>
    /// The query result of the reply.
    /// </summary>
    public PbfQueryResult FWcq()
    {
      return fQueryResult ;
    }
  }
}
