/*
 * Border codes: BRD_NONE is 0 and BRD_FIXEDSINGLE is 1.
 */
namespace MDrawProLib
{
	public enum C_BorderStyle
	{
		BRD_NONE = 0,
		BRD_FIXEDSINGLE = 1,
	}
}
