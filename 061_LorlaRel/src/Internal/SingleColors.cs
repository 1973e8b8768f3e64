/*
 * Holds a shared DRAROVEL_SingleColor array, null until assigned; the static constructor calls
 * cc6.VTki() before first use.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class SingleColors
	{
        public static LorlaRel.RENNORIX.DRAROVEL_SingleColor[] Values;

        static SingleColors()
        {
			cc6.VTki();
        }
	}
}
