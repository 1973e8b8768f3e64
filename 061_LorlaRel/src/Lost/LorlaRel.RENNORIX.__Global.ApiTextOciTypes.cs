namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    /// Text handed to the raster library (the GDAL unit's name for StringToNative).
    /// </summary>
    internal static string toAPI( string _value )
    {
      return StringToNative( _value ) ;
    }

    /// <summary>
    /// Text of a string the raster library returns (the GDAL unit's name for NativeToString).
    /// </summary>
    internal static string asString( System.IntPtr _ptr )
    {
      return NativeToString( _ptr ) ;
    }

    /// <summary>OCI data type: null-terminated string.</summary>
    internal const int SQLT_STR = 5 ;
    /// <summary>OCI data type: CHARZ (ANSI fixed char, null-terminated).</summary>
    internal const int SQLT_AVC = 97 ;
    /// <summary>OCI data type: OCIString.</summary>
    internal const int SQLT_VST = 155 ;
    /// <summary>OCI data type: OCIDate.</summary>
    internal const int SQLT_ODT = 156 ;
  }
}
