/*
 * Scrollbar codes from 0 to 4. The two 95 variants follow AUTO and ALWAYS.
 */
namespace MDrawProLib
{
	public enum C_ScrollBars
	{
		BAR_NONE = 0,
		BAR_AUTO = 1,
		BAR_ALWAYS = 2,
		BAR_AUTO95 = 3,
		BAR_ALWAYS95 = 4,
	}
}
