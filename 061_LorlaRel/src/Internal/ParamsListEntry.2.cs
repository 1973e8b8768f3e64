/*
 * Pairs a parameter list with a boolean flag; the constructor makes a new list and calls Assign
 * with the given one rather than keeping the caller's reference.
 */
using LorlaRel.RENNORIX;

namespace Internal {
    internal class ParamsListEntry {
        public DRAROVEL_ParamsList Params;
        public bool Flag;

        public ParamsListEntry(
           DRAROVEL_ParamsList paramsList,
           bool flag
        ) {
            NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD();
            Lnx.NKhY();
            Params = new DRAROVEL_ParamsList();
            Params.Assign( paramsList );
            Flag = flag;
        }

    }
}
