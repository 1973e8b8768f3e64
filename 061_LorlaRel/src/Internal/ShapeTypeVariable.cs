/*
 * Holds one shared DRAROVEL_ShapeType in Value; the static constructor calls cc6.VTki() before the
 * field is first read.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class ShapeTypeVariable
	{
        public static LorlaRel.RENNORIX.DRAROVEL_ShapeType Value;

        static ShapeTypeVariable()
        {
			cc6.VTki();
        }
	}
}
