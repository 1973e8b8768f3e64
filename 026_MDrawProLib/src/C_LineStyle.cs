namespace MDrawProLib
{
	// Constants for pen structure
	public enum C_LineStyle
	{
		// Pen types
		PS_SOLID = 0,
		/// <summary>
		/// FS_SOLID's counterpart PS_SOLID is 0; PS_NULL draws no line.
		/// </summary>
		PS_DASH = 1,
		PS_DOT = 2,
		PS_DASHDOT = 3,
		PS_DASHDOTDOT = 4,
		PS_NULL = 5,
		PS_INSIDEFRAME = 6,
	}
}
