/*
 * Holds one shared DRAROVEL_CSProjAbstract.MetaClass value; the static constructor runs cc6.VTki()
 * before the field is first read.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class CSProjectionClass
	{
		public static LorlaRel.RENNORIX.DRAROVEL_CSProjAbstract.MetaClass Value;

        static CSProjectionClass()
        {
			cc6.VTki();
        }
	}
}
