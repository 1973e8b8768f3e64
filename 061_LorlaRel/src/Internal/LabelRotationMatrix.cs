/*
 * Holds a shared jagged float array, Matrix, null until assigned; cc6.VTki() runs before first
 * use.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class LabelRotationMatrix
	{
        public static float[][] Matrix;

        static LabelRotationMatrix()
        {
			cc6.VTki();
        }
	}
}
