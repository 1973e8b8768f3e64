/*
 * Declares one shared static field, X3MI, holding an array of DRAROVEL_Renderer3DColorVertex.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class sPo
	{
		public static LorlaRel.RENNORIX.DRAROVEL_Renderer3DColorVertex[] X3MI;
	}
} // namespace
