/*
 * Holds one shared OpenCL DRAROVEL_OpenCLMemoryFlag value in Flag; the static constructor calls
 * cc6.VTki() before the field is first used.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class OpenCLMemoryFlagDefault
	{
        public static LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLMemoryFlag Flag;

        static OpenCLMemoryFlagDefault()
        {
			cc6.VTki();
        }
	}
}
