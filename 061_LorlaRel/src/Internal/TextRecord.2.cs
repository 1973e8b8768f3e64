/*
 * Thirteen strings, Text1 to Text13, followed by two boolean flags; a default instance has null
 * strings and both flags false.
 */
namespace Internal {
    internal struct TextRecord {
        public string Text1 ;
        public string Text2 ;
        public string Text3 ;
        public string Text4 ;
        public string Text5 ;
        public string Text6 ;

        public string Text7 ;
        public string Text8 ;
        public string Text9 ;
        public string Text10 ;
        public string Text11 ;

        public string Text12 ;
        public string Text13 ;

        public bool Flag1 ;
        public bool Flag2 ;
    }
} // namespace
