/*
 * Holds one shared DRAROVEL_DimensionType value; the type initializer calls cc6.VTki() before the
 * field is first touched.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class DimensionTypeVariable
	{
        public static LorlaRel.RENNORIX.DRAROVEL_DimensionType Value;

        static DimensionTypeVariable()
        {
			cc6.VTki();
        }
	}
}
