/*
 * Pairs a single tag byte with a byte array holding its data.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct ByteWithData
  {
    internal byte  Tag;
    internal byte[]  Data;
  }
}
