/*
 * Holds a string-keyed Header dictionary, which the constructor creates empty, and eleven internal
 * ulong fields, value1 to value11, that start at zero.
 */
namespace Internal
{
    using LorlaRel.RENNORIX;
    using System.Runtime;

    using LorlaRel.RTL;

    internal class BDZ  {

        public BDZ(
        ) {
            // Header is the only field the constructor sets; the private strings and object stay
            // null and NAWG stays zero.
            Header             = new LorlaRel.RTL.TDictionary<string, object>()  ;
        }

        public LorlaRel.RTL.TDictionary<string, object> Header;

        private string HEADER_UNKNOWN2 ;

        private string FileVersion ;

        private object FileVersion_i ;

        private int NAWG ;

        internal ulong value1;
        internal ulong value2;
        internal ulong value3;
        internal ulong value4;
        internal ulong value5;
        internal ulong value6;
        internal ulong value7;
        internal ulong value8;
        internal ulong value9;
        internal ulong value10;
        internal ulong value11;
    }
}
