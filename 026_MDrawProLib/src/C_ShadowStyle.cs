/*
 * Four shadow codes from 0 to 3, running from SHAD_NONE to SHAD_SOLID.
 */
namespace MDrawProLib
{
	// PROP SHADOWSTYLE
	public enum C_ShadowStyle
	{
		SHAD_NONE = 0,
		SHAD_LIGHT = 1,
		SHAD_NORMAL = 2,
		SHAD_SOLID = 3,
	}
}
