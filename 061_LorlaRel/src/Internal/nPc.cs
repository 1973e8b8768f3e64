/*
 * Declares one shared static field, G3Mg, holding an array of booleans.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class nPc
	{
		public static bool[] G3Mg;
	}
} // namespace
