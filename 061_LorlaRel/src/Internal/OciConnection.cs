/*
 * Opens, closes and describes an OCI connection for the rest of LorlaRel. initEnvironment creates
 * the environment and error handles once. Open then fills the service, server and session handles,
 * passes the server name, user and password to OCI, reads the server version, applies the schema
 * and allocates the shared describe handle. It also resolves the three MDSYS types into the types
 * cache. DescribeTable and GetParameters read column metadata through that describe handle and map
 * each column to a field kind and buffer size. The transaction methods attach a transaction handle
 * to the service context and keep inTransaction, which Query reads; Close tears down the session
 * but keeps the environment for reuse.
 */
namespace Internal {
	using System;
	using System.Runtime.InteropServices;
	using LorlaRel.RTL;
	using LorlaRel.RENNORIX;

	#pragma warning disable 1591

	// Oracle basic connection class.
	internal class OciConnection : LorlaRel.RENNORIX.DRAROVEL_AnyConnection
	{
		// OCI modes and charsets
		private const int OCI_DEFAULT            = 0 ;
		private const int OCI_THREADED           = 1 ;
		private const int OCI_OBJECT             = 2 ;
		private const int OCI_UTF16ID            = 1000 ;

		// OCI handle types
		private const int OCI_HTYPE_ENV          = 1 ;
		private const int OCI_HTYPE_ERROR        = 2 ;
		private const int OCI_HTYPE_SVCCTX       = 3 ;
		private const int OCI_HTYPE_DESCRIBE     = 7 ;
		private const int OCI_HTYPE_SERVER       = 8 ;
		private const int OCI_HTYPE_SESSION      = 9 ;
		private const int OCI_HTYPE_TRANS        = 10 ;
		private const int OCI_DTYPE_PARAM        = 53 ;

		// OCI attributes
		private const int OCI_ATTR_DATA_SIZE     = 1 ;
		private const int OCI_ATTR_DATA_TYPE     = 2 ;
		private const int OCI_ATTR_NAME          = 4 ;
		private const int OCI_ATTR_PRECISION     = 5 ;
		private const int OCI_ATTR_SCALE         = 6 ;
		private const int OCI_ATTR_IS_NULL       = 7 ;
		private const int OCI_ATTR_TYPE_NAME     = 8 ;
		private const int OCI_ATTR_SCHEMA_NAME   = 9 ;
		private const int OCI_ATTR_FSPRECISION   = 16 ;
		private const int OCI_ATTR_SERVER        = 6 ;
		private const int OCI_ATTR_SESSION       = 7 ;
		private const int OCI_ATTR_TRANS         = 8 ;
		private const int OCI_ATTR_USERNAME      = 22 ;
		private const int OCI_ATTR_PASSWORD      = 23 ;
		private const int OCI_ATTR_NUM_COLS      = 102 ;
		private const int OCI_ATTR_LIST_COLUMNS  = 103 ;
		private const int OCI_ATTR_REF_TDO       = 110 ;
		private const int OCI_ATTR_PARAM         = 124 ;

		// OCI describe, pin, credentials and transactions
		private const int OCI_OTYPE_NAME         = 1 ;
		private const int OCI_PTYPE_TABLE        = 1 ;
		private const int OCI_PTYPE_TYPE         = 6 ;
		private const int OCI_PIN_ANY            = 3 ;
		private const int OCI_DURATION_SESSION   = 10 ;
		private const int OCI_LOCK_NONE          = 1 ;
		private const int OCI_CRED_RDBMS         = 1 ;
		private const int OCI_CRED_EXT           = 2 ;
		private const int OCI_TRANS_NEW          = 1 ;
		/// <summary>
		/// Byte size of the unmanaged buffer Open hands to Qb8 for the server version text, room
		/// for 512 two-byte characters.
		/// </summary>
		private const int VERSION_BUFFER_SIZE    = 1024 ;

		// Oracle data types
		private const int SQLT_CHR               = 1 ;
		private const int SQLT_NUM               = 2 ;
		private const int SQLT_LNG               = 8 ;
		private const int SQLT_RID               = 11 ;
		private const int SQLT_DAT               = 12 ;
		private const int SQLT_BIN               = 23 ;
		private const int SQLT_LBI               = 24 ;
		private const int SQLT_AFC               = 96 ;
		private const int SQLT_IBFLOAT           = 100 ;
		private const int SQLT_IBDOUBLE          = 101 ;
		private const int SQLT_RDD               = 104 ;
		private const int SQLT_OSL               = 106 ;
		private const int SQLT_NTY               = 108 ;
		private const int SQLT_REF               = 110 ;
		private const int SQLT_CLOB              = 112 ;
		private const int SQLT_BLOB              = 113 ;
		private const int SQLT_BFILEE            = 114 ;
		private const int SQLT_CFILEE            = 115 ;
		private const int SQLT_RSET              = 116 ;
		private const int SQLT_TIMESTAMP         = 187 ;
		private const int SQLT_TIMESTAMP_TZ      = 188 ;
		private const int SQLT_INTERVAL_YM       = 189 ;
		private const int SQLT_INTERVAL_DS       = 190 ;
		private const int SQLT_TIMESTAMP_LTZ     = 232 ;

		// Oracle handles
		protected internal nint envHandle ;
		protected internal nint errorHandle ;
		protected internal nint serviceHandle ;
		protected internal nint serverHandle ;
		protected internal nint sessionHandle ;

		/// <summary>
		/// Allocated near the end of Open and reused by every GetAndStoreType and DescribeTable
		/// call; Close frees it.
		/// </summary>
		protected internal nint describeHandle ;
		/// <summary>
		/// Nonzero only between StartTransaction and the releaseTransaction call made by commit,
		/// abort or Close.
		/// </summary>
		protected internal nint transactionHandle;

		// address of types
		protected internal nint geometryType ;
		protected internal nint elemInfoArrayType ;
		protected internal nint ordinateArrayType ;

		// connection flag
		protected internal bool environmentReady ;
		protected internal bool connected ;
		/// <summary>
		/// Filled by Open from the Qb8 output; Close does not clear it.
		/// </summary>
		protected internal string serverVersion;

