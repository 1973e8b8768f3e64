/*
 * Holds two single-precision values, First and Second, in declaration order.
 */
#pragma warning disable 1591
namespace Internal
{

  [System.CLSCompliant(false)]
  internal struct FloatPair
  {
    internal float  First;
    internal float  Second;
  }
}
