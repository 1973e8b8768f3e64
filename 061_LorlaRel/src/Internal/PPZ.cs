/*
 * Declares one shared static field, K3M9, of type DRAROVEL_Renderer3DTextureVertex.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class PPZ
	{
		public static LorlaRel.RENNORIX.DRAROVEL_Renderer3DTextureVertex K3M9;
	}
} // namespace
