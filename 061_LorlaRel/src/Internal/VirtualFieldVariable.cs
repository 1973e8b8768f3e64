/*
 * Holds one shared DRAROVEL_VirtualField in Value; the type initializer calls cc6.VTki() before
 * the field is first read.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class VirtualFieldVariable
	{
        public static LorlaRel.RENNORIX.DRAROVEL_VirtualField Value;

        static VirtualFieldVariable()
        {
			cc6.VTki();
        }
	}
}
