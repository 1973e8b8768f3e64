/*
 * Holds a shared TObjectList of DRAROVEL_FieldInfo items; the static constructor calls cc6.VTki()
 * before first use.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class FieldInfos
	{
        public static LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_FieldInfo> Fields;

        static FieldInfos()
        {
			cc6.VTki();
        }
	}
}
