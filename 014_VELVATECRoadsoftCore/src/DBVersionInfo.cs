/*
 * Reads and maintains a version record kept in a SQL Server database: a DBVersion table, functions
 * that return the database version and the minimum application version, and stored procedures that
 * read and write that record. BootstrapDB creates or patches these objects in one transaction.
 * DoUpgradesIfNeeded compares the deployed scripts with the scripts held in resources, but only
 * when the stored version is below the expected one, and bootstraps again after dropping any that
 * differ. Every Load overload ends in the DbCommand overload, which picks a legacy or a current
 * read path. An instance keeps its connection info so later version, read-only and status changes
 * can be written back.
 */
using DALRINOR.Common.Extensions.PCL;
namespace VELVATEC.Roadsoft.Core
{
    #region using directives

    using SD = System.Diagnostics;
    using SC = System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System;
    using DALRINOR.Entity.Storage;
    using DALRINOR.Entity.Storage.TSQL;
    using System.Security;
    using System.Data.SqlClient;
    using System.Data;
    using System.Data.Common;
    using System.Data.Linq;
    using VELVATEC.Common.DB;
    using DALRINOR.Common.DB.PCL;
    using DALRINOR.Common.PCL.Security;

    #endregion using directives

    /// <summary>
    /// One snapshot of the version record plus the connection used to write changes to it;
    /// instances come from Load, or from the public constructor followed by Bootstrap.
    /// </summary>
    public class DBVersionInfo : IDBVersionInfoProvider
    {
        #region private members
        private Version _DBVersion;
        private string _FWVersion;
        private RoadsoftDBStatus _Status;
        private Version _ExpectedVersion;
        private Version _MinAppVersion;
        private bool _ReadOnly;
        /// <summary>
        /// Used by SetVersion, SetReadOnlyFlag and UpdateRoadsoftDBStatus(status); stays null after
        /// the public constructor until Bootstrap assigns it.
        /// </summary>
        private SqlDBConnectionInfo _ConnectionInfo;

