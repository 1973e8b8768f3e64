/*
 * Five short values, with an oV8 field placed between the third and fourth.
 */
namespace Internal {
    internal struct ShortRecord {
        public short             Value1;
        public short             Value2 ;
        public short             Value3;
        public oV8               Extra ;
        public short             Value4 ;
        public short             Value5;
    }
}
