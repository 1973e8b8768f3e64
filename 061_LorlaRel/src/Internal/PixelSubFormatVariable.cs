/*
 * Holds one shared DRAROVEL_LayerPixelSubFormat value; the type initializer calls cc6.VTki() once,
 * before any code first accesses the field.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class PixelSubFormatVariable
	{
        public static LorlaRel.RENNORIX.DRAROVEL_LayerPixelSubFormat Value;

        static PixelSubFormatVariable()
        {
			cc6.VTki();
        }
	}
}
