/*
 * Implements a SQLite back end for the abstract database layer by calling the native sqlite3
 * library through entry points that are resolved at run time. Read queries run on numbered
 * cursors. Each cursor holds one prepared statement, its last step result, and column names and
 * type codes derived from the declared SQL types, and values are read from the current row by
 * index or by name. Writes run on numbered table slots that hold prepared statements; their named
 * parameters are bound before a post step. InitializeProvider must load the library before any
 * native call, and sqlConnect supplies the connection handle that preparing and executing
 * statements use.
 */
namespace LorlaRel.RENNORIX
{
    using System ;
    using System.IO ;
    using System.Runtime.InteropServices ;
    using LorlaRel.RTL ;
    using Utils = LorlaRel.RENNORIX.__Global ;
    using StringUtils = LorlaRel.RTL.__Global ;
    using VariantUtils = LorlaRel.RTL.__Global ;
    using DateTimeUtils = LorlaRel.RTL.__Global ;

    /// <summary>
    /// Functionality for Sqlite.
    /// </summary>
    /// <since>11.0</since>
    public class DRAROVEL_DbSqlite : DRAROVEL_DbAbstract
    {

        /// <summary>
        /// Metaclass.
        /// </summary>
        /// <since>11.0</since>
        public new class MetaClass : DRAROVEL_DbAbstract.MetaClass
        {
            /// <summary>
            /// Metaclass.
            /// </summary>
            /// <since>11.0</since>
            public static readonly MetaClass Instance; // singleton

            /// <summary>
            /// Metaclass.
            /// </summary>
            /// <since>11.0</since>
            protected internal MetaClass()
                                : base( )
            {
            }
            /// <summary>
            /// Static constructor creates the single Instance that GetMetaClass returns, so every
            /// provider object shares one metaclass.
            /// </summary>
            static MetaClass()
            {
                Instance = new MetaClass();
            }
            /// <inheritdoc/>
            /// <since>11.0</since>
            public override Type ActualType()
            {
                // ActualType and @new let code that holds only the metaclass name the concrete
                // provider type and create a fresh instance of it.
                return typeof( DRAROVEL_DbSqlite );
            }

            /// <inheritdoc/>
            /// <since>11.0</since>
            public override object @new() { return new DRAROVEL_DbSqlite() ; }
        }
        #region obsolete methods and properties
        #endregion
        #region private

        /// <summary>
        /// Compared against results of sqlite3_column_type and sqlite3_step: 5 marks a NULL column
        /// value, 100 a row ready to read, 101 a statement that has finished.
        /// </summary>
        internal const int SQLITE_NULL = 5 ;
        internal const int SQLITE_ROW = 100 ;
        internal const int SQLITE_DONE = 101 ;
        /// <summary>
        /// OR-ed together in sqlBuild so that sqlite3_open_v2 creates the database file when it
        /// does not exist yet.
        /// </summary>
        internal const int SQLITE_OPEN_READWRITE = 0x02 ;
        internal const int SQLITE_OPEN_CREATE = 0x04 ;

        /// <summary>
        /// Database connection handle.
        /// </summary>
        internal IntPtr _dbHandle ;
        /// <summary>
        /// Shared connection object obtained from SharedConnections; its DB handle is copied into
        /// _dbHandle, and sqlDisconnect hands the object back through CloseAny.
        /// </summary>
        internal Object _oSQLConn ;

        /// <summary>
        /// Cursors
        /// </summary>
        internal T_cursorDB_Sqlite[]           _cursors ;

        /// <summary>
        /// Prepared table statements.
        /// </summary>
        internal IntPtr[] _pSQLTable;

        /// <summary>
        /// Handle of the loaded native library, used by runtimeSqliteAppGetProc to look up each
        /// entry point by name.
        /// </summary>
        internal IntPtr _pDynamicLibraryHandleSqlite;

        /// <summary>
        /// Set only after the library has loaded; FinalizeProvider runs the runtime finalization
        /// only while this is true.
        /// </summary>
        internal bool _runtimeSqlite;

        /// <summary>
        /// Holds every function wrapper passed to sqlCreateFunction, so the callback delegate
        /// handed to native code stays referenced by this object; it is freed in doDestroy.
        /// </summary>
        internal TObjectList<Object> _funs;

        /// <summary>
        /// True when the connection value names an in-memory database; sqlDisconnect then keeps the
        /// shared connection open, and doDestroy clears this first so the final disconnect still
        /// closes it.
        /// </summary>
        internal bool _memory;