        #endregion
        /// <summary>
        /// Recovers working credentials if needed, then makes sure the version table, both
        /// functions and both procedures exist in their current shape, all inside a single
        /// transaction.
        /// </summary>
        public static void BootstrapDB(SqlDBConnectionInfo connectionInfo)
        {
            if (!connectionInfo.TestConnection())
            {
                // Each stored crypt is decrypted into a candidate password to try when the current
                // one fails to connect.
                List<string> passwords = CoreDBUtils.VelvatecRSUserCrypts.Select(crypt => Security.ReversableDecrypt("RSUser", crypt)).ToList();
                bool succeeded = false;
                // Drops the password that just failed so it is not tried twice; List.Remove takes
                // out only the first match.
                passwords.Remove(connectionInfo.Password);
                foreach (string password in passwords)
                {
                    // Writes into the caller's connectionInfo, so the password that works stays on
                    // that object for every later use.
                    connectionInfo.Password = password;
                    if (connectionInfo.TestConnection())
                    {
                        succeeded = true;
                        break;
                    }
                }
                if (!succeeded)
                {
                    // No candidate connected; connectionInfo.Password is left holding the last
                    // password tried.
                    throw new CoreException("Invalid credentials for RSUser");
                }
            }
            // Every schema step shares this transaction, committed only at the end; if any step
            // throws, disposing the uncommitted transaction rolls back all of them.
            using (SqlConnection conn = new SqlConnection(connectionInfo.ADONETDTCSafeConnectionString))
            {
                conn.Open();
                using (SqlTransaction transaction = conn.BeginTransaction())
                {
                    #region DBVersion table
                    if (!CommonDBUtils.TableExists(transaction, Properties.Resources.DBVersionInfo_DBVersion_TableName))
                    {
                        DALUtils.Inline.ExecuteNonQuery(transaction, Properties.Resources.DBVersionInfo_DBVersion_TableDefinition, null);
                    }
                    else
                    {
                        // An existing table is read in full only to inspect its column set.
                        using (DataTable dt = new DataTable())
                        {
                            DbCommand cmd = transaction.CreateCommand();
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = "SELECT * FROM dbo.DBVersion";
                            dt.Load(cmd.ExecuteReader());
                            if (!dt.Columns.Contains("ReadOnly"))
                            {
                                // DEFAULT 0 fills existing rows, so older databases read as not
                                // read-only.
                                cmd.CommandText = "ALTER TABLE dbo.DBVersion ADD ReadOnly bit NOT NULL DEFAULT 0";
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                    #endregion DBVersion table
                    #region GetRSDBVersion function
                    if (!CommonDBUtils.FunctionExists(transaction, Properties.Resources.DBVersionInfo_GetRSDBVersion_FunctionName))
                    {
                        DALUtils.Inline.ExecuteNonQuery(transaction, Properties.Resources.DBVersionInfo_GetRSDBVersion_FunctionDefinition, null);
                    }
                    else
                    {
                        // Calls the existing function and drops and recreates it from the resource
                        // when its result has no build column, which GetRSVersions needs.
                        string query = "select * from GetDBVersion()";

                        DataTable dt = DALUtils.Inline.GetDataTable(transaction, query, null);
                        if (!dt.Columns.Contains("build"))
                        {
                            CommonDBUtils.DropFunction(transaction, Properties.Resources.DBVersionInfo_GetRSDBVersion_FunctionName);
                            DALUtils.Inline.ExecuteNonQuery(transaction, Properties.Resources.DBVersionInfo_GetRSDBVersion_FunctionDefinition, null);
                        }
                    }
                    #endregion GetRSDBVersion function
                    #region GetMinAppVersion function
                    if (!CommonDBUtils.FunctionExists(transaction, Properties.Resources.DBVersionInfo_GetMinAppVersion_FunctionName))
                    {
                        // The syscolumns check makes the column add a no-op when MinAppVersion
                        // already exists, so the function it supports is always created after its
                        // column.
                        string query = "if not exists (" +
                           "select * from syscolumns " +
                           "where id = object_id('[dbo].DBVersion') and name = 'MinAppVersion') " +
                           "ALTER TABLE dbo.DBVersion ADD MinAppVersion varchar(9) NULL;";
                        DALUtils.Inline.ExecuteNonQuery(transaction, query, null);
                        DALUtils.Inline.ExecuteNonQuery(transaction, Properties.Resources.DBVersionInfo_GetMinAppVersion_FunctionDefinition, null);
                    }
                    #endregion GetMinAppVersion function
                    #region DBVersionInfo proc
                    // Only a missing procedure is created here; an outdated one is replaced by
                    // DoUpgradesIfNeeded, which drops it before calling BootstrapDB again.
                    if (!CommonDBUtils.StoredProcedureExists(transaction, Properties.Resources.DBVersionInfo_DBVersionInfo_ProcName))
                    {
                        DALUtils.Inline.ExecuteNonQuery(transaction, Properties.Resources.DBVersionInfo_DBVersionInfo_ProcedureDefinition, null);
                    }
                    #endregion DBVersionInfo proc
                    #region _UpdateDBVersion proc
                    if (!CommonDBUtils.StoredProcedureExists(transaction, Properties.Resources.DBVersionInfo_DBVersionInfo_UpdateDBVersion_ProcName))
                    {
                        DALUtils.Inline.ExecuteNonQuery(transaction, Properties.Resources.DBVersionInfo_DBVersionInfo_UpdateDBVersion_ProcedureDefinition, null);
                    }
                    #endregion _UpdateDBVersion proc
                    transaction.Commit();
                }
                conn.Close();
            }
        }

        private static void DoUpgradesIfNeeded(SqlDBConnectionInfo connectionInfo, Version expectedRSDBVersion, DbTransaction outerTransaction)
        {
            // Bootstrapping first ensures the version functions exist before GetRSVersions queries
            // them.
            BootstrapDB(connectionInfo);
            Version dbVersion = new Version("0.0.0.0");
            Version minAppVer = default(Version);
            // The read uses the caller's outer transaction, passed through to
            // ExecuteDbTransaction.
            DALBase.ExecuteDbTransaction(transaction =>
            {
                using (DbCommand cmd = transaction.CreateCommand())
                {
                    GetRSVersions(cmd, out dbVersion, out minAppVer);
                }
            }, connectionInfo, outerTransaction);

            if (dbVersion < expectedRSDBVersion)
            {
                bool recreateBootstrap = false;
                // Scripts are compared after removing spaces and lowercasing, so differences only
                // in case or spacing are ignored while tabs or line breaks still count as a
                // mismatch.
                const string StripPattern = " ";
                string actualProcedure = CommonDBUtils.GetProcedureScript(connectionInfo, Properties.Resources.DBVersionInfo_DBVersionInfo_ProcName).Replace(StripPattern, string.Empty).ToLower();
                string expectedProcedure = Properties.Resources.DBVersionInfo_DBVersionInfo_ProcedureDefinition.Replace(StripPattern, string.Empty).ToLower();
                if(actualProcedure != expectedProcedure)
                {
                    recreateBootstrap = true;
                    CommonDBUtils.DropStoredProcedure(connectionInfo, Properties.Resources.DBVersionInfo_DBVersionInfo_ProcName);
                }
                actualProcedure = CommonDBUtils.GetFunctionScript(connectionInfo, Properties.Resources.DBVersionInfo_GetMinAppVersion_FunctionName).Replace(StripPattern, string.Empty).ToLower();
                expectedProcedure = Properties.Resources.DBVersionInfo_GetMinAppVersion_FunctionDefinition.Replace(StripPattern, string.Empty).ToLower();
                if(actualProcedure != expectedProcedure)
                {
                    recreateBootstrap = true;
                    CommonDBUtils.DropStoredProcedure(connectionInfo, Properties.Resources.DBVersionInfo_GetMinAppVersion_FunctionName);
                }
                actualProcedure = CommonDBUtils.GetProcedureScript(connectionInfo, Properties.Resources.DBVersionInfo_DBVersionInfo_UpdateDBVersion_ProcName).Replace(StripPattern, string.Empty).ToLower();
                expectedProcedure = Properties.Resources.DBVersionInfo_DBVersionInfo_UpdateDBVersion_ProcedureDefinition.Replace(StripPattern, string.Empty).ToLower();
                if(actualProcedure != expectedProcedure)
                {
                    recreateBootstrap = true;
                    CommonDBUtils.DropStoredProcedure(connectionInfo, Properties.Resources.DBVersionInfo_DBVersionInfo_UpdateDBVersion_ProcName);
                }
                if(recreateBootstrap)
                {
                    // Recreates whatever was dropped above from the definitions held in resources.
                    BootstrapDB(connectionInfo);
                }
            }
        }

        private static void GetRSVersions(DbCommand command, out Version dbVersion, out Version minAppVersion)
        {
            Version defaultVersion = new Version("0.0.0.0");
            minAppVersion = defaultVersion;
            dbVersion = defaultVersion;
            command.CommandType = CommandType.Text;
            command.CommandText = $"SELECT * FROM {Properties.Resources.DBVersionInfo_GetRSDBVersion_FunctionName}();";
            List<string> tableNames = new List<string> { "T1" };
            // The second SELECT is appended only when the min-app-version function exists, which
            // is why data.Tables.Count can be one or two below.
            if (CommonDBUtils.FunctionExists(command, Properties.Resources.DBVersionInfo_GetMinAppVersion_FunctionName))
            {
                command.CommandText += $"SELECT * FROM {Properties.Resources.DBVersionInfo_GetMinAppVersion_FunctionName}()";
                tableNames.Add("T2");
            }
            using(var data = new DataSet())
            {
                data.Load(command.ExecuteReader(), LoadOption.PreserveChanges, tableNames.ToArray());
                using (DataTable dbVersionTable = data.Tables[0])
                {
                    if (dbVersionTable.Rows.Count == 0)
                    {
                        return;
                    }
                    var row = dbVersionTable.Rows[0];
                    // The direct casts need these columns to come back as SQL int; any other type
                    // throws InvalidCastException.
                    int major = (int)row["major"];
                    int minor = (int)row["minor"];
                    int revision = (int)row["revision"];
                    if (!dbVersionTable.Columns.Contains("build"))
                    {
                        return;
                    }
                    int build = (int)row["build"];
                    // Build is the third component: major 6, minor 9, build 2, revision 15 gives
                    // 6.9.2.15.
                    dbVersion = new Version(major, minor, build, revision);
                }
                if(data.Tables.Count > 1)
                {
                    using (DataTable minAppVersions = data.Tables[1])
                    {
                        if (minAppVersions.Rows.Count == 0)
                        {
                            return;
                        }
                        var row = minAppVersions.Rows[0];
                        int major = (int)row["major"];
                        int minor = (int)row["minor"];
                        int revision = (int)row["revision"];
                        int build = (int)row["build"];
                        minAppVersion = new Version(major, minor, build, revision);
                    }
                }
            }
        }

        /// <summary>
        /// True when no procedure named DBVersionInfo exists, which sends Load to LegacyLoad.
        /// </summary>
        private static bool Is69DB(DbCommand emptyCommand)
        {
            return !CommonDBUtils.StoredProcedureExists(emptyCommand, "DBVersionInfo");
        }

        /// <summary>
        /// Reads the older layout, where the version is a dotted string and there is no ReadOnly or
        /// min-app-version data.
        /// </summary>
        private static DBVersionInfo LegacyLoad(SqlDBConnectionInfo connectionInfo, DbTransaction transaction)
        {
            DBVersionInfo retVal = null;
            int major = 0;
            int minor = 0;
            int revision = 0;
            byte status = (byte)0x00;
            string FWVersion = string.Empty;
            string DBVersion = string.Empty;
            using (DbCommand cmd = transaction.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = "SELECT DBVersion, Status, FWVersion FROM dbo.DBVersion";
                using (DbDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleRow))
                {
                    if (reader.HasRows)
                    {
                        reader.Read();
                        DBVersion = reader["DBVersion"].ToString();
                        // The byte cast needs Status to be stored as a tinyint.
                        status = (byte)reader["Status"];
                        FWVersion = reader["FWVersion"].ToString();

                        // "6.9.15" fills major 6, minor 9, revision 15; missing parts stay 0, and
                        // a part TryParse rejects also becomes 0.
                        string[] verItems = DBVersion.Split('.');
                        int.TryParse(verItems[0], out major);
                        if (verItems.Length > 1)
                        {
                            int.TryParse(verItems[1], out minor);
                        }
                        if (verItems.Length > 2)
                        {
                            int.TryParse(verItems[2], out revision);
                        }
                    }
                }
                retVal = new DBVersionInfo(false, new Version(major, minor, 0, revision), new Version("0.0.0.0"), null, FWVersion, (RoadsoftDBStatus)status, connectionInfo);
            }
            return retVal;
        }
        /// <summary>
        /// Main loader that all other overloads call; emptyCommand must already be bound to the
        /// connection and transaction to read through.
        /// </summary>
        public static DBVersionInfo Load(SqlDBConnectionInfo connectionInfo, DbCommand emptyCommand, Version expectedRSDBVersion, DbTransaction transaction)
        {
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo", "Parameter 'connectionInfo' can not be null.");
            }
            if (emptyCommand == null)
            {
                throw new ArgumentNullException("emptyCommand", "Parameter 'emptyCommand' can not be null.");
            }
            // With no version table there is nothing to read or upgrade, so the result is an
            // all-zero placeholder with Valid status that keeps the expected version.
            if (!CommonDBUtils.TableExists(emptyCommand, Properties.Resources.DBVersionInfo_DBVersion_TableName))
            {
                return new DBVersionInfo(false, new Version("0.0.0.0"), new Version("0.0.0.0"), expectedRSDBVersion, string.Empty, RoadsoftDBStatus.Valid, connectionInfo);
            }
            if(expectedRSDBVersion != null)
            {
                // Upgrades run only when the caller names an expected version, and before the
                // layout check, because bootstrapping can add the procedure that check looks for.
                DoUpgradesIfNeeded(connectionInfo, expectedRSDBVersion, transaction);
            }
            DBVersionInfo retVal = null;
            // A clone keeps whatever the check sets on its command away from emptyCommand.
            if (Is69DB(emptyCommand.Clone()))
            {
                retVal = LegacyLoad(connectionInfo, transaction);
            }
            else
            {
                byte status = 0x00;
                bool readOnly = false;
                emptyCommand.CommandType = CommandType.Text;
                emptyCommand.CommandText = "SELECT * FROM dbo.DBVersion";
                Version dbVersion;
                Version minAppVersion;
                using (DataTable dt = new DataTable())
                {
                    // Only the first row is used; Status and ReadOnly go through ToSafeString and
                    // TryParse, so values that fail to parse leave status 0 and readOnly false.
                    dt.Load(emptyCommand.ExecuteReader());
                    if (dt.Rows.Count > 0)
                    {
                        DataRow dr = dt.Rows[0];
                        byte.TryParse(dr["Status"].ToSafeString(), out status);
                        if (dt.Columns.Contains("ReadOnly"))
                        {
                            bool.TryParse(dr["ReadOnly"].ToSafeString(), out readOnly);
                        }
                    }
                }
                dbVersion = minAppVersion = new Version("0.0.0.0");
                // Reuses emptyCommand, replacing the text set above with the version-function
                // batch.
                GetRSVersions(emptyCommand, out dbVersion, out minAppVersion);
                retVal = new DBVersionInfo(readOnly, dbVersion, minAppVersion, expectedRSDBVersion, string.Empty, (RoadsoftDBStatus)status, connectionInfo);
            }
            return retVal;
        }

        /// <summary>
        /// Builds a command on the transaction's own connection and enlists it, so every read takes
        /// part in the caller's transaction.
        /// </summary>
        public static DBVersionInfo Load(SqlDBConnectionInfo connectionInfo, SqlTransaction transaction, Version expectedRSDBVersion)
        {
            if(connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo", "Parameter 'connectionInfo' can not be null.");
            }
            if(transaction == null)
            {
                throw new ArgumentNullException("transaction", "Parameter 'transaction' can not be null.");
            }
            using (DbCommand emptyCommand = transaction.Connection.CreateCommand())
            {
                emptyCommand.Transaction = transaction;
                return Load(connectionInfo, emptyCommand, expectedRSDBVersion, transaction);
            }
        }
        /// <summary>
        /// With no expected version the upgrade step is skipped.
        /// </summary>
        public static DBVersionInfo Load(SqlDBConnectionInfo connectionInfo, SqlTransaction transaction)
        {
            return Load(connectionInfo, transaction, null);
        }

        /// <summary>
        /// Opens its own transaction through ExecuteDbTransaction with no outer transaction; the
        /// result leaves the lambda through the captured retVal.
        /// </summary>
        public static DBVersionInfo Load(SqlDBConnectionInfo connectionInfo, Version expectedRSDBVersion)
        {
            DBVersionInfo retVal = null;
            DALBase.ExecuteDbTransaction(transaction =>
            {
                using (DbCommand emptyCommand = transaction.CreateCommand())
                {
                    retVal = Load(connectionInfo, emptyCommand, expectedRSDBVersion, transaction);
                }
            }, connectionInfo, null);
            return retVal;
        }
        public static DBVersionInfo Load(SqlDBConnectionInfo connectionInfo)
        {
            return Load(connectionInfo, (Version)null);
        }

        /// <summary>
        /// The three overloads all end in the DbCommand overload, which calls the update procedure;
        /// this one opens its own transaction.
        /// </summary>
        private static void UpdateDBVersionInfo(SqlDBConnectionInfo connectionInfo, Version dbVersion, string fwVersion, RoadsoftDBStatus? dbStatus)
        {
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo", "Parameter 'connectionInfo' can not be null.");
            }
            DALBase.ExecuteDbTransaction(transaction =>
            {
                using (DbCommand emptyCommand = transaction.CreateCommand())
                {
                    UpdateDBVersionInfo(emptyCommand, dbVersion, fwVersion, dbStatus);
                }
            }, connectionInfo, null);
        }

