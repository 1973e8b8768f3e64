/*
 * Holds a shared jagged array of T_texTileInfo, null until assigned; cc6.VTki() runs before first
 * access.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class SublayerTileCache
	{
        public static LorlaRel.RENNORIX.T_texTileInfo[][] Tiles;

        static SublayerTileCache()
        {
			cc6.VTki();
        }
	}
}
