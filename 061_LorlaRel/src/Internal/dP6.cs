/*
 * Declares one shared static field, l3MO, holding an array of DRAROVEL_Renderer3DSelectionInfo.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class dP6
	{
		public static LorlaRel.RENNORIX.DRAROVEL_Renderer3DSelectionInfo[] l3MO;
	}
} // namespace