		/// <summary>
		/// Maps "SCHEMA.TYPE" names to the addresses GetAndStoreType obtains from kbF;
		/// GetParameters looks here first so a known name is not described again.
		/// </summary>
		protected internal LorlaRel.RTL.TDictionary<string, nint> types;

		/// <summary>
		/// Decides whether initEnvironment calls lbw with UTF-16 settings or ebq without them, and
		/// is passed to every string conversion and CheckOciError call, so it must be set before
		/// the first Open.
		/// </summary>
		protected internal bool unicode ;
		/// <summary>
		/// Set by StartTransaction and cleared by CommitTransaction or AbortTransaction; Query
		/// reads it for each new jLj.
		/// </summary>
		protected internal bool inTransaction ;

		// Initialize connection to Oracle.
		protected internal void initEnvironment() {

			// The flag makes repeated calls from Open harmless: both handles are created once and
			// only releaseEnvironment clears them.
			if ( !environmentReady ) {

				// OCI_THREADED | OCI_OBJECT combine to mode 3, used for both environment variants.
				uint mode = OCI_THREADED | OCI_OBJECT ; // mode

				int ret ;
				// With unicode set, lbw also receives OCI_UTF16ID for both trailing charset
				// arguments, so text crossing OCI is UTF-16; otherwise ebq creates the environment
				// without them.
				if ( unicode ) {
					ret = LorlaRel.RENNORIX.__Global.lbw(
						ref  envHandle ,
						mode, 0, 0, 0,
						0, 0, 0,
						OCI_UTF16ID, OCI_UTF16ID
					);
				}
				else {
					ret = LorlaRel.RENNORIX.__Global.ebq(
						ref  envHandle ,
						mode, 0, 0, 0,
						0, 0, 0
					);
				}
				// Failures here raise EGIS_Exception directly, since CheckOciError needs an error
				// handle that does not exist yet.
				if ( ret != 0 )
					throw new EGIS_Exception( "000 OCI: %s %d", "Initialize Environment", ret ) ;

				ret = LorlaRel.RENNORIX.__Global.KbE(
					envHandle ,
					ref  errorHandle ,
					OCI_HTYPE_ERROR , 0 ,
					0
				);
				if ( ret != 0 )
					throw new EGIS_Exception( "000 OCI: %s %d", "Initialize Error", ret ) ;

				// Set only after both handles exist, so a failure leaves the flag false and the
				// next Open retries from the start.
				environmentReady = true ;
			}
		}

		// Release connection from Oracle.
		protected internal void releaseEnvironment() {
			// The error handle goes before the environment it was created from, and both fields
			// are zeroed so a later initEnvironment starts clean.
			if ( environmentReady ) {
				LorlaRel.RENNORIX.__Global.abu(
					errorHandle ,
					OCI_HTYPE_ERROR
				) ;
				LorlaRel.RENNORIX.__Global.abu(
					envHandle ,
					OCI_HTYPE_ENV
				) ;

				errorHandle = 0 ;
				envHandle = 0 ;

				environmentReady = false ;
			}
		}

		// Detach the transaction from the service context and free it.
		protected internal void releaseTransaction() {
			// Clearing OCI_ATTR_TRANS on the service context runs even when no transaction was
			// started, because Close calls this unconditionally; the handle itself is freed only
			// if one exists.
			LorlaRel.RENNORIX.__Global.CheckOciError( 
				LorlaRel.RENNORIX.__Global.ybG(
					serviceHandle ,
					OCI_HTYPE_SVCCTX ,
					0 , 0 ,
					OCI_ATTR_TRANS ,
					errorHandle
				), errorHandle, unicode 
			) ;

			if ( transactionHandle != 0 ) {
				LorlaRel.RENNORIX.__Global.abu(
					transactionHandle ,
					OCI_HTYPE_TRANS
				) ;
			}
			transactionHandle = 0 ;
		}

		// Retrieve type based on name.
		protected internal nint GetAndStoreType( string aName ) {
			// Resolves a named object type in three steps: describe the name into describeHandle,
			// read its parameter and that parameter's OCI_ATTR_REF_TDO reference, then give the
			// reference to kbF and read back the type address. The address is added to types under
			// aName and returned. Requires an open session and an allocated describeHandle.
			nint pTemp ;
			nint paramHandle ;
			nint typeRef ;
			nint pTypeInfo ;
			int length = 0 ;
			// HVl converts the name for OCI and reports its length in length; the finally block
			// releases the converted copy through gVT even if the describe call fails.
			nint name = LorlaRel.RENNORIX.__Global.HVl( aName, ref length, unicode ) ;
			try {
				LorlaRel.RENNORIX.__Global.CheckOciError( 
					LorlaRel.RENNORIX.__Global.Gba(
						serviceHandle ,
						errorHandle ,
						name ,
						( uint )length ,
						OCI_OTYPE_NAME ,
						OCI_DEFAULT ,
						OCI_PTYPE_TYPE ,
						describeHandle
					), errorHandle, unicode 
				) ;
			}
			finally {
				LorlaRel.RENNORIX.__Global.gVT( name ) ;
			}

			// One pointer-sized slot receives each attribute value in turn: first the parameter
			// handle, then the type reference, each read out before the next call overwrites the
			// slot.
			pTemp = Marshal.AllocHGlobal( IntPtr.Size ) ;
			try {
				LorlaRel.RENNORIX.__Global.CheckOciError( 
					LorlaRel.RENNORIX.__Global.lbD(
						describeHandle ,
						OCI_HTYPE_DESCRIBE ,
						pTemp ,
						0 ,
						OCI_ATTR_PARAM ,
						errorHandle
					), errorHandle, unicode 
				) ;
				
				paramHandle = Marshal.ReadIntPtr( pTemp ) ;
				LorlaRel.RENNORIX.__Global.CheckOciError( 
					LorlaRel.RENNORIX.__Global.lbD(
						paramHandle ,
						OCI_DTYPE_PARAM ,
						pTemp ,
						0 ,
						OCI_ATTR_REF_TDO ,
						errorHandle
					), errorHandle, unicode 
				) ;
				typeRef = Marshal.ReadIntPtr( pTemp ) ;
			}
			finally {
				Marshal.FreeHGlobal( pTemp ) ;
			}

			// kbF writes the type address through a fresh slot, which is read before the slot is
			// freed.
			pTemp = Marshal.AllocHGlobal( IntPtr.Size ) ;
			try {
				LorlaRel.RENNORIX.__Global.CheckOciError( 
					LorlaRel.RENNORIX.__Global.kbF(
						envHandle ,
						errorHandle ,
						typeRef ,
						0 ,
						OCI_PIN_ANY ,
						OCI_DURATION_SESSION ,
						OCI_LOCK_NONE ,
						pTemp
					), errorHandle, unicode 
				) ;
				pTypeInfo = Marshal.ReadIntPtr( pTemp ) ;
			}
			finally {
				Marshal.FreeHGlobal( pTemp ) ;
			}

			nint Result = pTypeInfo ;
			// Add is used rather than an indexer, which is why GetParameters checks TryGetValue
			// before calling this method.
			types.Add( aName, Result ) ;
			return Result ;
		}

