/*
 * Declares one shared static field, j3MX, holding a TObjectList of DRAROVEL_ShapeAbstract.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class mPO
	{
		public static LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_ShapeAbstract> j3MX;
	}
} // namespace
