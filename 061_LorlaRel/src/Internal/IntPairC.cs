/*
 * Holds two integers and is the third struct with this same two-int layout.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct IntPairC
  {
    internal int  First;
    internal int  Second;
  }
}
