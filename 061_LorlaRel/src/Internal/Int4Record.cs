/*
 * Two ints, a ushort and an Int4 group, then two more ints, in one record.
 */
namespace Internal {
    internal struct Int4Record {
        public int Value1 ;
        public ushort Value2 ;
        public Int4 Values ;
        public int Value3 ;
        public int Value4 ;
    }
}
