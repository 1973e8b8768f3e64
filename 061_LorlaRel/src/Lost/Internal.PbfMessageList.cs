namespace Internal
{
  using LorlaRel.RENNORIX;

  /// <summary>
  /// Repeated message field of the ArcGIS feature-service PBF messages (Ty8Bg8j.cs); written from
  /// its callers. It is the message list ProtoMessageList (DRAROVEL_LayerArcGISFS.cs) under the name wWDf for reading
  /// one more item.
  /// </summary>
  internal class PbfMessageList<T> : ProtoMessageList<T> where T : ProtoMessage, new()
  {
    public PbfMessageList()
    {
    }

    /// <summary>
    /// Reads the item that the reader's last key announces for _fieldNumber and adds it;
    /// false when the key is not that field's length-delimited entry.
    /// </summary>
    public bool wWDf( DRAROVEL_GPBReader _reader, int _fieldNumber )
    {
      return ReadItem( _reader, _fieldNumber ) ;
    }
  }
}
