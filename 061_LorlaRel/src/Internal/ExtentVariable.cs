/*
 * Holds one shared DRAROVEL_Extent value; the static constructor calls cc6.VTki() before the field
 * is first used.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class ExtentVariable
	{
        public static LorlaRel.RENNORIX.DRAROVEL_Extent Value;

        static ExtentVariable()
        {
			cc6.VTki();
        }
	}
}
