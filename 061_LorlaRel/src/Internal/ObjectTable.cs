/*
 * Holds a shared object array, null until assigned; cc6.VTki() runs before first access.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class ObjectTable
	{
        public static object[] Values;

        static ObjectTable()
        {
			cc6.VTki();
        }
	}
}
