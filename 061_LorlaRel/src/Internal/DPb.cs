/*
 * Declares one shared static field, S3MZ, holding a TObjectList of DRAROVEL_PipelineParameter.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class DPb
	{
		public static LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_PipelineParameter> S3MZ;
	}
} // namespace