		/// <summary>
		/// Close runs first because it still needs the error and environment handles that
		/// releaseEnvironment frees. The types dictionary is freed last through FreeObject, which
		/// takes an object reference, hence the round trip through a local.
		/// </summary>
		protected internal override void doDestroy() {
			Close() ;
			releaseEnvironment() ;
			object dictionary = types ;
			LorlaRel.RTL.__Global.FreeObject( ref dictionary ) ;
			types = ( LorlaRel.RTL.TDictionary<string, nint> )dictionary ;
			base.doDestroy() ;	
		}

	
		/// <summary>
		/// Every handle starts at zero, which Close and releaseTransaction read as not allocated;
		/// unicode defaults to true, so a caller wanting the single-byte environment must clear it
		/// before the first Open.
		/// </summary>
		public OciConnection()
			: base( )
		{
			envHandle = 0 ;
			errorHandle = 0 ;
			serviceHandle = 0 ;
			serverHandle = 0 ;
			sessionHandle = 0 ;
			describeHandle = 0 ;
			transactionHandle = 0 ;
			environmentReady = false ;
			connected = false ;
			unicode = true ;
			types = new LorlaRel.RTL.TDictionary<string, nint>() ;
			inTransaction = false ;
		}

		// Open connection to Oracle server.
		override public void Open(  ) {
			uint credentials ;
			nint pPassword ;
			int length = 0 ;

			// A second Open on a connected instance returns without touching any handle.
			if ( connected )
				return ;

			initEnvironment() ;

			// allocate OCI handles
			LorlaRel.RENNORIX.__Global.CheckOciError( 
				 LorlaRel.RENNORIX.__Global.KbE(
					envHandle ,
					ref  serviceHandle ,
					OCI_HTYPE_SVCCTX ,
					0 ,
					0
				), errorHandle, unicode 
			) ;

			LorlaRel.RENNORIX.__Global.CheckOciError( 
				 LorlaRel.RENNORIX.__Global.KbE(
					envHandle ,
					ref  serviceHandle ,
					OCI_HTYPE_SVCCTX ,
					0 ,
					0
				), errorHandle, unicode 
			) ;

			LorlaRel.RENNORIX.__Global.CheckOciError( 
				LorlaRel.RENNORIX.__Global.KbE(
					envHandle ,
					ref  serverHandle ,
					OCI_HTYPE_SERVER ,
					0 ,
					0
				), errorHandle, unicode 
			) ;

			LorlaRel.RENNORIX.__Global.CheckOciError( 
				LorlaRel.RENNORIX.__Global.KbE(
					envHandle ,
					ref  sessionHandle ,
					OCI_HTYPE_SESSION ,
					0 ,
					0
				), errorHandle, unicode 
			) ;

			// attach to the server
			pPassword = LorlaRel.RENNORIX.__Global.HVl( Server, ref length, unicode ) ;
			// pPassword holds each converted string in turn (server name, then user, then
			// password), and length is overwritten by each HVl; each copy is freed in finally
			// right after the one call that consumes it.
			try {
				LorlaRel.RENNORIX.__Global.CheckOciError( 
					LorlaRel.RENNORIX.__Global.sbh(
						serverHandle ,
						errorHandle ,
						pPassword ,
						length ,
						OCI_DEFAULT
					), errorHandle, unicode 
				) ;
			}
			finally {
				LorlaRel.RENNORIX.__Global.gVT( pPassword );
			}

			// set authorization
			pPassword = LorlaRel.RENNORIX.__Global.HVl( User, ref length, unicode ) ;
			try {
				LorlaRel.RENNORIX.__Global.CheckOciError( 
					LorlaRel.RENNORIX.__Global.ybG(
						sessionHandle ,
						OCI_HTYPE_SESSION ,
						pPassword,
						(uint)length ,
						OCI_ATTR_USERNAME ,
						errorHandle
					), errorHandle, unicode 
				);
			}
			finally {
				LorlaRel.RENNORIX.__Global.gVT( pPassword );
			}

			pPassword = LorlaRel.RENNORIX.__Global.HVl( Password, ref length, unicode ) ;
			try {
				LorlaRel.RENNORIX.__Global.CheckOciError( 
					LorlaRel.RENNORIX.__Global.ybG(
						sessionHandle ,
						OCI_HTYPE_SESSION ,
						pPassword,
						(uint)length ,
						OCI_ATTR_PASSWORD ,
						errorHandle
					), errorHandle, unicode 
				);
			}
			finally {
				LorlaRel.RENNORIX.__Global.gVT( pPassword );
			}

			// serverHandle is stored on the service context under OCI_ATTR_SERVER before xbo
			// receives the session.
			LorlaRel.RENNORIX.__Global.CheckOciError( 
				LorlaRel.RENNORIX.__Global.ybG(
					serviceHandle ,
					OCI_HTYPE_SVCCTX ,
					serverHandle ,
					0 ,
					OCI_ATTR_SERVER ,
					errorHandle
				), errorHandle, unicode 
			) ;

			// With User, Password and Server all empty, OCI_CRED_EXT (2) is passed; if any one is
			// set, e.g. User "u" with an empty password, OCI_CRED_RDBMS (1) is used.
			credentials = OCI_CRED_RDBMS ;
			if ( LorlaRel.RTL.__Global.IsStringEmpty( User ) &&
				 LorlaRel.RTL.__Global.IsStringEmpty( Password ) &&
				 LorlaRel.RTL.__Global.IsStringEmpty( Server ) ) {
				credentials = OCI_CRED_EXT ;
			}

			LorlaRel.RENNORIX.__Global.CheckOciError( 
				LorlaRel.RENNORIX.__Global.xbo(
					serviceHandle ,
					errorHandle ,
					sessionHandle ,
					credentials ,
					OCI_DEFAULT
				), errorHandle, unicode 
			) ;

			// The session handle is stored on the service context only after xbo has been checked.
			LorlaRel.RENNORIX.__Global.CheckOciError( 
				LorlaRel.RENNORIX.__Global.ybG(
					serviceHandle ,
					OCI_HTYPE_SVCCTX ,
					sessionHandle ,
					0 ,
					OCI_ATTR_SESSION ,
					errorHandle
				), errorHandle, unicode 
			) ;

			// Set before the remaining steps, so if the version read, the schema change or the
			// type lookups fail, connected is already true and Close still releases the handles.
			connected = true ;

			// store version string
			pPassword = Marshal.AllocHGlobal( VERSION_BUFFER_SIZE ) ;
			try {
				// Two zero bytes at the start make the buffer an empty string in both UTF-16 and
				// single-byte text before Qb8 writes into it.
				Marshal.WriteInt16( pPassword, 0 ) ;
				LorlaRel.RENNORIX.__Global.CheckOciError( 
					 LorlaRel.RENNORIX.__Global.Qb8(
						serviceHandle ,
						errorHandle ,
						pPassword ,
						VERSION_BUFFER_SIZE ,
						OCI_HTYPE_SVCCTX
					), errorHandle, unicode 
				) ;
				// pVK reads the text with the same unicode setting the environment was created
				// with.
				serverVersion = LorlaRel.RENNORIX.__Global.pVK( pPassword, unicode ) ;
			}
			finally {
				Marshal.FreeHGlobal( pPassword ) ;
			}
			
			// SetSchema issues its statement through Query on this connection, so it comes after
			// the session is attached; it swallows its own failures.
			SetSchema( Schema ) ;

			// The describe handle must exist before the GetAndStoreType calls below, which
			// describe into it.
			LorlaRel.RENNORIX.__Global.CheckOciError( 
				 LorlaRel.RENNORIX.__Global.KbE(
					envHandle ,
					ref  describeHandle ,
					OCI_HTYPE_DESCRIBE ,
					0 ,
					0
				), errorHandle, unicode 
			) ;

			// Besides being cached in types, the three addresses are kept in dedicated fields.
			geometryType = GetAndStoreType( "MDSYS.SDO_GEOMETRY" ) ;
			elemInfoArrayType = GetAndStoreType( "MDSYS.SDO_ELEM_INFO_ARRAY" ) ;
			ordinateArrayType = GetAndStoreType( "MDSYS.SDO_ORDINATE_ARRAY" ) ;
		}

