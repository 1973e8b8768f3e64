/*
 * Declares one shared static field, T3M8, holding an array of doubles.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class uPM
	{
		public static double[] T3M8;
	}
} // namespace
