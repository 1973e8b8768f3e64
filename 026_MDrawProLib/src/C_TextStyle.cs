namespace MDrawProLib
{
	// Constants for TextStyle
	public enum C_TextStyle
	{
		/// <summary>
		/// Zero is standard text.
		/// </summary>
		TXT_STANDARD = 0,
		TXT_BOUNDED = 1,
		TXT_MULTILINE = 2,
	}
}
