namespace Internal
{
  using LorlaRel.RENNORIX;

  /// <summary>
  /// Extra item message of the ArcGIS feature-service PBF messages (the last repeated field of the
  /// query result PbfFeatureResult in Ty8Bg8j.cs); written from those callers, which only make it and read it
  /// from a length-delimited field. Its fields are lost (no file names them), so reading any field
  /// of it raises.
  /// </summary>
  internal class vix : FeatureServiceMessage
  {
    public vix()
    {
    }

    /// <summary>
    /// The fields of vix are lost: raises.
    /// </summary>
    protected internal override bool smso( DRAROVEL_GPBReader reader, int fieldNumber, int wireType )
    {
      throw new EGIS_Exception( "lost: the fields of vix (ArcGIS feature-service PBF message)", "", 0 ) ;
    }
  }
}
