/*
 * Carries an object number and a state that handlers may change for return.
 */
namespace AxMDrawProLib
{
	public class _DMDrawProEvents_ExportEvent
	{
		public int objNum;
		public short state;

		public _DMDrawProEvents_ExportEvent (int objNum, short state)
		{
			this.objNum = objNum;
			this.state = state;
		}
	}
}
