/*
 * Holds one shared DRAROVEL_ControlLegendOption in Option; the static constructor calls cc6.VTki()
 * before the field is first read.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class LegendOptionDefault
	{
        public static LorlaRel.RENNORIX.DRAROVEL_ControlLegendOption Option;

        static LegendOptionDefault()
        {
			cc6.VTki();
        }
	}
}
