/*
 * Holds a shared byte array, Values, which is null until assigned; cc6.VTki() runs before first
 * access.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class ByteTable
	{
        public static byte[] Values;

        static ByteTable()
        {
			cc6.VTki();
        }
	}
}
