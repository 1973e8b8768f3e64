/*
 * Holds float-index pairs, with a count kept as its own field beside the array.
 */
namespace Internal {
    internal struct FloatIndexList {
        public int Count ;
        public FloatIndexPair[] Items ;
    }
} // namespace
