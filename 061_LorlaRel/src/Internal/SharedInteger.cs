/*
 * Holds a shared static int that starts at zero; the type initializer calls cc6.VTki() first.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class SharedInteger
	{
        public static int Value;

        static SharedInteger()
        {
			cc6.VTki();
        }
	}
}
