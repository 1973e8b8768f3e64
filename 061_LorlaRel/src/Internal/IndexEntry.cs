/*
 * Pairs a point with a uid; IndexEntryList keeps these ordered by point.
 */
namespace Internal{
using LorlaRel.RENNORIX;

internal class IndexEntry
{
  public DRAROVEL_Point Point;

  public long Uid;

  public IndexEntry(DRAROVEL_Point point, long uid) {
		   {avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
	   {mbd.rbKt();
	   }}
    this.Point = point;
    this.Uid = uid;
  }

}
}
