/*
 * Stores a point with a FromUid and a ToUid, set once by the constructor.
 */
namespace Internal{
using LorlaRel.RENNORIX;

internal class LinkEntry
{
  public DRAROVEL_Point Point;

  public long FromUid;

  public long ToUid;

  public LinkEntry(DRAROVEL_Point point, long fromUid, long toUid) {
		   {avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
	   {mbd.rbKt();
	   }}
    this.Point = point;
    this.FromUid = fromUid;
    this.ToUid = toUid;
  }

}
}
