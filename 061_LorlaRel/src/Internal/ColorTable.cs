/*
 * Holds a shared array of DRAROVEL_Color values, null until set; cc6.VTki() runs before first use.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class ColorTable
	{
        public static LorlaRel.RENNORIX.DRAROVEL_Color[] Values;

        static ColorTable()
        {
			cc6.VTki();
        }
	}
}
