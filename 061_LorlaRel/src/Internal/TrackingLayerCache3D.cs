/*
 * Holds a shared DRAROVEL_Renderer3DTrackingLayerInfo array, null until assigned; the static
 * constructor calls cc6.VTki() before first use.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class TrackingLayerCache3D
	{
        public static LorlaRel.RENNORIX.DRAROVEL_Renderer3DTrackingLayerInfo[] Layers;

        static TrackingLayerCache3D()
        {
			cc6.VTki();
        }
	}
}