		// Close connection to Oracle server
		override public void Close() {
			// Teardown order: describe handle, transaction detach, TbR with the session, Ybn with
			// the server, then the server, service and session handles, so each call runs before
			// the handles it uses are freed.
			if ( connected ) {

				// free describe handle
				if ( describeHandle != 0 ) {
					LorlaRel.RENNORIX.__Global.abu(
						describeHandle ,
						OCI_HTYPE_DESCRIBE
					) ;
				}

				// release transaction
				releaseTransaction() ;

				// disconnect from database
				if ( serviceHandle != 0 ) {
					LorlaRel.RENNORIX.__Global.CheckOciError( 
						 LorlaRel.RENNORIX.__Global.TbR(
							serviceHandle ,
							errorHandle ,
							sessionHandle ,
							0u
						), errorHandle, unicode 
					) ;
				}

				if ( serverHandle != 0 ) {
					LorlaRel.RENNORIX.__Global.CheckOciError( 
						 LorlaRel.RENNORIX.__Global.Ybn(
							serverHandle ,
							errorHandle ,
							0u
						), errorHandle, unicode 
					) ;
				}

				// release OCI handles
				if ( serverHandle != 0 ) {
					LorlaRel.RENNORIX.__Global.abu(
						serverHandle ,
						OCI_HTYPE_SERVER
					) ;
				}

				if ( serviceHandle != 0 ) {
					LorlaRel.RENNORIX.__Global.abu(
						serviceHandle ,
						OCI_HTYPE_SVCCTX
					) ;
				}

				if ( sessionHandle != 0 ) {
					LorlaRel.RENNORIX.__Global.abu(
						sessionHandle ,
						OCI_HTYPE_SESSION
					) ;
				}

				// Only the connection handles are zeroed; the environment and error handle stay,
				// so a later Open reuses them.
				sessionHandle = 0 ;
				serverHandle = 0 ;
				serviceHandle = 0 ;
				transactionHandle = 0 ;
				connected = false ;
			}

			// Do not finalize constructor and variables
			// to make this class open/close++ to reuse
		}

		// Get Oracle data stream.
		public jLj Query(
							 String aQuery
						) {
			// Each call returns a new jLj bound to this connection; SetSchema shows the caller
			// freeing it with FreeObject.
			jLj query = new jLj( this, aQuery ) ;

			// Inside a transaction YNqX is cleared on the new query.
			if ( inTransaction ) {
				query.YNqX = false ;
			}

			return query;
		}

