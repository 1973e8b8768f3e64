/*
 * Declares one shared static field, D3Mk, holding an array of DRAROVEL_Renderer3DTextureVertex.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class mP4
	{
		public static LorlaRel.RENNORIX.DRAROVEL_Renderer3DTextureVertex[] D3Mk;
	}
} // namespace
