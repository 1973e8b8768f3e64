namespace MDrawProLib
{
	// Constants for hotspot state events: OnEnter, OnLeave, OnMouseOver for cursors and touchtext
	public enum C_HotSpotEvent
	{
		/// <summary>
		/// EHS_USERCURSOR is negative and sits below the three state events.
		/// </summary>
		EHS_USERCURSOR = -1,
		EHS_ENTER = 0,
		EHS_LEAVE = 1,
		EHS_OVER = 2,
	} // End of C_HotSpotEvent
}
