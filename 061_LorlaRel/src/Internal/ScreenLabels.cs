/*
 * Holds a shared T_labelInfo array, null until assigned; the static constructor calls cc6.VTki()
 * first.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class ScreenLabels
	{
        public static LorlaRel.RENNORIX.T_labelInfo[] Labels;

        static ScreenLabels()
        {
			cc6.VTki();
        }
	}
}
