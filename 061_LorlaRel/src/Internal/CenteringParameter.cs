/*
 * Holds a shared static int, Value, which starts at zero; cc6.VTki() runs before first access.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class CenteringParameter
	{
        public static int Value;

        static CenteringParameter()
        {
			cc6.VTki();
        }
	}
}
