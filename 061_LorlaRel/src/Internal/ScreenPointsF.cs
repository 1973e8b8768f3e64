/*
 * Holds a shared System.Drawing.PointF array, null until assigned; the static constructor calls
 * cc6.VTki() before first access.
 */
namespace Internal
{
    using System.Drawing;

    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class ScreenPointsF
	{
		public static System.Drawing.PointF[] Points;

        static ScreenPointsF()
        {
			cc6.VTki();
        }
	}
}
