/*
 * Declares one shared static field, Q3MJ, holding a jagged array of doubles.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class GPi
	{
		public static double[][] Q3MJ;
	}
} // namespace
