namespace MDrawProLib
{
	// Constants for PROP_SCROLLMOUSE
	public enum C_ScrollMouse
	{
		/// <summary>
		/// Low values are not independent bits: SCROLL_RSCROLL 5 is RDRAG | LDRAG, but SCROLL_MDRAG
		/// 6 is its own mode. Wheel options are separate bits.
		/// </summary>
		SCROLL_NONE = 0x0000,  // Mouse scrolling disabled
		SCROLL_RDRAG = 0x0001, // Right button drag
		SCROLL_MSCROLL = 0x0002, // Mouse scroll messages (IE 3.0, Aug 96)
		SCROLL_BOTH = 0x0003,  // Right drag and mouse scroll
		SCROLL_LDRAG = 0x0004, // Left shift drag
		SCROLL_RSCROLL = 0x0005, // Right drag and left shift drag
		SCROLL_MDRAG = 0x0006, // Middle mouse button drag
		SCROLL_WHEEL = 0x0020, // Mouse wheel scrolling
		SCROLL_WHEELZOOM = 0x0040, // Mouse wheel, Ctrl -> zoom
	}
}
