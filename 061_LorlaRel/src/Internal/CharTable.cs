/*
 * Holds a shared char array, null until assigned; the static constructor calls cc6.VTki() first.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class CharTable
	{
        public static char[] Values;

        static CharTable()
        {
			cc6.VTki();
        }
	}
}
