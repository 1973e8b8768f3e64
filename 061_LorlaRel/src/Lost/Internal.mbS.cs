// Stands in for the lost region record of the MapInfo .MAP format (part of the lost .MAP writer).
//
// The TAB codec creates it for a region object; its fields are lost with the writer, so this is a
// plain class.
namespace Internal
{
  /// <summary>
  /// Region record of a .MAP file. Plain stand-in.
  /// </summary>
  internal class mbS : RbW
  {
  }
}
