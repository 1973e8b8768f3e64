/*
 * Holds a shared TList of int values; the static constructor calls cc6.VTki() before first use.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class IntegerItems
	{
        public static LorlaRel.RTL.TList<int> Items;

        static IntegerItems()
        {
			cc6.VTki();
        }
	}
}
