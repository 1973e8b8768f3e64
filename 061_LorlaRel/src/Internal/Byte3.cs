/*
 * Groups three byte values into a single value type that is passed around as one.
 */
namespace Internal {
    internal struct Byte3 {
            public byte Value1 ;
            public byte Value2 ;
            public byte Value3 ;
        }
} // namespace
