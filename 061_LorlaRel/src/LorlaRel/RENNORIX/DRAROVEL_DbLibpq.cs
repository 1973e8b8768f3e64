/*
 * Runs PostgreSQL work for the DRAROVEL_DbAbstract provider model through the libpq client
 * library, which InitializeProvider loads at run time before loadLibrary binds its exports into
 * __Global slots. sqlConnect takes a native connection from __Global.SharedConnections(), and the
 * cursor methods then run queries, keep each result in a slot of the cursors array and decode
 * binary column values into .NET values by the column's type OID. A query containing DECLARE
 * becomes a server-side cursor read in batches of RowsetSize rows inside a read-only transaction,
 * which openCursorTransactions counts across cursors to know when to open and commit it. Table
 * writes go through tableStatements: sqlTableOpenWrite or sqlTableAppend prepares a statement,
 * sqlTableSetField and sqlTableSetGeometry fill native parameter buffers, and sqlTablePost or
 * sqlTableExec runs the command and frees those buffers. doDestroy closes the cursors, disconnects
 * and unloads the library.
 */
namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_DbLibpq : DRAROVEL_DbAbstract
    {
        #region State
        /// <summary>
        /// Created once in sqlConnect around qNu; its function pointer is handed to vNs, and
        /// holding the delegate in this field keeps it reachable for as long as the provider lives,
        /// which a pointer from Marshal.GetFunctionPointerForDelegate needs.
        /// </summary>
        internal T_noticeDelegate noticeDelegate;
        /// <summary>
        /// Native connection handle taken from sharedConnection in sqlConnect and zeroed by
        /// sqlDisconnect; sqlExec and GetLastErrorMessage use it, while the query and table methods
        /// read get_conn() from sharedConnection instead.
        /// </summary>
        internal nint connectionHandle;
        /// <summary>
        /// Object returned by SharedConnections().OpenAny, cast to LibpqConnection at each use;
        /// null before sqlConnect, after sqlDisconnect or when OpenAny gives nothing, and
        /// sqlQueryOpen returns without work while it is null.
        /// </summary>
        internal object sharedConnection;
        /// <summary>
        /// Cursor slots indexed by cursor number: cursorOpen grows the array to fit the number and
        /// cursorClose trims unused slots from the end, so indexes of trailing unused slots go out
        /// of range.
        /// </summary>
        internal T_cursorDB_Libpq[] cursors;
        /// <summary>
        /// Prepared write statements indexed by table id; ensureTableStatement grows the array on
        /// demand and nothing here shrinks it, and a slot whose stmtFP is zero counts as not
        /// prepared.
        /// </summary>
        internal T_fStmtCP_Libpq[] tableStatements;
        /// <summary>
        /// Module handle from LoadLibraryWithinHinstance; zero when no library is held.
        /// </summary>
        internal nint libraryHandle;
        /// <summary>
        /// Set as soon as the module is loaded, even if binding exports later throws, so
        /// FinalizeProvider still unloads it; sqlQueryClose and sqlTableClose return at once while
        /// it is false.
        /// </summary>
        internal bool libraryLoaded;
        /// <summary>
        /// Number of DECLARE cursors open on the connection: sqlQueryOpen sends BEGIN READ ONLY
        /// when it is 0 before declaring and increments it afterwards, and sqlQueryClose decrements
        /// it and sends COMMIT when it returns to 0, or ROLLBACK after a fatal error.
        /// </summary>
        internal int openCursorTransactions;
        #endregion State

        #region Library
        /// <summary>
        /// Loads the named module and stores the address of each libpq export in __Global; a load
        /// failure throws EGIS_Exception carrying the file name and the system error text, and then
        /// no export is bound.
        /// </summary>
        internal void loadLibrary(string fname)
        {
            // Cleared first so that a failed load leaves the provider marked as not loaded.
            libraryLoaded = false;

            libraryHandle = __Global.LoadLibraryWithinHinstance(fname);
            if (libraryHandle == System.IntPtr.Zero)
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEMAPPING), fname + "\r\n" + __Global.SystemErrorMessage(), 0);

            // Set before binding so that unloadLibrary still frees the module if a bindProc call
            // throws.
            libraryLoaded = true;

            // Each call looks up the named export in libraryHandle and writes the address into the
            // given __Global slot; no slot is checked for a zero address here.
            bindProc(ref __Global.RR0, "PQconnectStart");
            bindProc(ref __Global.MR3, "PQconnectPoll");
            bindProc(ref __Global.aRm, "PQconnectdb");
            bindProc(ref __Global.gR8, "PQsetdbLogin");
            bindProc(ref __Global.RRB, "PQfinish");
            bindProc(ref __Global.BRi, "PQconndefaults");
            bindProc(ref __Global.LRe, "PQconninfoFree");
            bindProc(ref __Global.HRQ, "PQresetStart");
            bindProc(ref __Global.hRK, "PQresetPoll");
            bindProc(ref __Global.XRz, "PQreset");
            bindProc(ref __Global.WPb, "PQrequestCancel");
            bindProc(ref __Global.LP5, "PQdb");
            bindProc(ref __Global.rPp, "PQuser");
            bindProc(ref __Global.WPV, "PQpass");
            bindProc(ref __Global.PPq, "PQhost");
            bindProc(ref __Global.PPN, "PQport");
            bindProc(ref __Global.yPT, "PQtty");
            bindProc(ref __Global.hPc, "PQoptions");
            bindProc(ref __Global.GP1, "PQstatus");
            bindProc(ref __Global.HPS, "PQparameterStatus");
            bindProc(ref __Global.aPO, "PQerrorMessage");
            bindProc(ref __Global.cPX, "PQsocket");
            bindProc(ref __Global.vPR, "PQbackendPID");
            bindProc(ref __Global.lPP, "PQclientEncoding");
            bindProc(ref __Global.hPt, "PQsetClientEncoding");
            bindProc(ref __Global.PPr, "PQtrace");
            bindProc(ref __Global.DPH, "PQuntrace");
            bindProc(ref __Global.MPA, "PQsetNoticeProcessor");
            bindProc(ref __Global.JPL, "PQexec");
            bindProc(ref __Global.pP6, "PQexecParams");
            bindProc(ref __Global.BPJ, "PQexecPrepared");
            bindProc(ref __Global.tPd, "PQnotifies");
            bindProc(ref __Global.tPy, "PQsendQuery");
            bindProc(ref __Global.bPG, "PQgetResult");
            bindProc(ref __Global.UPW, "PQisBusy");
            bindProc(ref __Global.iPE, "PQconsumeInput");
            bindProc(ref __Global.RPY, "PQgetline");
            bindProc(ref __Global.hPI, "PQputline");
            bindProc(ref __Global.jPC, "PQgetlineAsync");
            bindProc(ref __Global.nPf, "PQputnbytes");
            bindProc(ref __Global.fPx, "PQendcopy");
            bindProc(ref __Global.KPl, "PQsetnonblocking");
            bindProc(ref __Global.UPk, "PQisnonblocking");
            bindProc(ref __Global.gPZ, "PQflush");
            bindProc(ref __Global.hPh, "PQresultStatus");
            bindProc(ref __Global.nPw, "PQresStatus");
            bindProc(ref __Global.aPn, "PQresultErrorMessage");
            bindProc(ref __Global.lP4, "PQresultErrorField");
            bindProc(ref __Global.wPj, "PQntuples");
            bindProc(ref __Global.RPM, "PQnfields");
            bindProc(ref __Global.iPa, "PQbinaryTuples");
            bindProc(ref __Global.KP7, "PQfname");
            bindProc(ref __Global.rPD, "PQfnumber");
            bindProc(ref __Global.fP2, "PQfformat");
            bindProc(ref __Global.aPF, "PQftype");
            bindProc(ref __Global.jPv, "PQfsize");
            bindProc(ref __Global.jPs, "PQfmod");
            bindProc(ref __Global.CPg, "PQcmdStatus");
            bindProc(ref __Global.IPU, "PQoidStatus");
            bindProc(ref __Global.SP0, "PQoidValue");
            bindProc(ref __Global.HP3, "PQcmdTuples");
            bindProc(ref __Global.JP8, "PQgetvalue");
            bindProc(ref __Global.kPB, "PQgetlength");
            bindProc(ref __Global.dPi, "PQgetisnull");
            bindProc(ref __Global.PPe, "PQclear");
            bindProc(ref __Global.uPQ, "PQmakeEmptyPGresult");
            bindProc(ref __Global.KPK, "PQprint");
            bindProc(ref __Global.htb, "lo_open");
            bindProc(ref __Global.Lt5, "lo_close");
            bindProc(ref __Global.Gtp, "lo_read");
            bindProc(ref __Global.ntV, "lo_write");
            bindProc(ref __Global.ctq, "lo_lseek");
            bindProc(ref __Global.ztN, "lo_creat");
            bindProc(ref __Global.jtT, "lo_tell");
            bindProc(ref __Global.Wtc, "lo_unlink");
            bindProc(ref __Global.Tt1, "lo_import");
            bindProc(ref __Global.etS, "lo_export");
            bindProc(ref __Global.ItO, "PQmblen");
            bindProc(ref __Global.WtX, "PQenv2encoding");
            bindProc(ref __Global.YtR, "pg_encoding_to_char");
        }

        /// <summary>
        /// Frees the module when a handle is held and zeroes the handle, so a second call frees
        /// nothing; the loaded flag is cleared either way.
        /// </summary>
        internal void unloadLibrary()
        {
            if (libraryHandle != System.IntPtr.Zero)
            {
                LorlaRel.RTL.__Global.FreeLibrary(libraryHandle);
                libraryHandle = System.IntPtr.Zero;
            }

            libraryLoaded = false;
        }

        /// <summary>
        /// Resolves name in the loaded module; proc receives whatever GetProcAddress returns,
        /// without a check.
        /// </summary>
        internal void bindProc(ref nint proc, string name)
        {
            proc = LorlaRel.RTL.__Global.GetProcAddress(libraryHandle, name);
        }
        #endregion Library

        #region Utils
        /// <summary>
        /// Wraps the value in double quotes through Format, so Name becomes "Name"; embedded quotes
        /// are inserted as they are, and sqlTableGetFieldIndex uses this for its second lookup.
        /// </summary>
        internal string quoteName(string _value)
        {
            string result = LorlaRel.RTL.__Global.Format("\"%s\"", new object[]{ _value });

            return result;
        }

        /// <summary>
        /// Returns quietly for result statuses 0, 1 and 2 and throws EGIS_Exception for any other,
        /// with a message built from the server error text, the SQLSTATE and the statement
        /// position. The result handle is not cleared here; the caller keeps it, and sqlExec clears
        /// it in its finally.
        /// </summary>
        internal void checkResult(nint libpqRes, string _message)
        {
            nint proc;
            int status = (int)__Global.PQresultStatus(libpqRes);
            switch (status)
            {
                case 0: // PGRES_EMPTY_QUERY
                case 1: // PGRES_COMMAND_OK
                case 2: // PGRES_TUPLES_OK
                    return;
            }

            proc = __Global.PQresultErrorMessage(libpqRes);
            string my_error = __Global.PtrToUtf8String(proc);
            // An empty server message is replaced by the caller's text so the exception still
            // names the failing step.
            if (LorlaRel.RTL.__Global.IsStringEmpty(my_error))
                my_error = _message;

            proc = __Global.PQresultErrorField(libpqRes, 67); // PG_DIAG_SQLSTATE
            my_error = my_error + "\r\n(State) " + __Global.PtrToUtf8String(proc);

            // A missing or non-numeric position parses to -1, so a message with position 15 ends
            // in "(Position)15" and one without a position ends in "(Position)-1".
            proc = __Global.PQresultErrorField(libpqRes, 80); // PG_DIAG_STATEMENT_POSITION
            my_error = my_error + "\r\n(Position)" +
                LorlaRel.RTL.__Global.IntToStr(LorlaRel.RTL.__Global.StrToIntDef(__Global.PtrToUtf8String(proc), -1));

            throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_SERVER_ERROR), my_error, 0);
        }

        /// <summary>
        /// Same checks as checkResult, except that status 9 also counts as success and the result
        /// and its status are stored in the cursor before checking. Because of that order a failed
        /// result stays in fStmtRS with its status in fStmtRC, where sqlQueryClose later finds it
        /// and, for status 7, rolls back.
        /// </summary>
        internal void checkCursorResult(nint libpqRes, string _message, int _cursor)
        {
            nint proc;
            cursors[_cursor].fStmtRS = libpqRes;
            cursors[_cursor].fStmtRC = (int)__Global.PQresultStatus(libpqRes);
            switch (cursors[_cursor].fStmtRC)
            {
                case 0: // PGRES_EMPTY_QUERY
                case 1: // PGRES_COMMAND_OK
                case 2: // PGRES_TUPLES_OK
                case 9: // PGRES_SINGLE_TUPLE
                    // A successful result starts at row 0; fAffCount is the pT6 text parsed as an
                    // integer, 0 when it is empty or not numeric, and fCount from GT1 bounds
                    // fRowNum in sqlQueryMoveNext and sqlQueryEof.
                    cursors[_cursor].fRowNum = 0;
                    cursors[_cursor].fAffCount = LorlaRel.RTL.__Global.StrToIntDef(__Global.PtrToUtf8String(__Global.pT6(libpqRes)), 0);
                    cursors[_cursor].fCount = __Global.GT1(libpqRes);
                    return;
            }

            proc = __Global.PQresultErrorMessage(libpqRes);
            string my_error = __Global.PtrToUtf8String(proc);
            if (LorlaRel.RTL.__Global.IsStringEmpty(my_error))
                my_error = _message;

            proc = __Global.PQresultErrorField(libpqRes, 67); // PG_DIAG_SQLSTATE
            my_error = my_error + "\r\n(State) " + __Global.PtrToUtf8String(proc);

            proc = __Global.PQresultErrorField(libpqRes, 80); // PG_DIAG_STATEMENT_POSITION
            my_error = my_error + "\r\n(Position)" +
                LorlaRel.RTL.__Global.IntToStr(LorlaRel.RTL.__Global.StrToIntDef(__Global.PtrToUtf8String(proc), -1));

            throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_SERVER_ERROR), my_error, 0);
        }

        /// <summary>
        /// Stores the result in stmtT before checking, so sqlTablePost, sqlTableExec and
        /// sqlTableClose can clear it whether or not this throws; success is status 0, 1, 2 or 9.
        /// </summary>
        internal void checkTableResult(nint libpqRes, string _message, int _id)
        {
            tableStatements[_id].stmtT = libpqRes;
            nint proc;
            switch ((int)__Global.PQresultStatus(libpqRes))
            {
                case 0: // PGRES_EMPTY_QUERY
                case 1: // PGRES_COMMAND_OK
                case 2: // PGRES_TUPLES_OK
                case 9: // PGRES_SINGLE_TUPLE
                    return;
            }

            proc = __Global.PQresultErrorMessage(libpqRes);
            string my_error = __Global.PtrToUtf8String(proc);
            if (LorlaRel.RTL.__Global.IsStringEmpty(my_error))
                my_error = _message;

            proc = __Global.PQresultErrorField(libpqRes, 67); // PG_DIAG_SQLSTATE
            my_error = my_error + "\r\n(State) " + __Global.PtrToUtf8String(proc);

            proc = __Global.PQresultErrorField(libpqRes, 80); // PG_DIAG_STATEMENT_POSITION
            my_error = my_error + "\r\n(Position)" +
                LorlaRel.RTL.__Global.IntToStr(LorlaRel.RTL.__Global.StrToIntDef(__Global.PtrToUtf8String(proc), -1));

            throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_SERVER_ERROR), my_error, 0);
        }

        /// <summary>
        /// Describes column _index of the cursor's current result: the name comes from rTX, the
        /// type OID from HTt, the raw size from STo and the type modifier from BTr, after which
        /// adjustFieldSize rewrites size and precision by type.
        /// </summary>
        internal void describeField(int _cursor, int _index,
                               ref string _name,
                               ref int _type,
                               ref string _xname,
                               ref int _size,
                               ref int _precission)
        {
            T_fieldInfo info = default(T_fieldInfo);
            info._dSize = _size;
            info.owner = this;
            info._cursor = _cursor;
            info._index = _index;
            info._dPrec = _precission;
            try
            {
                // The seeded values are dropped here, so a cursor without a result reports size 0
                // and precision 0 and leaves _name and _type as the caller passed them.
                info._dSize = 0;
                info._dPrec = 0;
                if (cursors[info._cursor].fStmtRS != System.IntPtr.Zero)
                {
                    _name = __Global.PtrToUtf8String(__Global.rTX(cursors[info._cursor].fStmtRS, info._index));
                    _type = (int)__Global.HTt(cursors[info._cursor].fStmtRS, info._index);
                    info._dSize = __Global.STo(cursors[info._cursor].fStmtRS, info._index);
                    int mod = __Global.BTr(cursors[info._cursor].fStmtRS, info._index);
                    // The modifier is passed on unchanged; a value of -1 makes adjustFieldSize
                    // keep its defaults or, for type 25, measure the current value.
                    adjustFieldSize(ref info, (uint)_type, mod);
                }
            }
            finally
            {
                // Copied back in finally so the caller receives the sizes computed so far even
                // when a lookup throws.
                _size = info._dSize;
                _precission = info._dPrec;
            }
        }

        /// <summary>
        /// Rebuilds a cursor's column list after a new result: fStmtCN gets the names in column
        /// order, so a name's index in it is the column number that sqlQueryGetFieldById and the
        /// geometry getters use, and fStmtCT holds type, size and precision at the same index.
        /// </summary>
        internal void describeCursorFields(int _cursor)
        {
            int i;
            string tmp = null;
            int count = __Global.KTS(cursors[_cursor].fStmtRS);

            // Array.Resize keeps existing entries and zero-fills new ones; describeField then
            // overwrites type, size and precision for each index when a result is present.
            System.Array.Resize(ref cursors[_cursor].fStmtCT, count);
            cursors[_cursor].fStmtCN.Clear();

            for (i = 0; i <= count - 1; i++)
            {
                describeField(_cursor, i,
                          ref tmp,
                          ref cursors[_cursor].fStmtCT[i].dType,
                          ref cursors[_cursor].fStmtCT[i].dName,
                          ref cursors[_cursor].fStmtCT[i].dSize,
                          ref cursors[_cursor].fStmtCT[i].dPrec);

                cursors[_cursor].fStmtCN.Add(tmp);
            }

            // The cached column indexes belong to the previous result, so they go back to -1 and
            // the getters look them up again on first use.
            cursors[_cursor].fColUid = -1;
            cursors[_cursor].fColGeom = -1;
            cursors[_cursor].fColShpType = -1;
            cursors[_cursor].fColXmin = -1;
            cursors[_cursor].fColYmin = -1;
        }

        /// <summary>
        /// Grows tableStatements to hold _id: a length of 2 and _id 4 give a length of 5, and the
        /// new slots are zero-filled structs whose zero stmtFP marks them as not prepared. A
        /// smaller _id leaves the array as it is.
        /// </summary>
        internal void ensureTableStatement(int _id)
        {
            if ((tableStatements != null ? tableStatements.Length : 0) <= _id)
            {
                int len = _id + 1;
                System.Array.Resize(ref tableStatements, len);
            }
        }

        /// <summary>
        /// Decodes the bytes BytesOf returns for str as UTF-8.
        /// </summary>
        internal string toUtf8(string str)
        {
            string result = System.Text.Encoding.UTF8.GetString(LorlaRel.RTL.__Global.BytesOf(str));
            return result;
        }
        #endregion Utils

        #region SQL
        /// <summary>
        /// Opens a connection through SharedConnections().OpenAny with the LIBPQ value of
        /// _sqlParameters and the full parameter list, takes its native handle, and registers the
        /// notice callback on that handle through vNs with a zero argument.
        /// </summary>
        public override void sqlConnect(string _folder, LorlaRel.RTL.TStrings _sqlParameters)
        {
            // Cleared first so that a null result from OpenAny leaves the provider without a
            // handle rather than with a stale one.
            connectionHandle = System.IntPtr.Zero;
            nint arg = System.IntPtr.Zero;
            sharedConnection = __Global.SharedConnections().OpenAny("", "", _sqlParameters.get_Values("LIBPQ"),
                "", _sqlParameters, global::Internal.LibpqConnection.MetaClass.Instance);

            if (sharedConnection != null)
                connectionHandle = (sharedConnection as global::Internal.LibpqConnection).get_conn();

            // The delegate is built once and reused on reconnection, so the pointer given to vNs
            // keeps pointing at a live delegate.
            if (noticeDelegate == null)
                unsafe { noticeDelegate = new T_noticeDelegate(__Global.qNu); }
            __Global.vNs(connectionHandle, System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(noticeDelegate), arg);
        }

        /// <summary>
        /// Releases the shared connection through CloseAny only when a handle is held and clears
        /// both fields, so a second call does nothing.
        /// </summary>
        public override void sqlDisconnect()
        {
            if (connectionHandle != System.IntPtr.Zero)
            {
                __Global.SharedConnections().CloseAny(sharedConnection as global::Internal.LibpqConnection);
                sharedConnection = null;
                connectionHandle = System.IntPtr.Zero;
            }
        }

        /// <summary>
        /// Each transaction pair is guarded by its own option, so with UpdateTransact off neither
        /// BEGIN nor COMMIT is sent from this pair.
        /// </summary>
        public override void sqlTransactUpdateStart()
        {
            if (options.UpdateTransact)
                sqlExec("BEGIN");
        }

        public override void sqlTransactUpdateCommit()
        {
            if (options.UpdateTransact)
                sqlExec("COMMIT");
        }

        /// <summary>
        /// Guarded by GlobalUpdateTransact instead of UpdateTransact; the commands are the same.
        /// </summary>
        public override void sqlTransactGlobalUpdateStart()
        {
            if (options.GlobalUpdateTransact)
                sqlExec("BEGIN");
        }

        public override void sqlTransactGlobalUpdateCommit()
        {
            if (options.GlobalUpdateTransact)
                sqlExec("COMMIT");
        }

        /// <summary>
        /// Guarded by RestructTransact; like the other pairs it goes through sqlExec and throws on
        /// a server error.
        /// </summary>
        public override void sqlTransactRestructStart()
        {
            if (options.RestructTransact)
                sqlExec("BEGIN");
        }

        public override void sqlTransactRestructCommit()
        {
            if (options.RestructTransact)
                sqlExec("COMMIT");
        }

        /// <summary>
        /// Sends ROLLBACK whatever the transaction options are, through sqlExec, so a failure here
        /// throws like any other command.
        /// </summary>
        public override void sqlTransactRollback()
        {
            sqlExec("ROLLBACK");
        }

        #region General query

        /// <summary>
        /// Releases the cursor's current result. Cursors without a result and results with status 0
        /// or 1 are left as they are; for the others an active DECLARE cursor is first ended on the
        /// server, then the result is cleared and the row counters reset.
        /// </summary>
        public override void sqlQueryClose(int _cursor)
        {
            nint tmp;
            int tmpLength = 0;

            if (!libraryLoaded)
                return;

            // close cursor
            if ((cursors[_cursor].fStmtRS != System.IntPtr.Zero) && (cursors[_cursor].fStmtRC != 0) && (cursors[_cursor].fStmtRC != 1))
            {
                // sqlQueryMoveNext clears cursorActive before calling here, so in that case only
                // the local result is dropped and the server-side cursor and its transaction stay
                // open for the next FETCH.
                if (cursors[_cursor].cursorActive)
                {
                    cursors[_cursor].cursorActive = false;
                    // After a fatal error PostgreSQL rejects further commands in the transaction,
                    // so a CLOSE would fail; ROLLBACK ends the transaction instead and the counter
                    // is lowered without a COMMIT.
                    if (cursors[_cursor].fStmtRC == 7) // PGRES_FATAL_ERROR
                    {
                        openCursorTransactions--;
                        sqlExec("ROLLBACK");
                    }
                    else
                    {
                        string tmpq = LorlaRel.RTL.__Global.Format("CLOSE %s", new object[] { cursors[_cursor].cursorName });

                        tmp = __Global.ptr_from_string(tmpq, ref tmpLength);
                        // checkCursorResult stores the CLOSE result in fStmtRS, which the PQclear
                        // below then clears; errors from CLOSE do not leave this method.
                        try
                        {
                            // internal silent implementation - no user defined error will be raised
                            try { checkCursorResult(__Global.PQexec((sharedConnection as global::Internal.LibpqConnection).get_conn(), tmp), "failed on PQexec in sqlQueryClose", _cursor); } catch (System.Exception) { }
                        }
                        finally
                        {
                            __Global.ptr_done(ref tmp);
                        }

                        if (FOnSQLExecute != null)
                            FOnSQLExecute.Invoke(LorlaRel.RTL.__Global.Format("[%d] %s", new object[] { _cursor, tmpq }));

                        // The read-only transaction is committed when the count returns to 0 here;
                        // with two cursors open, closing the first lowers the count to 1 and sends
                        // nothing.
                        openCursorTransactions--;
                        if (openCursorTransactions == 0)
                            sqlExec("COMMIT");
                    }
                }
                __Global.PQclear(cursors[_cursor].fStmtRS);
                cursors[_cursor].fStmtRS = System.IntPtr.Zero;
                cursors[_cursor].fRowNum = 0;
                cursors[_cursor].fCount = 0;
                // Status 2 is the same reset value sqlQueryOpen writes, and with fStmtRS zero the
                // outer test fails on a repeated close.
                cursors[_cursor].fStmtRC = 2;
            }
        }

        /// <summary>
        /// Frees what a prepared table statement holds: both results, each parameter buffer and the
        /// native command text. Ids beyond the array are ignored, and afterwards sqlTablePrepared
        /// is false, so the next sqlTableOpenWrite or sqlTableAppend prepares again.
        /// </summary>
        public override void sqlTableClose(int _id)
        {
            if (!libraryLoaded)
                return;

            if (_id < (tableStatements != null ? tableStatements.Length : 0))
            {
                nint tmp;
                int i;

                try
                {
                    __Global.PQclear(tableStatements[_id].stmtFP);
                    __Global.PQclear(tableStatements[_id].stmtT);
                }
                finally
                {
                    // Zeroed in finally so a throwing PQclear still leaves no handle to be cleared
                    // a second time.
                    tableStatements[_id].stmtFP = System.IntPtr.Zero;
                    tableStatements[_id].stmtT = System.IntPtr.Zero;
                }
                int HB0 = tableStatements[_id].nParams - 1;
                for (i = 0; i <= HB0; i++)
                {
                    // ptr_done takes a ref, so each buffer goes through tmp and whatever ptr_done
                    // leaves there is written back into the slot.
                    tmp = tableStatements[_id].pValues[i];
                    __Global.ptr_done(ref tmp);
                    tableStatements[_id].pValues[i] = tmp;
                }

                tmp = tableStatements[_id].command;
                __Global.ptr_done(ref tmp);
                tableStatements[_id].command = tmp;
            }
        }
        #endregion General query

        #region TableOP
        /// <summary>
        /// Runs the prepared command once with the current parameter buffers: a result from an
        /// earlier run is cleared, MNU runs command with nParams values, lengths and formats,
        /// checkTableResult keeps the result in stmtT and throws on failure, and the parameter
        /// buffers are freed in finally whether or not it threw. Nothing runs when the statement is
        /// not prepared.
        /// </summary>
        public override void sqlTablePost(int _id)
        {
            nint tmp;
            int i;

            if (tableStatements[_id].stmtFP != System.IntPtr.Zero)
            {
                try
                {
                    try
                    {
                        // Clears a result left by a previous post, including one from a failed run
                        // whose exception skipped the clearing below.
                        __Global.PQclear(tableStatements[_id].stmtT);
                    }
                    finally
                    {
                        tableStatements[_id].stmtT = System.IntPtr.Zero;
                    }
                    checkTableResult(__Global.MNU((sharedConnection as global::Internal.LibpqConnection).get_conn(), tableStatements[_id].command,
                            tableStatements[_id].nParams, null, tableStatements[_id].pValues, tableStatements[_id].pLengths, tableStatements[_id].pFormats, 1),
                        "failed on PQexecParams in sqlTablePost", _id);
                }
                finally
                {
                    // Buffers are freed after each run, so the fields are set again before the
                    // next post.
                    int HB0 = tableStatements[_id].nParams - 1;
                    for (i = 0; i <= HB0; i++)
                    {
                        tmp = tableStatements[_id].pValues[i];
                        __Global.ptr_done(ref tmp);
                        tableStatements[_id].pValues[i] = tmp;
                    }
                }
                try
                {
                    __Global.PQclear(tableStatements[_id].stmtT);
                }
                finally
                {
                    tableStatements[_id].stmtT = System.IntPtr.Zero;
                }
            }

            // Outside batch mode the statement is closed after one row, so the next open prepares
            // it again; in batch mode it stays prepared and the next row only sets fields and
            // posts.
            if (!InBatchMode)
                sqlTableClose(_id);

            if (FOnSQLExecute != null)
                FOnSQLExecute.Invoke(" Post table " + LorlaRel.RTL.__Global.IntToStr(_id));
        }

        /// <summary>
        /// Same execution as sqlTablePost, but the statement stays prepared whatever InBatchMode
        /// is, so the caller decides when to call sqlTableClose.
        /// </summary>
        public override void sqlTableExec(int _id)
        {
            nint tmp;
            int i;

            if (tableStatements[_id].stmtFP != System.IntPtr.Zero)
            {
                try
                {
                    try
                    {
                        __Global.PQclear(tableStatements[_id].stmtT);
                    }
                    finally
                    {
                        tableStatements[_id].stmtT = System.IntPtr.Zero;
                    }
                    checkTableResult(__Global.MNU((sharedConnection as global::Internal.LibpqConnection).get_conn(), tableStatements[_id].command,
                            tableStatements[_id].nParams, null, tableStatements[_id].pValues, tableStatements[_id].pLengths, tableStatements[_id].pFormats, 1),
                        "failed on PQexecParams in sqlTablePost", _id);
                }
                finally
                {
                    int HB0 = tableStatements[_id].nParams - 1;
                    for (i = 0; i <= HB0; i++)
                    {
                        tmp = tableStatements[_id].pValues[i];
                        __Global.ptr_done(ref tmp);
                        tableStatements[_id].pValues[i] = tmp;
                    }
                }
                try
                {
                    __Global.PQclear(tableStatements[_id].stmtT);
                }
                finally
                {
                    tableStatements[_id].stmtT = System.IntPtr.Zero;
                }
            }

            if (FOnSQLExecute != null)
                FOnSQLExecute.Invoke(" Post table " + LorlaRel.RTL.__Global.IntToStr(_id));
        }

        public override void sqlTableOpenRead(int _id, string _query)
        {
        }

        /// <summary>
        /// _query carries two statements split at its first ';': the part before it is prepared by
        /// sqlTablePrepare to describe the parameters, and the part after it is stored as the
        /// native command that sqlTablePost runs. For "P;C" Pos gives 1, so "P" is prepared and "C"
        /// becomes the command.
        /// </summary>
        public override void sqlTableOpenWrite(int _id, string _query)
        {
            int tmpLength = 0;

            // The query is logged before preparation, so it appears in the log even when preparing
            // fails.
            if (FOnSQLExecute != null)
                FOnSQLExecute.Invoke(_query);

            ensureTableStatement(_id);

            // An already prepared slot keeps its statement, so a second open with the same id
            // ignores the new query text until sqlTableClose runs.
            if (tableStatements[_id].stmtFP == System.IntPtr.Zero)
            {
                sqlTablePrepare(_id, LorlaRel.RTL.__Global.Copy(_query, 0, LorlaRel.RTL.__Global.Pos(new string(';', 1), _query) - 0));
                tableStatements[_id].command = __Global.ptr_from_string(LorlaRel.RTL.__Global.Copy(_query, LorlaRel.RTL.__Global.Pos(new string(';', 1), _query) + 1,
                    _query != null ? _query.Length : 0), ref tmpLength);
            }
        }

        /// <summary>
        /// Same split and preparation as sqlTableOpenWrite; the two differ only in name.
        /// </summary>
        public override void sqlTableAppend(int _id, string _query)
        {
            int tmpLength = 0;

            if (FOnSQLExecute != null)
                FOnSQLExecute.Invoke(_query);

            ensureTableStatement(_id);

            if (tableStatements[_id].stmtFP == System.IntPtr.Zero)
            {
                sqlTablePrepare(_id, LorlaRel.RTL.__Global.Copy(_query, 0, LorlaRel.RTL.__Global.Pos(new string(';', 1), _query) - 0));
                tableStatements[_id].command = __Global.ptr_from_string(LorlaRel.RTL.__Global.Copy(_query, LorlaRel.RTL.__Global.Pos(new string(';', 1), _query) + 1,
                    _query != null ? _query.Length : 0), ref tmpLength);
            }
        }

        /// <summary>
        /// Runs _query without parameters and keeps its result in stmtFP; that result's columns
        /// describe the parameters of the later command, so column i gives parameter i its type OID
        /// from HTt and its length from STo, and nParams is the column count from KTS.
        /// </summary>
        public void sqlTablePrepare(int _id, string _query)
        {
            nint tmp;
            int i;
            int tmpLength = 0;

            tmp = System.IntPtr.Zero;
            if (tableStatements[_id].stmtFP == System.IntPtr.Zero)
            {
                tmp = __Global.ptr_from_string(_query, ref tmpLength);
                try
                {
                    tableStatements[_id].stmtFP = __Global.MNU((sharedConnection as global::Internal.LibpqConnection).get_conn(), tmp, 0, null, null, null, null, 1);
                    // The native query text is freed in finally whether or not checkResult throws.
                    checkResult(tableStatements[_id].stmtFP, "failed on PQexecParams in sqlTablePrepare");
                }
                finally
                {
                    __Global.ptr_done(ref tmp);
                }

                tableStatements[_id].nParams = __Global.KTS(tableStatements[_id].stmtFP);
                // The four arrays are kept at the same length, nParams, because sqlTablePost hands
                // them to MNU together with that count.
                System.Array.Resize(ref tableStatements[_id].pTypes, tableStatements[_id].nParams);
                System.Array.Resize(ref tableStatements[_id].pValues, tableStatements[_id].nParams);
                System.Array.Resize(ref tableStatements[_id].pLengths, tableStatements[_id].nParams);
                System.Array.Resize(ref tableStatements[_id].pFormats, tableStatements[_id].nParams);
                int HB0 = tableStatements[_id].nParams - 1;
                for (i = 0; i <= HB0; i++)
                {
                    tableStatements[_id].pTypes[i] = __Global.HTt(tableStatements[_id].stmtFP, i);
                    // No value buffer yet; sqlTableSetField or sqlTableSetGeometry allocates one
                    // per parameter.
                    tableStatements[_id].pValues[i] = System.IntPtr.Zero;
                    tableStatements[_id].pLengths[i] = __Global.STo(tableStatements[_id].stmtFP, i);

                    switch (tableStatements[_id].pTypes[i])
                    {
                        // Numeric parameters go as text because sqlTableSetField writes them as a
                        // decimal string from DotFloatToStr; other types default to binary here,
                        // and sqlTableSetField switches the text types to 0.
                        case 1700: // numeric
                            tableStatements[_id].pFormats[i] = 0; // string
                            break;
                        default:
                            tableStatements[_id].pFormats[i] = 1; // binary
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// True once sqlTablePrepare has stored a describing result; sqlTableClose makes it false
        /// again.
        /// </summary>
        public override bool sqlTablePrepared(int _id)
        {
            bool result = (tableStatements[_id].stmtFP != System.IntPtr.Zero);
            return result;
        }
        #endregion TableOP

        #region QueryOP
        /// <summary>
        /// Runs _query on a cursor and leaves the first row current. With FReuseQuery set and the
        /// same text as last time the open result is rewound instead of run again; otherwise the
        /// old result is closed. A query containing DECLARE runs as a server-side cursor named
        /// cursorName, anything else as a single query, and both paths retry once after tNf when
        /// PQstatus returns 1.
        /// </summary>
        public override void sqlQueryOpen(string _query, int _cursor)
        {
            nint tmp;
            int tmpLength = 0;

            if (sharedConnection == null)
                return;

            if (cursors[_cursor].fStmtRS != System.IntPtr.Zero)
            {
                if (FReuseQuery && (cursors[_cursor].oldQuery == _query))
                {
                    bool reused = true;
                    try
                    {
                        // Rewinding can fail when the cursor's transaction has ended; the failure
                        // is caught, the cursor closed and the query run afresh.
                        sqlQueryMoveFirst(_cursor);
                    }
                    catch (System.Exception) // recover on eof transaction
                    {
                        sqlQueryClose(_cursor);
                        reused = false;
                    }

                    if (reused)
                        return;
                }
                else
                    sqlQueryClose(_cursor);
            }

            // Marks the cursor as reset before running, so if the call throws before a new result
            // is stored the status does not carry an earlier query's value.
            cursors[_cursor].fStmtRC = 2; // Reset

            string tmpq = _query;
            // Pos returns a non-negative index when DECLARE appears anywhere in the text, which
            // selects the cursor path. The text is then a format with one %s for the cursor name,
            // so "DECLARE %s CURSOR FOR SELECT 1" runs with this cursor's cn name in place of %s.
            if (LorlaRel.RTL.__Global.Pos("DECLARE", _query) >= 0)
            {
                cursors[_cursor].cursorActive = true;

                try
                {
                    // A DECLARE cursor needs an open transaction block; BEGIN READ ONLY is sent
                    // when no DECLARE cursor is counted, and later cursors run inside that
                    // transaction.
                    if (openCursorTransactions == 0)
                        sqlExec("BEGIN READ ONLY");
                    tmpq = LorlaRel.RTL.__Global.Format(_query, new object[] { cursors[_cursor].cursorName });
                    if (FOnSQLExecute != null)
                        FOnSQLExecute.Invoke(LorlaRel.RTL.__Global.Format("[%d] %s", new object[] { _cursor, tmpq }));

                    tmp = __Global.ptr_from_string(tmpq, ref tmpLength);
                    try
                    {
                        checkCursorResult(__Global.MNU((sharedConnection as global::Internal.LibpqConnection).get_conn(), tmp, 0, null, null, null, null, 1),
                                "failed on PQexecParams in sqlQueryOpen", _cursor);
                    }
                    finally
                    {
                        __Global.ptr_done(ref tmp);
                    }
                }
                catch (System.Exception)
                {
                    // On failure with PQstatus 1 the connection gets tNf and the same text runs
                    // once more, starting the read-only transaction again if no cursor is counted;
                    // other failures are rethrown.
                    if (__Global.PQstatus((sharedConnection as global::Internal.LibpqConnection).get_conn()) == 1)
                    {
                        __Global.tNf((sharedConnection as global::Internal.LibpqConnection).get_conn());
                        if (openCursorTransactions == 0)
                            sqlExec("BEGIN READ ONLY");

                        tmp = __Global.ptr_from_string(tmpq, ref tmpLength);
                        try
                        {
                            checkCursorResult(__Global.MNU((sharedConnection as global::Internal.LibpqConnection).get_conn(), tmp, 0, null, null, null, null, 1),
                                    "failed on PQexecParams in sqlQueryOpen", _cursor);
                        }
                        finally
                        {
                            __Global.ptr_done(ref tmp);
                        }
                    }
                    else
                        throw;
                }

                // Counted only after the DECLARE succeeds. The following MoveNext fetches the
                // first batch: when the DECLARE result leaves fCount at 0, fRowNum 0 >= 0 - 1
                // holds and a FETCH runs.
                openCursorTransactions++;
                sqlQueryMoveNext(_cursor);
            }
            else
            {
                // A plain query is logged, run once, and on failure run a second time after tNf
                // when PQstatus returns 1; the native text is freed only after both attempts.
                if (FOnSQLExecute != null)
                    FOnSQLExecute.Invoke(LorlaRel.RTL.__Global.Format("[%d] %s", new object[] { _cursor, _query }));

                tmp = __Global.ptr_from_string(_query, ref tmpLength);
                try
                {
                    try
                    {
                        checkCursorResult(__Global.MNU((sharedConnection as global::Internal.LibpqConnection).get_conn(), tmp, 0, null, null, null, null, 1),
                            "failed on PQexecParams in sqlQueryOpen", _cursor);
                    }
                    catch (System.Exception)
                    {
                        if (__Global.PQstatus((sharedConnection as global::Internal.LibpqConnection).get_conn()) == 1)
                        {
                            __Global.tNf((sharedConnection as global::Internal.LibpqConnection).get_conn());
                            checkCursorResult(__Global.MNU((sharedConnection as global::Internal.LibpqConnection).get_conn(), tmp, 0, null, null, null, null, 1),
                                "failed on PQexecParams in sqlQueryOpen", _cursor);
                        }
                        else
                            throw;
                    }
                }
                finally
                {
                    __Global.ptr_done(ref tmp);
                }
            }

            // Statuses other than 2 and 9 that get this far are 0 or 1, since checkCursorResult
            // has thrown for the rest; checkResult accepts both and sqlQueryClose leaves such a
            // result in place, so describeCursorFields still runs on it.
            if ((cursors[_cursor].fStmtRC != 9) && // PGRES_SINGLE_TUPLE
               (cursors[_cursor].fStmtRC != 2))    // PGRES_TUPLES_OK
            {
                try
                {
                    checkResult(cursors[_cursor].fStmtRS, "Failed to open query");
                }
                finally
                {
                    sqlQueryClose(_cursor);
                }
            }

            // Stores the text actually run, with the cursor name filled in for DECLARE, as the key
            // for the next reuse check.
            cursors[_cursor].oldQuery = tmpq;
            describeCursorFields(_cursor);
        }

        /// <summary>
        /// Clearing the stored text makes the next sqlQueryOpen run the query again even with the
        /// same text; sqlQueryMoveNext does this after a failed FETCH.
        /// </summary>
        public override void sqlQueryReset(int _cursor)
        {
            cursors[_cursor].oldQuery = "";
        }

        /// <summary>
        /// Runs a command on connectionHandle, the handle stored by sqlConnect, and throws through
        /// checkResult on failure. The result is cleared and the native text freed in finally
        /// whether the command succeeds or not; tmp2 starts at zero so the finally has a defined
        /// handle when PQexec itself throws.
        /// </summary>
        public override void sqlExec(string _command)
        {
            nint tmp;
            int tmpLength = 0;
            nint tmp2 = System.IntPtr.Zero;
            if (FOnSQLExecute != null)
                FOnSQLExecute.Invoke(_command);

            tmp = __Global.ptr_from_string(_command, ref tmpLength);
            try
            {
                tmp2 = __Global.PQexec(connectionHandle, tmp);
                checkResult(tmp2, "Failed to exec command");
            }
            finally
            {
                __Global.PQclear(tmp2);
                __Global.ptr_done(ref tmp);
            }
        }

        /// <summary>
        /// Rewinds a cursor. A DECLARE cursor is moved before its first row with MOVE ABSOLUTE 0
        /// and its first batch fetched again by sqlQueryMoveNext; a plain result is held in memory,
        /// so only the row index goes back to 0.
        /// </summary>
        public override void sqlQueryMoveFirst(int _cursor)
        {
            nint tmp;
            int tmpLength = 0;

            if (cursors[_cursor].cursorActive)
            {
                string tmp_qry = LorlaRel.RTL.__Global.Format("MOVE ABSOLUTE 0 IN %s", new object[] { cursors[_cursor].cursorName });

                tmp = __Global.ptr_from_string(tmp_qry, ref tmpLength);
                try
                {
                    if (FOnSQLExecute != null)
                        FOnSQLExecute.Invoke(LorlaRel.RTL.__Global.Format("[%d] %s", new object[] { _cursor, tmp_qry }));

                    // checkCursorResult resets fRowNum and takes fCount from the MOVE result, so
                    // when that count is 0 MoveNext finds 0 >= -1 and fetches.
                    checkCursorResult(__Global.MNU((sharedConnection as global::Internal.LibpqConnection).get_conn(), tmp, 0, null, null, null, null, 1),
                        "failed on PQexecParams in sqlQueryMoveFirst", _cursor);
                }
                finally
                {
                    __Global.ptr_done(ref tmp);
                }
                sqlQueryMoveNext(_cursor);
            }
            else if (cursors[_cursor].fStmtRS != System.IntPtr.Zero)
                cursors[_cursor].fRowNum = 0;
        }

        /// <summary>
        /// Advances one row. For a DECLARE cursor at or past the last buffered row, the current
        /// batch is dropped and the next RowsetSize rows fetched, with fRowNum back at 0; otherwise
        /// fRowNum grows by one. With RowsetSize 100, fCount 100 and fRowNum 99, 99 &gt;= 99 holds
        /// and the next FETCH runs.
        /// </summary>
        public override void sqlQueryMoveNext(int _cursor)
        {
            nint tmp;
            int tmpLength = 0;

            if (cursors[_cursor].cursorActive &&
                (cursors[_cursor].fRowNum >= (cursors[_cursor].fCount - 1)))
            {
                // cursorActive is cleared around sqlQueryClose so that call only clears the batch
                // result and counters without sending CLOSE or COMMIT; finally restores the flag
                // even if clearing throws.
                cursors[_cursor].cursorActive = false;
                try
                {
                    sqlQueryClose(_cursor);
                }
                finally
                {
                    cursors[_cursor].cursorActive = true;
                }

                string tmp_qry = LorlaRel.RTL.__Global.Format("FETCH FORWARD %d FROM %s", new object[] { RowsetSize, cursors[_cursor].cursorName });

                tmp = __Global.ptr_from_string(tmp_qry, ref tmpLength);
                try
                {
                    if (FOnSQLExecute != null)
                        FOnSQLExecute.Invoke(LorlaRel.RTL.__Global.Format("[%d] %s", new object[] { _cursor, tmp_qry }));

                    try
                    {
                        checkCursorResult(__Global.MNU((sharedConnection as global::Internal.LibpqConnection).get_conn(), tmp, 0, null, null, null, null, 1),
                            "failed on PQexecParams in sqlQueryMoveNext", _cursor);
                    }
                    catch (System.Exception)
                    {
                        // After a failed FETCH the stored query text is cleared so sqlQueryOpen
                        // does not try to reuse this cursor, and the error is rethrown.
                        sqlQueryReset(_cursor);
                        throw;
                    }
                }
                finally
                {
                    __Global.ptr_done(ref tmp);
                }
            }
            else if (cursors[_cursor].fStmtRS != System.IntPtr.Zero)
                cursors[_cursor].fRowNum = cursors[_cursor].fRowNum + 1;
        }

        /// <summary>
        /// A plain result is at its end when fRowNum reaches fCount, e.g. 3 after three MoveNext
        /// calls over 3 rows; a DECLARE cursor is at its end when the last FETCH returned no rows,
        /// since each FETCH replaces the batch.
        /// </summary>
        public override bool sqlQueryEof(int _cursor)
        {
            bool result = ((!cursors[_cursor].cursorActive) && (cursors[_cursor].fRowNum == cursors[_cursor].fCount)) ||
                   ((cursors[_cursor].cursorActive) && (cursors[_cursor].fCount == 0));
            return result;
        }

        public override bool sqlTableEof(int _id)
        {
            // Reports end of data unconditionally; sqlTableOpenRead does no reading.
            bool result = true;
            return result;
        }
        #endregion QueryOP

        #region QueryCP
        public override int sqlQueryGetFieldIndex(string _name, int _cursor)
        {
            // Looks the name up in fStmtCN, whose index is the column number; callers treat a
            // negative result as absent.
            int result = cursors[_cursor].fStmtCN.IndexOf(_name);
            return result;
        }

        /// <summary>
        /// An absent name gives Unassigned rather than an exception.
        /// </summary>
        public override object sqlQueryGetField(string _name, int _cursor)
        {
            int n = cursors[_cursor].fStmtCN.IndexOf(_name);
            object result;
            if (n > -1)
                result = sqlQueryGetFieldById(n, _cursor);
            else
                result = LorlaRel.RTL.__Global.Unassigned();

            return result;
        }

        /// <summary>
        /// Decodes column _id of the current row. An index outside the column list gives Unassigned
        /// and RTd returning 1 gives NullVar; otherwise the value pointer from aTu is read by the
        /// reader chosen from the column's type OID in fStmtCT.
        /// </summary>
        public override object sqlQueryGetFieldById(int _id, int _cursor)
        {
            T_valueReader my = default(T_valueReader);
            my.owner = this;
            object result = LorlaRel.RTL.__Global.Unassigned();
            if ((_id >= cursors[_cursor].fStmtCN.Count) || (_id < 0))
                return result;
            if (__Global.RTd(cursors[_cursor].fStmtRS, cursors[_cursor].fRowNum, _id) == 1)
            {
                result = LorlaRel.RTL.__Global.NullVar();
                return result;
            }

            // Any reader failure, including CVKa's, becomes Unassigned, so a decoding error and an
            // unhandled type look the same to the caller.
            try
            {
                my.ptvar = __Global.aTu(cursors[_cursor].fStmtRS, cursors[_cursor].fRowNum, _id);

                switch (cursors[_cursor].fStmtCT[_id].dType)
                {
                    // Text
                    case 18:   // char
                    case 19:   // name
                    case 25:   // text
                    case 1042: // bpchar
                    case 1043: // varchar
                        result = readString(ref my);
                        break;
                    // integer
                    case 20:   // int8
                        result = readInt64(ref my);
                        break;
                    case 21:   // int2
                        result = tVKC(ref my);
                        break;
                    case 23:   // int4
                        result = tVKf(ref my);
                        break;
                    case 27:
                        result = CVKa(ref my);
                        break;
                    // numeric
                    case 1700:
                        result = YVKh(ref my);
                        break;
                    // float
                    case 700:
                        result = readFloat(ref my);
                        break;
                    // double float
                    case 701:
                        result = readDouble(ref my);
                        break;
                    // money
                    case 790:
                        result = readMoney(ref my);
                        break;
                    // boolean
                    case 16:
                        result = readBoolean(ref my);
                        break;
                    // Date
                    case 1082:
                        result = readDate(ref my);
                        break;
                    // Time
                    case 1083:
                    case 1266:
                        result = readTime(ref my);
                        break;
                    // TimeStamp
                    case 1114:
                    case 1184:
                        result = readTimestamp(ref my);
                        break;
                    // uid
                    case 2950:
                        result = readGuid(ref my);
                        break;
                    // hstore
                    case 16387:
                        result = readHstore(ref my);
                        break;
                    default:
                        result = LorlaRel.RTL.__Global.Unassigned();
                        break;
                }
            }
            catch (System.Exception)
            {
                result = LorlaRel.RTL.__Global.Unassigned();
            }

            return result;
        }

        public override object sqlTableGetField(int _id, string _name)
        {
            object result = LorlaRel.RTL.__Global.Unassigned();
            return result;
        }

        public override object sqlTableGetParam(int _id, string _name)
        {
            object result = LorlaRel.RTL.__Global.Unassigned();
            return result;
        }

        /// <summary>
        /// Finds the parameter position for a column name in the describing result stmtFP through
        /// dTR; when the plain name gives a negative index it is tried again wrapped by quoteName,
        /// e.g. Name and then "Name". The first native string is freed before the second is made,
        /// and finally frees the last one.
        /// </summary>
        public int sqlTableGetFieldIndex(string _name, int _id)
        {
            nint tmp;
            int tmpLength = 0;

            tmp = __Global.ptr_from_string(_name, ref tmpLength);
            int result;
            try
            {
                result = __Global.dTR(tableStatements[_id].stmtFP, tmp);
                if (result < 0)
                {
                    __Global.ptr_done(ref tmp);
                    tmp = __Global.ptr_from_string(quoteName(_name), ref tmpLength);
                    result = __Global.dTR(tableStatements[_id].stmtFP, tmp);
                }
            }
            finally
            {
                __Global.ptr_done(ref tmp);
            }
            return result;
        }

        /// <summary>
        /// Fills parameter buffer i from _val by the parameter's type OID. Nothing changes for an
        /// empty name, an unprepared statement, a name not in the describing result or a value of
        /// kind Nothing. Each write allocates a new buffer that sqlTablePost, sqlTableExec or
        /// sqlTableClose later frees.
        /// </summary>
        public override void sqlTableSetField(int _id, string _name, object _val, int _defSize)
        {
            if ((LorlaRel.RTL.__Global.IsStringEmpty(_name)) || (tableStatements[_id].stmtFP == System.IntPtr.Zero))
                return;

            int i = sqlTableGetFieldIndex(_name, _id);
            if (i < 0)
                return;

            if (__Global.GetVariantType(_val) == DRAROVEL_VariantType.Nothing)
                return;

            DRAROVEL_VariantType vt;
            System.DateTime dt;
            switch (tableStatements[_id].pTypes[i])
            {
                // Text
                case 18:   // char
                case 19:   // name
                case 25:   // text
                case 1042: // bpchar
                case 1043: // varchar
                case 2950: // uuid
                    // Text-like parameters take strings as they are and booleans as "1" or "0";
                    // other variant kinds write no buffer. Format 0 then sends the value as text.
                    vt = __Global.GetVariantType(_val);
                    switch (vt)
                    {
                        case DRAROVEL_VariantType.WideString: tableStatements[_id].pValues[i] = __Global.ptr_from_string(_val as string, ref tableStatements[_id].pLengths[i]); break;
                        case DRAROVEL_VariantType.AnsiString: tableStatements[_id].pValues[i] = __Global.ptr_from_string(_val as string, ref tableStatements[_id].pLengths[i]); break;
                        case DRAROVEL_VariantType.Boolean:
                            if (LorlaRel.RTL.__Global.VarToBoolean(_val))
                                tableStatements[_id].pValues[i] = __Global.ptr_from_string(new string('1', 1), ref tableStatements[_id].pLengths[i]);
                            else
                                tableStatements[_id].pValues[i] = __Global.ptr_from_string(new string('0', 1), ref tableStatements[_id].pLengths[i]);
                            break;
                    }
                    tableStatements[_id].pLengths[i] = 0;
                    tableStatements[_id].pFormats[i] = 0;
                    break;
                // integer
                case 21: // int2
                    // Integers are written big-endian; the cast to an unsigned type keeps the bit
                    // pattern, so -1 as int4 is written FF FF FF FF.
                    writeInt16(ref tableStatements[_id].pValues[i], (ushort)LorlaRel.RTL.__Global.VarToInt16(_val));
                    break;
                case 23: // int4
                    writeInt32(ref tableStatements[_id].pValues[i], (uint)LorlaRel.RTL.__Global.VarToInt32(_val));
                    break;
                case 20: // int8
                    writeInt64(ref tableStatements[_id].pValues[i], LorlaRel.RTL.__Global.VarToInt64(_val));
                    break;
                // boolean
                case 16:
                    // One byte, with length 1 set here because the value is binary.
                    writeByte(ref tableStatements[_id].pValues[i], LorlaRel.RTL.__Global.VarToByte(_val));
                    tableStatements[_id].pLengths[i] = 1;
                    break;
                // numeric
                case 1700:
                    // Numeric goes as a decimal string from DotFloatToStr, matching the text
                    // format sqlTablePrepare chose for OID 1700.
                    tableStatements[_id].pValues[i] = __Global.ptr_from_string(LorlaRel.RTL.__Global.DotFloatToStr(LorlaRel.RTL.__Global.VarToDouble(_val)), ref tableStatements[_id].pLengths[i]);
                    break;
                // float
                case 700:
                    writeFloat(ref tableStatements[_id].pValues[i], LorlaRel.RTL.__Global.VarToSingle(_val));
                    break;
                // double float
                case 701:
                    writeDouble(ref tableStatements[_id].pValues[i], LorlaRel.RTL.__Global.VarToDouble(_val));
                    break;
                // Date
                case 1082:
                    // The OLE date is reduced to a whole day number through VarToInt32, and
                    // writeDate shifts it to the day count readDate expects.
                    dt = LorlaRel.RTL.__Global.VarToDateTime(_val);
                    writeDate(ref tableStatements[_id].pValues[i], (uint)LorlaRel.RTL.__Global.VarToInt32((object)dt.ToOADate()));
                    break;
                // Time and TimeStamp
                case 1083:
                case 1266:
                case 1114:
                case 1184:
                    // Time types and timestamps are all written by writeTimestamp from the OLE
                    // date value.
                    dt = LorlaRel.RTL.__Global.VarToDateTime(_val);
                    writeTimestamp(ref tableStatements[_id].pValues[i], dt.ToOADate());
                    break;
                default:
                    break;
            }
        }

        public override object sqlGetBindedField(int _field, bool _rebindFields, int _cursor)
        {
            object result = sqlQueryGetFieldById(_field, _cursor);
            return result;
        }

        /// <summary>
        /// Reports the columns of cursor 0's current description through _addFieldEvent, mapping
        /// each type OID to a field type and width; a null event makes the loop do nothing, and
        /// OIDs not listed add no field. The constructor opens cursor 0, so its slot exists.
        /// </summary>
        public override void sqlQueryStructure(string _tableName, string _uidName, DRAROVEL_LayerAddFieldEvent _addFieldEvent)
        {
            int i;
            int HB0 = cursors[0].fStmtCN.Count - 1;
            for (i = 0; i <= HB0; i++)
            {
                if (_addFieldEvent == null)
                    continue;

                switch (cursors[0].fStmtCT[i].dType)
                {
                    // Text
                    case 18:
                    case 19:
                    case 1042:
                    case 1043:
                    case 2950:
                    case 2276:
                    case 1033:
                    case 829:
                    case 650:
                    case 869:
                    case 1560:
                    case 1562:
                        // These text-like OIDs report the size and precision adjustFieldSize
                        // computed.
                        _addFieldEvent.Invoke(_uidName, cursors[0].fStmtCN[i], DRAROVEL_FieldType.String, cursors[0].fStmtCT[i].dSize, cursors[0].fStmtCT[i].dPrec, true, 0);
                        break;
                    case 25:
                        // A fixed width of 1999 is reported for type 25 instead of the size
                        // adjustFieldSize found.
                        _addFieldEvent.Invoke(_uidName, cursors[0].fStmtCN[i], DRAROVEL_FieldType.String, 1999, cursors[0].fStmtCT[i].dPrec, true, 0);
                        break;
                    // integer
                    case 21:
                        // Integer widths are fixed per type: 5, 10 and 18 digits for 21, 23 and
                        // 20.
                        _addFieldEvent.Invoke(_uidName, cursors[0].fStmtCN[i], DRAROVEL_FieldType.Number, 5, cursors[0].fStmtCT[i].dPrec, true, 0);
                        break;
                    case 23:
                        _addFieldEvent.Invoke(_uidName, cursors[0].fStmtCN[i], DRAROVEL_FieldType.Number, 10, cursors[0].fStmtCT[i].dPrec, true, 0);
                        break;
                    case 20:
                        _addFieldEvent.Invoke(_uidName, cursors[0].fStmtCN[i], DRAROVEL_FieldType.Number, 18, cursors[0].fStmtCT[i].dPrec, true, 0);
                        break;
                    // numeric
                    case 1700:
                        _addFieldEvent.Invoke(_uidName, cursors[0].fStmtCN[i], DRAROVEL_FieldType.Number, cursors[0].fStmtCT[i].dSize, cursors[0].fStmtCT[i].dPrec, true, 0);
                        break;
                    // float
                    case 790:
                    case 700:
                    case 701:
                        // Money and both float types are reported as Float with width 20 and 8
                        // decimals.
                        _addFieldEvent.Invoke(_uidName, cursors[0].fStmtCN[i], DRAROVEL_FieldType.Float, 20, 8, true, 0);
                        break;
                    // Boolean
                    case 16:
                        _addFieldEvent.Invoke(_uidName, cursors[0].fStmtCN[i], DRAROVEL_FieldType.Boolean, cursors[0].fStmtCT[i].dSize, cursors[0].fStmtCT[i].dPrec, true, 0);
                        break;
                    // Date
                    case 1082:
                    case 1083:
                    case 1266:
                    case 1114:
                    case 1184:
                    case 1186:
                        // Dates, times, timestamps and 1186 are all reported as Date with the
                        // computed size and precision.
                        _addFieldEvent.Invoke(_uidName, cursors[0].fStmtCN[i], DRAROVEL_FieldType.Date, cursors[0].fStmtCT[i].dSize, cursors[0].fStmtCT[i].dPrec, true, 0);
                        break;
                }
            }
        }

        /// <summary>
        /// Returns 0 when the dequoted field name is a column of the cursor and 1 when it is not; a
        /// field written as gid inside double quotes is looked up as gid.
        /// </summary>
        public override int sqlQueryNameGEOUID(string _field, string _fieldEx, int _cursor)
        {
            int n = cursors[_cursor].fStmtCN.IndexOf(LorlaRel.RTL.__Global.AnsiDequotedStr(_field, '"'));

            return  (n < 0) ? 1 : 0;
        }

        public override object sqlQueryGetGEOUID(string _field, int _cursor)
        {
            // The column index is resolved once per result and cached in fColUid, which
            // describeCursorFields resets to -1. An unknown name leaves it negative, so
            // sqlQueryGetFieldById returns Unassigned and the lookup repeats on the next call.
            if (cursors[_cursor].fColUid < 0)
                cursors[_cursor].fColUid = cursors[_cursor].fStmtCN.IndexOf(LorlaRel.RTL.__Global.AnsiDequotedStr(_field, '"'));
            var result = sqlQueryGetFieldById(cursors[_cursor].fColUid, _cursor);
            return result;
        }

        public override object sqlQueryGetGEOUID(int _index, int _cursor)
        {
            object result = sqlQueryGetFieldById(_index, _cursor);
            return result;
        }
        public override object sqlQueryGetSHAPETYPE(string _field, int _cursor)
        {
            // Cached in fColShpType the same way as the uid column.
            if (cursors[_cursor].fColShpType < 0)
                cursors[_cursor].fColShpType = cursors[_cursor].fStmtCN.IndexOf(LorlaRel.RTL.__Global.AnsiDequotedStr(_field, '"'));
            var result = sqlQueryGetFieldById(cursors[_cursor].fColShpType, _cursor);
            return result;
        }

        public override object sqlQueryGetXMIN(string _field, int _cursor)
        {
            // Cached in fColXmin the same way as the uid column.
            if (cursors[_cursor].fColXmin < 0)
                cursors[_cursor].fColXmin = cursors[_cursor].fStmtCN.IndexOf(LorlaRel.RTL.__Global.AnsiDequotedStr(_field, '"'));
            var result = sqlQueryGetFieldById(cursors[_cursor].fColXmin, _cursor);
            return result;
        }

        public override object sqlQueryGetYMIN(string _field, int _cursor)
        {
            // Cached in fColYmin the same way as the uid column.
            if (cursors[_cursor].fColYmin < 0)
                cursors[_cursor].fColYmin = cursors[_cursor].fStmtCN.IndexOf(LorlaRel.RTL.__Global.AnsiDequotedStr(_field, '"'));
            var result = sqlQueryGetFieldById(cursors[_cursor].fColYmin, _cursor);
            return result;
        }

        /// <summary>
        /// Returns the geometry column of the current row as a variant byte array. The column is
        /// _fieldEx when it is given and _field otherwise, both dequoted and cached in fColGeom; a
        /// length of 0 or less from gTJ gives Unassigned.
        /// </summary>
        public override object sqlQueryGetGeomVAR(string _field, string _fieldEx, int _cursor, bool _forceValue = false)
        {
            if (cursors[_cursor].fColGeom < 0)
            {
                if (LorlaRel.RTL.__Global.IsStringEmpty(_fieldEx))
                    cursors[_cursor].fColGeom = cursors[_cursor].fStmtCN.IndexOf(LorlaRel.RTL.__Global.AnsiDequotedStr(_field, '"'));
                else
                    cursors[_cursor].fColGeom = cursors[_cursor].fStmtCN.IndexOf(LorlaRel.RTL.__Global.AnsiDequotedStr(_fieldEx, '"'));
            }

            int size = __Global.gTJ(cursors[_cursor].fStmtRS, cursors[_cursor].fRowNum, cursors[_cursor].fColGeom);
            nint tmp;
            object result;
            if (size > 0)
            {
                tmp = __Global.aTu(cursors[_cursor].fStmtRS, cursors[_cursor].fRowNum, cursors[_cursor].fColGeom);
                result = LorlaRel.RTL.__Global.VarArrayCreate(new int[] { 0, size + 1 }, 5);
                LorlaRel.RTL.__Global.VarFromPtr(result, tmp, size + 1);
            }
            else
                result = LorlaRel.RTL.__Global.Unassigned();

            return result;
        }

        /// <summary>
        /// Copies the named column of the current row into a new memory stream and rewinds it to
        /// position 0 so the caller reads from the start. The name is used as given, without
        /// dequoting, and the byte count comes from gTJ.
        /// </summary>
        public override System.IO.Stream sqlQueryGetBlob(string _name, int _cursor)
        {
            int size;
            nint ptr;
            int i;
            byte[] tmp_buffer = null;

            i = cursors[_cursor].fStmtCN.IndexOf(_name);
            size = __Global.gTJ(cursors[_cursor].fStmtRS, cursors[_cursor].fRowNum, i);
            ptr = __Global.aTu(cursors[_cursor].fStmtRS, cursors[_cursor].fRowNum, i);
            System.IO.Stream result = new DRAROVEL_MemoryStream();

            System.Array.Resize(ref tmp_buffer, size);
            System.Runtime.InteropServices.Marshal.Copy(ptr, tmp_buffer, 0, size);
            LorlaRel.RTL.TStreamExtender.WriteBuffer(result, tmp_buffer, size);
            result.Position = 0;
            return result;
        }

        /// <summary>
        /// Copies the geometry column's bytes of the current row into a new array and reports their
        /// count in _size; the column is resolved once and cached in fColGeom.
        /// </summary>
        public override byte[] sqlQueryGetGeomPtr(string _field, int _cursor, ref int _size)
        {
            if (cursors[_cursor].fColGeom < 0)
                cursors[_cursor].fColGeom = cursors[_cursor].fStmtCN.IndexOf(LorlaRel.RTL.__Global.AnsiDequotedStr(_field, '"'));

            nint ptr = __Global.aTu(cursors[_cursor].fStmtRS, cursors[_cursor].fRowNum, cursors[_cursor].fColGeom);
            int size = __Global.gTJ(cursors[_cursor].fStmtRS, cursors[_cursor].fRowNum, cursors[_cursor].fColGeom);
            byte[] tmp= default;

            System.Array.Resize(ref tmp, size);
            System.Runtime.InteropServices.Marshal.Copy(ptr, tmp, 0, size);
            _size = size;

            return tmp;
        }

        /// <summary>
        /// Same copy as the other overload, with _fieldEx preferred over _field when resolving the
        /// column and the bytes wrapped in DRAROVEL_Bytes from offset 0.
        /// </summary>
        public override DRAROVEL_Bytes sqlQueryGetGeomPtr(string _field, string _fieldEx, int _cursor, ref int _size)
        {
            nint ptr;
            byte[] tmpPtr = null;

            if (cursors[_cursor].fColGeom < 0)
            {
                if (LorlaRel.RTL.__Global.IsStringEmpty(_fieldEx))
                    cursors[_cursor].fColGeom = cursors[_cursor].fStmtCN.IndexOf(LorlaRel.RTL.__Global.AnsiDequotedStr(_field, '"'));
                else
                    cursors[_cursor].fColGeom = cursors[_cursor].fStmtCN.IndexOf(LorlaRel.RTL.__Global.AnsiDequotedStr(_fieldEx, '"'));
            }
            ptr = __Global.aTu(cursors[_cursor].fStmtRS, cursors[_cursor].fRowNum, cursors[_cursor].fColGeom);
            int sz = __Global.gTJ(cursors[_cursor].fStmtRS, cursors[_cursor].fRowNum, cursors[_cursor].fColGeom);

            System.Array.Resize(ref tmpPtr, sz);
            System.Runtime.InteropServices.Marshal.Copy(ptr, tmpPtr, 0, sz);
            DRAROVEL_Bytes result = new DRAROVEL_Bytes(tmpPtr, 0);
            _size = sz;

            return result;
        }

        public override object sqlQueryGetGeomObj(string _field, int _cursor)
        {
            object result = null;

            return result;
        }

        /// <summary>
        /// Fills parameter i with raw bytes, keeping the format sqlTablePrepare chose. Without a
        /// stream the bytes come from _data as a byte array whose high bound plus one is the count,
        /// so high bound 99 gives 100 bytes; with a stream its Memory buffer is copied up to the
        /// stream size. An empty _data with no stream leaves the parameter unset.
        /// </summary>
        public override void sqlTableSetGeometry(int _id, string _name, object _data, DRAROVEL_MemoryStream _blob)
        {
            int i = sqlTableGetFieldIndex(_name, _id);
            if (i < 0)
                return;
            if (_blob == null)
            {
                if (LorlaRel.RTL.__Global.VarIsEmpty(_data))
                    return;
                int tmp_sz = LorlaRel.RTL.__Global.VarArrayHighBound(_data, 1) + 1;
                tableStatements[_id].pValues[i] = __Global.LNH(tmp_sz);
                byte[] tmp_byte = _data as byte[];
                System.Runtime.InteropServices.Marshal.Copy(tmp_byte, 0, tableStatements[_id].pValues[i], tmp_sz);
                tableStatements[_id].pLengths[i] = tmp_sz;
            }
            else
            {
                tableStatements[_id].pValues[i] = __Global.LNH((int)LorlaRel.RTL.TStreamExtender.Size(_blob));

                System.Runtime.InteropServices.Marshal.Copy(_blob.Memory, 0,
                    tableStatements[_id].pValues[i],
                    (int)LorlaRel.RTL.TStreamExtender.Size(_blob));

                tableStatements[_id].pLengths[i] = (int)LorlaRel.RTL.TStreamExtender.Size(_blob);
            }
        }

        public override void sqlTableSetGeometry(int _id, string _name, object _data)
        {
        }

        /// <summary>
        /// Blobs use the same byte path as geometry.
        /// </summary>
        public override void sqlTableSetBlob(int _id, string _name, object _data, DRAROVEL_MemoryStream _blob)
        {
            sqlTableSetGeometry(_id, _name, _data, _blob);
        }

        public override void sqlQueryUnPrepareGetGeom(int _cursor)
        {
        }

        /// <summary>
        /// Binding is a plain name lookup; the returned index is what sqlGetBindedField reads by.
        /// </summary>
        public override int sqlBindField(string _field, int _cursor)
        {
            int result = sqlQueryGetFieldIndex(_field, _cursor);
            return result;
        }

        public override void sqlUpdateStart(int _id, string _table)
        {
        }

        public override LorlaRel.RTL.TStringList sqlGetParams(int _idx)
        {
            LorlaRel.RTL.TStringList result = null;
            return result;
        }

        public override void sqlTableCreateParam(int _id, string _name, DRAROVEL_DataType _type, DRAROVEL_SubDataType _subtype, int _size)
        {
        }

        public override void sqlBuild(string _path,
                               DRAROVEL_Extent _extent,
                               DRAROVEL_ShapeType _type,
                               string _storage,
                               string _layerName)
        {
        }

        public override bool sqlQueryGeometryIsText(int _cursor)
        {
            return false;
        }
        #endregion QueryCP
        #endregion SQL

        #region Cursor

        /// <summary>
        /// Makes slot _cursor usable, growing the array to _cursor + 1 when needed: no result, an
        /// empty name list, no server-side cursor, and a name built as "cn" followed by the text of
        /// BTC(), which DECLARE, FETCH, MOVE and CLOSE use.
        /// </summary>
        public override void cursorOpen(int _cursor)
        {
            // cursors list
            if ((cursors != null ? cursors.Length : 0) <= _cursor)
            {
                int len = _cursor + 1;
                System.Array.Resize(ref cursors, len);
            }

            cursors[_cursor].curInUse = true;
            cursors[_cursor].fStmtRS = System.IntPtr.Zero;
            cursors[_cursor].fStmtCN = new LorlaRel.RTL.TStringList();

            cursors[_cursor].cursorActive = false;
            cursors[_cursor].cursorName = LorlaRel.RTL.__Global.Format("cn%s", new object[] { __Global.BTC() });
        }

        /// <summary>
        /// Closes the query, frees the name list and marks the slot unused, then trims unused slots
        /// from the end. With four slots of which 0 to 2 are in use, closing 3 shrinks the array to
        /// 3; with 0, 2 and 3 in use, closing 1 shrinks nothing because slot 3 is still in use.
        /// </summary>
        public override void cursorClose(int _cursor)
        {
            sqlQueryClose(_cursor);
            cursors[_cursor].curInUse = false;
            object spw_local0 = cursors[_cursor].fStmtCN;
            LorlaRel.RTL.__Global.FreeObject(ref spw_local0);
            cursors[_cursor].fStmtCN = (LorlaRel.RTL.TStringList)spw_local0;

            // reset unused cursors
            int i;
            int HB0 = 0;
            int HB1 = (cursors != null ? cursors.Length : 0) - 1;
            for (i = HB1; i >= HB0; i--)
            {
                if (!cursors[i].curInUse)
                    System.Array.Resize(ref cursors, i);
                else
                    break;
            }
        }

        /// <summary>
        /// Highest slot index, -1 when the array is empty or null.
        /// </summary>
        public override int getLastCursor()
        {
            int result = (cursors != null ? cursors.Length : 0) - 1;
            return result;
        }
        #endregion Cursor

        /// <summary>
        /// Closes cursors from the highest index down, since cursorClose trims the array from the
        /// end, then disconnects, unloads the library through FinalizeProvider and runs the base
        /// teardown.
        /// </summary>
        protected internal override void doDestroy()
        {
            int i;
            int HB0 = 0;
            int HB1 = (cursors != null ? cursors.Length : 0) - 1;
            for (i = HB1; i >= HB0; i--)
                cursorClose(i);

            sqlDisconnect();
            connectionHandle = System.IntPtr.Zero;
            FinalizeProvider();
            base.doDestroy();
        }

        /// <summary>
        /// Default constructor.
        ///</summary>
        public DRAROVEL_DbLibpq()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            global::Internal.cc6.VTki();

            // PostgreSQL numbers statement parameters as $1, $2 and so on, hence the $ prefix.
            ParameterPrefix = new string('$', 1);
            connectionHandle = System.IntPtr.Zero;
            sharedConnection = null;
            openCursorTransactions = 0;

            // Two table slots and cursors 0 and 1 exist from the start; sqlQueryStructure reads
            // cursor 0.
            System.Array.Resize(ref tableStatements, 2);
            int i;
            int HB0 = 0;
            int HB1 = 1;
            for (i = HB0; i <= HB1; i++)
                cursorOpen(i);
        }

        #region DRAROVEL_DbAbstract

        ///<inheritdoc/>
        public override bool InitializeProvider()
        {
            // The library is loaded before the base initialization, and a load failure throws from
            // loadLibrary so the base step is not reached.
            loadLibrary("libpq.dll");
            bool result = base.InitializeProvider();
            return result;
        }
        ///<inheritdoc/>
        public override void FinalizeProvider()
        {
            // Unloads only a loaded library, then finalizes the base.
            if (libraryLoaded)
                unloadLibrary();
            base.FinalizeProvider();
        }

        /// <inheritdoc/>
        public override string GetLastErrorMessage()
        {
            // Returns the connection's error text through PQerrorMessage, or an empty string when
            // no handle is held.
            nint proc;

            string result = "";
            if (connectionHandle != System.IntPtr.Zero)
            {
                proc = __Global.PQerrorMessage(connectionHandle);
                result = __Global.PtrToUtf8String(proc);
            }

            return result;
        }
        /// <inheritdoc/>
        public override
        DRAROVEL_DbAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        #region MetaClass
        /// <inheritdoc/>
        public new class MetaClass : DRAROVEL_DbAbstract.MetaClass
        {
            /// <summary>
            ///  Singleton for the provider class instance.
            /// </summary>
            public static readonly MetaClass Instance;

            /// <inheritdoc/>
            public
            override System.Type ActualType()
            {
                return typeof(DRAROVEL_DbLibpq);
            }

            /// <inheritdoc/>
            public
            override object @new()
            {
                return new DRAROVEL_DbLibpq();
            }
            /// <summary>
            ///  Forbid the default constructor.
            /// </summary>
            protected internal MetaClass()
            {
                avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
                global::Internal.cc6.VTki();
            }

            static MetaClass()
            {
                avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
                global::Internal.cc6.VTki();

                // The singleton is built once, when the class is first used.
                Instance = new DRAROVEL_DbLibpq.MetaClass();
            }
        }
        #endregion MetaClass

        #endregion DRAROVEL_DbAbstract

        #region Nested types
        /// <summary>
        /// Internal cursor state.
        /// </summary>
        public struct T_cursorDB_Libpq
        {
            /// <summary>
            /// State of one cursor slot. curInUse is set by cursorOpen and cleared by cursorClose,
            /// which trims trailing slots whose flag is false; fStmtRS below is the current result
            /// handle.
            /// </summary>
            public bool curInUse;
            // result
            public nint fStmtRS;
            /// <summary>
            /// Status of the result in fStmtRS, stored by checkCursorResult; 2 also marks a reset
            /// slot, and 7 makes sqlQueryClose roll back.
            /// </summary>
            public int fStmtRC;
            /// <summary>
            /// Column descriptions, at the same index as the names in fStmtCN.
            /// </summary>
            public T_cursorDB_Libpq.T_fStmtCT_Libpq[] fStmtCT;
            public LorlaRel.RTL.TStringList fStmtCN;
            /// <summary>
            /// Row of fStmtRS the getters read; for a DECLARE cursor it counts within the current
            /// batch.
            /// </summary>
            public int fRowNum;
            public int fAffCount;
            /// <summary>
            /// Rows in the current result or batch, taken from GT1.
            /// </summary>
            public int fCount;
            /// <summary>
            /// Text last run, compared by sqlQueryOpen when FReuseQuery is set; empty after
            /// sqlQueryReset.
            /// </summary>
            public string oldQuery;
            /// <summary>
            /// Cached column indexes for the uid, geometry, shape type and minimum coordinates; -1
            /// means not yet looked up for the current result.
            /// </summary>
            public int fColUid;
            public int fColGeom;
            public int fColShpType;
            public int fColXmin;
            public int fColYmin;
            /// <summary>
            /// True while the slot runs a server-side DECLARE cursor read in batches;
            /// sqlQueryMoveNext clears it briefly around its own close.
            /// </summary>
            public bool cursorActive;
            /// <summary>
            /// Server-side cursor name, formatted into the DECLARE text and used by FETCH, MOVE and
            /// CLOSE.
            /// </summary>
            public string cursorName;
            // internal cursor info element
            public struct T_fStmtCT_Libpq
            {
                /// <summary>
                /// Type OID from describeField, which picks the reader in sqlQueryGetFieldById and
                /// the field type in sqlQueryStructure.
                /// </summary>
                public int dType;
                public string dName;
                public int dSize;
                public int dPrec;
            }
        }

        /// <summary>
        /// Internal prepared table statement.
        /// </summary>
        public struct T_fStmtCP_Libpq
        {
            /// <summary>
            /// Describing result from sqlTablePrepare whose columns give the parameter types and
            /// lengths; non-zero means prepared.
            /// </summary>
            public nint stmtFP;
            /// <summary>
            /// Result of the last run, kept by checkTableResult and cleared by the next run or by
            /// sqlTableClose.
            /// </summary>
            public nint stmtT;
            /// <summary>
            /// Native command text from the part after ';', freed by sqlTableClose.
            /// </summary>
            public nint command;
            /// <summary>
            /// Parameter count and the length of each of the four arrays below.
            /// </summary>
            public int nParams;
            public uint[] pTypes;
            public nint[] pValues;
            /// <summary>
            /// Byte lengths, taken from STo at prepare time and set per value by
            /// sqlTableSetGeometry and the boolean case of sqlTableSetField.
            /// </summary>
            public int[] pLengths;
            public int[] pFormats;
        }

        /// <summary>
        /// Read position for the value readers plus the provider, which readTime and readTimestamp
        /// need for the connection's datetime setting; readHstore moves ptvar forward.
        /// </summary>
        internal struct T_valueReader
        {
            public nint ptvar;
            public DRAROVEL_DbLibpq owner;
        }

        /// <summary>
        /// Arguments and results for adjustFieldSize; owner, _cursor and _index let it measure a
        /// text value in the current row.
        /// </summary>
        internal struct T_fieldInfo
        {
            public int _dSize;
            public DRAROVEL_DbLibpq owner;
            public int _cursor;
            public int _index;
            public int _dPrec;
        }
        #endregion Nested types

        #region Field size
        /// <summary>
        /// Sets size and precision from the type OID and its modifier, where -1 means no modifier.
        /// </summary>
        internal static void adjustFieldSize(ref T_fieldInfo record, uint _objectid, int _atttypmod)
        {
            switch (_objectid)
            {
                case 25: // text
                    // A text modifier is the length plus 4; without one the length of the current
                    // row's value from gTJ is taken.
                    if (_atttypmod != -1)
                        record._dSize = _atttypmod - 4;
                    else
                        record._dSize = __Global.gTJ(record.owner.cursors[record._cursor].fStmtRS, record.owner.cursors[record._cursor].fRowNum, record._index);
                    break;
                case 17:
                case 18:
                case 19:
                case 1042:
                case 1043:
                case 142:
                case 2276:
                case 1033:
                case 829:
                case 650:
                case 869:
                    // For these types the modifier is the declared length plus 4, so a varchar(50)
                    // column with modifier 54 gets size 50; a modifier below 4 leaves the size at
                    // 0.
                    if (_atttypmod >= 4)
                        record._dSize = _atttypmod - 4;
                    break;
                case 2950: // uuid
                    record._dSize = 38;
                    break;
                case 1700: // numeric
                    if (_atttypmod != -1)
                    {
                        // Precision sits in the high 16 bits and scale in the low 16 bits of the
                        // modifier minus 4: numeric(10,2) has modifier 655366, and 655362 >> 16
                        // gives 10 while 655362 & 0xffff gives 2.
                        record._dSize = (_atttypmod - 4) >> 16 & 0xffff;
                        record._dPrec = _atttypmod - 4 & 0xffff;
                    }
                    else
                    {
                        // Unconstrained numeric falls back to size 18 and precision 8.
                        record._dSize = 18;
                        record._dPrec = 8;
                    }
                    break;
                case 1560: // bit
                case 1562: // varbit
                    // Bit lengths round up to whole bytes: a modifier of 10 gives (10 + 7) / 8 =
                    // 2.
                    if (_atttypmod != -1)
                        record._dSize = (_atttypmod + 7) / 8;
                    break;
                case 1083:
                case 1266:
                case 1114:
                case 1184:
                case 1186:
                    // For time types the modifier is taken as the precision itself, e.g. 3 for
                    // time(3).
                    if (_atttypmod != -1)
                        record._dPrec = _atttypmod;
                    break;
                default:
                    break;
            }
        }
        #endregion Field size

        #region Value readers
        /// <summary>
        /// Copies eight bytes and swaps byte i with byte 7 - i for i from 0 to 3, reversing the
        /// big-endian value for BitConverter on a little-endian machine; 00 00 00 00 00 00 00 01
        /// reads as 1.
        /// </summary>
        internal static long readInt64(ref T_valueReader record)
        {
            byte[] tmpdata = new byte[8];
            System.Runtime.InteropServices.Marshal.Copy(record.ptvar, tmpdata, 0, 8);
            int i;
            byte a;
            int HB0 = 3;
            for (i = 0; i <= HB0; i++)
            {
                a = tmpdata[i];
                tmpdata[i] = tmpdata[7 - i];
                tmpdata[7 - i] = a;
            }
            long integer = System.BitConverter.ToInt64(tmpdata, 0);

            return integer;
        }

        internal static double readMoney(ref T_valueReader record)
        {
            // The stored integer counts hundredths: 12345 reads as 123.45.
            double tmpvalue = readInt64(ref record) / 100d;
            return tmpvalue;
        }

        /// <summary>
        /// Reverses four bytes with two swaps, then reads them as a float.
        /// </summary>
        internal static float readFloat(ref T_valueReader record)
        {
            byte[] tmpdata = new byte[4];
            System.Runtime.InteropServices.Marshal.Copy(record.ptvar, tmpdata, 0, 4);
            int i;
            byte a;
            int HB0 = 1;
            for (i = 0; i <= HB0; i++)
            {
                a = tmpdata[i];
                tmpdata[i] = tmpdata[3 - i];
                tmpdata[3 - i] = a;
            }
            float real = System.BitConverter.ToSingle(tmpdata, 0);

            return real;
        }

        /// <summary>
        /// Same reversal as readInt64, read as a double.
        /// </summary>
        internal static double readDouble(ref T_valueReader record)
        {
            byte[] tmpdata = new byte[8];
            System.Runtime.InteropServices.Marshal.Copy(record.ptvar, tmpdata, 0, 8);
            int i;
            byte a;
            int HB0 = 3;
            for (i = 0; i <= HB0; i++)
            {
                a = tmpdata[i];
                tmpdata[i] = tmpdata[7 - i];
                tmpdata[7 - i] = a;
            }
            double doubling = System.BitConverter.ToDouble(tmpdata, 0);

            return doubling;
        }

        /// <summary>
        /// Returns 0 when _buf is 0 or above 64, or when the low 6 bits of _rdwr exceed _buf. These
        /// bounds keep pointPos and the _pub_key index in range.
        /// </summary>
        internal static double readNumeric(ref T_valueReader record, global::Internal.BcdNumeric _numeric_struct)
        {
            byte pointPos;
            string digits;
            int pos;

            double result = 0;
            // A zero digit count yields 0 before any digit is read; YVKh produces that count for a
            // zero value.
            if (_numeric_struct._buf == 0)
                return result;
            if ((_numeric_struct._buf > 64) || ((_numeric_struct._rdwr & 0x3F) > _numeric_struct._buf))
                return result;

            digits = "";
            // pointPos is _buf minus the scale in the low 6 bits of _rdwr. The decimal point goes
            // before the digit at that position.
            pointPos = (byte)(_numeric_struct._buf - (_numeric_struct._rdwr & 0x3F));
            int HB0 = _numeric_struct._buf - 1;
            for (pos = 0; pos <= HB0; pos++)
            {
                if (pos == pointPos)
                {
                    // A point before the first digit gets a leading "0", so _buf 2, scale 2 and
                    // _pub_key {0x05} give "0.05".
                    if (pos == 0)
                        digits += "0";
                    digits += ".";
                }

                // Digits are packed two per byte, high nibble first. _buf 4, scale 2 and _pub_key
                // {0x12, 0x34} give "12.34".
                if ((pos & 0x1) == 0)
                    digits += new string((char)(short)(((_numeric_struct._pub_key[pos / 2] & 0xF0) >> 4) + 48), 1);
                else
                    digits += new string((char)(short)((_numeric_struct._pub_key[pos / 2] & 0x0F) + 48), 1);
            }
            // With scale 0 pointPos equals _buf and the loop never reaches it, so _buf 3 and
            // _pub_key {0x12, 0x30} give "123" without a point.
            result = LorlaRel.RTL.__Global.DotStrToFloat(digits);

            return result;
        }

        /// <summary>
        /// Reads a big-endian int2 value.
        /// </summary>
        internal static short tVKC(ref T_valueReader record)
        {
            byte[] tmpdata = new byte[2];
            System.Runtime.InteropServices.Marshal.Copy(record.ptvar, tmpdata, 0, 2);
            // The short cast keeps the sign, so FF FE reads as -2.
            return (short)((tmpdata[0] << 8) | tmpdata[1]);
        }

        /// <summary>
        /// Reads a big-endian int4 value; readDate reads its day count through it.
        /// </summary>
        internal static int tVKf(ref T_valueReader record)
        {
            byte[] tmpdata = new byte[4];
            System.Runtime.InteropServices.Marshal.Copy(record.ptvar, tmpdata, 0, 4);
            // Shifting the first byte by 24 fills the sign bit, so FF FF FF FF reads as -1, the
            // value readHstore compares a value length with.
            return (tmpdata[0] << 24) | (tmpdata[1] << 16) | (tmpdata[2] << 8) | tmpdata[3];
        }

        /// <summary>
        /// Reader of type 27 (tid); its reading is lost. Raises, so the value reads as Unassigned.
        /// </summary>
        internal static object CVKa(ref T_valueReader record)
        {
            throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_LAYERSQLERROR), "lost reader CVKa (type 27)", 0);
        }

        /// <summary>
        /// Reads a binary numeric (int2 digit count, weight, sign and display scale, then the
        /// base-10000 digits) into the packed decimal digits readNumeric takes: the digits from the
        /// first integer position down to the display scale, two per byte. The sign is applied to
        /// readNumeric's result.
        /// </summary>
        internal static double YVKh(ref T_valueReader record)
        {
            byte[] head = new byte[8];
            System.Runtime.InteropServices.Marshal.Copy(record.ptvar, head, 0, 8);
            // The eight-byte header holds four big-endian int2 fields; sign is read without the
            // short cast because it is only compared with 0x4000.
            int ndigits = (short)((head[0] << 8) | head[1]);
            int weight  = (short)((head[2] << 8) | head[3]);
            int sign    = (head[4] << 8) | head[5];
            int dscale  = (short)((head[6] << 8) | head[7]);
            // A negative digit count is treated as no digits.
            int[] groups = new int[System.Math.Max(ndigits, 0)];
            byte[] tmpdata = new byte[2 * groups.Length];
            if (groups.Length > 0)
                System.Runtime.InteropServices.Marshal.Copy(record.ptvar + 8, tmpdata, 0, tmpdata.Length);
            for (int i = 0; i < groups.Length; i++)
                groups[i] = (tmpdata[2 * i] << 8) | tmpdata[2 * i + 1];

            // Decimal digits: group k stands for 10000^(weight - k); the integer part comes
            // from groups 0..weight, the fraction gives dscale digits.
            var text = new System.Text.StringBuilder();
            // Example 1234.5678: ndigits 2, weight 0, dscale 4 and groups {1234, 5678} give "1234"
            // here and "5678" below, so digits is "12345678" with scale 4 and readNumeric returns
            // 1234.5678.
            for (int g = 0; g <= weight; g++)
                text.Append((g < groups.Length ? groups[g] : 0).ToString("0000"));
            var frac = new System.Text.StringBuilder();
            // Groups before the first stored one count as 0: 0.05 has weight -1, dscale 2 and
            // groups {500}, so no integer group is written, group 0 gives "0500", cut to "05", and
            // readNumeric puts the point before it for 0.05.
            for (int g = weight + 1; frac.Length < dscale; g++)
                frac.Append((g >= 0 && g < groups.Length ? groups[g] : 0).ToString("0000"));
            if (frac.Length > dscale)
                frac.Length = dscale;
            // Leading zeros of the integer part are trimmed; a zero with dscale 0 leaves digits ""
            // and so _buf 0, which readNumeric turns into 0.
            string digits = text.ToString().TrimStart('0') + frac.ToString();
            int scale = dscale;
            // readNumeric rejects more than 64 digits, so the lowest digits are dropped and the
            // scale lowered by the same count: 70 digits with scale 10 keep 64 digits with scale
            // 4.
            if (digits.Length > 64)
            {
                scale -= digits.Length - 64;
                digits = digits.Substring(0, 64);
            }
            // A scale pushed below 0 by that cut is clamped to 0.
            if (scale < 0)
                scale = 0;

            var bcd = new global::Internal.BcdNumeric();
            bcd._buf = (byte)digits.Length;
            // The scale goes in the low 6 bits, the part of _rdwr readNumeric reads.
            bcd._rdwr = (byte)(scale & 0x3F);
            for (int pos = 0; pos < digits.Length; pos++)
            {
                int d = digits[pos] - '0';
                if ((pos & 0x1) == 0)
                    bcd._pub_key[pos / 2] |= (byte)(d << 4);
                else
                    bcd._pub_key[pos / 2] |= (byte)d;
            }
            double result = readNumeric(ref record, bcd);
            // Only sign 0x4000 negates the result; other sign values return it as read.
            return sign == 0x4000 ? -result : result;
        }

        internal static bool readBoolean(ref T_valueReader record)
        {
            byte[] tmpdata = new byte[1];
            System.Runtime.InteropServices.Marshal.Copy(record.ptvar, tmpdata, 0, 1);
            // Any non-zero byte reads as true.
            bool boolean = (sbyte)tmpdata[0] != 0;

            return boolean;
        }

        internal static System.DateTime readDate(ref T_valueReader record)
        {
            // The int4 day count is shifted by 693593 + 36526 = 730119 days and multiplied by
            // 864000000000, the number of 100-nanosecond ticks in a day, then clamped between LRg
            // and nRU; writeDate subtracts the same 36526 on the way out.
            System.DateTime result = new System.DateTime((tVKf(ref record) + 693593 + 36526) * 864000000000L);
            if (result < __Global.LRg)
                result = __Global.LRg;
            if (result > __Global.nRU)
                result = __Global.nRU;
            return result;
        }

        internal static System.DateTime readTime(ref T_valueReader record)
        {
            byte[] tmpdata = new byte[8];
            System.Runtime.InteropServices.Marshal.Copy(record.ptvar, tmpdata, 0, 8);
            int i;
            double tmpvalue;
            byte a;
            int HB0 = 3;
            for (i = 0; i <= HB0; i++)
            {
                a = tmpdata[i];
                tmpdata[i] = tmpdata[7 - i];
                tmpdata[7 - i] = a;
            }
            // The connection's integer-datetimes setting picks the layout: an int64 of
            // microseconds divided down to seconds, or a double of seconds.
            if ((record.owner.sharedConnection as global::Internal.LibpqConnection).is_INTEGER_DATETIMES())
                tmpvalue = System.BitConverter.ToInt64(tmpdata, 0) / 1000000d;
            else
                tmpvalue = System.BitConverter.ToDouble(tmpdata, 0);
            // Seconds become a fraction of a day, so 43200 seconds give 0.5, which FromOADate
            // reads as noon.
            tmpvalue = tmpvalue / 86400d;
            // OLE dates below zero keep the day part negative and the time part positive, so a
            // plain negative day count is remapped; with TruncS giving -1 and Frac giving -0.25,
            // -1.25 becomes -1 - 2 + 0.25 = -2.75.
            if ((tmpvalue <= 0.0d) && (LorlaRel.RTL.__Global.Frac(tmpvalue) < 0.0d))
                tmpvalue = LorlaRel.RTL.__Global.TruncS(tmpvalue) - 2 - LorlaRel.RTL.__Global.Frac(tmpvalue);

            System.DateTime result = System.DateTime.FromOADate(tmpvalue);
            return result;
        }

        internal static System.DateTime readTimestamp(ref T_valueReader record)
        {
            byte[] tmpdata = new byte[8];
            System.Runtime.InteropServices.Marshal.Copy(record.ptvar, tmpdata, 0, 8);
            int i;
            double tmpvalue;
            byte a;
            int HB0 = 3;
            for (i = 0; i <= HB0; i++)
            {
                a = tmpdata[i];
                tmpdata[i] = tmpdata[7 - i];
                tmpdata[7 - i] = a;
            }
            if ((record.owner.sharedConnection as global::Internal.LibpqConnection).is_INTEGER_DATETIMES())
                tmpvalue = System.BitConverter.ToInt64(tmpdata, 0) / 1000000.0d;
            else
                tmpvalue = System.BitConverter.ToDouble(tmpdata, 0);

            // 3155846400 seconds equal 36526 days of 86400 seconds, the same day offset readDate
            // and writeDate use; a stored 0 becomes 36526.0 here.
            tmpvalue = tmpvalue + 3155846400.0d;
            tmpvalue = tmpvalue / 86400;
            if ((tmpvalue <= 0.0d) && (LorlaRel.RTL.__Global.Frac(tmpvalue) < 0.0d))
                tmpvalue = LorlaRel.RTL.__Global.TruncS(tmpvalue) - 2 - LorlaRel.RTL.__Global.Frac(tmpvalue);

            System.DateTime result = System.DateTime.FromOADate(tmpvalue);
            return result;
        }

        internal static string readString(ref T_valueReader record)
        {
            // The value is decoded from UTF-8 through PtrToUtf8String.
            string result = __Global.PtrToUtf8String(record.ptvar);
            return result;
        }

        internal static string readGuid(ref T_valueReader record)
        {
            byte[] tmpdata = new byte[16];
            System.Runtime.InteropServices.Marshal.Copy(record.ptvar, tmpdata, 0, 16);
            // The 16 bytes go to the Guid byte-array constructor as stored, and its ToString gives
            // the hyphenated text.
            string guid = new System.Guid(tmpdata).ToString();

            return guid;
        }

        /// <summary>
        /// Builds a text of "key"="value" pairs separated by commas from the hstore value, moving
        /// record.ptvar past each key and value by the lengths read; a pair whose value length is
        /// -1 adds nothing to the text.
        /// </summary>
        internal static string readHstore(ref T_valueReader record)
        {
            int iter;
            int i;
            int strLength;
            int strvLength;
            string strField;
            string strValue;
            System.Text.StringBuilder strTemp = new System.Text.StringBuilder();
            string _hstore;
            try
            {
                iter = tVKf(ref record);
                for (i = 0; i <= iter - 1; i++)
                {
                    strLength = tVKf(ref record);
                    strField = readString(ref record);
                    record.ptvar = record.ptvar + strLength;
                    strvLength = tVKf(ref record);
                    if (strvLength == -1)
                        strValue = "";
                    else
                    {
                        strValue = readString(ref record);
                        record.ptvar = record.ptvar + strvLength;
                        strTemp.Append(LorlaRel.RTL.__Global.Format("\"%s\"=\"%s\"", new object[]{ strField, strValue }));
                        if (i < iter - 1)
                            strTemp.Append(',');
                    }
                }
            }
            finally
            {
                // The text is taken before FreeObject releases the builder.
                _hstore = strTemp.ToString();
                object spw_local0 = strTemp;
                LorlaRel.RTL.__Global.FreeObject(ref spw_local0);
                strTemp = (System.Text.StringBuilder)spw_local0;
            }

            return _hstore;
        }
        #endregion Value readers

        #region Value writers
        /// <summary>
        /// Copies the first len bytes of source to the start of dest.
        /// </summary>
        internal void copyBytes(byte[] source, ref byte[] dest, uint len)
        {
            System.Buffer.BlockCopy(source, 0, dest, 0, (int)len);
        }

        /// <summary>
        /// Copies len bytes into dest at pos and advances pos by len, so pos 4 and len 8 leave pos
        /// at 12.
        /// </summary>
        internal void appendBytes(ref byte[] dest, ref int pos, byte[] source, uint len)
        {
            System.Buffer.BlockCopy(source, 0, dest, pos, (int)len);
            pos = pos + (int)len;
        }

        /// <summary>
        /// Puts a two-byte buffer from LNH into proc and writes value high byte first, so 0x1234 is
        /// stored as 12 34; the caller's slot keeps the buffer until the table methods free it with
        /// ptr_done.
        /// </summary>
        internal void writeInt16(ref nint proc, ushort value)
        {
            byte[] buf = new byte[2];
            proc = __Global.LNH(2);

            buf[1] = (byte)(value);
            buf[0] = (byte)(value >> 8);
            System.Runtime.InteropServices.Marshal.Copy(buf, 0, proc, 2);
        }

        /// <summary>
        /// Writes value high byte first into a four-byte buffer from LNH; 1 is stored as 00 00 00
        /// 01.
        /// </summary>
        internal void writeInt32(ref nint proc, uint value)
        {
            byte[] buf = new byte[4];
            proc = __Global.LNH(4);

            buf[3] = (byte)(value);
            buf[2] = (byte)(value >> 8);
            buf[1] = (byte)(value >> 16);
            buf[0] = (byte)(value >> 24);
            System.Runtime.InteropServices.Marshal.Copy(buf, 0, proc, 4);
        }

        /// <summary>
        /// Eight bytes, most significant first, the order readInt64 reverses back.
        /// </summary>
        internal void writeInt64(ref nint proc, long value)
        {
            byte[] tmpdata = new byte[8];
            proc = __Global.LNH(8);

            tmpdata[7] = (byte)(value >> 0);
            tmpdata[6] = (byte)(value >> 8);
            tmpdata[5] = (byte)(value >> 16);
            tmpdata[4] = (byte)(value >> 24);
            tmpdata[3] = (byte)(value >> 32);
            tmpdata[2] = (byte)(value >> 40);
            tmpdata[1] = (byte)(value >> 48);
            tmpdata[0] = (byte)(value >> 56);
            System.Runtime.InteropServices.Marshal.Copy(tmpdata, 0, proc, 8);
        }

        internal void writeFloat(ref nint proc, float value)
        {
            byte[] tmpdata = new byte[4];
            proc = __Global.LNH(4);

            // GetBytes replaces the array allocated above; its four bytes are reversed into
            // big-endian order before copying.
            tmpdata = System.BitConverter.GetBytes(value);
            int i;
            byte a;
            int HB0 = 1;
            for (i = 0; i <= HB0; i++)
            {
                a = tmpdata[i];
                tmpdata[i] = tmpdata[3 - i];
                tmpdata[3 - i] = a;
            }
            System.Runtime.InteropServices.Marshal.Copy(tmpdata, 0, proc, 4);
        }

        internal void writeDouble(ref nint proc, double value)
        {
            byte[] tmpdata = new byte[8];
            proc = __Global.LNH(8);

            // GetBytes replaces the array allocated above, and its eight bytes are reversed as in
            // writeInt64's order before copying.
            tmpdata = System.BitConverter.GetBytes(value);
            byte a;
            int i;
            int HB0 = 3;
            for (i = 0; i <= HB0; i++)
            {
                a = tmpdata[i];
                tmpdata[i] = tmpdata[7 - i];
                tmpdata[7 - i] = a;
            }
            System.Runtime.InteropServices.Marshal.Copy(tmpdata, 0, proc, 8);
        }

        /// <summary>
        /// One byte from LNH holds the value as it is.
        /// </summary>
        internal void writeByte(ref nint proc, byte value)
        {
            proc = __Global.LNH(1);
            System.Runtime.InteropServices.Marshal.WriteByte(proc, value);
        }

        internal void writeDate(ref nint proc, uint value)
        {
            byte[] tmpdata = new byte[4];
            // Shifts an OLE day number by 36526 so readDate's offset restores it; day 36527
            // becomes 1, and 36525 wraps to FFFFFFFF, which reads back as -1 through tVKf.
            uint adjustedValue = (uint)(value - 36526ul);
            proc = __Global.LNH(4);

            tmpdata[3] = (byte)(adjustedValue);
            tmpdata[2] = (byte)(adjustedValue >> 8);
            tmpdata[1] = (byte)(adjustedValue >> 16);
            tmpdata[0] = (byte)(adjustedValue >> 24);
            System.Runtime.InteropServices.Marshal.Copy(tmpdata, 0, proc, 4);
        }

        /// <summary>
        /// Scales a day fraction to seconds, so 0.5 gives 43200, and writes the eight bytes
        /// reversed, the layout readTime reads.
        /// </summary>
        internal void writeTime(ref nint proc, double value)
        {
            byte[] tmpdata = new byte[8];
            proc = __Global.LNH(8);

            value = value * 86400d;
            tmpdata = System.BitConverter.GetBytes(value);
            if ((sharedConnection as global::Internal.LibpqConnection).is_INTEGER_DATETIMES())
                value = System.BitConverter.ToInt64(tmpdata, 0) * 1000000L;
            else
                value = System.BitConverter.ToDouble(tmpdata, 0);
            tmpdata = System.BitConverter.GetBytes(value);
            byte a;
            int i;
            int HB0 = 3;
            for (i = 0; i <= HB0; i++)
            {
                a = tmpdata[i];
                tmpdata[i] = tmpdata[7 - i];
                tmpdata[7 - i] = a;
            }
            System.Runtime.InteropServices.Marshal.Copy(tmpdata, 0, proc, 8);
        }

        /// <summary>
        /// Turns OLE days into seconds from the base readTimestamp uses: 36526.5 days give
        /// 3155889600 seconds, and subtracting 3155846400 leaves 43200; the eight bytes are then
        /// reversed.
        /// </summary>
        internal void writeTimestamp(ref nint proc, double value)
        {
            byte[] tmpdata = new byte[8];
            proc = __Global.LNH(8);

            value = value * 86400;
            value = value - 3155846400.0d;
            tmpdata = System.BitConverter.GetBytes(value);
            if ((sharedConnection as global::Internal.LibpqConnection).is_INTEGER_DATETIMES())
                value = System.BitConverter.ToInt64(tmpdata, 0) * 1000000L;
            else
                value = System.BitConverter.ToDouble(tmpdata, 0);
            tmpdata = System.BitConverter.GetBytes(value);
            byte a;
            int i;
            int HB0 = 3;
            for (i = 0; i <= HB0; i++)
            {
                a = tmpdata[i];
                tmpdata[i] = tmpdata[7 - i];
                tmpdata[7 - i] = a;
            }
            System.Runtime.InteropServices.Marshal.Copy(tmpdata, 0, proc, 8);
        }
        #endregion Value writers
    }
}
