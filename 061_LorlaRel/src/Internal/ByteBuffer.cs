/*
 * Holds one shared byte array, null until assigned; the type initializer calls cc6.VTki() first.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class ByteBuffer
	{
        public static byte[] Bytes;

        static ByteBuffer()
        {
			cc6.VTki();
        }
	}
}
