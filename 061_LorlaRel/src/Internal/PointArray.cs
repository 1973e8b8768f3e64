/*
 * Holds a shared DRAROVEL_Point array, null until assigned; the type initializer calls cc6.VTki()
 * first.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class PointArray
	{
        public static LorlaRel.RENNORIX.DRAROVEL_Point[] Points;

        static PointArray()
        {
			cc6.VTki();
        }
	}
}
