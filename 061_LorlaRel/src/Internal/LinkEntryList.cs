/*
 * List of LinkEntry objects; unlike IndexEntryList, AddEntry appends without ordering or duplicate
 * checks.
 */
namespace Internal{
using LorlaRel.RENNORIX;

internal class LinkEntryList : LorlaRel.RTL.TObjectList<object>
{
  public void AddEntry(DRAROVEL_Point point, long fromUid, long toUid) {
    Add(new LinkEntry(point, fromUid, toUid));
  }

  public LinkEntryList() {
		   {avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
	   {mbd.rbKt();
	   }}
  }

  public LinkEntryList(bool ownsObjects) : base(ownsObjects) {
		   {avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
	   {mbd.rbKt();
	   }}
  }

}
}
