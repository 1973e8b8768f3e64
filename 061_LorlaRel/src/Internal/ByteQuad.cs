/*
 * Holds four byte values in fields numbered from zero to three.
 */
#pragma warning disable 1591
namespace Internal
{
  [System.CLSCompliant(false)]
  internal struct ByteQuad
  {
    internal byte  Value0;
    internal byte  Value1;
    internal byte  Value2;
    internal byte  Value3;
  }
}
