namespace LorlaRel.RENNORIX
{
  using System;
  using System.Runtime.InteropServices;

  public static partial class __Global
  {
    /// <summary>OCI return code: success.</summary>
    internal const int OCI_SUCCESS = 0 ;
    /// <summary>OCI mode: default.</summary>
    internal const int OCI_DEFAULT = 0 ;
    /// <summary>OCI environment mode: threaded.</summary>
    internal const int OCI_THREADED = 1 ;
    /// <summary>OCI environment mode: object support.</summary>
    internal const int OCI_OBJECT = 2 ;
    /// <summary>OCI character set id of UTF-16.</summary>
    internal const int OCI_UTF16ID = 1000 ;
    /// <summary>OCI handle type: environment.</summary>
    internal const int OCI_HTYPE_ENV = 1 ;
    /// <summary>OCI handle type: error.</summary>
    internal const int OCI_HTYPE_ERROR = 2 ;
    /// <summary>OCI handle type: service context.</summary>
    internal const int OCI_HTYPE_SVCCTX = 3 ;
    /// <summary>OCI handle type: describe.</summary>
    internal const int OCI_HTYPE_DESCRIBE = 7 ;
    /// <summary>OCI handle type: server.</summary>
    internal const int OCI_HTYPE_SERVER = 8 ;
    /// <summary>OCI handle type: session.</summary>
    internal const int OCI_HTYPE_SESSION = 9 ;
    /// <summary>OCI handle type: transaction.</summary>
    internal const int OCI_HTYPE_TRANS = 10 ;
    /// <summary>OCI descriptor type: parameter.</summary>
    internal const int OCI_DTYPE_PARAM = 53 ;
    /// <summary>OCI attribute: column data size.</summary>
    internal const int OCI_ATTR_DATA_SIZE = 1 ;
    /// <summary>OCI attribute: column data type.</summary>
    internal const int OCI_ATTR_DATA_TYPE = 2 ;
    /// <summary>OCI attribute: name.</summary>
    internal const int OCI_ATTR_NAME = 4 ;
    /// <summary>OCI attribute: precision.</summary>
    internal const int OCI_ATTR_PRECISION = 5 ;
    /// <summary>OCI attribute: scale.</summary>
    internal const int OCI_ATTR_SCALE = 6 ;
    /// <summary>OCI attribute: server handle of a service context.</summary>
    internal const int OCI_ATTR_SERVER = 6 ;
    /// <summary>OCI attribute: column may be null.</summary>
    internal const int OCI_ATTR_IS_NULL = 7 ;
    /// <summary>OCI attribute: session handle of a service context.</summary>
    internal const int OCI_ATTR_SESSION = 7 ;
    /// <summary>OCI attribute: type name.</summary>
    internal const int OCI_ATTR_TYPE_NAME = 8 ;
    /// <summary>OCI attribute: transaction handle of a service context.</summary>
    internal const int OCI_ATTR_TRANS = 8 ;
    /// <summary>OCI attribute: schema name.</summary>
    internal const int OCI_ATTR_SCHEMA_NAME = 9 ;
    /// <summary>OCI attribute: user name.</summary>
    internal const int OCI_ATTR_USERNAME = 22 ;
    /// <summary>OCI attribute: password.</summary>
    internal const int OCI_ATTR_PASSWORD = 23 ;
    /// <summary>OCI attribute: number of columns.</summary>
    internal const int OCI_ATTR_NUM_COLS = 102 ;
    /// <summary>OCI attribute: column list.</summary>
    internal const int OCI_ATTR_LIST_COLUMNS = 103 ;
    /// <summary>OCI attribute: reference to a type descriptor.</summary>
    internal const int OCI_ATTR_REF_TDO = 110 ;
    /// <summary>OCI attribute: parameter descriptor of a describe handle.</summary>
    internal const int OCI_ATTR_PARAM = 124 ;
    /// <summary>OCI describe: object given by name.</summary>
    internal const int OCI_OTYPE_NAME = 1 ;
    /// <summary>OCI describe: table.</summary>
    internal const int OCI_PTYPE_TABLE = 1 ;
    /// <summary>OCI describe: type.</summary>
    internal const int OCI_PTYPE_TYPE = 6 ;
    /// <summary>OCI pin option: any.</summary>
    internal const int OCI_PIN_ANY = 3 ;
    /// <summary>OCI duration: session.</summary>
    internal const int OCI_DURATION_SESSION = 10 ;
    /// <summary>OCI lock option: none.</summary>
    internal const int OCI_LOCK_NONE = 1 ;
    /// <summary>OCI credentials: database user and password.</summary>
    internal const int OCI_CRED_RDBMS = 1 ;
    /// <summary>OCI credentials: external.</summary>
    internal const int OCI_CRED_EXT = 2 ;
    /// <summary>OCI transaction: start a new one.</summary>
    internal const int OCI_TRANS_NEW = 1 ;
    /// <summary>OCI data type: VARCHAR2.</summary>
    internal const int SQLT_CHR = 1 ;
    /// <summary>OCI data type: NUMBER.</summary>
    internal const int SQLT_NUM = 2 ;
    /// <summary>OCI data type: LONG.</summary>
    internal const int SQLT_LNG = 8 ;
    /// <summary>OCI data type: ROWID.</summary>
    internal const int SQLT_RID = 11 ;
    /// <summary>OCI data type: DATE.</summary>
    internal const int SQLT_DAT = 12 ;
    /// <summary>OCI data type: RAW.</summary>
    internal const int SQLT_BIN = 23 ;
    /// <summary>OCI data type: LONG RAW.</summary>
    internal const int SQLT_LBI = 24 ;
    /// <summary>OCI data type: CHAR.</summary>
    internal const int SQLT_AFC = 96 ;
    /// <summary>OCI data type: BINARY_FLOAT.</summary>
    internal const int SQLT_IBFLOAT = 100 ;
    /// <summary>OCI data type: BINARY_DOUBLE.</summary>
    internal const int SQLT_IBDOUBLE = 101 ;
    /// <summary>OCI data type: ROWID descriptor.</summary>
    internal const int SQLT_RDD = 104 ;
    /// <summary>OCI data type: MLSLABEL.</summary>
    internal const int SQLT_OSL = 106 ;
    /// <summary>OCI data type: named type.</summary>
    internal const int SQLT_NTY = 108 ;
    /// <summary>OCI data type: REF.</summary>
    internal const int SQLT_REF = 110 ;
    /// <summary>OCI data type: CLOB.</summary>
    internal const int SQLT_CLOB = 112 ;
    /// <summary>OCI data type: BLOB.</summary>
    internal const int SQLT_BLOB = 113 ;
    /// <summary>OCI data type: BFILE.</summary>
    internal const int SQLT_BFILEE = 114 ;
    /// <summary>OCI data type: CFILE.</summary>
    internal const int SQLT_CFILEE = 115 ;
    /// <summary>OCI data type: result set.</summary>
    internal const int SQLT_RSET = 116 ;
    /// <summary>OCI data type: TIMESTAMP.</summary>
    internal const int SQLT_TIMESTAMP = 187 ;
    /// <summary>OCI data type: TIMESTAMP WITH TIME ZONE.</summary>
    internal const int SQLT_TIMESTAMP_TZ = 188 ;
    /// <summary>OCI data type: INTERVAL YEAR TO MONTH.</summary>
    internal const int SQLT_INTERVAL_YM = 189 ;
    /// <summary>OCI data type: INTERVAL DAY TO SECOND.</summary>
    internal const int SQLT_INTERVAL_DS = 190 ;
    /// <summary>OCI data type: TIMESTAMP WITH LOCAL TIME ZONE.</summary>
    internal const int SQLT_TIMESTAMP_LTZ = 232 ;

