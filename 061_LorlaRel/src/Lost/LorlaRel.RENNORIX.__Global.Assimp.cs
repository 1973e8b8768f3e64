// Written from its caller T_AssimpContext.ImportFile: the Assimp unit's names for the text handed
// to the native import library and read back from it, as toAPI and asString are for the raster
// library. iO2 and ROD written from their caller DRAROVEL_FileAssimp: its count of live importers
// and the object they share, freed with the last of them.
namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    /// Number of live DRAROVEL_FileAssimp importers: each constructor adds one and each destroy
    /// takes one away.
    /// </summary>
    internal static int iO2 ;

    /// <summary>
    /// Object the Assimp importers share; the last importer to be destroyed frees it. No file sets
    /// it, so it stays null until one does.
    /// </summary>
    internal static object ROD ;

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
