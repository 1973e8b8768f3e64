// Stand-in for Devart's universal data provider: the program opens only SQLite files, so the
// connection hands every call on to System.Data.SQLite.
using System.Data;
using System.Data.Common;
using System.Data.SQLite;

namespace Devart.Data.Universal
{
    /// <summary>A connection to an SQLite file; the work is done by SQLiteConnection.</summary>
    public class UniConnection : DbConnection
    {
        private readonly SQLiteConnection inner;

        public UniConnection() : this(string.Empty) { }

        public UniConnection(string connectionString)
        {
            inner = new SQLiteConnection(connectionString);
        }

        public override string ConnectionString { get => inner.ConnectionString; set => inner.ConnectionString = value; }
        public override string Database => inner.Database;
        public override string DataSource => inner.DataSource;
        public override string ServerVersion => inner.ServerVersion;
        public override ConnectionState State => inner.State;
        public override void ChangeDatabase(string databaseName) => inner.ChangeDatabase(databaseName);
        public override void Open() => inner.Open();
        public override void Close() => inner.Close();
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => inner.BeginTransaction(isolationLevel);
        protected override DbCommand CreateDbCommand() => inner.CreateCommand();

        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
