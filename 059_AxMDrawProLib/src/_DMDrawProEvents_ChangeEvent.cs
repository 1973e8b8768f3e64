/*
 * Holds the change type value handed to Change event handlers.
 */
namespace AxMDrawProLib
{
	public class _DMDrawProEvents_ChangeEvent
	{
		public short changeType;

		public _DMDrawProEvents_ChangeEvent (short changeType)
		{
			this.changeType = changeType;
		}
	}
}
