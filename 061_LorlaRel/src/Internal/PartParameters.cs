/*
 * Groups part settings in this order: three bytes, a double array, a ushort, three doubles, a
 * second double array, two more bytes and six doubles. Both arrays are null in a default instance.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct PartParameters
  {
    internal byte      Byte1;
    internal byte      Byte2;
    internal byte      Byte3;
    internal double[]  Values1;
    internal ushort    ShortValue;
    internal double    Double1;
    internal double    Double2;
    internal double    Double3;
    internal double[]  Values2;
    internal byte      Byte4;
    internal byte      Byte5;
    internal double    Double4;
    internal double    Double5;
    internal double    Double6;
    internal double    Double7;
    internal double    Double8;
    internal double    Double9;
  }
}
