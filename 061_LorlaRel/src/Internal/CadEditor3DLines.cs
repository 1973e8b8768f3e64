/*
 * Holds a shared DRAROVEL_Renderer3DVertex array, null until assigned; the static constructor
 * calls cc6.VTki() before first access.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class CadEditor3DLines
	{
        public static LorlaRel.RENNORIX.DRAROVEL_Renderer3DVertex[] Vertices;

        static CadEditor3DLines()
        {
			cc6.VTki();
        }
	}
}
