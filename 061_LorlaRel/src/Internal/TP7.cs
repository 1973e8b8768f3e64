/*
 * Declares one shared static field, f3Mx, holding an array of T_labelInfo.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class TP7
	{
		public static LorlaRel.RENNORIX.T_labelInfo[] f3Mx;
	}
} // namespace
