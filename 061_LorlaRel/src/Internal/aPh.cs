/*
 * Declares one shared static field, R3Mb, holding a TObjectList of DRAROVEL_FieldValueAlias.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class aPh
	{
		public static LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_FieldValueAlias> R3Mb;
	}
} // namespace
