/*
 * Tags a pair of doubles with an integer index placed before them.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct IndexedDoublePair
  {
    internal int  Index;
    internal double  First;
    internal double  Second;
  }
}
