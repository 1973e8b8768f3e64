/*
 * Holds a shared uint array, Values, null until assigned; cc6.VTki() runs before first access.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class UIntTable
	{
        public static uint[] Values;

        static UIntTable()
        {
			cc6.VTki();
        }
	}
}
