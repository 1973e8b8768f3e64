/*
 * Declares one shared static field, A3Mh, holding a DRAROVEL_DynamicAggregatorAbstract metaclass
 * reference.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class aPn
	{
		public static LorlaRel.RENNORIX.DRAROVEL_DynamicAggregatorAbstract.MetaClass A3Mh;
	}
} // namespace
