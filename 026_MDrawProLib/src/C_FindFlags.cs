namespace MDrawProLib
{
	// Find / Select flags
	public enum C_FindFlags
	{
		/// <summary>
		/// FND_FIRST is zero, so it adds no bit; FND_DESELECT is FND_SELECT with 0x0010 added,
		/// 0x4010. FND_LOGICAL aliases FND_EXACT.
		/// </summary>
		FND_FIRST = 0x0000,       // internal only -> use FindFirst
		FND_NEXT = 0x0100,
		FND_CURRENT = 0x0200,
		FND_RECURSE = 0x0400,
		FND_INVERT = 0x0800,
		FND_EXACT = 0x1000,
		FND_LOGICAL = 0x1000,      // user name in JavaScript
		FND_MATCHCASE = 0x2000,
		FND_SELECT = 0x4000,
		FND_DESELECT = 0x4010,
	}
}
