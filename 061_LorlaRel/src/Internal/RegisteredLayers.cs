/*
 * Holds a shared TObjectList of DRAROVEL_RegistredLayer entries; the static constructor calls
 * cc6.VTki() once before the field is first used.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class RegisteredLayers
	{
        public static LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_RegistredLayer> Layers;

        static RegisteredLayers()
        {
			cc6.VTki();
        }
	}
}
