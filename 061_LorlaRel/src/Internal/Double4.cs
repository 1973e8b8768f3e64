/*
 * Four double values carried together as one value type.
 */
namespace Internal {
    internal struct Double4 {
        public double Value1 ;
        public double Value2 ;
        public double Value3 ;
        public double Value4 ;
    }
} // namespace
