/*
 * Wraps one point so it can be stored in an object list.
 */
namespace Internal{
using LorlaRel.RENNORIX;

internal class PointEntry
{
  public DRAROVEL_Point Point;

  public PointEntry(DRAROVEL_Point point) {
		   {avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
	   {mbd.rbKt();
	   }}
    this.Point = point;
  }

}
}
