/*
 * Groups four integer values with one boolean flag that defaults to false.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct IntValuesFlag
  {
    internal int  Value1;
    internal int  Value2;
    internal int  Value3;
    internal int  Value4;
    internal bool Flag;
  }
}
