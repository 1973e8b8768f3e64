/*
 * Holds a shared float array, Values, null until assigned; cc6.VTki() runs before first access.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class SingleArray
	{
        public static float[] Values;

        static SingleArray()
        {
			cc6.VTki();
        }
	}
}
