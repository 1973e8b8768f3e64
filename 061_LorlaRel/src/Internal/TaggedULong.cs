/*
 * Two bytes followed by an unsigned 64-bit value.
 */
namespace Internal {
    internal struct TaggedULong {
        public byte   Byte1 ;
        public byte  Byte2 ;
        public ulong Value ;
    }
}
