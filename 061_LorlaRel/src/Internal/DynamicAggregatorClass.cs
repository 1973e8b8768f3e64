/*
 * Holds one shared DRAROVEL_DynamicAggregatorAbstract.MetaClass value; the static constructor runs
 * cc6.VTki() before the field is first read.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class DynamicAggregatorClass
	{
		public static LorlaRel.RENNORIX.DRAROVEL_DynamicAggregatorAbstract.MetaClass Value;

        static DynamicAggregatorClass()
        {
			cc6.VTki();
        }
	}
}
