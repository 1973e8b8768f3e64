/*
 * Declares one shared static field, o3Mp, holding an array of DRAROVEL_Object.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class VPB
	{
		public static LorlaRel.RTL.DRAROVEL_Object[] o3Mp;
	}
} // namespace
