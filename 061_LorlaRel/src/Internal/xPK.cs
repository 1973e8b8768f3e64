/*
 * Declares one shared static field, Y3MW, of type DRAROVEL_OpenCLMemoryFlag.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class xPK
	{
		public static LorlaRel.RENNORIX.OpenCL.DRAROVEL_OpenCLMemoryFlag Y3MW;
	}
} // namespace
