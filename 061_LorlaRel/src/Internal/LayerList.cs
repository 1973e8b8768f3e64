/*
 * Holds a shared TObjectList of DRAROVEL_LayerAbstract objects; the type initializer calls
 * cc6.VTki() before first access.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class LayerList
	{
        public static LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_LayerAbstract> Layers;

        static LayerList()
        {
			cc6.VTki();
        }
	}
}
