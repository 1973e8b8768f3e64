/*
 * Four link flag bits from 0x0001 to 0x0008, combinable with OR.
 */
namespace MDrawProLib
{
	// Linkobject flags
	public enum C_LinkFlags
	{
		LF_END = 0x0001,
		LF_SHORT = 0x0002,
		LF_FILLED = 0x0004,
		LF_INVERTED = 0x0008,
	}
}
