/*
 * Declares one shared static field, j3Mc, holding a jagged array of floats.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class iPH
	{
		public static float[][] j3Mc;
	}
} // namespace
