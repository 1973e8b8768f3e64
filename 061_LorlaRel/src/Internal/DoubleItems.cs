/*
 * Holds a shared TList of double values; the static constructor calls cc6.VTki() before first use.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class DoubleItems
	{
        public static LorlaRel.RTL.TList<double> Items;

        static DoubleItems()
        {
			cc6.VTki();
        }
	}
}
