/*
 * Four integer values held together in one value type.
 */
namespace Internal {
    internal struct Int4 {
        public int Value1 ;
        public int Value2 ;
        public int Value3 ;
        public int Value4 ;
    }
}
