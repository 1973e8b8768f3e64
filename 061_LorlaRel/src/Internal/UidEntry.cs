/*
 * Wraps a single uid so it can be stored in an object list.
 */
namespace Internal{

internal class UidEntry
{
  public long Uid;

  public UidEntry(long uid) {
		   {avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
	   {mbd.rbKt();
	   }}
    this.Uid = uid;
  }

}
}