        /// <summary>
        /// Loads sqlite3.dll and stores the address of each native function in fields on the shared
        /// Utils class, which the Utils.sqlite3_* wrappers call. A failed load throws with the
        /// system error text. Otherwise every lookup runs and the native callback delegate is
        /// created last. Because these fields are shared, each call loads the library again and
        /// overwrites them for all instances.
        /// </summary>
        internal void runtimeSqliteInit()
        {
            _runtimeSqlite = false ;
            _pDynamicLibraryHandleSqlite = Utils.LoadLibraryWithinHinstance( "sqlite3.dll" ) ;
            if ( ( _pDynamicLibraryHandleSqlite == IntPtr.Zero ) && !StringUtils.IsStringEmpty( "" ) )
                _pDynamicLibraryHandleSqlite = Utils.LoadLibraryWithinHinstance( "" ) ;
            if ( ( _pDynamicLibraryHandleSqlite == IntPtr.Zero ) && !StringUtils.IsStringEmpty( "" ) )
                _pDynamicLibraryHandleSqlite = Utils.LoadLibraryWithinHinstance( "" ) ;

            // Without the library none of the entry points can be resolved, so a zero handle stops
            // here with an exception; the else branch is the only place the runtime flag is set.
            if ( _pDynamicLibraryHandleSqlite == IntPtr.Zero )
                throw new EGIS_Exception( Utils._rsrc( Utils.GIS_RS_ERR_FILEMAPPING ),
                                          "sqlite3.dll" + "\r\n" + Utils.SystemErrorMessage(),0 ) ;
            else
                _runtimeSqlite = true ;

            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_open_v2      , "sqlite3_open_v2"       );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_close        , "sqlite3_close"         );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_errmsg       , "sqlite3_errmsg"        );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_prepare_v2   , "sqlite3_prepare_v2"    );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_step         , "sqlite3_step"          );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_finalize     , "sqlite3_finalize"      );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_reset        , "sqlite3_reset"         );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_exec          , "sqlite3_exec"          );

            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_column_count     , "sqlite3_column_count"   );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_column_name      , "sqlite3_column_name"    );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_column_decltype  , "sqlite3_column_decltype");
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_column_type      , "sqlite3_column_type"    );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_column_blob      , "sqlite3_column_blob"    );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_column_bytes     , "sqlite3_column_bytes"   );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_column_double    , "sqlite3_column_double"  );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_column_text      , "sqlite3_column_text"    );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_column_int       , "sqlite3_column_int"     );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_column_int64     , "sqlite3_column_int64"   );

            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_clear_bindings    , "sqlite3_clear_bindings"    );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_bind_parameter_count, "sqlite3_bind_parameter_count");
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_bind_parameter_index, "sqlite3_bind_parameter_index");
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_bind_parameter_name , "sqlite3_bind_parameter_name" );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_bind_blob         , "sqlite3_bind_blob"         );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_bind_double       , "sqlite3_bind_double"       );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_bind_int          , "sqlite3_bind_int"          );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_bind_int64        , "sqlite3_bind_int64"        );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_bind_null         , "sqlite3_bind_null"         );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_bind_text         , "sqlite3_bind_text"         );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_bind_value        , "sqlite3_bind_value"        );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_progress_handler  , "sqlite3_progress_handler"  );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_create_function   , "sqlite3_create_function"   );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_user_data         , "sqlite3_user_data"         );

            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_result_blob       , "sqlite3_result_blob"      );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_result_double     , "sqlite3_result_double"    );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_result_int        , "sqlite3_result_int"       );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_result_int64      , "sqlite3_result_int64"     );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_result_null       , "sqlite3_result_null"      );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_result_text       , "sqlite3_result_text"      );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_result_value      , "sqlite3_result_value"     );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_result_zeroblob   , "sqlite3_result_zeroblob"  );


            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_value_blob         , "sqlite3_value_blob"        );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_value_bytes        , "sqlite3_value_bytes"       );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_value_double       , "sqlite3_value_double"      );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_value_int          , "sqlite3_value_int"         );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_value_int64        , "sqlite3_value_int64"       );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_value_text         , "sqlite3_value_text"        );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_value_type         , "sqlite3_value_type"        );
            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_value_numeric_type , "sqlite3_value_numeric_type");

            runtimeSqliteAppGetProc( ref Utils.p_sqlite3_last_insert_rowid, "sqlite3_last_insert_rowid" ) ;

            // Created only after a successful load and stored in a shared field, which keeps the
            // delegate referenced while native code may call it.
            if ( _runtimeSqlite )
                Utils.SqliteCallback = new Internal.T_SqliteCallback( Utils.sqliteCallbackProc ) ;
        }

        /// <summary>
        /// Clears only the runtime flag; the library handle and the resolved entry points stay as
        /// they are.
        /// </summary>
        internal void runtimeSqliteFinalize()
        {
            _runtimeSqlite = false ;
        }

        /// <summary>
        /// Turns a native result code into an exception: 0 passes silently and any other value
        /// throws a server error. The message prefers the connection's own error text from
        /// GetLastErrorMessage and falls back to _msg only when that text is empty, for example
        /// when no connection handle exists yet.
        /// </summary>
        internal void _dbSqlCheck(
            int _res,
            String _msg
        )
        {
            string str ;

            if ( _res == 0 )
                return ;
            str = GetLastErrorMessage();
            if ( StringUtils.IsStringEmpty( str ) )
                str = _msg ;
            throw new EGIS_Exception( Utils._rsrc( Utils.GIS_RS_ERR_SERVER_ERROR ), str, 0 );
        }

        /// <summary>
        /// Resolves one exported function from the loaded library into the given field and stores
        /// the result as returned.
        /// </summary>
        internal void runtimeSqliteAppGetProc(
            ref IntPtr _ptr ,
            String     _name
        )
        {
            _ptr = StringUtils.GetProcAddress( _pDynamicLibraryHandleSqlite, _name );
        }

        /// <summary>
        /// Derives the name, type code, declared type text, size and precision of column _fieldId
        /// of the cursor's prepared statement. The type code starts as the storage class SQLite
        /// reports for the current row. It is replaced when the upper-cased base word of the
        /// declared type matches a known name. The codes follow the mapping that sqlQueryStructure
        /// and sqlQueryGetFieldById use: 1 number, 2 float, 3 string, 4 blob, 6 date, 7 boolean.
        /// </summary>
        internal void _dbSqlBuildColDef(
            int    _cursor,
            int    _fieldId,
            ref string  _fieldNameOut,
            ref int     _fieldTypeOut,
            ref string  _fieldTypeStrOut,
            ref int     _fieldSizeOut,
            ref int     _fieldPrecOut
        )
        {
            T_columnDef pColr ;

            pColr = default( T_columnDef );

            pColr._dSize = _fieldSizeOut;
            pColr._dPrec = _fieldPrecOut;

            try
            {
                // Size and precision start at 0 for every column, so types whose branch sets
                // neither, such as BOOLEAN or BLOB, report 0.
                pColr._dSize = 0 ;
                pColr._dPrec = 0 ;
                // With no prepared statement nothing is read, and the name and type arguments keep
                // their incoming values; only size and precision are written back, both as 0.
                if ( Utils.AssignedPtr( _cursors[_cursor].fStmt ) )
                {
                    _fieldNameOut = Utils.utf8ArrayToStr( Utils.sqlite3_column_name( _cursors[_cursor].fStmt, _fieldId ) );
                    _fieldTypeOut = Utils.sqlite3_column_type( _cursors[_cursor].fStmt, _fieldId );
                    _fieldTypeStrOut = Utils.utf8ArrayToStr( Utils.sqlite3_column_decltype( _cursors[_cursor].fStmt, _fieldId ) );
                    // Pos returns -1 when the character is absent, which selects the branch
                    // without bracket arguments below.
                    int dpos = StringUtils.Pos( new String( '(', 1 ), _fieldTypeStrOut ) ;
                    int npos = StringUtils.Pos( new String( ')', 1 ), _fieldTypeStrOut ) ;
                    String sterm, stype ;
                    if ( dpos == -1 )
                    {
                        stype = StringUtils.Trim( StringUtils.UpperCase( _fieldTypeStrOut ) );
                        pColr._sArgs = "" ;
                    }
                    else
                    {
                        // The text before '(' becomes the type and the text between the brackets
                        // is kept as arguments; for "DECIMAL(12,3)", dpos is 7 and npos 12, giving
                        // stype "DECIMAL" and _sArgs "12,3".
                        stype = StringUtils.Trim( StringUtils.UpperCase( StringUtils.Copy( _fieldTypeStrOut, 0, dpos -( 0 ) ) ) );
                        pColr._sArgs = StringUtils.Trim( StringUtils.Copy( _fieldTypeStrOut, dpos + 1, npos - dpos - 1 ) );
                    }

                    // A space splits a multi-word type at its first space: "DOUBLE PRECISION"
                    // gives stype "DOUBLE" and sterm "PRECISION", and "NATIONAL CHAR VARYING"
                    // gives stype "NATIONAL" and sterm "CHAR VARYING".
                    dpos = StringUtils.Pos( new String( ' ', 1 ), stype );
                    if ( dpos == -1 )
                        sterm = "";
                    else
                    {
                        sterm = StringUtils.Trim( StringUtils.Copy( stype, dpos +( 1 ), ( stype != null ? stype.Length : 0 ) ) );
                        stype = StringUtils.Copy( stype, 0, dpos -( 0 ) ) ;
                    }

                    // Matching compares exact strings against the upper-cased base word, so a
                    // declared type not listed here keeps the storage class read above. Integer
                    // families get sizes 3, 5, 10 or 20. DECIMAL(12,3) gives size 12 and precision
                    // 3 through _lplet, while plain NUMERIC gives 10 and 0. FLOAT and REAL default
                    // to 20 and 8. VARCHAR(40) gives 40 through _vlet and bare VARCHAR gives 255.
                    // Text, memo and XML types get 1999.
                    if ( ( stype == "BIT" ) || ( stype == "BOOL" ) || ( stype == "BOOLEAN" ) || ( stype == "LOGICAL" ) || ( stype=="YESNO")) { _fieldTypeOut = 7; }
                    else
                        if ( ( stype == "TINYINT" ) || ( stype == "SHORTINT" ) || ( stype == "INT8" ) || ( stype == "BYTE" )  || ( stype == "UINT8" ) ) {_fieldTypeOut = 1; pColr._dSize = 3;}
                        else if ( ( stype == "SMALLINT" ) || ( stype == "INT16" ) || ( stype == "WORD" ) || ( stype=="UINT16" ) || ( stype == "YEAR" ) ) { _fieldTypeOut = 1; pColr._dSize = 5;}
                        else if ( ( stype == "INTEGER" ) || ( stype == "MEDIUMINT" ) || ( stype == "INT" ) || (stype=="INT32")|| ( stype == "LONGWORD" ) || ( stype=="UINT32" ) ) { _fieldTypeOut = 1; pColr._dSize = 10;}
                        else if ( ( stype == "BIGINT" ) || ( stype == "INT64" ) || ( stype == "COUNTER" ) || ( stype == "AUTOINCREMENT" ) || ( stype == "IDENTITY" ) || ( stype == "LONGLONGWORD" ) || ( stype == "UINT64" ) ) { _fieldTypeOut = 1; pColr._dSize = 20;}
                        else if ( ( stype == "FLOAT" ) || ( stype == "REAL" ) || ( ( ( stype == "DOUBLE" ) || ( stype == "SINGLE" ) ) && ( StringUtils.IsStringEmpty( sterm ) || ( sterm == "PRECISION" ) ) ) ) { _lplet( ref pColr, 20, 8 ); _fieldTypeOut = 2; }
                        else if ( ( stype == "DECIMAL" ) || ( stype == "DEC" ) || ( stype == "NUMERIC" ) || ( stype == "NUMBER" ) ) { _lplet( ref pColr, 10, 0 ); _fieldTypeOut = 1; } 
                        else if ( ( stype == "MONEY" ) || ( stype == "SMALLMONEY" ) || ( stype == "CURRENCY" ) || ( stype=="FINANCIAL" ) ) {_lplet( ref pColr, 19, 4 ); _fieldTypeOut = 1; }
                        else if ( ( stype == "DATE" ) || ( stype == "SMALLDATE" ) || ( stype == "DATETIME" ) || ( stype == "SMALLDATETIME" ) || ( stype == "TIMESTAMP" ) || ( stype == "TIME" ) ) { _fieldTypeOut = 6; pColr._dSize = 10;}
                        else if ( ( ( stype == "CHAR" ) || ( stype == "CHARACTER" ) ) && StringUtils.IsStringEmpty( sterm ) ) {_vlet( ref pColr, 255 ); _fieldTypeOut = 3; }
                        else if ( ( stype == "VARCHAR" ) || ( stype == "VARCHAR2" ) || ( stype == "TYNITEXT" ) || ( ( ( stype == "CHARACTER" ) || ( stype == "CHAR" ) ) && ( sterm == "VARYING" ) ) ) {_vlet( ref pColr, 255 ); _fieldTypeOut = 3; }
                        else if ( ( stype == "NCHAR" ) || (( stype == "NATIONAL" ) && ( (sterm == "CHAR")||(sterm == "CHARACTER") ) ) ) {_vlet( ref pColr, 1 ); _fieldTypeOut = 3; }
                        else if ( ( stype == "NVARCHAR" ) || ( stype == "NVARCHAR2" ) || ( ( stype == "NATIONAL" ) && ( ( sterm == "CHAR VARYING") || ( sterm == "CHARACTER VARYING")  || ( sterm == "VARYING CHAR")  || ( sterm == "VARYING CHARACTER" ) ) ) || ( stype == "STRING" ) ) {_vlet( ref pColr, 255 ); _fieldTypeOut = 3; }
                        else if ( ( stype == "RAW" ) || ( stype == "TYNIBLOB" ) || ( stype == "VARBINARY" ) || ( ( stype == "BINARY" ) && ( StringUtils.IsStringEmpty( sterm ) || ( sterm == "VARYING" ) ) ) ) {_vlet( ref pColr, 1999 ); _fieldTypeOut = 3; }
                        else if ( ( stype == "BLOB" ) || ( stype == "MEDIUMBLOB" ) || ( stype == "IMAGE" ) || ( stype == "LONGBLOB" ) || (( stype == "LONG")&&((sterm == "BINARY")||(sterm == "RAW")))||( stype == "LONGVARBINARY" ) || ( stype == "GENERAL" ) || ( stype == "OLEOBJECT" ) || (stype=="TINYBLOB")) {_fieldTypeOut = 4; }
                        else if ( ( stype == "TEXT" ) || ( stype == "MEDIUMTEXT" ) || ( stype == "LONGTEXT" ) || ( stype == "CLOB" ) || ( stype == "MEMO" ) || ( stype == "NOTE" ) || ( stype == "LONG" && ( StringUtils.IsStringEmpty( sterm ) || ( sterm == "TEXT" ) ) ) || ( stype == "LONGCHAR" ) || ( stype == "LONGVARCHAR" ) || ( stype=="TINYTEXT" ) ) {_fieldTypeOut = 3; pColr._dSize = 1999; }
                        else if ( (( stype == "NTEXT" ) || ( stype == "WTEXT" ) || ( stype == "NCLOB" ) || ( stype == "NMEMO" ) ||( ( stype == "LONG")&&((sterm == "NTEXT")||(sterm == "WTEXT")))||( ( stype == "NATIONAL")&&( sterm == "TEXT")) || ( stype == "LONGWCHAR" ) || ( stype == "LONGWVARCHAR" ) || ( stype == "HTML" ) ) ) { _fieldTypeOut = 3; pColr._dSize = 1999; }
                        else if ( ( stype == "XMLDATA" ) || ( stype == "XMLTYPE" ) || ( stype == "XML" ) ) { _fieldTypeOut = 3; pColr._dSize = 1999; }
                }
            }
            finally
            {
                // Runs even when a native call throws, so the caller's size and precision always
                // receive the values reached so far.
                _fieldSizeOut = pColr._dSize ;
                _fieldPrecOut = pColr._dPrec ;
            }
        }

        /// <summary>
        /// Rebuilds the cursor's column metadata after a statement is prepared. It resizes the type
        /// array to the statement's column count and refills the name list in column order, so a
        /// name's list index equals its column index. It also resets the cached special-column
        /// indexes so the next geometry or UID read looks them up again.
        /// </summary>
        internal void _dbSqlRefreshFields(
            int  _cursor
        )
        {
            DRAROVEL_DbSqlite z = this ;
            int iLoop ;
            String  s = null ;

            iLoop = Utils.sqlite3_column_count( _cursors[_cursor].fStmt ) ;
            Array.Resize( ref _cursors[_cursor].fStmtCT, iLoop ) ;
            _cursors[_cursor].fStmtCN.Clear();
            for (int i = 0, stop_ = iLoop - 1; i <= stop_; i++)
            {
                // The argument order differs from the field names: the column name goes into s and
                // then into the name list, while the declared type text lands in dName.
                z._dbSqlBuildColDef( _cursor, i,
                                  ref s, ref _cursors[_cursor].fStmtCT[i].dType,
                                  ref _cursors[_cursor].fStmtCT[i].dName,
                                  ref _cursors[_cursor].fStmtCT[i].dSize,
                                  ref _cursors[_cursor].fStmtCT[i].dPrec
                                );
                _cursors[_cursor].fStmtCN.Add( s );
            }

            // -1 marks each cached index as unknown; the sqlQueryGet* helpers look a column up by
            // name only while its index is negative.
            _cursors[_cursor].fColUid = -1 ;
            _cursors[_cursor].fColGeom = -1 ;
            _cursors[_cursor].fColShpType = -1 ;
            _cursors[_cursor].fColXmin = -1 ;
            _cursors[_cursor].fColYmin = -1 ;
        }

        /// <summary>
        /// Grows the table-slot array so that _table is a valid index; for example, length 2 and
        /// _table 5 give length 6, with the new slots empty. Smaller indexes leave the array
        /// untouched.
        /// </summary>
        internal void _dbSqlValidateTables(
            int _table
        )
        {
            if ( _table >= _pSQLTable.Length )
            {
                int l = _table + 1 ;
                Array.Resize( ref _pSQLTable, l );
                _pSQLTable[_table] = IntPtr.Zero;
            }
        }

        /// <inheritdoc/>
        public override void sqlConnect(
            String     _folder,
            TStrings   _sqlParameters
        )
        {
            // Cleared first, so the handle stays zero unless the shared connection below supplies
            // one.
            _dbHandle = IntPtr.Zero;
            string pth = _sqlParameters.Values[ "Sqlite" ];
            String MEMORY_DB = ":memory:";
            // Any value that contains ":memory:" counts as in-memory and is passed through
            // unchanged; other values are resolved against _folder into an absolute path.
            _memory = StringUtils.Pos( MEMORY_DB, pth ) >= 0;
            if ( _memory )
                pth = _sqlParameters.Values[ "Sqlite" ];
            else
                pth = Utils.GetPathAbsolute( _folder, _sqlParameters.Values[ "Sqlite" ] );

            // A connection is opened only when none is held, so a repeated sqlConnect reuses the
            // existing shared connection.
            if ( _oSQLConn == null )
                _oSQLConn = Utils.SharedConnections().OpenAny( _sqlParameters.Values[ "User_Name" ],
                                                               _sqlParameters.Values[ "Password" ],
                                                               pth ,
                                                               _sqlParameters.Values[ "Schema" ],
                                                               _sqlParameters,
                                                               TSqliteConnection.MetaClass.Instance
                                                             );
            if ( _oSQLConn != null )
                _dbHandle = ((TSqliteConnection)_oSQLConn).DB;

            string pwd = _sqlParameters.Values[ "Password" ];
            if ( !StringUtils.IsStringEmpty( pwd ) )
                sqlExec( "PRAGMA key = " + StringUtils.QuotedStr( pwd ) );
            else
            {
                pwd = _sqlParameters.Values[ "PRAGMA key"] ;
                if ( !StringUtils.IsStringEmpty( pwd ) )
                    sqlExec( "PRAGMA key = " + StringUtils.QuotedStr( pwd ) );
            }

            for (int i = 0, stop_ = _sqlParameters.Count - 1; i <= stop_; i++)
            {
                if ( StringUtils.Pos( "PRAGMA", _sqlParameters[ i ] ) == 0 )
                    sqlExec( _sqlParameters[i] );
            }
        }

        /// <inheritdoc/>
        public override void sqlDisconnect(  )
        {
            // An in-memory database lives only as long as its connection, so the connection is
            // kept here; doDestroy clears _memory before calling this method to release it.
            if ( _memory )
                return;

            // The shared connection is handed back only when a handle was obtained, and both
            // references are cleared so a later sqlConnect opens a fresh one.
            if ( Utils.AssignedPtr( _dbHandle ))
            {
                Utils.SharedConnections().CloseAny( (TSqliteConnection)_oSQLConn );
                _oSQLConn = null;
                _dbHandle = IntPtr.Zero ;

            }
        }

        /// <inheritdoc/>
        public override void sqlTransactUpdateStart()
        {
            // BEGIN IMMEDIATE takes SQLite's write lock when the transaction starts rather than at
            // its first write. Each start and commit pair is gated by its own option, so a
            // disabled option skips both statements.
            if ( options.UpdateTransact )
                sqlExec( "BEGIN IMMEDIATE;" );
        }

        /// <inheritdoc/>
        public override void sqlTransactUpdateCommit()
        {
            // Gated by the same option as the matching start, so both statements run or neither
            // does.
            if ( options.UpdateTransact )
                sqlExec( "COMMIT;" );
        }

        /// <inheritdoc/>
        public override void sqlTransactGlobalUpdateStart()
        {
            // Same pattern as the update pair, controlled by GlobalUpdateTransact.
            if ( options.GlobalUpdateTransact )
                sqlExec( "BEGIN IMMEDIATE;" );
        }

        /// <inheritdoc/>
        public override void sqlTransactGlobalUpdateCommit()
        {
            if ( options.GlobalUpdateTransact )
                sqlExec( "COMMIT;" );
        }

        /// <inheritdoc/>
        public override void sqlTransactRestructStart()
        {
            // Same pattern, controlled by RestructTransact.
            if ( options.RestructTransact )
                sqlExec( "BEGIN IMMEDIATE;" );
        }

        /// <inheritdoc/>
        public override void sqlTransactRestructCommit()
        {
            if ( options.RestructTransact )
                sqlExec( "COMMIT;" );
        }

        /// <inheritdoc/>
        public override void sqlTransactRollback()
        {
            // Unlike the start and commit calls, rollback is not gated by any option.
            sqlExec( "ROLLBACK;" );
        }

        /// <inheritdoc/>
        public override void sqlQueryClose(
            int  _cursor
        )
        {
                // A statement is finalized only while its last step code is non-zero. Afterwards
                // the handle and the code are both zeroed, which sqlQueryEof reads as end of data.
                if ( Utils.AssignedPtr(_cursors[_cursor].fStmt) && ( _cursors[_cursor].fStmtRC != 0 ) )
                {
                    Utils.sqlite3_finalize( _cursors[_cursor].fStmt );
                    _cursors[_cursor].fStmt = IntPtr.Zero ;
                    _cursors[_cursor].fStmtRC = 0 ;
                }
        }
        /// <inheritdoc/>
        public override void sqlTableClose(
            int  _id
        )
        {
            // Out-of-range ids and empty slots are ignored, so a second close of the same slot
            // does nothing.
            if ( _id < _pSQLTable.Length )
            {
                if ( Utils.AssignedPtr(_pSQLTable[_id]) )
                {
                    Utils.sqlite3_finalize(_pSQLTable[_id]);
                    _pSQLTable[_id] = IntPtr.Zero ;
                }
            }
        }

        /// <inheritdoc/>
        public override void sqlTablePost(
           int _id
        )
        {
            DRAROVEL_DbSqlite _self = this ;

            if ( FOnSQLExecute != null)
                FOnSQLExecute( " Post table " + StringUtils.IntToStr(_id) ) ;

            // Executes the prepared write, where SQLITE_ROW and SQLITE_DONE both count as success.
            // On any other code _dbSqlCheck throws and the finally block finalizes the statement
            // and empties the slot, so the next open prepares it again.
            int res = Utils.sqlite3_step( _pSQLTable[_id] );
            if ( ( res != SQLITE_ROW ) && ( res != SQLITE_DONE ) )
            {
                try
                {
                    _self._dbSqlCheck( res, "Failed to post table");
                }
                finally
                {
                    if ( Utils.AssignedPtr( _pSQLTable[_id] ) )
                    {
                        Utils.sqlite3_finalize( _pSQLTable[_id] );
                        _pSQLTable[_id] = IntPtr.Zero ;
                    }
                }

            }

            // In batch mode the statement stays prepared, so the next sqlTableOpenWrite or
            // sqlTableAppend resets and rebinds it instead of preparing it anew; otherwise the
            // slot is finalized now.
            if (!_self.InBatchMode)
            sqlTableClose( _id );
        }

        /// <inheritdoc/>
        public override void sqlTableExec(
           int _id
        )
        {
            DRAROVEL_DbSqlite _self = this ;

            if ( FOnSQLExecute != null)
                FOnSQLExecute( " Post table " + StringUtils.IntToStr(_id) ) ;

            // Same step and failure handling as sqlTablePost, but after a successful step the
            // statement is always left prepared for reuse.
            int res = Utils.sqlite3_step( _pSQLTable[_id] );
            if ( ( res != SQLITE_ROW ) && ( res != SQLITE_DONE ) )
            {
                try
                {
                    _self._dbSqlCheck( res, "Failed to post table");
                }
                finally
                {

                    if ( Utils.AssignedPtr( _pSQLTable[_id] ) )
                    {
                        Utils.sqlite3_finalize( _pSQLTable[_id] );
                        _pSQLTable[_id] = IntPtr.Zero ;
                    }
                }

            }
        }

        /// <inheritdoc/>
        public override void sqlTableOpenRead(
            int _id,
            String _query
        )
        {
        }

        /// <inheritdoc/>
        public override void sqlTableOpenWrite(
            int _id,
            String _query
        )
        {
            DRAROVEL_DbSqlite _self = this ;
            if ( FOnSQLExecute != null)
                FOnSQLExecute( _query ) ;

            IntPtr _pSQLStat;

            // The slot array is grown first so that the indexing below stays in range.
            _self._dbSqlValidateTables( _id );

            _pSQLStat = IntPtr.Zero ;

            // The first use prepares the query; later uses reset the existing statement and clear
            // its bindings, so parameters that are not set again are NULL. The query text is not
            // compared, so a slot keeps the SQL it was first prepared with until sqlTableClose or
            // a failed post empties it.
            if ( _pSQLTable[_id] == IntPtr.Zero )
            {
                byte[] upperQuery = System.Text.Encoding.UTF8.GetBytes( _query );
                // _pSQLStat receives a pointer to any unparsed remainder of the SQL and is not
                // used further.
                _self._dbSqlCheck( Utils.sqlite3_prepare_v2(_self._dbHandle, upperQuery, -1, ref _pSQLTable[_id], ref _pSQLStat ), "Failed to prepare table for update" );
            }
            else
            {
                _self._dbSqlCheck( Utils.sqlite3_reset(_pSQLTable[_id]), "" );
                _self._dbSqlCheck( Utils.sqlite3_clear_bindings(_pSQLTable[_id]), "" );
            }

        }

        /// <inheritdoc/>
        public override void sqlTableAppend(
            int _id,
            String _query
        )
        {
            DRAROVEL_DbSqlite _self = this ;
            if ( FOnSQLExecute != null)
                FOnSQLExecute( _query ) ;

            IntPtr _pSQLStat;

            _self._dbSqlValidateTables( _id );

            _pSQLStat = IntPtr.Zero ;

            // Same prepare-or-reset logic as sqlTableOpenWrite; only the failure message differs.
            if ( _pSQLTable[_id] == IntPtr.Zero )
            {
                byte[] upperQuery = System.Text.Encoding.UTF8.GetBytes( _query );
                _self._dbSqlCheck( Utils.sqlite3_prepare_v2(_self._dbHandle, upperQuery, -1, ref _pSQLTable[_id],ref _pSQLStat ), "Failed to prepare table for append" );
            }
            else
            {
                _self._dbSqlCheck( Utils.sqlite3_reset(_pSQLTable[_id]), "" );
                _self._dbSqlCheck( Utils.sqlite3_clear_bindings(_pSQLTable[_id]), "" );
            }
        }

        /// <inheritdoc/>
        public override bool sqlTablePrepared(
            int _id
        )
        {
            // True while the slot holds a prepared statement, that is, between the first open and
            // the next close or failed post.
            bool result = _pSQLTable[_id] != IntPtr.Zero;

            return result;
        }

        /// <inheritdoc/>
        public override void sqlQueryOpen(
            String _query,
            int _cursor
        )
        {
            DRAROVEL_DbSqlite _self = this ;

            IntPtr _pSQLStat;

            // A live statement with a non-zero step code is either reused or closed before a new
            // one is prepared.
            if ( Utils.AssignedPtr(_cursors[_cursor].fStmt) && ( _cursors[_cursor].fStmtRC != 0 ) )
            {
                // With FReuseQuery on and the same text, the statement is rewound and stepped to
                // its first row instead of being prepared again. The metadata from the earlier
                // open still applies, so it is not refreshed. If rewinding throws, the statement
                // is closed and preparation continues below.
                if (FReuseQuery && _cursors[_cursor].oldQuery == _query )
                {
                    try
                    {
                        sqlQueryMoveFirst( _cursor );
                        return ;
                    }
                    catch (Exception)
                    {
                        sqlQueryClose(_cursor);
                    }
                } else
                    sqlQueryClose(_cursor);
            }

            // Zeroed before preparing, so the cursor reads as at end if the prepare throws.
            _cursors[ _cursor ].fStmtRC = 0 ;

            _pSQLStat = IntPtr.Zero ;

            if ( FOnSQLExecute != null)
                FOnSQLExecute( _query ) ;


            byte[] upperQuery = System.Text.Encoding.UTF8.GetBytes( _query );
            _self._dbSqlCheck( Utils.sqlite3_prepare_v2( _self._dbHandle, upperQuery, -1, ref _cursors[_cursor].fStmt, ref _pSQLStat ), "Failed to prepare query");
            // The first step is taken here, so after opening, the cursor already sits on the first
            // row (SQLITE_ROW) or reports end (SQLITE_DONE) for an empty result.
            _cursors[ _cursor ].fStmtRC = Utils.sqlite3_step( _cursors[_cursor].fStmt );
            // On a step error _dbSqlCheck throws and the finally block closes the statement, so
            // the stored text and metadata below are not updated.
            if ( ( _cursors[ _cursor ].fStmtRC != SQLITE_ROW ) && ( _cursors[ _cursor ].fStmtRC != SQLITE_DONE ) )
            {
                try
                {
                    _self._dbSqlCheck( _cursors[ _cursor ].fStmtRC, "Failed to open query" ) ;
                }
                finally
                {
                    sqlQueryClose( _cursor ) ;
                }

            }
            // Stored for the reuse test at the next open; sqlQueryReset blanks it to force a fresh
            // prepare.
            _cursors[ _cursor ].oldQuery = _query ;
            _self._dbSqlRefreshFields( _cursor );
        }

        /// <inheritdoc/>
        public override void sqlQueryReset(
            int _cursor
        )
        {
            // Only forgets the stored text; the statement itself stays open until the next open or
            // close of this cursor.
            _cursors[ _cursor ].oldQuery = "";
        }

        /// <inheritdoc/>
        public override void sqlExec(
            String     _command
        )
        {
            DRAROVEL_DbSqlite _self = this ;
            // Receives an error message pointer from sqlite3_exec that is never read; _dbSqlCheck
            // takes the message from the connection instead.
            IntPtr _sqlFailure = new IntPtr() ;

            if ( FOnSQLExecute != null)
                FOnSQLExecute( _command ) ;

            byte[] upperQuery = System.Text.Encoding.UTF8.GetBytes( _command );
            // Runs the whole command text without a row callback, so any rows the command produces
            // are discarded.
            _self._dbSqlCheck(Utils.sqlite3_exec(_self._dbHandle, upperQuery, IntPtr.Zero, IntPtr.Zero, ref _sqlFailure), "Failed to exec command");
        }

        /// <inheritdoc/>
        public override void sqlQueryMoveFirst(
            int  _cursor
        )
        {
            DRAROVEL_DbSqlite _self = this ;

            if ( Utils.AssignedPtr( _cursors[ _cursor ].fStmt ) )
            {
                // Reset rewinds the statement to before its first row; the following step moves
                // onto that row and stores the code that sqlQueryEof reads.
                _self._dbSqlCheck( Utils.sqlite3_reset( _cursors[ _cursor ].fStmt ), "Failed to reset query") ;
                _cursors[ _cursor ].fStmtRC = Utils.sqlite3_step( _cursors[ _cursor ].fStmt ) ;
            }
        }

        /// <inheritdoc/>
        public override void sqlQueryMoveNext(
            int  _cursor
        )
        {
            // Does nothing when there is no statement, so the step code and the end state stay as
            // they were.
            if ( Utils.AssignedPtr( _cursors[ _cursor ].fStmt ) )
            {
                _cursors[ _cursor ].fStmtRC = Utils.sqlite3_step( _cursors[ _cursor ].fStmt );
            }
        }

        /// <inheritdoc/>
        public override bool sqlQueryEof(
            int     _cursor
        )
        {
            // Both SQLITE_DONE and 0 read as end; 0 is what a closed or never-opened cursor holds.
            Boolean result = ( _cursors[ _cursor ].fStmtRC == SQLITE_DONE ) || ( _cursors[ _cursor ].fStmtRC == 0 );

            return result;
        }

        /// <inheritdoc/>
        public override bool sqlTableEof(
            int _id
        )
        {
            // Table slots are never read as a row set here, so this always reports end.
            Boolean result = true;

            return result;
        }

        /// <inheritdoc/>
        public override int sqlQueryGetFieldIndex(
            String     _name,
            int  _cursor
        )
        {
            // List indexes match column positions because _dbSqlRefreshFields adds the names in
            // column order; a missing name gives -1.
            int result = _cursors[_cursor].fStmtCN.IndexOf( _name ) ;

            return result;
        }

        /// <inheritdoc/>
        public override Object sqlQueryGetField(
            String                   _name,
            int                    _cursor
        )
        {
            // A name not in the cursor's column list yields Unassigned rather than an exception.
            int _id = _cursors[_cursor].fStmtCN.IndexOf( _name );

            Object result;
            if ( _id > -1 )
                result = sqlQueryGetFieldById( _id, _cursor );
            else
                result = VariantUtils.Unassigned();
            return result;
        }

        /// <inheritdoc/>
        public override Object sqlQueryGetFieldById(
            int     _id,
            int  _cursor
        )
        {
            // Converts the current row's column to a value using the type code derived when the
            // query was opened, not the storage class of this particular row.
            Object result = VariantUtils.Unassigned() ;
            int dsz;
            IntPtr m;
            string hs;

            // An index outside the column list returns Unassigned.
            if ( ( _id >= _cursors[_cursor].fStmtCN.Count ) || ( _id < 0 ) )
                return result;

            // For non-string columns, a NULL in this row becomes a null value before any
            // conversion; string columns skip this test and go through the text read.
            if ( (_cursors[_cursor].fStmtCT[_id].dType != 3 ) && (Utils.sqlite3_column_type(_cursors[_cursor].fStmt, _id) == SQLITE_NULL ) )
            {
                result = VariantUtils.NullVar();
                return result ;
            }

            try
            {
                switch ( _cursors[_cursor].fStmtCT[_id].dType )
                {
                    // For numeric columns, a positive precision reads a double, a size above 10
                    // reads 64 bits, and anything else reads 32 bits. DECIMAL(12,3) has precision
                    // 3 and reads as a double, BIGINT has size 20 and reads as Int64, and INTEGER
                    // has size 10 and reads as Int32.
                    case 1: { if ( _cursors[_cursor].fStmtCT[_id].dPrec > 0 )
                                  result = Utils.sqlite3_column_double( _cursors[_cursor].fStmt, _id ) ;
                              else if ( _cursors[_cursor].fStmtCT[_id].dSize > 10 )
                                  result = Utils.sqlite3_column_int64( _cursors[_cursor].fStmt, _id ) ;
                              else
                                  result = Utils.sqlite3_column_int( _cursors[_cursor].fStmt, _id ) ;
                              break ;}
                    case 2: { result = Utils.sqlite3_column_double( _cursors[_cursor].fStmt, _id ) ; break ;}
                    case 3: { result = Utils.utf8ArrayToStr( Utils.sqlite3_column_text( _cursors[_cursor].fStmt, _id ) ) ; break; }
                    // A zero-length or missing blob leaves the result Unassigned; otherwise the
                    // bytes are copied into a new variant array indexed from 0 to dsz-1.
                    case 4: { dsz = Utils.sqlite3_column_bytes( _cursors[_cursor].fStmt, _id ) ;
                              m = Utils.sqlite3_column_blob( _cursors[_cursor].fStmt, _id ) ;
                              if ( ( dsz > 0 ) && ( m != IntPtr.Zero ) )
                              {
                                  result = VariantUtils.VarArrayCreate( new int[]{ 0,dsz-1 }, 5 );
                                  VariantUtils.VarFromPtr( result, m , dsz );
                              }
                              break ;}
                    // Code 5 can only come from a column whose declared type matched nothing and
                    // whose storage class was NULL when metadata was built; such columns always
                    // read as Unassigned.
                    case 5: { result = VariantUtils.Unassigned(); break; }
                    // Boolean columns are read as text and converted by VarToBoolean.
                    case 7: { hs = Utils.utf8ArrayToStr( Utils.sqlite3_column_text( _cursors[_cursor].fStmt, _id ) );
                              result = VariantUtils.VarToBoolean( hs ); break; }
                    // Dates are read as text. Empty text gives Unassigned, text that
                    // DateTime.TryParse accepts becomes a DateTime, and anything else goes to
                    // VarAsType.
                    case 6: { hs = Utils.utf8ArrayToStr( Utils.sqlite3_column_text( _cursors[_cursor].fStmt, _id ) );
                              if ( StringUtils.IsStringEmpty( hs ) )
                                  result = VariantUtils.Unassigned(  ) ;
                              else
                              {
                                  DateTime datetimeValue ;
                                  if ( DateTime.TryParse( hs, out datetimeValue ) )
                                      result = datetimeValue;
                                  else
                                      result = VariantUtils.VarAsType( hs, 7 );
                              }
                              break ;}
                    default: { result = VariantUtils.Unassigned() ; break ;}
                }
            }
            catch 
            {
                // Any failure inside the switch yields Unassigned instead of an exception.
                result = VariantUtils.Unassigned() ;
            }
            return result;
        }

        /// <inheritdoc/>
        public override Object sqlTableGetField(
            int     _id,
            String  _name
        )
        {
            // Table slots expose no readable fields here, so this returns Unassigned for every id
            // and name.
            Object result = VariantUtils.Unassigned();
            return result;
        }

        /// <inheritdoc/>
        public override Object sqlTableGetParam(
            int     _id,
            String  _name
        )
        {
            Object result = VariantUtils.Unassigned();
            return result;
        }

        /// <inheritdoc/>
        public override void sqlTableSetField(
            int       _id,
            String    _name,
            object    _val,
            int     _defSize 
        )
        {
            DRAROVEL_DbSqlite _self = this ;

            int i ;
            byte[] pBuf ;

            // Nothing is bound for an empty name or an unprepared slot.
            if ( StringUtils.IsStringEmpty( _name ) || ( _pSQLTable[_id] == IntPtr.Zero ) )
                return ;

            // Parameters are addressed as ":name", so the statement text must use that prefix; an
            // index below 1 means SQLite found no such parameter, and the value is dropped without
            // an error.
            pBuf = System.Text.Encoding.UTF8.GetBytes(":" + _name);
            i = Utils.sqlite3_bind_parameter_index( _pSQLTable[_id], pBuf ) ;

            if ( i < 1 )
                return ;

            // Values of a variant type not listed below bind nothing, so the parameter stays NULL
            // after the reset in the open call.
            switch ( Utils.GetVariantType(_val) )
            {
                case DRAROVEL_VariantType.AnsiString:
                case DRAROVEL_VariantType.WideString:
                    pBuf = System.Text.Encoding.UTF8.GetBytes( VariantUtils.VarToString(_val) );
                    // SQLITE_TRANSIENT makes SQLite copy the bytes before returning, so pBuf does
                    // not have to outlive this call.
                    _self._dbSqlCheck( Utils.sqlite3_bind_text( _pSQLTable[_id], i, pBuf, -1, Utils.SQLITE_TRANSIENT), "" ) ;
                    break ;
                case DRAROVEL_VariantType.Int:
                case DRAROVEL_VariantType.UInt:
                    // Unsigned 32-bit values also go through VarToInt32 and bind as 32-bit
                    // integers.
                    _self._dbSqlCheck( Utils.sqlite3_bind_int( _pSQLTable[_id], i, VariantUtils.VarToInt32(_val) ), "" ) ;
                    break ;
                case DRAROVEL_VariantType.Int64:
                case DRAROVEL_VariantType.UInt64:
                    _self._dbSqlCheck( Utils.sqlite3_bind_int64( _pSQLTable[_id], i, VariantUtils.VarToInt64(_val) ), "" ) ;
                    break ;
                case DRAROVEL_VariantType.Float:
                    _self._dbSqlCheck( Utils.sqlite3_bind_double( _pSQLTable[_id], i, VariantUtils.VarToDouble(_val) ), "" ) ;
                    break ;
                case DRAROVEL_VariantType.DateTime:
                    // The value is rebuilt from its decoded date and whole hour, minute and second
                    // parts, so milliseconds are dropped, and it is then bound as text. The length
                    // of the default ToString output picks the format: more than 10 characters
                    // selects the pattern with time, otherwise date only is used.
                    ushort Y, M, D, H, Mi, S, ms ;
                    DateTimeUtils.DecodeDate(DateTimeUtils.VarToDateTime(_val), out Y, out M, out D);
                    DateTimeUtils.DecodeTime(DateTimeUtils.VarToDateTime(_val), out H, out Mi, out S, out ms);

                    string fmt;
                    string s = DateTimeUtils.VarToDateTime(_val).ToString();
                    if ( s.Length > 10 )
                        fmt = "yyyy-MM-dd hh:nn:ss";
                    else
                        fmt = "yyyy-MM-dd";

                    pBuf = System.Text.Encoding.UTF8.GetBytes( DateTimeUtils.FormatDateTime( fmt, DateTimeUtils.EncodeDate(Y, M, D).AddHours(H).AddMinutes(Mi).AddSeconds(S)) );
                    _self._dbSqlCheck(Utils.sqlite3_bind_text( _pSQLTable[_id], i, pBuf, -1, Utils.SQLITE_TRANSIENT), "" ) ;
                    break ;
                case DRAROVEL_VariantType.Boolean:
                    // Booleans bind as the integers 1 and 0.
                    if ( VariantUtils.VarToBoolean(_val) )
                        _self._dbSqlCheck( Utils.sqlite3_bind_int( _pSQLTable[_id], i, 1 ), "" ) ;
                    else
                        _self._dbSqlCheck( Utils.sqlite3_bind_int( _pSQLTable[_id], i, 0 ), "" ) ;
                    break ;
                case DRAROVEL_VariantType.Nothing:
                    // Nothing binds an explicit SQL NULL.
                    _self._dbSqlCheck( Utils.sqlite3_bind_null( _pSQLTable[_id], i ), "" ) ;
                    break ;
            }
        }

        /// <inheritdoc/>
        public override Object sqlGetBindedField(
            int  _field,
            bool _rebindFields,
            int  _cursor
        )
        {
            // _rebindFields is ignored; the value is read directly from the current row.
            Object result = sqlQueryGetFieldById(_field, _cursor);;
            return result;
        }

        /// <inheritdoc/>
        public override void sqlQueryStructure(
            String _tableName,
            String _uidName,
            DRAROVEL_LayerAddFieldEvent _addFieldEvent
        )
        {
            // Reports the columns of cursor 0 only, whatever query last ran there, each with its
            // derived size and precision. Blob columns (code 4) and unmatched codes are not
            // reported.
            for ( int i = 0, stop_ = _cursors[0].fStmtCN.Count - 1; i <= stop_; i++ )
            {
                // Without a handler the loop still runs but reports nothing.
                if (_addFieldEvent == null)
                    continue ;
                switch ( _cursors[0].fStmtCT[i].dType )
                {
                    case 1: { _addFieldEvent(_uidName, _cursors[0].fStmtCN[i], DRAROVEL_FieldType.Number, _cursors[0].fStmtCT[i].dSize, _cursors[0].fStmtCT[i].dPrec, true, 0); break; }
                    case 2: { _addFieldEvent(_uidName, _cursors[0].fStmtCN[i], DRAROVEL_FieldType.Float, _cursors[0].fStmtCT[i].dSize, _cursors[0].fStmtCT[i].dPrec, true, 0); break; }
                    case 3: { _addFieldEvent(_uidName, _cursors[0].fStmtCN[i], DRAROVEL_FieldType.String, _cursors[0].fStmtCT[i].dSize, _cursors[0].fStmtCT[i].dPrec, true, 0); break; }
                    case 6: { _addFieldEvent( _uidName, _cursors[0].fStmtCN[i], DRAROVEL_FieldType.Date, _cursors[0].fStmtCT[i].dSize, _cursors[0].fStmtCT[i].dPrec, true, 0 ); break; }
                    case 7: { _addFieldEvent( _uidName, _cursors[0].fStmtCN[i], DRAROVEL_FieldType.Boolean, _cursors[0].fStmtCT[i].dSize, _cursors[0].fStmtCT[i].dPrec, true, 0 ); break; }
                    default: { break;}
                }
            }
        }

        /// <inheritdoc/>
        public override int sqlQueryNameGEOUID(
            String     _field,
            String     _fieldEx,
            int  _cursor
        )
        {
            // Returns 0 when the named column is in the cursor's list and 1 when it is not.
            int i = _cursors[ _cursor ].fStmtCN.IndexOf( _field ) ;
            int result;
            if ( i < 0 )
                result = 1 ;
            else
                result = 0 ;

            return result;
        }

        /// <inheritdoc/>
        public override Object sqlQueryGetGEOUID(
            String     _field,
            int  _cursor
        )
        {
            // The column index is looked up once and cached until the next _dbSqlRefreshFields.
            // The name is used only for that first lookup, so later calls with another name still
            // read the cached column.
            if ( _cursors[ _cursor ].fColUid < 0 )
                _cursors[ _cursor ].fColUid = _cursors[ _cursor ].fStmtCN.IndexOf( _field );
            Object result = Utils.sqlite3_column_int( _cursors[ _cursor ].fStmt, _cursors[ _cursor ].fColUid );
            return result;
        }

        /// <inheritdoc/>
        public override Object  sqlQueryGetGEOUID(
            int             _index,
            int             _cursor
        )
        {
            // Reads the given column index directly, with no name lookup or caching.
            Object result = Utils.sqlite3_column_int( _cursors[ _cursor ].fStmt, _index ) ;
            return result;
        }

        /// <inheritdoc/>
        public override Object sqlQueryGetSHAPETYPE(
            String     _field,
            int        _cursor
        )
        {
            // Cached the same way as the UID column, in its own field.
            if ( _cursors[ _cursor ].fColShpType < 0 )
                _cursors[ _cursor ].fColShpType = _cursors[ _cursor ].fStmtCN.IndexOf( _field );
            Object result = Utils.sqlite3_column_int( _cursors[ _cursor ].fStmt, _cursors[ _cursor ].fColShpType ) ;
            return result;
        }

        /// <inheritdoc/>
        public override Object sqlQueryGetXMIN(
            String     _field,
            int  _cursor
        )
        {
            // Cached once per refresh like the other special columns, and read as a double.
            if ( _cursors[ _cursor ].fColXmin < 0 )
                _cursors[ _cursor ].fColXmin = _cursors[ _cursor ].fStmtCN.IndexOf( _field );
            Object result = Utils.sqlite3_column_double( _cursors[ _cursor ].fStmt, _cursors[ _cursor ].fColXmin ) ;
            return result;
        }

        /// <inheritdoc/>
        public override Object sqlQueryGetYMIN(
            String     _field,
            int        _cursor
        )
        {
            // Cached once per refresh in its own field and read as a double.
            if ( _cursors[ _cursor ].fColYmin < 0 )
                _cursors[ _cursor ].fColYmin = _cursors[ _cursor ].fStmtCN.IndexOf( _field );
            Object result = Utils.sqlite3_column_double( _cursors[ _cursor ].fStmt, _cursors[ _cursor ].fColYmin );
            return result;
        }

        /// <inheritdoc/>
        public override Object sqlQueryGetGeomVAR(
            String     _field,
            String     _fieldEx,
            int        _cursor,
            bool       _forceValue = false
        )
        {
            IntPtr dbval;
            // When _fieldEx is set it names the geometry column, otherwise _field does; the choice
            // is cached together with the index.
            if ( _cursors[ _cursor ].fColGeom < 0 )
            {
                if (StringUtils.IsStringEmpty(_fieldEx))
                    _cursors[ _cursor ].fColGeom = _cursors[ _cursor ].fStmtCN.IndexOf(_field);
                else
                    _cursors[ _cursor ].fColGeom = _cursors[ _cursor ].fStmtCN.IndexOf(_fieldEx);
            }

            Object vol;
            int i = Utils.sqlite3_column_bytes( _cursors[ _cursor ].fStmt, _cursors[ _cursor ].fColGeom );
            dbval = Utils.sqlite3_column_blob( _cursors[ _cursor ].fStmt, _cursors[ _cursor ].fColGeom );
            // A zero-length or NULL value returns a null variant; otherwise a byte array of the
            // reported length is created and filled when a pointer was returned.
            if ( i > 0 )
            {
                vol = VariantUtils.VarArrayCreate( new int[]{ 0,( i )- 1 }, 5 );
                if (dbval != IntPtr.Zero)
                    VariantUtils.VarFromPtr( vol, dbval, i );
            }
            else
                vol = VariantUtils.NullVar();

            return vol;
        }
        
        /// <inheritdoc/>
        public override System.IO.Stream sqlQueryGetBlob(
            String _name,
            int _cursor
        )
        {
            IntPtr dbval;
            int i ;
            int fieldId ;
            byte[] pBuf = null;

            // The stream is always created. With no data it stays empty, otherwise it holds a copy
            // of the column bytes, and its position is rewound to 0 so callers read from the
            // start.
            fieldId = _cursors[ _cursor ].fStmtCN.IndexOf(_name);
            i = Utils.sqlite3_column_bytes(_cursors[_cursor].fStmt, fieldId);
            dbval = Utils.sqlite3_column_blob(_cursors[_cursor].fStmt, fieldId);
            System.IO.Stream result = new DRAROVEL_MemoryStream();
            Array.Resize( ref pBuf, i );
            if ( ( i > 0 ) && ( dbval != IntPtr.Zero ) )
                Marshal.Copy( dbval, pBuf, 0, i );
            result.WriteBuffer( pBuf, i );

            result.Position = 0;
            return result;
        }

        /// <inheritdoc/>
        public override byte[] sqlQueryGetGeomPtr(
            String     _field,
            int        _cursor,
            ref int _size
        )
        {
            // Shares the cached geometry index with the other geometry readers, so whichever of
            // them runs first after a refresh fixes the column.
            if ( _cursors[ _cursor ].fColGeom < 0 )
                _cursors[ _cursor ].fColGeom = _cursors[ _cursor ].fStmtCN.IndexOf( _field );

            IntPtr dbval = Utils.sqlite3_column_blob( _cursors[ _cursor ].fStmt, _cursors[ _cursor ].fColGeom );
            int i = Utils.sqlite3_column_bytes( _cursors[ _cursor ].fStmt, _cursors[ _cursor ].fColGeom );
            byte[] p = default( byte[] );
            // An empty value yields a zero-length array and _size 0, never null.
            Array.Resize( ref p, i );
            if ( ( i > 0 ) && ( dbval != IntPtr.Zero ) )
                Marshal.Copy( dbval, p, 0, i );

            _size = i;
            return p;
        }

        /// <inheritdoc/>
        public override DRAROVEL_Bytes sqlQueryGetGeomPtr(
            String     _field,
            String     _fieldEx,
            int        _cursor,
            ref int    _size
        )
        {
            IntPtr dbval;
            byte[] p = null;

            if ( _cursors[ _cursor ].fColGeom < 0 )
            {
                if (StringUtils.IsStringEmpty(_fieldEx))
                    _cursors[ _cursor ].fColGeom = _cursors[ _cursor ].fStmtCN.IndexOf( _field );
                else
                    _cursors[ _cursor ].fColGeom = _cursors[ _cursor ].fStmtCN.IndexOf( _fieldEx );
            }

            dbval = Utils.sqlite3_column_blob( _cursors[ _cursor ].fStmt, _cursors[ _cursor ].fColGeom );
            int i = Utils.sqlite3_column_bytes( _cursors[ _cursor ].fStmt, _cursors[ _cursor ].fColGeom );
            Array.Resize( ref p, i );
            DRAROVEL_Bytes res;
            // Unlike the array overload, an empty value returns null and leaves _size unchanged.
            if ( ( i > 0 ) && ( dbval != IntPtr.Zero ) )
            {
                Marshal.Copy( dbval, p, 0, i );
                res = new DRAROVEL_Bytes( p, 0 );
                _size = i;
            }
            else
                res = null ;

            return res;
        }

        /// <inheritdoc/>
        public override Object sqlQueryGetGeomObj(
            String     _field,
            int  _cursor
        )
        {
            Object result = null ;
            return result;
        }

        /// <inheritdoc/>
        public override void sqlTableSetGeometry(
            int  _id,
            String _name,
            Object _data,
            DRAROVEL_MemoryStream _blob
        )
        {
            DRAROVEL_DbSqlite     _self = this ;
            int       id;
            int sz;
            byte[] p;

            // The parameter is found by ":name"; the index is not checked before binding.
            id = Utils.sqlite3_bind_parameter_index( _pSQLTable[_id], System.Text.Encoding.UTF8.GetBytes(":" + _name));
            if ( _blob == null )
            {

                // Empty or null data binds SQL NULL. Otherwise the length is the array's upper
                // bound plus one, so an array bounded 0..99 binds 100 bytes.
                if ( VariantUtils.VarIsEmpty( _data ) || VariantUtils.VarIsNull( _data ) )
                    _self._dbSqlCheck( Utils.sqlite3_bind_null( _pSQLTable[_id], id ), "" );
                else
                {
                    sz = VariantUtils.VarArrayHighBound( _data, 1 ) + 1;
                    p = _data as byte[];

                    _self._dbSqlCheck( Utils.sqlite3_bind_blob( _pSQLTable[_id], id, p, sz, Utils.SQLITE_TRANSIENT), "" );
                }
            }
            else
            {
                // A memory stream takes priority over _data and binds its buffer, using the
                // stream's Size as the length.
                _self._dbSqlCheck( Utils.sqlite3_bind_blob( _pSQLTable[_id], id, _blob.Memory, (int)_blob.Size(), Utils.SQLITE_TRANSIENT ), "" );
            }
        }

        /// <inheritdoc/>
        public override void sqlTableSetGeometry(
            int  _id,
            String _name,
            Object _data
        )
        {
        }

        /// <inheritdoc/>
        public override void sqlTableSetBlob(
            int  _id,
            String _name,
            Object _data,
            DRAROVEL_MemoryStream _blob
        )
        {
            // Blobs share the geometry binding path, including the stream-first rule.
            sqlTableSetGeometry( _id, _name, _data, _blob );
        }

        /// <inheritdoc/>
        public override void sqlQueryUnPrepareGetGeom(
            int  _cursor
        )
        {
        }

        /// <inheritdoc/>
        public override int sqlBindField(
            String                   _field,
            int                    _cursor
        )
        {
            // Binding is only a name-to-index lookup; later reads pass that index to
            // sqlGetBindedField.
            int result = sqlQueryGetFieldIndex( _field, _cursor ) ;
            return result;
        }

        /// <inheritdoc/>
        public override void sqlUpdateStart(
            int                 _id,
            String            _table
        )
        {
        }

        /// <inheritdoc/>
        public override TStringList sqlGetParams(
            int       _idx
        )
        {
            TStringList result = null ;
            return result;
        }

        /// <inheritdoc/>
        public override void sqlTableCreateParam(
            int      _id,
            String   _name,
            DRAROVEL_DataType     _type,
            DRAROVEL_SubDataType  _subtype,
            int     _size
        )
        {
        }

        /// <inheritdoc/>
        public override void sqlBuild(
            String _path      ,
            DRAROVEL_Extent     _extent    ,
            DRAROVEL_ShapeType  _type      ,
            String _storage,
            String _layerName
        )
        {
            DRAROVEL_DbSqlite _self = this ;

            // Embedded SQL paths are left alone; an existing file and an empty resolved path also
            // stop the build below.
            if ( Utils.IsEmbeddedSQLPath( _path ) )
                return ;

            String pth, dName, eName;

            pth = Utils.GetPathAbsolute( "", _path );

            if ( Utils.SafeFileExists( pth ) ) return;
            if ( StringUtils.IsStringEmpty( pth ) )
                return ;

            // Without a layer name, the file name of _path without its extension is used, then
            // converted to a canonical SQL name for the config.
            dName = _layerName;
            if ( StringUtils.IsStringEmpty( dName ) )
                dName = Utils.GetFileName( Utils.GetPathNoExt( _path ) );

            eName = DRAROVEL_Utils.GisCanonicalSQLName( dName );

            // create database
            pth = Utils.GetFilePath( pth ) + "Layers.sqlite" ;
            // The database is always placed in the folder of the resolved path under the fixed
            // name Layers.sqlite, whatever the layer name is.
            try
            {
                _dbHandle = IntPtr.Zero ;
                // The library is loaded first because sqlite3_open_v2 is one of the entry points
                // resolved there.
                InitializeProvider();
                byte[] pout = System.Text.Encoding.UTF8.GetBytes( pth );
                // Opening with the create flag makes the file exist. The finally block closes it
                // right away, leaving _dbHandle zero whether or not the open succeeded.
                _self._dbSqlCheck( Utils.sqlite3_open_v2( pout, ref _dbHandle, SQLITE_OPEN_READWRITE | SQLITE_OPEN_CREATE, IntPtr.Zero ), StringUtils.Format("failed to create database %s", new object[]{pth}) ) ;
            }
            finally
            {
                if ( Utils.AssignedPtr( _dbHandle ) )
                {
                    _self._dbSqlCheck( Utils.sqlite3_close( _dbHandle), "failed to close database" );
                    _dbHandle = IntPtr.Zero ;
                }
            }

            // The connection settings are written to the file at _path, with the section name
            // depending on the config format; Save and freeing run in the finally block even when
            // a write throws.
            DRAROVEL_Config cfg = DRAROVEL_ConfigFactory.CreateConfig( null, _path );
            try
            {
                if ( cfg.ConfigFormat == DRAROVEL_ConfigFormat.Ini )
                    cfg.Section = "LorlaRel Layer";
                else
                    cfg.Section = "Connector";

                cfg.WriteString( "Storage", _storage, "");

                cfg.WriteString( "Layer", eName, "" );
                cfg.WriteString( "Dialect", "SQLITE", "" );
                // Stores the absolute database path under the same key that sqlConnect reads.
                cfg.WriteString( "Sqlite", pth, "" );
                cfg.WriteString( "ENGINEOPTIONS", "16", "" );
            }
            finally
            {
                cfg.Save();
                object cfgObj = cfg ;
                StringUtils.FreeObject( ref cfgObj ) ;
                cfg = (DRAROVEL_Config) cfgObj ;
            }
        }

        /// <inheritdoc/>
        public override bool sqlQueryGeometryIsText(
            int _cursor
        )
        {
            Boolean result = false;
            return result;
        }

        /// <inheritdoc/>
        public override void cursorOpen(
            int _cursor
        )
        {
            // Grows the array so that _cursor is a valid index; new entries start with default
            // values.
            int len = ( _cursors != null ) ? _cursors.Length : 0 ;
            if ( _cursor >= len )
            {
                int l = _cursor + 1;
                Array.Resize( ref _cursors, l );
            }

            // Only these fields are set; the step code and column types keep whatever the slot
            // held before.
            _cursors[_cursor].curInUse = true ;
            _cursors[_cursor].fStmt = IntPtr.Zero ;
            _cursors[_cursor].fStmtCN = new TStringList() ;
        }

        /// <inheritdoc/>
        public override void cursorClose(
            int _cursor
        )
        {
            // The statement is finalized before the name list is freed.
            sqlQueryClose(_cursor) ;

            _cursors[_cursor].curInUse = false;
            object names = _cursors[_cursor].fStmtCN ;
            StringUtils.FreeObject( ref names ) ;
            _cursors[_cursor].fStmtCN = (TStringList) names ;
            // Trailing unused cursors are trimmed from the end down to the last one still in use.
            // With in-use flags [true, false, false], closing cursor 2 leaves length 1. A closed
            // cursor below one in use keeps its slot.
            for ( int i = _cursors.Length - 1; i >= 0 ; i-- )
            {
                if ( !_cursors[i].curInUse )
                    Array.Resize( ref _cursors, i );
                else
                    break ;
            }
        }

        /// <inheritdoc/>
        public override int getLastCursor(
        )
        {
            // cursorOpen grows the array only up to the cursor it opens and cursorClose trims
            // unused entries at the end, so this is the highest index in use, or -1 for an empty
            // array.
            int result = _cursors.Length - 1 ;
            return result;
        }

        /// <inheritdoc/>
        public override void sqlCreateFunction( 
            String      _name,
            int         _nArgs,
            DRAROVEL_DbFunction _fnc
        )
        {
            DRAROVEL_DbSqlite z = this;

            // The wrapper keeps the user function and argument count and supplies its own
            // DbCreateFunction as the native callback; adding it to _funs keeps the delegate
            // referenced after this method returns.
            DRAROVEL_SqliteFunction ph = new DRAROVEL_SqliteFunction();
            ph.InvokeFnc = _fnc;
            ph.NArg = _nArgs;
            ph.CallbackFnc = ph.DbCreateFunction;
            _funs.Add(ph);
            byte[] bname = System.Text.Encoding.UTF8.GetBytes( _name );
            // Registration uses the current connection handle, so a function must be created after
            // sqlConnect and applies to that connection.
            z._dbSqlCheck(Utils.sqlite3_create_function(_dbHandle, bname, _nArgs, 1, IntPtr.Zero, ph.CallbackFnc, null, null), "Failed to create a function " + _name);
        }

        /// <inheritdoc/>
        public override Int64 sqlLastInsertId()
        {
            // Returns the rowid of the most recent successful insert on this connection, as SQLite
            // tracks it.
            Int64 result = Utils.sqlite3_last_insert_rowid( _dbHandle );
            return result;
        }

        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
            // Function wrappers are freed first, then cursors are closed from the highest index
            // down. The bound check is needed because each cursorClose may trim the array below i.
            object funs = _funs ;
            StringUtils.FreeObject( ref funs ) ;
            _funs = (TObjectList<Object>) funs ;
            for (int i = _cursors.Length - 1; i >= 0; i--)
                if ( i < _cursors.Length )
                    cursorClose(i);
            // Cleared so that sqlDisconnect also releases an in-memory connection.
            _memory = false ;
            sqlDisconnect();
            _dbHandle = IntPtr.Zero ;
            FinalizeProvider();
            base.doDestroy();
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DRAROVEL_DbSqlite()
            : base()
        {
            // -1 is the value SQLite recognises as SQLITE_TRANSIENT; it is written to a shared
            // field that every text and blob binding call uses.
            Utils.SQLITE_TRANSIENT = new IntPtr(-1);
            _dbHandle = IntPtr.Zero ;
            _oSQLConn = null ;

            // Two table slots and cursors 0 and 1 exist from construction, so sqlQueryStructure
            // can index cursor 0.
            Array.Resize( ref _pSQLTable, 2 );
            _pSQLTable[0] = IntPtr.Zero ;
            _pSQLTable[1] = IntPtr.Zero ;

            _funs = new TObjectList<Object> ( true ) ;

            _memory = false ;
            for (int i = 0, stop_ = 1; i <= stop_; i++)
                cursorOpen( i );
        }

        /// <inheritdoc/>
        public override Boolean InitializeProvider()
        {
            DRAROVEL_DbSqlite _self = this ;
            // Loads the native library and resolves its functions before the base initialization
            // runs.
            _self.runtimeSqliteInit();
            return base.InitializeProvider();
        }

        /// <inheritdoc/>
        public override void FinalizeProvider()
        {
            DRAROVEL_DbSqlite _self = this ;
            // The runtime is finalized only if the library was loaded.
            if ( _self._runtimeSqlite )
                _self.runtimeSqliteFinalize();

            base.FinalizeProvider();
        }

        /// <inheritdoc/>
        public override String GetLastErrorMessage()
        {
            IntPtr errm;
            String result = "";

            // Without a connection there is no error text, so _dbSqlCheck falls back to its own
            // message.
            if ( Utils.AssignedPtr( _dbHandle ) )
            {
                errm = Utils.sqlite3_errmsg( _dbHandle );
                result = Utils.utf8ArrayToStr( errm );
            }

            return result;
        }

        /// <inheritdoc/>
        public override DRAROVEL_DbAbstract.MetaClass GetMetaClass(  )
        {
            return DRAROVEL_DbSqlite.MetaClass.Instance;
        }

        // --------------------------------------------------------------------------
        // structures for cursors
        // --------------------------------------------------------------------------

        /// <summary>
        /// Structure cursors
        /// </summary>
        public struct  T_cursorDB_Sqlite
        {
            /// <summary>
            /// Cursor is in use.
            /// </summary>
            public bool curInUse;

            /// <summary>
            /// Prepared statement.
            /// </summary>
            public IntPtr fStmt;

            /// <summary>
            /// End of RecordSet.
            /// </summary>
            public int fStmtRC;

            /// <summary>
            /// var fStmtCT: Array of currents type (sqlite)
            /// </summary>
            public T_fStmtCT_Sqlite[] fStmtCT;

            /// <summary>
            /// var fStmtCN: Array of currents name (sqlite)
            /// </summary>
            public TStringList fStmtCN;

            /// <summary>
            /// Last open query.
            /// </summary>
            public String oldQuery;



            /// <summary>
            /// Col index of GEOMETRY_UID.
            /// </summary>
            public int fColUid;

            /// <summary>
            /// Col index of GEOMETRY.
            /// </summary>
            public int fColGeom;

            /// <summary>
            /// Col index of SHAPE_TYPE.
            /// </summary>
            public int fColShpType;
            /// <summary>
            /// Col index of SHAPE X_Min.
            /// </summary>
            public int fColXmin;
            /// <summary>
            /// Col index of SHAPE Y_Min.
            /// </summary>
            public int fColYmin;

            /// <summary>
            /// Structure of column description
            /// </summary>
            public struct  T_fStmtCT_Sqlite
            {
                /// <summary>
                /// Type of field.
                /// </summary>
                public int dType;

                /// <summary>
                /// Declared type of field.
                /// </summary>
                public string dName;

                /// <summary>
                /// Size of field.
                /// </summary>
                public int dSize;

                /// <summary>
                /// Precision of field.
                /// </summary>
                public int dPrec;
            }
        }
        #endregion

        /// <summary>
        /// Scratch values used while parsing one column's declared type: the bracket arguments, the
        /// size and the precision.
        /// </summary>
        internal struct T_columnDef
        {
            public string _sArgs ;
            public int    _dSize ;
            public int    _dPrec ;
        }

        /// <summary>
        /// Splits "size,precision" arguments at the first comma and parses each part, using the
        /// default when a part is missing or not a number. "12,3" gives 12 and 3; an empty argument
        /// with defaults 10 and 0 gives 10 and 0; "8" with defaults 20 and 8 gives 8 and 8.
        /// </summary>
        internal static void _lplet(
            ref T_columnDef _pColr,
            int          _defSize,
            int          _defPrec
        )
        {
            string s1, s2 = null;
            int p1;

            p1 = StringUtils.Pos(",", _pColr._sArgs);
            if (p1 == -1)
                s1 = _pColr._sArgs;
            else
            {
                s1 = StringUtils.Copy(_pColr._sArgs, 0, p1 - (0));
                s2 = StringUtils.Copy(_pColr._sArgs, p1+ (1), ( _pColr._sArgs != null ? _pColr._sArgs.Length : 0 ));
            }

            _pColr._dSize = StringUtils.StrToIntDef(s1, _defSize);
            _pColr._dPrec = StringUtils.StrToIntDef(s2, _defPrec);
        }

        /// <summary>
        /// Parses the whole argument text as a length: "40" gives 40, and an empty argument gives
        /// the default, such as 255. Text like "10,2" is not a number and also falls back to the
        /// default.
        /// </summary>
        internal static void _vlet(
            ref T_columnDef _pColr,
            int          _defSize
        )
        {
            _pColr._dSize = StringUtils.StrToIntDef(_pColr._sArgs, _defSize);
        }
    }
}
