/*
 * Projection name and code, with a NamedCode reference, projection parameters and an XqF field.
 */
namespace Internal {
    internal struct ProjectionDefinition {
        public string Name ;
        public int Code ;
        public NamedCode Reference ;
        public LorlaRel.RENNORIX.DRAROVEL_CSProjParameters Parameters ;
        public XqF Extra ;
    }
} // namespace
