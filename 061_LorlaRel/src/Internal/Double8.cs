/*
 * Eight double values in one struct, copied by value, so changes made to a copy stay local to it.
 */
namespace Internal {
    internal struct Double8 {
        public double Value1 ;
        public double Value2 ;
        public double Value3 ;
        public double Value4 ;
        public double Value5 ;
        public double Value6 ;
        public double Value7 ;
        public double Value8 ;
    }
}
