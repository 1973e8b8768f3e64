/*
 * Holds one shared DRAROVEL_BaseStream reference, null until assigned; cc6.VTki() runs before
 * first access.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class CurrentStream
	{
        public static LorlaRel.RTL.DRAROVEL_BaseStream Stream;

        static CurrentStream()
        {
			cc6.VTki();
        }
	}
}
