/*
 * Declares one shared static int field, E3Ma, which starts at zero.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class KPj
	{
		public static int E3Ma;
	}
} // namespace
