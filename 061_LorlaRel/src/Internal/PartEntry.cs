/*
 * Holds an index, a ushort, an E9D kind and two integers; ModeValue also uses E9D.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct PartEntry
  {
    internal int                        Index;
    internal ushort  ShortValue;
    internal E9D  Kind;
    internal int                      Value1;
    internal int                      Value2;
  }
}
