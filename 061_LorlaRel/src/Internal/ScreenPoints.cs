/*
 * Holds a shared System.Drawing.Point array, null until assigned; the type initializer calls
 * cc6.VTki() before first use.
 */
namespace Internal
{
    using System.Drawing;

    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class ScreenPoints
	{
        public static System.Drawing.Point[] Points;

        static ScreenPoints()
        {
			cc6.VTki();
        }
	}
}
