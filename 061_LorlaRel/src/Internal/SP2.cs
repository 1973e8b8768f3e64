/*
 * Declares one shared static field, Q3Mm, holding a jagged array of T_texTileInfo.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class SP2
	{
		public static LorlaRel.RENNORIX.T_texTileInfo[][] Q3Mm;
	}
} // namespace
