/*
 * Pairs an E9D mode with an integer value, which is zero by default.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct ModeValue
  {
    internal E9D  Mode;
    internal int    Value;
  }
}
