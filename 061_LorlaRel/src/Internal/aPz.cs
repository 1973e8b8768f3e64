/*
 * Declares one shared static field, z3MP, holding a TObjectList of DRAROVEL_RegistredLayer.
 */
using LorlaRel.RENNORIX;

namespace Internal
{
	internal static class aPz
	{
		public static LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_RegistredLayer> z3MP;
	}
} // namespace
