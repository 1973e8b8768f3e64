/*
 * Holds a shared TList of string values; the static constructor calls cc6.VTki() before first use.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class StringItems
	{
        public static LorlaRel.RTL.TList<string> Items;

        static StringItems()
        {
			cc6.VTki();
        }
	}
}
