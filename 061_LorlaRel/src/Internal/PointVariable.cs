/*
 * Holds one shared DRAROVEL_Point value in Value; cc6.VTki() runs before the field is first
 * accessed.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class PointVariable
	{
        public static LorlaRel.RENNORIX.DRAROVEL_Point Value;

        static PointVariable()
        {
			cc6.VTki();
        }
	}
}
