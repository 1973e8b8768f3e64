/*
 * Pairs a WuN kind with data stored as an untyped object.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct TaggedItem
  {
    internal WuN  Kind;
    internal object  Data;
  }
}
