/*
 * Declares one shared static field, b3Mr, holding a DRAROVEL_PipelineOperationAbstract metaclass
 * reference.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class aPl
	{
		public static LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass b3Mr;
	}
} // namespace
