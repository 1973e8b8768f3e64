/*
 * Holds one shared System.Drawing.Point, which starts at (0, 0); the static constructor calls
 * cc6.VTki() before first access.
 */
namespace Internal
{
    using System.Drawing;

    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class ScreenPointVariable
	{
		public static System.Drawing.Point Value;

        static ScreenPointVariable()
        {
			cc6.VTki();
        }
	}
}
