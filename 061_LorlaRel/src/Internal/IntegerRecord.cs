/*
 * Eleven int fields in a single struct; a default instance has every field zero, and each
 * assignment copies all eleven.
 */
namespace Internal {
    internal struct IntegerRecord {
            public int Value1 ;
            public int Value2 ;
            public int Value3 ;
            public int Value4 ;
            public int Value5 ;
            public int Value6 ;
            public int Value7 ;
            public int Value8 ;
            public int Value9 ;
            public int Value10 ;
            public int Value11 ;
        }
} // namespace
