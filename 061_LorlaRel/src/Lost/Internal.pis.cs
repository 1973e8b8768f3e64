namespace Internal
{
  using LorlaRel.RENNORIX;

  /// <summary>
  /// Compressed geometry message of the ArcGIS feature-service PBF messages (the second geometry
  /// form of the feature PbfFeature in Ty8Bg8j.cs); written from those callers, which only make it and
  /// read it from a length-delimited field. Its fields are lost (no file names them), so reading
  /// any field of it raises.
  /// </summary>
  internal class pis : FeatureServiceMessage
  {
    public pis()
    {
    }

    /// <summary>
    /// The fields of pis are lost: raises.
    /// </summary>
    protected internal override bool smso( DRAROVEL_GPBReader reader, int fieldNumber, int wireType )
    {
      throw new EGIS_Exception( "lost: the fields of pis (ArcGIS feature-service PBF message)", "", 0 ) ;
    }
  }
}
