/*
 * Holds a shared DRAROVEL_SingleVector array, null until assigned; the type initializer calls
 * cc6.VTki() before first access.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class SingleVectors
	{
        public static LorlaRel.RENNORIX.DRAROVEL_SingleVector[] Values;

        static SingleVectors()
        {
			cc6.VTki();
        }
	}
}
