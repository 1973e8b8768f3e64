/*
 * List of IndexEntry objects ordered by point X, then Y, so lookups can stop early.
 */
namespace Internal{
using LorlaRel.RENNORIX;

internal class IndexEntryList : LorlaRel.RTL.TObjectList<object>
{
  /// <summary>
  /// Inserts in X-then-Y order and ignores an exact duplicate of both point and uid. A new uid at
  /// an existing point goes before the entries already there. For example, with (1,1), (2,5),
  /// (3,0), adding (2,7) stops at (3,0) and inserts at index 2.
  /// </summary>
  public void AddEntry(DRAROVEL_Point point, long uid) {
    IndexEntryList self = this;

   int idx;
   int pos = -1;

	   IndexEntry entry;
		    int last = self.Count-1;

	    idx = 0;
 if(idx<=last){
	     last++;
	     do{
    entry = self[idx] as IndexEntry;
  if(entry.Point.X<point.X){}
  else
   if(entry.Point.X==point.X && entry.Point.Y<point.Y){}
   else
    if(entry.Uid==uid && entry.Point.X==point.X && entry.Point.Y==point.Y){
     pos = -2;
     break;
    }
    else
    if(entry.Point.X==point.X && entry.Point.Y==point.Y){
     // Keeps scanning the run of equal points to catch a duplicate uid, remembering where the run
     // starts.
     if(pos<0) pos = idx;
    }
    else
    {
     if(pos<0) pos = idx;
     break;
    }
	    } while (!(++idx == last));
	   }

 if(pos>-2){
  entry =
    new IndexEntry(point,uid);
  if(pos<0)
   Add(entry);
  else
   Insert(pos, entry);
 }
  }

  /// <summary>
  /// Appends, as decimal strings, the uids of every entry exactly at point, stopping at the first
  /// larger X. uids must be non-null, and the list must be ordered as AddEntry keeps it.
  /// </summary>
  public void FindUids(DRAROVEL_Point point, ref LorlaRel.RTL.TStrings uids) {
    IndexEntryList self = this;

   int idx;
	   IndexEntry entry;
		    int last = self.Count-1;

	    idx = 0;
 if(idx<=last){
	     last++;
	     do{
    entry = self[idx] as IndexEntry;
  if(entry.Point.X<point.X){}
  else
   if(entry.Point.X>point.X)
    break;
   else
    if(entry.Point.Y<point.Y){}
    else
     if(entry.Point.Y==point.Y) uids.Add(
      LorlaRel.RTL.__Global.IntToStr(entry.Uid));

	    } while (!(++idx == last));
	   }

  }

  public IndexEntryList() {
		   {avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
	   {mbd.rbKt();
	   }}
  }

  public IndexEntryList(bool ownsObjects) : base(ownsObjects) {
		   {avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
	   {mbd.rbKt();
	   }}
  }

}
}
