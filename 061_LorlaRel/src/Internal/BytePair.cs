/*
 * Holds two byte arrays; copying the struct shares the arrays rather than their contents.
 */
namespace Internal {
    internal struct BytePair {
        public byte[] First ;
        public byte[] Second ;
    }
} // namespace
