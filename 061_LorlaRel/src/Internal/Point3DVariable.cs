/*
 * Holds one shared DRAROVEL_Point3D value in Value; the static constructor calls cc6.VTki() first.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class Point3DVariable
	{
        public static LorlaRel.RENNORIX.DRAROVEL_Point3D Value;

        static Point3DVariable()
        {
			cc6.VTki();
        }
	}
}
