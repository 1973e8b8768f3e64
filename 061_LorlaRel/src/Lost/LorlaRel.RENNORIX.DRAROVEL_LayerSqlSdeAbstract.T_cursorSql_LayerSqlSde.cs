namespace LorlaRel.RENNORIX
{
    public abstract partial class DRAROVEL_LayerSqlSdeAbstract
    {
        /// <summary>
        ///   Cursor state of the SDE layer (one per open cursor, see cursorOpen).
        /// </summary>
        public struct T_cursorSql_LayerSqlSde
        {
            /// <summary>
            /// Being a struct, an element read into a local is a copy. Flag changes must be written
            /// back to the stored element to take effect. A default value has every flag false and
            /// every shape field null.
            /// </summary>
            public bool                      curInUse;
            public bool                      isFirst;
            public bool                      isEof;
            public bool                      disableJoinPrimary;
            public bool                      disableJoin;
            public bool                      fullSearch;
            /// <summary>
            /// currShape and the typed fields below are independent fields. Setting one does not
            /// update the others.
            /// </summary>
            public DRAROVEL_Shape            currShape;
            public DRAROVEL_ShapePoint       currPoint;
            public DRAROVEL_ShapeArc         currArc;
            public DRAROVEL_ShapePolygon     currPolygon;
            public DRAROVEL_ShapeComplex     currComplex;
            public DRAROVEL_ShapeMultiPatch  currMultiPatch;
            public DRAROVEL_ShapeMultiPoint  currMultipoint;
        }
    }
}
