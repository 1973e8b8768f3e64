/*
 * Pairs a QQF kind with a value stored as object.
 */
namespace Internal {
    internal struct KindValuePair {
        public QQF Kind ;
        public object Value ;
    }
} // namespace
