/*
 * Holds one shared DRAROVEL_LabelPosition in Value; the static constructor calls cc6.VTki() before
 * the field is first read.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class LabelPositionDefault
	{
        public static LorlaRel.RENNORIX.DRAROVEL_LabelPosition Value;

        static LabelPositionDefault()
        {
			cc6.VTki();
        }
	}
}
