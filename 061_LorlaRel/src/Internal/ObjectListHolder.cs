/*
 * Holds a shared TObjectList of object entries; the static constructor calls cc6.VTki() before
 * first access.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class ObjectListHolder
	{
        public static LorlaRel.RTL.TObjectList<object> List;

        static ObjectListHolder()
        {
			cc6.VTki();
        }
	}
}
