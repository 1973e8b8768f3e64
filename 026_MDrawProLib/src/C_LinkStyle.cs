/*
 * Ten consecutive style codes from 0 to 9, with LS_NONE taking 0.
 */
namespace MDrawProLib
{
	// Constants for linkobject structure head
	public enum C_LinkStyle
	{
		LS_NONE = 0,
		LS_RECTANGLE = 1,
		LS_DIAMOND = 2,
		LS_OCTAGON = 3,
		LS_ELLIPSE = 4,
		LS_OPENARROW = 5,
		LS_STEALTHARROW = 6,
		LS_FILLARROW = 7,
		LS_PERLINE = 8,
		LS_PERARROW = 9,
	}
}
