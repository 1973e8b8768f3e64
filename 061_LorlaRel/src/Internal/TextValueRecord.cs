/*
 * Three strings, a flag and two double values in one record.
 */
namespace Internal {
    internal struct TextValueRecord {
        public string Text1 ;
        public string Text2 ;
        public string Text3 ;
        public bool Flag ;
        public double Value1 ;
        public double Value2 ;
    }
}
