/*
 * Pairs a field name with its field type value.
 */
namespace Internal {
    internal struct FieldDefinition {
            public string Name ;
            public LorlaRel.RENNORIX.DRAROVEL_FieldType FieldType ;
        }
} // namespace
