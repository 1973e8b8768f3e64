namespace Internal
{
  using LorlaRel.RENNORIX;

  /// <summary>
  /// Extent message of the ArcGIS feature-service PBF messages (the extent of PbfExtentCountResult, the envelope of
  /// PbfFeature in Ty8Bg8j.cs); written from those callers, which only make it and read it from a length-
  /// delimited field. Its fields are lost (no file names them), so reading any field of it raises.
  /// </summary>
  internal class xik : FeatureServiceMessage
  {
    public xik()
    {
    }

    /// <summary>
    /// The fields of xik are lost: raises.
    /// </summary>
    protected internal override bool smso( DRAROVEL_GPBReader reader, int fieldNumber, int wireType )
    {
      throw new EGIS_Exception( "lost: the fields of xik (ArcGIS feature-service PBF message)", "", 0 ) ;
    }
  }
}
