/*
 * Groups a v2e, a t2K and a V2w value in one struct.
 */
namespace Internal {
    internal struct TripleRecord {
        public v2e First ;
        public t2K Second ;
        public V2w Third ;
    } ;
} // namespace
