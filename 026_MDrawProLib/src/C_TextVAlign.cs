namespace MDrawProLib
{
	// Constants for TextVAlign
	public enum C_TextVAlign
	{
		/// <summary>
		/// TXT_BASELINE at 3 follows the three box positions.
		/// </summary>
		TXT_TOP = 0,
		TXT_VCENTER = 1,
		TXT_BOTTOM = 2,
		TXT_BASELINE = 3,
	}
}
