// Stands in for the lost base of the MapInfo .MAP object records (part of the lost .MAP writer).
//
// The record writers (Jbt and its subclasses) take the record to fill as an RbW. The records
// themselves and the stream they write to are lost with the writer, so this is a plain class.
namespace Internal
{
  /// <summary>
  /// Base of the .MAP object records. Plain stand-in.
  /// </summary>
  internal class RbW
  {
  }
}
