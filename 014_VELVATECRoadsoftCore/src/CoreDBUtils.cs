namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Roadsoft database helpers shared by the map program and its modules.
    /// </summary>
    public static partial class CoreDBUtils
    {
        /// <summary>
        /// Set by the map's /migr: switch: the framework migration runs to ForceMigrationVersion instead of the
        /// version the database expects.
        /// </summary>
        public static bool ForceMigration { get; set; }

        /// <summary>
        /// The framework version a forced migration goes to (the number after /migr:).
        /// </summary>
        public static int ForceMigrationVersion { get; set; }

        /// <summary>
        /// The maker's own passwords of the RSUser login (reversibly encrypted with the "RSUser" key), tried when
        /// the saved one fails. None are held in this repository.
        /// </summary>
        public static readonly string[] VelvatecRSUserCrypts = new string[0];

        /// <summary>
        /// Whether the database of the given connection string is a Roadsoft database: it holds the
        /// version table that DBVersionInfo reads. False when it can't be reached.
        /// </summary>
        public static bool IsRSDB(string connectionString)
        {
            try
            {
                using (var conn = new System.Data.SqlClient.SqlConnection(connectionString))
                using (var cmd = conn.CreateCommand())
                {
                    conn.Open();
                    cmd.CommandText = "SELECT OBJECT_ID(@Name, N'U')";
                    cmd.Parameters.AddWithValue("@Name", Properties.Resources.DBVersionInfo_DBVersion_TableName);
                    return !(cmd.ExecuteScalar() is System.DBNull);
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") checking for a Roadsoft database: " + ex.Message, typeof(CoreDBUtils).Name);
                return false;
            }
        }
    }
}
