/*
 * Holds a shared TObjectList of DRAROVEL_FieldValueCheck items in Checks; cc6.VTki() runs before
 * first access.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class FieldValueChecks
	{
        public static LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_FieldValueCheck> Checks;

        static FieldValueChecks()
        {
			cc6.VTki();
        }
	}
}
