/*
 * Event mask bits. Hit and hotspot use the two lowest bits, and select through delete start at
 * 0x0010.
 */
namespace MDrawProLib
{
	// Event mask
	public enum C_EventMask
	{
		EMSK_HITOBJECT = 0x0001,
		EMSK_ONHOTSPOT = 0x0002,
		EMSK_SELECT = 0x0010,
		EMSK_ADD = 0x0020,
		EMSK_MOVE = 0x0040,
		EMSK_RESIZE = 0x0080,
		EMSK_OPEN = 0x0100,
		EMSK_CHANGE = 0x0200,
		EMSK_DELETE = 0x0400,
	}
}
