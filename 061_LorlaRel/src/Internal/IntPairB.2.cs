/*
 * Holds two integers, like IntPairA in layout but not interchangeable with it.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct IntPairB
  {
    internal int  First;
    internal int  Second;
  }
}
