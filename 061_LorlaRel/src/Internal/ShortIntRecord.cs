/*
 * An int between two ushort fields, followed by one more ushort.
 */
namespace Internal {
    internal struct ShortIntRecord {
        public ushort Short1 ;
        public int Int1 ;
        public ushort Short2 ;
        public ushort Short3 ;
    }
} // namespace
