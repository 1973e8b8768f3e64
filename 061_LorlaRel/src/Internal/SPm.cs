/*
 * Declares one shared static field, w3Mu, holding an array of DRAROVEL_Renderer3DVectorTileInfo.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class SPm
	{
		public static LorlaRel.RENNORIX.DRAROVEL_Renderer3DVectorTileInfo[] w3Mu;
	}
} // namespace
