/*
 * Holds a shared DRAROVEL_Object array, Shapes, null until assigned; cc6.VTki() runs before first
 * access.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class ShapeBackup
	{
        public static LorlaRel.RTL.DRAROVEL_Object[] Shapes;

        static ShapeBackup()
        {
			cc6.VTki();
        }
	}
}
