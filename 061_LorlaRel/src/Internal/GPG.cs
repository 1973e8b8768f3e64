/*
 * Declares one shared static field, H3M4, holding a DRAROVEL_Layer metaclass reference.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class GPG
	{
		public static LorlaRel.RENNORIX.DRAROVEL_Layer.MetaClass H3M4;
	}
} // namespace
