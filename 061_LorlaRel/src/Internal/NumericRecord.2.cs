/*
 * Record of six ints, four doubles and five floats, declared as three ints, then the doubles, then
 * the floats, then three more ints; sequential layout keeps that order.
 */
namespace Internal {
    internal struct NumericRecord {
        public int Int1 ;
        public int Int2 ;
        public int Int3 ;
        public double Double1 ;
        public double Double2 ;
        public double Double3 ;
        public double Double4 ;
        public float Float1 ;
        public float Float2 ;
        public float Float3 ;
        public float Float4 ;
        public float Float5 ;
        public int Int4 ;
        public int Int5 ;
        public int Int6 ;
    } // class struct
} // namespace
