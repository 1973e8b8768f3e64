namespace MDrawProLib
{
	// Options for showing objects in html status info string (Tooltip)
	public enum C_StatusFlags
	{
		/// <summary>
		/// Bit flags selecting which items appear in the status string; combine with OR.
		/// </summary>
		OS_CURSOR = 0x0001,      // Cursor (cursor shape)
		OS_HOTSPOT = 0x0002,     // HotSpot name if available
		OS_CLICK = 0x0004,       // Click/OnClick script
		OS_WEBURL = 0x0008,      // URL address for link object
		OS_SELECTED = 0x0010,    // State selected
		OS_VISIBLE = 0x0020,     // State visible for debugging only
		OS_LABELANGLE = 0x0040,  // LblAngle
		OS_FIXEDBORDER = 0x0080, // Fixed border line width
	}
}
