/*
 * Holds one shared DRAROVEL_Extent3D value in Value; the type initializer calls cc6.VTki() before
 * first access.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class Extent3DVariable
	{
        public static LorlaRel.RENNORIX.DRAROVEL_Extent3D Value;

        static Extent3DVariable()
        {
			cc6.VTki();
        }
	}
}
