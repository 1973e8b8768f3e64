/*
 * Holds a shared DRAROVEL_Point3D array, null until assigned; cc6.VTki() runs before first access.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class Point3DArray
	{
        public static LorlaRel.RENNORIX.DRAROVEL_Point3D[] Points;

        static Point3DArray()
        {
			cc6.VTki();
        }
	}
}
