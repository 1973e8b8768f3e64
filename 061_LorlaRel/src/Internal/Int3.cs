/*
 * Three integer values held together in one value type.
 */
namespace Internal {
    internal struct Int3 {
        public int Value1 ;
        public int Value2 ;
        public int Value3 ;
    }
} // namespace
