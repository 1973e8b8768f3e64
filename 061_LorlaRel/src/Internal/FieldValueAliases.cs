/*
 * Holds a shared TObjectList of DRAROVEL_FieldValueAlias entries in Aliases; the static
 * constructor calls cc6.VTki() once, before any code first touches the field.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class FieldValueAliases
	{
		/// <summary>
		/// List of value mappings.
		/// </summary>
        public static LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_FieldValueAlias> Aliases;

        static FieldValueAliases()
        {
			cc6.VTki();
        }
	}
}
