namespace LorlaRel.RENNORIX
{
  using System;

  public partial class DRAROVEL_FileCADRGDecoder
  {
    /// <summary>
    ///   Changes the byte order of a 16-bit value when the file's byte order differs from the
    ///   machine's (like swapUInt32 and swapDouble).
    /// </summary>
    /// <param name="_value">value to swap in place</param>
    internal void EpnO( ref ushort _value )
    {
      if ( swapBytes )
        _value = (ushort)( ( _value >> 8 ) | ( ( _value & 0xFF ) << 8 ) ) ;
    }
  }

  public static partial class __Global
  {
    /// <summary>
    ///   Path of the CADRG table of contents that the decoder opens.
    /// </summary>
    internal static string PathCADRG ;

    /// <summary>
    ///   Finds an ASCII marker in a byte buffer.
    /// </summary>
    /// <param name="_buffer">bytes to search</param>
    /// <param name="_count">number of bytes of the buffer to search</param>
    /// <param name="_start">first index of the buffer to search from</param>
    /// <param name="_patternStart">first character of the marker to match</param>
    /// <param name="_pattern">marker text</param>
    /// <param name="_notFound">value returned when the marker is absent</param>
    /// <returns>index of the marker in the buffer</returns>
    internal static int Rn( byte[] _buffer, int _count, int _start, int _patternStart,
                            string _pattern, int _notFound )
    {
      if ( _buffer == null || string.IsNullOrEmpty( _pattern ) ) return _notFound ;
      int len  = _pattern.Length - _patternStart ;
      int last = Math.Min( _count, _buffer.Length ) - len ;
      for ( int i = _start ; i <= last ; i++ ) {
        int k = 0 ;
        while ( k < len && _buffer[ i + k ] == (byte)_pattern[ _patternStart + k ] ) k++ ;
        if ( k == len ) return i ;
      }
      return _notFound ;
    }
  }
}
