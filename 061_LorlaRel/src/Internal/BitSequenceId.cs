/*
 * Holds one shared static int, Value, which is zero until set; cc6.VTki() runs first.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class BitSequenceId
	{
        public static int Value;

        static BitSequenceId()
        {
			cc6.VTki();
        }
	}
}
