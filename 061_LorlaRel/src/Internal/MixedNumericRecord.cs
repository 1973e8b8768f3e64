/*
 * Record of five bytes, one ushort, nine doubles and two double arrays in declaration order. The
 * arrays are references, so copying the struct shares them, while every scalar field is copied.
 */
namespace Internal {
    internal struct MixedNumericRecord {
        public byte Byte1 ;
        public byte Byte2 ;
        public byte Byte3 ;
        public double[] Array1;
        public ushort UShort1 ;
        public double Double1 ;
        public double Double2 ;
        public double Double3 ;
        public double[] Array2;
        public byte Byte4 ;
        public byte Byte5 ;
        public double Double4 ;
        public double Double5 ;
        public double Double6 ;
        public double Double7 ;
        public double Double8 ;
        public double Double9 ;
    }
} // namespace
