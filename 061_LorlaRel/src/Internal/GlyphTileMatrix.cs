/*
 * Holds a shared double array, Matrix, null until assigned; cc6.VTki() runs first.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class GlyphTileMatrix
	{
        public static double[] Matrix;

        static GlyphTileMatrix()
        {
			cc6.VTki();
        }
	}
}
