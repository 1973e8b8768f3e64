/*
 * Four integers and six strings in declaration order; each string field is null until it is
 * assigned.
 */
namespace Internal {
    internal struct IntStringRecord {
        public int Int1 ;
        public string Text1 ;
        public string Text2 ;
        public string Text3 ;
        public string Text4 ;
        public string Text5 ;
        public int Int2 ;
        public int Int3 ;
        public int Int4 ;
        public string Text6 ;
    }
}
