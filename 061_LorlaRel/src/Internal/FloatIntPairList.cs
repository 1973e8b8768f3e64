/*
 * Holds an array of FloatIntPair items together with a separate integer count field.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct FloatIntPairList
  {
    internal int  Count;
    internal FloatIntPair[]  Items;
  }
}
