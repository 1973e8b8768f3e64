/*
 * Holds a shared TObjectList of DRAROVEL_ShapeAbstract items; the static constructor calls
 * cc6.VTki() before first access.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class ShapeList
	{
		public static LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_ShapeAbstract> Shapes;

        static ShapeList()
        {
			cc6.VTki();
        }
	}
}
