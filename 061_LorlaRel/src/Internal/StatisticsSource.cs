/*
 * Holds a vector layer with a field name and a pixel layer with a band, plus an IsVector flag.
 */
namespace Internal {
    internal struct StatisticsSource {
        public bool IsVector ;
        public LorlaRel.RENNORIX.DRAROVEL_LayerVector VectorLayer ;
        public string FieldName ;
        public LorlaRel.RENNORIX.DRAROVEL_LayerPixel PixelLayer ;
        public int Band ;
    } // class struct StatisticsSource
} // namespace