		// Describe a table: get its column list and column count.
		public bool DescribeTable( 
										String aName,
										ref nint oColumns,
										ref int oColumnCount 
									) {
			// Describes aName as a table into describeHandle, reads the parameter handle, then its
			// column count and column list through the same pointer slot. The outputs are written
			// only after each call has passed CheckOciError; the method has no false return.
			nint pTemp ;
			nint pInfo ;

			int length = 0 ;
			nint pName = LorlaRel.RENNORIX.__Global.HVl( aName, ref length, unicode ) ;
			try {
				LorlaRel.RENNORIX.__Global.CheckOciError( 
					LorlaRel.RENNORIX.__Global.Gba(
						serviceHandle ,
						errorHandle ,
						pName ,
						(uint)length ,
						OCI_OTYPE_NAME ,
						OCI_DEFAULT ,
						OCI_PTYPE_TABLE ,
						describeHandle
					), errorHandle, unicode 
				) ;
			}
			finally {
				LorlaRel.RENNORIX.__Global.gVT( pName ) ;
			}

			pTemp = Marshal.AllocHGlobal( IntPtr.Size ) ;
			try {
				LorlaRel.RENNORIX.__Global.CheckOciError( 
					LorlaRel.RENNORIX.__Global.lbD(
						describeHandle ,
						OCI_HTYPE_DESCRIBE ,
						pTemp ,
						0 ,
						OCI_ATTR_PARAM ,
						errorHandle
					), errorHandle, unicode 
				) ;
				pInfo = Marshal.ReadIntPtr( pTemp ) ;
				// number of columns
				LorlaRel.RENNORIX.__Global.CheckOciError( 
					LorlaRel.RENNORIX.__Global.lbD(
						pInfo ,
						OCI_DTYPE_PARAM ,
						pTemp ,
						0 ,
						OCI_ATTR_NUM_COLS ,
						errorHandle
					), errorHandle, unicode 
				) ;
				// The 32-bit read is narrowed to its low 16 bits, so the count ranges 0 to 65535.
				oColumnCount = (UInt16)Marshal.ReadInt32( pTemp ) ;
				// list of columns
				LorlaRel.RENNORIX.__Global.CheckOciError( 
					LorlaRel.RENNORIX.__Global.lbD(
						pInfo ,
						OCI_DTYPE_PARAM ,
						pTemp ,
						0 ,
						OCI_ATTR_LIST_COLUMNS ,
						errorHandle
					), errorHandle, unicode 
				) ;
				oColumns = Marshal.ReadIntPtr( pTemp ) ;
			}
			finally {
				Marshal.FreeHGlobal( pTemp ) ;
			}

			return true ;
		}

