/*
 * Implements the database provider over the OCI client library: InitializeProvider loads oci.dll
 * and maps its entry points into __Global function pointers, and sqlConnect obtains a
 * TOCI_Connection from the shared connection pool. Reads go through numbered cursors, each holding
 * one TOCI_Command whose result set is fetched row by row, with cached column indices for the
 * identifier, geometry, shape type and extent columns. Writes go through three table slots in
 * FTables, each a prepared TOCI_Command whose bound parameters hold a batch of FDMLSize rows;
 * values go into row FDMLIndex, and the batch is executed when it fills or when the slot is
 * closed. The expected write order is open, create parameters, set values, then post or exec, then
 * close; doDestroy closes cursors, disconnects and unloads the library.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Markup;
using LorlaRel.RTL;

#pragma warning disable 1591
namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Provider built on DRAROVEL_DbAbstract; every SQL call casts FConnection to TOCI_Connection
	/// and the cursor or table objects to TOCI_Command, so those members must hold those types once
	/// connected.
	/// </summary>
	public class DRAROVEL_DbOci : DRAROVEL_DbAbstract
	{
		/// <summary>
		/// Code page of UTF-8, in which field values are handed on.
		/// </summary>
		private const int CP_UTF8 = 65001 ;

		/// <summary>
		/// State kept for one read cursor; the cursor number is its index in FCursors.
		/// </summary>
		public struct T_cursorDBOci
		{
			/// <summary>
			/// Marks a slot opened by cursorOpen; cursorClose trims trailing slots whose flag is
			/// false.
			/// </summary>
			public System.Boolean curInUse;
			/// <summary>
			/// Query text last opened on this cursor, compared by sqlQueryOpen to decide whether
			/// the command can be rewound instead of rebuilt; emptied on close or reset so no later
			/// query matches it.
			/// </summary>
			public System.String oldQuery;
			/// <summary>
			/// Column index cached on first use by the matching getter and reset to -1 by
			/// sqlQueryOpen; -1 means not yet looked up, and while an index is cached the field
			/// name passed to the getter is ignored.
			/// </summary>
			public Int32 fColUid;
			public Int32 fColGeom;
			public Int32 fColShpType;
			public Int32 fColXmin;
			public Int32 fColYmin;
			//cursor specific for unit
			public Object FOCICommand;
			/// <summary>
			/// Status code from the last Execute or Fetch on this cursor's command; reset to 0 when
			/// the command is freed.
			/// </summary>
			public Int32 FOCIStatus;
		}

		/// <summary>
		/// Cursor slots indexed by cursor number; cursorOpen grows the array to fit the requested
		/// number, and cursorClose shrinks it from the end.
		/// </summary>
		internal T_cursorDBOci[] FCursors;
		/// <summary>
		/// Holds a TOCI_Command per table id (0 to 2), or null when the slot is not prepared.
		/// </summary>
		internal Object FConnection;
		internal Object[] FTables;
		/// <summary>
		/// Buffer reused by both sqlQueryGetGeomPtr overloads; each call resizes it to the blob
		/// length and returns it (or wraps it), so a later call can overwrite what an earlier
		/// caller received.
		/// </summary>
		internal Byte[] FGeomBuffer;

		/// <summary>
		/// FLibHandle is non-zero only while the library is loaded; FLibLoaded tells
		/// FinalizeProvider whether freeOciLibrary needs calling.
		/// </summary>
		internal IntPtr FLibHandle; // External library handle
		internal Boolean FLibLoaded;

		/// <summary>
		/// Loads the named library and resolves each OCI entry point used by the connection and
		/// command classes into the matching __Global function pointer field, shared by all code
		/// reading those fields.
		/// </summary>
		internal void loadOciLibrary( System.String _name )
		{
			// Cleared first so a failed load leaves the instance marked as not loaded.
			FLibLoaded = false;

			FLibHandle = __Global.LoadLibraryWithinHinstance( _name );
			// A zero handle means the load failed; the exception carries the library name and the
			// system error text.
			if ( FLibHandle == (IntPtr)0 )
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEMAPPING ), _name + "\r\n" +
										  __Global.SystemErrorMessage(), 0 );
			// Set as soon as a handle exists, before the entry points are mapped, so
			// FinalizeProvider frees the handle even if mapping goes wrong.
			FLibLoaded = true;

			// mapProc stores whatever the lookup returns without checking it, so an export missing
			// from the loaded library leaves its pointer at that lookup result.
			mapProc( ref __Global.pOCIEnvCreate, "OCIEnvCreate" );
			mapProc( ref __Global.pOCIEnvNlsCreate, "OCIEnvNlsCreate" );
			mapProc( ref __Global.pOCIHandleAlloc, "OCIHandleAlloc" );
			mapProc( ref __Global.pOCIHandleFree, "OCIHandleFree" );
			mapProc( ref __Global.pOCIErrorGet, "OCIErrorGet" );
			mapProc( ref __Global.pOCIServerAttach, "OCIServerAttach" );
			mapProc( ref __Global.pOCIAttrSet, "OCIAttrSet" );
			mapProc( ref __Global.pOCISessionBegin, "OCISessionBegin" );
			mapProc( ref __Global.pOCISessionEnd, "OCISessionEnd" );
			mapProc( ref __Global.pOCIServerDetach, "OCIServerDetach" );
			mapProc( ref __Global.pOCIServerVersion, "OCIServerVersion" );
			mapProc( ref __Global.pOCIDescribeAny, "OCIDescribeAny" );
			mapProc( ref __Global.pOCIAttrGet, "OCIAttrGet" );

			mapProc( ref __Global.pOCIObjectPin, "OCIObjectPin" );

			mapProc( ref __Global.pOCIParamGet, "OCIParamGet" );
			mapProc( ref __Global.pOCIStmtPrepare, "OCIStmtPrepare" );
			mapProc( ref __Global.pOCIStmtExecute, "OCIStmtExecute" );
			mapProc( ref __Global.pOCIStmtFetch2, "OCIStmtFetch2" );
			mapProc( ref __Global.pOCIStmtFetch, "OCIStmtFetch" );
			mapProc( ref __Global.pOCIDefineByPos, "OCIDefineByPos" );
			mapProc( ref __Global.pOCIDefineArrayOfStruct, "OCIDefineArrayOfStruct" );
			mapProc( ref __Global.pOCIDefineObject, "OCIDefineObject" );

			mapProc( ref __Global.pOCINumberToInt, "OCINumberToInt" );
			mapProc( ref __Global.pOCINumberToReal, "OCINumberToReal" );
			mapProc( ref __Global.pOCIDescriptorAlloc, "OCIDescriptorAlloc" );
			mapProc( ref __Global.pOCIDescriptorFree, "OCIDescriptorFree" );

			mapProc( ref __Global.pOCILobLocatorIsInit, "OCILobLocatorIsInit" );
			mapProc( ref __Global.pOCILobGetLength, "OCILobGetLength" );
			mapProc( ref __Global.pOCILobRead, "OCILobRead" );

			mapProc( ref __Global.pOCICollSize, "OCICollSize" );

			mapProc( ref __Global.pOCICollGetElem, "OCICollGetElem" );

			mapProc( ref __Global.pOCICollTrim, "OCICollTrim" );
			mapProc( ref __Global.pOCICollAppend, "OCICollAppend" );

			mapProc( ref __Global.pOCIBindArrayOfStruct, "OCIBindArrayOfStruct" );
			mapProc( ref __Global.pOCIBindByName, "OCIBindByName" );

			mapProc( ref __Global.pOCINumberFromInt, "OCINumberFromInt" );
			mapProc( ref __Global.pOCINumberFromReal, "OCINumberFromReal" );
			mapProc( ref __Global.pOCIObjectNew, "OCIObjectNew" );
			mapProc( ref __Global.pOCIBindObject, "OCIBindObject" );
			mapProc( ref __Global.pOCIObjectFree, "OCIObjectFree" );

			mapProc( ref __Global.pOCITransStart, "OCITransStart" );
			mapProc( ref __Global.pOCITransCommit, "OCITransCommit" );
			mapProc( ref __Global.pOCITransRollback, "OCITransRollback" );

			mapProc( ref __Global.pOCILobTrim, "OCILobTrim" );
			mapProc( ref __Global.pOCILobWrite, "OCILobWrite" );
		}

		/// <summary>
		/// Releases the handle at most once: the handle is zeroed after freeing, so a repeated call
		/// only clears FLibLoaded.
		/// </summary>
		internal void freeOciLibrary()
		{
			if( FLibHandle != (IntPtr)0 )
			{
				LorlaRel.RTL.__Global.FreeLibrary( FLibHandle );
				FLibHandle = (IntPtr)0;
			}
			FLibLoaded = false;
		}


		/// <summary>
		/// Any earlier connection, cursors and table commands are released first. With an "OCI"
		/// parameter of the form user/password@alias, the part before '@' is split on '/' into user
		/// name and password and the part after '@' is the alias; without it, User_Name, Password
		/// and Database are read separately. Either way Schema and the full parameter list go to
		/// OpenAny.
		/// </summary>
		public override void sqlConnect( String _folder, TStrings _sqlParameters )
	{
		sqlDisconnect();

		System.String ocistr = _sqlParameters.get_Values("OCI");
		if (!LorlaRel.RTL.__Global.IsStringEmpty(ocistr))
		{
			DRAROVEL_Tokenizer tokz;
			System.String USER_NAME = "";
			System.String PASSWORD = "";
			System.String ALIAS_NAME = "";
			tokz = new DRAROVEL_Tokenizer();
			try
			{
				Int32 i;
			   // Worked case: for "usr/pwd@db" the text before '@' is "usr/pwd", giving user "usr"
			   // and password "pwd", and the text after '@' is "db". A tokenizer result with one
			   // token leaves the password empty.
			   i = LorlaRel.RTL.__Global.Pos( "@" , ocistr );
			   tokz.Execute( LorlaRel.RTL.__Global.Copy( ocistr , 0 , i - 0 ) , new Char[]{'/'} );
			   if( tokz.Result.Count > 0 )
			   {
				   USER_NAME = tokz.Result[0];
			   }
			   if( tokz.Result.Count > 1 )
			   {
				   PASSWORD  = tokz.Result[1];
			   }

			   ALIAS_NAME = LorlaRel.RTL.__Global.Copy( ocistr , i + 1 , ( ocistr != null ? ocistr.Length : 0 ) - i );
				  FConnection = __Global.SharedConnections().OpenAny(USER_NAME, PASSWORD, ALIAS_NAME, _sqlParameters.get_Values("Schema"), _sqlParameters, TOCI_Connection.MetaClass.Instance);
			}
			finally
			{
				// The tokenizer is freed in the finally block so it is released even when OpenAny
				// throws.
				Object __temp_object0 = tokz;
				LorlaRel.RTL.__Global.FreeObject( ref __temp_object0 );
				tokz = (DRAROVEL_Tokenizer)__temp_object0;
			}
		}
		else
		{
			FConnection = __Global.SharedConnections().OpenAny(_sqlParameters.get_Values("User_Name"), _sqlParameters.get_Values("Password"), _sqlParameters.get_Values("Database"), _sqlParameters.get_Values("Schema"), _sqlParameters, TOCI_Connection.MetaClass.Instance);
		}
	}

		/// <summary>
		/// Closes every cursor from the last slot down to 0, then the three table slots (flushing
		/// any pending batch rows), before returning the connection to the shared pool; the
		/// commands must be released before the connection they use.
		/// </summary>
		public override void sqlDisconnect()
		{
			Int32 curstart;
			Int32 curstop;

			// Counting down keeps the loop bounds valid; sqlQueryClose does not resize FCursors,
			// so all slots are visited.
			for( curstart = (FCursors != null ? FCursors.Length : 0) - 1, curstop = 0; curstart >= curstop; curstart-- )
			{
				sqlQueryClose(curstart);
			}

			// Bounds 0 to 2 match the three FTables slots made by the constructor.
			for( curstart = 0, curstop = 2; curstart <= curstop; curstart++ )
			{
				sqlTableClose(curstart);
			}

			__Global.SharedConnections().CloseAny( FConnection as TOCI_Connection );
			FConnection = null;
		}

		/// <summary>
		/// Each Start/Commit pair below acts only when its own option is set, so with the option
		/// off, changes go through without an explicit transaction from this class.
		/// </summary>
		public override void sqlTransactUpdateStart()
		{
			if( options.UpdateTransact )
				( FConnection as TOCI_Connection ).StartTransaction();
		}

		public override void sqlTransactUpdateCommit()
		{
			if( options.UpdateTransact )
				( FConnection as TOCI_Connection ).Commit();
		}

		public override void sqlTransactGlobalUpdateStart()
		{
			if( options.GlobalUpdateTransact )
				( FConnection as TOCI_Connection ).StartTransaction();
		}

		public override void sqlTransactGlobalUpdateCommit()
		{
			if( options.GlobalUpdateTransact )
				( FConnection as TOCI_Connection ).Commit();
		}

		public override void sqlTransactRestructStart()
		{
			if( options.RestructTransact )
				( FConnection as TOCI_Connection ).StartTransaction();
		}

		public override void sqlTransactRestructCommit()
		{
			if( options.RestructTransact )
				( FConnection as TOCI_Connection ).Commit();
		}

		/// <summary>
		/// Unlike the start and commit calls, rollback is not gated by any option.
		/// </summary>
		public override void sqlTransactRollback()
		{
			( FConnection as TOCI_Connection ).Rollback();
		}


		/// <summary>
		/// Frees the cursor's command and clears its status and remembered query; a cursor without
		/// a command is left as it is. Cached column indices stay until the next sqlQueryOpen
		/// resets them.
		/// </summary>
		public override void sqlQueryClose( Int32 _cursor )
		{
			if( FCursors[_cursor].FOCICommand != null )
			{
				LorlaRel.RTL.__Global.FreeObject( ref FCursors[_cursor].FOCICommand );
				FCursors[_cursor].FOCIStatus = 0;
				FCursors[_cursor].oldQuery = "";
			}
		}

		/// <summary>
		/// Before freeing a table command, any rows already placed in its batch (FDMLIndex &gt; 0)
		/// are executed so they are not lost; an error from that execution is swallowed so the slot
		/// is still released.
		/// </summary>
		public override void sqlTableClose( Int32 _id )
		{
			if( FTables[_id] != null )
			{
				var cmd = ( FTables[_id] as TOCI_Command );
				if( cmd.FDMLIndex > 0 )
				{
					try
					{
						__Global.CheckOciError(cmd.Execute(cmd.FDMLIndex), cmd.hError, cmd.FConnection.FIsUnicode);
					}
					catch (Exception)
					{
						;
					}
					// Resetting the row count means the batch is not sent again.
					cmd.FDMLIndex = 0;
				}
				Object __temp_object1 = FTables[_id];
				LorlaRel.RTL.__Global.FreeObject( ref __temp_object1 );
				FTables[_id] = __temp_object1;
				FTables[_id] = null;
			}
		}

		/// <summary>
		/// Counts one finished row; when the count reaches FDMLSize the whole batch is executed and
		/// the count restarts. Example: with FDMLSize 1 (as set by sqlTableOpenRead/Write) every
		/// post executes one row at once. Outside batch mode the slot is then closed, so the next
		/// write must prepare it again.
		/// </summary>
		public override void sqlTablePost( Int32 _id )
		{
			if( FTables[_id] != null )
			{
				var cmd = ( FTables[_id] as TOCI_Command );
				cmd.FDMLIndex = cmd.FDMLIndex + 1;
				if( cmd.FDMLIndex == cmd.FDMLSize )
				{
					if( FOnSQLExecute != null )
						FOnSQLExecute( " Post table " + LorlaRel.RTL.__Global.IntToStr( _id ) );
					__Global.CheckOciError(cmd.Execute(cmd.FDMLSize), cmd.hError, cmd.FConnection.FIsUnicode);
					cmd.FDMLIndex = 0;
					if( !this.InBatchMode )
						this.sqlTableClose( _id );
				}
			}
		}

		/// <summary>
		/// Same batching as sqlTablePost, but the slot stays prepared after executing, so the same
		/// command can take further rows.
		/// </summary>
		public override void sqlTableExec( Int32 _id )
		{
			if( FTables[_id] != null )
			{
				var cmd = ( FTables[_id] as TOCI_Command );
				cmd.FDMLIndex = cmd.FDMLIndex + 1;
				if( cmd.FDMLIndex == cmd.FDMLSize )
				{
					if( FOnSQLExecute != null )
						FOnSQLExecute( " Execute table " + LorlaRel.RTL.__Global.IntToStr( _id ) );
					__Global.CheckOciError(cmd.Execute(cmd.FDMLSize), cmd.hError, cmd.FConnection.FIsUnicode);
					cmd.FDMLIndex = 0;
				}
			}
		}

		/// <summary>
		/// The command is created only if the slot is empty; an already-prepared slot keeps its
		/// existing statement and the new query text is only reported to FOnSQLExecute.
		/// </summary>
		public override void sqlTableOpenRead( Int32 _id, System.String _query )
		{
			if( FOnSQLExecute != null )
				FOnSQLExecute( _query );

			if( FTables[_id] == null )
			{
				// FDMLSize 1 makes each row execute on its own in sqlTablePost and sqlTableExec.
				FTables[_id] = ( FConnection as TOCI_Connection ).CreateCommand( _query );
				( FTables[_id] as TOCI_Command ).FDMLSize = 1;
			}
		}

		public override void sqlTableOpenWrite( Int32 _id, System.String _query )
		{
			if( FOnSQLExecute != null )
				FOnSQLExecute( _query );

			if( FTables[_id] == null )
			{
				FTables[_id] = ( FConnection as TOCI_Connection ).CreateCommand( _query );
				( FTables[_id] as TOCI_Command ).FDMLSize = 1;
			}
		}

		/// <summary>
		/// Unlike the open methods, this leaves FDMLSize at whatever CreateCommand set.
		/// </summary>
		public override void sqlTableAppend( Int32 _id, System.String _query )
		{
			if( FOnSQLExecute != null )
				FOnSQLExecute( _query );

			if( FTables[_id] == null )
				FTables[_id] = ( FConnection as TOCI_Connection ).CreateCommand( _query );
		}

		public override Boolean sqlTablePrepared( Int32 _id )
		{
			Boolean ret;
			 ret = ( FTables[_id] != null ) ;
			return ret;
		}

		/// <summary>
		/// Rewinds rather than rebuilds when FReuseQuery is on and the text matches the cursor's
		/// last query; if the rewind throws, the cursor is closed and the query is run anew.
		/// Otherwise the command is executed, the first fetch is made, and the cached column
		/// indices are reset so the geometry getters look them up again.
		/// </summary>
		public override void sqlQueryOpen( System.String _query, Int32 _cursor )
		{
			if( FCursors[_cursor].FOCICommand != null )
			{
				if( FReuseQuery && FCursors[_cursor].oldQuery == _query )
				{
					try
					{
						sqlQueryMoveFirst( _cursor );
						return;
					}
					catch (Exception)
					{
						sqlQueryClose( _cursor );
					}
				}
				else
					sqlQueryClose( _cursor );
			}

			if( FOnSQLExecute != null )
				FOnSQLExecute( _query );

			TOCI_Connection u = FConnection as TOCI_Connection;
			FCursors[_cursor].FOCICommand = u.CreateCommand( _query );

			var cmd = ( FCursors[_cursor].FOCICommand as TOCI_Command );
			// A non-zero status is passed to CheckOciError to report the error; the finally block
			// frees the command whether or not that call throws.
			FCursors[_cursor].FOCIStatus = cmd.Execute( 0 );
			if( FCursors[_cursor].FOCIStatus != 0 )
			{
				try
				{
					__Global.CheckOciError(FCursors[_cursor].FOCIStatus, cmd.hError, cmd.FConnection.FIsUnicode);
				}
				finally
				{
					sqlQueryClose( _cursor );
				}
			}

			cmd = ( FCursors[_cursor].FOCICommand as TOCI_Command );
			// Reads the command back from the slot rather than reusing cmd, since sqlQueryClose
			// may have emptied the slot.
			FCursors[_cursor].FOCIStatus = cmd.Fetch( cmd.FFetchRows, 2 );

			FCursors[_cursor].oldQuery = _query;
			FCursors[_cursor].fColUid = -1;
			FCursors[_cursor].fColGeom = -1;
			FCursors[_cursor].fColShpType = -1;
			FCursors[_cursor].fColXmin = -1;
			FCursors[_cursor].fColYmin = -1;
		}

		/// <summary>
		/// Clearing the remembered text forces the next sqlQueryOpen to rebuild the command even
		/// for identical SQL.
		/// </summary>
		public override void sqlQueryReset( Int32 _cursor )
		{
			FCursors[_cursor].oldQuery = "";
		}

		/// <summary>
		/// Runs a one-off statement on a temporary command, executed with an argument of 1, and
		/// frees that command in the finally block even when the error check throws.
		/// </summary>
		public override void sqlExec( System.String _command )
		{
			if( FOnSQLExecute != null )
				FOnSQLExecute( _command );

			var cmd = ( FConnection as TOCI_Connection ).CreateCommand( _command );
			try
			{
				__Global.CheckOciError(cmd.Execute(1), cmd.hError, cmd.FConnection.FIsUnicode);
			}
			finally
			{
				Object __temp_object2 = cmd;
				LorlaRel.RTL.__Global.FreeObject( ref __temp_object2 );
				cmd = (TOCI_Command)__temp_object2;
			}
		}

		/// <summary>
		/// Resets the command's record position, fetched-row count and end flag, then fetches again
		/// with a different second argument from sqlQueryMoveNext, so reading restarts from the
		/// first row.
		/// </summary>
		public override void sqlQueryMoveFirst( Int32 _cursor )
		{
			if( FCursors[_cursor].FOCICommand == null )
				return;

			var cmd = ( FCursors[_cursor].FOCICommand as TOCI_Command );
			cmd.FRecordIdx = -1;
			cmd.FLastFetched = 0;
			cmd.FEof = false;
			FCursors[_cursor].FOCIStatus = cmd.Fetch( cmd.FFetchRows, 4 );
		}

		public override void sqlQueryMoveNext( Int32 _cursor )
		{
			if( FCursors[_cursor].FOCICommand == null )
				return;

			var cmd = ( FCursors[_cursor].FOCICommand as TOCI_Command );
			FCursors[_cursor].FOCIStatus = cmd.Fetch( cmd.FFetchRows, 2 );
		}

		/// <summary>
		/// A cursor with no command counts as at end, so read loops stop on closed cursors.
		/// </summary>
		public override Boolean sqlQueryEof( Int32 _cursor )
		{
			Boolean ret;
			if( FCursors[_cursor].FOCICommand != null )
			{
				var cmd = ( FCursors[_cursor].FOCICommand as TOCI_Command );
				ret = cmd.FEof;
			}
			else
				ret = true;
			return ret;
		}

		/// <summary>
		/// Table slots are write targets here and never report end of data.
		/// </summary>
		public override Boolean sqlTableEof( Int32 _id )
		{
			Boolean ret;
			 ret = false;
			return ret;
		}

		public override Int32 sqlQueryGetFieldIndex( System.String _name, Int32 _cursor )
		{
			Int32 ret;
			if( FCursors[_cursor].FOCICommand != null )
			{
				var cmd = ( FCursors[_cursor].FOCICommand as TOCI_Command );
				ret = cmd.GetFieldIndex( _name );
			}
			else
				ret = -1;
			return ret;
		}


		/// <summary>
		/// Looks the column up by name on every call; unknown names or closed cursors return
		/// Unassigned rather than throwing. Values are read with iCodePage and handed on in UTF-8.
		/// </summary>
		public override Object sqlQueryGetField( System.String _name, Int32 _cursor )
		{
			Int32 i;
			 i = sqlQueryGetFieldIndex( _name, _cursor );
			Object ret;
			if( i > -1 && FCursors[_cursor].FOCICommand != null )
			{
				var cmd = ( FCursors[_cursor].FOCICommand as TOCI_Command );
				ret = cmd.FieldValue(i, iCodePage, CP_UTF8);
			}
			else
				ret = LorlaRel.RTL.__Global.Unassigned();
			return ret;
		}

		public override Object sqlQueryGetFieldById( Int32 _id, Int32 _cursor )
		{
			Object ret;
			if( FCursors[_cursor].FOCICommand != null )
			{
				var cmd = ( FCursors[_cursor].FOCICommand as TOCI_Command );
				ret = cmd.FieldValue(_id, iCodePage, CP_UTF8);
			}
			else
				ret = LorlaRel.RTL.__Global.Unassigned();
			return ret;
		}

		/// <summary>
		/// Returns Unassigned for an empty name or an unprepared slot; otherwise reads a field
		/// value from the table's command.
		/// </summary>
		public override Object sqlTableGetField( Int32 _id, System.String _name )
		{
			Object ret;
			ret = LorlaRel.RTL.__Global.Unassigned();

			if( LorlaRel.RTL.__Global.IsStringEmpty( _name ) || FTables[_id] == null )
				return ret;

			var cmd = ( FTables[_id] as TOCI_Command );
			ret = cmd.FieldValue(_id, iCodePage, CP_UTF8);

			return ret;
		}

		/// <summary>
		/// Reads back the value held for the current batch row (FDMLIndex) of the named parameter,
		/// using a getter chosen by the parameter's declared data type. The name is passed through
		/// safeParam before lookup, whereas sqlTableCreateParam stores its name unchanged.
		/// </summary>
		public override Object sqlTableGetParam( Int32 _id, System.String _name )
		{
			Int32 num;
			TParamDesc Fld;
			Object ret;
			ret = LorlaRel.RTL.__Global.Unassigned();

			if( LorlaRel.RTL.__Global.IsStringEmpty( _name ) || FTables[_id] == null )
				return ret;

			Fld = null;

			var cmd = ( FTables[_id] as TOCI_Command );
			num = cmd.GetParamIndex( (System.String)safeParam( _name ) );
			if (num > -1)
				Fld = cmd.FParams[num] as TParamDesc;

			if (Fld == null)
				return ret;

			switch( Fld.FDataType )
			{
				case DRAROVEL_DataType.String:
					ret = Fld.GetString(cmd.FDMLIndex);
					break;
				case DRAROVEL_DataType.Boolean:
					ret = Fld.GetBoolean(cmd.FDMLIndex);
					break;
				case DRAROVEL_DataType.SmallInt:
					ret = Fld.GetSmallInt(cmd.FDMLIndex);
					break;
				case DRAROVEL_DataType.Integer:
					ret = Fld.GetInteger(cmd.FDMLIndex);
					break;
				case DRAROVEL_DataType.LargeInt:
					ret = Fld.GetLargeInt(cmd.FDMLIndex);
					break;
				case DRAROVEL_DataType.Float:
					ret = Fld.GetFloat(cmd.FDMLIndex);
					break;
				case DRAROVEL_DataType.DateTime:
					ret = Fld.GetDatTime(cmd.FDMLIndex);
					break;
				// Types without a getter here (for example Blob and Object) read back as
				// Unassigned.
				default:
					ret = LorlaRel.RTL.__Global.Unassigned();
					break;
			}

			return ret;
		}

		/// <summary>
		/// Writes _val into the current batch row of the named parameter, converting it to the
		/// parameter's declared data type. A value of variant type Nothing marks that row as null;
		/// Unknown, Blob and Object parameters are left untouched (blobs and geometry go through
		/// sqlTableSetGeometry).
		/// </summary>
		public override void sqlTableSetField( Int32 _id, System.String _name, Object _val, Int32 _defSize )
		{
			Int32 num;
			TParamDesc Fld = null;

			if( LorlaRel.RTL.__Global.IsStringEmpty( _name ) || FTables[_id] == null )
				return;

			var cmd = ( FTables[_id] as TOCI_Command );
			num = cmd.GetParamIndex(safeParam(_name));
			if (num > -1)
				Fld = cmd.FParams[num] as TParamDesc;

			if (Fld == null)
			return;

			if (__Global.GetVariantType(_val) == DRAROVEL_VariantType.Nothing)
			{
				Fld.SetNull(cmd.FDMLIndex, true);
				return;
			}
			switch( Fld.FDataType )
			{
				case DRAROVEL_DataType.Unknown:
					break;
				case DRAROVEL_DataType.String:
					Fld.SetString(cmd.FDMLIndex, LorlaRel.RTL.__Global.VarToString(_val), CP_UTF8 );
					break;
				case DRAROVEL_DataType.Boolean:
					Fld.SetBoolean(cmd.FDMLIndex, LorlaRel.RTL.__Global.VarToBoolean(_val));
					break;
				case DRAROVEL_DataType.SmallInt:
					// The cast keeps only the low 16 bits: for example 70000 is stored as 4464.
					Fld.SetSmallInt(cmd.FDMLIndex, (short)LorlaRel.RTL.__Global.VarToInt32(_val));
					break;
				case DRAROVEL_DataType.Integer:
					Fld.SetInteger(cmd.FDMLIndex, LorlaRel.RTL.__Global.VarToInt32(_val));
					break;
				case DRAROVEL_DataType.LargeInt:
					Fld.SetLargeInt(cmd.FDMLIndex, LorlaRel.RTL.__Global.VarToInt64(_val));
					break;
				case DRAROVEL_DataType.Float:
					Fld.SetFloat(cmd.FDMLIndex, LorlaRel.RTL.__Global.VarToDouble(_val));
					break;
				case DRAROVEL_DataType.DateTime:
					Fld.SetDatTime(cmd.FDMLIndex, LorlaRel.RTL.__Global.VarToDateTime(_val));
					break;
				case DRAROVEL_DataType.Blob:
					break;
				case DRAROVEL_DataType.Object:
					break;
			}
		}

		/// <summary>
		/// _rebindFields is not consulted; _field is the index from sqlBindField and is read
		/// directly from the current row, or Unassigned at end of data.
		/// </summary>
		public override Object sqlGetBindedField( Int32 _field, Boolean _rebindFields, Int32 _cursor )
		{
			Object ret;
			if( sqlQueryEof( _cursor ) )
				ret = LorlaRel.RTL.__Global.Unassigned();
			else
				ret = sqlQueryGetFieldById( _field, _cursor );
			return ret;
		}

		/// <summary>
		/// Reports each column of the query currently open on cursor 0 through _addFieldEvent, so a
		/// query must be open there first. Fixed and variable character, binary and number columns
		/// are reported as Number with their length and scale, binary float and double as Float,
		/// date types as Date with zero size, and CLOB, long and string types as String; other
		/// column types are skipped.
		/// </summary>
		public override void sqlQueryStructure( System.String _tableName,
											   System.String _uidName,
											   DRAROVEL_LayerAddFieldEvent _addFieldEvent )
		{
			Int32 i, cnt;

			var cmd = ( FCursors[0].FOCICommand as TOCI_Command );
			for( i = 0, cnt = cmd.FFields.Count - 1; i <= cnt; i++ )
			{
				var column = ( cmd.FFields[i] as TFieldDesc );
				switch( column.OCIType )
				{
					case __Global.SQLT_AFC:
						_addFieldEvent( _uidName, column.OCIName, DRAROVEL_FieldType.Number, column.length, column.Scale, true, 0 );
						break;
					case __Global.SQLT_AVC:
						_addFieldEvent( _uidName, column.OCIName, DRAROVEL_FieldType.Number, column.length, column.Scale, true, 0 );
						break;
					case __Global.SQLT_BIN:
						_addFieldEvent( _uidName, column.OCIName, DRAROVEL_FieldType.Number, column.length, column.Scale, true, 0 );
						break;
					case __Global.SQLT_NUM:
						_addFieldEvent( _uidName, column.OCIName, DRAROVEL_FieldType.Number, column.length, column.Scale, true, 0 );
						break;
					case __Global.SQLT_IBFLOAT:
					case __Global.SQLT_IBDOUBLE:
						_addFieldEvent( _uidName, column.OCIName, DRAROVEL_FieldType.Float, column.length, column.Scale, true, 0 );
						break;
					case __Global.SQLT_ODT:
					case __Global.SQLT_DAT:
						_addFieldEvent( _uidName, column.OCIName, DRAROVEL_FieldType.Date, 0, 0, true, 0 );
						break;
					case __Global.SQLT_CLOB:
					case __Global.SQLT_VST:
					case __Global.SQLT_CHR:
					case __Global.SQLT_STR:
					case __Global.SQLT_LNG:
						_addFieldEvent( _uidName, column.OCIName, DRAROVEL_FieldType.String, column.length, column.Scale, true, 0 );
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// Returns the cached identifier column index when one exists; before that, it does not
		/// return an index but 0 when _field is a column of the cursor and 1 when it is not.
		/// </summary>
		public override Int32 sqlQueryNameGEOUID( System.String _field, System.String _fieldEx, Int32 _cursor )
		{
			Int32 ret;
			if( FCursors[_cursor].fColUid < 0 )
			{
				Int32 i;
				 i = sqlQueryGetFieldIndex( _field, _cursor );
				if( i < 0 )
					ret = 1;
				else
					ret = 0;
			}
			else
				ret = FCursors[_cursor].fColUid;
			return ret;
		}

		/// <summary>
		/// The column index is looked up once per opened query and then reused; a null identifier
		/// is returned as -1.
		/// </summary>
		public override Object sqlQueryGetGEOUID( System.String _field, Int32 _cursor )
		{
			if( FCursors[_cursor].fColUid < 0 )
				FCursors[_cursor].fColUid = sqlQueryGetFieldIndex( _field, _cursor );
			Object ret;
			 ret = sqlQueryGetFieldById( FCursors[_cursor].fColUid, _cursor );
			if( LorlaRel.RTL.__Global.VarIsNull( ret ) )
				ret = -1;
			return ret;
		}

		/// <summary>
		/// Reads the identifier by column index directly, bypassing the cache; a null value is
		/// returned as -1.
		/// </summary>
		public override Object sqlQueryGetGEOUID( Int32 _index, Int32 _cursor )
		{
			Object ret;
			 ret = sqlQueryGetFieldById( _index, _cursor );
			if( LorlaRel.RTL.__Global.VarIsNull( ret ) )
				ret = -1;
			return ret;
		}

		/// <summary>
		/// Same cached lookup and null-to--1 rule as sqlQueryGetGEOUID, applied to the shape type
		/// column.
		/// </summary>
		public override Object sqlQueryGetSHAPETYPE( System.String _field, Int32 _cursor )
		{
			if( FCursors[_cursor].fColShpType < 0 )
				FCursors[_cursor].fColShpType = sqlQueryGetFieldIndex( _field, _cursor );
			Object ret;
			 ret = sqlQueryGetFieldById( FCursors[_cursor].fColShpType, _cursor );
			if( LorlaRel.RTL.__Global.VarIsNull( ret ) )
				ret = -1;
			return ret;
		}

		/// <summary>
		/// Cached lookup of the minimum X column; a null value is returned as -1.
		/// </summary>
		public override Object sqlQueryGetXMIN( System.String _field, Int32 _cursor )
		{
			if( FCursors[_cursor].fColXmin < 0 )
				FCursors[_cursor].fColXmin = sqlQueryGetFieldIndex( _field, _cursor );
			Object ret;
			 ret = sqlQueryGetFieldById( FCursors[_cursor].fColXmin, _cursor );
			if( LorlaRel.RTL.__Global.VarIsNull( ret ) )
				ret = -1;
			return ret;
		}

		/// <summary>
		/// Cached lookup of the minimum Y column; a null value is returned as -1.
		/// </summary>
		public override Object sqlQueryGetYMIN( System.String _field, Int32 _cursor )
		{
			if( FCursors[_cursor].fColYmin < 0 )
				FCursors[_cursor].fColYmin = sqlQueryGetFieldIndex( _field, _cursor );
			Object ret;
			 ret = sqlQueryGetFieldById( FCursors[_cursor].fColYmin, _cursor );

			if( LorlaRel.RTL.__Global.VarIsNull( ret ) )
				ret = -1;
			return ret;
		}

		/// <summary>
		/// Returns the geometry column as an ordinary field value looked up by name; _fieldEx and
		/// _forceValue are not used.
		/// </summary>
		public override Object sqlQueryGetGeomVAR( System.String _field, System.String _fieldEx, Int32 _cursor, Boolean _forceValue = false )
		{
			Object ret;

			 ret = sqlQueryGetField( _field, _cursor );

			return ret;
		}

		/// <summary>
		/// Returns a stream over the named column's content from the current row, or null when the
		/// column is unknown or the cursor has no command.
		/// </summary>
		public override System.IO.Stream sqlQueryGetBlob( System.String _name, Int32 _cursor )
		{
			Int32 i;
			 i = sqlQueryGetFieldIndex( _name, _cursor );
			System.IO.Stream ret;
			if( i > -1 && FCursors[_cursor].FOCICommand != null )
			{
				var cmd = ( FCursors[_cursor].FOCICommand as TOCI_Command );
				ret = cmd.GetBlob( i );
			}
			else
				ret = null;
			return ret;
		}

		/// <summary>
		/// Copies the geometry blob of the current row into FGeomBuffer and returns that buffer,
		/// with _size set to the blob length; an empty blob gives null and _size 0. With no command
		/// on the cursor, null is returned and _size keeps its previous value.
		/// </summary>
		public override global::System.Byte[] sqlQueryGetGeomPtr( System.String _field, Int32 _cursor, ref Int32 _size )
		{
			System.IO.Stream geostream;
			Int32 size;

			Byte[] ret = null;

			if( FCursors[_cursor].fColGeom < 0 )
				FCursors[_cursor].fColGeom = sqlQueryGetFieldIndex( _field, _cursor );
			if( FCursors[_cursor].FOCICommand != null )
			{
				var cmd = ( FCursors[_cursor].FOCICommand as TOCI_Command );
				geostream = cmd.GetBlob( FCursors[_cursor].fColGeom );

				try
				{
					 // Array.Resize leaves the array unchanged when the length already matches, so
					 // consecutive rows of equal size are read into the same array instance.
					 size = (int)geostream.Size();
					if( size > 0 )
					{
						Array.Resize( ref FGeomBuffer, size );
						geostream.ReadBuffer( ref FGeomBuffer, size );
						ret = FGeomBuffer;
					}
					else
						ret = null;

					_size = size;
				}
				finally
				{
					// The blob stream is freed in the finally block even if reading fails.
					Object __temp_object4 = geostream;
					LorlaRel.RTL.__Global.FreeObject( ref __temp_object4 );
					geostream = (System.IO.Stream)__temp_object4;
				}
			}
			return ret;
		}

		/// <summary>
		/// Same as the byte-array overload, but the column is looked up by _fieldEx when that is
		/// not empty, and the result wraps FGeomBuffer from offset 0 in a DRAROVEL_Bytes.
		/// </summary>
		public override DRAROVEL_Bytes sqlQueryGetGeomPtr( System.String _field, System.String _fieldEx, Int32 _cursor, ref Int32 _size )
		{
			System.IO.Stream geostream;
			Int32 size;

			DRAROVEL_Bytes ret = null;

			if( FCursors[_cursor].fColGeom < 0 )
			{
				if( LorlaRel.RTL.__Global.IsStringEmpty( _fieldEx ) )
					FCursors[_cursor].fColGeom = sqlQueryGetFieldIndex( _field, _cursor );
				else
					FCursors[_cursor].fColGeom = sqlQueryGetFieldIndex( _fieldEx, _cursor );
			}
			if( FCursors[_cursor].FOCICommand != null )
			{
				var cmd = ( FCursors[_cursor].FOCICommand as TOCI_Command );
				geostream = cmd.GetBlob( FCursors[_cursor].fColGeom );

				try
				{
					 size = (int)geostream.Size();
					if( size > 0 )
					{
						Array.Resize( ref FGeomBuffer, size );
						geostream.ReadBuffer( ref FGeomBuffer, size );
						ret = new DRAROVEL_Bytes( FGeomBuffer, 0 );
					}
					else
						ret = null;

					_size = size;
				}
				finally
				{
					Object __temp_object5 = geostream;
					LorlaRel.RTL.__Global.FreeObject( ref __temp_object5 );
					geostream = (System.IO.Stream)__temp_object5;
				}
			}
			return ret;
		}

		/// <summary>
		/// Returns the geometry column as a geometry object built by the command, using the cached
		/// geometry column index, or null when the cursor has no command.
		/// </summary>
		public override Object sqlQueryGetGeomObj( System.String _field, Int32 _cursor )
		{
			if( FCursors[_cursor].fColGeom < 0 )
				FCursors[_cursor].fColGeom = sqlQueryGetFieldIndex( _field, _cursor );
			Object ret;
			if( FCursors[_cursor].FOCICommand != null )
			{
				var cmd = ( FCursors[_cursor].FOCICommand as TOCI_Command );
				ret = cmd.GetGeometry( FCursors[_cursor].fColGeom );
			}
			else
				ret = null;

			return ret;
		}

		/// <summary>
		/// Stores _data as a blob in the current batch row of the named parameter; nothing happens
		/// for an empty name, an unprepared slot or an unknown parameter.
		/// </summary>
		public override void sqlTableSetGeometry( Int32 _id, System.String _name, Object _data, DRAROVEL_MemoryStream _blob )
		{
			Int32 num;
			TParamDesc Fld = null;

			if( LorlaRel.RTL.__Global.IsStringEmpty( _name ) || FTables[_id] == null )
				return;

			var cmd = ( FTables[_id] as TOCI_Command );
			num = cmd.GetParamIndex(safeParam(_name));
			if (num > -1)
				Fld = cmd.FParams[num] as TParamDesc;
			if (Fld == null)
				return;

			Fld.SetBlob(cmd.FDMLIndex, _data);
		}

		/// <summary>
		/// Stores _data as an object value, rather than a blob, in the current batch row of the
		/// named parameter.
		/// </summary>
		public override void sqlTableSetGeometry( Int32 _id, String _name, Object _data )
		{
			Int32 num;
			TParamDesc Fld = null;

			if( LorlaRel.RTL.__Global.IsStringEmpty( _name ) || FTables[_id] == null )
				return;

			var cmd = ( FTables[_id] as TOCI_Command );
			num = cmd.GetParamIndex(safeParam(_name));
			if (num > -1)
				Fld = cmd.FParams[num] as TParamDesc;
			if (Fld == null)
				return;

			Fld.SetObject(cmd.FDMLIndex, _data);
		}

		/// <inheritdoc/>
		public override void sqlTableSetBlob( Int32 _id, System.String _name, Object _data, DRAROVEL_MemoryStream _blob )
		{
			sqlTableSetGeometry( _id, _name, _data, _blob );
		}

		public override void sqlQueryUnPrepareGetGeom( Int32 _cursor )
		{

		}

		/// <summary>
		/// Binding is just the column index; callers pass it back to sqlGetBindedField.
		/// </summary>
		public override Int32 sqlBindField( System.String _field, Int32 _cursor )
		{
			Int32 ret;
			 ret = sqlQueryGetFieldIndex( _field, _cursor );
			return ret;
		}

		public override void sqlUpdateStart( Int32 _id, System.String _table )
		{

		}

		public override LorlaRel.RTL.TStringList sqlGetParams( Int32 _idx )
		{
			LorlaRel.RTL.TStringList ret = null;
			return ret;
		}

		/// <summary>
		/// Adds a parameter to the table command, sized for _size bytes per value and for the
		/// command's current FDMLSize rows, then binds it; this must follow the open call that sets
		/// FDMLSize and precede any set or post for that slot.
		/// </summary>
		public override void sqlTableCreateParam( Int32 _id, System.String _name, DRAROVEL_DataType _type, DRAROVEL_SubDataType _subtype, Int32 _size )
		{
			if( FTables[_id] == null )
				return;

			var cmd = ( FTables[_id] as TOCI_Command );

			TParamDesc Fld;
			 Fld = cmd.addParam();
			Fld.FName = _name;
			Fld.FDataType = _type;
			Fld.FBufferSize = _size;
			Fld.FDMLSize = cmd.FDMLSize;

			cmd.bindParam( Fld );
		}

		public override void sqlBuild( System.String _path, DRAROVEL_Extent _extent, DRAROVEL_ShapeType _type, System.String _storage, System.String _layerName )
		{

		}

		public override Boolean sqlQueryGeometryIsText( Int32 _cursor )
		{
			Boolean ret;

			ret = false;

			return ret;
		}


		/// <summary>
		/// Grows FCursors to hold the requested slot (for example opening cursor 4 on two slots
		/// gives five) and marks it in use; new slots start with no command.
		/// </summary>
		public override void cursorOpen( Int32 _cursor )
		{
			if( _cursor >= (FCursors != null ? FCursors.Length : 0) )
			{
				Int32 newLen = ( _cursor + 1 );
				Array.Resize<T_cursorDBOci>( ref FCursors, newLen );
			}

			FCursors[_cursor].curInUse = true;
		}

		/// <summary>
		/// After closing the query, trailing slots that are not in use are cut off, stopping at the
		/// first slot still in use. Example: with slots 0 and 1 in use and 2 closed, the array
		/// shrinks to two; closing 1 while 2 is in use shrinks nothing.
		/// </summary>
		public override void cursorClose( Int32 _cursor )
		{
			sqlQueryClose( _cursor );

			FCursors[_cursor].curInUse = false;

			Int32 curstart;
			Int32 curstop;

			for( curstart = (FCursors != null ? FCursors.Length : 0) - 1, curstop = 0; curstart >= curstop; curstart-- )
			{
				if( !FCursors[curstart].curInUse )
					Array.Resize<T_cursorDBOci>( ref FCursors, curstart );
				else
					break;
			}
		}


		/// <summary>
		/// Highest cursor slot number, or -1 when there are none.
		/// </summary>
		public override Int32 getLastCursor()
		{
			Int32 ret;

			ret = (FCursors != null ? FCursors.Length : 0) - 1;

			return ret;
		}

		/// <summary>
		/// Turns a field name into a parameter name: each character checked that is not a digit,
		/// letter or underscore becomes '_', FParameterPrefix is put in front, and the result is
		/// cut to FNameMaxLength when that is positive. Example with the ":p" prefix: "my-col"
		/// gives ":pmy_col".
		/// </summary>
		public override System.String safeParam( System.String _param )
		{
			System.String str;

			StringBuilder strParam = new StringBuilder( _param );
			Int32 i;
			Int32 goplus;

			str = _param;

			for( i = 1, goplus = LorlaRel.RTL.__Global.StringLast(str) ; i <= goplus ; i++ )
			{
				if( !__Global.InCharSet( str[i], new System.String[] {"09","az","AZ",new String('_', 1)}) )
					strParam[i] = '_';
			}

			str = strParam.ToString();

			System.String ret;
		    ret = LorlaRel.RTL.__Global.Format("%s%s", FParameterPrefix , str);
			if ( FNameMaxLength > 0 )
				ret = LorlaRel.RTL.__Global.Copy( ret, 0, FNameMaxLength );

			return ret;
		}


		/// <summary>
		/// Teardown order: close the two cursors made by the constructor, disconnect (which also
		/// closes tables), drop the geometry buffer, unload the library, then let the base class
		/// finish.
		/// </summary>
		protected internal override void doDestroy()
		{
			Int32 curstart;
			Int32 curstop;

			for( curstart = 0, curstop = 1; curstart <= curstop; curstart++ )
			{
				cursorClose( curstart );
			}

			sqlDisconnect();

			if( FGeomBuffer != null )
			{
				Array.Resize( ref FGeomBuffer, 0 );
				Object __temp_object6 = FGeomBuffer;
				LorlaRel.RTL.__Global.FreeObject( ref __temp_object6 );
				FGeomBuffer = (System.Byte[])__temp_object6;
			}

			FinalizeProvider();

			base.doDestroy();
		}


			
		/// <summary>
		/// Prepares the three table slots, the ":p" parameter prefix, and cursors 0 and 1; the
		/// library is loaded later by InitializeProvider.
		/// </summary>
		public  DRAROVEL_DbOci()   
		{
			FTables = new Object[3];
			FParameterPrefix = ":p";

			FConnection = null;

			for( int i = 0; i <= 1; i++ )
			{
				cursorOpen( i );
			}
		}


			
				/// <summary>
				/// The library is loaded, throwing if it cannot be, before the base initialization
				/// runs.
				/// </summary>
				public override System.Boolean InitializeProvider()   
		{

			loadOciLibrary ( "oci.dll" );

			bool ret;

			ret = base.InitializeProvider();

			return ret;
		}


			
				/// <summary>
				/// Unloads the library only if this instance loaded it, then finalizes the base.
				/// </summary>
				public override void FinalizeProvider()   
		{
			if ( FLibLoaded )
				freeOciLibrary ();

			base.FinalizeProvider ();
		}

		public override String GetLastErrorMessage()
		{
			String ret;
			ret = "";
			return ret;
		}

		/// <inheritdoc/>
		public override DRAROVEL_DbAbstract.MetaClass GetMetaClass()
		{
			return DRAROVEL_DbOci.MetaClass.Instance;
		}

		#region MetaClass
		/// <summary>
		///  ReaderClass definition.
		/// </summary>
		public new class MetaClass : DRAROVEL_DbAbstract.MetaClass
		{
			/// <summary>
			///  ReaderClass instance.
			/// </summary>
			public static readonly MetaClass Instance = new MetaClass();

			/// <summary>
				///  Create instance.
			/// </summary>
			protected internal MetaClass() { }


			/// <inheritdoc/>
			public override Type ActualType()         { return typeof(DRAROVEL_DbOci); }

			/// <inheritdoc/>
			public override Object @new()             { return new DRAROVEL_DbOci(); }
		}
		#endregion MetaClass

#region Internal_methods

		/// <summary>
		/// Stores the exported address for _name from the loaded library into _proc, with no check
		/// of the result.
		/// </summary>
		internal void mapProc ( ref IntPtr _proc, String _name )
		{
			 _proc = LorlaRel.RTL.__Global.GetProcAddress ( FLibHandle, _name ); 
		}

#endregion Internal_methods
	}

}
