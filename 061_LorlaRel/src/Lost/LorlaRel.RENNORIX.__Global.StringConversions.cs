namespace LorlaRel.RENNORIX
{
  using System;

  public static partial class __Global
  {
    /// <summary>
    /// Text for a call into the raster library; the library's entry points take ANSI text, which
    /// their marshalling produces from the string itself.
    /// </summary>
    internal static string StringToNative( string _value )
    {
      return _value ?? "" ;
    }

    /// <summary>Text of a null-terminated UTF-8 string the raster library returns.</summary>
    internal static string NativeToString( IntPtr _ptr )
    {
      return PtrToUtf8String( _ptr ) ;
    }

    /// <summary>
    /// Bytes of a variant: a byte array as it is, text as its ASCII bytes, another array element by
    /// element; null for an empty variant.
    /// </summary>
    internal static byte[] OleVarToTBytes( object _value )
    {
      if ( _value == null ) return null ;
      if ( _value is byte[] bytes ) return bytes ;
      if ( _value is string text ) return System.Text.Encoding.ASCII.GetBytes( text ) ;
      if ( _value is Array arr ) {
        var result = new byte[arr.Length] ;
        int i = 0 ;
        foreach ( object o in arr )
          result[i++] = Convert.ToByte( o ) ;
        return result ;
      }
      throw new InvalidCastException( "variant is not a byte array" ) ;
    }

    /// <summary>
    /// Decodes _count bytes from the hexadecimal digits at _text[_textOffset] (two per byte) into
    /// _buffer[_bufOffset]; stops at the first character that is no hex digit. Returns the number
    /// of bytes written.
    /// </summary>
    internal static int HexToBin( byte[] _text, int _textOffset, byte[] _buffer, int _bufOffset, int _count )
    {
      int n = 0 ;
      while ( n < _count && _textOffset + 2 * n + 1 < _text.Length ) {
        int hi = hexDigit( _text[_textOffset + 2 * n] ) ;
        int lo = hexDigit( _text[_textOffset + 2 * n + 1] ) ;
        if ( hi < 0 || lo < 0 ) break ;
        _buffer[_bufOffset + n] = (byte)( ( hi << 4 ) | lo ) ;
        n++ ;
      }
      return n ;
    }

    private static int hexDigit( byte _c )
    {
      if ( _c >= (byte)'0' && _c <= (byte)'9' ) return _c - '0' ;
      if ( _c >= (byte)'a' && _c <= (byte)'f' ) return _c - 'a' + 10 ;
      if ( _c >= (byte)'A' && _c <= (byte)'F' ) return _c - 'A' + 10 ;
      return -1 ;
    }

    /// <summary>A new GUID in braces and upper case, as the geodatabase catalog rows hold them.</summary>
    internal static string uTB()
    {
      return Guid.NewGuid().ToString( "B" ).ToUpperInvariant() ;
    }
  }
}