		// Describe a column of a column list into a field definition.
		public bool GetParameters( 
									nint aList, 
									UInt32 aListType,
									int aListIndex, 
									gLy aField 
								  ) {
					
			// Fetches the column at zero-based aListIndex from aList, reads its name, data type
			// and size, then fills aField. Named types and references get a schema-qualified type
			// name and cached type address. The switch maps the data type to the field kind zNkw,
			// byte width XNkC and length tNku. pTemp is one pointer slot reused for every
			// attribute read.
			nint pDescribe ;	// current column parameter
			nint pTemp ;		// temporary attribute output
			nint pLength ;		// output length of string attributes
			nint typeAddr ;		// stored type descriptor

			int ret ;			// result of parameter retrieval
			UInt32 length ;		// length of string attributes
			UInt16 dataType ;	// value of attribute OCI_ATTR_DATA_TYPE
			UInt16 dataSize ;	// value of attribute OCI_ATTR_DATA_SIZE
			UInt16 precision ;	// value of attribute OCI_ATTR_PRECISION
			SByte scale ;		// value of attribute OCI_ATTR_SCALE
			Byte isNull ;		// value of attribute OCI_ATTR_IS_NULL
			string fieldName ;
			string typeName ;
			string schemaName ;

			// allocate temporary OCIParam
			pTemp = Marshal.AllocHGlobal( IntPtr.Size ) ;
			try
			{
				// get column parameter
				ret = LorlaRel.RENNORIX.__Global.kbr(
					aList,
					aListType,
					errorHandle ,
					pTemp ,
					(UInt32) ( aListIndex + 1 )
				) ;
				// kbr receives aListIndex + 1 because OCI positions start at 1; a nonzero result
				// is the only false return and leaves aField unchanged.
				if ( ret != 0 )
					return false ;

				// move result form OCIParam to OCIDescribe pointer
				pDescribe = Marshal.ReadIntPtr( pTemp ) ;

				// allocate output length parameter
				pLength = Marshal.AllocHGlobal( sizeof( Int32 ) ) ;
				try
				{
					// get attribute OCI_ATTR_NAME
					LorlaRel.RENNORIX.__Global.CheckOciError( 
						LorlaRel.RENNORIX.__Global.lbD(
							pDescribe ,
							OCI_DTYPE_PARAM ,
							pTemp ,
							pLength ,
							OCI_ATTR_NAME ,
							errorHandle
						), errorHandle, unicode 
					) ;

					// The returned length is capped at 512 before XV0 converts the text, so longer
					// names are cut.
					length = (UInt32)Marshal.ReadInt32( pLength ) ;

					// field name
					fieldName = LorlaRel.RENNORIX.__Global.XV0(
						Marshal.ReadIntPtr( pTemp ) ,
						(int)LorlaRel.RTL.__Global.Min( (long)length, 512L ) ,
						unicode
					) ;
				}
				finally
				{
					// free output length parameter
					Marshal.FreeHGlobal( pLength ) ;
				}

				// get attribute OCI_ATTR_DATA_TYPE
				LorlaRel.RENNORIX.__Global.CheckOciError( 
					LorlaRel.RENNORIX.__Global.lbD(
						pDescribe ,
						OCI_DTYPE_PARAM ,
						pTemp ,
						0 ,
						OCI_ATTR_DATA_TYPE ,
						errorHandle
					), errorHandle, unicode 
				) ;
				// Numeric attributes are read as 32-bit values and narrowed, keeping the low 16
				// bits.
				dataType = (UInt16) Marshal.ReadInt32( pTemp ) ;

				// get attribute OCI_ATTR_DATA_SIZE
				LorlaRel.RENNORIX.__Global.CheckOciError( 
					LorlaRel.RENNORIX.__Global.lbD(
						pDescribe ,
						OCI_DTYPE_PARAM ,
						pTemp ,
						0 ,
						OCI_ATTR_DATA_SIZE ,
						errorHandle
					), errorHandle, unicode 
				) ;
				dataSize = (UInt16) Marshal.ReadInt32( pTemp ) ;

				// named types and references
				if ( ( dataType == SQLT_NTY ) || ( dataType == SQLT_REF ) ) {
					// Provisional; the switch below replaces it with kObjectRef for SQLT_REF.
					aField.zNkw = lLM.kObject ;

					pLength = Marshal.AllocHGlobal( sizeof( Int32 ) ) ;
					try
					{
						LorlaRel.RENNORIX.__Global.CheckOciError( 
							LorlaRel.RENNORIX.__Global.lbD(
								pDescribe ,
								OCI_DTYPE_PARAM ,
								pTemp ,
								pLength ,
								OCI_ATTR_TYPE_NAME ,
								errorHandle
							), errorHandle, unicode 
						) ;
						length = (UInt32)Marshal.ReadInt32( pLength ) ;
						typeName = LorlaRel.RENNORIX.__Global.XV0(
							Marshal.ReadIntPtr( pTemp ) ,
							(int)LorlaRel.RTL.__Global.Min( (long)length, 512L ) ,
							unicode
						) ;
					}
					finally
					{
						Marshal.FreeHGlobal( pLength ) ;
					}

					pLength = Marshal.AllocHGlobal( sizeof( Int32 ) ) ;
					try
					{
						LorlaRel.RENNORIX.__Global.CheckOciError( 
							LorlaRel.RENNORIX.__Global.lbD(
								pDescribe ,
								OCI_DTYPE_PARAM ,
								pTemp ,
								pLength ,
								OCI_ATTR_SCHEMA_NAME ,
								errorHandle
							), errorHandle, unicode 
						) ;
						length = (UInt32)Marshal.ReadInt32( pLength ) ;
						schemaName = LorlaRel.RENNORIX.__Global.XV0(
							Marshal.ReadIntPtr( pTemp ) ,
							(int)LorlaRel.RTL.__Global.Min( (long)length, 512L ) ,
							unicode
						) ;
					}
					finally
					{
						Marshal.FreeHGlobal( pLength ) ;
					}

					// Example: schema "MDSYS" and type "SDO_GEOMETRY" give "MDSYS.SDO_GEOMETRY",
					// which Open already cached, so no describe runs; an unseen name falls through
					// to GetAndStoreType, which adds it.
					aField.HNky = schemaName + "." + typeName ;
					if ( types.TryGetValue( aField.HNky, out typeAddr ) )
						aField.yNkk = typeAddr ;
					else
						aField.yNkk = 0 ;

					if ( aField.yNkk == 0 )
						aField.yNkk = GetAndStoreType( aField.HNky ) ;

					// Only these two names set rNkE; other named types leave it as it was.
					if ( aField.HNky == "MDSYS.SDO_GEOMETRY" )
						aField.rNkE = lLM.kGeometry ;
					else if ( aField.HNky == "MDSYS.SDO_DIM_ARRAY" )
						aField.rNkE = lLM.kDimArray ;
				}

				// Both stay 0 unless the SQLT_NUM branch changes them, and are copied onto aField
				// after the switch.
				precision = 0 ;
				scale = 0 ;

				// main switch for storing winning type
				switch ( dataType ) {
				// Character columns add a terminator and double for UTF-16, e.g. dataSize 10 gives
				// XNkC 22 with unicode and 11 without.
				case SQLT_CHR :
				case SQLT_AFC :
					aField.tNku = dataSize ;
					if ( unicode ) {
						aField.zNkw = lLM.kMemoW ;
						aField.XNkC = (ushort)(2 * ( aField.tNku + 1 )) ;
					}
					else {
						aField.zNkw = lLM.kMemo ;
						aField.XNkC = (ushort)(aField.tNku + 1);
					}
					break ;
				case SQLT_NUM :
					LorlaRel.RENNORIX.__Global.CheckOciError( 
						LorlaRel.RENNORIX.__Global.lbD(
							pDescribe ,
							OCI_DTYPE_PARAM ,
							pTemp ,
							0 ,
							OCI_ATTR_PRECISION ,
							errorHandle
						), errorHandle, unicode 
					) ;
					// Traces: precision 5, scale 0 gives kInteger, 4 bytes; precision 12, scale 0
					// gives kLargeInt, 8 bytes; precision 10, scale 2 gives kFloat with KNkh 2;
					// precision 0, scale -127 becomes 38 and 0, hence kFloat.
					precision = (ushort)Marshal.ReadInt32( pTemp ) ;

					LorlaRel.RENNORIX.__Global.CheckOciError( 
						LorlaRel.RENNORIX.__Global.lbD(
							pDescribe ,
							OCI_DTYPE_PARAM ,
							pTemp ,
							0 ,
							OCI_ATTR_SCALE ,
							errorHandle
						), errorHandle, unicode 
					) ;
					scale = (sbyte)Marshal.ReadInt32( pTemp ) ;

					aField.tNku = precision;
					// A precision above 255 is divided by 256, e.g. 512 becomes 2.
					if( precision > 255 )
						precision = (ushort)( precision / 256 );
					// With scale -127 and a nonzero precision, tNku is precision × 0.30103 rounded
					// up, e.g. 126 gives ceil(37.93) = 38; precision and scale stay as they are,
					// so the field falls through to kFloat.
					if( ( scale == -127 ) && ( precision > 0 ) )
						aField.tNku = ( UInt16 )LorlaRel.RTL.__Global.CeilS( precision * 0.30103 ) ;
					else{
						// Otherwise a zero precision counts as 38 and a scale of -127 as 0.
						if( precision == 0 )
							precision = 38;
						aField.tNku = precision;
						if( scale == -127 )
							scale = 0;
					}
					// KNkh takes the magnitude of the scale, so -2 and 2 both give 2.
					aField.KNkh = (UInt16)LorlaRel.RTL.__Global.Abs( (int)scale );
					if( ( precision <= 0 ) && ( scale == 0 ) )
					{
						aField.zNkw = lLM.kSmallInt;
						aField.XNkC = 2;
					}
					else if( ( precision <= 9 ) && ( scale == 0 ) )
					{
						aField.zNkw = lLM.kInteger;
						aField.XNkC = 4;
					}
					else if( ( precision <= 18 ) && ( scale == 0 ) )
					{
						aField.zNkw = lLM.kLargeInt;
						aField.XNkC = 8;
					}
					else
					{
						aField.zNkw = lLM.kFloat;
						aField.XNkC = 8;
					}
					break ;
				case SQLT_DAT :
					aField.zNkw = lLM.kDateTime ;
					aField.XNkC = 7 ;
					break ;
				// 18 characters plus a terminator give 19 bytes, doubled to 38 with unicode.
				case SQLT_RID :
					aField.zNkw = lLM.kMemo;
					aField.rNkE = lLM.kRowId;
					aField.tNku = 18;
					aField.XNkC = 19;
					if (unicode) {
						aField.zNkw = lLM.kMemoW;
						aField.XNkC = (ushort)(2 * aField.XNkC);
					}
					break ;
				// Example: dataSize 10 exceeds 4, so tNku = ceil(13.4) = 14 and XNkC 15, or 30
				// with unicode; a size of 4 or less uses 18 and 19, or 38.
				case SQLT_RDD :
					aField.zNkw = lLM.kMemo;
					if (dataSize > 4) {
						aField.rNkE = lLM.kURowId;
						aField.tNku = ( UInt16 )LorlaRel.RTL.__Global.CeilS( dataSize * 1.34 ) ;
					}
					else {
						aField.rNkE = lLM.kRowId;
						aField.tNku = 18 ;
					}
					aField.XNkC = ( UInt16 )( aField.tNku + 1 );
					if (unicode) {
						aField.zNkw = lLM.kMemoW;
						aField.XNkC = (ushort)(2 * aField.XNkC);
					}
					break ;
				// This and the later LOB, file, cursor, object and time kinds reserve XNkC =
				// IntPtr.Size, e.g. 8 in a 64-bit process.
				case SQLT_LNG :
					aField.zNkw = lLM.kLong ;
					aField.XNkC = ( UInt16 )IntPtr.Size ;
					break ;
				case SQLT_BIN :
					aField.zNkw = lLM.kRaw ;
					// Raw columns reserve dataSize + 2 bytes, e.g. 16 gives 18.
					aField.XNkC = ( UInt16 )( dataSize + 2 ) ;
					aField.tNku = dataSize ;
					break ;
				case SQLT_LBI :
					aField.zNkw = lLM.kLongRaw ;
					aField.XNkC = ( UInt16 )IntPtr.Size ;
					break ;
				// Data type 25 has no named constant here; it maps to kBinary with XNkC equal to
				// dataSize.
				case 25 :
					aField.zNkw = lLM.kBinary ;
					aField.XNkC = dataSize ;
					break ;
				case SQLT_CLOB :
					aField.zNkw = lLM.kClob;
					aField.XNkC = ( UInt16 )IntPtr.Size;
					break;
				case SQLT_BLOB :
					aField.zNkw = lLM.kBlob;
					aField.XNkC = ( UInt16 )IntPtr.Size;
					break;
				case SQLT_BFILEE :
					aField.zNkw = lLM.kBFile;
					aField.XNkC = ( UInt16 )IntPtr.Size;
					break;
				case SQLT_CFILEE :
					aField.zNkw = lLM.kCFile;
					aField.XNkC = ( UInt16 )IntPtr.Size;
					break;
				case SQLT_RSET :
					aField.zNkw = lLM.kCursor;
					aField.XNkC = ( UInt16 )IntPtr.Size;
					break;
				case SQLT_NTY :
					aField.zNkw = lLM.kObject ;
					aField.XNkC = ( UInt16 )IntPtr.Size ;
					break ;
				case SQLT_REF :
					aField.zNkw = lLM.kObjectRef ;
					aField.XNkC = ( UInt16 )IntPtr.Size ;
					break ;
				case SQLT_OSL :
					aField.zNkw = lLM.kMLSLabel ;
					aField.XNkC = dataSize ;
					break ;
				case SQLT_TIMESTAMP :
				case SQLT_TIMESTAMP_TZ :
				case SQLT_INTERVAL_YM :
				case SQLT_INTERVAL_DS :
				case SQLT_TIMESTAMP_LTZ :
					LorlaRel.RENNORIX.__Global.CheckOciError( 
						LorlaRel.RENNORIX.__Global.lbD(
							pDescribe ,
							OCI_DTYPE_PARAM ,
							pTemp,
							0 ,
							OCI_ATTR_FSPRECISION ,
							errorHandle
						), errorHandle, unicode 
					) ;
					// For the timestamp and interval types tNku holds the OCI_ATTR_FSPRECISION
					// value rather than a character length.
					aField.tNku = (ushort)Marshal.ReadInt32( pTemp );

					switch ( dataType ) {
					case SQLT_TIMESTAMP:
						aField.zNkw = lLM.kTimeStamp;
						break;
					case SQLT_TIMESTAMP_TZ:
						aField.zNkw = lLM.kTimeStampTZ;
						break;
					case SQLT_INTERVAL_YM:
						aField.zNkw = lLM.kIntervalYM;
						break;
					case SQLT_INTERVAL_DS:
						aField.zNkw = lLM.kIntervalDS;
						break;
					case SQLT_TIMESTAMP_LTZ:
						aField.zNkw = lLM.kTimeStampLTZ;
						break;
					}
					aField.XNkC = (UInt16)IntPtr.Size ;
					break ;
				// Both binary float kinds report kFloat with fixed length 38, KNkh 127 and 8
				// bytes; only rNkE tells them apart.
				case SQLT_IBFLOAT :
					aField.zNkw = lLM.kFloat;
					aField.rNkE = lLM.kBinaryFloat;
					aField.XNkC = 8;
					aField.tNku = 38;
					aField.KNkh = 127;
					break ;
				case SQLT_IBDOUBLE :
					aField.zNkw = lLM.kFloat;
					aField.rNkE = lLM.kBinaryDouble;
					aField.XNkC = 8;
					aField.tNku = 38;
					aField.KNkh = 127;
					break ;
				// Unlisted data types leave zNkw, XNkC and tNku as aField already held them.
				default :
					break ;
				}
			
				// get attribute OCI_ATTR_IS_NULL
				LorlaRel.RENNORIX.__Global.CheckOciError( 
					LorlaRel.RENNORIX.__Global.lbD(
						pDescribe ,
						OCI_DTYPE_PARAM ,
						pTemp ,
						0 ,
						OCI_ATTR_IS_NULL ,
						errorHandle
					), errorHandle, unicode 
				) ;
				isNull = (Byte)Marshal.ReadInt32( pTemp ) ;

				// setup other field parameters
				aField.iNkq = aListIndex + 1 ;
				aField.ENks = fieldName ;
				// ANkH and MNkp keep the raw OCI type and size, while xNk7 and DNkx get precision
				// and scale after the NUMBER adjustments.
				aField.ANkH = dataType ;
				aField.MNkp = dataSize ;
				aField.xNk7 = precision ;
				aField.DNkx = scale ;
				// True only for columns whose OCI_ATTR_IS_NULL is 0 and whose name is not ROWID; a
				// nullable column or one called ROWID gives false.
				aField.XNkG = ( isNull == 0 ) && ( aField.ENks != "ROWID" ) ;
			}
			finally
			{
				// free temporary OCIParam
				Marshal.FreeHGlobal( pTemp ) ;
			}

			return true ;
		}

