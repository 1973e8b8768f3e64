/*
 * Pairs two byte arrays; copying the struct copies only the two array references.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct ByteArrayPair
  {
    internal byte[]  First;
    internal byte[]  Second;
  }
}
