using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using DALRINOR.Common.DB.PCL;

namespace Tests.SharedModels
{
	/// <summary>
	/// A connection provider whose commands are recorded and whose queries answer with the table
	/// the test sets.
	/// </summary>
	public class ScriptedProvider : IDBConnectionProvider
	{
		/// <summary>
		/// Commands are recorded when they are created, whether or not they are ever executed.
		/// </summary>
		public List<DbCommand> Commands { get; } = new List<DbCommand>();
		public DataTable Answer { get; set; } = new DataTable();
		/// <summary>The table a query answers with when it is not <see cref="Answer"/> (null: Answer).</summary>
		public System.Func<string, DataTable> AnswerFor { get; set; }
		/// <summary>The value a scalar query answers with (null: 1).</summary>
		public System.Func<DbCommand, object> ScalarFor { get; set; }
		public string ADONETConnectionString => "scripted";
		public string Database => "scripted";
		public SqlImplementation Implementation => SqlImplementation.SqlServer;
		public ISQLLanguageService LanguageService => DALRINOR.Entity.Storage.TSQL.TsqlLanguageService.Current;
		public DbConnection CreateConnection() => new ScriptedConnection(this);
	}

	public class ScriptedConnection : DbConnection
	{
		private readonly ScriptedProvider _Provider;
		private ConnectionState _State = ConnectionState.Closed;

		public ScriptedConnection(ScriptedProvider provider) => _Provider = provider;

		public override string ConnectionString { get; set; } = "scripted";
		public override string Database => "scripted";
		public override string DataSource => "scripted";
		public override string ServerVersion => "0";
		public override ConnectionState State => _State;
		public override void ChangeDatabase(string databaseName) { }
		public override void Close() => _State = ConnectionState.Closed;
		public override void Open() => _State = ConnectionState.Open;
		/// <summary>
		/// Code that begins its own transaction fails here, so a test must hand in a transaction it
		/// made itself.
		/// </summary>
		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => throw new System.NotSupportedException();

		protected override DbCommand CreateDbCommand()
		{
			// The connection is set so that code reading the command's connection gets this one.
			var command = new ScriptedCommand(_Provider) { Connection = this };
			_Provider.Commands.Add(command);
			return command;
		}
	}

	public class ScriptedCommand : DbCommand
	{
		private readonly ScriptedProvider _Provider;
		/// <summary>
		/// The SqlCommand serves only to hold parameters and is never executed.
		/// </summary>
		private readonly SqlCommand _Parameters = new SqlCommand();

		public ScriptedCommand(ScriptedProvider provider) => _Provider = provider;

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
		/// <summary>
		/// No non-query ever reports an affected row.
		/// </summary>
		public override int ExecuteNonQuery() => 0;
		/// <summary>
		/// A null answer from ScalarFor also turns into 1, so a scalar here never returns null.
		/// </summary>
		public override object ExecuteScalar() => _Provider.ScalarFor?.Invoke(this) ?? 1;
		protected override DbParameter CreateDbParameter() => new SqlParameter();
		/// <summary>
		/// A fresh reader is made on each call, so the same table can be read any number of times;
		/// AnswerFor sees only the command text.
		/// </summary>
		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => (_Provider.AnswerFor?.Invoke(CommandText) ?? _Provider.Answer).CreateDataReader();
	}
}
