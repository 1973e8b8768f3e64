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
  }
}
