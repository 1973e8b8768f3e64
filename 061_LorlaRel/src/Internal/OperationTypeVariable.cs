/*
 * Holds one shared DRAROVEL_OperationType in Value; the type initializer calls cc6.VTki() before
 * the field is first read or written.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class OperationTypeVariable
	{
        public static LorlaRel.RENNORIX.DRAROVEL_OperationType Value;

        static OperationTypeVariable()
        {
			cc6.VTki();
        }
	}
}
