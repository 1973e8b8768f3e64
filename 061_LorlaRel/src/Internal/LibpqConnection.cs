/*
 * Wraps a native libpq handle to a PostgreSQL server behind the DRAROVEL_AnyConnection interface.
 * Open reads the connection string from Params, connects through check_conn, and records whether
 * the server uses integer datetimes. exec_command turns a command string into a native pointer,
 * runs it with PQexec and checks it with check_result; both the result and the pointer are freed
 * even when an error is thrown. Close and doDestroy release the handle and reset it to zero, and
 * the nested MetaClass is a singleton factory for new, unopened instances.
 */
namespace Internal
{
    using System;
    using System.IO.Compression;
    using System.Text;

    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;
    using static LorlaRel.RENNORIX.__Global;
    using static LorlaRel.RTL.__Global;

    /// <summary>
    /// Internal usage only.
    /// </summary>
    internal unsafe class LibpqConnection : DRAROVEL_AnyConnection
    {
        /// <summary>
        /// Native connection handle; IntPtr.Zero means no connection is held, which is what Close
        /// tests.
        /// </summary>
        private IntPtr m_conn;
        /// <summary>
        /// Set only by Open, and true only when the server reports "on" for integer_datetimes.
        /// </summary>
        private Boolean _Integer_Datetimes;

        /// <summary>
        /// Internal usage only.
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="aMsg"></param>
        internal void check_conn(IntPtr conn, string aMsg
            )
        {
            // The handle is stored before the status check, so even a failed connection stays in
            // m_conn and a later Close will finish it.
            m_conn = conn;
            // Any status other than zero (CONNECTION_OK in libpq) counts as failure.
            if (PQstatus(m_conn) != 0)
            {
                string sMsg = GIS_RS_ERR_SERVER_ERROR;
                string sAdd = rtl.asString(PQerrorMessage(m_conn));
                // The caller's message is used only when libpq returns no text.
                if (IsStringEmpty(sAdd)) sAdd = aMsg;
                throw new EGIS_Exception(_rsrc(sMsg), sAdd, 0);
            }
        }

        /// <summary>
        /// Internal usage only.
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="aMsg"></param>
        internal void check_result(IntPtr conn
        ,string aMsg
        )
        {
            ExecStatusType sta;
            string sing;
            string sStat;
            String sMsg;
            sta = PQresultStatus(conn);
            // Only these three statuses count as success; any other status falls through and
            // throws.
            if (sta == ExecStatusType.PGRES_COMMAND_OK ||
                sta == ExecStatusType.PGRES_EMPTY_QUERY ||
                sta == ExecStatusType.PGRES_TUPLES_OK)
                return;

            sing = rtl.asString(PQresultErrorMessage(conn));
            if (IsStringEmpty(sing))
                sing = aMsg;

            // Adds libpq field 'C' (SQLSTATE) and then 'P' (statement position) to the message.
            sStat = rtl.asString(PQresultErrorField(conn, 'C'));
            sing = sing + "\r\n(State) " + sStat;

            sStat = rtl.asString(PQresultErrorField(conn, 'P'));
            // A missing or non-numeric position becomes -1, so an empty field gives
            // "(Position)-1".
            sing = sing + "\r\n(Position)" + StrToIntDef(sStat, -1).ToString();

            sMsg = GIS_RS_ERR_SERVER_ERROR;
            throw new EGIS_Exception(_rsrc(sMsg), sing, 0);

        }

        /// <summary>
        /// Internal usage only.
        /// </summary>
        internal void set_encoding_utf8()
        {
            // Produces SET client_encoding='UTF8' through the %s placeholder.
            var val = "UTF8";
            var Q = Format(@"SET client_encoding='%s'",
                new object[] { val }
            );
            exec_command(Q);
        }

        /// <summary>
        /// Internal usage only.
        /// </summary>
        /// <param name="cmd"></param>
        internal void exec_command(string cmd
            )
        {
            IntPtr t1 = IntPtr.Zero;
            int len = 0;
            IntPtr t2 = IntPtr.Zero;
            try
            {
                t2 = ptr_from_string(cmd, ref len);
                t1 = PQexec(m_conn, t2);
                check_result(t1, "Failed to exec command");
            }
            finally
            {
                // Runs in finally, so a result is freed even when check_result throws.
                PQclear(t1);
                ptr_done(ref t2);
            }
        }

        /// <summary>
        /// Internal usage only.
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        internal string asUTF8String(string v
            )
        {
            // Decodes the bytes that rtl.BytesOf returns for v as UTF-8.
            string retObj = Encoding.UTF8.GetString(rtl.BytesOf(v));
            return retObj;
        }

        /// <summary>
        /// Internal usage only.
        /// </summary>
        protected internal override void doDestroy()
        {
            // The native connection is finished before the handle is zeroed and the base teardown
            // runs.
            Close();
            m_conn = IntPtr.Zero;
            base.doDestroy();
        }

        /// <summary>
        /// Internal usage only.
        /// </summary>
        public LibpqConnection()
            : base()
        {
            m_conn = IntPtr.Zero;
        }

        /// <inheritdoc/>
        public override void Open()
        {
            IntPtr t1;
            int len = 0;
            // The "LIBPQ" parameter is the libpq connection string; "Layer" appears only in the
            // failure message.
            IntPtr t2 = ptr_from_string(Params.Values["LIBPQ"], ref len);
            try
            {
                check_conn(PQconnectdb(t2), Format("failed to open layer '%s'", new object[] { Params.Values["Layer"] }));
                // len is passed by ref again, so its earlier value is overwritten.
                t1 = ptr_from_string("integer_datetimes", ref len);
                try
                {
                    // Any reply other than exactly "on" leaves the flag false.
                    _Integer_Datetimes = (rtl.asString(PQparameterStatus(m_conn, t1)) == "on");
                }
                finally
                {
                    ptr_done(ref t1);
                }
            }
            finally
            {
                ptr_done(ref t2);
            }
        }

        /// <inheritdoc/>
        public override void Close()
        {
            // The guard means only the first Close finishes the handle, and later calls do
            // nothing.
            if (m_conn != IntPtr.Zero)
            {
                PQfinish(m_conn);
                m_conn = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Internal usage only.
        /// </summary>
        /// <returns></returns>
        public IntPtr get_conn()
        {
            return m_conn;
        }

        /// <summary>
        /// Internal usage only.
        /// </summary>
        /// <returns></returns>
        public Boolean is_INTEGER_DATETIMES()
        {
            return _Integer_Datetimes;
        }

		/// <inheritdoc/>
		public override DRAROVEL_AnyConnection.MetaClass GetMetaClass()
        {
            // Always returns the single shared MetaClass.Instance.
            return MetaClass.Instance;
        }

        /// <summary>
        /// Internal usage only.
        /// </summary>
        public new class MetaClass : DRAROVEL_AnyConnection.MetaClass
        {
            /// <summary>
            /// Internal usage only.
            /// </summary>
            public static readonly LibpqConnection.MetaClass Instance = new LibpqConnection.MetaClass();

            /// <summary>
            /// Internal usage only.
            /// </summary>
            protected internal MetaClass()
            {
            }

            /// <inheritdoc/>
            public override Type ActualType()
            {
                return typeof(LibpqConnection);
            }

            /// <inheritdoc/>
            public override Object @new()
            {
                // Returns a connection whose handle is zero; Open must be called before use.
                return new LibpqConnection();
            }

        }

    }
}
