/*
 * Holds a shared DRAROVEL_HatchDefinition array, which stays null until some caller assigns it;
 * the static constructor calls cc6.VTki() before first access.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class HatchDefinitions
	{
		/// <summary>
		/// Hatch brush definition.
		/// </summary>
        public static LorlaRel.RENNORIX.DRAROVEL_HatchDefinition[] Definitions;

        static HatchDefinitions()
        {
			cc6.VTki();
        }
	}
}
