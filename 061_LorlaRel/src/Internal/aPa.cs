/*
 * Declares one shared static field, I3Mj, holding an array of
 * DRAROVEL_Renderer3DTrackingLayerInfo.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class aPa
	{
		public static LorlaRel.RENNORIX.DRAROVEL_Renderer3DTrackingLayerInfo[] I3Mj;
	}
} // namespace
