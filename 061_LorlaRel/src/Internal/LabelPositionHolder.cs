/*
 * Holds one shared DRAROVEL_LabelPosition in Position; the type initializer calls cc6.VTki()
 * before first access.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class LabelPositionHolder
	{
        public static LorlaRel.RENNORIX.DRAROVEL_LabelPosition Position;

        static LabelPositionHolder()
        {
			cc6.VTki();
        }
	}
}
