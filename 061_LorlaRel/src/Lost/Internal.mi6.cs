namespace Internal
{
  using LorlaRel.RENNORIX;

  /// <summary>
  /// Coordinate transform message of the ArcGIS feature-service PBF messages (the transform of the
  /// query result PbfFeatureResult in Ty8Bg8j.cs); written from those callers, which only make it and read it
  /// from a length-delimited field. Its fields are lost (no file names them), so reading any field
  /// of it raises.
  /// </summary>
  internal class mi6 : FeatureServiceMessage
  {
    public mi6()
    {
    }

    /// <summary>
    /// The fields of mi6 are lost: raises.
    /// </summary>
    protected internal override bool smso( DRAROVEL_GPBReader reader, int fieldNumber, int wireType )
    {
      throw new EGIS_Exception( "lost: the fields of mi6 (ArcGIS feature-service PBF message)", "", 0 ) ;
    }
  }
}
