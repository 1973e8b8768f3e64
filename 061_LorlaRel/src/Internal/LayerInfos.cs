/*
 * Holds a shared TList of DRAROVEL_LayerInfo items; the static constructor calls cc6.VTki() before
 * the field is first used.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class LayerInfos
	{
        public static LorlaRel.RTL.TList<LorlaRel.RENNORIX.DRAROVEL_LayerInfo> Items;

        static LayerInfos()
        {
			cc6.VTki();
        }
	}
}