        /// <summary>
        /// Binds the command to the caller's transaction, so the write commits or rolls back with
        /// it.
        /// </summary>
        private static void UpdateDBVersionInfo(SqlTransaction transaction, Version dbVersion, string fwVersion, RoadsoftDBStatus? dbStatus)
        {
            if (transaction == null)
            {
                throw new ArgumentNullException("transaction", "Parameter 'transaction' can not be null.");
            }
            using (DbCommand emptyCommand = transaction.Connection.CreateCommand())
            {
                emptyCommand.Transaction = transaction;
                UpdateDBVersionInfo(emptyCommand, dbVersion, fwVersion, dbStatus);
            }

        }

        private static void UpdateDBVersionInfo(DbCommand emptyCommand, Version dbVersion, string fwVersion, RoadsoftDBStatus? dbStatus)
        {
            if (emptyCommand == null)
            {
                throw new ArgumentNullException("emptyCommand", "Parameter 'emptyCommand' can not be null.");
            }
            emptyCommand.CommandType = CommandType.StoredProcedure;
            emptyCommand.CommandText = Properties.Resources.DBVersionInfo_DBVersionInfo_UpdateDBVersion_ProcName;

            // A null version is sent as a null parameter, and an empty fwVersion is also sent as
            // null.
            emptyCommand.AddParameterWithValue("@DBVersion", (dbVersion == null ? null : dbVersion.ToString()));
            emptyCommand.AddParameterWithValue("@Status", dbStatus);
            emptyCommand.AddParameterWithValue("@FWVersion", (string.IsNullOrEmpty(fwVersion) ? null : fwVersion));
            emptyCommand.ExecuteNonQuery();
        }
        #region constructors
        /// <summary>
        /// Leaves connection info null, so Bootstrap must run before any write-back; Status keeps
        /// the enum's default value.
        /// </summary>
        public DBVersionInfo(Version expectedDBVersion)
        {
            _ExpectedVersion = expectedDBVersion;
            _DBVersion = new Version("0.0.0.0");
            _MinAppVersion = _DBVersion;
        }
        private DBVersionInfo(bool readOnly, Version dbVersion, Version minAppVersion, Version expectedDBVersion, string fwVersion, RoadsoftDBStatus status, SqlDBConnectionInfo connectionInfo)
        {
            _ReadOnly = readOnly;
            _DBVersion = dbVersion;
            _MinAppVersion = minAppVersion;
            _ExpectedVersion = expectedDBVersion == null ? new Version(0, 0, 0, 0) : expectedDBVersion;
            _FWVersion = fwVersion;
            Status = status;
            _ConnectionInfo = connectionInfo;
        }
        #endregion constructors
        #region public properties
        /// <summary>
        /// The database is written only when the value actually changes, and the field is updated
        /// after the write, so a failed write leaves it unchanged.
        /// </summary>
        public bool ReadOnly
        {
            [SD.DebuggerStepThrough]
            get
            {
                return _ReadOnly;
            }
            [SD.DebuggerStepThrough]
            set
            {
                if(_ReadOnly != value)
                {
                    SetReadOnlyFlag(value);
                    _ReadOnly = value;
                }
            }
        }
        public Version CurrentDBVersion
        {
            get
            {
                return _DBVersion;
            }
        }
        public Version ExpectedVersion
        {
            [SD.DebuggerStepThrough]
            get
            {
                return _ExpectedVersion;
            }
        }
        public string FWVersion
        {
            [SD.DebuggerStepThrough]
            get
            {
                return _FWVersion;
            }
        }
        public Version MinAppVersion
        {
            [SD.DebuggerStepThrough]
            get
            {
                return _MinAppVersion;
            }
        }
        public RoadsoftDBStatus Status
        {
            [SD.DebuggerStepThrough]
            get
            {
                return _Status;
            }
            private set
            {
                _Status = value;
            }
        }
        #endregion public properties

