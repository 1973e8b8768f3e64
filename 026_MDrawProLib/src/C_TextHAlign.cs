namespace MDrawProLib
{
	// Constants for TextHAlign
	public enum C_TextHAlign
	{
		/// <summary>
		/// Values 0 to 2 from left to right.
		/// </summary>
		TXT_LEFT = 0,
		TXT_CENTER = 1,
		TXT_RIGHT = 2,
	}
}
