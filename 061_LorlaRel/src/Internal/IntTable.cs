/*
 * Holds another shared int array, null until assigned; the type initializer calls cc6.VTki()
 * first.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class IntTable
	{
        public static int[] Values;

        static IntTable()
        {
			cc6.VTki();
        }
	}
}
