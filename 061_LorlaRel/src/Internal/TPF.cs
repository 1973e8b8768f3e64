/*
 * Declares one shared static field, X3MR, of type DRAROVEL_Renderer3DColorVertex.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class TPF
	{
		public static LorlaRel.RENNORIX.DRAROVEL_Renderer3DColorVertex X3MR;
	}
} // namespace
