// Written from its caller T_AssimpContext.ImportFile: the Assimp unit's names for the text handed
// to the native import library and read back from it, as toAPI and asString are for the raster
// library.
namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    /// File name handed to the Assimp import library (the Assimp unit's name for StringToNative).
    /// </summary>
    internal static string toaiAPI( string _value )
    {
      return StringToNative( _value ) ;
    }

    /// <summary>
    /// Text of a string the Assimp import library returns, such as its last error (the Assimp
    /// unit's name for NativeToString).
    /// </summary>
    internal static string asAiString( System.IntPtr _ptr )
    {
      return NativeToString( _ptr ) ;
    }
  }
}
