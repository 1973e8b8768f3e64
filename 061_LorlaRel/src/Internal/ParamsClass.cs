/*
 * Holds one shared DRAROVEL_ParamsAbstract.MetaClass value; the static constructor calls
 * cc6.VTki() before the field is first accessed.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class ParamsClass
	{
        public static LorlaRel.RENNORIX.DRAROVEL_ParamsAbstract.MetaClass Value;

        static ParamsClass()
        {
			cc6.VTki();
        }
	}
}
