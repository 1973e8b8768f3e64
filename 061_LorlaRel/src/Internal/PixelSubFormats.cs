/*
 * Holds a shared TList of DRAROVEL_LayerPixelSubFormat items; the static constructor calls
 * cc6.VTki() once before the field is first used.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class PixelSubFormats
	{
        public static LorlaRel.RTL.TList<LorlaRel.RENNORIX.DRAROVEL_LayerPixelSubFormat> Items;

        static PixelSubFormats()
        {
			cc6.VTki();
        }
	}
}
