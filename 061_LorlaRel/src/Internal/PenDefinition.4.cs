/*
 * Pen width, style and color, plus an additional i2Y field.
 */
namespace Internal {
    internal struct PenDefinition {
        public int Width ;
        public LorlaRel.RENNORIX.DRAROVEL_PenStyle Style ;
        public LorlaRel.RENNORIX.DRAROVEL_Color Color ;
        public i2Y Extra ;
    }
} // namespace
