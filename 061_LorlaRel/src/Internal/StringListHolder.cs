/*
 * Holds one shared TStringList in Strings; the static constructor calls cc6.VTki() before first
 * access.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class StringListHolder
	{
        public static LorlaRel.RTL.TStringList Strings;

        static StringListHolder()
        {
			cc6.VTki();
        }
	}
}
