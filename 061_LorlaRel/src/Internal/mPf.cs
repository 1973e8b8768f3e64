/*
 * Declares one shared static field, s3M6, holding a TList of DRAROVEL_PixelBand.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class mPf
	{
		public static LorlaRel.RTL.TList<LorlaRel.RENNORIX.DRAROVEL_PixelBand> s3M6;
	}
} // namespace
