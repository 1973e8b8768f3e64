namespace Internal
{
  using LorlaRel.RENNORIX;

  /// <summary>
  /// Base of the ArcGIS feature-service PBF messages (PbfQueryResult, PbfObjectIdsResult, PbfExtentCountResult and the messages of
  /// Ty8Bg8j.cs); written from those callers. It is the message base ProtoMessage (DRAROVEL_LayerArcGISFS.cs) under
  /// the field handler name smso: Read walks the fields and hands each one to smso, and a field
  /// that smso does not take is skipped.
  /// </summary>
  internal class FeatureServiceMessage : ProtoMessage
  {
    /// <summary>
    /// Reads one field of the message; returns false when the field is not one of its own.
    /// </summary>
    protected internal virtual bool smso( DRAROVEL_GPBReader reader, int fieldNumber, int wireType )
    {
      return false ;
    }

    /// <summary>
    /// Hands the field to smso.
    /// </summary>
    protected internal override bool readField( DRAROVEL_GPBReader reader, int fieldNumber, int wireType )
    {
      return smso( reader, fieldNumber, wireType ) ;
    }
  }
}
