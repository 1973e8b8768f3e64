/*
 * Holds a shared TList of DRAROVEL_ArcGISFeatureServerLayer entries in Layers; the static
 * constructor calls cc6.VTki() once, before any code reads or writes the field.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class FeatureServerLayers
	{
		/// <summary>
		/// List of layers
		/// </summary>
        public static LorlaRel.RTL.TList<LorlaRel.RENNORIX.DRAROVEL_ArcGISFeatureServerLayer> Layers;

        static FeatureServerLayers()
        {
			cc6.VTki();
        }
	}
}