        #region public methods
        /// <summary>
        /// Stores connectionInfo after BootstrapDB, which may have replaced its password with one
        /// that works.
        /// </summary>
        public void Bootstrap(SqlDBConnectionInfo connectionInfo)
        {
            BootstrapDB(connectionInfo);
            _ConnectionInfo = connectionInfo;
        }
        public void SetVersion(Version version)
        {
            if(version <= _DBVersion)
            {
                return;
            }
            UpdateDBVersionInfo(_ConnectionInfo, version, null, null);
            _DBVersion = version;
        }
        public override string ToString()
        {
            return string.Format("DBVersion: {0}, Status: {1}", _DBVersion.ToString(), _Status.ToString());
        }

        private void SetReadOnlyFlag(bool value)
        {
            // With no WHERE clause every row in the table is updated; the statement only ever
            // contains the constant 1 or 0.
            DALUtils.Inline.ExecuteNonQuery(_ConnectionInfo, "UPDATE DBO.[DBVersion] SET ReadOnly=" + (value ? "1" : "0"));
        }
        /// <summary>
        /// Status is set in finally, so the in-memory value changes even when the database write
        /// throws, and the exception still reaches the caller.
        /// </summary>
        public void UpdateRoadsoftDBStatus(RoadsoftDBStatus status)
        {
            try
            {
                UpdateDBVersionInfo(_ConnectionInfo, null, null, status);
            }
            finally
            {
                Status = status;
            }
        }

        /// <summary>
        /// Same as above but writes through the caller's transaction, so a later rollback undoes
        /// the database change while the in-memory Status remains changed.
        /// </summary>
        public void UpdateRoadsoftDBStatus(SqlTransaction transaction, RoadsoftDBStatus status)
        {
            try
            {
                UpdateDBVersionInfo(transaction, null, null, status);
            }
            finally
            {
                Status = status;
            }
        }
        #endregion public methods
    }
}
