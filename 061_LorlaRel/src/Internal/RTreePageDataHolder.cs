/*
 * Holds one shared DRAROVEL_RTreePageData in PageData; the type initializer calls cc6.VTki()
 * before first access.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class RTreePageDataHolder
	{
        public static LorlaRel.RENNORIX.DRAROVEL_RTreePageData PageData;

        static RTreePageDataHolder()
        {
			cc6.VTki();
        }
	}
}
