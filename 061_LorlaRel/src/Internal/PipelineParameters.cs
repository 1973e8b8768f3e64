namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class PipelineParameters
	{
		/// <summary>
		/// List of parameters for operations.
		/// </summary>
        public static LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_PipelineParameter> Parameters;

        /// <summary>
        /// Runs cc6.VTki once, before first access. Parameters stays null until assigned.
        /// </summary>
        static PipelineParameters()
        {
			cc6.VTki();
        }
	}
}
