/*
 * Holds ten integers, with a byte between the seventh and eighth and a ushort after the tenth. All
 * are zero in a default instance.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct IntRecord
  {
    internal int Value1;
    internal int Value2;
    internal int Value3;
    internal int Value4;
    internal int Value5;
    internal int Value6;
    internal int Value7;
    internal byte ByteValue;
    internal int Value8;
    internal int Value9;
    internal int Value10;
    internal ushort ShortValue;
  }
}