		// Change current user.
		public void SetSchema(
								  string aName
							  ) {
			// An empty name leaves the session schema unchanged.
			if ( LorlaRel.RTL.__Global.IsStringEmpty( aName ) )
				return ;

			// The trimmed name must be a letter followed by letters, digits, _, $ or #, or a
			// double-quoted run with no inner quote; anything else, e.g. "a b" or "x;y", is
			// ignored without error.
			if ( !System.Text.RegularExpressions.Regex.IsMatch(
					aName.Trim(),
					"^(\\p{L}[\\p{L}\\p{N}_$#]*|\"[^\"]+\")$"
				 ) )
				return ;

			// Skipped when the name equals User; the comparison is case-sensitive, so "hr" against
			// "HR" still runs the statement.
			if ( User != aName ) {
				try {
					// Any exception from building or running the statement is caught and dropped,
					// so a rejected schema does not stop Open.
					jLj query = Query( "ALTER SESSION SET CURRENT_SCHEMA = " + aName ) ;
					try {
						// iNk1 runs the statement with 1, and its result is checked against the
						// query's own LNkz; the finally block frees the query either way.
						LorlaRel.RENNORIX.__Global.CheckOciError( query.iNk1( 1 ), query.LNkz, unicode ) ;
					}
					finally {
						object obj = query ;
						LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
					}
				}
				catch( System.Exception ) {
					// do nothing
				}
			}
		}

