/*
 * Record of ten ints, one byte and one ushort. The byte sits between Int7 and Int8, so default
 * layout adds padding before Int8 to align it.
 */
namespace Internal {
    internal struct IntByteRecord {
            public int Int1 ;
            public int Int2 ;
            public int Int3 ;
            public int Int4 ;
            public int Int5 ;
            public int Int6 ;
            public int Int7 ;
            public byte Byte1 ;
            public int Int8 ;
            public int Int9 ;
            public int Int10 ;
            public ushort  UShort1 ;
        } ;
} // namespace
