/*
 * Holds two doubles in order; both are zero in a default instance.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct DoublePair
  {
    internal double  First;
    internal double  Second;
  }
}
