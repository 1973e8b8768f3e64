/*
 * Two appearance codes: APR_FLAT is 0 and APR_3D is 1.
 */
namespace MDrawProLib
{
	public enum C_Appearance
	{
		APR_FLAT = 0,
		APR_3D = 1,
	}
}
