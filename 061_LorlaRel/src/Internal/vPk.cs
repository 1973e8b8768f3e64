/*
 * Declares one shared static field, m3Mq, holding a DRAROVEL_CSProjAbstract metaclass reference.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class vPk
	{
		public static LorlaRel.RENNORIX.DRAROVEL_CSProjAbstract.MetaClass m3Mq;
	}
} // namespace
