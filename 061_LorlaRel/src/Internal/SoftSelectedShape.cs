/*
 * Holds one shared DRAROVEL_Object reference, Shape, null until assigned; cc6.VTki() runs before
 * first access.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class SoftSelectedShape
	{
        public static LorlaRel.RTL.DRAROVEL_Object Shape;

        static SoftSelectedShape()
        {
			cc6.VTki();
        }
	}
}
