/*
 * Holds one shared DRAROVEL_Layer.MetaClass value; the static constructor calls cc6.VTki() before
 * first access.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class LayerClass
	{
		public static LorlaRel.RENNORIX.DRAROVEL_Layer.MetaClass Value;

        static LayerClass()
        {
			cc6.VTki();
        }
	}
}