    /// <summary>Entry point OCIAttrGet of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCIAttrGet ;
    /// <summary>Entry point OCIAttrSet of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCIAttrSet ;
    /// <summary>Entry point OCIBindArrayOfStruct of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCIBindArrayOfStruct ;
    /// <summary>Entry point OCIBindByName of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCIBindByName ;
    /// <summary>Entry point OCIBindObject of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCIBindObject ;
    /// <summary>Entry point OCICollAppend of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCICollAppend ;
    /// <summary>Entry point OCICollGetElem of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCICollGetElem ;
    /// <summary>Entry point OCICollSize of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCICollSize ;
    /// <summary>Entry point OCICollTrim of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCICollTrim ;
    /// <summary>Entry point OCIDefineArrayOfStruct of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCIDefineArrayOfStruct ;
    /// <summary>Entry point OCIDefineByPos of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCIDefineByPos ;
    /// <summary>Entry point OCIDefineObject of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCIDefineObject ;
    /// <summary>Entry point OCIDescribeAny of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCIDescribeAny ;
    /// <summary>Entry point OCIDescriptorAlloc of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCIDescriptorAlloc ;
    /// <summary>Entry point OCIDescriptorFree of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCIDescriptorFree ;
    /// <summary>Entry point OCIEnvCreate of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCIEnvCreate ;
    /// <summary>Entry point OCIEnvNlsCreate of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCIEnvNlsCreate ;
    /// <summary>Entry point OCIErrorGet of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCIErrorGet ;
    /// <summary>Entry point OCIHandleAlloc of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCIHandleAlloc ;
    /// <summary>Entry point OCIHandleFree of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCIHandleFree ;
    /// <summary>Entry point OCILobGetLength of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCILobGetLength ;
    /// <summary>Entry point OCILobLocatorIsInit of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCILobLocatorIsInit ;
    /// <summary>Entry point OCILobRead of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCILobRead ;
    /// <summary>Entry point OCILobTrim of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCILobTrim ;
    /// <summary>Entry point OCILobWrite of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCILobWrite ;
    /// <summary>Entry point OCINumberFromInt of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCINumberFromInt ;
    /// <summary>Entry point OCINumberFromReal of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCINumberFromReal ;
    /// <summary>Entry point OCINumberToInt of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCINumberToInt ;
    /// <summary>Entry point OCINumberToReal of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCINumberToReal ;
    /// <summary>Entry point OCIObjectFree of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCIObjectFree ;
    /// <summary>Entry point OCIObjectNew of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCIObjectNew ;
    /// <summary>Entry point OCIObjectPin of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCIObjectPin ;
    /// <summary>Entry point OCIParamGet of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCIParamGet ;
    /// <summary>Entry point OCIServerAttach of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCIServerAttach ;
    /// <summary>Entry point OCIServerDetach of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCIServerDetach ;
    /// <summary>Entry point OCIServerVersion of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCIServerVersion ;
    /// <summary>Entry point OCISessionBegin of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCISessionBegin ;
    /// <summary>Entry point OCISessionEnd of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCISessionEnd ;
    /// <summary>Entry point OCIStmtExecute of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCIStmtExecute ;
    /// <summary>Entry point OCIStmtFetch of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCIStmtFetch ;
    /// <summary>Entry point OCIStmtFetch2 of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCIStmtFetch2 ;
    /// <summary>Entry point OCIStmtPrepare of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCIStmtPrepare ;
    /// <summary>Entry point OCITransCommit of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCITransCommit ;
    /// <summary>Entry point OCITransRollback of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCITransRollback ;
    /// <summary>Entry point OCITransStart of the loaded OCI client, bound by DRAROVEL_DbOci.loadOciLibrary.</summary>
    internal static IntPtr pOCITransStart ;

