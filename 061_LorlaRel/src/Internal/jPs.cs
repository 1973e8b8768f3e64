/*
 * Declares one shared static field, Y3MS, of type DRAROVEL_ControlLegendOption.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class jPs
	{
		public static LorlaRel.RENNORIX.DRAROVEL_ControlLegendOption Y3MS;
	}
} // namespace
