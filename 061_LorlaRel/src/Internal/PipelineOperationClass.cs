/*
 * Holds one shared DRAROVEL_PipelineOperationAbstract.MetaClass value; the static constructor runs
 * cc6.VTki() before the field is first read.
 */
namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class PipelineOperationClass
	{
		public static LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass Value;

        static PipelineOperationClass()
        {
			cc6.VTki();
        }
	}
}
