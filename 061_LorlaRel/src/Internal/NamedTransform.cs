/*
 * A name and an integer code paired with a TransformParameters set.
 */
namespace Internal {
    internal struct NamedTransform {
        public string Name ;
        public int Code ;
        public TransformParameters Parameters ;
    }
} // namespace
