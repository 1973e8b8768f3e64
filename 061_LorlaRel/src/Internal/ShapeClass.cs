/*
 * Holds one shared DRAROVEL_Shape.MetaClass value; the type initializer calls cc6.VTki() before
 * first use.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class ShapeClass
	{
        public static LorlaRel.RENNORIX.DRAROVEL_Shape.MetaClass Value;

        static ShapeClass()
        {
			cc6.VTki();
        }
	}
}
