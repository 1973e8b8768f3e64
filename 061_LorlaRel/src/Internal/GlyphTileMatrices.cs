/*
 * Holds a shared jagged double array, null until assigned; cc6.VTki() runs before first use.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class GlyphTileMatrices
	{
        public static double[][] Matrices;

        static GlyphTileMatrices()
        {
			cc6.VTki();
        }
	}
}
