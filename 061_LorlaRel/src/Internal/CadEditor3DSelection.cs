/*
 * Holds a shared array of DRAROVEL_Renderer3DSelectionInfo entries, null until assigned;
 * cc6.VTki() runs before first access.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class CadEditor3DSelection
	{
        public static LorlaRel.RENNORIX.DRAROVEL_Renderer3DSelectionInfo[] SelectionInfos;

        static CadEditor3DSelection()
        {
			cc6.VTki();
        }
	}
}
