/*
 * Declares one shared static field, L3MQ, holding a TObjectList of DRAROVEL_FieldInfo.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class xPJ
	{
		public static LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_FieldInfo> L3MQ;
	}
} // namespace
