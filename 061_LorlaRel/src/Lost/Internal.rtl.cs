namespace Internal
{
  using System;
  using System.Runtime.InteropServices;

  /// <summary>
  /// Text helpers of the libpq connection (LibpqConnection), written from its callers: asString reads the
  /// null-terminated text that libpq returns, one character per byte; BytesOf gives those bytes
  /// back, so LibpqConnection.asUTF8String can read them again as UTF-8.
  /// </summary>
  internal static class rtl
  {
    private static readonly System.Text.Encoding latin1 = System.Text.Encoding.GetEncoding( 28591 ) ;

    /// <summary>
    /// Text at _ptr up to its terminating zero byte, one character per byte; "" for a zero
    /// pointer.
    /// </summary>
    internal static string asString( IntPtr _ptr )
    {
      if ( _ptr == IntPtr.Zero ) return "" ;
      var len = 0 ;
      while ( Marshal.ReadByte( _ptr, len ) != 0 ) len++ ;
      var bytes = new byte[ len ] ;
      Marshal.Copy( _ptr, bytes, 0, len ) ;
      return latin1.GetString( bytes ) ;
    }

    /// <summary>
    /// The bytes of _value, one byte per character, as asString read them.
    /// </summary>
    internal static byte[] BytesOf( string _value )
    {
      return latin1.GetBytes( _value ?? "" ) ;
    }
  }
}
