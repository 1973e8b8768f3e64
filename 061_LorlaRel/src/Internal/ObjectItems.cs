/*
 * Holds a shared TList of object items; the type initializer calls cc6.VTki() before first use.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class ObjectItems
	{
        public static LorlaRel.RTL.TList<object> Items;

        static ObjectItems()
        {
			cc6.VTki();
        }
	}
}
