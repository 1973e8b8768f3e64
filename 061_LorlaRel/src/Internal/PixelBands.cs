/*
 * Holds a shared TList of DRAROVEL_PixelBand entries in Bands; the static constructor calls
 * cc6.VTki() before first use.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class PixelBands
	{
        public static LorlaRel.RTL.TList<LorlaRel.RENNORIX.DRAROVEL_PixelBand> Bands;

        static PixelBands()
        {
			cc6.VTki();
        }
	}
}
