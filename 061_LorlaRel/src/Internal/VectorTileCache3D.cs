/*
 * Holds a shared DRAROVEL_Renderer3DVectorTileInfo array, null until assigned; the static
 * constructor calls cc6.VTki() before the field is first used.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class VectorTileCache3D
	{
        public static LorlaRel.RENNORIX.DRAROVEL_Renderer3DVectorTileInfo[] Tiles;

        static VectorTileCache3D()
        {
			cc6.VTki();
        }
	}
}
