/*
 * Declares one shared static field, N3MB, holding a DRAROVEL_Object reference.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class BPI
	{
		public static LorlaRel.RTL.DRAROVEL_Object N3MB;
	}
} // namespace
