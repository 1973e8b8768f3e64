/*
 * Two integer indices stored together as one value.
 */
namespace Internal {
    internal struct IndexPair {
        public int Index1 ;
        public int Index2 ;
    }
} // namespace
