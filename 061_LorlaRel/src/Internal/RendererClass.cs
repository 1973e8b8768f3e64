/*
 * Holds one shared DRAROVEL_RendererAbstract.MetaClass value; the static constructor calls
 * cc6.VTki() before the field is first accessed.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class RendererClass
	{
        public static LorlaRel.RENNORIX.DRAROVEL_RendererAbstract.MetaClass Value;

        static RendererClass()
        {
			cc6.VTki();
        }
	}
}
