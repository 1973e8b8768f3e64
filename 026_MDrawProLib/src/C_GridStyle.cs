/*
 * Three grid style codes numbered 0 to 2, with GRID_NONE as 0.
 */
namespace MDrawProLib
{
	// PROP GRIDSTYLE
	public enum C_GridStyle
	{
		GRID_NONE = 0,
		GRID_UNDER = 1,
		GRID_ABOVE = 2,
	}
}
