/*
 * Holds a shared two-dimensional double array, null until assigned; cc6.VTki() runs first.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class DoubleMatrix
	{
        public static double[,] Values;

        static DoubleMatrix()
        {
			cc6.VTki();
        }
	}
}
