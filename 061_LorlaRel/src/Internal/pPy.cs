/*
 * Declares one shared static field, x3M7, holding a DRAROVEL_ParamsAbstract metaclass reference.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class pPy
	{
		public static LorlaRel.RENNORIX.DRAROVEL_ParamsAbstract.MetaClass x3M7;
	}
} // namespace
