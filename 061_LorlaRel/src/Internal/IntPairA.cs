/*
 * Holds two integers; IntPairB and IntPairC have the same fields but are separate types.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct IntPairA
  {
    internal int  First;
    internal int  Second;
  }
}
