/*
 * Holds a shared jagged int array, null until assigned; cc6.VTki() runs before first access.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class JaggedIntTable
	{
        public static int[][] Values;

        static JaggedIntTable()
        {
			cc6.VTki();
        }
	}
}
