/*
 * Wraps an Oracle OCI client session as a DRAROVEL_AnyConnection. initOCI creates the environment
 * and error handles, Open attaches to the server, begins a session, applies the schema and caches
 * type descriptors for three MDSYS spatial types, and Close tears the session down in reverse,
 * leaving the environment for doDestroy. Every OCI call reports through hError and passes
 * FIsUnicode, so strings are marshalled as UTF-16 or single-byte text consistently. GetDescription
 * returns a table's column-list handle and count, and GetNextField reads one column's descriptor
 * by zero-based index into a TFieldDesc, resolving object types through the FTDOList cache that
 * describeType fills. StartTransaction, Commit and Rollback attach and release a transaction
 * handle on the service context, and CreateCommand turns off commit-on-execute for commands made
 * while one is open.
 */
using System;
using System.Runtime.InteropServices;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    internal class TOCI_Connection : DRAROVEL_AnyConnection
    {
        #region Protected

            /// <summary>
            /// Native OCI handles, all starting at IntPtr.Zero. hEnv and hError live from initOCI
            /// to finishOCI, the session handles from Open to Close, and hTrans only while a
            /// transaction is open.
            /// </summary>
            protected internal IntPtr hEnv;
            protected internal IntPtr hError;
            protected internal IntPtr hSvcCtx;
            protected internal IntPtr hServer;
            protected internal IntPtr hSession;
            protected internal IntPtr hDescribe;
            protected internal IntPtr hTrans;
            /// <summary>
            /// Type descriptor pointers for the three spatial types, filled by describeType at the
            /// end of Open and also stored in FTDOList.
            /// </summary>
            protected internal IntPtr hGeometryTDO;
            protected internal IntPtr hElemArrayTDO;
            protected internal IntPtr hOrdnArrayTDO;
            /// <summary>
            /// FOCIInited guards initOCI and finishOCI so each does its work once per cycle;
            /// FConnected makes repeated Open or Close calls return without work.
            /// </summary>
            protected internal Boolean FOCIInited;
            protected internal Boolean FConnected;
            protected internal String FVersion;
            /// <summary>
            /// Cache from a "SCHEMA.TYPE" name to a pinned type descriptor; describeType adds
            /// entries and GetNextField looks here before describing a type again.
            /// </summary>
            protected internal TDictionary< String, IntPtr > FTDOList;
            /// <summary>
            /// Chooses between a UTF-16 and a single-byte environment; the environment is created
            /// for whatever value this holds when initOCI runs, and every later marshalling call
            /// reads it again.
            /// </summary>
            protected internal Boolean FIsUnicode;
            /// <summary>
            /// Set by StartTransaction, cleared by Commit and Rollback, and read by CreateCommand.
            /// </summary>
            protected internal Boolean FInTransaction;

        #endregion Protected

        #region ProtectedInternal

            /// <summary>
            /// Creates the OCI environment and error handle once; while FOCIInited is true later
            /// calls return at once, so an Open after Close reuses the same environment.
            /// </summary>
            protected internal void initOCI() {
                if ( !FOCIInited ) {
                    // OCI_OBJECT mode is needed for the object pinning done in describeType;
                    // OCI_THREADED lets the environment be used from more than one thread.
                    int mode = __Global.OCI_THREADED | __Global.OCI_OBJECT;
                    int rc;
                    // In Unicode mode both character set IDs are UTF-16, matching how
                    // StringToHGlobal and PtrToString are called with FIsUnicode.
                    if ( FIsUnicode ) {
                        rc = __Global.OCIEnvNlsCreate( ref hEnv, (UInt32)mode, 0, 0, 0, 0, 0, 0, __Global.OCI_UTF16ID, __Global.OCI_UTF16ID ) ;
                    } else {
                        rc = __Global.OCIEnvCreate( ref hEnv, (UInt32)mode, 0, 0, 0, 0, 0, 0 ) ;
                    }
                    // Failure is reported with EGIS_Exception instead of CheckOciError because no
                    // error handle exists yet to read details from.
                    if ( rc != __Global.OCI_SUCCESS ) {
                        throw new EGIS_Exception( "000 OCI: %s %d", "Initialize Environment", rc ) ;
                    }
                    rc = __Global.OCIHandleAlloc( hEnv, ref hError, __Global.OCI_HTYPE_ERROR, 0, 0 );
                    if ( rc != __Global.OCI_SUCCESS ) {
                        throw new EGIS_Exception( "000 OCI: %s %d", "Initialize Error", rc ) ;
                    }
                    // Set only after both handles exist, so a failure above leaves the flag false.
                    FOCIInited = true ;
                }
            }

            /// <summary>
            /// Frees the error handle before the environment it came from, zeroes both and clears
            /// FOCIInited so initOCI can build a fresh environment later.
            /// </summary>
            protected internal void finishOCI() {
                if ( FOCIInited ) {
                    __Global.OCIHandleFree( hError, __Global.OCI_HTYPE_ERROR ) ;
                    __Global.OCIHandleFree( hEnv, __Global.OCI_HTYPE_ENV ) ;
                    hError = IntPtr.Zero ;
                    hEnv = IntPtr.Zero ;
                    FOCIInited = false ;
                }
            }

            /// <summary>
            /// Detaches any transaction from the service context by setting OCI_ATTR_TRANS to a
            /// null handle, then frees hTrans if one was allocated. The detach comes first so the
            /// service context never refers to a freed handle; with no transaction open only the
            /// detach happens, which is how Close uses it.
            /// </summary>
            protected internal void freeTransaction() {
                __Global.CheckOciError( __Global.OCIAttrSet( hSvcCtx,
                                                          __Global.OCI_HTYPE_SVCCTX,
                                                          IntPtr.Zero,
                                                          0,
                                                          __Global.OCI_ATTR_TRANS,
                                                          hError
                                                        ),
                                     hError, FIsUnicode ) ;

                if ( hTrans != IntPtr.Zero ) {
                    __Global.OCIHandleFree( hTrans, __Global.OCI_HTYPE_TRANS ) ;
                }
                hTrans = IntPtr.Zero ;
            }

            /// <summary>
            /// Looks up an object type by name and returns its pinned type descriptor:
            /// OCIDescribeAny fills hDescribe, the describe handle yields a parameter descriptor,
            /// that gives a REF to the type descriptor, and OCIObjectPin turns the REF into a
            /// pointer. Needs hDescribe allocated, which Open does just before its first call. The
            /// result is added to FTDOList under _typeName exactly as given.
            /// </summary>
            protected internal unsafe IntPtr describeType( String _typeName ) {
                IntPtr stringPtr, ptrRef, ptr, handle, resultPtr ;
                int intRes = 0 ;

                // StringToHGlobal returns unmanaged text and writes its byte length into intRes,
                // which OCIDescribeAny takes since the name is passed with an explicit length.
                resultPtr = __Global.StringToHGlobal( _typeName, ref intRes, FIsUnicode ) ;

                try {
                    __Global.CheckOciError( __Global.OCIDescribeAny( hSvcCtx, hError, resultPtr, (UInt32)intRes,
                                                                  __Global.OCI_OTYPE_NAME,
                                                                  __Global.OCI_DEFAULT,
                                                                  __Global.OCI_PTYPE_TYPE, hDescribe ),
                                         hError, FIsUnicode ) ;
                } finally {
                    __Global.FreeHGlobal( resultPtr ) ;
                }

                // A pointer-sized scratch buffer receives each attribute value; it is reused for
                // the parameter descriptor and then for the REF.
                resultPtr = Marshal.AllocHGlobal( sizeof( IntPtr ) ) ;
                try {
                    __Global.CheckOciError( __Global.OCIAttrGet( hDescribe, __Global.OCI_HTYPE_DESCRIBE, resultPtr,
                                                              0, __Global.OCI_ATTR_PARAM, hError ),
                                         hError, FIsUnicode ) ;
                    stringPtr = Marshal.ReadIntPtr( resultPtr ) ;

                    __Global.CheckOciError( __Global.OCIAttrGet( stringPtr, __Global.OCI_DTYPE_PARAM, resultPtr,
                                                              0, __Global.OCI_ATTR_REF_TDO, hError ),
                                         hError, FIsUnicode ) ;
                    ptrRef = Marshal.ReadIntPtr( resultPtr ) ;
                } finally {
                    Marshal.FreeHGlobal( resultPtr ) ;
                }

                resultPtr = Marshal.AllocHGlobal( sizeof( IntPtr ) ) ;
                try {
                    // Pinning for OCI_DURATION_SESSION ties the returned descriptor to this
                    // connection's session.
                    __Global.CheckOciError( __Global.OCIObjectPin( hEnv, hError, ptrRef, 0,
                                                                __Global.OCI_PIN_ANY,
                                                                __Global.OCI_DURATION_SESSION,
                                                                __Global.OCI_LOCK_NONE, resultPtr ),
                                         hError, FIsUnicode ) ;
                    ptr = Marshal.ReadIntPtr( resultPtr ) ;
                } finally {
                    Marshal.FreeHGlobal( resultPtr ) ;
                }

                handle = ptr ;
                FTDOList.Add( _typeName, handle ) ;
                return handle ;
            }


        #endregion ProtectedInternal

        #region RTL.DRAROVEL_ObjectDisposable
            
            /// <summary>
            /// Close must run before finishOCI because it reports errors through hError, which
            /// finishOCI frees; the type dictionary is released last.
            /// </summary>
            protected internal override void doDestroy() { // override;
                Close() ;

                finishOCI() ;

                // FreeObject takes a ref object, so the dictionary goes through an object local
                // and the result is written back to FTDOList.
                object list = FTDOList ;
                LorlaRel.RTL.__Global.FreeObject( ref list ) ;
                FTDOList = (TDictionary< String, IntPtr >)list ;

                base.doDestroy() ;
            }

        #endregion

        #region Public

                /// <summary>
                /// Starts with no handles and no connection; FIsUnicode defaults to true, so the
                /// first initOCI creates a UTF-16 environment unless it is changed first.
                /// </summary>
                public TOCI_Connection() {
                    hEnv            = IntPtr.Zero ;
                    hError          = IntPtr.Zero ;
                    hSvcCtx         = IntPtr.Zero ;
                    hServer         = IntPtr.Zero ;
                    hSession        = IntPtr.Zero ;
                    hDescribe       = IntPtr.Zero ;
                    hTrans          = IntPtr.Zero ;
                    FOCIInited      = false ;
                    FConnected      = false ;
                    FIsUnicode      = true ;
                    FTDOList        = new TDictionary<String,IntPtr>();
                    FInTransaction  = false ;
                }

                /// <summary>
                /// Returns at once when already connected. Otherwise order matters: handles must
                /// exist before the server is attached, the server must be set on the service
                /// context before OCISessionBegin, and the session must be set on the context
                /// before any statement, SetCurrentSchema's included, can run.
                /// </summary>
                override public void Open() {
                    if ( FConnected ) {
                        return ;
                    }

                    initOCI() ;

                    __Global.CheckOciError(
                        __Global.OCIHandleAlloc( hEnv, ref hSvcCtx, __Global.OCI_HTYPE_SVCCTX, 0, 0 ),
                        hError, FIsUnicode ) ;

                    __Global.CheckOciError(
                        __Global.OCIHandleAlloc( hEnv, ref hSvcCtx, __Global.OCI_HTYPE_SVCCTX, 0, 0 ),
                        hError, FIsUnicode ) ;
                    __Global.CheckOciError(
                        __Global.OCIHandleAlloc( hEnv, ref hServer, __Global.OCI_HTYPE_SERVER, 0, 0 ),
                        hError, FIsUnicode ) ;
                    __Global.CheckOciError(
                        __Global.OCIHandleAlloc( hEnv, ref hSession, __Global.OCI_HTYPE_SESSION, 0, 0 ),
                        hError, FIsUnicode ) ;

                    IntPtr resultPtr ;
                    int intRes = 0 ;
                    // Server, User and Password are each marshalled to unmanaged memory, passed
                    // with their byte length from intRes, and freed right after the call that uses
                    // them.
                    resultPtr = __Global.StringToHGlobal( Server, ref intRes, FIsUnicode ) ;
                    try {
                        __Global.CheckOciError(
                              __Global.OCIServerAttach( hServer, hError, resultPtr, intRes, __Global.OCI_DEFAULT ),
                              hError, FIsUnicode ) ;
                    } finally {
                        __Global.FreeHGlobal( resultPtr ) ;
                    }

                    resultPtr = __Global.StringToHGlobal( User, ref intRes, FIsUnicode ) ;
                    try {
                        __Global.CheckOciError(
                          __Global.OCIAttrSet( hSession, __Global.OCI_HTYPE_SESSION, resultPtr, (UInt32)intRes, __Global.OCI_ATTR_USERNAME, hError ),
                          hError, FIsUnicode ) ;
                    } finally {
                        __Global.FreeHGlobal( resultPtr ) ;
                    }
                    resultPtr = __Global.StringToHGlobal( Password, ref intRes, FIsUnicode ) ;
                    try {
                        __Global.CheckOciError(
                          __Global.OCIAttrSet( hSession, __Global.OCI_HTYPE_SESSION, resultPtr, (UInt32)intRes, __Global.OCI_ATTR_PASSWORD, hError ),
                          hError, FIsUnicode ) ;
                    } finally {
                        __Global.FreeHGlobal( resultPtr ) ;
                    }

                    __Global.CheckOciError(
                        __Global.OCIAttrSet( hSvcCtx, __Global.OCI_HTYPE_SVCCTX, hServer, 0, __Global.OCI_ATTR_SERVER, hError ),
                        hError, FIsUnicode ) ;

                    // With User, Password and Server all empty the session uses external
                    // credentials instead of a database user name and password; any non-empty
                    // value keeps OCI_CRED_RDBMS.
                    UInt32 mode = __Global.OCI_CRED_RDBMS ;
                    if (  LorlaRel.RTL.__Global.IsStringEmpty( User      ) &&
                          LorlaRel.RTL.__Global.IsStringEmpty( Password  ) &&
                          LorlaRel.RTL.__Global.IsStringEmpty( Server    )
                        ) mode = __Global.OCI_CRED_EXT ;

                    __Global.CheckOciError(
                        __Global.OCISessionBegin( hSvcCtx, hError, hSession, mode, __Global.OCI_DEFAULT ),
                        hError, FIsUnicode ) ;

                    __Global.CheckOciError(
                        __Global.OCIAttrSet( hSvcCtx, __Global.OCI_HTYPE_SVCCTX, hSession, 0, __Global.OCI_ATTR_SESSION, hError ),
                        hError, FIsUnicode ) ;

                    // Marked connected once the session is live, so if a later step fails Close
                    // still ends the session and frees the handles.
                    FConnected = true ;

                    // The version text goes into a 1024-byte buffer whose first two bytes are
                    // zeroed, so PtrToString reads an empty string in either character width if
                    // nothing is written.
                    resultPtr = Marshal.AllocHGlobal( 1024 );
                    try {
                        Marshal.WriteInt16( resultPtr, 0, 0 ) ;
                        __Global.CheckOciError(
                            __Global.OCIServerVersion( hSvcCtx, hError, resultPtr, 1024, __Global.OCI_HTYPE_SVCCTX ),
                            hError, FIsUnicode ) ;
                        FVersion = __Global.PtrToString( resultPtr, FIsUnicode ) ;
                    } finally {
                        Marshal.FreeHGlobal( resultPtr ) ;
                    }

                    // Needs the live session set above; any failure is swallowed inside
                    // SetCurrentSchema.
                    SetCurrentSchema( Schema ) ;

                    // The describe handle is shared by describeType and GetDescription; the three
                    // spatial types are described right after so GetNextField finds them in
                    // FTDOList without calling describeType again.
                    __Global.CheckOciError(
                        __Global.OCIHandleAlloc( hEnv, ref hDescribe, __Global.OCI_HTYPE_DESCRIBE, 0, 0 ),
                        hError, FIsUnicode ) ;

                    hGeometryTDO  = describeType( "MDSYS.SDO_GEOMETRY"       ) ;
                    hElemArrayTDO = describeType( "MDSYS.SDO_ELEM_INFO_ARRAY") ;
                    hOrdnArrayTDO = describeType( "MDSYS.SDO_ORDINATE_ARRAY" ) ;
                }
                
                /// <summary>
                /// Does nothing unless connected. Frees the describe handle, detaches any
                /// transaction, ends the session and detaches from the server, then frees and
                /// zeroes the server, service context and session handles. hEnv and hError stay
                /// allocated, so a later Open reuses them.
                /// </summary>
                override public void Close() {
                    if ( FConnected ) {
                        if ( hDescribe != IntPtr.Zero ) __Global.OCIHandleFree( hDescribe, __Global.OCI_HTYPE_DESCRIBE ) ;

                        freeTransaction() ;

                        if ( hSvcCtx != IntPtr.Zero ) {
                            // The session is ended before the server is detached, and both happen
                            // before their handles are freed.
                            __Global.CheckOciError( __Global.OCISessionEnd( hSvcCtx, hError, hSession, 0 ),
                                hError, FIsUnicode ) ;
                        }

                        if ( hServer != IntPtr.Zero ) {
                            __Global.CheckOciError( __Global.OCIServerDetach( hServer, hError, 0 ),
                                hError, FIsUnicode ) ;
                        }
                        if ( hServer  != IntPtr.Zero ) __Global.OCIHandleFree( hServer, __Global.OCI_HTYPE_SERVER   ) ;
                        if ( hSvcCtx  != IntPtr.Zero ) __Global.OCIHandleFree( hSvcCtx, __Global.OCI_HTYPE_SVCCTX   ) ;
                        if ( hSession != IntPtr.Zero ) __Global.OCIHandleFree( hSession,__Global.OCI_HTYPE_SESSION  ) ;

                        hSession  = IntPtr.Zero ;
                        hServer   = IntPtr.Zero ;
                        hSvcCtx   = IntPtr.Zero ;
                        hTrans    = IntPtr.Zero ;
                        FConnected = false ;
                    }
                }

                /// <summary>
                /// Commands made while a transaction is open get FCmmitOnExec set to false, leaving
                /// the commit to Commit or Rollback; commands created earlier keep their own
                /// setting.
                /// </summary>
                public TOCI_Command CreateCommand(String _sql) {
                    var result = new TOCI_Command( this, _sql ) ;
                    if ( FInTransaction ) result.FCmmitOnExec = false ;
                    return result ;
                }

                /// <summary>
                /// Describes a table by name into the shared hDescribe handle and returns its
                /// column count and column-list handle through the ref parameters; the count is
                /// read as 32 bits and narrowed to UInt16 before it is stored.
                /// </summary>
                public unsafe Boolean GetDescription( String _table, ref IntPtr _phColList, ref Int32 _colListSize ) {
                    IntPtr resultPtr, stringPtr ;
                    int intRes = 0 ;

                    resultPtr = __Global.StringToHGlobal( _table, ref intRes, FIsUnicode ) ;
                    try {
                        __Global.CheckOciError( __Global.OCIDescribeAny( hSvcCtx, hError, resultPtr, (UInt32)intRes,
                                                                      __Global.OCI_OTYPE_NAME,
                                                                      __Global.OCI_DEFAULT,
                                                                      __Global.OCI_PTYPE_TABLE, hDescribe ),
                                             hError, FIsUnicode ) ;
                    } finally {
                        __Global.FreeHGlobal( resultPtr ) ;
                    }

                    resultPtr = Marshal.AllocHGlobal( sizeof( IntPtr ) ) ;
                    try {
                        __Global.CheckOciError( __Global.OCIAttrGet( hDescribe, __Global.OCI_HTYPE_DESCRIBE, resultPtr,
                                                                  0, __Global.OCI_ATTR_PARAM, hError ),
                                             hError, FIsUnicode ) ;
                        stringPtr = Marshal.ReadIntPtr( resultPtr ) ;

                        __Global.CheckOciError( __Global.OCIAttrGet( stringPtr, __Global.OCI_DTYPE_PARAM, resultPtr,
                                                                  0, __Global.OCI_ATTR_NUM_COLS, hError ),
                                             hError, FIsUnicode ) ;
                        _colListSize = (UInt16)Marshal.ReadInt32( resultPtr ) ;

                        __Global.CheckOciError( __Global.OCIAttrGet( stringPtr, __Global.OCI_DTYPE_PARAM, resultPtr,
                                                                  0, __Global.OCI_ATTR_LIST_COLUMNS, hError ),
                                             hError, FIsUnicode ) ;
                        _phColList = Marshal.ReadIntPtr( resultPtr ) ;
                    } finally {
                        Marshal.FreeHGlobal( resultPtr ) ;
                    }

                    return true ;
                }

                /// <summary>
                /// Fills _field from column _index (zero-based) of the parameter list _phTable of
                /// handle type _hType. Returns false when OCIParamGet fails, such as for an index
                /// past the last column, so a caller can step the index until false; otherwise
                /// returns true after setting the OCI attributes, DataType, Size, length, Scale and
                /// Required.
                /// </summary>
                public unsafe Boolean GetNextField( IntPtr _phTable, UInt32 _hType,
                                                    Int32 _index, TFieldDesc _field ) {
                    IntPtr counterPtr, pointer, paramDesc, resultPtr ;
                    UInt16 dataType, rawSize, precSize ;
                    Int32 rc ;
                    UInt32 attributeSize;
                    Byte bData;
                    SByte scale;
                    String fieldName, typeName, schemaName ;

                    // counterPtr first receives the parameter descriptor and is then reused for
                    // each attribute value; only its first four bytes are read for numeric
                    // attributes.
                    counterPtr = Marshal.AllocHGlobal( sizeof( IntPtr ) ) ;
                    try {
                        // OCI parameter positions start at 1, hence _index + 1; FieldNo is set the
                        // same way below.
                        rc = __Global.OCIParamGet( _phTable, _hType, hError, counterPtr, (UInt32)(_index + 1) );
                        if ( rc != __Global.OCI_SUCCESS ) {
                            return false ;
                        }
                        paramDesc = Marshal.ReadIntPtr( counterPtr ) ;

                        // For text attributes the value arrives in counterPtr as a pointer and its
                        // byte length in resultPtr; the length is capped at 512 before
                        // PtrToStringMax reads the text.
                        resultPtr = Marshal.AllocHGlobal( 4 ) ;
                        try {
                            __Global.CheckOciError( __Global.OCIAttrGet (paramDesc, __Global.OCI_DTYPE_PARAM, counterPtr,
                                                                    resultPtr, __Global.OCI_ATTR_NAME, hError ),
                                                hError, FIsUnicode ) ;
                            attributeSize = (UInt32)Marshal.ReadInt32 ( resultPtr ) ;
                            fieldName = __Global.PtrToStringMax( Marshal.ReadIntPtr ( counterPtr ),
                                (int)LorlaRel.RTL.__Global.Min( (long)attributeSize, 512L ),
                                FIsUnicode
                            );
                        } finally {
                            Marshal.FreeHGlobal( resultPtr ) ;
                        }

                        __Global.CheckOciError( __Global.OCIAttrGet (paramDesc, __Global.OCI_DTYPE_PARAM, counterPtr,
                                                            0, __Global.OCI_ATTR_DATA_TYPE, hError ),
                                            hError, FIsUnicode ) ;
                        dataType = (UInt16)Marshal.ReadInt32 ( counterPtr ) ;
                        __Global.CheckOciError( __Global.OCIAttrGet (paramDesc, __Global.OCI_DTYPE_PARAM, counterPtr,
                                                            0, __Global.OCI_ATTR_DATA_SIZE, hError ),
                                            hError, FIsUnicode ) ;
                        rawSize = (UInt16)Marshal.ReadInt32 ( counterPtr ) ;

                        // First pass: for object and REF columns it builds OCITypeName as
                        // SCHEMA.TYPE and resolves the type descriptor from FTDOList, or by
                        // describeType on a miss, which also caches it. The second switch below
                        // sets DataType and Size, replacing Object with Reference for SQLT_REF.
                        switch ( dataType ) {
                            case __Global.SQLT_NTY:
                            case __Global.SQLT_REF:
                                _field.DataType = TDataType.Object ;
                                resultPtr = Marshal.AllocHGlobal( 4 ) ;
                                try {
                                    __Global.CheckOciError( __Global.OCIAttrGet (paramDesc, __Global.OCI_DTYPE_PARAM, counterPtr,
                                                                        resultPtr, __Global.OCI_ATTR_TYPE_NAME, hError ),
                                                            hError, FIsUnicode ) ;
                                    attributeSize = (UInt32)Marshal.ReadInt32 ( resultPtr ) ;
                                    typeName = __Global.PtrToStringMax( Marshal.ReadIntPtr ( counterPtr ),
                                        (int)LorlaRel.RTL.__Global.Min( (long)attributeSize, 512L ),
                                        FIsUnicode
                                    );
                                } finally {
                                    Marshal.FreeHGlobal( resultPtr ) ;
                                }
                                resultPtr = Marshal.AllocHGlobal( 4 ) ;
                                try {
                                    __Global.CheckOciError( __Global.OCIAttrGet (paramDesc, __Global.OCI_DTYPE_PARAM, counterPtr,
                                                                        resultPtr, __Global.OCI_ATTR_SCHEMA_NAME, hError ),
                                                         hError, FIsUnicode ) ;
                                    attributeSize = (UInt32)Marshal.ReadInt32 ( resultPtr ) ;
                                    schemaName = __Global.PtrToStringMax( Marshal.ReadIntPtr ( counterPtr ),
                                        (int)LorlaRel.RTL.__Global.Min( (long)attributeSize, 512L ),
                                        FIsUnicode
                                    );
                                } finally {
                                    Marshal.FreeHGlobal( resultPtr ) ;
                                }

                                _field.OCITypeName = schemaName + "." + typeName ;
                                if ( FTDOList.TryGetValue( _field.OCITypeName, out pointer ) ) {
                                    _field.OCIObjectType = pointer ;
                                } else {
                                    _field.OCIObjectType = IntPtr.Zero ;
                                }

                                if ( _field.OCIObjectType == IntPtr.Zero ) {
                                    _field.OCIObjectType = describeType( _field.OCITypeName ) ;
                                }

                                // Geometry and dimension-array columns get a SubDataType; other
                                // object types are left with only what this pass set.
                                if ( _field.OCITypeName == "MDSYS.SDO_GEOMETRY" ) {
                                    _field.SubDataType = TDataType.SdoGeometry ;
                                } else if ( _field.OCITypeName == "MDSYS.SDO_DIM_ARRAY" ) {
                                    _field.SubDataType = TDataType.SdoDimArray ;
                                }
                             break;
                            default:
                                break;
                        }

                        precSize = 0 ;
                        scale = 0 ;

                        // Second pass maps the type code to DataType, buffer Size and length;
                        // codes not listed leave those fields as the caller's _field already held
                        // them.
                        switch ( dataType ) {
                            // Character columns take rawSize as length, and Size leaves room for a
                            // terminator: rawSize 10 gives 11 bytes, or 22 in Unicode where each
                            // unit takes two bytes.
                            case __Global.SQLT_CHR:
                            case __Global.SQLT_AFC:
                                _field.length = rawSize ;
                                if ( FIsUnicode ) {
                                    _field.DataType = TDataType.WideString ;
                                    _field.Size     = (UInt16)(2 * ( rawSize + 1 ) );
                                } else {
                                        _field.DataType = TDataType.String ;
                                        _field.Size     = (UInt16)(rawSize + 1 ) ;
                                }
                                break;

                            // NUMBER columns read precision and scale. Scale -127 with a nonzero
                            // precision takes the first branch and length becomes ceil(precision *
                            // 0.30103), e.g. 53 gives 16; otherwise precision 0 becomes 38 and
                            // scale -127 becomes 0. With scale 0, precision up to 9 maps to Int32
                            // and up to 18 to Int64, all else to Float: NUMBER(10,0) gives Int64,
                            // NUMBER(5,2) gives Float, and precision 0 with scale -127 becomes 38
                            // and so Float.
                            case __Global.SQLT_NUM: {
                                    __Global.CheckOciError( __Global.OCIAttrGet (paramDesc, __Global.OCI_DTYPE_PARAM, counterPtr,
                                                                              0, __Global.OCI_ATTR_PRECISION, hError ),
                                                         hError, FIsUnicode ) ;
                                    precSize = (UInt16)Marshal.ReadInt32 (counterPtr) ;
                                    __Global.CheckOciError( __Global.OCIAttrGet (paramDesc, __Global.OCI_DTYPE_PARAM, counterPtr,
                                                                              0, __Global.OCI_ATTR_SCALE, hError ),
                                                         hError, FIsUnicode ) ;
                                    scale = (SByte)Marshal.ReadInt32( counterPtr ) ;
                                    _field.length = precSize ;
                                    // Precision values above 255 are divided by 256, e.g. 512
                                    // becomes 2, before the checks below.
                                    if ( precSize > 255 ) precSize = (UInt16)( precSize  / 256 );
                                    if ( ( scale == -127 ) && ( precSize != 0 ) ) {
                                        _field.length = (UInt16)LorlaRel.RTL.__Global.Ceil( precSize * 0.30103 ) ;
                                    } else {
                                        if ( precSize == 0 ) precSize = 38;
                                        _field.length = precSize ;
                                        if ( scale == -127 ) scale = 0 ;
                                    }

                                    // Scale is stored as its absolute value, so a -127 kept by the
                                    // first branch is stored as 127.
                                    _field.Scale = (UInt16)LorlaRel.RTL.__Global.Abs( (int)scale ) ;

                                    if ( ( precSize <= 0 ) && ( scale == 0 ) ) {
                                        _field.DataType = TDataType.Int16 ;
                                        _field.Size = 2 ;
                                    } else if ( ( precSize <= 9 ) && ( scale == 0 ) ) {
                                        _field.DataType = TDataType.Int32 ;
                                        _field.Size = 4 ;
                                    } else if ( ( precSize <= 18 ) && ( scale == 0 ) ) {
                                        _field.DataType = TDataType.Int64 ;
                                        _field.Size = 8 ;
                                    } else {
                                        _field.DataType = TDataType.Float ;
                                        _field.Size = 8 ;
                                    }
                                }
                                break;

                            case __Global.SQLT_DAT:
                                _field.DataType = TDataType.DateTime ;
                                _field.Size     = 7 ;
                                break;

                            // ROWID columns are fixed 18-character strings: Size is 19, doubled to
                            // 38 in Unicode.
                            case __Global.SQLT_RID:
                                _field.DataType = TDataType.String ;
                                _field.SubDataType = TDataType.RowId ;
                                _field.length = 18 ;
                                _field.Size   = (UInt16)( _field.length + 1 ) ;
                                if ( FIsUnicode ) {
                                    _field.DataType = TDataType.WideString ;
                                    _field.Size *= 2 ;
                                }
                                break;

                            // Descriptors over 4 bytes are treated as universal rowids with length
                            // ceil(rawSize * 1.34), e.g. 10 gives 14 and Size 15 (30 in Unicode);
                            // smaller ones get the fixed rowid length 18.
                            case __Global.SQLT_RDD:
                                _field.DataType = TDataType.String ;
                                if ( rawSize > 4 ) {
                                    _field.SubDataType = TDataType.URowId ;
                                    _field.length = (UInt16)LorlaRel.RTL.__Global.Ceil( rawSize * 1.34 ) ;
                                } else {
                                    _field.SubDataType = TDataType.RowId ;
                                    _field.length = 18 ;
                                }
                                _field.Size   = (UInt16)( _field.length + 1 ) ;
                                if ( FIsUnicode ) {
                                    _field.DataType = TDataType.WideString ;
                                    _field.Size *= 2 ;
                                }
                                break;

                            // Raw columns get two bytes beyond rawSize, e.g. 16 gives Size 18.
                            case __Global.SQLT_BIN:
                                _field.DataType = TDataType.VarBytes ;
                                _field.Size     = (UInt16)(rawSize + 2);
                                _field.length   =  rawSize ;
                                break;

                            // LONG, LOB, file, cursor, object and REF columns are held by pointer,
                            // so Size is the platform pointer size.
                            case __Global.SQLT_LNG: // Memo
                                _field.DataType = TDataType.Memo ;
                                _field.Size     = (UInt16)sizeof(IntPtr) ;
                                break;
                            case __Global.SQLT_LBI: // Blob
                                _field.DataType = TDataType.Blob ;
                                _field.Size     = (UInt16)sizeof(IntPtr) ;
                                break;

                            case __Global.SQLT_CLOB: // CLOB
                                _field.DataType = TDataType.OraClob ;
                                _field.Size     = (UInt16)sizeof(IntPtr) ;
                                break;

                            case __Global.SQLT_BLOB: // BLOB
                                _field.DataType = TDataType.OraBlob ;
                                _field.Size = (UInt16)sizeof(IntPtr) ;
                                break;

                            case __Global.SQLT_BFILEE: // BFILE
                                _field.DataType = TDataType.BFILE ;
                                _field.Size     = (UInt16)sizeof(IntPtr) ;
                                break;

                            case __Global.SQLT_CFILEE: // CFILE
                                _field.DataType = TDataType.CFILE ;
                                _field.Size     = (UInt16)sizeof(IntPtr) ;
                                break;

                            case __Global.SQLT_RSET: // Cursor
                                _field.DataType = TDataType.Cursor ;
                                _field.Size     = (UInt16)sizeof(IntPtr) ;
                                break;

                            case __Global.SQLT_NTY: // Object/record
                                _field.DataType = TDataType.Object ;
                                _field.Size     = (UInt16)sizeof(IntPtr) ;
                                break;

                            case __Global.SQLT_REF: // Reference object
                                _field.DataType = TDataType.Reference;
                                _field.Size     = (UInt16)sizeof(IntPtr) ;
                                break;

                            case __Global.SQLT_OSL: // Label
                                _field.DataType = TDataType.Label ;
                                _field.Size     = rawSize ;
                                break;

                            // Datetime and interval types read the attribute with code 16 into
                            // length and are held by pointer; SQLT_TIMESTAMP_LTZ reaches the inner
                            // default branch.
                            case __Global.SQLT_TIMESTAMP:
                            case __Global.SQLT_INTERVAL_YM:
                            case __Global.SQLT_INTERVAL_DS:
                            case __Global.SQLT_TIMESTAMP_TZ:
                            case __Global.SQLT_TIMESTAMP_LTZ:
                                __Global.CheckOciError( __Global.OCIAttrGet( paramDesc, __Global.OCI_DTYPE_PARAM, counterPtr,
                                                                          0, 16, hError ),
                                                     hError, FIsUnicode ) ;
                                _field.length = (UInt16)Marshal.ReadInt32( counterPtr ) ;
                                switch ( dataType ) {
                                    case __Global.SQLT_INTERVAL_YM:
                                        _field.DataType = TDataType.IntervalYM ;
                                    break;
                                    case __Global.SQLT_INTERVAL_DS:
                                        _field.DataType = TDataType.IntervalDS ;
                                    break;
                                    case __Global.SQLT_TIMESTAMP:
                                        _field.DataType = TDataType.TimeStamp ;
                                    break;
                                    case __Global.SQLT_TIMESTAMP_TZ:
                                        _field.DataType = TDataType.TimeStampTZ ;
                                    break;
                                    default:
                                        _field.DataType = TDataType.TimeStampLTZ ;
                                    break;
                                }
                                _field.Size = (UInt16)sizeof(IntPtr) ;
                                break;
                            // Type code 25 is kept as Undefined with the raw data size.
                            case 25:
                                _field.DataType = TDataType.Undefined ;
                                _field.Size     = rawSize ;
                                break;
                            // Binary double and float columns both map to an 8-byte Float with
                            // length 38 and Scale 127.
                            case __Global.SQLT_IBDOUBLE:
                                _field.DataType = TDataType.Float ;
                                _field.SubDataType = TDataType.BDouble ;
                                _field.Size     = 8 ;
                                _field.length   = 38 ;
                                _field.Scale    = 127;
                                break;
                            case __Global.SQLT_IBFLOAT:
                                _field.DataType = TDataType.Float ;
                                _field.SubDataType = TDataType.BFloat ;
                                _field.Size     = 8 ;
                                _field.length   = 38 ;
                                _field.Scale    = 127 ;
                                break;
                            default:
                                break;
                        }

                        // Required is true only when IS_NULL reads 0 and the column is not named
                        // ROWID.
                        __Global.CheckOciError( __Global.OCIAttrGet (paramDesc, __Global.OCI_DTYPE_PARAM, counterPtr,
                                                            0, __Global.OCI_ATTR_IS_NULL, hError),
                                             hError, FIsUnicode ) ;
                        bData = (Byte)Marshal.ReadInt32( counterPtr ) ;
                        // OCIPrec and OCIScale hold the values adjusted in the NUMBER branch and
                        // stay 0 for every other type.
                        _field.FieldNo   = _index + 1;
                        _field.OCIName   = fieldName;
                        _field.OCIType   = dataType;
                        _field.OCIDataSize = rawSize;
                        _field.OCIPrec   = precSize;
                        _field.OCIScale  = scale;
                        _field.Required  = ( ( bData == 0 ) &&
                                             ( _field.OCIName != "ROWID" )
                                           );
                    } finally {
                        Marshal.FreeHGlobal( counterPtr ) ;
                    }

                    return true ;
                }

                /// <summary>
                /// Switches the session's default schema with ALTER SESSION. Does nothing for an
                /// empty name, for a name holding any character other than letters, digits, '_',
                /// '$' or '#', or when it equals User as an exact, case-sensitive string. The
                /// character check limits the text concatenated into the statement to one
                /// identifier-like token. Any exception while creating or running the command is
                /// caught and discarded, so Open goes on even if the change fails.
                /// </summary>
                public void SetCurrentSchema( String _schema ) {
                    if ( LorlaRel.RTL.__Global.IsStringEmpty( _schema ) ) return ;
                    foreach ( Char c in _schema ) {
                        if ( !Char.IsLetterOrDigit( c ) && ( c != '_' ) && ( c != '$' ) && ( c != '#' ) ) return ;
                    }
                    if ( User != _schema ) {
                        try {
                            TOCI_Command CMD = CreateCommand( "ALTER SESSION SET CURRENT_SCHEMA = " + _schema ) ;
                            try {
                                // ExecuteNonQuery is passed 1 and its result is checked against
                                // the command's own error handle; the command is freed in every
                                // case.
                                __Global.CheckOciError( CMD.ExecuteNonQuery( 1 ), CMD.hError, FIsUnicode ) ;
                            } finally {
                                object cmdObj = CMD ;
                                LorlaRel.RTL.__Global.FreeObject( ref cmdObj ) ;
                                CMD = (TOCI_Command)cmdObj ;
                            }
                        }
                        catch ( Exception ) {}
                    }
                }

                /// <summary>
                /// Allocates a transaction handle, sets it on the service context and starts a new
                /// transaction, passing 30 as OCITransStart's timeout argument. Needs an open
                /// connection since hSvcCtx must exist; FInTransaction is set after the three
                /// calls.
                /// </summary>
                public void StartTransaction() {
                    __Global.CheckOciError( __Global.OCIHandleAlloc( hEnv, ref hTrans,
                                                                  __Global.OCI_HTYPE_TRANS, 0, 0 ),
                        hError, FIsUnicode ) ;

                    __Global.CheckOciError( __Global.OCIAttrSet( hSvcCtx, __Global.OCI_HTYPE_SVCCTX, hTrans,
                                                              0, __Global.OCI_ATTR_TRANS, hError ),
                        hError, FIsUnicode ) ;

                    __Global.CheckOciError( __Global.OCITransStart( hSvcCtx, hError,
                                                                 30,
                                                                 __Global.OCI_TRANS_NEW ),
                        hError, FIsUnicode ) ;
                    FInTransaction = true ;
                }
                /// <summary>
                /// Commits through the service context, then detaches and frees the transaction
                /// handle and clears FInTransaction, so CreateCommand stops clearing FCmmitOnExec.
                /// </summary>
                public void Commit() {
                    __Global.CheckOciError( __Global.OCITransCommit( hSvcCtx, hError, 0 ),
                        hError, FIsUnicode ) ;
                    freeTransaction() ;
                    FInTransaction = false ;
                }
                /// <summary>
                /// Same steps as Commit, but rolls the transaction back.
                /// </summary>
                public void Rollback() {
                    __Global.CheckOciError( __Global.OCITransRollback( hSvcCtx, hError, 0 ),
                        hError, FIsUnicode ) ;
                    freeTransaction() ;
                    FInTransaction = false ;
                }

                /// <summary>
                /// Returns the shared MetaClass instance for this connection type.
                /// </summary>
                public override DRAROVEL_AnyConnection.MetaClass GetMetaClass() {
                    return TOCI_Connection.MetaClass.Instance ;
                }

        #endregion Public

            #region Metaclass
            public class MetaClass : DRAROVEL_AnyConnection.MetaClass {
                public static readonly MetaClass Instance = new MetaClass();

                protected internal MetaClass() {
                }

                public override Type ActualType() {
                    return typeof(TOCI_Connection);
                }

                public override Object @new() {
                    return new TOCI_Connection();
                }
            } 
            #endregion

    }
}
