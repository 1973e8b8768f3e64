namespace MDrawProLib
{
	// Constants for brush structure
	public enum C_FillStyle
	{
		// Brush types
		FS_SOLID = 0,
		/// <summary>
		/// FS_SOLID is 0 and FS_PATTERN 8; values 2 to 7 are hatch patterns as drawn in the
		/// comments.
		/// </summary>
		FS_TRANSPARENT = 1,
		FS_HORIZONTAL = 2, // -----
		FS_VERTICAL = 3,   // |||||
		FS_FDIAGONAL = 4,  // \\\\\
		FS_BDIAGONAL = 5,  // /////
		FS_CROSS = 6,      // +++++
		FS_DIAGCROSS = 7,  // xxxxx
		FS_PATTERN = 8,
	}
}
