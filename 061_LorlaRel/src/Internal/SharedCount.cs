/*
 * Holds a shared static int count that starts at zero; cc6.VTki() runs first.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class SharedCount
	{
        public static int Value;

        static SharedCount()
        {
			cc6.VTki();
        }
	}
}
