/*
 * Carries the drop position, file name and fIndex; the multicaster copies fIndex back to the
 * caller after handlers run.
 */
namespace AxMDrawProLib
{
	public class _DMDrawProEvents_DropFileEvent
	{
		public int x;
		public int y;
		public string fName;
		public short fIndex;

		public _DMDrawProEvents_DropFileEvent (int x, int y, string fName, short fIndex)
		{
			this.x = x;
			this.y = y;
			this.fName = fName;
			this.fIndex = fIndex;
		}
	}
}
