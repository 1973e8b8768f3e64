namespace MDrawProLib
{
	// For PROP_FREEDRAWMODE: Use drawing from clipboard
	public enum C_DropMode
	{
		/// <summary>
		/// Zero disables use of the clipboard drawing.
		/// </summary>
		FDROP_NONE = 0,
		FDROP_FIRST = 1,
		FDROP_ALL = 2,
	}
}