    /// <summary>OCI OCIEnvCreate: creates the OCI environment handle.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCIEnvCreate", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCIEnvCreate( ref IntPtr _envhpp, uint _mode, nint _ctxp, nint _malocfp, nint _ralocfp, nint _mfreefp, nint _xtramem_sz, nint _usrmempp ) ;

    /// <summary>OCI OCIEnvNlsCreate: creates the OCI environment handle with the given client character sets.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCIEnvNlsCreate", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCIEnvNlsCreate( ref IntPtr _envhpp, uint _mode, nint _ctxp, nint _malocfp, nint _ralocfp, nint _mfreefp, nint _xtramem_sz, nint _usrmempp, ushort _charset, ushort _ncharset ) ;

    /// <summary>OCI OCIHandleAlloc: allocates a handle of the given type under a parent handle.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCIHandleAlloc", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCIHandleAlloc( nint _parenth, ref IntPtr _hndlpp, uint _type, nint _xtramem_sz, nint _usrmempp ) ;

    /// <summary>OCI OCIHandleFree: frees a handle of the given type.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCIHandleFree", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCIHandleFree( nint _hndlp, uint _type ) ;

    /// <summary>OCI OCIServerAttach: attaches a server handle to a data source.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCIServerAttach", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCIServerAttach( nint _srvhp, nint _errhp, nint _dblink, int _dblink_len, uint _mode ) ;

    /// <summary>OCI OCIServerDetach: detaches a server handle.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCIServerDetach", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCIServerDetach( nint _srvhp, nint _errhp, uint _mode ) ;

    /// <summary>OCI OCIServerVersion: writes the server version text into a buffer.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCIServerVersion", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCIServerVersion( nint _hndlp, nint _errhp, nint _bufp, uint _bufsz, byte _hndltype ) ;