		 // Start Oracle transaction.
		public void StartTransaction() {
			// KbE fills transactionHandle, which is then stored under OCI_ATTR_TRANS on the
			// service context before QVA is called with 30 and OCI_TRANS_NEW. inTransaction is set
			// only after all three calls pass, and serviceHandle must already exist from Open.
			LorlaRel.RENNORIX.__Global.CheckOciError( 
				LorlaRel.RENNORIX.__Global.KbE(
					envHandle ,
					ref  transactionHandle ,
					OCI_HTYPE_TRANS ,
					0 ,
					0
				), errorHandle, unicode 
			) ;

			LorlaRel.RENNORIX.__Global.CheckOciError( 
				LorlaRel.RENNORIX.__Global.ybG(
					serviceHandle ,
					OCI_HTYPE_SVCCTX ,
					transactionHandle , 0 ,
					OCI_ATTR_TRANS ,
					errorHandle
				), errorHandle, unicode 
			) ;

			LorlaRel.RENNORIX.__Global.CheckOciError( 
				LorlaRel.RENNORIX.__Global.QVA(
					serviceHandle ,
					errorHandle , 
					30 ,
					OCI_TRANS_NEW
				), errorHandle, unicode 
			) ;

			inTransaction = true ;
		}

		// Commit Oracle transaction.
		public void CommitTransaction() {
			// After KVb with flags 0, releaseTransaction detaches and frees the handle, and
			// inTransaction goes false so later queries no longer clear YNqX.
			LorlaRel.RENNORIX.__Global.CheckOciError( 
				LorlaRel.RENNORIX.__Global.KVb(
					serviceHandle ,
					errorHandle ,
					0u
				), errorHandle, unicode
			) ;

			releaseTransaction() ;
			inTransaction = false ;
		}

		// Abort Oracle transaction.
		public void AbortTransaction() {
			// Same sequence as CommitTransaction, with kVg in place of KVb.
			LorlaRel.RENNORIX.__Global.CheckOciError( 
				LorlaRel.RENNORIX.__Global.kVg(
					serviceHandle ,
					errorHandle ,
					0u
				), errorHandle, unicode
			) ;
			releaseTransaction() ;

			inTransaction = false ;
		}

		/// <summary>
		/// Get a meta-object class (metaclass) descibing qualities of
		/// an instances class.
		/// </summary>
		/// <returns> meta-object class (metaclass) descibing qualities of
		/// an instances class.</returns>
		public new class MetaClass : LorlaRel.RENNORIX.DRAROVEL_AnyConnection.MetaClass
			{

				/// <summary>
				/// Return a meta-object class (metaclass) of an instances class.
				/// </summary>
				/// <returns>a meta-object class (metaclass) of an instances class.</returns>
				public static readonly MetaClass Instance;
				protected internal MetaClass()
					: base()
				{

				}
				/// <summary>
				/// The single shared Instance is built once by the static constructor.
				/// </summary>
				static MetaClass()
				{
					Instance = new MetaClass();
				}
				/// <summary>
				/// Return actual type of an instance class.
				/// </summary>
				/// <returns>actual type of an instance class</returns>
				public override Type ActualType()
				{

					return typeof(OciConnection);
				}
				/// <summary>
				/// See DRAROVEL_MetaClass.CreateClass
				/// </summary>
				override public object @new()
				{

					// Returns a fresh, unopened connection with default settings.
					return new OciConnection( );
				}
			}

		/// <summary>
		/// Retrieve a meta-object class (metaclass) of an instances class.
		/// </summary>
		/// <returns> a meta-object class (metaclass) of an instances class</returns>
		override public global::LorlaRel.RENNORIX.DRAROVEL_AnyConnection.MetaClass GetMetaClass()
		{

			// Every instance returns the same shared MetaClass.Instance.
			return MetaClass.Instance;
		}
	}

	#pragma warning restore 1591
}
