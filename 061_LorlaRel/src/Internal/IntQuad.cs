/*
 * Four integers and a boolean flag held in one struct.
 */
namespace Internal {
    internal struct IntQuad {
        public int Value1 ;
        public int Value2 ;
        public int Value3 ;
        public int Value4 ;
        public bool Flag ;
    }
} // namespace
