/*
 * Holds a shared static int, Value, which starts at zero; cc6.VTki() runs before the first access.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class PerpendicularTextParameter
	{
        public static int Value;

        static PerpendicularTextParameter()
        {
			cc6.VTki();
        }
	}
}
