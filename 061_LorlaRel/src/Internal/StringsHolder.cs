/*
 * Holds one shared TStrings reference in Strings; the type initializer calls cc6.VTki() before
 * first access.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class StringsHolder
	{
        public static LorlaRel.RTL.TStrings Strings;

        static StringsHolder()
        {
			cc6.VTki();
        }
	}
}
