/*
 * Declares one shared static field, V3ML, holding a TList of DRAROVEL_ArcGISFeatureServerLayer.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class JPY
	{
		public static LorlaRel.RTL.TList<LorlaRel.RENNORIX.DRAROVEL_ArcGISFeatureServerLayer> V3ML;
	}
} // namespace
