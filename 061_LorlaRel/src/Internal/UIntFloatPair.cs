/*
 * Pairs an unsigned integer key with a float value in one struct.
 */
#pragma warning disable 1591
namespace Internal
{

  [System.CLSCompliant(false)]
  internal struct UIntFloatPair
  {
    internal uint   Key;
    internal float  Value;
  }
}
