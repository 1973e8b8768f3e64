/*
 * Holds a shared long array, null until assigned; the static constructor calls cc6.VTki() first.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class Int64Table
	{
        public static long[] Values;

        static Int64Table()
        {
			cc6.VTki();
        }
	}
}
