/*
 * Holds one shared System.Drawing.Rectangle, which starts with all four fields at zero; the static
 * constructor calls cc6.VTki() before first use.
 */
namespace Internal
{
    using System.Drawing;

    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class ScreenRectangleVariable
	{
		public static System.Drawing.Rectangle Value;

        static ScreenRectangleVariable()
        {
			cc6.VTki();
        }
	}
}
