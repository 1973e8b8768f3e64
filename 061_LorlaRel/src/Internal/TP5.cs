/*
 * Declares one shared static int field, a3Mi, which starts at zero.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class TP5
	{
		public static int a3Mi;
	}
} // namespace