    /// <summary>OCI OCISessionBegin: opens a user session on a service context.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCISessionBegin", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCISessionBegin( nint _svchp, nint _errhp, nint _usrhp, uint _credt, uint _mode ) ;

    /// <summary>OCI OCISessionEnd: ends a user session.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCISessionEnd", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCISessionEnd( nint _svchp, nint _errhp, nint _usrhp, uint _mode ) ;

    /// <summary>OCI OCIAttrSet: sets an attribute of a handle or descriptor.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCIAttrSet", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCIAttrSet( nint _trgthndlp, uint _trghndltyp, nint _attributep, uint _size, uint _attrtype, nint _errhp ) ;

    /// <summary>OCI OCIAttrGet: reads an attribute of a handle or descriptor; the value goes to attributep, its size to sizep (when given).</summary>
    [DllImport( "oci.dll", EntryPoint = "OCIAttrGet", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCIAttrGet( nint _trgthndlp, uint _trghndltyp, nint _attributep, nint _sizep, uint _attrtype, nint _errhp ) ;

    /// <summary>OCI OCIDescribeAny: describes a schema object by name.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCIDescribeAny", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCIDescribeAny( nint _svchp, nint _errhp, nint _objptr, uint _objnm_len, byte _objptr_typ, byte _info_level, byte _objtyp, nint _dschp ) ;

    /// <summary>OCI OCIObjectPin: pins an object by its reference; the object pointer goes to the cell at objectp.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCIObjectPin", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCIObjectPin( nint _env, nint _err, nint _object_ref, nint _corhdl, int _pin_option, ushort _pin_duration, int _lock_option, nint _objectp ) ;

    /// <summary>OCI OCIParamGet: reads a parameter descriptor by position; the descriptor goes to the cell at parmdpp.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCIParamGet", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCIParamGet( nint _hndlp, uint _htype, nint _errhp, nint _parmdpp, uint _pos ) ;

    /// <summary>OCI OCIStmtPrepare: prepares a statement text.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCIStmtPrepare", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCIStmtPrepare( nint _stmtp, nint _errhp, nint _stmt, uint _stmt_len, uint _language, uint _mode ) ;

    /// <summary>OCI OCIStmtExecute: executes a prepared statement.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCIStmtExecute", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCIStmtExecute( nint _svchp, nint _stmtp, nint _errhp, uint _iters, uint _rowoff, nint _snap_in, nint _snap_out, uint _mode ) ;

    /// <summary>OCI OCIStmtFetch2: fetches rows of an executed query.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCIStmtFetch2", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCIStmtFetch2( nint _stmtp, nint _errhp, uint _nrows, ushort _orientation, int _scrollOffset, uint _mode ) ;

    /// <summary>OCI OCIDefineByPos: defines the output buffer of a select column.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCIDefineByPos", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCIDefineByPos( nint _stmtp, ref IntPtr _defnp, nint _errhp, uint _position, nint _valuep, int _value_sz, ushort _dty, nint _indp, nint _rlenp, nint _rcodep, uint _mode ) ;

    /// <summary>OCI OCIDefineArrayOfStruct: sets the row skips of a define.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCIDefineArrayOfStruct", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCIDefineArrayOfStruct( nint _defnp, nint _errhp, uint _pvskip, uint _indskip, uint _rlskip, uint _rcskip ) ;

    /// <summary>OCI OCIDefineObject: sets the object type of a named-type define.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCIDefineObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCIDefineObject( nint _defnp, nint _errhp, nint _type, nint _pgvpp, nint _pvszsp, nint _indpp, nint _indszp ) ;

    /// <summary>OCI OCIBindByName: binds a placeholder by name.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCIBindByName", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCIBindByName( nint _stmtp, ref IntPtr _bindpp, nint _errhp, nint _placeholder, int _placeh_len, nint _valuep, int _value_sz, ushort _dty, nint _indp, nint _alenp, nint _rcodep, uint _maxarr_len, nint _curelep, uint _mode ) ;

    /// <summary>OCI OCIBindArrayOfStruct: sets the row skips of a bind.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCIBindArrayOfStruct", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCIBindArrayOfStruct( nint _bindp, nint _errhp, uint _pvskip, uint _indskip, uint _alskip, uint _rcskip ) ;

    /// <summary>OCI OCIBindObject: sets the object type of a named-type bind.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCIBindObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCIBindObject( nint _bindp, nint _errhp, nint _type, nint _pgvpp, nint _pvszsp, nint _indpp, nint _indszp ) ;

    /// <summary>OCI OCITransStart: starts a transaction.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCITransStart", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCITransStart( nint _svchp, nint _errhp, uint _timeout, uint _flags ) ;

    /// <summary>OCI OCITransCommit: commits the transaction.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCITransCommit", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCITransCommit( nint _svchp, nint _errhp, uint _flags ) ;

    /// <summary>OCI OCITransRollback: rolls the transaction back.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCITransRollback", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCITransRollback( nint _svchp, nint _errhp, uint _flags ) ;

    /// <summary>OCI OCIDescriptorAlloc: allocates a descriptor of the given type.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCIDescriptorAlloc", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCIDescriptorAlloc( nint _parenth, ref IntPtr _descpp, uint _type, nint _xtramem_sz, nint _usrmempp ) ;

    /// <summary>OCI OCIDescriptorFree: frees a descriptor of the given type.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCIDescriptorFree", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCIDescriptorFree( nint _descp, uint _type ) ;

    /// <summary>OCI OCILobGetLength: reads the length of a LOB.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCILobGetLength", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCILobGetLength( nint _svchp, nint _errhp, nint _locp, ref uint _lenp ) ;

    /// <summary>OCI OCILobLocatorIsInit: tells whether a LOB locator is initialized.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCILobLocatorIsInit", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCILobLocatorIsInit( nint _envhp, nint _errhp, nint _locp, ref int _is_initialized ) ;

    /// <summary>OCI OCILobRead: reads a LOB piece into a buffer.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCILobRead", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCILobRead( nint _svchp, nint _errhp, nint _locp, ref uint _amtp, uint _offset, nint _bufp, uint _bufl, nint _ctxp, nint _cbfp, ushort _csid, byte _csfrm ) ;

    /// <summary>OCI OCILobWrite: writes a buffer into a LOB.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCILobWrite", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCILobWrite( nint _svchp, nint _errhp, nint _locp, ref uint _amtp, uint _offset, nint _bufp, uint _buflen, byte _piece, nint _ctxp, nint _cbfp, ushort _csid, byte _csfrm ) ;

    /// <summary>OCI OCILobTrim: cuts a LOB to a new length.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCILobTrim", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCILobTrim( nint _svchp, nint _errhp, nint _locp, uint _newlen ) ;

    /// <summary>OCI OCINumberToInt: converts an Oracle NUMBER to an integer.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCINumberToInt", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCINumberToInt( nint _err, nint _number, uint _rsl_length, uint _rsl_flag, ref long _rsl ) ;

    /// <summary>OCI OCINumberToReal: converts an Oracle NUMBER to a floating point value.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCINumberToReal", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCINumberToReal( nint _err, nint _number, uint _rsl_length, ref double _rsl ) ;

    /// <summary>OCI OCINumberFromInt: converts an integer to an Oracle NUMBER.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCINumberFromInt", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCINumberFromInt( nint _err, ref long _inum, uint _inum_length, uint _inum_s_flag, nint _number ) ;

    /// <summary>OCI OCINumberFromReal: converts a floating point value to an Oracle NUMBER.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCINumberFromReal", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCINumberFromReal( nint _err, ref double _rnum, uint _rnum_length, nint _number ) ;

    /// <summary>OCI OCICollSize: reads the element count of a collection.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCICollSize", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCICollSize( nint _env, nint _err, nint _coll, ref int _size ) ;

    /// <summary>OCI OCICollGetElem: reads one element of a collection.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCICollGetElem", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCICollGetElem( nint _env, nint _err, nint _coll, int _index, ref int _exists, ref IntPtr _elem, ref IntPtr _elemind ) ;

    /// <summary>OCI OCICollAppend: appends an element to a collection.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCICollAppend", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCICollAppend( nint _env, nint _err, nint _elem, nint _elemind, nint _coll ) ;

    /// <summary>OCI OCICollTrim: removes elements from the end of a collection.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCICollTrim", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCICollTrim( nint _env, nint _err, int _trim_num, nint _coll ) ;

    /// <summary>OCI OCIObjectNew: creates an object instance of a type.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCIObjectNew", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCIObjectNew( nint _env, nint _err, nint _svc, ushort _typecode, nint _tdo, nint _table, ushort _duration, int _value, ref IntPtr _instance ) ;

    /// <summary>OCI OCIObjectFree: frees an object instance.</summary>
    [DllImport( "oci.dll", EntryPoint = "OCIObjectFree", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
    internal static extern int OCIObjectFree( nint _env, nint _err, nint _instance, ushort _flags ) ;
  }
}
