namespace LorlaRel.RENNORIX
{
  public partial struct DRAROVEL_VarInt
  {
    /// <summary>
    /// Zigzag encoding of a 32-bit value, the inverse of unzigzag32: 0, -1, 1, -2, 2 give
    /// 0, 1, 2, 3, 4.
    /// </summary>
    public uint zigzag32( int _val )
    {
      return (uint)( ( _val << 1 ) ^ ( _val >> 31 ) ) ;
    }

    /// <summary>
    /// Zigzag encoding of a 64-bit value, the inverse of unzigzag64.
    /// </summary>
    public ulong zigzag64( long _val )
    {
      return (ulong)( ( _val << 1 ) ^ ( _val >> 63 ) ) ;
    }
  }

  /// <summary>
  /// Wire types of protocol buffer field keys (the low 3 bits of a key).
  /// </summary>
  public enum DRAROVEL_GPBWireTyped
  {
    /// <summary>Varint.</summary>
    VarInt = 0,

    /// <summary>Length-delimited data.</summary>
    LengthDelimited = 2
  }
}
