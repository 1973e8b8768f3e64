/*
 * Declares one shared static field, v3Ms, holding a DRAROVEL_Stack of int.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class uPe
	{
		public static LorlaRel.RENNORIX.DRAROVEL_Stack<int> v3Ms;
	}
} // namespace
