/*
 * Holds nine doubles in numbered fields from Value1 to Value9; a default instance has all nine set
 * to zero.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct DoubleSet9
  {
    internal double  Value1;
    internal double  Value2;
    internal double  Value3;
    internal double  Value4;
    internal double  Value5;
    internal double  Value6;
    internal double  Value7;
    internal double  Value8;
    internal double  Value9;
  }
}
