/*
 * Holds a shared TListEx reference in List; the static constructor calls cc6.VTki() before first
 * access.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class ListExHolder
	{
        public static LorlaRel.RTL.TListEx List;

        static ListExHolder()
        {
			cc6.VTki();
        }
	}
}
