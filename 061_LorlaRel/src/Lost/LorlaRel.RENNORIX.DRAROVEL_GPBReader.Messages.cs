namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// The reads that the message classes of the ArcGIS feature-service PBF reader (DRAROVEL_LayerArcGISFS.cs, PbfQueryResult,
  /// PbfObjectIdsResult, PbfExtentCountResult, Ty8Bg8j.cs) call on the reader and that GPB.cs does not hold; written from those
  /// callers, after the protocol-buffers encoding that GPB.cs follows.
  /// </summary>
  public partial class DRAROVEL_GPBReader
  {
    private int lastKey ;

    /// <summary>
    /// The field key that ReadFieldKey read last.
    /// </summary>
    public int LastKey
    {
      get { return lastKey ; }
    }

    /// <summary>
    /// Reads a length-delimited field (its length, then its bytes) and returns a reader over
    /// those bytes alone; this reader moves past them.
    /// </summary>
    public DRAROVEL_GPBReader CreateSubReader()
    {
      uint size = ReadSize() ;
      if( (long)size > Size - Position )
        throw new System.ArgumentException( "Message length exceeds the remaining buffer data." ) ;
      byte[] data = new byte[size] ;
      readBuffer( data, 0, size ) ;
      return new DRAROVEL_GPBReader( data, size ) ;
    }

    /// <summary>
    /// Reads an enum field: a varint.
    /// </summary>
    public int ReadEnum()
    {
      return readVarInt32() ;
    }

    /// <summary>
    /// Reads a bool field: a varint, true when not 0.
    /// </summary>
    public bool ReadBoolean()
    {
      return readVarUInt64() != 0 ;
    }

    /// <summary>
    /// Reads a float field: 4 bytes, little-endian.
    /// </summary>
    public float ReadFloat()
    {
      byte[] data = new byte[4] ;
      readBuffer( data, 0, 4 ) ;
      if( !System.BitConverter.IsLittleEndian )
        System.Array.Reverse( data ) ;
      return System.BitConverter.ToSingle( data, 0 ) ;
    }

    /// <summary>
    /// Reads a double field: 8 bytes, little-endian.
    /// </summary>
    public double ReadDouble()
    {
      byte[] data = new byte[8] ;
      readBuffer( data, 0, 8 ) ;
      if( !System.BitConverter.IsLittleEndian )
        System.Array.Reverse( data ) ;
      return System.BitConverter.ToDouble( data, 0 ) ;
    }
  }
}
