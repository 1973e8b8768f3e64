/*
 * Pairs a float value with an integer value; FloatIntPairList stores arrays of these.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct FloatIntPair
  {
    internal float  FloatValue;
    internal int  IntValue;
  }
}
