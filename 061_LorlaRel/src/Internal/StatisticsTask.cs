/*
 * The same flag, layer, field and band fields as StatisticsSource, one for one, plus a statistical
 * function value.
 */
namespace Internal {
    internal struct StatisticsTask {
        public bool IsVector ;
        public LorlaRel.RENNORIX.DRAROVEL_LayerVector VectorLayer ;
        public string FieldName ;
        public LorlaRel.RENNORIX.DRAROVEL_LayerPixel PixelLayer ;
        public int Band ;
        public LorlaRel.RENNORIX.DRAROVEL_StatisticalFunction Function ;
    } // class struct StatisticsTask
} // namespace
