namespace Internal
{
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
	internal static class StatisticsItems
	{
		/// <summary>
		/// List of values for statistics.
		/// </summary>
        public static LorlaRel.RTL.TList<LorlaRel.RENNORIX.DRAROVEL_StatisticsItem> Items;

        /// <summary>
        /// Runs cc6.VTki once, before first access. Items stays null until assigned.
        /// </summary>
        static StatisticsItems()
        {
			cc6.VTki();
        }
	}
}
