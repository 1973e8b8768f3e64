/*
 * Holds a single shared DRAROVEL_FontStyle value in Value; the static constructor calls cc6.VTki()
 * once, before the field is first accessed.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class FontStyleVariable
	{
		/// <summary>
		/// Text decoration style.
		/// </summary>
        public static LorlaRel.RENNORIX.DRAROVEL_FontStyle Value;

        static FontStyleVariable()
        {
			cc6.VTki();
        }
	}
}
