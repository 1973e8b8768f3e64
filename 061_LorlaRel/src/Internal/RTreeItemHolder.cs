/*
 * Holds one shared DRAROVEL_RTreeItem in Item; the static constructor calls cc6.VTki() before the
 * field is first read.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class RTreeItemHolder
	{
        public static LorlaRel.RENNORIX.DRAROVEL_RTreeItem Item;

        static RTreeItemHolder()
        {
			cc6.VTki();
        }
	}
}
