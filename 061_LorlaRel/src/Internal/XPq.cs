/*
 * Declares one shared static field, K3MN, holding a TObjectList of DRAROVEL_LayerAbstract.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class XPq
	{
		public static LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_LayerAbstract> K3MN;
	}
} // namespace
