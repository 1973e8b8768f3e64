/*
 * Holds a shared DRAROVEL_Stack of int values; the static constructor calls cc6.VTki() before
 * first access.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class OutputStack
	{
        public static LorlaRel.RENNORIX.DRAROVEL_Stack<int> Stack;

        static OutputStack()
        {
			cc6.VTki();
        }
	}
}
