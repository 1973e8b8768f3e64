/*
 * Declares one shared static field, e3Mv, holding a DRAROVEL_Shape metaclass reference.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class GPT
	{
		public static LorlaRel.RENNORIX.DRAROVEL_Shape.MetaClass e3Mv;
	}
} // namespace
