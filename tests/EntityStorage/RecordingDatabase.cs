using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage.TSQL;

namespace Tests.EntityStorage
{
	/// <summary>
	/// A connection provider whose connections run nothing: each command is recorded, queries
	/// give no rows and scalars give 1 (so every "does it exist" check says yes).
	/// </summary>
	public class RecordingProvider : IDBConnectionProvider
	{
		/// <summary>
		/// Every command created through any of this provider's connections is appended here in
		/// creation order. Tests clear the list after setup.
		/// </summary>
		public List<DbCommand> Commands { get; } = new List<DbCommand>();
		public string ADONETConnectionString => "recording";
		public string Database => "recording";
		public SqlImplementation Implementation => SqlImplementation.SqlServer;
		public ISQLLanguageService LanguageService => TsqlLanguageService.Current;
		public DbConnection CreateConnection() => new RecordingConnection(this);
	}

	public class RecordingConnection : DbConnection
	{
		private readonly RecordingProvider _Provider;
		private ConnectionState _State = ConnectionState.Closed;

		public RecordingConnection(RecordingProvider provider) => _Provider = provider;

		public override string ConnectionString { get; set; } = "recording";
		public override string Database => "recording";
		public override string DataSource => "recording";
		public override string ServerVersion => "0";
		public override ConnectionState State => _State;
		public override void ChangeDatabase(string databaseName) { }
		public override void Close() => _State = ConnectionState.Closed;
		public override void Open() => _State = ConnectionState.Open;
		/// <summary>
		/// Any code path that begins a transaction on this connection throws NotSupportedException.
		/// </summary>
		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => throw new System.NotSupportedException();

		protected override DbCommand CreateDbCommand()
		{
			var command = new RecordingCommand { Connection = this };
			// A command is recorded when it is created, so it shows up even if it is never
			// executed.
			_Provider.Commands.Add(command);
			return command;
		}
	}

	public class RecordingCommand : DbCommand
	{
		private readonly SqlCommand _Parameters = new SqlCommand();

		public override string CommandText { get; set; }
		public override int CommandTimeout { get; set; }
		public override CommandType CommandType { get; set; }
		public override bool DesignTimeVisible { get; set; }
		public override UpdateRowSource UpdatedRowSource { get; set; }
		protected override DbConnection DbConnection { get; set; }
		protected override DbTransaction DbTransaction { get; set; }
		protected override DbParameterCollection DbParameterCollection => _Parameters.Parameters;

		public override void Cancel() { }
		public override void Prepare() { }
		public override int ExecuteNonQuery() => 0;
		/// <summary>
		/// Returning 1 makes every existence or count check succeed.
		/// </summary>
		public override object ExecuteScalar() => 1;
		protected override DbParameter CreateDbParameter() => new SqlParameter();
		/// <summary>
		/// An empty table's reader, so every query returns no rows.
		/// </summary>
		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => new DataTable().CreateDataReader();
	}
}
