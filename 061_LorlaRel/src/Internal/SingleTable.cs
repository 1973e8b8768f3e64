/*
 * Holds another shared float array, null until assigned; the static constructor calls cc6.VTki()
 * first.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class SingleTable
	{
        public static float[] Values;

        static SingleTable()
        {
			cc6.VTki();
        }
	}
}
