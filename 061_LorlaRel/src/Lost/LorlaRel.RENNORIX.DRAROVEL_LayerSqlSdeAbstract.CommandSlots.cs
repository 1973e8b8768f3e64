using System;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Parts of the SDE layer that its other files use and nothing holds: the command slots
    ///   named by constants, the column record of macroTableAlter and the SCB helpers of
    ///   exportToSCB / createFromSCB.
    /// </summary>
    public abstract partial class DRAROVEL_LayerSqlSdeAbstract
    {
        #region command slots

        // Slots of prepareCommandList whose text matches the name and the arguments of every
        // caller.
        protected internal const int GIS_CMD_DROP_TABLE          = 19  ;
        protected internal const int GIS_CMD_DELETE              = 85  ;
        protected internal const int GIS_CMD_ALT_COL_DROP        = 140 ;
        protected internal const int GIS_CMD_ALT_TABCON_DROP     = 141 ;
        protected internal const int GIS_CMD_ALT_COL_ADD_CHAR    = 143 ;
        protected internal const int GIS_CMD_ALT_COL_MOD         = 144 ;
        protected internal const int GIS_CMD_ALT_COL_ADD_DATE    = 145 ;
        protected internal const int GIS_CMD_ALT_COL_ADD_BOOLEAN = 146 ;
        protected internal const int GIS_CMD_ALT_COL_ADD_INTEGER = 147 ;
        protected internal const int GIS_CMD_ALT_COL_ADD_FLOAT   = 148 ;

        /// <summary>
        ///   Raised for a command slot whose number is lost with the SQL dialect data.
        /// </summary>
        private static EGIS_Exception lostCmd( string _name )
        {
            return new EGIS_Exception(
                "SDE command slot " + _name + " is lost (SQL dialect data not available)", "", 0 ) ;
        }

        // Slots whose number is lost: reading one raises.
        protected internal static int GIS_CMD_DBF_FLDSIZE            { get { throw lostCmd( "GIS_CMD_DBF_FLDSIZE"            ) ; } }
        protected internal static int GIS_CMD_GEO_UID                { get { throw lostCmd( "GIS_CMD_GEO_UID"                ) ; } }
        protected internal static int GIS_CMDP_DBI_CATALOG           { get { throw lostCmd( "GIS_CMDP_DBI_CATALOG"           ) ; } }
        protected internal static int GIS_CMD_DROP_INDEX             { get { throw lostCmd( "GIS_CMD_DROP_INDEX"             ) ; } }
        protected internal static int GIS_CMD_DROP_ST_GEOMETRY_INDEX { get { throw lostCmd( "GIS_CMD_DROP_ST_GEOMETRY_INDEX" ) ; } }
        protected internal static int GIS_CMD_DROP_SYNONYM           { get { throw lostCmd( "GIS_CMD_DROP_SYNONYM"           ) ; } }
        protected internal static int GIS_CMD_DROP_SYNONYM_V10_2     { get { throw lostCmd( "GIS_CMD_DROP_SYNONYM_V10_2"     ) ; } }
        protected internal static int GIS_CMD_DROP_SDE_LAYER         { get { throw lostCmd( "GIS_CMD_DROP_SDE_LAYER"         ) ; } }
        protected internal static int GIS_CMD_DROP_SDE_LAYER_ID      { get { throw lostCmd( "GIS_CMD_DROP_SDE_LAYER_ID"      ) ; } }
        protected internal static int GIS_CMD_DROP_SDE_TABLE         { get { throw lostCmd( "GIS_CMD_DROP_SDE_TABLE"         ) ; } }
        protected internal static int GIS_CMD_DROP_SDE_TABLE_UPDATES { get { throw lostCmd( "GIS_CMD_DROP_SDE_TABLE_UPDATES" ) ; } }
        protected internal static int GIS_CMD_DROP_SDE_ROWID         { get { throw lostCmd( "GIS_CMD_DROP_SDE_ROWID"         ) ; } }
        protected internal static int GIS_CMD_DROP_SDE_KEYS          { get { throw lostCmd( "GIS_CMD_DROP_SDE_KEYS"          ) ; } }
        protected internal static int GIS_CMD_DROP_SDE_CONSTRAINTS   { get { throw lostCmd( "GIS_CMD_DROP_SDE_CONSTRAINTS"   ) ; } }
        protected internal static int GIS_CMD_DROP_SDE_COLUMNS       { get { throw lostCmd( "GIS_CMD_DROP_SDE_COLUMNS"       ) ; } }

        /// <summary>
        ///   Command slots read by macroConnect; their numbers are lost with the SQL dialect data,
        ///   so reading one raises.
        /// </summary>
        protected internal static class SdeType
        {
            public static int GetCast       { get { throw lostCmd( "SdeType.GetCast"       ) ; } }
            public static int IsGDB         { get { throw lostCmd( "SdeType.IsGDB"         ) ; } }
            public static int GetLayerIDOne { get { throw lostCmd( "SdeType.GetLayerIDOne" ) ; } }
            public static int GetLayerIDTwo { get { throw lostCmd( "SdeType.GetLayerIDTwo" ) ; } }
            public static int SdeCatalog    { get { throw lostCmd( "SdeType.SdeCatalog"    ) ; } }
            public static int SdeCatalogDB  { get { throw lostCmd( "SdeType.SdeCatalogDB"  ) ; } }
            public static int SRID          { get { throw lostCmd( "SdeType.SRID"          ) ; } }
            public static int SRID3         { get { throw lostCmd( "SdeType.SRID3"         ) ; } }
            public static int DEF_GEOUID    { get { throw lostCmd( "SdeType.DEF_GEOUID"    ) ; } }
            public static int DEF_FEAUID    { get { throw lostCmd( "SdeType.DEF_FEAUID"    ) ; } }
            public static int DEF_FEAIDX    { get { throw lostCmd( "SdeType.DEF_FEAIDX"    ) ; } }
            public static int DEF_GEOMETRY  { get { throw lostCmd( "SdeType.DEF_GEOMETRY"  ) ; } }
            public static int SpTable       { get { throw lostCmd( "SdeType.SpTable"       ) ; } }
            public static int SpTable3      { get { throw lostCmd( "SdeType.SpTable3"      ) ; } }
            public static int GetColumns    { get { throw lostCmd( "SdeType.GetColumns"    ) ; } }
            public static int SdeRowID      { get { throw lostCmd( "SdeType.SdeRowID"      ) ; } }
            public static int SDE_ROWID     { get { throw lostCmd( "SdeType.SDE_ROWID"     ) ; } }
            public static int Field0        { get { throw lostCmd( "SdeType.Field0"        ) ; } }
            public static int LayerID       { get { throw lostCmd( "SdeType.LayerID"       ) ; } }
            public static int TabUID        { get { throw lostCmd( "SdeType.TabUID"        ) ; } }
        }

        #endregion

        #region column record

        /// <summary>
        ///   Column record handed by macroTableAlter to insertColumnRecord,
        ///   alterGeometryColumnWidth and alterObjectIdColumn.
        /// </summary>
        internal struct PUM
        {
            public DRAROVEL_LayerSqlSdeAbstract os ;
            public DRAROVEL_FieldInfo           fld ;
            public int                          sde_type ;
            public string                       col_size ;
            public string                       dec_digits ;
            public int                          obj_flags ;
            public string                       obj_id ;
        }

        /// <summary>
        ///   Record passed to setPartPointZ / setPartPointM; no member of it is read there and its
        ///   members are lost.
        /// </summary>
        internal struct jUB
        {
        }

        #endregion

        #region SCB helpers

        /// <summary>
        ///   Advances the SCB write position by _count bytes (reserved header bytes).
        /// </summary>
        protected internal static void incCount( ref int _c, int _count )
        {
            _c += _count ;
        }

        /// <summary>
        ///   Stores a byte at the SCB write position and advances it by _size.
        /// </summary>
        protected internal static void storeSCBData( ref byte[] _arr, ref int _c, byte _value, int _size )
        {
            _arr[_c] = _value ;
            _c += _size ;
        }

        /// <summary>
        ///   Raised by the SCB coordinate routines, whose encoding is lost.
        /// </summary>
        private static EGIS_Exception lostScb( string _name )
        {
            return new EGIS_Exception(
                "SDE compressed binary routine " + _name + " is lost", "", 0 ) ;
        }

        protected internal void storePoint( ref byte[] _arr, ref int _c, DRAROVEL_Shape _shape )
        {
            throw lostScb( "storePoint" ) ;
        }

        protected internal void storeMultiPoint( ref byte[] _arr, ref int _c, DRAROVEL_Shape _shape )
        {
            throw lostScb( "storeMultiPoint" ) ;
        }

        protected internal void storeParts( ref byte[] _arr, ref int _c, DRAROVEL_Shape _shape, bool _polygon )
        {
            throw lostScb( "storeParts" ) ;
        }

        protected internal void storeSCBEndian( ref byte[] _src, ref byte[] _dst, ref int _start, ref long _max )
        {
            throw lostScb( "storeSCBEndian" ) ;
        }

        protected internal void getPoints2D( IntPtr _ptvar, IntPtr _bytes, DRAROVEL_Shape _shp, ref int _off, int _len )
        {
            throw lostScb( "getPoints2D" ) ;
        }

        protected internal void getMultiPoints2D( IntPtr _ptvar, IntPtr _bytes, DRAROVEL_Shape _shp, ref int _off, int _len )
        {
            throw lostScb( "getMultiPoints2D" ) ;
        }

        protected internal void getPartsPoints2D( IntPtr _ptvar, IntPtr _bytes, DRAROVEL_Shape _shp, ref int _off, int _len, bool _polygon )
        {
            throw lostScb( "getPartsPoints2D" ) ;
        }

        #endregion
    }
}
