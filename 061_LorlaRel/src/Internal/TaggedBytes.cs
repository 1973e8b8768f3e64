/*
 * One tag byte paired with a byte array reference.
 */
namespace Internal {
    internal struct TaggedBytes {
        public byte Tag ;
        public byte[] Data ;
    }
} // namespace
