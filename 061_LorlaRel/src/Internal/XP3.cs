/*
 * Declares one shared static field, p3MD, holding a byte array.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class XP3
	{
		public static byte[] p3MD;
	}
} // namespace
