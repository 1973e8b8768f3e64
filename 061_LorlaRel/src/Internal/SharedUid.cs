/*
 * Holds a shared static long, Value, which starts at zero; cc6.VTki() runs first.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class SharedUid
	{
        public static long Value;

        static SharedUid()
        {
			cc6.VTki();
        }
	}
}
