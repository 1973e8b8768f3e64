/*
 * Holds three integers named First, Second and Third, all zero by default.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct IntTriple
  {
    internal int  First;
    internal int  Second;
    internal int  Third;
  }
}
