/*
 * Declares one shared static field, q3Me, holding a DRAROVEL_RendererAbstract metaclass reference.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class KFw
	{
		public static LorlaRel.RENNORIX.DRAROVEL_RendererAbstract.MetaClass q3Me;
	}
} // namespace
